/*
 * Draws the sales data handed in through dtMaster as a line chart, with one line per distinct
 * FILLER value plus a total line named 合计. A combo box at the bottom chooses whether quantity,
 * sales amount or profit is plotted. The Load handler builds the combo box and the empty series,
 * and then the Shown handler runs Action_Refresh, which fills every series from dtMaster. Only
 * after that first refresh does a change in the combo box redraw the chart. dtMaster must be set
 * before the form loads, because both steps read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Transactions;
using System.Windows.Forms;
using DBUtility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Editors;
using Utility;
using UI.Properties;


namespace UI
{
    /// <summary>
    /// 销售报表图形
    /// </summary>
    public class AC_SellGraph : BaseForm1
    {
        DevExpress.XtraCharts.ChartControl chartControl1;
        DevExpress.XtraEditors.XtraScrollableControl scrollPanel;
        /// <summary>
        /// Stays false until the first Action_Refresh from the Shown handler has finished, so the
        /// combo box's change handler cannot refresh before the series exist and are bound.
        /// </summary>
        private bool loadCompleted = false;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AC_SellGraph()
        {
            InitializeComponent();

            RegisterEvent();
        }

        /// <summary>
        /// Builds the value-type combo box and one empty line series per distinct FILLER value, in
        /// order of first appearance in dtMaster, then appends the total series; Action_Refresh
        /// binds data to the series later.
        /// </summary>
        private void InitData()
        {
          

            //统计类型
            ComboBoxEdit valueType = EditorCreateHelper.CreateComboBoxEdit("ValueType", "统计值", this.GetSizeLocation(1, 1, false), scrollPanel, this.baseEditDictionary, false);
            valueType.Properties.Items.Add("销售数量");
            valueType.Properties.Items.Add("销售额(元)");
            valueType.Properties.Items.Add("利润(元)");
            // Set before the change handler below is attached, so this initial value triggers no
            // refresh.
            valueType.EditValue = "销售数量";
            SetPanelHeight(scrollPanel, 0);
            valueType.EditValueChanged += (sender,e)=>
                {
                    if (loadCompleted) Action_Refresh();
                };

            //输出数据
            List<string> lstWorkers=new List<string>();
            foreach (DataRow row in dtMaster.Rows)
            {
                // string.Format turns a DBNull FILLER into an empty string, so all such rows are
                // gathered under one series with an empty name.
                string worker = string.Format("{0}", row["FILLER"]);
                if (!lstWorkers.Contains(worker))
                    lstWorkers.Add(worker);
            }
            lstWorkers.Add("合计");
            foreach (string name in lstWorkers)
            {
                DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series(name, DevExpress.XtraCharts.ViewType.Line);
                series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                DevExpress.XtraCharts.LineSeriesView view = series.View as DevExpress.XtraCharts.LineSeriesView;
                if (view != null)
                    view.MarkerVisibility = DevExpress.Utils.DefaultBoolean.True;
                chartControl1.Series.Add(series);
            }
        }
        /// <summary>
        /// Column name chosen by the combo box; it is reset on each refresh and used as the value
        /// member of every series.
        /// </summary>
        string valueMember;
        /// <summary>
        /// 刷新数据
        /// </summary>
        protected override void Action_Refresh()
        {
            ShowLoading();
            //统计值
            string valueType = this.baseEditDictionary["ValueType".ToUpper()].Text;
            // Maps the combo text to a dtMaster column; any text other than the first two choices
            // falls through to PROFIT.
            if (valueType == "销售数量")
                valueMember = "QUANTITY";
            else if (valueType == "销售额(元)")
                valueMember = "SELLS";
            else
                valueMember = "PROFIT";
            // Titles[0] is the single title created in InitializeComponent.
            chartControl1.Titles[0].Text=string.Format("销售统计({0})",valueType);

            foreach (DevExpress.XtraCharts.Series series in chartControl1.Series)
            {
                // Clone copies only the schema of dtMaster, so each series gets its own empty
                // table with the same columns to fill.
                DataTable dtChart = this.dtMaster.Clone();
                if (series.Name=="合计")
                {
                    // Groups all rows by FILLTIME and sums the three measures per group, ordered
                    // by FILLTIME as a string; e.g. two rows sharing one FILLTIME with QUANTITY 3
                    // and 4 yield one total row with QUANTITY 7. Field<int> and Field<decimal>
                    // need these columns to hold non-null values of exactly those types.
                    var q = dtMaster.AsEnumerable().GroupBy(t => new { ft = t.Field<string>("FILLTIME") }).OrderBy(g => g.Key.ft).Select(g => new { FILLTIME = g.Key.ft, QUANTITY = g.Sum(n => n.Field<int>("QUANTITY")), SELLS = g.Sum(n => n.Field<decimal>("SELLS")), PROFIT = g.Sum(n => n.Field<decimal>("PROFIT")) });
                    q.ToList().ForEach(n =>
                    {
                        DataRow row = dtChart.NewRow();
                        row["FILLER"] = "合计";
                        row["FILLTIME"] = n.FILLTIME;
                        row["QUANTITY"] = n.QUANTITY;
                        row["SELLS"] = n.SELLS;
                        row["PROFIT"] = n.PROFIT;
                        dtChart.Rows.Add(row);
                       
                    });
                    
                }
                else
                {
                    // Single quotes in the seller name are doubled so the filter expression stays
                    // valid, e.g. a'b becomes FILLER='a''b'.
                    DataRow[] rows = this.dtMaster.Select(string.Format("FILLER='{0}'", series.Name.Replace("'", "''")));
                    foreach (DataRow row in rows)
                    {
                        DataRow newRow = dtChart.NewRow();
                        DataHelper.CopyDataRowValue(newRow, row);
                        dtChart.Rows.Add(newRow);
                    }
                }
                // Each series reads its points from its own table: FILLTIME supplies the argument
                // and the column chosen above supplies the value.
                series.DataSource = dtChart;
                series.ArgumentDataMember = "FILLTIME";
                series.ValueDataMembersSerializable = valueMember.ToUpper();
            }
           

            HideLoading();
            chartControl1.Animate();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            // Builds controls and series while the form is still invisible; Opacity is raised to 1
            // only after setup, which matches the caller opening this form at Opacity 0.
            this.Load += (sender, e) =>
            {
                ShowLoading();
                InitBarButtonItem(this.btnRefresh, this.btnNo);
                InitData();
                this.Opacity = 1;
                HideLoading();
            };
            // Refreshing in Shown rather than Load lets the form appear first; the flag is set
            // afterwards so combo changes trigger a refresh only from then on.
            this.Shown += (sender,e)=>
                {
                    Action_Refresh();
                    loadCompleted=true;
                };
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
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
            this.chartControl1.Location = new System.Drawing.Point(0, 0);
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            this.chartControl1.Size = new System.Drawing.Size(984, 609);
            this.chartControl1.TabIndex = 4;
            chartTitle1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.chartControl1.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Location = new System.Drawing.Point(0, 609);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(984, 30);
            this.scrollPanel.TabIndex = 104;
            // 
            // AC_SellGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.chartControl1);
            this.Controls.Add(this.scrollPanel);
            this.Name = "AC_SellGraph";
            this.Text = "";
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
