/*
 * Lists shortage records in a grid, filtered by a date range and product fields, and lets the user
 * add, edit, preview and delete them. Stock is adjusted the opposite way to overage records. A new
 * record goes through DeleteStock and a deleted one through AddStock. An edited record first adds
 * back its stored version and then removes the new values. The stock table dtStock is then passed
 * to Action_Save2. Editors and columns are built on Load, and the first refresh runs on Shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DBUtility;
using Utility;

namespace UI
{
    public class ST_Shortage : BaseForm1
    {
        /// <summary>
        /// The grid and its view get their columns at run time in InitData, not from the designer
        /// code.
        /// </summary>
        public DevExpress.XtraGrid.GridControl grd;
        public DevExpress.XtraGrid.Views.Grid.GridView grv;
        public DevExpress.XtraEditors.XtraScrollableControl scrollPanel;

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent has to come first, because RegisterEvent subscribes to
        /// grv.CustomDrawCell and grv is null until then.
        /// </summary>
        public ST_Shortage()
        {
            this.InitializeComponent();

            this.RegisterEvent();
        }

        private void InitData()
        {
            // The upper-case names match the Filler and FillTime grid columns created further
            // down.
            this.SetFillMode("FILLER", "FILLTIME", true);

            // The start and end of the range both default to this system date.
            DateTime dtNow = SystemDataManager.sharedInstance.GetSystemDateTime();

            // EditValue is set on the returned editor, and GetData reads it back by key from
            // baseEditDictionary.
            EditorCreateHelper.CreateDateEdit("StartDate", "日期", this.GetSizeLocation(1, 1, false), this.scrollPanel, this.baseEditDictionary, false, "yyyy-MM-dd").EditValue = dtNow;
            EditorCreateHelper.CreateDateEdit("EndDate", "——", this.GetSizeLocation(1, 1, false), this.scrollPanel, this.baseEditDictionary, false, "yyyy-MM-dd").EditValue = dtNow;

            // GetData reads ProductBrand, ProductName, ProductArticleNum, ProductColor,
            // ProductSize and Batch from baseEditDictionary, and this method creates no other
            // editors under those keys.
            this.CreateProductEigenvalueEdits(this.scrollPanel, false, false, false);
            this.CreateQueryButtonEdit(this.scrollPanel, null);

            GridColumnCreateHelper.CreateProductEigenvalueColumns(this.grv, false, false);
            // The column returned by CreateColumn receives a spin editor for Quantity, and Remark
            // receives a memo editor the same way.
            EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(this.grv, "Quantity", "数量", 50, true));
            GridColumnHelper.CreateColumn(this.grv, "Filler", "填写人", 50, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None);
            GridColumnHelper.CreateColumn(this.grv, "FillTime", "填写时间", 140, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None);
            EditorCreateHelper.CreateRepositoryItemMemoEdit(GridColumnHelper.CreateColumn(this.grv, "Remark", "备注", 300, true, DevExpress.Data.UnboundColumnType.Bound, DevExpress.Utils.DefaultBoolean.False, DevExpress.XtraGrid.Columns.FixedStyle.None, null, DevExpress.Data.SummaryItemType.None));
        }

        /// <summary>
        /// Gives ST_StockDel the current master table. Only a Yes result removes the returned rows
        /// from stock through DeleteStock and saves dtStock.
        /// </summary>
        protected override void Action_New()
        {
            using (ST_StockDel f = new ST_StockDel())
            {
                f.Text = "增加盘亏出库记录";
                f.dtMaster = this.dtMaster;
                f.stockType = StockType.Other;
                if (f.ShowDialog() == DialogResult.Yes)
                {
                    this.DeleteStock(true, f.rows);
                    this.Action_Save2(true, new DataTable[] { this.dtStock});
                }
            }
        }

        protected override void Action_Delete()
        {
            DataRow[] rows = this.GetSelectedRows(this.grv, true);
            // With no selected rows, a one-second message shows and the method stops.
            if (rows.Length == 0)
            {
                this.ShowMessageAutoHide("", 1000);
                return;
            }

            if (MessageBoxHelper.ShowQuestion("是否删除？", true, "问题") == DialogResult.Yes)
            {
                // Deleting a shortage record adds its quantity back through AddStock. This runs
                // before dr.Delete(), because a row in Deleted state no longer gives access to its
                // current values.
                this.AddStock(true, rows);
                foreach (DataRow dr in rows)
                    dr.Delete();
                this.Action_Save2(true, new DataTable[] { this.dtStock});
            }
        }

        /// <summary>
        /// Preview returns as soon as the dialog closes, without saving or rolling back. On Yes,
        /// the stored copy is read by ID and its removal is undone before the edited values are
        /// removed. For example, if 3 is edited to 7, AddStock gets the stored row holding 3 and
        /// DeleteStock gets the edited row holding 7.
        /// </summary>
        protected override void ShowChildForm(DataRow drMaster, DevExpress.XtraBars.BarButtonItem btn)
        {
            BaseForm f = this.CreateChildForm(drMaster, btn);
            if (f == null)
                return;

            using (f)
            {
                DialogResult result = f.ShowDialog();

                if (btn.Equals(this.btnPreview))
                {
                    return;
                }

                if (result == DialogResult.Yes)
                {
                    DataTable dtOld = DBUtility.DataManager.sharedInstance.GetShortageByID(drMaster[this.masterID].ToString());
                    if (dtOld.Rows.Count > 0)
                    {
                        // Stock rows are loaded for both the edited and the stored record, so the
                        // add-back and the new removal share one dtStock.
                        this.dtStock = DBUtility.DataManager.sharedInstance.GetStock(new DataRow[] { drMaster, dtOld.Rows[0] });
                        this.AddStock(false, new DataRow[] { dtOld.Rows[0] });
                    }
                    else
                    {
                        // With no stored row there is nothing to add back, so only the edited
                        // values are removed.
                        this.dtStock = DBUtility.DataManager.sharedInstance.GetStock(new DataRow[] { drMaster });
                    }
                    this.DeleteStock(false, new DataRow[] { drMaster });
                    this.Action_Save2(true, new DataTable[] { this.dtStock });
                }
                else
                {
                    // When the dialog is not accepted, ds goes to RejectDataChanges to drop the
                    // edits made in it.
                    DataHelper.RejectDataChanges(this.ds);
                }
            }
        }

        protected override void GetData()
        {
            // Appending "" turns each EditValue into a string, and a null one becomes empty rather
            // than throwing.
            this.dtMaster = DBUtility.DataManager.sharedInstance.GetShortage(this.baseEditDictionary["StartDate".ToUpper()].EditValue + "",
                this.baseEditDictionary["EndDate".ToUpper()].EditValue + "",
                this.baseEditDictionary["ProductBrand".ToUpper()].EditValue + "",
                this.baseEditDictionary["ProductName".ToUpper()].EditValue + "",
                this.baseEditDictionary["ProductArticleNum".ToUpper()].EditValue + "",
                this.baseEditDictionary["ProductColor".ToUpper()].EditValue + "",
                this.baseEditDictionary["ProductSize".ToUpper()].EditValue + "",
                this.baseEditDictionary["Batch".ToUpper()].EditValue + "");
        }

        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                this.InitBarButtonItem(new DevExpress.XtraBars.BarButtonItem[] { this.btnNew, this.btnEdit, this.btnDelete, this.btnPreview, this.btnRefresh, this.btnExport, this.btnClose });
                this.InitData();
                // The view and grid are initialised after InitData has added every column.
                GridHelper.InitGridView(this.grv, GridType.DetailNoSummary, true);
                this.InitGridControl(this.grd);
            };

            // Refresh runs on Shown, once Load has created the filter editors and the columns.
            this.Shown += (sender, e) => Action_Refresh();

            this.grv.CustomDrawCell += (sender, e) =>
            {
                if (e.Column.FieldName.ToUpper() == "Filler".ToUpper())
                {
                    // A Filler cell is red unless the user is an admin (IsAdmin == 1) or the cell
                    // equals the signed-in user name. A null cell becomes an empty string through
                    // + "".
                    if (DataManager.userModel.IsAdmin == 1 || DataManager.userModel.UserName == e.CellValue + "")
                        e.Appearance.ForeColor = Color.Empty;
                    else
                        e.Appearance.ForeColor = Color.Red;
                }
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid docks to fill the form and the filter panel docks to the bottom at a height of
        /// 30. Setting the grid's child index to 0 last lets the panel dock first, so the grid
        /// takes the space that remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.grd = new DevExpress.XtraGrid.GridControl();
            this.grv = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).BeginInit();
            this.SuspendLayout();
            // 
            // grd
            // 
            this.grd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd.Location = new System.Drawing.Point(0, 0);
            this.grd.MainView = this.grv;
            this.grd.Name = "grd";
            this.grd.Size = new System.Drawing.Size(776, 482);
            this.grd.TabIndex = 101;
            this.grd.UseDisabledStatePainter = false;
            this.grd.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grv});
            // 
            // grv
            // 
            this.grv.GridControl = this.grd;
            this.grv.Name = "grv";
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Location = new System.Drawing.Point(0, 482);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(776, 30);
            this.scrollPanel.TabIndex = 100;
            // 
            // ST_Shortage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 535);
            this.Controls.Add(this.grd);
            this.Controls.Add(this.scrollPanel);
            this.Name = "ST_Shortage";
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            this.Controls.SetChildIndex(this.grd, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
