using DBUtility;

namespace UI
{
    /// <summary>
    /// 商品尺码
    /// </summary>
    public class BD_ProductSize : BD_Product
    {
        /// <summary>
        /// Size list: the ProductSize column, captioned 尺码, loaded by GetProductSize.
        /// </summary>
        public BD_ProductSize() : base("ProductSize", "尺码", DataManager.sharedInstance.GetProductSize) { }
    }
}
