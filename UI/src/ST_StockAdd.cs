/*
 * Collects new stock lines into dtMaster, which must be set before Load, and leaves them in rows
 * once DialogResult is Yes. The bottom editors describe one line. Action_New validates that line
 * and appends it to dtSelect, a schema-only clone of dtMaster shown in the grid, and Action_Delete
 * removes the focused line. Action_Yes first adds the line still in the editors unless it matches
 * the last added row. It then copies every dtSelect row into dtMaster with the filler's name and
 * the server time. Purchase mode adds price, discount and purchase-amount fields; other modes
 * leave them out.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using UI.Properties;
using DBUtility;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;

namespace UI
{
    /// <summary>
    /// 新商品入库（采购、盘盈）：逐行录入，确定后加入调用方的dtMaster
    /// </summary>
    public class ST_StockAdd : BaseGridForm
    {
        #region 域值类
        public DataTable dtSelect;
        public DataRow[] rows;
        public StockType stockType = StockType.Other;
        #endregion

        public ST_StockAdd()
        {
            this.WindowState = FormWindowState.Maximized;
            grv.OptionsView.ShowGroupPanel = false;
            RegisterEvent();
        }

        #region 初始化
        private void InitData()
        {
            bool purchase = stockType == StockType.Purchase;
            CreateProductEigenvalueEdits(scrollPanel, purchase, purchase, false);
            if (purchase) EditorCreateHelper.CreateSpinEdit("Discount", "折扣", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, 1);
            EditorCreateHelper.CreateSpinEdit("Quantity", "数量", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false, 1);
            EditorCreateHelper.CreateTextEdit("Remark", "备注", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            SetPanelHeight(scrollPanel, 0);

            GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, purchase, purchase);
            if (purchase) GridColumnHelper.CreateColumn(grv, "Discount", "折扣", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            GridColumnHelper.CreateColumn(grv, "Quantity", "数量", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false);
            if (purchase) GridColumnHelper.CreateColumn(grv, "Money", "采购金额", 80, true, UnboundColumnType.Decimal, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false);
            GridColumnHelper.CreateColumn(grv, "Remark", "备注", 300, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);

            // Clone copies columns but no rows, so the grid starts empty while new rows keep
            // dtMaster's layout for the copy in Action_Yes.
            dtSelect = dtMaster.Clone();
            grd.DataSource = dtSelect;
            baseEditDictionary["ProductBrand".ToUpper()].Focus();
        }
        #endregion

        #region 功能函数
        /// <summary>
        /// 检验录入的一行，同ST_PurchaseDialog/ST_OverageDialog
        /// </summary>
        private bool ValidateLine()
        {
            string[] fields = { "ProductBrand", "ProductName", "ProductArticleNum", "ProductColor", "ProductSize", "Batch", "Quantity" };
            // An empty editor among the seven required fields, as reported by ValidateEditNull,
            // stops validation before the numeric checks.
            if (ValidateHelper.ValidateEditNull(fields.Select(f => baseEditDictionary[f.ToUpper()]).ToArray())) return false;
            if (stockType == StockType.Purchase)
            {
                if (!CheckPositive("PurchasePrice", "采购价格") || !CheckPositive("SellPrice", "销售价格") || !CheckPositive("Discount", "折扣")) return false;
                // Purchases need positive prices and discount, and a quantity that is not zero but
                // may be negative; other modes need a positive quantity.
                if (CalculateHelper.ConvertToInt(baseEditDictionary["Quantity".ToUpper()].EditValue) == 0) return Refuse("Quantity", "数量不能等于0");
            }
            else if (!CheckPositive("Quantity", "数量")) return false;
            return true;
        }

        private bool CheckPositive(string field, string caption)
        {
            // Example: 0 and -2 go to Refuse with the caption-based message, while 0.01 passes.
            if (CalculateHelper.ConventToDecimal(baseEditDictionary[field.ToUpper()].EditValue) > 0) return true;
            return Refuse(field, caption + "不能小于等于0");
        }

        private static bool Same(object value, object cell)
        {
            // Decimals compare numerically, so 1 and 1.00 match; anything else compares trimmed
            // editor text with untrimmed cell text, and null becomes an empty string.
            if (value is decimal) return (decimal)value == CalculateHelper.ConventToDecimal(cell);
            return string.Concat(value).Trim() == string.Concat(cell);
        }

        private bool AddLine()
        {
            if (!ValidateLine()) return false;
            DataRow dr = dtSelect.NewRow();
            EditorHelper.GetPanelEditValue(dr, new Control[] { scrollPanel });
            // Each line gets a fresh GUID key and the session's shop ID; the other columns come
            // from the editors.
            dr[masterID] = Guid.NewGuid();
            dr["ShopID".ToUpper()] = DataManager.userModel.ShopID;
            dtSelect.Rows.Add(dr);
            // Focus goes to the article number while brand and name stay filled, ready for the
            // next colour or size of the same product.
            baseEditDictionary["ProductArticleNum".ToUpper()].Focus();
            baseEditDictionary["ProductArticleNum".ToUpper()].SelectAll();
            return true;
        }
        #endregion

        #region 重载
        /// <summary>
        /// 增加一行
        /// </summary>
        protected override void Action_New()
        {
            AddLine();
        }

        /// <summary>
        /// 删除一行
        /// </summary>
        protected override void Action_Delete()
        {
            DataRow dr = grv.GetFocusedDataRow();
            // Nothing happens when no row is focused.
            if (dr != null) dtSelect.Rows.Remove(dr);
        }

        /// <summary>
        /// 确定：各行加入dtMaster，rows交给调用方
        /// </summary>
        protected override void Action_Yes()
        {
            // 编辑框中的一行还没增加时，先增加
            DataRow last = dtSelect.Rows.Count == 0 ? null : dtSelect.Rows[dtSelect.Rows.Count - 1];
            // The editor line is pending when no rows exist yet, or when any editor bound to a
            // dtSelect column differs from the last row, e.g. the size was changed after the last
            // add. An unchanged editor line is not added twice.
            bool pending = last == null || baseEditDictionary.Any(p => dtSelect.Columns.Contains(p.Key) && !Same(p.Value.EditValue, last[p.Key]));
            // If the pending line fails validation, nothing is copied and the dialog stays open.
            if (pending && !AddLine()) return;
            // One server timestamp is shared by every copied row.
            DateTime serverDateTime = SystemDataManager.sharedInstance.GetSystemDateTime();
            rows = new DataRow[dtSelect.Rows.Count];
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow drDest = dtMaster.NewRow();
                DataHelper.CopyDataRowValue(drDest, dtSelect.Rows[i]);
                drDest["Filler".ToUpper()] = DataManager.userModel.UserName;
                drDest["FillTime".ToUpper()] = serverDateTime;
                dtMaster.Rows.Add(drDest);
                // rows holds the new dtMaster rows in the same order as dtSelect.
                rows[i] = drDest;
            }
            this.DialogResult = DialogResult.Yes;
        }
        #endregion

        #region 事件
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                ShowLoading();
                InitBarButtonItem(new BarButtonItem[] { btnNew, btnDelete, btnYes, btnNo });
                SetBarButtonItem(btnNew, "增加", Resources.Add);
                SetBarButtonItem(btnDelete, "删除", Resources.Remove);
                InitData();
                GridHelper.InitGridView(grv, GridType.MasterReadOnly, true, EditorShowMode.Default, "", false, false);
                InitGridControl(grd);
                this.Opacity = 1;
                HideLoading();
            };

            grv.CustomUnboundColumnData += (sender, e) =>
            {
                DataRowView row = e.Row as DataRowView;
                if (row != null && e.IsGetData && e.Column.FieldName == "Money".ToUpper())
                    e.Value = Math.Round(CalculateHelper.ConventToDecimal(row["PurchasePrice".ToUpper()]) * CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]), 2);
            };
        }
        #endregion
    }
}
