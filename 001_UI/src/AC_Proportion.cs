using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Utility;


namespace UI
{
    /// <summary>
    /// 商品库存分布
    /// </summary>
    public class AC_Proportion : BaseForm1
    {
        DevExpress.XtraCharts.ChartControl chartControl1;
        DevExpress.XtraEditors.XtraScrollableControl scrollPanel;
        DevExpress.XtraCharts.Series series;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AC_Proportion()
        {
            InitializeComponent();

            RegisterEvent();
        }

        /// <summary>
        /// 品牌、名称（为空不过滤）和一个饼图系列
        /// </summary>
        private void InitData()
        {
            //输入区
            CreateComboBoxEdit("ProductBrand", "品牌", DBUtility.DataManager.shardedInstance.GetProductBrand());
            CreateComboBoxEdit("ProductName", "名称", DBUtility.DataManager.shardedInstance.GetProductName());
            CreateQueryButtonEdit(scrollPanel, null);

            series = new DevExpress.XtraCharts.Series("库存数量", DevExpress.XtraCharts.ViewType.Pie);
            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            chartControl1.Series.Add(series);
        }

        //下拉列表为已登记的值，也可输入
        private void CreateComboBoxEdit(string field, string caption, DataTable dt)
        {
            ComboBoxEdit edit = EditorCreateHelper.CreateComboBoxEdit(field, caption, GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false);
            edit.Properties.TextEditStyle = TextEditStyles.Standard;
            foreach (DataRow dr in dt.Rows) edit.Properties.Items.Add(string.Concat(dr[field.ToUpper()]));
        }

        protected override void GetData()
        {
            this.dtMaster = DBUtility.DataManager.shardedInstance.GetProportion(
                string.Concat(this.baseEditDictionary["ProductBrand".ToUpper()].EditValue),
                string.Concat(this.baseEditDictionary["ProductName".ToUpper()].EditValue));
        }

        protected override void BindData()
        {
            series.DataSource = dtMaster;
            series.ArgumentDataMember = "PRODUCT";
            series.ValueDataMembersSerializable = "QUANTITY";
            chartControl1.Animate();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(this.btnRefresh, this.btnClose);
                InitData();
            };
            this.Shown += (sender, e) => this.Action_Refresh();
        }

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

        private void InitializeComponent()
        {
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // chartControl1
            // 
            this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl1.Legend.Name = "Default Legend";
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.Size = new System.Drawing.Size(984, 609);
            this.chartControl1.TabIndex = 4;
            chartTitle1.Font = new System.Drawing.Font("微软雅黑", 12F);
            chartTitle1.Text = "商品库存分布(库存数量)";
            this.chartControl1.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(984, 30);
            this.scrollPanel.TabIndex = 104;
            // 
            // AC_Proportion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.chartControl1);
            this.Controls.Add(this.scrollPanel);
            this.Name = "AC_Proportion";
            this.Text = "商品库存分布";
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            this.Controls.SetChildIndex(this.chartControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
