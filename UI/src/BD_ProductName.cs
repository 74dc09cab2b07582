using DBUtility;

namespace UI
{
    /// <summary>
    /// 商品名称
    /// </summary>
    public class BD_ProductName : BD_Product
    {
        /// <summary>
        /// Name list: the ProductName column, captioned 名称, loaded by GetProductName.
        /// </summary>
        public BD_ProductName() : base("ProductName", "名称", DataManager.sharedInstance.GetProductName) { }
    }
}
