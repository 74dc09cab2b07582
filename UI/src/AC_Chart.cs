/*
 * Base for chart forms that show one series, with the chart filling the form and a query strip
 * docked along the bottom. On Load it adds the refresh and close buttons, lets the subclass create
 * its query editors, adds the query button and then creates the series. On Shown it refreshes.
 * BindData points the series at dtMaster, with PRODUCT as the argument and QUANTITY as the value.
 */
namespace UI
{
    /// <summary>
    /// 一个系列的统计图：查询区在下，dtMaster的PRODUCT为参数、QUANTITY为值
    /// </summary>
    public class AC_Chart : BaseForm1
    {
        protected DevExpress.XtraCharts.ChartControl chartControl1;
        protected DevExpress.XtraEditors.XtraScrollableControl scrollPanel;
        private DevExpress.XtraCharts.Series series;

        /// <summary>
        /// title为窗体标题，图标题另注seriesName
        /// </summary>
        protected AC_Chart(string title, string seriesName, DevExpress.XtraCharts.ViewType viewType)
        {
            InitializeComponent();
            this.Text = title;
            this.chartControl1.Titles[0].Text = string.Format("{0}({1})", title, seriesName);

            this.Load += (sender, e) =>
            {
                InitBarButtonItem(this.btnRefresh, this.btnClose);
                InitData();
                // Runs after InitData, so the query button takes the next cell after the
                // subclass's editors.
                CreateQueryButtonEdit(scrollPanel, null);

                // The series exists only after Load, so BindData must not run before Load has
                // finished.
                series = new DevExpress.XtraCharts.Series(seriesName, viewType);
                series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                chartControl1.Series.Add(series);
            };
            // Shown always follows Load, so the series is in place before the first refresh binds
            // data to it.
            this.Shown += (sender, e) => this.Action_Refresh();
        }

        /// <summary>
        /// 查询区的编辑控件
        /// </summary>
        protected virtual void InitData()
        {
        }

        protected override void BindData()
        {
            series.DataSource = dtMaster;
            series.ArgumentDataMember = "PRODUCT";
            series.ValueDataMembersSerializable = "QUANTITY";
            // Animate replays the chart animation each time the data is rebound.
            chartControl1.Animate();
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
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
            // AC_Chart
            // 
            this.Controls.Add(this.chartControl1);
            this.Controls.Add(this.scrollPanel);
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            this.Controls.SetChildIndex(this.chartControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
