/*
 * Converts loosely typed cell values to numbers, sums and joins DataRow columns, and works out
 * calendar boundaries. The conversion helpers turn every conversion failure into zero. The row
 * aggregators build on them, so a missing or malformed cell counts as 0 instead of throwing. Every
 * aggregator skips rows whose RowState is Deleted and reads each column by the upper-case form of
 * the given name. The date helpers depend only on their argument. GetDaysOfWeeks computes a
 * Monday-to-Sunday week range under a CalendarWeekRule and reports out-of-range input through its
 * return value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Data;

namespace DBUtility
{
    /// <summary>
    /// 运算辅助类
    /// </summary>
    public class CalculateHelper
    {
        /// <summary>
        /// 转为decimal类型
        /// </summary>
        public static decimal ConventToDecimal(object o)
        {
            // Any exception is caught and turned into 0, for example DBNull.Value
            // (InvalidCastException) or "abc" (FormatException), so callers cannot tell a failed
            // conversion from a real zero.
            try
            {
                return Convert.ToDecimal(o);
            }
            catch
            {
                return decimal.Zero;
            }
        }

        /// <summary>
        /// 转为double类型
        /// </summary>
        public static double ConventToDouble(object o)
        {
            // Same rule as ConventToDecimal: any conversion failure yields 0.0.
            try
            {
                return Convert.ToDouble(o);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 转为int类型
        /// </summary>
        public static int ConvertToInt(object o)
        {
            // Convert.ToInt32 rounds a fractional number to the nearest even integer (2.5 gives 2)
            // but throws on the text "2.5", which lands here and yields 0.
            try
            {
                return Convert.ToInt32(o);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 将List<DataRow>转为DataRow[]
        /// </summary>
        public static DataRow[] ConvertToDataRows(List<DataRow> rowList)
        {
            // rowList must not be null; the array is sized up front and filled in list order.
            DataRow[] dataRows = new DataRow[rowList.Count];
            int i = 0;
            foreach (DataRow row in rowList)
            {
                dataRows[i] = row;
                i++;
            }

            return dataRows;
        }

        /// <summary>
        /// 计算销售额
        /// </summary>
        public static decimal CalSellSumMoney(DataRow[] dataRows)
        {
            decimal result = 0;
            foreach (DataRow row in dataRows)
            {
                // Deleted rows are skipped because reading a field of a deleted row throws
                // DeletedRowInaccessibleException.
                if (row.RowState != DataRowState.Deleted)
                {
                    // Each row is rounded to two places before it is added, using Math.Round's
                    // default banker's rounding: price 19.99, discount 0.85 and quantity 3 give
                    // 50.9745, added as 50.97.
                    result += Math.Round(CalculateHelper.ConventToDecimal(row["SellPrice".ToUpper()]) * CalculateHelper.ConventToDecimal(row["Discount".ToUpper()]) * CalculateHelper.ConvertToInt(row["Quantity".ToUpper()]), 2);
                }
            }

            return result;
        }

        /// <summary>
        /// 求和指定字段
        /// </summary>
        public static decimal CalSum(DataRow[] dataRows, string filedName)
        {
            decimal result = 0;
            foreach (DataRow row in dataRows)
            {
                // A DBNull or non-numeric cell adds 0 through ConventToDecimal.
                if (row.RowState != DataRowState.Deleted)
                {
                    result += CalculateHelper.ConventToDecimal(row[filedName.ToUpper()]);
                }
            }

            return result;
        }

        /// <summary>
        /// 求和指定字段
        /// </summary>
        public static decimal CalSum(DataTable dataTable, string filedName)
        {
            decimal result = 0;
            // Walks the table's Rows directly, so callers need no ConvertToDataRows step; the
            // result matches the array overload.
            foreach (DataRow row in dataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    result += CalculateHelper.ConventToDecimal(row[filedName.ToUpper()]);
                }
            }

            return result;
        }

        /// <summary>
        /// 拼接指定字段
        /// </summary>
        public static string CalSumString(DataRow[] dataRows, string filedName,string prefix = null)
        {
            List<string> list = new List<string>();
            foreach (DataRow row in dataRows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                string value = Convert.ToString(row[filedName.ToUpper()]);
                // Empty and repeated values are dropped and first-seen order is kept: A, B, A, ""
                // becomes the list A, B.
                if (!string.IsNullOrEmpty(value) && !list.Contains(value))
                    list.Add(value);
            }

            string result = "";
            foreach (string value in list)
                result += string.Format("{0}/", value);
            // Strips the trailing slash, so the result is A/B. With prefix P it becomes P/A/B, and
            // with no values and prefix P it is P/.
            if (result.Length > 0)
                result = result.Substring(0, result.Length - 1);
            if (!string.IsNullOrEmpty(prefix))
                result = prefix + "/" + result;
            return result;
        }

        /// <summary>
        /// 获取年初
        /// </summary>
        public static DateTime FirstDayOfYear(DateTime datetime)
        {
            // Both year helpers return midnight, so LastDayOfYear gives the start of 31 December,
            // not its end.
            return new DateTime(datetime.Year, 1, 1);
        }

        /// <summary>
        /// 获取年尾
        /// </summary>
        public static DateTime LastDayOfYear(DateTime datetime)
        {
            return new DateTime(datetime.Year, 12, 31);
        }

        /// <summary>
        /// 获取月初
        /// </summary>
        public static DateTime FirstDayOfMonth(DateTime datetime)
        {
            // Subtracts Day−1 days and keeps the time of day: the 15th at 14:30 becomes the 1st at
            // 14:30.
            return datetime.AddDays(1 - datetime.Day);
        }

        /// <summary>
        /// 获取月末
        /// </summary>
        public static DateTime LastDayOfMonth(DateTime datetime)
        {
            // Goes to the 1st, forward one month, then back one day, so month length and leap
            // years come from AddMonths; mid-February of a leap year yields the 29th.
            DateTime firstDayOfMonth = datetime.AddDays(1 - datetime.Day);
            firstDayOfMonth = firstDayOfMonth.AddMonths(1);
            return firstDayOfMonth.AddDays(-1);
        }

        /// <summary>
        /// 获取上月初
        /// </summary>
        public static DateTime FirstDayOfPreviousMonth(DateTime datetime)
        {
            // Moves to day 1 before AddMonths(-1), so the result is day 1 however long the
            // previous month is.
            return datetime.AddDays(1 - datetime.Day).AddMonths(-1);
        }

        /// <summary>
        /// 获取上月末
        /// </summary>
        public static DateTime LastDayOfPrdviousMonth(DateTime datetime)
        {
            // The day before the 1st of this month, with the time of day kept.
            return datetime.AddDays(1 - datetime.Day).AddDays(-1);
        }

        /// <summary>
        ///  根据年，周,周起始规则获取周起始日期和结束日期
        /// </summary>
        public static bool GetDaysOfWeeks(int year, int week, CalendarWeekRule weekrule, out DateTime firstDay, out DateTime lastDay)
        {
            // Both outputs stay MinValue whenever false is returned.
            firstDay = DateTime.MinValue;
            lastDay = DateTime.MinValue;

            if (year < 1 | year > 9999)
                return false;
            if (week < 1 | week > 53)
                return false;

            DateTime baseDay = new DateTime(year, 1, 1);
            DateTime nextYearFirstDay = new DateTime(year + 1, 1, 1);

            // Maps DayOfWeek to Monday=1 … Sunday=7, so the arithmetic below treats Monday as the
            // first day of a week.
            int firstDayOfWeek = (int)baseDay.DayOfWeek;
            if (firstDayOfWeek == 0)
            { firstDayOfWeek = 7; }

            // Takes the Monday on or before 1 January and adds week−1 weeks. If 1 January is a
            // Wednesday (3), the offset for week 1 is 0−3+1 = −2, so week 1 starts two days
            // earlier, in the previous year.
            firstDay = baseDay.AddDays((week - 1) * 7 - firstDayOfWeek + 1);

            // When 1 January is a Monday, every rule gives the same weeks, so no adjustment is
            // made.
            if (firstDayOfWeek != 1)
            {
                switch (weekrule)
                {
                    case CalendarWeekRule.FirstDay:
                        // FirstDay: week 1 is clipped to start on 1 January itself; later weeks
                        // keep their Monday start.
                        if (week == 1) firstDay = baseDay; break;
                    case CalendarWeekRule.FirstFullWeek:
                        // FirstFullWeek: every week moves one week later, so week 1 is the first
                        // Monday-start week lying wholly in the year.
                        firstDay = firstDay.AddDays(7); break;
                    case CalendarWeekRule.FirstFourDayWeek:
                        // FirstFourDayWeek: if 1 January is a Friday, Saturday or Sunday, the year
                        // holds at most three days of that Monday week, so week 1 moves to the
                        // next Monday. From Tuesday to Thursday it holds four or more days and
                        // stays.
                        if (firstDayOfWeek > 4)
                        {
                            firstDay = firstDay.AddDays(7);
                        }
                        break;
                    default: break;
                }
            }

            // (DayOfWeek+6)%7 counts days since Monday (Monday 0, Sunday 6). Adding 7 minus that
            // reaches the next Monday, and one second less gives Sunday 23:59:59. A FirstDay week
            // 1 starting on a Wednesday adds 7−2 = 5 days.
            lastDay = firstDay.AddDays(7 - ((int)firstDay.DayOfWeek + 6) % 7).AddSeconds(-1);

            // Only the year's closing weeks can end in the next year.
            if (lastDay.Year > year)
            {
                switch (weekrule)
                {
                    case CalendarWeekRule.FirstDay:
                        // FirstDay clips the last week so it ends at 31 December 23:59:59.
                        lastDay = nextYearFirstDay.AddSeconds(-1); break;
                    case CalendarWeekRule.FirstFullWeek:
                        break;
                    case CalendarWeekRule.FirstFourDayWeek:
                        // If fewer than four days of the week fall in this year, both ends move
                        // back one week. A week starting Monday the 29th of December leaves 3
                        // days.
                        if (nextYearFirstDay.Subtract(firstDay).Days < 4)
                        {
                            firstDay = firstDay.AddDays(-7);
                            lastDay = lastDay.AddDays(-7);
                        }
                        break;
                    default: break;
                }
            }
            return true;
        }
    }
}
