using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Utility;
using UI.Properties;
using DBUtility;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using System.Resources;
using DevExpress.XtraGrid;

namespace UI
{
    /// <summary>
    /// 查询界面常用的部分按钮
    /// </summary>
    public class UC_QueryButton : UserControl
    {
        public EditorActionDelegate queryDelegate;
        public EditorActionDelegate clearDelegate;
        #region 构造
        public UC_QueryButton()
        {
            InitializeComponent();
            buttonQuery.Click += (sender, e) => queryDelegate();//查询
            buttonClear.Click += (sender, e) => clearDelegate();//清空
        }
        #endregion

        #region 控件
        private DevExpress.XtraEditors.SimpleButton buttonQuery;
        private DevExpress.XtraEditors.SimpleButton buttonClear;
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonQuery = new DevExpress.XtraEditors.SimpleButton();
            this.buttonClear = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // buttonQuery
            // 
            this.buttonQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonQuery.Image = global::UI.Properties.Resources.Action_Query;
            this.buttonQuery.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.buttonQuery.Location = new System.Drawing.Point(0, 0);
            this.buttonQuery.Name = "buttonQuery";
            this.buttonQuery.Size = new System.Drawing.Size(60, 23);
            this.buttonQuery.TabIndex = 0;
            // 
            // buttonClear
            // 
            this.buttonClear.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonClear.Image = global::UI.Properties.Resources.Action_Clear;
            this.buttonClear.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.buttonClear.Location = new System.Drawing.Point(60, 0);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(40, 23);
            this.buttonClear.TabIndex = 1;
            // 
            // UC_QueryButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.buttonQuery);
            this.Controls.Add(this.buttonClear);
            this.Name = "UC_QueryButton";
            this.Size = new System.Drawing.Size(100, 23);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
