namespace UI
{
    partial class RP_Card
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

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

        #region 设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.textBatch = new DevExpress.XtraReports.UI.XRLabel();
            this.barCodeProduct = new DevExpress.XtraReports.UI.XRBarCode();
            this.textDiscountSellPrice = new DevExpress.XtraReports.UI.XRLabel();
            this.textSellPrice = new DevExpress.XtraReports.UI.XRLabel();
            this.textProductSize = new DevExpress.XtraReports.UI.XRLabel();
            this.textProductColor = new DevExpress.XtraReports.UI.XRLabel();
            this.textProductArticleNum = new DevExpress.XtraReports.UI.XRLabel();
            this.textProductBrand = new DevExpress.XtraReports.UI.XRLabel();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.textBatch,
            this.barCodeProduct,
            this.textDiscountSellPrice,
            this.textSellPrice,
            this.textProductSize,
            this.textProductColor,
            this.textProductArticleNum,
            this.textProductBrand});
            this.topMarginBand1.Dpi = 254F;
            this.topMarginBand1.HeightF = 300F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // textBatch
            // 
            this.textBatch.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.textBatch.BorderWidth = 0F;
            this.textBatch.Dpi = 254F;
            this.textBatch.Font = new System.Drawing.Font("微软雅黑", 8F);
            this.textBatch.LocationFloat = new DevExpress.Utils.PointFloat(0F, 140F);
            this.textBatch.Name = "textBatch";
            this.textBatch.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textBatch.SizeF = new System.Drawing.SizeF(220F, 40F);
            this.textBatch.StylePriority.UseBorders = false;
            this.textBatch.StylePriority.UseBorderWidth = false;
            this.textBatch.StylePriority.UseFont = false;
            this.textBatch.StylePriority.UseTextAlignment = false;
            this.textBatch.Text = "批次:161120";
            this.textBatch.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // barCodeProduct
            // 
            this.barCodeProduct.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.barCodeProduct.AutoModule = true;
            this.barCodeProduct.Dpi = 254F;
            this.barCodeProduct.Font = new System.Drawing.Font("微软雅黑", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barCodeProduct.LocationFloat = new DevExpress.Utils.PointFloat(220F, 140F);
            this.barCodeProduct.Module = 1F;
            this.barCodeProduct.Name = "barCodeProduct";
            this.barCodeProduct.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.barCodeProduct.ShowText = false;
            this.barCodeProduct.SizeF = new System.Drawing.SizeF(180F, 139.9999F);
            this.barCodeProduct.StylePriority.UseFont = false;
            this.barCodeProduct.StylePriority.UsePadding = false;
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this.barCodeProduct.Symbology = qrCodeGenerator1;
            // 
            // textDiscountSellPrice
            // 
            this.textDiscountSellPrice.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.textDiscountSellPrice.BorderWidth = 0F;
            this.textDiscountSellPrice.Dpi = 254F;
            this.textDiscountSellPrice.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textDiscountSellPrice.LocationFloat = new DevExpress.Utils.PointFloat(0F, 219.9999F);
            this.textDiscountSellPrice.Name = "textDiscountSellPrice";
            this.textDiscountSellPrice.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textDiscountSellPrice.SizeF = new System.Drawing.SizeF(220F, 59.99998F);
            this.textDiscountSellPrice.StylePriority.UseBorders = false;
            this.textDiscountSellPrice.StylePriority.UseBorderWidth = false;
            this.textDiscountSellPrice.StylePriority.UseFont = false;
            this.textDiscountSellPrice.StylePriority.UseTextAlignment = false;
            this.textDiscountSellPrice.Text = "¥800.00";
            this.textDiscountSellPrice.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // textSellPrice
            // 
            this.textSellPrice.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.textSellPrice.BorderWidth = 0F;
            this.textSellPrice.Dpi = 254F;
            this.textSellPrice.Font = new System.Drawing.Font("微软雅黑", 8F);
            this.textSellPrice.LocationFloat = new DevExpress.Utils.PointFloat(0F, 179.9999F);
            this.textSellPrice.Name = "textSellPrice";
            this.textSellPrice.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textSellPrice.SizeF = new System.Drawing.SizeF(220F, 40F);
            this.textSellPrice.StylePriority.UseBorders = false;
            this.textSellPrice.StylePriority.UseBorderWidth = false;
            this.textSellPrice.StylePriority.UseFont = false;
            this.textSellPrice.StylePriority.UseTextAlignment = false;
            this.textSellPrice.Text = "原价:";
            this.textSellPrice.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // textProductSize
            // 
            this.textProductSize.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.textProductSize.BorderWidth = 0F;
            this.textProductSize.Dpi = 254F;
            this.textProductSize.Font = new System.Drawing.Font("微软雅黑", 8F);
            this.textProductSize.LocationFloat = new DevExpress.Utils.PointFloat(220F, 99.99999F);
            this.textProductSize.Name = "textProductSize";
            this.textProductSize.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textProductSize.SizeF = new System.Drawing.SizeF(179.9999F, 39.99998F);
            this.textProductSize.StylePriority.UseBorders = false;
            this.textProductSize.StylePriority.UseBorderWidth = false;
            this.textProductSize.StylePriority.UseFont = false;
            this.textProductSize.StylePriority.UseTextAlignment = false;
            this.textProductSize.Text = "尺码:";
            this.textProductSize.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // textProductColor
            // 
            this.textProductColor.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.textProductColor.BorderWidth = 0F;
            this.textProductColor.Dpi = 254F;
            this.textProductColor.Font = new System.Drawing.Font("微软雅黑", 8F);
            this.textProductColor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 99.99999F);
            this.textProductColor.Name = "textProductColor";
            this.textProductColor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textProductColor.SizeF = new System.Drawing.SizeF(220F, 39.99998F);
            this.textProductColor.StylePriority.UseBorders = false;
            this.textProductColor.StylePriority.UseBorderWidth = false;
            this.textProductColor.StylePriority.UseFont = false;
            this.textProductColor.StylePriority.UseTextAlignment = false;
            this.textProductColor.Text = "颜色:";
            this.textProductColor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // textProductArticleNum
            // 
            this.textProductArticleNum.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.textProductArticleNum.BorderWidth = 0F;
            this.textProductArticleNum.Dpi = 254F;
            this.textProductArticleNum.Font = new System.Drawing.Font("微软雅黑", 8F);
            this.textProductArticleNum.LocationFloat = new DevExpress.Utils.PointFloat(0F, 59.99996F);
            this.textProductArticleNum.Name = "textProductArticleNum";
            this.textProductArticleNum.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textProductArticleNum.SizeF = new System.Drawing.SizeF(400F, 40.00002F);
            this.textProductArticleNum.StylePriority.UseBorders = false;
            this.textProductArticleNum.StylePriority.UseBorderWidth = false;
            this.textProductArticleNum.StylePriority.UseFont = false;
            this.textProductArticleNum.StylePriority.UseTextAlignment = false;
            this.textProductArticleNum.Text = "货号:";
            this.textProductArticleNum.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // textProductBrand
            // 
            this.textProductBrand.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.textProductBrand.BorderWidth = 0F;
            this.textProductBrand.Dpi = 254F;
            this.textProductBrand.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textProductBrand.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.textProductBrand.Name = "textProductBrand";
            this.textProductBrand.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.textProductBrand.SizeF = new System.Drawing.SizeF(400F, 60F);
            this.textProductBrand.StylePriority.UseBorders = false;
            this.textProductBrand.StylePriority.UseBorderWidth = false;
            this.textProductBrand.StylePriority.UseFont = false;
            this.textProductBrand.StylePriority.UseTextAlignment = false;
            this.textProductBrand.Text = "品牌和名称";
            this.textProductBrand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Dpi = 254F;
            this.bottomMarginBand1.HeightF = 0F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // RP_Card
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
            this.SnapGridSize = 31.75F;
            this.Version = "16.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel textProductBrand;
        private DevExpress.XtraReports.UI.XRLabel textDiscountSellPrice;
        private DevExpress.XtraReports.UI.XRLabel textSellPrice;
        private DevExpress.XtraReports.UI.XRLabel textProductSize;
        private DevExpress.XtraReports.UI.XRLabel textProductArticleNum;
        private DevExpress.XtraReports.UI.XRBarCode barCodeProduct;
        private DevExpress.XtraReports.UI.XRLabel textBatch;
        private DevExpress.XtraReports.UI.XRLabel textProductColor;
    }
}
