/*
 * Declares the kinds of stock movement as a plain enum.
 */
namespace UI
{
    /// <summary>
    /// 库存操作类型：采购、销售、其他（盘盈、盘亏）
    /// </summary>
    public enum StockType
    {
        /// <summary>
        /// Value 0, so an unset StockType field defaults to Purchase.
        /// </summary>
        Purchase,
        Sell,
        Other
    }
}
