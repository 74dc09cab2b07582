/*
 * Base list form for master/detail data: each bar-button click is routed to an overridable
 * Action_* handler that works on dtMaster, dtDetail and the DataSet ds bound to the grid. In
 * childMode, new, edit, copy and preview rows open in a separate dialog form that shares these
 * tables. Otherwise rows are edited, copied and deleted directly in the grid. Saving copies only
 * the changed rows out of ds, sends them to the database, and then accepts or rejects the pending
 * changes. A refresh runs GetData, then BindData, then SetButtonEnabled, and the Save button's
 * enabled state is what marks unsaved edits. The stock and price helpers adjust in-memory tables,
 * matching rows on product columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Utility;
using DBUtility;
using DevExpress.XtraEditors.Repository;

namespace UI
{
    public partial class BaseForm1 : BaseForm
    {
        /// <summary>
        /// Stock table changed by AddStock and DeleteStock. When refreshStock is false the current
        /// table is reused, so it must already hold the stock rows for the products being changed.
        /// </summary>
        public DataTable dtStock;
        /// <summary>
        /// Type name of the child dialog, resolved inside the UI namespace. When empty,
        /// CreateChildForm fills it with this form's class name plus "Dialog" and keeps that value
        /// for later calls.
        /// </summary>
        public string childFormName;

        public BaseForm1()
        {
            InitializeComponent();

            RegisterEvent();
        }

        #region 注册事件 
        private void RegisterEvent()
        {
        }
        #endregion

        #region BarButtonItem点击事件
        /// <summary>
        /// Matches the clicked item by reference against each known button. An item that matches
        /// none of them does nothing.
        /// </summary>
        protected override void ClickBarButtonItem(ItemClickEventArgs e)
        {
            SetTextActionFocus();

            BarItem item = e.Item;
            if (item.Equals(btnRefresh)) Action_Refresh();
            else if (item.Equals(btnNew)) Action_New();
            else if (item.Equals(btnDelete)) Action_Delete();
            else if (item.Equals(btnAddList)) Action_AddList();
            else if (item.Equals(btnDeleteList)) Action_DeleteList();
            else if (item.Equals(btnEdit)) Action_Edit();
            else if (item.Equals(btnCopy)) Action_Copy();
            else if (item.Equals(btnPreview)) Action_Preview();
            else if (item.Equals(btnOpen)) Action_Open();
            else if (item.Equals(btnSave)) Action_Save();
            else if (item.Equals(btnSaveTo)) Action_SaveTo();
            else if (item.Equals(btnExport)) Action_Export();
            else if (item.Equals(btnPrint)) Action_Print();
            else if (item.Equals(btnSubmit)) Action_Submit();
            else if (item.Equals(btnRevoke)) Action_Revoke();
            else if (item.Equals(btnYes)) Action_Yes();
            else if (item.Equals(btnNo)) Action_No();
            else if (item.Equals(btnClose)) Action_Close();
        }
        /// <summary>
        /// Only childMode reacts. The row is added to dtMaster before the dialog opens, so the
        /// dialog edits a live row. If the dialog is cancelled, ShowChildForm's reject branch
        /// handles that row.
        /// </summary>
        protected virtual void Action_New()
        {
            if (childMode)
            {
                DataRow drMaster = dtMaster.NewRow();
                SetNewRowValue(drMaster);
                dtMaster.Rows.Add(drMaster);

                ShowChildForm(drMaster, btnNew);
            }
        }
        /// <summary>
        /// In statusMode, rows come from the main view and only those in the current status are
        /// taken. Otherwise rows come from whichever view has focus, master or detail, with the
        /// "STATUS" and -1 arguments.
        /// </summary>
        protected virtual void Action_Delete()
        {
            GridView gridView = null;
            List<DataRow> selectedRows = null;
            if (statusMode)
            {
                gridView = grid.MainView as GridView;
                selectedRows = GetGridViewSelectedRows(gridView, statusColumn, status);
            }
            else
            {
                gridView = grid.FocusedView as GridView;
                selectedRows = GetGridViewSelectedRows(gridView, "STATUS", -1);
            }
            if (selectedRows.Count == 0)
            {
                ShowMessageAutoHide("未选中要删除的行？");
                return;
            }
            // childMode deletes and saves straight after confirmation. Inline mode only marks rows
            // deleted and leaves saving to the user.
            if (childMode)
            {
                if (MessageBoxHelper.ShowQuestion("是否删除？") == DialogResult.Yes)
                {
                    foreach (DataRow item in selectedRows) item.Delete();
                    Action_Save();
                }
            }
            else
            {
                foreach (DataRow item in selectedRows)
                {
                    // A Detached row is the grid's pending new row and is not in the table yet.
                    // Cancelling the grid's edit discards it instead of calling Delete on it.
                    if (item.RowState == DataRowState.Detached) gridView.CancelUpdateCurrentRow();
                    else item.Delete();
                }
                // Save is touched only if that button belongs to this form's bar manager. The same
                // check guards every btnSave change below.
                if (barManager.Items.Contains(btnSave)) btnSave.Enabled = true;
            }
        }
        protected virtual void Action_AddList()
        {
        }
        protected virtual void Action_DeleteList()
        {
        }
        /// <summary>
        /// A row the user lacks permission for opens read-only through Action_Preview instead of
        /// failing.
        /// </summary>
        protected virtual void Action_Edit()
        {
            if (childMode)
            {
                DataRow drMaster = (grid.MainView as GridView).GetFocusedDataRow();
                if (drMaster == null) return;
                if (!CheckPermissions(drMaster)) Action_Preview();
                else
                    ShowChildForm(drMaster, btnEdit);
            }
        }
        /// <summary>
        /// In childMode, all columns are copied and SetNewRowValue then gives the copy its own
        /// master key. In inline mode, the work depends on which grid view is focused.
        /// </summary>
        protected virtual void Action_Copy()
        {
            if (childMode)
            {
                DataRow drMaster = (grid.MainView as GridView).GetFocusedDataRow();
                if (drMaster == null) return;

                DataRow drCopy = dtMaster.NewRow();
                foreach (DataColumn dc in dtMaster.Columns) drCopy[dc.ColumnName] = drMaster[dc.ColumnName];
                SetNewRowValue(drCopy);
                dtMaster.Rows.Add(drCopy);
                ShowChildForm(drCopy, btnNew);
            }
            else
            {
                GridView gv = grid.FocusedView as GridView;
                DataRow drFocused = gv.GetFocusedDataRow();
                if (drFocused == null) return;
                // Views are compared by Name to tell the master level from the detail level.
                if (gv.Name == grid.MainView.Name)
                {
                    // Copying a master also duplicates its details. For example, master M1 with
                    // two detail rows gives a new master M2 and two new detail rows pointing at
                    // M2, each with a fresh detail key.
                    DataRow dr = dtMaster.NewRow();
                    foreach (DataColumn dc in dtMaster.Columns) dr[dc.ColumnName] = drFocused[dc.ColumnName];
                    dr[masterID] = Guid.NewGuid();
                    dtMaster.Rows.Add(dr);
                    if (dtDetail != null)
                    {
                        DataRow[] drDetails = dtDetail.Select(string.Format("{0}='{1}'", masterID, drFocused[masterID]));
                        foreach (DataRow itemDetail in drDetails)
                        {
                            DataRow dr2 = dtDetail.NewRow();
                            foreach (DataColumn dc in dtDetail.Columns) dr2[dc.ColumnName] = itemDetail[dc.ColumnName];
                            dr2[masterID] = dr[masterID];
                            dr2[detailID] = Guid.NewGuid();
                            dtDetail.Rows.Add(dr2);
                        }
                    }
                }
                else
                {
                    // Copying a detail row keeps it under the same master and gives it only a new
                    // detail key.
                    DataRow dr = dtDetail.NewRow();
                    foreach (DataColumn dc in dtDetail.Columns) dr[dc.ColumnName] = drFocused[dc.ColumnName];
                    dr[masterID] = drFocused[masterID];
                    dr[detailID] = Guid.NewGuid();
                    dtDetail.Rows.Add(dr);
                }
                if (barManager.Items.Contains(btnSave)) btnSave.Enabled = true;
            }
        }
        protected virtual void Action_Preview()
        {
            if (childMode)
            {
                DataRow drMaster = (grid.MainView as GridView).GetFocusedDataRow();
                if (drMaster == null) return;
                ShowChildForm(drMaster, btnPreview);
            }
        }
        /// <summary>
        /// Closeable may ask to save first. If that save fails, the refresh stops so the pending
        /// edits are not lost in a reload. Save is then disabled because freshly loaded data has no
        /// changes.
        /// </summary>
        protected virtual void Action_Refresh()
        {
            if (!Closeable()) return;
            ShowLoading();
            GetData();
            BindData();
            SetButtonEnabled();
            HideLoading();
            if (barManager.Items.Contains(btnSave)) btnSave.Enabled = false;
            SetTextActionFocus();
        }
        protected virtual void Action_Open()
        {
            ImportExcel();
        }
        /// <summary>
        /// Reads a worksheet through DataHelper.GetExcel and appends one dtMaster row per sheet
        /// row. Sheet columns are matched to grid columns by caption, and each value is written to
        /// the grid column's field. The grid is detached from its data while rows are added and
        /// rebound at the end.
        /// </summary>
        public void ImportExcel(Dictionary<string, object> defaultValueDictionary = null)
        {
            DataTable dataTable = DataHelper.GetExcel();
            if (dataTable == null || dataTable.Rows.Count == 0) return;
            grid.DataSource = null;
            GridView gridView = grid.MainView as GridView;
            int count = 0;
            string nameField = "";
            // When dtMaster has a SHORTCUT column, the first column whose name contains NAME
            // becomes the source for the generated shortcut.
            if (dtMaster.Columns.Contains("SHORTCUT"))
            {
                foreach (DataColumn item in dtMaster.Columns)
                {
                    if (item.ColumnName.Contains("NAME"))
                    {
                        nameField = item.ColumnName; break;
                    }
                }
            }
            // Maps a field name to (lookup table, display member, value member, single-value
            // flag), so display text from the sheet can be turned into stored values. The checked
            // combo box is the only multi-value editor, so it is the only one with the flag set to
            // false.
            Dictionary<string, Tuple<DataTable, string, string, bool>> columnDictionary = new Dictionary<string, Tuple<DataTable, string, string, bool>>();
            foreach (GridColumn gridColumn in gridView.Columns)
            {
                if (gridColumn.ColumnEdit is RepositoryItemLookUpEdit repositoryItemLookUpEdit)
                {
                    columnDictionary.Add(gridColumn.FieldName, new Tuple<DataTable, string, string, bool>(repositoryItemLookUpEdit.DataSource as DataTable, repositoryItemLookUpEdit.DisplayMember, repositoryItemLookUpEdit.ValueMember, true));
                }
                else if (gridColumn.ColumnEdit is RepositoryItemSearchLookUpEdit repositoryItemSearchLookUpEdit)
                {
                    columnDictionary.Add(gridColumn.FieldName, new Tuple<DataTable, string, string, bool>(repositoryItemSearchLookUpEdit.DataSource as DataTable, repositoryItemSearchLookUpEdit.DisplayMember, repositoryItemSearchLookUpEdit.ValueMember, true));
                }
                else if (gridColumn.ColumnEdit is RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit)
                {
                    columnDictionary.Add(gridColumn.FieldName, new Tuple<DataTable, string, string, bool>(repositoryItemCheckedComboBoxEdit.DataSource as DataTable, repositoryItemCheckedComboBoxEdit.DisplayMember, repositoryItemCheckedComboBoxEdit.ValueMember, false));
                }
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // string.Concat turns DBNull into "", so a row whose first cell is empty is
                // skipped and not counted.
                if (string.IsNullOrEmpty(string.Concat(dataRow[0]))) continue;
                DataRow dr = dtMaster.NewRow();
                count++;
                foreach (GridColumn gridColumn in gridView.Columns)
                {
                    // A grid column is imported only when its field exists in dtMaster and its
                    // caption exists as a sheet column. Blank cells are skipped, so those fields
                    // keep the new row's defaults.
                    if (dtMaster.Columns.Contains(gridColumn.FieldName) && dataTable.Columns.Contains(gridColumn.Caption))
                    {
                        string caption = string.Concat(dataRow[gridColumn.Caption]).Trim();
                        if (string.IsNullOrEmpty(caption)) continue;
                        if (columnDictionary.ContainsKey(gridColumn.FieldName))
                        {
                            Tuple<DataTable, string, string, bool> t = columnDictionary[gridColumn.FieldName];
                            if (t.Item4)
                            {
                                // The first lookup row whose display text matches supplies the
                                // value. Text with no match is stored as written in the sheet.
                                DataRow[] rows = t.Item1.Select(string.Format("{0}='{1}'", t.Item2, EscapeFilterValue(caption)));
                                if (rows.Length != 0) dr[gridColumn.FieldName] = rows[0][t.Item3];
                                else dr[gridColumn.FieldName] = caption;
                            }
                            else
                            {
                                // Comma-separated text is split, and each trimmed part is looked
                                // up. Matched values are joined with commas and unmatched parts
                                // are dropped. For example, "Red, Blue, X" with Red→1 and Blue→2
                                // gives "1,2". If nothing matches, the original text is kept.
                                string captions = "";
                                string[] strings = caption.Split(',');
                                bool find = false;
                                foreach (string caption2 in strings)
                                {
                                    DataRow[] rows = t.Item1.Select(string.Format("{0}='{1}'", t.Item2, EscapeFilterValue(caption2.Trim())));
                                    if (rows.Length != 0)
                                    {
                                        captions += string.Format("{0},", rows[0][t.Item3]);
                                        find = true;
                                    }
                                }
                                if (find)
                                {
                                    // Removes the trailing comma left by the join loop.
                                    if (!string.IsNullOrEmpty(captions)) captions = captions.Substring(0, captions.Length - 1);
                                    dr[gridColumn.FieldName] = captions;
                                }
                                else
                                {
                                    dr[gridColumn.FieldName] = caption;
                                }
                            }
                        }
                        else
                        {
                            dr[gridColumn.FieldName] = caption;
                        }
                    }
                }
                // Every imported row gets a new master key, which replaces any key value taken
                // from the sheet.
                dr[masterID] = Guid.NewGuid();
                if (!string.IsNullOrEmpty(nameField)) dr["SHORTCUT"] = ShortcutHelper.GetShortcut(string.Concat(dr[nameField]));
                if(defaultValueDictionary!=null)
                {
                    // Defaults are applied after the sheet values, so they win. Keys are
                    // upper-cased to match the column names.
                    foreach (KeyValuePair<string, object> keyVaue in defaultValueDictionary) dr[keyVaue.Key.ToUpper()] = keyVaue.Value;
                }
                dtMaster.Rows.Add(dr);
            }
            ShowMessageAutoHide(string.Format("成功导入{0}行", count));
            grid.DataSource = ds;
            grid.DataMember = dtMaster.TableName;
            // Save is enabled only when at least one row was imported.
            if (barManager.Items.Contains(btnSave) && count > 0) btnSave.Enabled = true;
        }
        /// <summary>
        /// Validates the grid's active editor, then sends only the changed rows of every table in
        /// ds. With no changes it returns true without touching the database. A failed update
        /// rejects every pending change in ds and shows the exception message.
        /// </summary>
        protected virtual bool Action_Save()
        {
            if (!GridHelper.ValidateGridEditor(grid)) return false;
            using (DataSet dsCopy = new DataSet())
            {
                // Save is disabled before the change check, so the no-change path also leaves it
                // disabled.
                if (barManager.Items.Contains(btnSave)) btnSave.Enabled = false;
                foreach (DataTable item in ds.Tables)
                {
                    // GetChanges returns null for an unchanged table and otherwise a new copy
                    // table. That copy belongs to no DataSet, so it can be added to dsCopy.
                    if (item != null && item.GetChanges() != null) dsCopy.Tables.Add(item.GetChanges());
                }
                if (dsCopy.Tables.Count == 0) return true;
                ShowLoading();
                try
                {
                    SqlServerHelper.UpdateDataSet(dsCopy);
                    DataHelper.AcceptDataChanges(ds);
                    SetButtonEnabled();
                    HideLoading();
                    ShowMessageAutoHide();
                    return true;
                }
                catch (Exception ex)
                {
                    DataHelper.RejectDataChanges(ds);
                    SetButtonEnabled();
                    HideLoading();
                    ShowMessageAutoHide(ex.Message);
                    return false;
                }
            }
        }
        /*不允许基类多态*/
        protected bool Action_Save2(bool showMessage, params DataTable[] dataTables)
        {
            // Same flow as Action_Save, plus the extra tables passed in. It is accepted or
            // rejected together with ds. showMessage false suppresses the loading indicator and
            // the result message, but not the Save button or button-state updates.
            if (!GridHelper.ValidateGridEditor(grid)) return false;
            using (DataSet dsCopy = new DataSet())
            {
                if (barManager.Items.Contains(btnSave)) btnSave.Enabled = false;
                foreach (DataTable item in ds.Tables)
                {
                    if (item != null && item.GetChanges() != null) dsCopy.Tables.Add(item.GetChanges());
                }
                foreach (DataTable item in dataTables)
                {
                    if (item != null && item.GetChanges() != null) dsCopy.Tables.Add(item.GetChanges());
                }
                if (dsCopy.Tables.Count == 0) return true;
                if (showMessage) ShowLoading();
                try
                {
                    SqlServerHelper.UpdateDataSet(dsCopy);
                    DataHelper.AcceptDataChanges(ds, dataTables);
                    SetButtonEnabled();
                    if (showMessage) HideLoading();
                    if (showMessage) ShowMessageAutoHide();
                    return true;
                }
                catch (Exception ex)
                {
                    DataHelper.RejectDataChanges(ds, dataTables);
                    SetButtonEnabled();
                    if (showMessage) HideLoading();
                    if (showMessage) ShowMessageAutoHide(ex.Message);
                    return false;
                }
            }
        }
        protected virtual void Action_SaveTo()
        {
        }
        protected virtual void Action_Export()
        {
            // A failed editor validation blocks the export. The form caption is passed to the
            // export helper.
            if (!GridHelper.ValidateGridEditor(grid)) return;
            ExcelExportHelper.ExportToExcel(grid, this.Text);
        }
        protected virtual void Action_Print()
        {
        }
        protected virtual void Action_Submit()
        {
            ChangeStatus(btnSubmit);
        }
        protected virtual void Action_Revoke()
        {
            ChangeStatus(btnRevoke);
        }
        protected virtual void Action_Yes()
        {
            // Setting DialogResult closes the form when it was opened with ShowDialog.
            // ShowChildForm treats Yes as a plain save.
            this.DialogResult = DialogResult.Yes;
        }
        protected virtual void Action_No()
        {
            this.DialogResult = DialogResult.No;
        }
        protected virtual void Action_Close()
        {
            // Closes whichever document is active in the main form's tabbed view.
            if (MainForm.mainForm.tabbedView1.ActiveDocument != null) MainForm.mainForm.tabbedView1.Controller.Close(MainForm.mainForm.tabbedView1.ActiveDocument);
        }
        /// <summary>
        /// Submit takes selected rows in status and moves them to statusNext. Revoke takes rows in
        /// statusNext and moves them back. For example, with status 0 and statusNext 1, submit
        /// writes "1". Returns the list (possibly empty or null) when nothing qualifies, null when
        /// the user declines, and otherwise the changed rows. Pass save false to save later, for
        /// example through Action_Save2.
        /// </summary>
        protected virtual List<DataRow> ChangeStatus(BarButtonItem btn, bool save = true)
        {
            List<DataRow> selectedRows = null;
            if (btn.Equals(btnSubmit)) selectedRows = GetGridViewSelectedRows(grid.MainView as GridView, statusColumn, status);
            else if (btn.Equals(btnRevoke)) selectedRows = GetGridViewSelectedRows(grid.MainView as GridView, statusColumn, statusNext);
            if (selectedRows == null || selectedRows.Count == 0)
            {
                ShowMessageAutoHide(string.Format("未选中可{0}的行？", btn.Caption));
                return selectedRows;
            }
            else if (MessageBoxHelper.ShowQuestion(string.Format("是否{0}？", btn.Caption), false) == DialogResult.Yes)
            {
                DateTime dtNow = SystemDataManager.sharedInstance.GetSystemDateTime();
                string statusValue = null;
                if (btn.Equals(btnSubmit)) statusValue = statusNext.ToString();
                else if (btn.Equals(btnRevoke)) statusValue = status.ToString();
                foreach (DataRow dr in selectedRows)
                {
                    // The filler and fill time are stamped only when the form's base status is not
                    // 0.
                    if (status != 0)
                    {
                        dr[fillerColumn] = DataManager.userModel.UserName;
                        dr[fillTimeColumn] = dtNow;
                    }
                    // The status is written as the string form of the integer.
                    dr[statusColumn] = statusValue;
                }
                if (save) Action_Save();
                return selectedRows;
            }
            else return null;
        }
        #endregion

        #region 公共函数
        public void CreateQueryButtonEdit(Control queryPanel, EditorActionDelegate2 clearDelegate = null)
        {
            // Uses Action_Refresh as the query action of the base overload.
            CreateQueryButtonEdit(queryPanel, new EditorActionDelegate(() => Action_Refresh()), clearDelegate);
        }
        /// <summary>
        /// Must run before any action that touches grid, because it assigns that field. It also
        /// wires the handlers that keep the buttons in sync.
        /// </summary>
        protected void InitGridControl(DevExpress.XtraGrid.GridControl gridControl)
        {
            grid = gridControl;
            GridView gridView = grid.MainView as GridView;
            gridView.DoubleClick += (object sender, EventArgs e) =>
            {
                // Double-click prefers edit when the button exists and is enabled, and falls back
                // to preview.
                if (barManager.Items.Contains(btnEdit) && btnEdit.Enabled == true) Action_Edit();
                else if (barManager.Items.Contains(btnPreview) && btnPreview.Enabled == true) Action_Preview();
            };
            gridView.FocusedRowChanged += (object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) => SetButtonEnabled();
            gridView.SelectionChanged += (object sender, DevExpress.Data.SelectionChangedEventArgs e) => SetButtonEnabled();
            foreach (GridView view in grid.ViewCollection)
            {
                // The Save-enabling handler is attached only to views that are editable at this
                // moment.
                if (barManager.Items.Contains(btnSave) && view.OptionsBehavior.Editable)
                {
                    view.CellValueChanging += (object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e) =>
                    {
                        DataRow dr = (grid.FocusedView as GridView).GetFocusedDataRow();
                        if (dr == null) return;
                        btnSave.Enabled = true;
                    };
                }
            }
        }
        /// <summary>
        /// Subclasses fill dtMaster, dtDetail and related fields here before BindData runs.
        /// </summary>
        protected virtual void GetData()
        {
        }
        protected virtual void BindData()
        {
            // A new DataSet is built on each bind. dtMaster must not be null, because its
            // TableName is used as the grid's DataMember.
            ds = new DataSet();
            if (dtMaster != null) ds.Tables.Add(dtMaster);
            if (dtDetail != null) ds.Tables.Add(dtDetail);
            // The relation on masterID lets the grid show detail rows nested under their master
            // row.
            if (dtMaster != null && dtDetail != null) ds.Relations.Add("Level1", dtMaster.Columns[masterID], dtDetail.Columns[masterID]);
            grid.DataSource = ds;
            grid.DataMember = dtMaster.TableName;
        }
        protected virtual void SetButtonEnabled()
        {
            // Does nothing unless fillMode is set.
            if (!fillMode) return;
            GridView gv = grid.MainView as GridView;
            DataRow dr = gv.GetFocusedDataRow();
            if (childMode)
            {
                if (dr == null)
                {
                    btnEdit.Enabled = false;
                    btnPreview.Enabled = false;
                }
                else
                {
                    btnPreview.Enabled = true;
                    if (statusMode)
                    {
                        // Statuses are compared as strings, for example "0" == "0", so a DBNull
                        // status never matches.
                        if (string.Concat(dr[statusColumn]) == string.Concat(status) && CheckPermissions(dr, false)) btnEdit.Enabled = true;
                        else btnEdit.Enabled = false;
                    }
                    else
                    {
                        if (CheckPermissions(dr, false)) btnEdit.Enabled = true;
                        else btnEdit.Enabled = false;
                    }
                }
            }
            else
            {
                if (dr == null)
                {
                    // With no focused row the grid stays editable, so a first row can be typed in.
                    gv.OptionsBehavior.Editable = true;
                }
                else
                {
                    if (statusMode)
                    {
                        if (string.Concat(dr[statusColumn]) == string.Concat(status) && CheckPermissions(dr, false)) gv.OptionsBehavior.Editable = true;
                        else gv.OptionsBehavior.Editable = false;
                    }
                    else
                    {
                        if (CheckPermissions(dr, false)) gv.OptionsBehavior.Editable = true;
                        else gv.OptionsBehavior.Editable = false;
                    }
                }
            }

            // Delete and Submit need at least one selected row in status. Revoke needs at least
            // one row in statusNext.
            if (statusMode)
            {
                Dictionary<int, int> dictionary = GetStatusDictionary(gv);
                if (dictionary.ContainsKey(status) && dictionary[status] > 0)
                {
                    btnDelete.Enabled = true;
                    btnSubmit.Enabled = true;
                }
                else
                {
                    btnDelete.Enabled = false;
                    btnSubmit.Enabled = false;
                }
                if (dictionary.ContainsKey(statusNext) && dictionary[statusNext] > 0) btnRevoke.Enabled = true;
                else btnRevoke.Enabled = false;
            }
            else
            {
                if (GetGridViewSelectedRows(gv, "STATUS", -1).Count > 0) btnDelete.Enabled = true;
                else btnDelete.Enabled = false;
            }
        }
        /// <summary>
        /// Counts selected rows per status value. For example, selected statuses 0, 0 and 1 give
        /// {0:2, 1:1}.
        /// </summary>
        protected Dictionary<int, int> GetStatusDictionary(GridView gridView)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            List<DataRow> selectedRows = GetGridViewSelectedRows(gridView, "STATUS", -1);
            foreach (DataRow dr in selectedRows)
            {
                int stat = CalculateHelper.ConvertToInt(dr[statusColumn]);
                if (dictionary.ContainsKey(stat)) dictionary[stat]++;
                else dictionary[stat] = 1;
            }
            return dictionary;
        }
        /// <summary>
        /// Only assigns a new master key. Overrides can add further defaults. Both New and
        /// child-mode Copy call it.
        /// </summary>
        protected virtual void SetNewRowValue(DataRow drMaster)
        {
            drMaster[masterID] = Guid.NewGuid();
        }
        protected virtual BaseForm CreateChildForm(DataRow drMaster, BarButtonItem btn)
        {
            if (!childMode) return null;
            if (string.IsNullOrEmpty(childFormName)) childFormName = string.Format("{0}Dialog", GetType().Name);
            // Type.GetType with a namespace-qualified name and no assembly name searches the
            // calling assembly and the core library. The dialog receives references to the same
            // tables, so its edits land directly in dtMaster and dtDetail.
            BaseForm childform = Activator.CreateInstance(Type.GetType(string.Format("UI.{0}", childFormName))) as BaseForm;
            childform.operateType = btn.Caption;
            childform.masterRow = drMaster;
            childform.dtMaster = this.dtMaster;
            childform.dtDetail = this.dtDetail;
            childform.dtItem = this.dtItem;
            childform.masterID = this.masterID;
            childform.detailID = this.detailID;
            childform.itemID = this.itemID;
            childform.parentID = parentID;
            childform.action = action;
            childform.status = status;
            childform.statusColumn = statusColumn;
            // The dialog starts fully transparent and maximized.
            childform.Opacity = 0;
            childform.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            return childform;
        }
        /// <summary>
        /// Opens the dialog modally and acts on its result. Preview returns without saving or
        /// rejecting. Yes saves. OK saves, then starts another new row. Retry saves, then copies
        /// the focused main-view row. Any other result rejects all pending changes in ds. The using
        /// block disposes the dialog afterwards.
        /// </summary>
        protected virtual void ShowChildForm(DataRow drMaster, BarButtonItem btn)
        {
            BaseForm childform = CreateChildForm(drMaster, btn);
            if (childform == null) return;
            using (childform)
            {
                DialogResult dialogResult = childform.ShowDialog();
                if (btn.Equals(btnPreview)) return;
                if (dialogResult == DialogResult.Yes)
                {
                    Action_Save();
                }
                else if (dialogResult == DialogResult.OK)
                {
                    // Action_New calls back into ShowChildForm, so an OK result keeps opening
                    // fresh dialogs until another result is returned.
                    if (Action_Save()) Action_New();
                }
                else if (dialogResult == DialogResult.Retry)
                {
                    if (Action_Save()) Action_Copy();
                }
                else
                {
                    DataHelper.RejectDataChanges(ds);
                    SetButtonEnabled();
                }
            }
        }
        /// <summary>
        /// Returns false only when the user chooses to save and the save fails. Answering No leaves
        /// the changes pending and returns true.
        /// </summary>
        public bool Closeable()
        {
            if (barManager.Items.Contains(btnSave) && btnSave.Enabled == true)
            {
                if (MessageBoxHelper.ShowQuestion("是否保存修改？", false) == DialogResult.Yes)
                {
                    if (!Action_Save()) return false;
                }
            }
            // Cancels the grid's in-progress row edit.
            if (grid != null) (grid.FocusedView as GridView).CancelUpdateCurrentRow();
            return true;
        }

        /// <summary>
        /// Doubles single quotes for DataTable.Select string literals, so O'Neil becomes O''Neil. A
        /// null value yields "", because null + "" is "".
        /// </summary>
        protected static string EscapeFilterValue(object value)
        {
            return (value + "").Replace("'", "''");
        }

        /// <summary>
        /// Finds the stock row matching on brand, name, article number, color, size and batch. The
        /// source rows use upper-case column names. A missing row is created by copying the shared
        /// columns and adding a new key. An existing row has the quantity added. For example, 5 +
        /// (-5) = 0 deletes the row.
        /// </summary>
        public void AddStock(bool refreshStock, params DataRow[] rows)
        {
            if (refreshStock) dtStock = DataManager.sharedInstance.GetStock(rows);
            foreach (DataRow dr in rows)
            {
                DataRow[] drs = dtStock.Select(string.Format("ProductBrand='{0}' and ProductName='{1}' and ProductArticleNum='{2}' and ProductColor='{3}' and ProductSize='{4}' and Batch='{5}'", EscapeFilterValue(dr[("ProductBrand").ToUpper()]), EscapeFilterValue(dr["ProductName".ToUpper()]), EscapeFilterValue(dr["ProductArticleNum".ToUpper()]), EscapeFilterValue(dr["ProductColor".ToUpper()]), EscapeFilterValue(dr["ProductSize".ToUpper()]), EscapeFilterValue(dr["Batch".ToUpper()])));
                if (drs.Length == 0)
                {
                    DataRow dr2 = dtStock.NewRow();
                    foreach (DataColumn item in dr.Table.Columns)
                    {
                        if (dtStock.Columns.Contains(item.ColumnName)) dr2[item.ColumnName] = dr[item.ColumnName];
                    }
                    dr2[masterID] = Guid.NewGuid();
                    dtStock.Rows.Add(dr2);
                }
                else
                {
                    int quantity = CalculateHelper.ConvertToInt(drs[0]["Quantity".ToUpper()]) + CalculateHelper.ConvertToInt(dr["Quantity".ToUpper()]);
                    if (quantity == 0) drs[0].Delete();
                    else drs[0]["Quantity".ToUpper()] = quantity;
                }
            }
        }
        /// <summary>
        /// Mirror of AddStock that subtracts the quantity. For example, stock 3 minus 3 deletes the
        /// row. A missing row is created with the negated quantity, so removing 2 gives -2.
        /// </summary>
        public void DeleteStock(bool refreshStock, params DataRow[] rows)
        {
            if (refreshStock) dtStock = DataManager.sharedInstance.GetStock(rows);
            foreach (DataRow dr in rows)
            {
                DataRow[] drs = dtStock.Select(string.Format("ProductBrand='{0}' and ProductName='{1}' and ProductArticleNum='{2}' and ProductColor='{3}' and ProductSize='{4}' and Batch='{5}'", EscapeFilterValue(dr["ProductBrand".ToUpper()]), EscapeFilterValue(dr["ProductName".ToUpper()]), EscapeFilterValue(dr["ProductArticleNum".ToUpper()]), EscapeFilterValue(dr["ProductColor".ToUpper()]), EscapeFilterValue(dr["ProductSize".ToUpper()]), EscapeFilterValue(dr["Batch".ToUpper()])));
                if (drs.Length == 0)
                {
                    DataRow dr2 = dtStock.NewRow();
                    foreach (DataColumn item in dr.Table.Columns)
                    {
                        if (dtStock.Columns.Contains(item.ColumnName)) dr2[item.ColumnName] = dr[item.ColumnName];
                    }
                    dr2[masterID] = Guid.NewGuid();
                    dr2["Quantity".ToUpper()] = 0 - CalculateHelper.ConvertToInt(dr["Quantity".ToUpper()]);
                    dtStock.Rows.Add(dr2);
                }
                else
                {
                    int quantity = CalculateHelper.ConvertToInt(drs[0]["Quantity".ToUpper()]) - CalculateHelper.ConvertToInt(dr["Quantity".ToUpper()]);
                    if (quantity == 0) drs[0].Delete();
                    else drs[0]["Quantity".ToUpper()] = quantity;
                }
            }
        }

        /// <summary>
        /// Matches price rows on brand, name, article number and color only; size and batch are not
        /// used. It updates the sell price, and the discount when asked, and stamps the user and
        /// time. Missing prices become new rows. Nothing is saved here; the changed table is
        /// returned for the caller to save.
        /// </summary>
        public DataTable ModifyPrice(bool modifyDiscount,params DataRow[] rows)
        {
            DataTable dt = DataManager.sharedInstance.GetPrice(rows);
            DateTime dtNow = SystemDataManager.sharedInstance.GetSystemDateTime();
            foreach (DataRow dr in rows)
            {
                DataRow[] drs = dt.Select(string.Format("ProductBrand='{0}' and ProductName='{1}' and ProductArticleNum='{2}' and ProductColor='{3}'", EscapeFilterValue(dr[("ProductBrand").ToUpper()]), EscapeFilterValue(dr["ProductName".ToUpper()]), EscapeFilterValue(dr["ProductArticleNum".ToUpper()]), EscapeFilterValue(dr["ProductColor".ToUpper()])));
                if (drs.Length == 0)
                {
                    DataRow dr2 = dt.NewRow();
                    foreach (DataColumn item in dr.Table.Columns)
                    {
                        if (dt.Columns.Contains(item.ColumnName)) dr2[item.ColumnName] = dr[item.ColumnName];
                    }
                    dr2[masterID] = Guid.NewGuid();
                    dr2["Filler".ToUpper()] = DataManager.userModel.UserName;
                    dr2["FillTime".ToUpper()] = dtNow;
                    dt.Rows.Add(dr2);
                }
                else
                {
                    drs[0]["SellPrice".ToUpper()] = dr["SellPrice".ToUpper()];
                    if(modifyDiscount) drs[0]["Discount".ToUpper()] = dr["Discount".ToUpper()];
                    drs[0]["Filler".ToUpper()] = DataManager.userModel.UserName;
                    drs[0]["FillTime".ToUpper()] = dtNow;
                }
            }
            return dt;
        }
        /// <summary>
        /// Updates only the discount on existing price rows. Rows with no matching price are
        /// skipped, and the table is returned unsaved.
        /// </summary>
        public DataTable ModifyDiscount(params DataRow[] rows)
        {
            DataTable dt = DataManager.sharedInstance.GetPrice(rows);
            DateTime dtNow = SystemDataManager.sharedInstance.GetSystemDateTime();
            foreach (DataRow dr in rows)
            {
                DataRow[] drs = dt.Select(string.Format("ProductBrand='{0}' and ProductName='{1}' and ProductArticleNum='{2}' and ProductColor='{3}'", EscapeFilterValue(dr[("ProductBrand").ToUpper()]), EscapeFilterValue(dr["ProductName".ToUpper()]), EscapeFilterValue(dr["ProductArticleNum".ToUpper()]), EscapeFilterValue(dr["ProductColor".ToUpper()])));
                if (drs.Length != 0)
                {
                    drs[0]["Discount".ToUpper()] = dr["Discount".ToUpper()];
                    drs[0]["Filler".ToUpper()] = DataManager.userModel.UserName;
                    drs[0]["FillTime".ToUpper()] = dtNow;
                }
            }
            return dt;
        }
        #endregion
    }
}
