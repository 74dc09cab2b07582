/*
 * Fills a small price-tag report from one DataRow each time it prints: the BeforePrint handler
 * copies brand and name, article number, color, size, batch and prices into the labels and sets a
 * QR code payload. The caller must assign row before printing.
 */
using DBUtility;
using System;
using System.Data;
using DevExpress.XtraReports.UI;
using Utility;

namespace UI
{
    public partial class RP_Card : DevExpress.XtraReports.UI.XtraReport
    {
        public DataRow row;
        public RP_Card()
        {
            InitializeComponent();
            this.BeforePrint += (sender, e) => BindDataSourse();
        }

        private void BindDataSourse()
        {
            this.textProductBrand.Text = string.Format("{0}{1}", row["ProductBrand".ToUpper()], row["ProductName".ToUpper()]);
            this.textProductArticleNum.Text = "货号：" + row["ProductArticleNum".ToUpper()];
            this.textProductColor.Text = "颜色：" + row["ProductColor".ToUpper()];
            this.textProductSize.Text = "尺码：" + row["ProductSize".ToUpper()];
            this.textBatch.Text = "批次：" + row["Batch".ToUpper()];
            this.textSellPrice.Text = "原价：¥" + row["SellPrice".ToUpper()];
            // The discounted price is SellPrice times Discount, rounded to two places, e.g. 199.99
            // × 0.85 = 169.9915 → 169.99.
            this.textDiscountSellPrice.Text = "¥" + Math.Round(CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]), 2);
            // The QR payload joins brand, article number, color, size and batch with commas, in
            // that order.
            this.barCodeProduct.Text = string.Format("{0},{1},{2},{3},{4}",
                EncodingHelper.StringToUTF8("" + row["ProductBrand".ToUpper()]),
                row["ProductArticleNum".ToUpper()],
                EncodingHelper.StringToUTF8("" + row["ProductColor".ToUpper()]),
                EncodingHelper.StringToUTF8("" + row["ProductSize".ToUpper()]),
                row["Batch".ToUpper()]);
        }
    }
}
