/*
 * Sales-record screen: a grid lists sales filtered by date range, product attributes and member
 * phone, and toolbar actions add, edit, delete, return and print sales. Every change follows the
 * same path: stock is adjusted through AddStock or DeleteStock, and member score through AddScore,
 * DeleteScore or a direct update, on a member table fetched for the affected rows. The stock and
 * member tables are then passed to Action_Save2. The grid computes the discounted price and the
 * amount itself, as unbound columns from SellPrice, Discount and Quantity. GetData fetches the
 * rows, and the first load runs when the form is shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraReports.UI;

using Utility;

namespace UI
{
    /// <summary>
    /// ST_Sell 的摘要说明。
    /// </summary>
    public partial class ST_Sell : BaseForm1
    {
        #region 构造函数

        public ST_Sell()
        {
            // Must run before RegisterEvent, because the handlers attach to grv, which is created
            // here.
            InitializeComponent();

            //注册事件
            RegisterEvent();
        }

        #endregion

        #region 初始化数据

        /// <summary>
        /// 初始化控件数据
        /// </summary>
        private void InitData()
        {
            SetFillMode("FILLER", "FILLTIME", true);

            // Both date editors default to the system date from SystemDataManager, so the first
            // query covers a single day.
            DateTime dt = DBUtility.SystemDataManager.sharedInstance.GetSystemDateTime();

            //起始日期
            EditorCreateHelper.CreateDateEdit("StartDate", "日期",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary).EditValue = dt;
            //结束日期
            EditorCreateHelper.CreateDateEdit("EndDate", "——",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary).EditValue = dt;
            //商品特征值
            CreateProductEigenvalueEdits(scrollPanel, false, false, false);
            //会员手机
            EditorCreateHelper.CreateTextEdit("Tel", "会员手机",
                GetSizeLocation(1, 1), scrollPanel, baseEditDictionary);
            //查询按钮
            CreateQueryButtonEdit(scrollPanel);

            //商品特征值
            GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, false, true);
            // Discount is a bound column, while the next two are unbound decimals whose values
            // come from the CustomUnboundColumnData handler in RegisterEvent.
            EditorCreateHelper.CreateRepositoryItemSpinEdit(
                GridColumnHelper.CreateColumn(grv, "Discount", "折扣", 50, true, UnboundColumnType.Bound,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false));
            EditorCreateHelper.CreateRepositoryItemSpinEdit(
                GridColumnHelper.CreateColumn(grv, "DiscountSellPrice", "折后价格", 60, true, UnboundColumnType.Decimal,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false));
            // Quantity and Money carry Sum summaries, so the footer totals follow the rows
            // currently shown.
            EditorCreateHelper.CreateRepositoryItemSpinEdit(
                GridColumnHelper.CreateColumn(grv, "Quantity", "数量", 50, true, UnboundColumnType.Bound,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false));
            GridColumnHelper.CreateColumn(grv, "Money", "销售金额", 80, true, UnboundColumnType.Decimal,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false);
            GridColumnHelper.CreateColumn(grv, "Tel", "会员手机", 100, true, UnboundColumnType.Bound,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            GridColumnHelper.CreateColumn(grv, "Filler", "填写人", 50, true, UnboundColumnType.Bound,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            GridColumnHelper.CreateColumn(grv, "FillTime", "填写时间", 140, true, UnboundColumnType.Bound,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            EditorCreateHelper.CreateRepositoryItemMemoEdit(
                GridColumnHelper.CreateColumn(grv, "Remark", "备注", 300, true, UnboundColumnType.Bound,
                DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false));
        }

        #endregion

        #region 基类函数

        /// <summary>
        /// 增行操作
        /// </summary>
        protected override void Action_New()
        {
            // The sale is entered in the stock dialog with stockType set to Sell; only a Yes
            // result leads to the cashier, stock and save steps.
            using (ST_StockDel childForm = new ST_StockDel())
            {
                childForm.Text = "增加销售记录";
                childForm.dtMaster = dtMaster;
                childForm.stockType = StockType.Sell;

                if (childForm.ShowDialog() == DialogResult.Yes)
                {
                    //计算合计价格
                    decimal sumPrice = DBUtility.CalculateHelper.CalSellSumMoney(childForm.rows);

                    // dtMember stays null unless the cashier dialog returns Yes and yields a
                    // member; stock is still deducted and the save still runs in that case.
                    DataTable dtMember = null;
                    using (ST_CashierDialog cashier = new ST_CashierDialog())
                    {
                        cashier.payable = sumPrice;
                        if (cashier.ShowDialog() == DialogResult.Yes)
                        {
                            dtMember = cashier.dtMember;

                            // Only the first member row is used: its phone is stamped on every new
                            // row, and the whole sum is added to its score.
                            if (dtMember != null && dtMember.Rows.Count > 0)
                            {
                                foreach (DataRow row in childForm.rows)
                                    row["Tel".ToUpper()] = dtMember.Rows[0]["Tel".ToUpper()];

                                //积分累加
                                dtMember.Rows[0]["Score".ToUpper()] = DBUtility.CalculateHelper.ConventToDecimal(
                                    dtMember.Rows[0]["Score".ToUpper()]) + sumPrice;
                            }

                            //打印小票
                            if (cashier.checkPrint.Checked)
                                Print(childForm.rows);
                        }
                    }

                    //删除库存
                    DeleteStock(true, childForm.rows);

                    //保存
                    Action_Save2(true, dtStock, dtMember);
                }
            }
        }

        /// <summary>
        /// 删行操作
        /// </summary>
        protected override void Action_Delete()
        {
            // Rows are read for stock and score before row.Delete, because a deleted DataRow's
            // current values can no longer be read.
            DataRow[] rows = GetSelectedRows(grv);
            if (rows.Length == 0)
            {
                ShowMessageAutoHide("请选择至少一行记录", 1000);
            }
            else if (Utility.MessageBoxHelper.ShowQuestion("是否删除？") == DialogResult.Yes)
            {
                //会员信息
                DataTable dtMember = DBUtility.DataManager.sharedInstance.GetMember(rows);

                //增加库存
                AddStock(true, rows);

                foreach (DataRow row in rows)
                {
                    //会员积分操作
                    DeleteScore(dtMember, row);
                    // DeleteScore must come before Delete in each pass, since it reads Tel,
                    // SellPrice, Discount and Quantity from the row.
                    row.Delete();
                }

                //保存
                Action_Save2(true, dtStock, dtMember);
            }
        }

        /// <summary>
        /// 退货操作
        /// </summary>
        protected override void Action_Revoke()
        {
            // A return keeps the original rows and appends a reversing copy of each, instead of
            // deleting anything.
            DataRow[] rows = GetSelectedRows(grv, false);
            if (rows.Length == 0)
            {
                ShowMessageAutoHide("请选择至少一行记录", 1000);
            }
            else if (Utility.MessageBoxHelper.ShowQuestion("是否退货？") == DialogResult.Yes)
            {
                //会员信息
                DataTable dtMember = DBUtility.DataManager.sharedInstance.GetMember(rows);

                //增加库存
                AddStock(true, rows);

                // One timestamp from the system clock source is shared by all reversing rows
                // created in this pass.
                DateTime dt = DBUtility.SystemDataManager.sharedInstance.GetSystemDateTime();

                foreach (DataRow row in rows)
                {
                    //会员积分操作
                    DeleteScore(dtMember, row);

                    //退货
                    DataRow r = dtMaster.NewRow();
                    // The copy gets a fresh ID, so it is saved as a separate record next to the
                    // original.
                    DataHelper.CopyDataRowValue(r, row);
                    r[masterID] = Guid.NewGuid();
                    r["FillTime".ToUpper()] = dt;
                    // The quantity is negated, e.g. a sale of 3 yields a row with -3, so the
                    // Quantity and Money sums net to zero for that sale.
                    r["Quantity".ToUpper()] = 0 - DBUtility.CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]);
                    dtMaster.Rows.Add(r);
                }

                //保存
                Action_Save2(true, dtStock, dtMember);
            }
        }

        /// <summary>
        /// 打开子窗体
        /// </summary>
        /// <param name="drMaster">主表中一行数据</param>
        /// <param name="btn">操作类型，如修改、查看</param>
        protected override void ShowChildForm(DataRow drMaster, BarButtonItem btn)
        {
            // A null child form means nothing is opened, and nothing is saved or rejected.
            BaseForm childForm = CreateChildForm(drMaster, btn);
            if (childForm == null)
                return;

            using (childForm)
            {
                DialogResult result = childForm.ShowDialog();
                // Preview only views the record, so it returns without saving and without
                // rejecting changes.
                if (btn.Equals(btnPreview))
                    return;

                // On Yes, the stored version of the sale is undone before the edited version is
                // applied, so a changed quantity, product or phone moves stock and score
                // correctly.
                if (result == DialogResult.Yes)
                {
                    DataTable dtMember = null;
                    DataTable dtSell = DBUtility.DataManager.sharedInstance.GetSellByID(
                        drMaster[masterID].ToString());
                    // The stored row is fetched by ID from the server, because drMaster already
                    // holds the edited values.
                    if (dtSell.Rows.Count > 0)
                    {
                        //增加库存，因为要先增加再删除等于不做
                        dtStock = DBUtility.DataManager.sharedInstance.GetStock(drMaster, dtSell.Rows[0]);
                        AddStock(false, dtSell.Rows[0]);

                        //会员信息
                        dtMember = DBUtility.DataManager.sharedInstance.GetMember(drMaster, dtSell.Rows[0]);
                        DeleteScore(dtMember, dtSell.Rows[0]);
                    }
                    else
                    {
                        // If no stored row exists, there is nothing to undo, so stock and member
                        // data are fetched for the edited row alone.
                        dtStock = DBUtility.DataManager.sharedInstance.GetStock(drMaster);
                        dtMember = DBUtility.DataManager.sharedInstance.GetMember(drMaster);
                    }

                    //删除库存
                    DeleteStock(false, drMaster);

                    //会员积分
                    AddScore(dtMember, drMaster);

                    //保存
                    Action_Save2(true, dtStock, dtMember);
                }
                else
                {
                    // A cancelled edit discards the edits held in ds, so the grid shows the values
                    // as they were.
                    DataHelper.RejectDataChanges(ds);
                }
            }
        }

        #endregion

        #region 打印函数

        /// <summary>
        /// 打印
        /// </summary>
        protected override void Action_Print()
        {
            Print(GetSelectedRows(grv, false));
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void Print(DataRow[] rows)
        {
            // An empty selection shows a message and prints nothing.
            if (rows.Length == 0)
            {
                ShowMessageAutoHide("没有销售记录", 1000);
                return;
            }

            //获取小票打印机
            string strPrinter = HardWareHelper.GetBillPrinter();

            //创建报表对象
            using (RT_SellList rt = new RT_SellList())
            {
                //赋值
                rt.rows = rows;

                // With no receipt printer configured, the report is built but silently not
                // printed.
                if (!string.IsNullOrEmpty(strPrinter))
                    rt.Print(strPrinter);
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 增加积分
        /// </summary>
        private void AddScore(DataTable dtMember, DataRow row)
        {
            // A sale without a member phone earns no score.
            string strTel = row["Tel".ToUpper()].ToString();
            if (string.IsNullOrEmpty(strTel))
                return;

            // Single quotes in the phone are doubled so the value cannot break the
            // DataTable.Select filter expression.
            DataRow[] rs = dtMember.Select(string.Format("Tel='{0}'", strTel.Replace("'", "''")));
            // The score rises by the line amount rounded to 2 places, e.g. price 100, discount 0.8
            // and quantity 2 add 160.00; only the first matching member is updated.
            if (rs.Length > 0)
                rs[0]["Score".ToUpper()] = DBUtility.CalculateHelper.ConventToDecimal(
                    rs[0]["Score".ToUpper()]) + Math.Round(
                    DBUtility.CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) *
                    DBUtility.CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]) *
                    DBUtility.CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]), 2);
        }

        /// <summary>
        /// 删除积分
        /// </summary>
        private void DeleteScore(DataTable dtMember, DataRow row)
        {
            // Mirrors AddScore and subtracts the same rounded amount, so applying both to one row
            // leaves the score unchanged.
            string strTel = row["Tel".ToUpper()].ToString();
            if (string.IsNullOrEmpty(strTel))
                return;

            DataRow[] rs = dtMember.Select(string.Format("Tel='{0}'", strTel.Replace("'", "''")));
            // A negative Quantity, as in a return row, gives a negative amount here, so the
            // subtraction raises the score.
            if (rs.Length > 0)
                rs[0]["Score".ToUpper()] = DBUtility.CalculateHelper.ConventToDecimal(
                    rs[0]["Score".ToUpper()]) - Math.Round(
                    DBUtility.CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) *
                    DBUtility.CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]) *
                    DBUtility.CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]), 2);
        }

        /// <summary>
        /// 从服务器中获取主表的数据集
        /// </summary>
        protected override void GetData()
        {
            // string.Concat turns a null EditValue into an empty string, so a blank filter is sent
            // as empty text rather than null.
            dtMaster = DBUtility.DataManager.sharedInstance.GetSell(
                string.Concat(baseEditDictionary["StartDate".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["EndDate".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["ProductBrand".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["ProductName".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["ProductArticleNum".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["ProductColor".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["ProductSize".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["Batch".ToUpper()].EditValue),
                string.Concat(baseEditDictionary["Tel".ToUpper()].EditValue));
        }

        #endregion

        #region 注册事件

        /// <summary>
        /// 注册控件事件
        /// </summary>
        private void RegisterEvent()
        {
            // Toolbar, editors and grid columns are built on Load; the query runs later, on Shown.
            this.Load += (sender, e) =>
            {
                //菜单工具栏
                InitBarButtonItem(btnNew, btnEdit, btnDelete, btnPreview, btnRevoke,
                    btnPrint, btnRefresh, btnExport, btnClose);
                SetBarButtonItem(btnPrint, "打印小票", null);
                SetBarButtonItem(btnRevoke, "销售退货", Properties.Resources.Action_Cancel);

                //初始化数据
                InitData();

                //初始化表格
                GridHelper.InitGridView(grv, GridType.MultiSelect, true, EditorShowMode.Default, "", false, false);
                InitGridControl(grd);
            };

            // Refreshing on Shown loads data only after the form and its filter editors exist.
            this.Shown += (sender, e) => Action_Refresh();

            //计算非绑定列
            grv.CustomUnboundColumnData += (sender, e) =>
            {
                // Rows that are not DataRowView, such as those without a backing data row, get no
                // computed value.
                DataRowView row = e.Row as DataRowView;
                if (row == null)
                    return;

                // DiscountSellPrice is price times discount, and Money also multiplies by
                // quantity; both use Math.Round's default to-even rule, e.g. 99.9 × 0.85 = 84.915
                // gives 84.92.
                if (e.IsGetData && e.Column.FieldName == "DiscountSellPrice".ToUpper())
                    e.Value = Math.Round(
                        DBUtility.CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) *
                        DBUtility.CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]), 2);
                else if (e.IsGetData && e.Column.FieldName == "Money".ToUpper())
                    e.Value = Math.Round(
                        DBUtility.CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) *
                        DBUtility.CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]) *
                        DBUtility.CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]), 2);
            };

            //单元格颜色
            grv.CustomDrawCell += (sender, e) =>
            {
                // Filler text turns red when the current user is neither an admin (IsAdmin == 1)
                // nor the person named in the cell.
                if (e.Column.FieldName.ToUpper() == "Filler".ToUpper())
                {
                    if (DBUtility.DataManager.userModel.IsAdmin == 1 ||
                        DBUtility.DataManager.userModel.UserName == string.Concat(e.CellValue))
                        e.Appearance.ForeColor = Color.Empty;
                    else
                        e.Appearance.ForeColor = Color.Red;
                }
                else if (e.Column.FieldName.ToUpper() == "Discount".ToUpper())
                {
                    // Any discount other than exactly 1 is drawn in red, so discounted lines stand
                    // out.
                    if (DBUtility.CalculateHelper.ConventToDecimal(e.CellValue) == 1)
                        e.Appearance.ForeColor = Color.Empty;
                    else
                        e.Appearance.ForeColor = Color.Red;
                }
            };
        }

        #endregion
    }
}
