using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;

namespace Utility
{
    public enum GridType
    {
        /// <summary>Read-only detail list without footer sums.</summary>
        DetailNoSummary,
        /// <summary>Read-only list, edited through a dialog.</summary>
        MasterReadOnly,
        /// <summary>Read-only list where several rows can be selected.</summary>
        MultiSelect,
        /// <summary>Picking list: only the columns SetActionColumnAllowEdit named can be edited.</summary>
        Select
    }

    public static class GridHelper
    {
        /// <summary>b1, b2, b3: callers pass them, nothing reads them.</summary>
        public static void InitGridView(GridView view, GridType gridType, bool b1, EditorShowMode showMode = EditorShowMode.Default, string caption = "", bool b2 = false, bool b3 = false)
        {
            view.OptionsBehavior.Editable = gridType == GridType.Select;
            view.OptionsBehavior.EditorShowMode = showMode;
            view.OptionsSelection.MultiSelect = gridType == GridType.MultiSelect;
            if (gridType == GridType.DetailNoSummary) view.OptionsView.ShowFooter = false;
            if (!string.IsNullOrEmpty(caption))
            {
                view.ViewCaption = caption;
                view.OptionsView.ShowViewCaption = true;
            }
        }

        /// <summary>Posts the cell being edited into its row; a grid that is not there (dialogs) is valid.</summary>
        public static bool ValidateGridEditor(GridControl grid)
        {
            if (grid == null) return true;
            foreach (GridView view in grid.ViewCollection)
            {
                if (!view.PostEditor() || !view.UpdateCurrentRow()) return false;
            }
            return true;
        }

        public static void SetGridEditable(GridControl grid, bool editable)
        {
            if (grid == null) return;
            foreach (GridView view in grid.ViewCollection) view.OptionsBehavior.Editable = editable;
        }
    }

    public static class GridColumnHelper
    {
        /// <summary>Adds a column; FieldName is the upper-cased field. A summary type shows it in the footer. b2: unused.</summary>
        public static GridColumn CreateColumn(GridView view, string field, string caption, int width, bool visible,
            UnboundColumnType unboundType = UnboundColumnType.Bound, DefaultBoolean allowEdit = DefaultBoolean.Default, FixedStyle fixedStyle = FixedStyle.None,
            RepositoryItem columnEdit = null, SummaryItemType summaryType = SummaryItemType.None, bool b2 = false)
        {
            GridColumn column = view.Columns.Add();
            column.FieldName = field.ToUpper();
            column.Caption = caption;
            column.Width = width;
            column.UnboundType = unboundType;
            column.OptionsColumn.AllowEdit = allowEdit != DefaultBoolean.False;
            column.Fixed = fixedStyle;
            if (columnEdit != null) column.ColumnEdit = columnEdit;
            if (summaryType != SummaryItemType.None)
            {
                column.SummaryItem.SummaryType = summaryType;
                view.OptionsView.ShowFooter = true;
            }
            column.Visible = visible;
            return column;
        }

        /// <summary>Adds a pivot field in the given area (data fields are summed). b: unused.</summary>
        public static PivotGridField CreatePivotGridField(PivotGridControl pivot, PivotArea area, string field, string caption, int width, bool b, UnboundColumnType unboundType = UnboundColumnType.Bound)
        {
            PivotGridField pivotField = new PivotGridField { FieldName = field.ToUpper(), Caption = caption, Area = area, Width = width, UnboundType = unboundType };
            pivot.Fields.Add(pivotField);
            return pivotField;
        }
    }

    public static class GridColumnCreateHelper
    {
        /// <summary>The six product columns (captions are also the Excel import headers), plus the prices when asked.</summary>
        public static void CreateProductEigenvalueColumns(GridView view, bool purchasePrice, bool sellPrice)
        {
            GridColumnHelper.CreateColumn(view, "ProductBrand", "品牌", 80, true);
            GridColumnHelper.CreateColumn(view, "ProductName", "名称", 80, true);
            GridColumnHelper.CreateColumn(view, "ProductArticleNum", "货号", 80, true);
            GridColumnHelper.CreateColumn(view, "ProductColor", "颜色", 50, true);
            GridColumnHelper.CreateColumn(view, "ProductSize", "尺码", 50, true);
            GridColumnHelper.CreateColumn(view, "Batch", "批次", 60, true);
            if (purchasePrice) EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(view, "PurchasePrice", "采购价格", 60, true));
            if (sellPrice) EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(view, "SellPrice", "销售价格", 60, true));
        }

        /// <summary>Only the action column and the named fields (any case) can be edited.</summary>
        public static void SetActionColumnAllowEdit(GridView view, bool allowEdit, string[] fields)
        {
            foreach (GridColumn column in view.Columns)
            {
                bool listed = column.FieldName == EditorHelper.ActionField || Array.Exists(fields, f => f.ToUpper() == column.FieldName);
                column.OptionsColumn.AllowEdit = listed && allowEdit;
            }
            view.OptionsBehavior.Editable = true;
        }
    }

    public static class ExcelExportHelper
    {
        /// <summary>Asks where, then writes the .xlsx.</summary>
        static void Export(string fileName, Action<string> export)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Excel 文件(*.xlsx)|*.xlsx", FileName = fileName ?? "" })
                if (dialog.ShowDialog() == DialogResult.OK) export(dialog.FileName);
        }

        public static void ExportToExcel(GridControl grid, string fileName)
        {
            Export(fileName, grid.ExportToXlsx);
        }

        /// <summary>b: unused.</summary>
        public static void ExportToExcel(PivotGridControl pivot, string fileName, bool b)
        {
            Export(fileName, pivot.ExportToXlsx);
        }
    }
}
