/*
 * Builds a receipt at print time by stacking full-width labels down one detail band: the shop
 * header, a three-line block for each sold row, then the total. AddLabel places each label at the
 * running top offset and then advances it. The band and page heights are then set from that
 * offset, so the paper length matches the content.
 */
using System;
using System.Data;
using System.Drawing;
using DBUtility;
using DevExpress.XtraReports.UI;

namespace UI
{
    /// <summary>
    /// 销售小票
    /// </summary>
    public class RT_SellList : XtraReport
    {
        public DataRow[] rows;
        private DetailBand Detail;
        private float top;

        public RT_SellList()
        {
            InitializeComponent();
            // 打印时按rows填写，rows须先赋值
            this.BeforePrint += (sender, e) => BindDataSourse();
        }

        private void BindDataSourse()
        {
            // Resetting the offset and clearing old labels lets the same report print again
            // without a second copy stacking below the first.
            top = 0;
            this.Detail.Controls.Clear();
            AddLabel(DataManager.shopModel.ShopName, 12F, true);
            AddLabel("电话：" + DataManager.shopModel.Tel, 8F, false);
            AddLabel("地址：" + DataManager.shopModel.Address, 8F, false);
            AddLabel("时间：" + SystemDataManager.sharedInstance.GetSystemDateTime().ToString("yyyy-MM-dd HH:mm:ss"), 8F, false);
            AddLabel("店员：" + DataManager.userModel.UserName, 8F, false);
            AddLabel("--------------------------------", 8F, false);
            foreach (DataRow row in rows)
            {
                // Unit price after discount, rounded to cents; e.g. 199 × 0.8 = 159.20, and with
                // quantity 2 the line total is 318.40.
                decimal price = Math.Round(CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]), 2);
                int quantity = CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]);
                AddLabel(string.Format("{0}{1}", row["ProductBrand".ToUpper()], row["ProductName".ToUpper()]), 9F, true);
                AddLabel(string.Format("{0} {1} {2}", row["ProductArticleNum".ToUpper()], row["ProductColor".ToUpper()], row["ProductSize".ToUpper()]), 8F, false);
                AddLabel(string.Format("{0} × ¥{1} = ¥{2}", quantity, price, Math.Round(price * quantity, 2)), 8F, false);
            }
            AddLabel("--------------------------------", 8F, false);
            AddLabel("合计：¥" + CalculateHelper.CalSellSumMoney(rows), 12F, true);
            this.Detail.HeightF = top;
            // Page length is the content height plus 30 tenths of a millimetre of feed.
            this.PageHeight = (int)top + 30;
        }

        private void AddLabel(string text, float fontSize, bool bold)
        {
            // Line height in tenths of a millimetre is six times the point size: 8 pt gives 48
            // (4.8 mm) and 12 pt gives 72.
            float height = fontSize * 6;
            XRLabel label = new XRLabel();
            label.Dpi = 254F;
            label.Font = new Font("微软雅黑", fontSize, bold ? FontStyle.Bold : FontStyle.Regular);
            label.LocationFloat = new DevExpress.Utils.PointFloat(0F, top);
            label.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            label.SizeF = new SizeF(this.PageWidth, height);
            label.Text = text;
            label.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Detail.Controls.Add(label);
            top += height;
        }

        private void InitializeComponent()
        {
            this.Detail = new DetailBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.Detail.Dpi = 254F;
            this.Detail.Name = "Detail";
            this.Bands.AddRange(new Band[] { this.Detail });
            this.Dpi = 254F;
            this.Font = new Font("微软雅黑", 8F);
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageWidth = 580;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
