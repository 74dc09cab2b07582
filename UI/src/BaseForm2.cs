/*
 * Base form for editing a master record and its detail rows. Bar button clicks are routed to
 * overridable Action_ methods, most of which do nothing until a subclass overrides them. A
 * subclass should call InitGridControl and InitPanels first, because SetControlValue,
 * SetControlReadOnly, ValidateControlValue and GetControlValue all read the stored grid and
 * panels. Action_Yes closes the loop: it validates the grid, passes masterRow and the panels to
 * GetPanelEditValue, and returns Yes as the dialog result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraBars;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace UI
{
    public partial class BaseForm2 : BaseForm
    {
        //操作面板
        public Control[] panels;
        //加载表单控件赋值状态
        public bool loadCompleted = false;

        public BaseForm2()
        {
            InitializeComponent();
            RegisterEvent();
        }

        #region 注册事件
        private void RegisterEvent()
        {
            // operateType is read when Load fires, not when the handler is attached, so it must be
            // set before the form is shown; if it is null or empty the title stays as it is.
            this.Load += new EventHandler((sender, e) =>
            {
                if (!(string.IsNullOrEmpty(operateType)))
                    this.Text = operateType;
            });
        }
        #endregion

        #region 工具栏点击事件
        /// <summary>
        /// 工具栏点击事件
        /// </summary>
        /// <param name="e"></param>
        protected override void ClickBarButtonItem(ItemClickEventArgs e)
        {
            var item = e.Item;
            // Items are matched in this order and the first match wins; a clicked item that
            // matches none of these buttons does nothing.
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
        }
        #endregion

        #region 操作定义
        protected virtual void Action_New()
        {

        }

        protected virtual void Action_Delete()
        {
            GridView view = grid.FocusedView as GridView;
            // Which rows qualify depends on GetGridViewSelectedRows with the STATUS column and -1;
            // when none qualify, the user only gets a message that hides itself after 1000.
            List<DataRow> listRow = GetGridViewSelectedRows(view, "STATUS", -1);
            if (listRow.Count == 0)
            {
                ShowMessageAutoHide("未选中可删除的行", 1000);
                return;
            }
            foreach (DataRow dr in listRow)
            {
                // A detached row is not yet in any table, so it is dropped by cancelling the
                // view's pending edit of the current row. Other rows go through DataRow.Delete,
                // which marks them Deleted for a later save, or removes them outright if they were
                // only Added.
                if (dr.RowState == DataRowState.Detached)//无状态 新增的数据直接删除
                    view.CancelUpdateCurrentRow();
                else
                    dr.Delete();
            }
        }

        protected virtual void Action_AddList()
        {

        }

        protected virtual void Action_DeleteList()
        {

        } 

        protected virtual void Action_Edit()
        {

        }

        protected virtual void Action_Copy()
        {

        }

        protected virtual void Action_Preview()
        {

        }

        protected virtual void Action_Refresh()
        {

        }

        protected virtual void Action_Open()
        {

        }

        protected virtual void Action_Save()
        {

        }

        protected virtual void Action_SaveTo()
        {

        }

        protected virtual void Action_Export()
        {

        }

        protected virtual void Action_Print()
        {

        }
        protected virtual void Action_Submit()
        {
        }

        protected virtual void Action_Revoke()
        {
        }

        protected virtual void Action_Yes()
        {
            // If validation fails, nothing is copied and DialogResult is not set, so a modal
            // dialog stays open.
            if (ValidateControlValue())
            {
                GetControlValue();
                this.DialogResult = DialogResult.Yes;
            }
        }

        protected virtual void Action_No()
        {
            this.DialogResult = DialogResult.No;
        }
        #endregion

        #region 初始化控件
        /// <summary>
        /// 初始化GridControl对象的DataSource和DataMember属性
        /// </summary>
        /// <param name="gridControl"></param>
        protected void InitGridControl(GridControl gridControl)
        {
            // Only the reference is stored here; DataSource and DataMember are assigned later in
            // SetControlValue.
            this.grid = gridControl;
        }

        protected virtual void InitPanels(params Control[] panels)
        {
            this.panels = panels;
        }
        #endregion

        #region 控件赋值
        /// <summary>
        /// 设置为只读状态
        /// </summary>
        protected virtual void SetControlReadOnly()
        {
            if ((operateType == "预览"))
            {
                // Every bar item except btnNo is hidden, so in preview mode the No button is the
                // only way to close the form.
                foreach (BarItem item in barManager.Items)
                {
                    if (!(item.Equals(btnNo))) item.Visibility = BarItemVisibility.Never;
                }
                if ((panels != null)) Utility.EditorHelper.SetPanelReadOnly(true, panels);
                // Unlike panels, grid is passed here without a null check.
                Utility.GridHelper.SetGridEditable(grid, false);
            }
        }

        /// <summary>
        /// 页面绑定数据
        /// </summary>
        protected virtual void SetControlValue()
        {
            if ((panels != null) && (masterRow != null))
                Utility.EditorHelper.SetPanelEditValue(masterRow, panels);
            if ((grid != null) && (dtDetail != null) && (masterRow != null))
            {
                // Binding to the DataSet with the table name as DataMember lets the grid show
                // dtDetail through its owning DataSet.
                grid.DataSource = dtDetail.DataSet;
                grid.DataMember = dtDetail.TableName;
                GridView view = grid.MainView as GridView;
                // The filter keeps only detail rows whose masterID column equals the master row's
                // value; for example, masterID "ORDER_ID" with value 17 gives ORDER_ID='17'.
                view.ActiveFilterString = string.Format("{0}='{1}'", masterID, masterRow[masterID]);
                // With the filter panel hidden, the user cannot see or clear the master filter.
                view.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
                view.FocusedRowHandle = 0;
            }
            // loadCompleted becomes true even when neither block ran, for example when masterRow
            // is null.
            loadCompleted = true;
        }
        #endregion

        #region 表单验证
        /// <summary>
        /// 验证列表中数据合法性
        /// </summary>
        /// <returns></returns>
        protected virtual bool ValidateControlValue()
        {
            // The result comes entirely from GridHelper.ValidateGridEditor on the stored grid;
            // panel editors are not checked here.
            return Utility.GridHelper.ValidateGridEditor(grid);
        }

        /// <summary>
        /// 获得控件的值
        /// </summary>
        protected virtual void GetControlValue()
        {
            // Skipped when InitPanels was never called.
            if ((panels != null)) Utility.EditorHelper.GetPanelEditValue(masterRow, panels);
        }
        #endregion

    }
}
