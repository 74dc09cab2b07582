// Stand-in for DevExpress.XtraGrid.Columns (DevExpress WinForms 16.1): the columns of a GridView.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        private bool allowEdit = true;
        internal GridColumn column;
        public bool AllowEdit { get { return allowEdit; } set { allowEdit = value; column?.View?.ApplyReadOnly(); } }
    }

    public class GridColumn
    {
        private static long seq;
        private string fieldName = "", caption = "";
        private bool visible;
        private int width = 75;
        private RepositoryItem columnEdit;
        private UnboundColumnType unboundType;
        private FixedStyle fixedStyle;
        /// <summary>Sort key of the visible columns: the order they were made visible in.</summary>
        internal long order;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn { column = this };
            SummaryItem = new GridColumnSummaryItem { column = this };
        }

        public GridView View { get; internal set; }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; Changed(); } }
        public UnboundColumnType UnboundType { get { return unboundType; } set { unboundType = value; Changed(); } }
        /// <summary>
        /// Fixed only moves the column before (Left) or after (Right) the others in VisibleColumns;
        /// the column is not frozen while the grid scrolls sideways, as it is in DevExpress.
        /// </summary>
        public FixedStyle Fixed { get { return fixedStyle; } set { fixedStyle = value; Changed(); } }
        public OptionsColumn OptionsColumn { get; private set; }
        public GridColumnSummaryItem SummaryItem { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set { if (visible == value) return; visible = value; if (value) order = ++seq; Changed(); }
        }

        internal void Changed() { View?.LayoutChanged(); }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;
        public GridColumnCollection(GridView view) { this.view = view; }

        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)); }
        }

        public GridColumn Add()
        {
            GridColumn c = new GridColumn();
            Add(c);
            return c;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = view;
            base.InsertItem(index, item);
            view.LayoutChanged();
        }
    }
}
