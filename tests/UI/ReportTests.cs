/*
 * Checks the day, month, graph, ranking, proportion and product-card reports against a fixed set
 * of sales and stock rows in a shop created for this class. The static constructor inserts four
 * sales (two clerks, three days, two months) and three stock rows once, and every test instance
 * signs in to that shop before it runs. Each report form is opened with its filter values and its
 * data table, grid or ZedGraph pane is read. The expected sums are worked out from the seeded
 * quantity, sell price, discount and purchase price.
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
using ZedGraph;
using static Tests.UI.Fixture;

namespace Tests.UI
{
    /// <summary>
    /// Sales by two clerks on two days and one month apart, and stock, for a shop of its own.
    /// </summary>
    [Collection("DataManager")]
    public class ReportTests
    {
        /// <summary>
        /// A new GUID for each test run. The seeded rows and SignIn share it, so the reports only
        /// ever see the rows inserted here.
        /// </summary>
        static readonly string shopID = Guid.NewGuid().ToString();

        static ReportTests()
        {
            Connect();
            // The condition 1=2 is never true, so the query returns an empty table that still has
            // the ST_Sell columns. The rows added below are inserted together with the stock rows
            // by the single UpdateDataTable call at the end.
            DataTable sell = SqlServerHelper.GetDataTable("select * from ST_Sell where 1=2", "ST_Sell");
            // Sale amounts are quantity × sell price × discount, and profit is quantity × (sell
            // price × discount − purchase price). This row gives 2 × 100 × 1 = 200 and 2 × (100 −
            // 60) = 80. The April row gives 3 × 50 × 0.8 = 120 and 3 × (40 − 20) = 60.
            AddSell(sell, "张三", "2023-03-10 09:00:00", "李宁", "跑鞋", "A1", 2, 100m, 1m, 60m);
            AddSell(sell, "张三", "2023-04-11 11:00:00", "安踏", "T恤", "B2", 3, 50m, 0.8m, 20m);
            AddSell(sell, "李四", "2023-03-11 10:00:00", "安踏", "T恤", "B2", 5, 50m, 0.8m, 20m);
            AddSell(sell, "李四", "2023-03-11 15:00:00", "李宁", "跑鞋", "A1", 1, 100m, 1m, 60m);
            DataTable stock = SqlServerHelper.GetDataTable("select * from ST_Stock where 1=2", "ST_Stock");
            AddStock(stock, "李宁", "跑鞋", "A1", 6);
            AddStock(stock, "安踏", "T恤", "B2", 2);
            // A product with stock but no sales. The brand filter in the proportion test must keep
            // this one and the shoes, and drop the T-shirts of the other brand.
            AddStock(stock, "李宁", "外套", "C3", 4);
            DataHelper.UpdateDataTable(sell, stock);
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so every test signs in again to the class's
        /// shop.
        /// </summary>
        public ReportTests()
        {
            SignIn(shopID);
        }

        /// <summary>
        /// Fixes colour, size and batch, so that all rows with the same brand, name and article
        /// describe one product. It also adds the row to the table and hands it back for the caller
        /// to fill in the rest.
        /// </summary>
        static DataRow Product(DataTable dt, string brand, string name, string article)
        {
            DataRow row = dt.NewRow();
            row["MASTERID"] = Guid.NewGuid();
            row["SHOPID"] = shopID;
            row["PRODUCTBRAND"] = brand;
            row["PRODUCTNAME"] = name;
            row["PRODUCTARTICLENUM"] = article;
            row["PRODUCTCOLOR"] = "红";
            row["PRODUCTSIZE"] = "L";
            row["BATCH"] = "B1";
            dt.Rows.Add(row);
            return row;
        }

        static void AddSell(DataTable dt, string filler, string time, string brand, string name, string article, int quantity, decimal sellPrice, decimal discount, decimal purchasePrice)
        {
            DataRow row = Product(dt, brand, name, article);
            row["FILLER"] = filler;
            row["FILLTIME"] = DateTime.Parse(time);
            row["QUANTITY"] = quantity;
            row["SELLPRICE"] = sellPrice;
            row["DISCOUNT"] = discount;
            row["PURCHASEPRICE"] = purchasePrice;
        }

        static void AddStock(DataTable dt, string brand, string name, string article, int quantity)
        {
            Product(dt, brand, name, article)["QUANTITY"] = quantity;
        }

        static GraphPane Chart(Form form)
        {
            // The report's chart control holds the ZedGraph control as its first child, and the
            // pane on that control holds the curves the tests inspect.
            return ((ZedGraphControl)Get<Control>(form, "chartControl1").Controls[0]).GraphPane;
        }

        static string Row(DataTable dt, string filler, string time)
        {
            // Single throws if no row or several rows match. The time must be written as the table
            // shows it, for example a month key such as 2023-03 in the month report.
            DataRow row = dt.Select(string.Format("FILLER='{0}' and FILLTIME='{1}'", filler, time)).Single();
            return string.Format("{0} {1:0.00} {2:0.00}", row["QUANTITY"], row["SELLS"], row["PROFIT"]);
        }

        [Fact]
        public void PrintedCard_QrCodeHoldsTheRowText()
        {
            DataTable dt = SqlServerHelper.GetDataTable("select * from ST_Purchase where 1=2", "ST_Purchase");
            DataRow row = Product(dt, "李宁,Pro", "跑鞋", "A-1");
            row["SELLPRICE"] = 299m;
            row["DISCOUNT"] = 0.8m;
            // A unique printer name gives this print its own folder under printed, so Single below
            // can only find this card's image.
            string printer = "test-" + Guid.NewGuid().ToString("N");
            using (RP_Card card = new RP_Card { row = row })
                card.Print(printer);
            string file = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed", printer), "*.png").Single();
            // the brand's comma is encoded: ST_StockDel splits the scanned text at commas
            string[] parts = Scan(file).Split(',');
            Assert.Equal(new[] { "李宁,Pro", "A-1", "红", "L", "B1" }, parts.Select(EncodingHelper.UTF8ToString).ToArray());
        }

        [Fact]
        public void SellReports_SumPerDayAndMonth()
        {
            // the day report pivots days against clerks, with totals
            using (var day = Open<AC_SellReprot>("STARTDATE", new DateTime(2023, 3, 10), "ENDDATE", new DateTime(2023, 3, 11)))
            {
                // One row for each clerk and day in the range: the first clerk on 03-10 and the
                // second clerk on 03-11.
                Assert.Equal(2, day.dtMaster.Rows.Count);
                DataTable shown = (DataTable)Get<Control>(day, "grd").Controls.OfType<DataGridView>().Single().DataSource;
                Func<string, string, string> cell = (rowLabel, clerk) =>
                {
                    DataRow r = shown.Rows.Cast<DataRow>().Single(x => (string)x[0] == rowLabel);
                    // The pivot names its columns "clerk | measure". The format 0.## drops
                    // trailing zeros. A clerk with no sales that day has empty cells, so the three
                    // values join into two spaces, as the next assertion expects.
                    return string.Join(" ", new[] { "销售数量", "销售额(元)", "利润(元)" }.Select(d => string.Format("{0:0.##}", r[clerk + " | " + d])));
                };
                Assert.Equal(new[] { "2023-03-10", "2023-03-11", "总计" }, shown.Rows.Cast<DataRow>().Select(r => (string)r[0]));
                Assert.Equal("2 200 80", cell("2023-03-10", "张三"));
                Assert.Equal("  ", cell("2023-03-11", "张三"));
                // 5 T-shirts give 5 × 40 = 200 and 5 × 20 = 100 profit. 1 shoe gives 100 and 40.
                // Together that is 6, 300 and 140.
                Assert.Equal("6 300 140", cell("2023-03-11", "李四"));
                Assert.Equal("8 500 220", cell("总计", "总计"));
            }
            // a range inside two months widens to both whole months
            using (var month = Open<AC_SellMonth>("STARTDATE", new DateTime(2023, 3, 15), "ENDDATE", new DateTime(2023, 4, 1)))
            {
                // One row for each clerk and month: the first clerk in March and April, the second
                // clerk in March only.
                Assert.Equal(3, month.dtMaster.Rows.Count);
                Assert.Equal("2 200.00 80.00", Row(month.dtMaster, "张三", "2023-03"));
                Assert.Equal("3 120.00 60.00", Row(month.dtMaster, "张三", "2023-04"));
                Assert.Equal("6 300.00 140.00", Row(month.dtMaster, "李四", "2023-03"));
            }
        }

        [Fact]
        public void SellGraph_OneLinePerClerkPlusTotal_OnePointPerRow()
        {
            using (var day = Open<AC_SellReprot>("STARTDATE", new DateTime(2023, 3, 1), "ENDDATE", new DateTime(2023, 4, 30)))
            using (AC_SellGraph graph = new AC_SellGraph { dtMaster = day.dtMaster })
            {
                graph.Show();
                Application.DoEvents();
                CurveList curves = Chart(graph).CurveList;
                // Curves are looked up by label. The first clerk sold on two days, the second
                // clerk on one, and the total curve has a point for each of the three days.
                Assert.Equal(new[] { 2, 1, 3 }, new[] { "张三", "李四", "合计" }.Select(n => curves[n].Points.Count));
                // the total per day: 2, 5+1, 3; each clerk's points stand at their days, in day order
                Assert.Equal(new double[] { 2, 6, 3 }, Enumerable.Range(0, 3).Select(i => curves["合计"].Points[i].Y));
                // X is the 1-based position of the day among all days in the data: 03-10 is 1,
                // 03-11 is 2 and 04-11 is 3.
                Assert.Equal(new double[] { 1, 3 }, Enumerable.Range(0, 2).Select(i => curves["张三"].Points[i].X));
                Assert.Equal(2, curves["李四"].Points[0].X);

                // Switches the plotted measure to profit. DoEvents lets the form handle the
                // change, and the pane is read again instead of reusing the earlier curve list.
                graph.baseEditDictionary["VALUETYPE"].EditValue = "利润(元)";
                Application.DoEvents();
                Assert.Equal(new double[] { 80, 140, 60 }, Enumerable.Range(0, 3).Select(i => Chart(graph).CurveList["合计"].Points[i].Y));
            }
        }

        [Fact]
        public void Ranking_OrdersProductsByQuantitySoldInRange()
        {
            using (var ranking = Open<AC_Ranking>("STARTDATE", new DateTime(2023, 3, 10), "ENDDATE", new DateTime(2023, 3, 11)))
            {
                // Only the March sales fall in the range: 5 T-shirts against 2 + 1 shoes. The
                // April T-shirt sale is left out, so T-shirts rank first.
                Assert.Equal(new[] { "安踏T恤B2", "李宁跑鞋A1" }, ranking.dtMaster.AsEnumerable().Select(r => r.Field<string>("PRODUCT")));
                IPointList bars = Chart(ranking).CurveList.Single().Points;
                Assert.Equal(new double[] { 5, 3 }, Enumerable.Range(0, bars.Count).Select(i => bars[i].Y));
            }
        }

        [Fact]
        public void Proportion_SlicesTheStockOfTheChosenBrand()
        {
            using (var proportion = Open<AC_Proportion>("PRODUCTBRAND", "李宁"))
            {
                // Each slice is one stock row of the brand, labelled brand, name and article, with
                // its quantity as the value: 6 shoes and 4 jackets.
                var slices = Chart(proportion).CurveList.Cast<PieItem>().Select(p => p.Label.Text + " " + p.Value);
                Assert.Equal(new[] { "李宁跑鞋A1 6", "李宁外套C3 4" }, slices);
            }
            // With no brand chosen, all three stock rows of the shop become slices.
            using (var proportion = Open<AC_Proportion>())
                Assert.Equal(3, Chart(proportion).CurveList.Count);
        }
    }
}
