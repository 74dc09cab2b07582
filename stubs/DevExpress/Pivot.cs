// Stand-in for DevExpress.XtraPivotGrid (DevExpress WinForms 16.1): PivotGridControl groups its DataTable by the
// RowArea fields (rows) and ColumnArea fields (columns), sums each DataArea field per cell, adds totals ("总计"),
// and shows the result table in a read-only DataGridView; ExportToXlsx writes that table.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, DataArea }

    public class PivotGridField
    {
        private string fieldName = "", caption = "";
        private PivotArea area;
        private int width = 100;
        internal PivotGridControl owner;

        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; owner?.RefreshData(); } }
        public string Caption { get { return caption; } set { caption = value ?? ""; owner?.RefreshData(); } }
        public PivotArea Area { get { return area; } set { area = value; owner?.RefreshData(); } }
        public int Width { get { return width; } set { width = value; owner?.RefreshData(); } }
        /// <summary>Values are read from the data field FieldName; DataArea fields are summed as decimals whatever the type.</summary>
        public UnboundColumnType UnboundType { get; set; }
        internal string Text { get { return string.IsNullOrEmpty(caption) ? fieldName : caption; } }
    }

    public class PivotGridFieldCollection : Collection<PivotGridField>
    {
        private readonly PivotGridControl owner;
        public PivotGridFieldCollection(PivotGridControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, PivotGridField item)
        {
            item.owner = owner;
            base.InsertItem(index, item);
            owner.RefreshData();
        }
    }

    public class PivotGridControl : Control, ISupportInitialize
    {
        private const string Total = "总计";
        private readonly DataGridView dgv = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            RowHeadersVisible = false, BackgroundColor = System.Drawing.SystemColors.Window, AllowUserToResizeRows = false
        };
        private object dataSource;
        private DataTable result = new DataTable();
        private List<int> widths = new List<int>();

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            Controls.Add(dgv);
            dgv.DataBindingComplete += (s, e) =>
            {
                for (int i = 0; i < dgv.Columns.Count && i < widths.Count; i++)
                {
                    dgv.Columns[i].Width = Math.Max(widths[i], 5);
                    dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    if (result.Columns[i].DataType == typeof(decimal)) dgv.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            };
        }

        public PivotGridFieldCollection Fields { get; private set; }
        public object DataSource { get { return dataSource; } set { dataSource = value; RefreshData(); } }

        /// <summary>Works the table out again from DataSource and the fields.</summary>
        internal void RefreshData()
        {
            DataTable src = dataSource as DataTable;
            result = new DataTable("Sheet1");
            widths.Clear();
            if (src == null) { dgv.DataSource = null; return; }
            List<PivotGridField> rowFields = InArea(src, PivotArea.RowArea), colFields = InArea(src, PivotArea.ColumnArea), dataFields = InArea(src, PivotArea.DataArea);
            foreach (PivotGridField f in rowFields) AddColumn(f.Text, typeof(string), f.Width);
            // Column keys are the field values joined and sorted as text, so numbers and dates are
            // ordered as strings ("10" before "9"). DevExpress sorts each field by its own values.
            List<string> colKeys = src.Rows.Cast<DataRow>().Select(r => Key(r, colFields)).Distinct().OrderBy(k => k, StringComparer.CurrentCulture).ToList();
            if (colFields.Count > 0) colKeys.Add(null);
            else colKeys = new List<string> { null };
            var cells = new List<Tuple<string, PivotGridField>>();
            foreach (string ck in colKeys)
                foreach (PivotGridField d in dataFields)
                {
                    string name = colFields.Count == 0 ? d.Text : (ck ?? Total) + (dataFields.Count > 1 ? " | " + d.Text : "");
                    AddColumn(name, typeof(decimal), d.Width);
                    cells.Add(Tuple.Create(ck, d));
                }
            // Row groups are also sorted as text, unlike DevExpress, which sorts field values by
            // their type.
            var groups = src.Rows.Cast<DataRow>().GroupBy(r => Key(r, rowFields)).OrderBy(g => g.Key, StringComparer.CurrentCulture).ToList();
            foreach (var g in groups) AddRow(g.ToList(), rowFields.Select(f => Convert.ToString(g.First()[f.FieldName])), colFields, cells);
            if (rowFields.Count > 0)
                AddRow(src.Rows.Cast<DataRow>().ToList(), rowFields.Select((f, i) => i == 0 ? Total : ""), colFields, cells);
            dgv.DataSource = result;
        }

        /// <summary>Writes the worked-out table (header row = column titles) to an .xlsx file.</summary>
        public void ExportToXlsx(string filePath)
        {
            DataTable t = new DataTable("Sheet1");
            foreach (DataColumn c in result.Columns) t.Columns.Add(c.ColumnName, typeof(object));
            foreach (DataRow r in result.Rows) t.Rows.Add(r.ItemArray.Select(GridControl.CellForExcel).ToArray());
            GridControl.SaveXlsx(filePath, t);
        }

        private List<PivotGridField> InArea(DataTable src, PivotArea area)
        {
            return Fields.Where(f => f.Area == area && src.Columns.Contains(f.FieldName)).ToList();
        }

        private static string Key(DataRow r, List<PivotGridField> fields)
        {
            return string.Join(" | ", fields.Select(f => Convert.ToString(r[f.FieldName])));
        }

        private void AddColumn(string name, Type type, int width)
        {
            result.Columns.Add(GridControl.UniqueName(result, name), type);
            widths.Add(width);
        }

        private void AddRow(List<DataRow> rows, IEnumerable<object> heads, List<PivotGridField> colFields, List<Tuple<string, PivotGridField>> cells)
        {
            List<object> values = heads.ToList();
            foreach (var cell in cells)
            {
                List<DataRow> inCell = cell.Item1 == null ? rows : rows.Where(r => Key(r, colFields) == cell.Item1).ToList();
                List<object> items = inCell.Select(r => r[cell.Item2.FieldName]).Where(v => !(v is DBNull)).ToList();
                // Every data field is summed because the stub has no SummaryType. In DevExpress a
                // field can also count, average, or take the minimum or maximum.
                values.Add(items.Count == 0 ? (object)DBNull.Value : items.Sum(v => Convert.ToDecimal(v)));
            }
            result.Rows.Add(values.ToArray());
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
