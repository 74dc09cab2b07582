// Stand-in for DevExpress.XtraGrid.Views.Base and .Views.Grid (DevExpress WinForms 16.1): GridView is a Component that
// drives the DataGridView of the GridControl showing it (columns, editors, unbound values, cell colours, events).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// This enum lacks the ShowAlways member that DevExpress has, and the mode set through
    /// OptionsView is stored but never acted on, so no filter panel is shown.
    /// </summary>
    public enum ShowFilterPanelMode { Default, Never }

    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public event EventHandler DoubleClick;
        internal void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// BeginInit and EndInit are empty here, so every setting applies at once; DevExpress holds
        /// back layout updates between BeginInit and EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// These arguments carry no data here, while DevExpress passes PrevFocusedRowHandle and
    /// FocusedRowHandle, so a handler must read the view's FocusedRowHandle instead.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs { }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>
    /// These arguments are empty here, unlike DevExpress, whose arguments give the Column,
    /// RowHandle and Value.
    /// </summary>
    public class CellValueChangedEventArgs : EventArgs { }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GridColumn column, object cellValue) { Column = column; CellValue = cellValue; Appearance = new AppearanceObject(); }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    /// <summary>
    /// These arguments lack the ListSourceRowIndex and IsSetData that DevExpress provides, so the
    /// row can be reached only through Row.
    /// </summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, object row) { Column = column; Row = row; }
        public GridColumn Column { get; private set; }
        /// <summary>The DataRowView of the row.</summary>
        public object Row { get; private set; }
        /// <summary>Always true: unbound cells are only read here (they are worked out, not edited).</summary>
        public bool IsGetData { get { return true; } }
        public object Value { get; set; }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        private bool editable = true;
        internal GridView view;
        public bool Editable { get { return editable; } set { editable = value; view.ApplyReadOnly(); } }
        /// <summary>
        /// EditorShowMode is stored but never read, unlike DevExpress, where it sets which mouse
        /// action opens a cell editor.
        /// </summary>
        public EditorShowMode EditorShowMode { get; set; }
    }

    public class GridOptionsView
    {
        private bool showGroupPanel = true, showFooter, showViewCaption;
        internal GridView view;
        /// <summary>
        /// The group panel is never drawn here, whatever this is set to; DevExpress shows it above
        /// the rows while it is true.
        /// </summary>
        public bool ShowGroupPanel { get { return showGroupPanel; } set { showGroupPanel = value; view.LayoutChanged(); } }
        public bool ShowFooter { get { return showFooter; } set { showFooter = value; view.LayoutChanged(); } }
        public bool ShowViewCaption { get { return showViewCaption; } set { showViewCaption = value; view.LayoutChanged(); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsSelection
    {
        private bool multiSelect;
        internal GridView view;
        public bool MultiSelect { get { return multiSelect; } set { multiSelect = value; view.LayoutChanged(); } }
    }

    public class GridViewAppearances
    {
        public GridViewAppearances() { GroupPanel = new AppearanceObject(); }
        /// <summary>Styles the group panel, which is not drawn here (no grouping).</summary>
        public AppearanceObject GroupPanel { get; private set; }
    }

    public class GridView : BaseView
    {
        private GridControl shownBy;
        private string activeFilterString = "", viewCaption = "";
        private int lastFocused = GridControl.InvalidRowHandle;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsBehavior = new GridOptionsBehavior { view = this };
            OptionsView = new GridOptionsView { view = this };
            OptionsSelection = new GridOptionsSelection { view = this };
            Appearance = new GridViewAppearances();
        }

        public GridColumnCollection Columns { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridViewAppearances Appearance { get; private set; }
        /// <summary>Shown in a strip above the rows while OptionsView.ShowViewCaption is on.</summary>
        public string ViewCaption { get { return viewCaption; } set { viewCaption = value ?? ""; LayoutChanged(); } }

        /// <summary>A DataView row filter, e.g. MASTERID='…'.</summary>
        public string ActiveFilterString
        {
            get { return activeFilterString; }
            // The text goes straight into DataView.RowFilter, so only DataView filter-expression
            // syntax works, not the DevExpress criteria language; an expression DataView cannot
            // parse throws.
            set { activeFilterString = value ?? ""; if (Data != null) Data.RowFilter = activeFilterString; shownBy?.footer.Invalidate(); }
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        /// <summary>Raised when the user starts changing a cell (before the value reaches the row).</summary>
        public event CellValueChangedEventHandler CellValueChanging;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        private DataGridView Dgv { get { return shownBy?.dgv; } }
        private DataView Data { get { return shownBy?.DataView; } }
        internal List<GridColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible).OrderBy(c => c.Fixed == FixedStyle.Left ? 0 : c.Fixed == FixedStyle.Right ? 2 : 1).ThenBy(c => c.order).ToList(); }
        }
        public int RowCount { get { return Data == null ? 0 : Data.Count; } }

        public int FocusedRowHandle
        {
            get { int y = Dgv == null ? -1 : Dgv.CurrentCellAddress.Y; return y < 0 ? GridControl.InvalidRowHandle : y; }
            set
            {
                DataGridView d = Dgv;
                if (d == null || d.Columns.Count == 0 || value < 0 || value >= d.Rows.Count) return;
                d.CurrentCell = d.Rows[value].Cells[Math.Max(d.CurrentCellAddress.X, 0)];
            }
        }

        public DataRow GetDataRow(int rowHandle) { return RowView(rowHandle)?.Row; }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }

        /// <summary>Handles of the selected rows in ascending order; the focused row when none is selected.</summary>
        public int[] GetSelectedRows()
        {
            List<int> rows = Dgv == null ? new List<int>() : Dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).ToList();
            if (rows.Count == 0 && FocusedRowHandle >= 0) rows.Add(FocusedRowHandle);
            rows.Sort();
            return rows.ToArray();
        }

        public object GetRowCellValue(int rowHandle, string fieldName) { GridColumn c = Columns[fieldName]; return c == null ? RowView(rowHandle)?[fieldName] : GetRowCellValue(rowHandle, c); }
        public object GetRowCellValue(int rowHandle, GridColumn column) { return Value(RowView(rowHandle), column); }

        /// <summary>Puts the open cell editor's value into the row and ends the row's edit.</summary>
        public bool PostEditor()
        {
            if (Dgv == null) return true;
            bool ok = Dgv.EndEdit();
            if (ok) CurrencyManager?.EndCurrentEdit();
            return ok;
        }
        /// <summary>
        /// UpdateCurrentRow does the same as PostEditor here; in DevExpress, PostEditor only saves
        /// the editor's value to the cell, and UpdateCurrentRow validates the row and ends its
        /// edit.
        /// </summary>
        public bool UpdateCurrentRow() { return PostEditor(); }

        public void CancelUpdateCurrentRow()
        {
            Dgv?.CancelEdit();
            CurrencyManager?.CancelCurrentEdit();
        }

        private CurrencyManager CurrencyManager
        {
            get { return Dgv?.DataSource == null || Dgv.BindingContext == null ? null : Dgv.BindingContext[Dgv.DataSource] as CurrencyManager; }
        }

        private DataRowView RowView(int handle) { return Data != null && handle >= 0 && handle < Data.Count ? Data[handle] : null; }

        private object Value(DataRowView row, GridColumn c)
        {
            if (c == null || row == null) return null;
            if (c.UnboundType == UnboundColumnType.Bound) return row.Row.Table.Columns.Contains(c.FieldName) ? row[c.FieldName] : null;
            CustomColumnDataEventArgs e = new CustomColumnDataEventArgs(c, row);
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        internal object Summary(GridColumn c)
        {
            // Only Sum is worked out; Count, Min, Max, Average and the other types give null here,
            // so their footer stays blank, unlike DevExpress.
            if (c.SummaryItem.SummaryType != SummaryItemType.Sum || Data == null) return null;
            decimal sum = 0;
            for (int i = 0; i < Data.Count; i++)
            {
                object v = Value(Data[i], c);
                if (v != null && !(v is DBNull)) sum += Convert.ToDecimal(v);
            }
            return sum;
        }

        internal string CaptionOf(GridColumn c) { return string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption; }
        internal static bool IsButton(GridColumn c) { return c.ColumnEdit != null && c.ColumnEdit.GetType() == typeof(RepositoryItemButtonEdit); }

        internal void Attach(GridControl grid)
        {
            if (shownBy == grid) return;
            shownBy = grid;
            DataGridView d = grid.dgv;
            d.CellFormatting += (s, e) => { if (Shown && e.RowIndex >= 0) FormatCell(e); };
            d.CellContentClick += (s, e) => { if (Shown && e.RowIndex >= 0) ClickButton(d.Columns[e.ColumnIndex]); };
            d.EditingControlShowing += (s, e) => { e.Control.TextChanged -= EditorTextChanged; e.Control.TextChanged += EditorTextChanged; };
            d.CellValueChanged += (s, e) =>
            {
                if (!Shown || e.RowIndex < 0) return;
                d.InvalidateRow(e.RowIndex);
                grid.footer.Invalidate();
            };
            d.CurrentCellChanged += (s, e) =>
            {
                int now = FocusedRowHandle;
                if (!Shown || now == lastFocused) return;
                lastFocused = now;
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
            };
            d.SelectionChanged += (s, e) => { if (Shown) SelectionChanged?.Invoke(this, new SelectionChangedEventArgs()); };
            d.CellDoubleClick += (s, e) => { if (Shown && e.RowIndex >= 0 && !IsButton((GridColumn)d.Columns[e.ColumnIndex].Tag)) RaiseDoubleClick(); }; // a button cell takes its own clicks
            d.DataError += (s, e) => e.ThrowException = false;
            d.Scroll += (s, e) => grid.footer.Invalidate();
            d.ColumnWidthChanged += (s, e) => grid.footer.Invalidate();
            if (grid.DataView != null) Bound(); else LayoutChanged();
        }

        /// <summary>Typing in a cell's editor: marks the cell changed and raises CellValueChanging.</summary>
        private void EditorTextChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = Dgv?.CurrentCell;
            if (!Shown || sender != Dgv.EditingControl || cell == null || ((Control)sender).Text == Convert.ToString(cell.FormattedValue)) return;
            Dgv.NotifyCurrentCellDirty(true);
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs());
        }

        private bool Shown { get { return shownBy != null && shownBy.MainView == this; } }

        /// <summary>The grid got new data: fills columns when there are none, applies the filter, shows the rows.</summary>
        internal void Bound()
        {
            DataView data = Data;
            if (data != null && Columns.Count == 0)
                foreach (DataColumn dc in data.Table.Columns) Columns.Add(new GridColumn { FieldName = dc.ColumnName, Caption = dc.Caption, Visible = true });
            if (data != null)
            {
                data.RowFilter = activeFilterString;
                data.ListChanged += (s, e) => shownBy.footer.Invalidate();
            }
            LayoutChanged();
            Dgv.DataSource = data;
            shownBy.footer.Invalidate();
        }

        /// <summary>Rebuilds the DataGridView's columns and the strips above and below it from the view's settings.</summary>
        internal void LayoutChanged()
        {
            if (!Shown) return;
            DataGridView d = Dgv;
            DataView data = Data;
            d.MultiSelect = OptionsSelection.MultiSelect;
            d.Columns.Clear();
            foreach (GridColumn c in VisibleColumns)
            {
                DataGridViewColumn dc;
                if (IsButton(c))
                {
                    RepositoryItemButtonEdit be = (RepositoryItemButtonEdit)c.ColumnEdit;
                    // The whole cell becomes one button captioned from the first button only;
                    // DevExpress draws a text box together with every button of Buttons.
                    string text = be.Buttons.Count > 0 && !string.IsNullOrEmpty(be.Buttons[0].Caption) ? be.Buttons[0].Caption : CaptionOf(c);
                    dc = new DataGridViewButtonColumn { Text = text, UseColumnTextForButtonValue = true };
                }
                else
                {
                    dc = new DataGridViewTextBoxColumn();
                    if (c.UnboundType == UnboundColumnType.Bound && data != null && data.Table.Columns.Contains(c.FieldName)) dc.DataPropertyName = c.FieldName;
                    if (c.ColumnEdit is RepositoryItemSpinEdit || c.UnboundType == UnboundColumnType.Decimal) dc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                dc.Name = c.FieldName;
                dc.HeaderText = CaptionOf(c);
                dc.Tag = c;
                dc.Width = Math.Max(c.Width, 5);
                dc.FillWeight = Math.Max(c.Width, 1);
                // Columns with no bound field cannot be sorted here, while DevExpress also sorts
                // unbound columns by their worked-out values.
                dc.SortMode = dc.DataPropertyName.Length > 0 ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                d.Columns.Add(dc);
            }
            ApplyReadOnly();
            Label caption = shownBy.caption;
            caption.Text = OptionsView.ShowViewCaption ? ViewCaption : "";
            caption.Visible = caption.Text.Length > 0;
            shownBy.footer.Visible = OptionsView.ShowFooter;
            shownBy.footer.Invalidate();
        }

        /// <summary>A cell can be edited when the view is Editable and its column allows it; unbound cells are worked out.</summary>
        internal void ApplyReadOnly()
        {
            if (!Shown) return;
            foreach (DataGridViewColumn dc in Dgv.Columns)
            {
                GridColumn c = (GridColumn)dc.Tag;
                dc.ReadOnly = !(OptionsBehavior.Editable && c.OptionsColumn.AllowEdit && c.UnboundType == UnboundColumnType.Bound);
            }
        }

        private void FormatCell(DataGridViewCellFormattingEventArgs e)
        {
            GridColumn c = (GridColumn)Dgv.Columns[e.ColumnIndex].Tag;
            if (IsButton(c)) return;
            object value = e.Value;
            if (c.UnboundType != UnboundColumnType.Bound)
            {
                value = Value(RowView(e.RowIndex), c);
                e.Value = Convert.ToString(value);
                e.FormattingApplied = true;
            }
            if (CustomDrawCell == null) return;
            RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(c, value);
            CustomDrawCell(this, args);
            // Only the colours of Appearance are used; a font or other setting that a handler puts
            // there is ignored, unlike DevExpress.
            if (!args.Appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = args.Appearance.ForeColor;
            if (!args.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = args.Appearance.BackColor;
        }

        /// <summary>A click on a button-edit cell raises the repository item's ButtonClick for the focused row.</summary>
        private void ClickButton(DataGridViewColumn dc)
        {
            GridColumn c = (GridColumn)dc.Tag;
            if (!IsButton(c) || !OptionsBehavior.Editable || !c.OptionsColumn.AllowEdit) return;
            RepositoryItemButtonEdit be = (RepositoryItemButtonEdit)c.ColumnEdit;
            Dgv.BeginInvoke((Action)(() => be.RaiseButtonClick(this)));
        }

        internal void PaintFooter(Graphics g)
        {
            if (!Shown) return;
            DataGridView d = Dgv;
            foreach (DataGridViewColumn dc in d.Columns)
            {
                GridColumn c = (GridColumn)dc.Tag;
                object sum = Summary(c);
                Rectangle r = d.GetColumnDisplayRectangle(dc.Index, true);
                if (sum == null || r.Width == 0) continue;
                TextRenderer.DrawText(g, sum.ToString(), d.Font, new Rectangle(r.X, 0, r.Width - 3, shownBy.footer.Height),
                    d.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }
    }
}
