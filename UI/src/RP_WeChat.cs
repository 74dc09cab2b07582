/*
 * Defines a 40 × 30 mm label, since units are tenths of a millimetre at 254 dpi. The top margin
 * takes the whole 300-unit page height and holds a name line and a byte-mode QR code. The detail
 * and bottom bands have zero height.
 */
namespace UI
{
    /// <summary>
    /// 登录码：name 为标题，weChat（"店铺手机,店员手机,密码"）为二维码，扫入登录窗的店铺手机框即登录
    /// </summary>
    public class RP_WeChat : DevExpress.XtraReports.UI.XtraReport
    {
        public string name;
        public string weChat;

        public RP_WeChat()
        {
            InitializeComponent();
            // Set at print time, so name and weChat may be given after construction.
            this.BeforePrint += (sender, e) =>
            {
                this.textName.Text = name;
                this.barCodeWeChat.Text = weChat;
            };
        }

        #region 设计器生成的代码

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel textName;
        private DevExpress.XtraReports.UI.XRBarCode barCodeWeChat;

        private void InitializeComponent()
        {
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.textName = new DevExpress.XtraReports.UI.XRLabel();
            this.barCodeWeChat = new DevExpress.XtraReports.UI.XRBarCode();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.textName,
            this.barCodeWeChat});
            this.topMarginBand1.Dpi = 254F;
            this.topMarginBand1.HeightF = 300F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // textName
            // 
            this.textName.Dpi = 254F;
            this.textName.Font = new System.Drawing.Font("微软雅黑", 8F);
            this.textName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.textName.Name = "textName";
            this.textName.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textName.SizeF = new System.Drawing.SizeF(400F, 50F);
            this.textName.StylePriority.UseFont = false;
            this.textName.StylePriority.UseTextAlignment = false;
            this.textName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // barCodeWeChat
            // 
            this.barCodeWeChat.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.barCodeWeChat.AutoModule = true;
            this.barCodeWeChat.Dpi = 254F;
            this.barCodeWeChat.LocationFloat = new DevExpress.Utils.PointFloat(80F, 50F);
            this.barCodeWeChat.Module = 1F;
            this.barCodeWeChat.Name = "barCodeWeChat";
            this.barCodeWeChat.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.barCodeWeChat.ShowText = false;
            this.barCodeWeChat.SizeF = new System.Drawing.SizeF(240F, 240F);
            this.barCodeWeChat.StylePriority.UsePadding = false;
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this.barCodeWeChat.Symbology = qrCodeGenerator1;
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Dpi = 254F;
            this.bottomMarginBand1.HeightF = 0F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // RP_WeChat
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.topMarginBand1,
            this.bottomMarginBand1});
            this.Dpi = 254F;
            this.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 300, 0);
            this.PageHeight = 300;
            this.PageWidth = 400;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.ShowPrintMarginsWarning = false;
            this.Version = "16.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
