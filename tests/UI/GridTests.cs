using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBUtility;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using MiniExcelLibs;
using UI;
using Utility;
using Xunit;
using static Tests.UI.Fixture;

namespace Tests.UI
{
    /// <summary>
    /// The list screens' grids, on purchases, sales and brands of a shop of its own,
    /// seen by a clerk (张三) who is no admin.
    /// </summary>
    [Collection("DataManager")]
    public class GridTests
    {
        /// <summary>
        /// A fresh shop per run, so only the rows seeded here are listed.
        /// </summary>
        static readonly string shopID = Guid.NewGuid().ToString();
        static readonly DateTime day = new DateTime(2023, 5, 10);

        static GridTests()
        {
            Connect();
            // where 1=2 returns no rows but the table's columns, as a template for the inserts.
            DataTable purchase = SqlServerHelper.GetDataTable("select * from ST_Purchase where 1=2", "ST_Purchase");
            Add(purchase, "张三", day, "A1", 3, 100m, 1m, 150m);
            // 80.5 × 2 = 161, the second MONEY value checked below.
            Add(purchase, "李四", day.AddHours(1), "B2", 2, 80.5m, 0.9m, 120m);
            DataTable sell = SqlServerHelper.GetDataTable("select * from ST_Sell where 1=2", "ST_Sell");
            Add(sell, "张三", day, "A1", 2, 60m, 1m, 100m);
            Add(sell, "张三", day.AddHours(1), "B2", 1, 20m, 0.8m, 50m);
            Add(sell, "李四", day.AddHours(2), "A1", 3, 60m, 0.9m, 100m);
            // The next day is still inside the range Open uses, so the sales list shows 4 rows.
            Add(sell, "李四", day.AddDays(1), "B2", 1, 20m, 1m, 50m);
            DataTable brand = SqlServerHelper.GetDataTable("select * from BD_ProductBrand where 1=2", "BD_ProductBrand");
            brand.Rows.Add(Guid.NewGuid(), new Guid(shopID), "李宁", 1);
            // All three tables are saved in one call.
            DataHelper.UpdateDataTable(purchase, sell, brand);
        }

        static void Add(DataTable dt, string filler, DateTime time, string article, int quantity, decimal purchasePrice, decimal discount, decimal sellPrice)
        {
            DataRow row = dt.NewRow();
            row["MASTERID"] = Guid.NewGuid();
            row["SHOPID"] = shopID;
            foreach (string c in new[] { "PRODUCTBRAND", "PRODUCTNAME", "PRODUCTCOLOR", "PRODUCTSIZE", "BATCH" }) row[c] = "X";
            row["PRODUCTARTICLENUM"] = article;
            row["FILLER"] = filler;
            row["FILLTIME"] = time;
            row["QUANTITY"] = quantity;
            row["PURCHASEPRICE"] = purchasePrice;
            row["DISCOUNT"] = discount;
            row["SELLPRICE"] = sellPrice;
            dt.Rows.Add(row);
        }

        public GridTests()
        {
            // Runs before every test, so the IsAdmin = 1 set in one test is back to 0 in the next.
            SignIn(shopID, "张三", 0);
        }

        static T Open<T>() where T : BaseForm1, new()
        {
            // From day to day + 1, which covers every seeded row.
            return Fixture.Open<T>("STARTDATE", day, "ENDDATE", day.AddDays(1));
        }

        static bool Enabled(BaseForm form, string button)
        {
            return Get<BarButtonItem>(form, button).Enabled;
        }

        static DataGridView Shown(Control grid)
        {
            // Single throws unless the grid hosts exactly one DataGridView.
            return grid.Controls.OfType<DataGridView>().Single();
        }

