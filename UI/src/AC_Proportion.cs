/*
 * Shows a pie chart of stock quantity per product, filtered by a brand and a name chosen or typed
 * in two combo boxes on the query strip.
 */
using DBUtility;

namespace UI
{
    /// <summary>
    /// 商品库存分布
    /// </summary>
    public class AC_Proportion : AC_Chart
    {
        public AC_Proportion() : base("商品库存分布", "库存数量", DevExpress.XtraCharts.ViewType.Pie)
        {
        }

        /// <summary>
        /// 品牌、名称，为空不过滤
        /// </summary>
        protected override void InitData()
        {
            CreateProductComboBoxEdit("ProductBrand", "品牌", scrollPanel, DataManager.sharedInstance.GetProductBrand(), false);
            CreateProductComboBoxEdit("ProductName", "名称", scrollPanel, DataManager.sharedInstance.GetProductName(), false);
        }

        protected override void GetData()
        {
            // string.Concat turns a null EditValue into an empty string, so a box left untouched
            // sends "" rather than null.
            this.dtMaster = DataManager.sharedInstance.GetProportion(
                string.Concat(this.baseEditDictionary["ProductBrand".ToUpper()].EditValue),
                string.Concat(this.baseEditDictionary["ProductName".ToUpper()].EditValue));
        }
    }
}
