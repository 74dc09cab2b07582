/*
 * Shows sales in a pivot grid with periods down the side, sellers across the top and quantity,
 * sales amount and profit as data, for a date range picked at the bottom of the form.
 * formartLength chooses the granularity: 10 for days, 7 for months and 4 for years. It drives the
 * date caption, the editor format, how GetData widens the range and the export file name. The Load
 * handler builds the editors and pivot fields, the Shown handler runs Action_Refresh, and the open
 * button passes the loaded dtMaster to AC_SellGraph to be drawn as a line chart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Transactions;
using System.Windows.Forms;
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
    /// 销售报表
    /// </summary>
    public class AC_SellReprot : BaseForm1
    {
        DevExpress.XtraEditors.XtraScrollableControl scrollPanel;
        DevExpress.XtraPivotGrid.PivotGridControl grd;
        /// <summary>
        /// Subclasses set this in their constructors, and it is read only from the Load handler
        /// onward. Its values equal the lengths of the matching format strings, e.g. yyyy-MM has 7
        /// characters.
        /// </summary>
        public int formartLength=10;
        private string dateCaption;
        private string formatString;
        private string excelFileName;
        private string chartName;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AC_SellReprot()
        {
            InitializeComponent();

            RegisterEvent();
        }

        private void InitData()
        {
            // Any value other than 10, 7 or 4 leaves dateCaption and formatString null.
            if (formartLength==10)
            {
                dateCaption="日期";
                formatString="yyyy-MM-dd";
            }
            else if (formartLength==7)
            {
                dateCaption="月份";
                formatString = "yyyy-MM";
            }
            else if (formartLength==4)
            {
                dateCaption="年份";
                formatString = "yyyy";
            }
            // Both editors start at the system date supplied by SystemDataManager.
            DateTime now = DBUtility.SystemDataManager.sharedInstance.GetSystemDateTime();
            //输入区
            DateEdit dtStart = EditorCreateHelper.CreateDateEdit("StartDate", dateCaption, GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false,formatString);
            dtStart.EditValue = now;
            DateEdit dtEnd = EditorCreateHelper.CreateDateEdit("EndDate", "——", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false,formatString);
            dtEnd.EditValue = now;
            CreateQueryButtonEdit(scrollPanel, null);

            //报表列设置
            GridColumnHelper.CreatePivotGridField(grd,DevExpress.XtraPivotGrid.PivotArea.RowArea,"FILLTIME",dateCaption,80,false);
            GridColumnHelper.CreatePivotGridField(grd, DevExpress.XtraPivotGrid.PivotArea.ColumnArea, "FILLER", "营业员", 80, false);
            GridColumnHelper.CreatePivotGridField(grd, DevExpress.XtraPivotGrid.PivotArea.DataArea, "QUANTITY", "销售数量", 80, false, DevExpress.Data.UnboundColumnType.Decimal);
            GridColumnHelper.CreatePivotGridField(grd, DevExpress.XtraPivotGrid.PivotArea.DataArea, "SELLS", "销售额(元)", 80, false, DevExpress.Data.UnboundColumnType.Decimal);
            GridColumnHelper.CreatePivotGridField(grd, DevExpress.XtraPivotGrid.PivotArea.DataArea, "PROFIT", "利润(元)", 80, false, DevExpress.Data.UnboundColumnType.Decimal);

        }

        protected override void GetData()
        {
            // Appending an empty string turns a null EditValue into an empty string, so the later
            // checks treat a cleared editor as no bound.
            string startDate = this.baseEditDictionary["StartDate".ToUpper()].EditValue + "";
            string endDate = this.baseEditDictionary["EndDate".ToUpper()].EditValue + "";
            // Months widen the range to whole months: start moves to the first day of its month
            // and end to the last day of its month. Years are widened the same way, and daily
            // reports pass the editor values unchanged.
            if (formartLength==7)
            {
                if (!string.IsNullOrEmpty(startDate))
                    startDate = DBUtility.CalculateHelper.FirstDayOfMonth(Convert.ToDateTime(startDate)) + "";
                if (!string.IsNullOrEmpty(endDate))
                    endDate = DBUtility.CalculateHelper.LastDayOfMonth(Convert.ToDateTime(endDate)) + "";
            }
            else if (formartLength == 4)
            {
                if (!string.IsNullOrEmpty(startDate))
                    startDate = DBUtility.CalculateHelper.FirstDayOfYear(Convert.ToDateTime(startDate)) + "";
                if (!string.IsNullOrEmpty(endDate))
                    endDate = DBUtility.CalculateHelper.LastDayOfYear(Convert.ToDateTime(endDate)) + "";
            }
            // formartLength is passed along with the range; the result replaces dtMaster, which
            // BindData, Action_Open and the graph form then use.
            this.dtMaster=DBUtility.DataManager.sharedInstance.GetSellReport(startDate, endDate, formartLength);

            //导出excel文件名称
            excelFileName = "销售";
            // The name takes the form 销售 + report kind + (start至end), with each date shortened to
            // the report's granularity. An empty side stays blank, and the bracket is dropped only
            // when both dates are empty; month and year names use the widened dates, which stay in
            // the picked month or year.
            if (formartLength==10)
            {
                excelFileName += "日报表";
                if (!string.IsNullOrEmpty(startDate) || !string.IsNullOrEmpty(endDate))
                {
                    excelFileName +=string.Format("({0}至{1})",string.IsNullOrEmpty(startDate)?"":Convert.ToDateTime(startDate).ToString("yy-MM-dd"), string.IsNullOrEmpty(endDate) ? "" : Convert.ToDateTime(endDate).ToString("yy-MM-dd"));
                }
            }
            else if (formartLength==7)
            {
                excelFileName += "月报表";
                if (!string.IsNullOrEmpty(startDate) || !string.IsNullOrEmpty(endDate))
                {
                    excelFileName += string.Format("({0}至{1})", string.IsNullOrEmpty(startDate) ? "" : Convert.ToDateTime(startDate).ToString("yy-MM"), string.IsNullOrEmpty(endDate) ? "" : Convert.ToDateTime(endDate).ToString("yy-MM"));
                }
            }
            else if (formartLength==4)
            {
                excelFileName += "年报表";
                if (!string.IsNullOrEmpty(startDate) || !string.IsNullOrEmpty(endDate))
                {
                    excelFileName += string.Format("({0}至{1})", string.IsNullOrEmpty(startDate) ? "" : Convert.ToDateTime(startDate).ToString("yy"), string.IsNullOrEmpty(endDate) ? "" : Convert.ToDateTime(endDate).ToString("yy"));
                }
            }

        }

        protected override void BindData()
        {
            this.grd.DataSource = dtMaster;
        }

        /// <summary>
        /// The graph form starts fully transparent and shows itself after its own setup. It
        /// receives the same dtMaster reference and is disposed as soon as the modal dialog closes.
        /// </summary>
        protected override void Action_Open()
        {
            AC_SellGraph frm = new AC_SellGraph();
            frm.Opacity = 0;
            frm.dtMaster = dtMaster;
            frm.ShowDialog();
            frm.Dispose();
        }

        protected override void Action_Export()
        {
           
            // Uses the file name built by the most recent GetData.
            ExcelExportHelper.ExportToExcel(grd,excelFileName, true);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            this.Load += (sender, e) =>
            {
                InitBarButtonItem(this.btnOpen, this.btnExport, this.btnRefresh,this.btnClose);
                // The open button is relabelled as the line chart button and given a line icon.
                SetBarButtonItem(this.btnOpen, "折线图", Resources.Action_Line);
                InitData();
            };
            // Refresh runs in Shown, after InitData in Load has created the date editors that
            // GetData reads.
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            this.grd = new DevExpress.XtraPivotGrid.PivotGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
            this.SuspendLayout();
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollPanel.Location = new System.Drawing.Point(0, 609);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(984, 30);
            this.scrollPanel.TabIndex = 103;
            // 
            // grd
            // 
            this.grd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd.Location = new System.Drawing.Point(0, 0);
            this.grd.Name = "grd";
            this.grd.Size = new System.Drawing.Size(984, 609);
            this.grd.TabIndex = 104;
            // 
            // AC_SellReprot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.grd);
            this.Controls.Add(this.scrollPanel);
            this.Name = "AC_SellReprot";
            this.Text = "";
            this.Controls.SetChildIndex(this.scrollPanel, 0);
            this.Controls.SetChildIndex(this.grd, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
