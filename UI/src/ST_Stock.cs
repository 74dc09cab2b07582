/*
 * A stock query grid. On load it builds the filter editors and columns, and on first show it
 * refreshes. GetData passes the six filter values to the stock query, with nulls turned into empty
 * strings by string.Concat. Only the price and discount columns can be edited. Action_Save turns
 * the modified rows into a price table, accepts the grid changes, hands that table to Action_Save2
 * and refreshes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using Utility;
using DBUtility;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;

namespace UI
{
    /// <summary>
    /// 库存：查询库存，修改销售价格和折扣
    /// </summary>
    public class ST_Stock : BaseGridForm
    {
        public ST_Stock()
        {
            RegisterEvent();
        }

        #region 初始化
        private void InitData()
        {
            CreateProductEigenvalueEdits(scrollPanel, false, false, false);
            CreateQueryButtonEdit(scrollPanel);

            GridColumnCreateHelper.CreateProductEigenvalueColumns(grv, true, true);
            EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "Discount", "折扣", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false));
            GridColumnHelper.CreateColumn(grv, "DiscountSellPrice", "折后价格", 60, true, UnboundColumnType.Decimal, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.None, false);
            GridColumnHelper.CreateColumn(grv, "Quantity", "数量", 50, true, UnboundColumnType.Bound, DefaultBoolean.False, FixedStyle.None, null, SummaryItemType.Sum, false);
            // 只有销售价格和折扣可改，保存到ST_Price
            GridColumnCreateHelper.SetActionColumnAllowEdit(grv, true, new string[] { "SellPrice", "Discount" });
        }
        #endregion

        #region 重载
        protected override void GetData()
        {
            dtMaster = DataManager.sharedInstance.GetStock(string.Concat(baseEditDictionary["ProductBrand".ToUpper()].EditValue)
                , string.Concat(baseEditDictionary["ProductName".ToUpper()].EditValue)
                , string.Concat(baseEditDictionary["ProductArticleNum".ToUpper()].EditValue)
                , string.Concat(baseEditDictionary["ProductColor".ToUpper()].EditValue)
                , string.Concat(baseEditDictionary["ProductSize".ToUpper()].EditValue)
                , string.Concat(baseEditDictionary["Batch".ToUpper()].EditValue), true);
        }

        /// <summary>
        /// 保存改过的销售价格、折扣（ST_Price），库存本身不改
        /// </summary>
        protected override bool Action_Save()
        {
            if (!GridHelper.ValidateGridEditor(grid)) return false;
            // Only rows changed since loading are picked, using the ModifiedCurrent row state.
            DataRow[] rows = dtMaster.Select("", "", DataViewRowState.ModifiedCurrent);
            if (rows.Length == 0) return true;
            // 改了销售价格或还没有价格记录时用ModifyPrice，只改折扣时用ModifyDiscount
            bool priceChanged = rows.Any(r => r["SellPrice".ToUpper()] is DBNull || CalculateHelper.ConventToDecimal(r["SellPrice".ToUpper(), DataRowVersion.Original]) != CalculateHelper.ConventToDecimal(r["SellPrice".ToUpper()]));
            DataTable dtPrice = priceChanged ? ModifyPrice(true, rows) : ModifyDiscount(rows);
            // Changes on the stock rows are accepted here, before the price table is saved; the
            // refresh that follows reloads the grid either way.
            dtMaster.AcceptChanges();
            bool result = Action_Save2(true, dtPrice);
            Action_Refresh();
            return result;
        }
        #endregion

        #region 事件
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(new BarButtonItem[] { btnSave, btnRefresh, btnExport, btnClose });
                InitData();
                GridHelper.InitGridView(grv, GridType.Select, true, EditorShowMode.Default, "", false, false);
                InitGridControl(grd);
            };

            this.Shown += (sender, e) => Action_Refresh();

            grv.CustomUnboundColumnData += (sender, e) =>
            {
                DataRowView row = e.Row as DataRowView;
                if (row != null && e.IsGetData && e.Column.FieldName == "DiscountSellPrice".ToUpper())
                    e.Value = Math.Round(CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]), 2);
            };

            grv.CustomDrawCell += (sender, e) =>
            {
                if (e.Column.FieldName.ToUpper() == "Discount".ToUpper())
                    e.Appearance.ForeColor = CalculateHelper.ConventToDecimal(e.CellValue) == 1 ? Color.Empty : Color.Red;
            };
        }
        #endregion
    }
}
