/*
 * Runs the application's main ribbon window. The constructor sets culture and skins, creates two
 * splash managers and wires every ribbon button, then blocks on a login dialog before the window
 * becomes visible. Menu buttons open screens as tabs by creating a form from a type-name string,
 * and reuse an open tab whose Tag matches that string. After each login the user's saved skin is
 * applied, admin-only buttons are shown or hidden by IsAdmin, and the sell screen is opened. The
 * static mainForm field lets other code reach this instance for AddDocument and the loading and
 * message helpers.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSplashScreen;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DBUtility;
using DevExpress.XtraReports.UI;
using Utility;

namespace UI
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Two separate splash managers: one drives the LoadingForm wait window, the other the
        /// ToastForm message strip. Both are created in InitSplashScreenManager, so nothing may
        /// call the Show/Hide helpers before the constructor reaches that step.
        /// </summary>
        public SplashScreenManager splashScreenManagerLoading;
        public SplashScreenManager splashScreenManagerMessage;

        /// <summary>
        /// Set in the constructor to the most recently constructed MainForm; it is null until then.
        /// </summary>
        public static MainForm mainForm;

        /// <summary>
        /// Win32 WinExec starts a program from a command line; an nCmdShow of 1 shows its window
        /// normally.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WinExec")]
        public static extern int WinExec(string lpCmdLine, uint nCmdShow);

        public MainForm()
        {
            InitializeComponent();
            mainForm = this;

            // Order matters: ShowLogin calls ShowLoading, which needs the splash managers, and
            // btnSell.PerformClick, which only opens a tab if RegisterEvent has already attached
            // its handler.
            InitSkin();
            InitSplashScreenManager();
            RegisterEvent();

            ShowLogin();
        }


        #region 基础设置

        private void InitSkin()
        {
            // zh-Hans drives control localization and date and number formatting on the UI thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-Hans");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-Hans");

            BonusSkins.Register();
            // Fills the skin gallery; the rest of this class reads each gallery item's Tag as the
            // skin name.
            SkinHelper.InitSkinGallery(skinRibbonGalleryBarItem, true);
            SkinManager.EnableFormSkins();
        }

        private void RegisterEvent()
        {
            // Environment.Exit ends the process at once, so the tab DocumentClosing check further
            // down does not run.
            btnExit.ItemClick += (sender, e) => System.Environment.Exit(0);
            btnLoginOff.ItemClick += (sender, e) => ShowLogin();

            //打印登录码
            btnPrintLoginCode.ItemClick += delegate {
                // The printed code is a comma-joined string of shop phone, user phone and
                // password. When no card printer name comes back (null or empty), nothing is
                // printed and no message is shown.
                string weChat = $"{DataManager.shopModel.Tel},{DataManager.userModel.Tel},{DataManager.userModel.PassWord}";
                string printerName = HardWareHelper.GetCardPrinter();
                using (RP_WeChat rp_report = new RP_WeChat() { name = DataManager.userModel.UserName + "的登录码", weChat = weChat })
                {
                    if (!String.IsNullOrEmpty(printerName))
                        rp_report.Print(printerName);
                }
            };
            //用户手册
            btnManual.ItemClick += (sender, e) => Process.Start($@"{Application.StartupPath}\恩禹服装鞋帽进销存用户手册.pdf");

            //皮肤切换
            skinRibbonGalleryBarItem.GalleryItemClick += (sender, e) =>
            {
                // Stored on the user record so SetUserSkinStyle restores this skin at the next
                // login.
                DataManager.userModel.SkinName = Convert.ToString(e.Item.Tag);
                DataManager.sharedInstance.UpdateUserSkinName(DataManager.userModel.UserID, DataManager.userModel.SkinName);
            };


            #region 系统功能

            // Password reset and shop editing run as modal dialogs, not tabs.
            btnResetPassword.ItemClick += (sender, e) => new ResetPasswordForm().ShowDialog();

            btnCalculator.ItemClick += (sender, e) => WinExec($@"calc.exe", 1);

            btnNotepad.ItemClick += (sender, e) => WinExec($@"notepad.exe", 1);

            #endregion


            #region 菜单功能

            btnShop.ItemClick += (sender, e) => new ResetShopForm().ShowDialog();

            // Each first argument must be the exact namespace-qualified class name of a Form in
            // this assembly; the second becomes both the tab caption and the form text.
            btnUser.ItemClick += delegate { AddDocument(@"UI.BD_User", @"店员"); };

            btnMember.ItemClick += delegate { AddDocument(@"UI.BD_Member", @"会员"); };

            btnProductBrand.ItemClick += delegate { AddDocument(@"UI.BD_ProductBrand", @"商品品牌"); };

            btnProductName.ItemClick += delegate { AddDocument(@"UI.BD_ProductName", @"商品名称"); };

            btnProductColor.ItemClick += delegate { AddDocument(@"UI.BD_ProductColor", @"商品颜色"); };

            btnProductSize.ItemClick += delegate { AddDocument(@"UI.BD_ProductSize", @"商品尺码"); };

            btnSell.ItemClick += delegate { AddDocument(@"UI.ST_Sell", @"销售"); };

            btnPurchase.ItemClick += delegate { AddDocument(@"UI.ST_Purchase", @"采购"); };

            btnStock.ItemClick += delegate { AddDocument(@"UI.ST_Stock", @"库存"); };

            btnShortage.ItemClick += delegate { AddDocument(@"UI.ST_Shortage", @"盘亏出库"); };

            btnOverage.ItemClick += delegate { AddDocument(@"UI.ST_Overage", @"盘盈入库"); };

            btnSellDay.ItemClick += delegate { AddDocument(@"UI.AC_SellReprot", @"日销售统计"); };

            btnSellMonth.ItemClick += delegate { AddDocument(@"UI.AC_SellMonth", @"月销售统计"); };

            btnSellYear.ItemClick += delegate { AddDocument(@"UI.AC_SellYear", @"年销售统计"); };

            btnRanking.ItemClick += delegate { AddDocument(@"UI.AC_Ranking", @"商品畅销排行"); };

            btnProportion.ItemClick += delegate { AddDocument(@"UI.AC_Proportion", @"商品库存分布"); };

            #endregion


            //页签关闭
            tabbedView1.DocumentClosing += (sender, e) =>
            {
                // Forms deriving from BaseForm1 can veto closing their tab through Closeable();
                // any other form closes without a check.
                if (e.Document.Control is BaseForm1 baseForm)
                {
                    if (!baseForm.Closeable())
                        e.Cancel = true;
                }
            };
        }

        #endregion


        #region 登录

        private void ShowLogin()
        {
            // Hides the main window while the login dialog is up, on first start and on log-off
            // alike; opacity is restored only after the menus and first tab are ready.
            this.Opacity = 0;
            // Only DialogResult.Yes counts as a successful login; any other result exits the
            // process.
            if (new LoginForm().ShowDialog() == DialogResult.Yes)
            {
                ShowLoading();
                SetUserSkinStyle();
                SetUserMenu();
                btnSell.PerformClick();
                this.Opacity = 1;
                HideLoading();
            }
            else
            {
                System.Environment.Exit(0);
            }
        }

        private void SetUserMenu()
        {
            // Tabs from the previous session are closed before the new user's menu is set.
            tabbedView1.Controller.CloseAll();
            labelUserName.Text = DataManager.userModel.UserName;
            // IsAdmin 0 hides setup, purchasing, stock and report buttons; any other value shows
            // them. The member, sell and system buttons are never changed here. Every button is
            // set on each login, so switching from an admin to a non-admin hides them again.
            if (DataManager.userModel.IsAdmin == 0)
            {
                btnShop.Visibility = BarItemVisibility.Never;
                btnUser.Visibility = BarItemVisibility.Never;

                btnProductBrand.Visibility = BarItemVisibility.Never;
                btnProductName.Visibility = BarItemVisibility.Never;
                btnProductColor.Visibility = BarItemVisibility.Never;
                btnProductSize.Visibility = BarItemVisibility.Never;
                btnPurchase.Visibility = BarItemVisibility.Never;
                btnStock.Visibility = BarItemVisibility.Never;
                btnShortage.Visibility = BarItemVisibility.Never;
                btnOverage.Visibility = BarItemVisibility.Never;

                btnSellDay.Visibility = BarItemVisibility.Never;
                btnSellMonth.Visibility = BarItemVisibility.Never;
                btnSellYear.Visibility = BarItemVisibility.Never;
                btnRanking.Visibility = BarItemVisibility.Never;
                btnProportion.Visibility = BarItemVisibility.Never;
            }
            else
            {
                btnShop.Visibility = BarItemVisibility.Always;
                btnUser.Visibility = BarItemVisibility.Always;

                btnProductBrand.Visibility = BarItemVisibility.Always;
                btnProductName.Visibility = BarItemVisibility.Always;
                btnProductColor.Visibility = BarItemVisibility.Always;
                btnProductSize.Visibility = BarItemVisibility.Always;
                btnPurchase.Visibility = BarItemVisibility.Always;
                btnStock.Visibility = BarItemVisibility.Always;
                btnShortage.Visibility = BarItemVisibility.Always;
                btnOverage.Visibility = BarItemVisibility.Always;

                btnSellDay.Visibility = BarItemVisibility.Always;
                btnSellMonth.Visibility = BarItemVisibility.Always;
                btnSellYear.Visibility = BarItemVisibility.Always;
                btnRanking.Visibility = BarItemVisibility.Always;
                btnProportion.Visibility = BarItemVisibility.Always;
            }
        }

        private void SetUserSkinStyle()
        {
            // An empty saved name falls back to "DevExpress Style". Items are unchecked while
            // scanning; on a match the loop returns, so items after it are left as they were. If
            // no Tag matches, every item ends unchecked and the current skin stays.
            string skinName = string.IsNullOrEmpty(DataManager.userModel.SkinName) ? "DevExpress Style" : DataManager.userModel.SkinName;
            foreach (GalleryItemGroup group in skinRibbonGalleryBarItem.Gallery.Groups)
            {
                foreach (GalleryItem item in group.Items)
                {
                    if (Convert.ToString(item.Tag) == skinName)
                    {
                        item.Checked = true;
                        skinRibbonGalleryBarItem.Gallery.MakeVisible(item);
                        UserLookAndFeel.Default.SetSkinStyle(skinName);
                        return;
                    }
                    item.Checked = false;
                }
            }
        }

        #endregion


        #region 打开页面窗口

        public void AddDocument(string menuCode, string menuName)
        {
            // Tag holds the menu code set below, so a second click on the same button activates
            // the open tab instead of creating another.
            foreach (Document item in tabbedView1.Documents)
            {
                if (Convert.ToString(item.Tag) == menuCode)
                {
                    tabbedView1.Controller.Activate(item);
                    return;
                }
            }

            // Type.GetType with a name lacking an assembly qualifier searches only the executing
            // assembly and mscorlib; an unknown name yields null and CreateInstance throws.
            Form form = Activator.CreateInstance(Type.GetType(menuCode)) as Form;
            form.Text = menuName;
            BaseDocument document = tabbedView1.AddDocument(form);
            document.Tag = menuCode;
            document.Caption = menuName;
        }

        #endregion


        #region 自定义加载等待窗

        private void InitSplashScreenManager()
        {
            //加载等待窗
            splashScreenManagerLoading = new SplashScreenManager(this, typeof(LoadingForm), true, true);
            // ClosingDelay is in milliseconds. The managers are hidden right after creation so
            // ShowLoading starts from a known state.
            splashScreenManagerLoading.ClosingDelay = 500;
            HideLoading();

            //消息墙
            splashScreenManagerMessage = new SplashScreenManager(this, typeof(ToastForm), true, true);
            splashScreenManagerMessage.ClosingDelay = 0;
            HideMessage();
        }

        public void ShowLoading()
        {
            // The visibility checks make repeated Show or Hide calls harmless.
            if (!this.splashScreenManagerLoading.IsSplashFormVisible)
                this.splashScreenManagerLoading.ShowWaitForm();
        }

        public void HideLoading()
        {
            if (this.splashScreenManagerLoading.IsSplashFormVisible)
                this.splashScreenManagerLoading.CloseWaitForm();
        }

        public void ShowMessage()
        {
            if (!this.splashScreenManagerMessage.IsSplashFormVisible)
                this.splashScreenManagerMessage.ShowWaitForm();
        }

        public void HideMessage()
        {
            if (this.splashScreenManagerMessage.IsSplashFormVisible)
                this.splashScreenManagerMessage.CloseWaitForm();
        }

        public void ShowMessageAutoHide(string message = "操作成功", int during = 1000)
        {
            // A separate thread keeps the caller from blocking during the Sleep. For example,
            // during = 2000 keeps the toast up for about two seconds. Overlapping calls share one
            // toast, so whichever thread wakes first hides it.
            new Thread(delegate ()
            {
                ShowMessage();
                splashScreenManagerMessage.SetWaitFormCaption(message);
                Thread.Sleep(during);
                HideMessage();
            }).Start();
        }
        #endregion
    }
}
