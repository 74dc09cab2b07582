using DBUtility;

namespace UI
{
    /// <summary>
    /// 商品品牌
    /// </summary>
    public class BD_ProductBrand : BD_Product
    {
        /// <summary>
        /// Brand list: the ProductBrand column, captioned 品牌, loaded by GetProductBrand.
        /// </summary>
        public BD_ProductBrand() : base("ProductBrand", "品牌", DataManager.sharedInstance.GetProductBrand) { }
    }
}
