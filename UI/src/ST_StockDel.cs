/*
 * A modal stock-picking form with two grids: the lower grid (grd/grv) lists stock rows found by
 * the filter editors in the bottom scroll panel, and the upper grid (grdSelect/grvSelect) holds
 * the lines picked so far. GetData fills dtStock, either for display or, in its '%' mode, by
 * adding the first match straight to the picked lines; BindData then shows dtStock. Add, AddByRow
 * and Delete edit dtSelect, merging duplicates by raising Quantity. Action_Yes copies every picked
 * line into dtMaster, exposes the new rows through rows, and returns Yes. dtMaster and stockType
 * must be set before Load, because the Load handlers clone dtMaster and pick columns and
 * calculations by stockType.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Utility;
using UI.Properties;
using DevExpress.XtraBars;
using DBUtility;

namespace UI
{
    public partial class ST_StockDel : BaseForm1
    {
        /// <summary>
        /// Only builds controls and wires events; columns are created later in the Load handler, so
        /// a stockType assigned after construction still takes effect.
        /// </summary>
        public ST_StockDel()
        {
            InitializeComponent();
            RegisterEvent();
        }

        #region 数据初始化

        /// <summary>
        /// Builds the columns of both grids for the current stockType, then creates dtSelect as an
        /// empty copy of dtMaster's schema. Since picked rows share dtMaster's columns, Action_Yes
        /// can copy them back one to one.
        /// </summary>
        private void InitData()
        {
            #region 页面布局

            // Action column on the picked grid; its button removes the focused picked line through
            // Delete.
            EditorHelper.CreateActionRepositoryItemButtonEdit(grvSelect, false, new EditorAction()
            {
                actionName = "删除",
                actionImage = Resources.Remove,
                actionDelegate = new EditorActionDelegate(() => Delete())
            });

            // The three modes differ in the flags passed to CreateProductEigenvalueColumns and in
            // the extra columns; Other gets no Discount or Money column.
            if (stockType == UI.StockType.Purchase)
            {
                GridColumnCreateHelper.CreateProductEigenvalueColumns(grvSelect, true, true);
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grvSelect, "Discount", "折扣", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None, false));
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grvSelect, "Quantity", "数量", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.Sum, false));
                // Money is unbound; the grvSelect handler attached on Load fills it with
                // PurchasePrice × Quantity rounded to 2 places, e.g. 12.5 × 3 = 37.50.
                GridColumnHelper.CreateColumn(grvSelect, "Money", "采购金额", 80, true, DevExpress.Data.UnboundColumnType.Decimal, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.Sum, false);

                // Only Quantity is listed as editable for purchase lines.
                GridColumnCreateHelper.SetActionColumnAllowEdit(grvSelect, true, new string[] { "Quantity"});
            }
            else if (stockType == UI.StockType.Sell)
            {
                GridColumnCreateHelper.CreateProductEigenvalueColumns(grvSelect, false, true);
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grvSelect, "Discount", "折扣", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None, false));
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grvSelect, "Quantity", "数量", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.Sum, false));
                GridColumnHelper.CreateColumn(grvSelect, "Money", "销售金额", 80, true, DevExpress.Data.UnboundColumnType.Decimal, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.Sum, false);

                // Sell mode lists SellPrice, Discount and Quantity as editable, so price and
                // discount can be changed per picked line.
                GridColumnCreateHelper.SetActionColumnAllowEdit(grvSelect, true, new string[] { "SellPrice", "Discount", "Quantity" });
            }
            else if (stockType == UI.StockType.Other)
            {
                GridColumnCreateHelper.CreateProductEigenvalueColumns(grvSelect, false, false);
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grvSelect, "Quantity", "数量", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.Sum, false));

                GridColumnCreateHelper.SetActionColumnAllowEdit(grvSelect, true, new string[] { "Quantity" });
            }
            // Remark is added in every mode, after the mode-specific columns.
            EditorCreateHelper.CreateRepositoryItemMemoEdit(GridColumnHelper.CreateColumn(grvSelect, "Remark", "备注", 300, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None, false));

            // Filter editors go into the bottom panel; GetData reads them back from
            // baseEditDictionary by upper-cased field name.
            CreateProductEigenvalueEdits(scrollPanel, false, false, false);
            CreateQueryButtonEdit(scrollPanel);
            // Action column on the stock grid; its button adds the focused stock row through Add.
            EditorHelper.CreateActionRepositoryItemButtonEdit(grv, false, new EditorAction()
            {
                actionName = "选择",
                actionImage = Resources.Add,
                actionDelegate = new EditorActionDelegate(() => Add())
            });
            if (stockType == UI.StockType.Purchase)
            {
                GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, true, true);
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "Discount", "折扣", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None, false));
                // DiscountSellPrice is unbound; the grv handler attached on Load computes
                // SellPrice × Discount rounded to 2 places, e.g. 100 × 0.85 = 85.00.
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "DiscountSellPrice", "折后价格", 60, true, DevExpress.Data.UnboundColumnType.Decimal, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None, false));
            }
            else if (stockType == UI.StockType.Sell)
            {
                GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, false, true);
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "Discount", "折扣", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None, false));
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "DiscountSellPrice", "折后价格", 60, true, DevExpress.Data.UnboundColumnType.Decimal, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None, false));
            }
            else if (stockType == UI.StockType.Other)
            {
                GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, false, false);
            }
            // Quantity is added to the stock grid in all three modes.
            EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "Quantity", "数量", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.Sum, false));

            // An empty list is passed for the stock grid, unlike the picked grid's per-mode lists.
            GridColumnCreateHelper.SetActionColumnAllowEdit(grv, true, new string[] { });

            #endregion

            #region 绑定数据源、设置Grid特性

            #region 获取焦点

            // Focus returns to the article-number editor here and after every add, delete and
            // bind, so the next entry can be typed at once.
            baseEditDictionary["ProductArticleNum".ToUpper()].Focus();
            baseEditDictionary["ProductArticleNum".ToUpper()].SelectAll();

            #endregion

            #region 创建数据

            // Clone copies columns and constraints but no rows, so the picked list starts empty.
            dtSelect = dtMaster.Clone();
            grdSelect.DataSource = dtSelect;

            #endregion

            #endregion
        }

        #endregion

        #region 功能函数

        /// <summary>
        /// Does nothing when the stock grid has no focused data row.
        /// </summary>
        private void Add()
        {
            DataRow drStock = grv.GetFocusedDataRow();
            if (drStock == null) return;
            AddByRow(drStock);
        }

        private void AddByRow(DataRow drStock)
        {
            // A picked line counts as the same item when brand, name, article number, colour, size
            // and batch all match; each value is escaped before being placed inside the
            // single-quoted filter text.
            DataRow[] rows = dtSelect.Select(string.Format("ProductBrand='{0}' and ProductName='{1}' and ProductArticleNum='{2}' and ProductColor='{3}' and ProductSize='{4}' and Batch='{5}'", EscapeFilterValue(drStock["ProductBrand".ToUpper()]), EscapeFilterValue(drStock["ProductName".ToUpper()]), EscapeFilterValue(drStock["ProductArticleNum".ToUpper()]), EscapeFilterValue(drStock["ProductColor".ToUpper()]), EscapeFilterValue(drStock["ProductSize".ToUpper()]), EscapeFilterValue(drStock["Batch".ToUpper()])));
            if (rows.Length>0)
            {
                // Duplicate pick: only Quantity grows by one, e.g. 2 becomes 3; other columns keep
                // their first values.
                rows[0]["Quantity".ToUpper()] = CalculateHelper.ConvertToInt(rows[0]["Quantity".ToUpper()]) + 1;
            }
            else
            {
                // New pick: values are copied from the stock row, then given a fresh key, the
                // user's shop and a quantity of 1 whatever the stock holds.
                DataRow dr = dtSelect.NewRow();
                DataHelper.CopyDataRowValue(dr, drStock);
                dr[masterID] = Guid.NewGuid();
                dr["ShopID".ToUpper()] = DataManager.userModel.ShopID;
                dr["Quantity".ToUpper()] = 1;
                dtSelect.Rows.Add(dr);
            }

            #region 获取焦点

            baseEditDictionary["ProductArticleNum".ToUpper()].Focus();
            baseEditDictionary["ProductArticleNum".ToUpper()].SelectAll();

            #endregion
        }

        /// <summary>
        /// Does nothing when no picked line is focused.
        /// </summary>
        private void Delete()
        {
            DataRow dr = grvSelect.GetFocusedDataRow();
            if (dr == null) return;

            // Removing the row from dtSelect drops it from grdSelect through the data binding.
            dtSelect.Rows.Remove(dr);

            #region 获取焦点

            baseEditDictionary["ProductArticleNum".ToUpper()].Focus();
            baseEditDictionary["ProductArticleNum".ToUpper()].SelectAll();

            #endregion
        }

        #endregion

        #region, development code, easy to maintain

        #region Action_Yes

        /// <summary>
        /// page action
        /// </summary>
        protected override void Action_Yes()
        {
            // Validates the picked grid's active editor before rows are read, so a value still
            // being edited is checked first.
            GridHelper.ValidateGridEditor(grdSelect);

            // One server time is fetched before the loop, so every copied row gets the same
            // FillTime.
            DateTime serverDateTime = SystemDataManager.sharedInstance.GetSystemDateTime();
            int index = 0;
            // rows is sized to the picked count and filled in dtSelect order; with nothing picked
            // it is an empty array and the dialog still returns Yes.
            rows = new DataRow[dtSelect.Rows.Count];
            foreach (DataRow drSrc in dtSelect.Rows)
            {
                DataRow drDest = dtMaster.NewRow();
                DataHelper.CopyDataRowValue(drDest, drSrc);
                drDest["Filler".ToUpper()] = DataManager.userModel.UserName;
                drDest["FillTime".ToUpper()] = serverDateTime;

                dtMaster.Rows.Add(drDest);
                rows[index] = drDest;
                index++;
            }
            // Setting DialogResult on a modally shown form closes it with that result.
            this.DialogResult = DialogResult.Yes;
        }

        #endregion

        #region 域值类

        /// <summary>
        /// Picked lines, bound to grdSelect; read by the caller only through rows after Yes.
        /// </summary>
        public DataTable dtSelect;
        /// <summary>
        /// The rows added to dtMaster by the last Action_Yes, in picked order.
        /// </summary>
        public DataRow[] rows;
        /// <summary>
        /// Defaults to Sell; read only when Load runs, so later changes do not rebuild the grids.
        /// </summary>
        public StockType stockType = StockType.Sell;
        #endregion

        /// <summary>
        /// Two input modes chosen by the article-number text. Plain text: stock is searched with
        /// all six editor values, each turned into a string with + "" so null becomes empty, and
        /// the result only replaces dtStock. Text starting with '%': it is split on commas and the
        /// first matching stock row is added to the picked lines at once.
        /// </summary>
        protected override void GetData()
        {
            
            string strArticleNum = baseEditDictionary["ProductArticleNum".ToUpper()].EditValue + "";
            if (!strArticleNum.StartsWith("%"))
                dtStock = DataManager.sharedInstance.GetStock(baseEditDictionary["ProductBrand".ToUpper()].EditValue + ""
                    , baseEditDictionary["ProductName".ToUpper()].EditValue + ""
                    , strArticleNum
                    , baseEditDictionary["ProductColor".ToUpper()].EditValue + ""
                    , baseEditDictionary["ProductSize".ToUpper()].EditValue + ""
                    , baseEditDictionary["Batch".ToUpper()].EditValue + "", true);
            else
            {
                string[] strArrayArticleNum = strArticleNum.Split(new char[]{','});
                // Exactly five parts are needed: four commas give five, e.g. "%a,b,c,d,e"; the
                // leading '%' stays in the first part. Any other count shows a message for 1000 ms
                // and leaves dtStock as it was.
                if (strArrayArticleNum.Length != 5)
                {
                    ShowMessageAutoHide("格式不正确", 1000);
                    return;
                }
                // In this mode the name filter is always empty and the last argument is false,
                // unlike the plain search.
                dtStock = DataManager.sharedInstance.GetStock(EncodingHelper.UTF8ToString(strArrayArticleNum[0])
                    , ""
                    , strArrayArticleNum[1]
                    , EncodingHelper.UTF8ToString(strArrayArticleNum[2])
                    , EncodingHelper.UTF8ToString(strArrayArticleNum[3])
                    , strArrayArticleNum[4],false);
                // Only the first match is added, one unit at a time; no match adds nothing.
                if (dtStock.Rows.Count > 0)
                    AddByRow(dtStock.Rows[0]);

            }
        }
        /// <summary>
        /// Shows dtStock in the stock grid; it does not touch the picked lines.
        /// </summary>
        protected override void BindData()
        {
            
            grd.DataSource = dtStock;
            #region 获取焦点

            baseEditDictionary["ProductArticleNum".ToUpper()].Focus();
            baseEditDictionary["ProductArticleNum".ToUpper()].SelectAll();

            #endregion
        }
        #region Register Event
        /// <summary>
        /// Two Load handlers are attached; they run in subscription order, so columns exist before
        /// the unbound-value handlers are added.
        /// </summary>
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                #region loading data
                ShowLoading();
                // Only the Yes and No buttons are set up for this dialog.
                InitBarButtonItem(new BarButtonItem[] { btnYes, btnNo });
                #endregion
                InitData();
                GridHelper.InitGridView(grvSelect, GridType.Select, false, DevExpress.Utils.EditorShowMode.Default, "已选", false);
                GridHelper.InitGridView(grv, GridType.Select, false, DevExpress.Utils.EditorShowMode.Default, "库存", false);
                InitGridControl(grd);
                // The form is made fully visible only after grids and columns are built.
                this.Opacity = 1;

                HideLoading();
            };
            // Splits the working area minus 200 pixels evenly, e.g. a height of 1040 gives a
            // splitter at 420; this replaces the designer's 300.
            this.splitContainerControl1.SplitterPosition = (Screen.GetWorkingArea(this).Height - 200) / 2;
            // Double-clicking a stock row does the same as its action button.
            this.grv.DoubleClick += (sender, e) => Add();

            // Discount cells are red unless the value is exactly 1, e.g. 0.9 shows red and 1 keeps
            // the default colour.
            grv.CustomDrawCell += (sender, e) =>
                {
                    if (e.Column.FieldName.ToUpper() == "Discount".ToUpper())
                    {
                        if (CalculateHelper.ConventToDecimal(e.CellValue)==1)
                            e.Appearance.ForeColor = System.Drawing.Color.Empty;
                        else
                            e.Appearance.ForeColor = System.Drawing.Color.Red;
                    }
                
                };
            // Computes unbound values by mode; Other attaches no handler, and in that mode no
            // unbound columns are created.
            this.Load += (s, a) =>
            {
            if (stockType == StockType.Purchase)
            {
                // Purchase Money ignores Discount: PurchasePrice × Quantity rounded to 2 places.
                this.grvSelect.CustomUnboundColumnData += (sender, e) =>
                {
                    DataRowView drv = e.Row as DataRowView;
                    if (drv == null) return;
                    if (e.IsGetData && e.Column.FieldName == "Money".ToUpper())
                        e.Value = Math.Round(CalculateHelper.ConventToDecimal(drv["PurchasePrice".ToUpper()]) * CalculateHelper.ConvertToInt(drv["Quantity".ToUpper()]), 2);
                    else if (e.IsGetData && e.Column.FieldName == "DiscountSellPrice".ToUpper())
                        e.Value = Math.Round(CalculateHelper.ConventToDecimal(drv["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(drv["Discount".ToUpper()]), 2);
                };

                // The stock grid only computes DiscountSellPrice, as it has no Money column.
                this.grv.CustomUnboundColumnData += (sender, e) =>
                {
                    DataRowView drv = e.Row as DataRowView;
                    if (drv == null) return;
                    if (e.IsGetData && e.Column.FieldName == "DiscountSellPrice".ToUpper())
                        e.Value = Math.Round(CalculateHelper.ConventToDecimal(drv["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(drv["Discount".ToUpper()]), 2);
                };
            }
            else if (stockType == StockType.Sell)
            {
                // Sell Money is SellPrice × Discount × Quantity, rounded once at the end, e.g. 100
                // × 0.85 × 3 = 255.00.
                this.grvSelect.CustomUnboundColumnData += (sender, e) =>
                {
                    DataRowView drv = e.Row as DataRowView;
                    if (drv == null) return;
                    if (e.IsGetData && e.Column.FieldName == "Money".ToUpper())
                        e.Value = Math.Round(CalculateHelper.ConventToDecimal(drv["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(drv["Discount".ToUpper()]) * CalculateHelper.ConvertToInt(drv["Quantity".ToUpper()]), 2);
                    else if (e.IsGetData && e.Column.FieldName == "DiscountSellPrice".ToUpper())
                        e.Value = Math.Round(CalculateHelper.ConventToDecimal(drv["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(drv["Discount".ToUpper()]), 2);
                };

                this.grv.CustomUnboundColumnData += (sender, e) =>
                {
                    DataRowView drv = e.Row as DataRowView;
                    if (drv == null) return;
                    if (e.IsGetData && e.Column.FieldName == "DiscountSellPrice".ToUpper())
                        e.Value = Math.Round(CalculateHelper.ConventToDecimal(drv["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(drv["Discount".ToUpper()]), 2);
                };
            }
            };
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base form handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #endregion
    }
}
