using System;
using System.Data;
using DBUtility;
using Utility;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace UI
{
    /// <summary>
    /// 商品品牌、名称、颜色、尺码列表的共同基类：一个名称列和序号，进销存的商品编辑框按序号提供这些值
    /// </summary>
    public class BD_Product : BaseForm1
    {
        public GridControl grd;
        public GridView grv;
        private string field, caption;
        private Func<DataTable> getList;

        #region 构造

        private System.ComponentModel.IContainer components = null;

        protected BD_Product(string field, string caption, Func<DataTable> getList)
        {
            InitializeComponent();
            this.field = field;
            this.caption = caption;
            this.getList = getList;
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(new BarButtonItem[] { btnNew, btnDelete, btnSave, btnRefresh, btnClose });
                btnSave.Enabled = false;
                GridColumnHelper.CreateColumn(grv, field, caption, 150, true);
                EditorCreateHelper.CreateRepositoryItemSpinEdit(GridColumnHelper.CreateColumn(grv, "SerialNumber", "序号", 60, true));
                InitGridControl(grd);
            };
            this.Shown += (sender, e) => Action_Refresh();
        }
        #endregion

        #region 重载增存查

        /// <summary>
        /// 新增，序号排在最后
        /// </summary>
        protected override void Action_New()
        {
            DataRow dr = dtMaster.NewRow();
            dr[masterID] = Guid.NewGuid();
            dr["ShopID".ToUpper()] = DataManager.userModel.ShopID;
            dr["SerialNumber".ToUpper()] = CalculateHelper.ConvertToInt(dtMaster.Compute("max(SerialNumber)", "")) + 1;
            dtMaster.Rows.Add(dr);
            btnSave.Enabled = true;
        }

        /// <summary>
        /// 保存：名称必填
        /// </summary>
        protected override bool Action_Save()
        {
            if (!GridHelper.ValidateGridEditor(grid)) return false;
            foreach (DataRow dr in dtMaster.Select())
            {
                if (string.Concat(dr[field]).Trim() == "")
                {
                    ShowMessageAutoHide(caption + "不能为空");
                    return false;
                }
            }
            return base.Action_Save();
        }

        protected override void GetData()
        {
            dtMaster = getList();
        }
        #endregion

        #region 窗体控件

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grd = new DevExpress.XtraGrid.GridControl();
            this.grv = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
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
            // BD_Product
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 535);
            this.Controls.Add(this.grd);
            this.Name = "BD_Product";
            this.Controls.SetChildIndex(this.grd, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
