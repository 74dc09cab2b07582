using DBUtility;

namespace UI
{
    /// <summary>
    /// 商品颜色
    /// </summary>
    public class BD_ProductColor : BD_Product
    {
        /// <summary>
        /// Colour list: the ProductColor column, captioned 颜色, loaded by GetProductColor.
        /// </summary>
        public BD_ProductColor() : base("ProductColor", "颜色", DataManager.sharedInstance.GetProductColor) { }
    }
}
