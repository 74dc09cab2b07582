// Stand-in for DevExpress.XtraGrid (DevExpress WinForms 16.1): GridControl shows its MainView (a GridView) through a
// DataGridView, with a caption strip above it and the footer sums below it; export to .xlsx through MiniExcel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal readonly DataGridView dgv = new RowGrid
        {
            Dock = DockStyle.Fill, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, BackgroundColor = SystemColors.Window,
            RowHeadersWidth = 24, AllowUserToResizeRows = false
        };
        internal readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 22, Visible = false };
        internal readonly Label caption = new Label { Dock = DockStyle.Top, Height = 24, Visible = false, TextAlign = ContentAlignment.MiddleLeft };
        private BaseView mainView;
        private object dataSource;
        private string dataMember;

        public GridControl()
        {
            Controls.Add(dgv);
            Controls.Add(footer);
            Controls.Add(caption);
            ViewCollection = new List<BaseView>();
            footer.Paint += (s, e) => (MainView as GridView)?.PaintFooter(e.Graphics);
        }

        public BaseView MainView
        {
            get { if (mainView == null) MainView = new GridView(); return mainView; }
            set
            {
                mainView = value;
                if (value == null) return;
                if (!ViewCollection.Contains(value)) ViewCollection.Add(value);
                value.GridControl = this;
                (value as GridView)?.Attach(this);
            }
        }
        /// <summary>Only the main view is shown, so it is also the focused one.</summary>
        public BaseView FocusedView { get { return MainView; } }
        public List<BaseView> ViewCollection { get; private set; }
        public bool UseDisabledStatePainter { get; set; }
        public object DataSource { get { return dataSource; } set { dataSource = value; Bind(); } }
        public string DataMember { get { return dataMember; } set { dataMember = value; Bind(); } }

        /// <summary>The rows the view shows: a DataView of the DataTable or of DataSet.Tables[DataMember] (else the first table).</summary>
        internal DataView DataView { get; private set; }

        private void Bind()
        {
            DataSet ds = dataSource as DataSet;
            DataTable table = ds == null ? dataSource as DataTable
                : string.IsNullOrEmpty(dataMember) ? (ds.Tables.Count > 0 ? ds.Tables[0] : null) : ds.Tables[dataMember];
            DataView = table == null ? null : new DataView(table);
            (MainView as GridView)?.Bound();
        }

        /// <summary>Writes the shown rows and columns (captions as the header row) to an .xlsx file.</summary>
        public void ExportToXlsx(string filePath)
        {
            GridView view = (GridView)MainView;
            DataTable t = new DataTable("Sheet1");
            List<GridColumn> cols = view.VisibleColumns.Where(c => !GridView.IsButton(c)).ToList();
            foreach (GridColumn c in cols) t.Columns.Add(UniqueName(t, view.CaptionOf(c)), typeof(object));
            for (int i = 0; i < view.RowCount; i++)
                t.Rows.Add(cols.Select(c => CellForExcel(view.GetRowCellValue(i, c))).ToArray());
            SaveXlsx(filePath, t);
        }

        internal static string UniqueName(DataTable t, string name)
        {
            string n = name;
            for (int i = 2; t.Columns.Contains(n); i++) n = name + i;
            return n;
        }

        internal static object CellForExcel(object v)
        {
            if (v == null || v is DBNull) return null;
            return v is string || v is DateTime || v is bool || (v is IConvertible && !(v is char)) ? v : v.ToString();
        }

        internal static void SaveXlsx(string path, DataTable t)
        {
            MiniExcelLibs.MiniExcel.SaveAs(path, t, true, "Sheet1", MiniExcelLibs.ExcelType.XLSX, null, true);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A DataGridView whose Ctrl+click adds a row to the selection or takes it out (Mono's clears the others).</summary>
    internal class RowGrid : DataGridView
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (!MultiSelect || ModifierKeys != Keys.Control || hit.RowIndex < 0 || hit.Type != DataGridViewHitTestType.Cell) { base.OnMouseDown(e); return; }
            List<int> selected = SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
            base.OnMouseDown(e);
            foreach (int i in selected) Rows[i].Selected = true;
            Rows[hit.RowIndex].Selected = !selected.Contains(hit.RowIndex);
        }
    }

    /// <summary>A column's footer summary; SummaryValue is worked out over the rows the view shows.</summary>
    public class GridColumnSummaryItem
    {
        private SummaryItemType summaryType;
        internal GridColumn column;
        public SummaryItemType SummaryType { get { return summaryType; } set { summaryType = value; column?.Changed(); } }
        public object SummaryValue { get { return column?.View?.Summary(column); } }
    }
}

namespace DevExpress.XtraGrid.Editors
{
    /// <summary>Placeholder: the screens import this namespace but take nothing from it.</summary>
    public class SearchEditLookUpPopup { }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Placeholder: the screens import this namespace but take nothing from it.</summary>
    public class GridHitInfo { }
}
