namespace UI
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.skinRibbonGalleryBarItem = new DevExpress.XtraBars.SkinRibbonGalleryBarItem();
            this.btnLoginOff = new DevExpress.XtraBars.BarButtonItem();
            this.btnResetPassword = new DevExpress.XtraBars.BarButtonItem();
            this.btnExit = new DevExpress.XtraBars.BarButtonItem();
            this.btnCalculator = new DevExpress.XtraBars.BarButtonItem();
            this.btnNotepad = new DevExpress.XtraBars.BarButtonItem();
            this.btnUser = new DevExpress.XtraBars.BarButtonItem();
            this.btnMember = new DevExpress.XtraBars.BarButtonItem();
            this.btnProductBrand = new DevExpress.XtraBars.BarButtonItem();
            this.btnProductName = new DevExpress.XtraBars.BarButtonItem();
            this.btnProductColor = new DevExpress.XtraBars.BarButtonItem();
            this.btnProductSize = new DevExpress.XtraBars.BarButtonItem();
            this.btnShop = new DevExpress.XtraBars.BarButtonItem();
            this.btnSell = new DevExpress.XtraBars.BarButtonItem();
            this.btnOverage = new DevExpress.XtraBars.BarButtonItem();
            this.btnPurchase = new DevExpress.XtraBars.BarButtonItem();
            this.btnStock = new DevExpress.XtraBars.BarButtonItem();
            this.btnShortage = new DevExpress.XtraBars.BarButtonItem();
            this.btnSellDay = new DevExpress.XtraBars.BarButtonItem();
            this.btnSellMonth = new DevExpress.XtraBars.BarButtonItem();
            this.btnSellYear = new DevExpress.XtraBars.BarButtonItem();
            this.btnRanking = new DevExpress.XtraBars.BarButtonItem();
            this.btnProportion = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrintLoginCode = new DevExpress.XtraBars.BarButtonItem();
            this.btnManual = new DevExpress.XtraBars.BarButtonItem();
            this.labelUserName = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.groupSystem = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupMenu = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupUI = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupHelp = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.skinRibbonGalleryBarItem,
            this.btnLoginOff,
            this.btnResetPassword,
            this.btnExit,
            this.btnCalculator,
            this.btnNotepad,
            this.btnUser,
            this.btnMember,
            this.btnProductBrand,
            this.btnProductName,
            this.btnProductColor,
            this.btnProductSize,
            this.btnShop,
            this.btnSell,
            this.btnOverage,
            this.btnPurchase,
            this.btnStock,
            this.btnShortage,
            this.btnSellDay,
            this.btnSellMonth,
            this.btnSellYear,
            this.btnRanking,
            this.btnProportion,
            this.btnPrintLoginCode,
            this.btnManual});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 53;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.labelUserName});
            this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl1.Size = new System.Drawing.Size(1014, 147);
            // 
            // skinRibbonGalleryBarItem
            // 
            this.skinRibbonGalleryBarItem.Caption = "皮肤";
            this.skinRibbonGalleryBarItem.Id = 1;
            this.skinRibbonGalleryBarItem.Name = "skinRibbonGalleryBarItem";
            // 
            // btnLoginOff
            // 
            this.btnLoginOff.Caption = "注销系统";
            this.btnLoginOff.Id = 10;
            this.btnLoginOff.LargeGlyph = global::UI.Properties.Resources.System_Logoff;
            this.btnLoginOff.Name = "btnLoginOff";
            // 
            // btnResetPassword
            // 
            this.btnResetPassword.Caption = "重置密码";
            this.btnResetPassword.Glyph = global::UI.Properties.Resources.Tool_ResetPassword;
            this.btnResetPassword.Id = 12;
            this.btnResetPassword.Name = "btnResetPassword";
            // 
            // btnExit
            // 
            this.btnExit.Caption = "退出系统";
            this.btnExit.Id = 16;
            this.btnExit.LargeGlyph = global::UI.Properties.Resources.System_Exit;
            this.btnExit.Name = "btnExit";
            // 
            // btnCalculator
            // 
            this.btnCalculator.Caption = "计算器";
            this.btnCalculator.Glyph = global::UI.Properties.Resources.Tool_Calculator;
            this.btnCalculator.Id = 17;
            this.btnCalculator.Name = "btnCalculator";
            // 
            // btnNotepad
            // 
            this.btnNotepad.Caption = "记事本";
            this.btnNotepad.Glyph = global::UI.Properties.Resources.Tool_Notepad;
            this.btnNotepad.Id = 18;
            this.btnNotepad.Name = "btnNotepad";
            // 
            // btnUser
            // 
            this.btnUser.Caption = "店员";
            this.btnUser.Glyph = global::UI.Properties.Resources.店员;
            this.btnUser.Id = 27;
            this.btnUser.Name = "btnUser";
            // 
            // btnMember
            // 
            this.btnMember.Caption = "会员";
            this.btnMember.Glyph = global::UI.Properties.Resources.会员;
            this.btnMember.Id = 28;
            this.btnMember.Name = "btnMember";
            // 
            // btnProductBrand
            // 
            this.btnProductBrand.Caption = "商品品牌";
            this.btnProductBrand.Glyph = ((System.Drawing.Image)(resources.GetObject("btnProductBrand.Glyph")));
            this.btnProductBrand.Id = 29;
            this.btnProductBrand.Name = "btnProductBrand";
            // 
            // btnProductName
            // 
            this.btnProductName.Caption = "商品名称";
            this.btnProductName.Glyph = ((System.Drawing.Image)(resources.GetObject("btnProductName.Glyph")));
            this.btnProductName.Id = 30;
            this.btnProductName.Name = "btnProductName";
            // 
            // btnProductColor
            // 
            this.btnProductColor.Caption = "商品颜色";
            this.btnProductColor.Glyph = ((System.Drawing.Image)(resources.GetObject("btnProductColor.Glyph")));
            this.btnProductColor.Id = 33;
            this.btnProductColor.Name = "btnProductColor";
            // 
            // btnProductSize
            // 
            this.btnProductSize.Caption = "商品尺码";
            this.btnProductSize.Glyph = ((System.Drawing.Image)(resources.GetObject("btnProductSize.Glyph")));
            this.btnProductSize.Id = 34;
            this.btnProductSize.Name = "btnProductSize";
            // 
            // btnShop
            // 
            this.btnShop.Caption = "店铺";
            this.btnShop.Id = 35;
            this.btnShop.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("btnShop.LargeGlyph")));
            this.btnShop.Name = "btnShop";
            // 
            // btnSell
            // 
            this.btnSell.Caption = "销售";
            this.btnSell.Id = 36;
            this.btnSell.LargeGlyph = global::UI.Properties.Resources.销售;
            this.btnSell.Name = "btnSell";
            // 
            // btnOverage
            // 
            this.btnOverage.Caption = "盘盈入库";
            this.btnOverage.Glyph = global::UI.Properties.Resources.盘盈;
            this.btnOverage.Id = 37;
            this.btnOverage.Name = "btnOverage";
            // 
            // btnPurchase
            // 
            this.btnPurchase.Caption = "采购";
            this.btnPurchase.Id = 38;
            this.btnPurchase.LargeGlyph = global::UI.Properties.Resources.采购;
            this.btnPurchase.Name = "btnPurchase";
            // 
            // btnStock
            // 
            this.btnStock.Caption = "库存";
            this.btnStock.Glyph = global::UI.Properties.Resources.库存;
            this.btnStock.Id = 39;
            this.btnStock.Name = "btnStock";
            // 
            // btnShortage
            // 
            this.btnShortage.Caption = "盘亏出库";
            this.btnShortage.Glyph = global::UI.Properties.Resources.盘亏;
            this.btnShortage.Id = 40;
            this.btnShortage.Name = "btnShortage";
            // 
            // btnSellDay
            // 
            this.btnSellDay.Caption = "日销售统计";
            this.btnSellDay.Glyph = global::UI.Properties.Resources.曲线图;
            this.btnSellDay.Id = 43;
            this.btnSellDay.Name = "btnSellDay";
            // 
            // btnSellMonth
            // 
            this.btnSellMonth.Caption = "月销售统计";
            this.btnSellMonth.Glyph = global::UI.Properties.Resources.曲线图;
            this.btnSellMonth.Id = 44;
            this.btnSellMonth.Name = "btnSellMonth";
            // 
            // btnSellYear
            // 
            this.btnSellYear.Caption = "年销售统计";
            this.btnSellYear.Glyph = global::UI.Properties.Resources.曲线图;
            this.btnSellYear.Id = 45;
            this.btnSellYear.Name = "btnSellYear";
            // 
            // btnRanking
            // 
            this.btnRanking.Caption = "商品畅销排行";
            this.btnRanking.Glyph = global::UI.Properties.Resources.柱状图;
            this.btnRanking.Id = 46;
            this.btnRanking.Name = "btnRanking";
            // 
            // btnProportion
            // 
            this.btnProportion.Caption = "商品库存分布";
            this.btnProportion.Glyph = global::UI.Properties.Resources.饼图;
            this.btnProportion.Id = 47;
            this.btnProportion.Name = "btnProportion";
            // 
            // btnPrintLoginCode
            // 
            this.btnPrintLoginCode.Caption = "打印登录码";
            this.btnPrintLoginCode.Id = 48;
            this.btnPrintLoginCode.LargeGlyph = global::UI.Properties.Resources.Action_Print;
            this.btnPrintLoginCode.Name = "btnPrintLoginCode";
            // 
            // btnManual
            // 
            this.btnManual.Caption = "用户手册";
            this.btnManual.Id = 49;
            this.btnManual.LargeGlyph = global::UI.Properties.Resources.用户手册;
            this.btnManual.Name = "btnManual";
            // 
            // labelUserName
            // 
            this.labelUserName.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.groupSystem,
            this.groupMenu,
            this.groupUI,
            this.groupHelp});
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Text = "selmeza";
            // 
            // groupSystem
            // 
            this.groupSystem.ItemLinks.Add(this.btnExit);
            this.groupSystem.ItemLinks.Add(this.btnLoginOff);
            this.groupSystem.ItemLinks.Add(this.btnPrintLoginCode);
            this.groupSystem.ItemLinks.Add(this.btnResetPassword);
            this.groupSystem.ItemLinks.Add(this.btnCalculator);
            this.groupSystem.ItemLinks.Add(this.btnNotepad);
            this.groupSystem.Name = "groupSystem";
            this.groupSystem.Text = "系统";
            // 
            // groupMenu
            // 
            this.groupMenu.ItemLinks.Add(this.btnShop);
            this.groupMenu.ItemLinks.Add(this.btnUser);
            this.groupMenu.ItemLinks.Add(this.btnMember);
            this.groupMenu.ItemLinks.Add(this.btnProductBrand);
            this.groupMenu.ItemLinks.Add(this.btnProductName);
            this.groupMenu.ItemLinks.Add(this.btnProductColor);
            this.groupMenu.ItemLinks.Add(this.btnProductSize);
            this.groupMenu.ItemLinks.Add(this.btnSell);
            this.groupMenu.ItemLinks.Add(this.btnPurchase);
            this.groupMenu.ItemLinks.Add(this.btnStock);
            this.groupMenu.ItemLinks.Add(this.btnShortage);
            this.groupMenu.ItemLinks.Add(this.btnOverage);
            this.groupMenu.ItemLinks.Add(this.btnSellDay);
            this.groupMenu.ItemLinks.Add(this.btnSellMonth);
            this.groupMenu.ItemLinks.Add(this.btnSellYear);
            this.groupMenu.ItemLinks.Add(this.btnRanking);
            this.groupMenu.ItemLinks.Add(this.btnProportion);
            this.groupMenu.Name = "groupMenu";
            this.groupMenu.Text = "菜单";
            // 
            // groupUI
            // 
            this.groupUI.ItemLinks.Add(this.skinRibbonGalleryBarItem);
            this.groupUI.Name = "groupUI";
            this.groupUI.Text = "主题";
            // 
            // groupHelp
            // 
            this.groupHelp.ItemLinks.Add(this.btnManual);
            this.groupHelp.Name = "groupHelp";
            this.groupHelp.Text = "帮助";
            // 
            // documentManager1
            // 
            this.documentManager1.MdiParent = this;
            this.documentManager1.MenuManager = this.ribbonControl1;
            this.documentManager1.View = this.tabbedView1;
            this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView1});
            // 
            // tabbedView1
            // 
            this.tabbedView1.EnableFreeLayoutMode = DevExpress.Utils.DefaultBoolean.True;
            this.tabbedView1.RootContainer.Element = null;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 695);
            this.Controls.Add(this.ribbonControl1);
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Ribbon = this.ribbonControl1;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "恩禹服装鞋帽进销存";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage labelUserName;
        private DevExpress.XtraBars.SkinRibbonGalleryBarItem skinRibbonGalleryBarItem;
        private DevExpress.XtraBars.BarButtonItem btnLoginOff;
        private DevExpress.XtraBars.BarButtonItem btnResetPassword;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupSystem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupMenu;
        private DevExpress.XtraBars.BarButtonItem btnExit;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        public DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupUI;
        private DevExpress.XtraBars.BarButtonItem btnCalculator;
        private DevExpress.XtraBars.BarButtonItem btnNotepad;
        private DevExpress.XtraBars.BarButtonItem btnUser;
        private DevExpress.XtraBars.BarButtonItem btnMember;
        private DevExpress.XtraBars.BarButtonItem btnProductBrand;
        private DevExpress.XtraBars.BarButtonItem btnProductName;
        private DevExpress.XtraBars.BarButtonItem btnProductColor;
        private DevExpress.XtraBars.BarButtonItem btnProductSize;
        private DevExpress.XtraBars.BarButtonItem btnShop;
        private DevExpress.XtraBars.BarButtonItem btnSell;
        private DevExpress.XtraBars.BarButtonItem btnOverage;
        private DevExpress.XtraBars.BarButtonItem btnPurchase;
        private DevExpress.XtraBars.BarButtonItem btnStock;
        private DevExpress.XtraBars.BarButtonItem btnShortage;
        private DevExpress.XtraBars.BarButtonItem btnSellDay;
        private DevExpress.XtraBars.BarButtonItem btnSellMonth;
        private DevExpress.XtraBars.BarButtonItem btnSellYear;
        private DevExpress.XtraBars.BarButtonItem btnRanking;
        private DevExpress.XtraBars.BarButtonItem btnProportion;
        private DevExpress.XtraBars.BarButtonItem btnPrintLoginCode;
        private DevExpress.XtraBars.BarButtonItem btnManual;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupHelp;
    }
}
