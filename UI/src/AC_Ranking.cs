/*
 * Shows a bar chart of the quantity sold per product within a date range. The range starts at the
 * first day of the current month and ends now, taken from the date returned by SystemDataManager
 * and not from the local clock.
 */
using System;
using DevExpress.XtraEditors;
using Utility;

namespace UI
{
    /// <summary>
    /// 商品畅销排行
    /// </summary>
    public class AC_Ranking : AC_Chart
    {
        public AC_Ranking() : base("商品畅销排行", "销售数量", DevExpress.XtraCharts.ViewType.Bar)
        {
        }

        /// <summary>
        /// 日期范围，默认本月1日至今天
        /// </summary>
        protected override void InitData()
        {
            DateTime now = DBUtility.SystemDataManager.sharedInstance.GetSystemDateTime();
            // Start and end pickers each take one cell and are placed left to right in the order
            // they are created.
            DateEdit dtStart = EditorCreateHelper.CreateDateEdit("StartDate", "日期", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false);
            dtStart.EditValue = DBUtility.CalculateHelper.FirstDayOfMonth(now);
            DateEdit dtEnd = EditorCreateHelper.CreateDateEdit("EndDate", "——", GetSizeLocation(1, 1, false), scrollPanel, baseEditDictionary, false);
            dtEnd.EditValue = now;
        }

        /// <summary>
        /// 按销售数量从多到少
        /// </summary>
        protected override void GetData()
        {
            // Appending "" turns a null value into an empty string; otherwise the DateTime is
            // turned into text with its default ToString, which follows the current culture's date
            // format.
            string startDate = this.baseEditDictionary["StartDate".ToUpper()].EditValue + "";
            string endDate = this.baseEditDictionary["EndDate".ToUpper()].EditValue + "";
            this.dtMaster = DBUtility.DataManager.sharedInstance.GetRanking(startDate, endDate);
        }
    }
}
