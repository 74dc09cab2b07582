using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Utility;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace UI
{
    /// <summary>
    /// 会员
    /// </summary>
    public class BD_Member : BaseForm1
    {
        public GridControl grd;
        public GridView grv;
        public XtraScrollableControl scrollPanel;

        #region 构造

        private System.ComponentModel.IContainer components = null;

        public BD_Member()
        {
            InitializeComponent();
            RegisterEvent();
        }
        #endregion

        #region 初始化

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            //查询条件初始化
            EditorCreateHelper.CreateTextEdit("MemberName", "姓名", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            EditorCreateHelper.CreateTextEdit("Tel", "手机", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary);
            CreateQueryButtonEdit(scrollPanel, null);

            //数据列初始化：积分由销售累计，只读
            GridColumnHelper.CreateColumn(grv, "MemberName", "姓名", 100, true);
            GridColumnHelper.CreateColumn(grv, "Tel", "手机", 120, true);
            GridColumnHelper.CreateColumn(grv, "WeChat", "微信", 120, true);
            GridColumnHelper.CreateColumn(grv, "Score", "积分", 80, true);
            EditorCreateHelper.CreateRepositoryItemMemoEdit(GridColumnHelper.CreateColumn(grv, "Remark", "备注", 300, true));
            GridColumnCreateHelper.SetActionColumnAllowEdit(grv, true, new string[] { "MemberName", "Tel", "WeChat", "Remark" });
        }
        #endregion

        #region 重载增存导查发

        /// <summary>
        /// 新增会员，积分为0
        /// </summary>
        protected override void Action_New()
        {
            DataRow dr = dtMaster.NewRow();
            dr[masterID] = Guid.NewGuid();
            dr["ShopID".ToUpper()] = DataManager.userModel.ShopID;
            dr["Score".ToUpper()] = 0;
            dtMaster.Rows.Add(dr);
            btnSave.Enabled = true;
        }

        /// <summary>
        /// 导入Excel，店铺为当前店铺
        /// </summary>
        protected override void Action_Open()
        {
            ImportExcel(new Dictionary<string, object> { { "ShopID", DataManager.userModel.ShopID } });
        }

        /// <summary>
        /// 保存：会员按手机查找和发短信，手机须正确且店内唯一
        /// </summary>
        protected override bool Action_Save()
        {
            if (!GridHelper.ValidateGridEditor(grid)) return false;
            foreach (DataRow dr in dtMaster.Select())
            {
                string tel = string.Concat(dr["Tel".ToUpper()]);
                if (!RegexHelper.IsMobilePhone(tel) || dtMaster.Select(string.Format("Tel='{0}'", tel)).Length > 1)
                {
                    ShowMessageAutoHide(string.Format("{0}：手机不正确或重复", dr["MemberName".ToUpper()]));
                    return false;
                }
            }
            return base.Action_Save();
        }

        /// <summary>
        /// 给选中的会员发送短信
        /// </summary>
        protected override void Action_Submit()
        {
            DataRow[] rows = GetSelectedRows(grv, false);
            if (rows.Length == 0)
            {
                ShowMessageAutoHide("未选中会员");
                return;
            }
            using (BD_SMSDialog form = new BD_SMSDialog())
            {
                form.rows = rows;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        protected override void GetData()
        {
            dtMaster = DataManager.shardedInstance.GetMember(string.Concat(baseEditDictionary["MemberName".ToUpper()].EditValue), string.Concat(baseEditDictionary["Tel".ToUpper()].EditValue));
        }
        #endregion

        #region 事件

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(new BarButtonItem[] { btnNew, btnDelete, btnSave, btnSubmit, btnRefresh, btnOpen, btnExport, btnClose });
                btnSave.Enabled = false;
                SetBarButtonItem(btnSubmit, "发送短信", null);
                InitData();
                InitGridControl(grd);
            };

            this.Shown += (sender, e) => Action_Refresh();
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
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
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
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(776, 30);
            this.scrollPanel.TabIndex = 100;
            // 
            // BD_Member
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 535);
            this.Controls.Add(this.grd);
            this.Controls.Add(this.scrollPanel);
            this.Name = "BD_Member";
            this.Controls.SetChildIndex(this.scrollPanel, 0);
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
