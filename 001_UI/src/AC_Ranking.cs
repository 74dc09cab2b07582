using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Utility;


namespace UI
{
    /// <summary>
    /// 商品畅销排行
    /// </summary>
    public class AC_Ranking : BaseForm1
    {
        DevExpress.XtraCharts.ChartControl chartControl1;
        DevExpress.XtraEditors.XtraScrollableControl scrollPanel;
        DevExpress.XtraCharts.Series series;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AC_Ranking()
        {
            InitializeComponent();

            RegisterEvent();
        }

        /// <summary>
        /// 日期范围（默认本月1日至今天）和一个柱状图系列
        /// </summary>
        private void InitData()
        {
            DateTime now = DBUtility.SystemDataManager.shardedInstance.GetSystemDateTime();
            //输入区
            DateEdit dtStart = EditorCreateHelper.CreateDateEdit("StartDate", "日期", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false);
            dtStart.EditValue = DBUtility.CalculateHelper.FirstDayOfMonth(now);
            DateEdit dtEnd = EditorCreateHelper.CreateDateEdit("EndDate", "——", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false);
            dtEnd.EditValue = now;
            CreateQueryButtonEdit(scrollPanel, null);

            series = new DevExpress.XtraCharts.Series("销售数量", DevExpress.XtraCharts.ViewType.Bar);
            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
            chartControl1.Series.Add(series);
        }

        /// <summary>
        /// 按销售数量从多到少
        /// </summary>
        protected override void GetData()
        {
            string startDate = this.baseEditDictionary["StartDate".ToUpper()].EditValue + "";
            string endDate = this.baseEditDictionary["EndDate".ToUpper()].EditValue + "";
            this.dtMaster = DBUtility.DataManager.shardedInstance.GetRanking(startDate, endDate);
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
            chartTitle1.Text = "商品畅销排行(销售数量)";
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
            // AC_Ranking
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.chartControl1);
            this.Controls.Add(this.scrollPanel);
            this.Name = "AC_Ranking";
            this.Text = "商品畅销排行";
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