        [Fact]
        public void PurchaseList_ShowsRowsWithMoneyAndSums_AndExportsThem()
        {
            using (ST_Purchase form = Open<ST_Purchase>())
            {
                Assert.Equal(2, form.grv.RowCount);
                // 采购金额 is unbound: purchase price × quantity, from the screen's handler
                Assert.Equal(new[] { "张三 300.00", "李四 161.00" }, Enumerable.Range(0, 2).Select(i => form.grv.GetDataRow(i)["FILLER"] + " " + form.grv.GetRowCellValue(i, "MONEY")));
                // 300 + 161 = 461; the quantity sum is 3 + 2 = 5.
                Assert.Equal(461m, form.grv.Columns["MONEY"].SummaryItem.SummaryValue);
                Assert.Equal(5m, form.grv.Columns["QUANTITY"].SummaryItem.SummaryValue);

                // 导出 asks where to save: the file name is typed and 保存 pressed
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
                WithDialogs(() => Call(form, "Action_Export"), dialog =>
                {
                    // The file name box is the dialog's only editable drop-down.
                    dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    dialog.AcceptButton.PerformClick();
                });
                // true reads the first row as headers, which are the column captions.
                DataTable back = MiniExcel.QueryAsDataTable(path, true);
                File.Delete(path);
                Assert.Equal(2, back.Rows.Count);
                // MONEY reads back as a number: 300, not 300.00.
                Assert.Equal(new[] { "A1 3 300 张三", "B2 2 161 李四" }, back.Rows.Cast<DataRow>().Select(r => string.Format("{0} {1} {2} {3}", r["货号"], r["数量"], r["采购金额"], r["填写人"])));
            }
        }

        [Fact]
        public void FocusAndSelection_DriveTheScreensButtonsAndRows()
        {
            using (ST_Purchase form = Open<ST_Purchase>())
            {
                // moving to a row someone else filled in leaves it read-only for this clerk
                form.grv.FocusedRowHandle = 1;
                Assert.False(Enabled(form, "btnEdit"));
                form.grv.FocusedRowHandle = 0;
                Assert.True(Enabled(form, "btnEdit"));
            }
            using (ST_Sell form = Open<ST_Sell>())
            {
                DataGridView dgv = Shown(form.grd);
                Assert.Equal(4, dgv.Rows.Count);
                dgv.ClearSelection();
                dgv.Rows[0].Selected = true;
                dgv.Rows[2].Selected = true;
                dgv.Rows[3].Selected = true;
                // false skips the permission check: all three selected rows come back.
                Assert.Equal(new[] { "张三 A1", "李四 A1", "李四 B2" }, form.GetSelectedRows(form.grv, false).Select(r => r["FILLER"] + " " + r["PRODUCTARTICLENUM"]));
                // with the permission check only the clerk's own row stays
                Assert.Equal("张三 A1", string.Join(";", form.GetSelectedRows(form.grv, true).Select(r => r["FILLER"] + " " + r["PRODUCTARTICLENUM"])));
                // an admin may change every row
                DataManager.userModel.IsAdmin = 1;
                Assert.Equal(3, form.GetSelectedRows(form.grv, true).Length);
            }
        }

        [Fact]
        public void EditingACell_EnablesSaveAndChangesTheRow()
        {
            using (BD_ProductBrand form = Fixture.Open<BD_ProductBrand>())
            {
                DataGridView dgv = Shown(form.grd);
                Assert.False(Enabled(form, "btnSave"));
                dgv.CurrentCell = dgv.Rows[0].Cells["PRODUCTBRAND"];
                dgv.BeginEdit(true);
                dgv.EditingControl.Text = "安踏";
                // Save is enabled while the cell is still being edited, before the value is
                // committed.
                Assert.True(Enabled(form, "btnSave"));
                // Commits the pending edit to the row; only then is it Modified.
                Assert.True(GridHelper.ValidateGridEditor(form.grd));
                DataRow row = form.dtMaster.Rows[0];
                Assert.Equal(DataRowState.Modified, row.RowState);
                Assert.Equal("安踏", row["PRODUCTBRAND"]);
            }
        }
    }
}
