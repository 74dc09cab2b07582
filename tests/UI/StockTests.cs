/*
 * Enters purchases, sales, returns, overage, shortage and stock-list edits through the stock
 * screens and the dialogs they open, in a shop created for this class. Products are one brand and
 * name that differ by article and size. Product supplies them as name/value pairs for Set, and Tag
 * builds the comma-joined QR text that a scan would type in. Seed writes matching stock, purchase
 * and price rows directly. Each test then reads the stock quantity back through Stock and the
 * stored documents through DataManager. Several articles contain an apostrophe and must come back
 * intact through the queries.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBUtility;
using UI;
using Utility;
using Xunit;
using static Tests.UI.Fixture;

namespace Tests.UI
{
    /// <summary>
    /// Purchase, sale, returns, overage, shortage and the stock list as the screens and their dialogs do them, for a shop of its own.
    /// </summary>
    [Collection("DataManager")]
    public class StockTests
    {
        /// <summary>
        /// A new shop ID for each run. The constructor signs every test instance in to it, and Seed
        /// writes its rows there.
        /// </summary>
        static readonly string shopID = Guid.NewGuid().ToString();

        public StockTests()
        {
            SignIn(shopID);
        }

        static object[] Product(string article, string size)
        {
            // Alternating field names and values, as Set and Seed take them. Colour and batch are
            // fixed, so article and size alone tell the products apart.
            return new object[] { "ProductBrand", "耐克", "ProductName", "跑鞋", "ProductArticleNum", article, "ProductColor", "黑", "ProductSize", size, "Batch", "B1" };
        }

        /// <summary>The text RP_Card puts into a product tag's QR code.</summary>
        static string Tag(string article, string size)
        {
            // Brand, colour and size are UTF-8 encoded, while article and batch are used as they
            // are. Commas separate the five fields.
            return string.Format("{0},{1},{2},{3},B1", EncodingHelper.StringToUTF8("耐克"), article, EncodingHelper.StringToUTF8("黑"), EncodingHelper.StringToUTF8(size));
        }

        static int Stock(string article, string size)
        {
            DataTable dt = DataManager.sharedInstance.GetStock("耐克", "跑鞋", article, "黑", size, "B1", false);
            // A product with no stock row counts as 0.
            return dt.Rows.Count == 0 ? 0 : Convert.ToInt32(dt.Rows[0]["QUANTITY"]);
        }

        /// <summary>Stock with its purchase and sell price, as an earlier purchase leaves it.</summary>
        static void Seed(string article, string size, int quantity, decimal purchasePrice, decimal sellPrice, decimal discount)
        {
            DataTable stock = SqlServerHelper.GetDataTable("select * from ST_Stock where 1=2", "ST_Stock");
            DataTable purchase = SqlServerHelper.GetDataTable("select * from ST_Purchase where 1=2", "ST_Purchase");
            DataTable price = SqlServerHelper.GetDataTable("select * from ST_Price where 1=2", "ST_Price");
            // The same product is written to three tables. A field name is upper-cased to find its
            // column, and a field the table lacks is skipped.
            foreach (DataTable dt in new[] { stock, purchase, price })
            {
                DataRow row = dt.NewRow();
                row["MASTERID"] = Guid.NewGuid();
                row["SHOPID"] = shopID;
                object[] values = Product(article, size);
                for (int i = 0; i < values.Length; i += 2)
                    if (dt.Columns.Contains(((string)values[i]).ToUpper())) row[((string)values[i]).ToUpper()] = values[i + 1];
                // Stock and purchase get the quantity, and only the purchase gets a purchase
                // price. The purchase and price rows get the sell price, discount, filler and a
                // time one day back.
                if (dt != price) row["QUANTITY"] = quantity;
                if (dt == purchase) row["PURCHASEPRICE"] = purchasePrice;
                if (dt != stock) { row["SELLPRICE"] = sellPrice; row["DISCOUNT"] = discount; row["FILLER"] = "张三"; row["FILLTIME"] = DateTime.Now.AddDays(-1); }
                dt.Rows.Add(row);
            }
            DataHelper.UpdateDataTable(stock, purchase, price);
        }

        [Fact]
        public void Purchase_TwoLinesRaiseStockAndSetThePrice()
        {
            using (ST_Purchase form = Open<ST_Purchase>())
            {
                WithDialogs(() => Call(form, "Action_New"), f =>
                {
                    ST_StockAdd add = (ST_StockAdd)f;
                    Set(add, Product("P'1", "40"));
                    // The first line: size 40, 3 pieces at purchase price 60, sell price 100,
                    // discount 0.9.
                    Set(add, "PurchasePrice", 60m, "SellPrice", 100m, "Discount", 0.9m, "Quantity", 3m);
                    Call(add, "Action_New");
                    // Action_New starts a second line, and only size and quantity are changed for
                    // it. The other fields carried over are what the stock and price assertions
                    // rely on.
                    Set(add, "ProductSize", "41", "Quantity", 2m);
                    Call(add, "Action_Yes");
                });
            }
            Assert.Equal(3, Stock("P'1", "40"));
            Assert.Equal(2, Stock("P'1", "41"));
            DataTable purchase = DataManager.sharedInstance.GetPurchase("", "", "耐克", "", "P'1", "", "", "");
            Assert.Equal(new[] { "张三", "张三" }, purchase.Rows.Cast<DataRow>().Select(r => r["FILLER"]));
            DataRow price = DataManager.sharedInstance.GetPrice("耐克", "跑鞋", "P'1").Rows[0];
            Assert.Equal(100m, price["SELLPRICE"]);
            Assert.Equal(0.9m, price["DISCOUNT"]);
        }

        [Fact]
        public void StockAdd_RefusesEmptyBrandZeroQuantityAndZeroPrice()
        {
            DataTable dtMaster = SqlServerHelper.GetDataTable("select * from ST_Purchase where 1=2", "ST_Purchase");
            using (ST_StockAdd add = new ST_StockAdd { dtMaster = dtMaster, stockType = StockType.Purchase })
            {
                add.Show();
                Set(add, Product("R-1", "40"));
                Set(add, "ProductBrand", "", "PurchasePrice", 60m, "SellPrice", 100m, "Discount", 1m, "Quantity", 1m);
                int messages = 0;
                // An empty brand brings up one message box, which the handler closes with OK.
                WithDialogs(() => Call(add, "Action_Yes"), f => { messages++; f.DialogResult = DialogResult.OK; });
                Assert.Equal(1, messages);
                Set(add, "ProductBrand", "耐克", "Quantity", 0m);
                Call(add, "Action_Yes");
                Set(add, "Quantity", 1m, "PurchasePrice", 0m);
                Call(add, "Action_Yes");
                // Neither zero quantity nor zero purchase price closes the dialog or adds a row.
                Assert.Equal(DialogResult.None, add.DialogResult);
                Assert.Equal(0, dtMaster.Rows.Count);
            }
        }

        [Fact]
        public void Sell_ScannedTagWithMemberAddsScorePrintsReceiptAndLowersStock()
        {
            // 5 pieces are seeded at sell price 200 with discount 0.8, so one piece sells for 160.
            Seed("S-1", "42", 5, 60m, 200m, 0.8m);
            DataTable member = DataManager.sharedInstance.GetMemberByTel("13800138000");
            DataRow m = member.NewRow();
            m["MASTERID"] = Guid.NewGuid();
            m["SHOPID"] = shopID;
            m["MEMBERNAME"] = "王五";
            m["TEL"] = "13800138000";
            m["SCORE"] = 10m;
            member.Rows.Add(m);
            DataHelper.UpdateDataTable(member);
            string printed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed", HardWareHelper.GetBillPrinter());
            int receipts = Directory.Exists(printed) ? Directory.GetFiles(printed).Length : 0;

            using (ST_Sell form = Open<ST_Sell>())
            {
                // The sale opens the product dialog first and then the cashier dialog, and the
                // handler tells them apart by type.
                WithDialogs(() => Call(form, "Action_New"), f =>
                {
                    if (f is ST_StockDel)
                    {
                        Set((BaseForm)f, "ProductArticleNum", Tag("S-1", "42"));
                        Call(f, "Action_Refresh");
                        // Refreshing twice on the same tag gives a quantity of 2, as the sold
                        // quantity and the remaining stock of 3 show.
                        Call(f, "Action_Refresh");
                        Call(f, "Action_Yes");
                    }
                    else
                    {
                        Set((BaseForm)f, "Tel", "13800138000");
                        Call(f, "Action_Yes");
                    }
                });
            }
            Assert.Equal(3, Stock("S-1", "42"));
            // The member's score rises by the amount paid: 2 × 200 × 0.8 = 320 on top of the 10
            // they had.
            Assert.Equal(10m + 320m, DataManager.sharedInstance.GetMemberByTel("13800138000").Rows[0]["SCORE"]);
            DataRow sell = DataManager.sharedInstance.GetSell("", "", "", "", "S-1", "", "", "", "").Rows[0];
            Assert.Equal("13800138000", sell["TEL"]);
            Assert.Equal(2, sell["QUANTITY"]);
            // Exactly one more file appears in the bill printer's folder for the receipt.
            Assert.Equal(receipts + 1, Directory.GetFiles(printed).Length);
        }

        [Fact]
        public void Cashier_APhoneOfNoMember_PaysWithoutPoints()
        {
            using (ST_CashierDialog cashier = new ST_CashierDialog { payable = 100m })
            {
                cashier.Show();
                Set(cashier, "Tel", "13000000001");
                Call(cashier, "Action_Yes");
                Assert.Equal(DialogResult.Yes, cashier.DialogResult);
                // The phone matches no member, so payment goes through and no member row is
                // loaded.
                Assert.Empty(cashier.dtMember.Rows);
            }
        }

        [Fact]
        public void PurchaseReturn_LowersStockAtPurchasePrice()
        {
            Seed("T'1", "40", 4, 60m, 100m, 0.5m);
            decimal money = 0;
            using (ST_Purchase form = Open<ST_Purchase>())
            {
                WithDialogs(() => Call(form, "Action_Revoke"), f =>
                {
                    ST_StockDel del = (ST_StockDel)f;
                    Set(del, "ProductArticleNum", Tag("T'1", "40"));
                    Call(del, "Action_Refresh");
                    // Returns 3 of the 4 seeded pieces.
                    del.dtSelect.Rows[0]["QUANTITY"] = 3;
                    money = Convert.ToDecimal(del.grvSelect.GetRowCellValue(0, "MONEY"));
                    Call(del, "Action_Yes");
                });
            }
            // The return is valued at the purchase price: 3 × 60 = 180, not at the discounted sell
            // price of 50.
            Assert.Equal(180m, money);
            Assert.Equal(1, Stock("T'1", "40"));
            // The return is stored as a purchase row with a negative quantity.
            Assert.Contains(-3, DataManager.sharedInstance.GetPurchase("", "", "", "", "T'1", "", "", "").Rows.Cast<DataRow>().Select(r => r["QUANTITY"]));
        }

        [Fact]
        public void OverageAddsAndShortageRemovesStock()
        {
            using (ST_Overage form = Open<ST_Overage>())
            {
                WithDialogs(() => Call(form, "Action_New"), f =>
                {
                    Set((BaseForm)f, Product("O-1", "39"));
                    Set((BaseForm)f, "Quantity", 4m);
                    Call(f, "Action_Yes");
                });
            }
            Assert.Equal(4, Stock("O-1", "39"));
            using (ST_Shortage form = Open<ST_Shortage>())
            {
                WithDialogs(() => Call(form, "Action_New"), f =>
                {
                    Set((BaseForm)f, "ProductArticleNum", Tag("O-1", "39"));
                    // A single refresh takes one piece, so stock goes from 4 to 3, and one
                    // shortage row is stored.
                    Call(f, "Action_Refresh");
                    Call(f, "Action_Yes");
                });
            }
            Assert.Equal(3, Stock("O-1", "39"));
            Assert.Single(DataManager.sharedInstance.GetShortage("", "", "", "", "O-1", "", "", "").Rows);
        }

        [Fact]
        public void StockList_ShowsStockAndSavesANewDiscount()
        {
            Seed("L'1", "40", 7, 60m, 100m, 1m);
            using (ST_Stock form = Open<ST_Stock>())
            {
                Set(form, "ProductArticleNum", "L'1");
                Call(form, "Action_Refresh");
                Assert.Equal(7, form.grv.GetRowCellValue(0, "QUANTITY"));
                // The discounted sell price is sell price × discount: 100 × 1 = 100, and 70 once
                // the discount is 0.7.
                Assert.Equal(100m, form.grv.GetRowCellValue(0, "DISCOUNTSELLPRICE"));
                form.dtMaster.Rows[0]["DISCOUNT"] = 0.7m;
                Assert.True((bool)Call(form, "Action_Save"));
                Assert.Equal(70m, form.grv.GetRowCellValue(0, "DISCOUNTSELLPRICE"));
            }
            // The new discount is stored in the price table, not only shown in the grid.
            Assert.Equal(0.7m, DataManager.sharedInstance.GetPrice("耐克", "跑鞋", "L'1").Rows[0]["DISCOUNT"]);
        }
    }
}
