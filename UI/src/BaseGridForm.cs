/*
 * Lays out a grid filling the form above a bottom-docked scrollable edit panel, and exposes the
 * grid, its view and the panel to subclasses.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace UI
{
    /// <summary>
    /// 表格窗体基类：表格填满窗体，其下为编辑区（高度随其中的控件，见SetPanelHeight）
    /// </summary>
    public class BaseGridForm : BaseForm1
    {
        public GridControl grd;
        public GridView grv;
        public XtraScrollableControl scrollPanel;

        public BaseGridForm()
        {
            InitializeComponent();
        }

        #region 窗体控件
        private void InitializeComponent()
        {
            this.grd = new DevExpress.XtraGrid.GridControl();
            this.grv = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).BeginInit();
            this.SuspendLayout();
            // 
            // grd
            // 
            this.grd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd.MainView = this.grv;
            this.grd.Name = "grd";
            this.grd.TabIndex = 101;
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
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(984, 30);
            this.scrollPanel.TabIndex = 100;
            // 
            // BaseGridForm
            // 
            this.Controls.Add(this.grd);
            this.Controls.Add(this.scrollPanel);
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            this.Controls.SetChildIndex(this.grd, 0);
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
