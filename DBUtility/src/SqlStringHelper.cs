/*
 * Builds fragments of SQL text that callers append to a query: in-lists over key values, date,
 * number and text comparisons, and subquery or not-in filters. Every non-empty fragment starts
 * with a space and then and or where, so it can be concatenated straight after an existing clause.
 * Values placed inside quotes pass through EscapeValue, which doubles single quotes, while column
 * names, table names and numbers are inserted as given. Empty input becomes a false condition, a
 * true condition or an empty string depending on the method, so the caller gets either a filter
 * that matches nothing or no filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;


namespace DBUtility
{
    //数据库操作SQLString辅助类
    public class SqlStringHelper
    {

        #region 获得从表查询条件
        /// <summary>
        /// Lists every row's master key value so a detail query selects only the details of the
        /// rows shown.
        /// </summary>
        public static string  GetDetailInString(DataTable dataTable, string masterPrimaryKey, string detailForeignKey)
        {
            // With no rows there is no key to match, so the filter is made false and the detail
            // query returns nothing.
            if (dataTable.Rows.Count == 0)
                return " and 1=2";
            string returnString = string.Format(" and {0} in (",detailForeignKey);

            // Each key is read from the column named by the upper-cased masterPrimaryKey, quoted
            // and followed by a comma.
            for (int i = 0; i < dataTable.Rows.Count; i++)
                returnString += string.Format("'{0}',",EscapeValue(dataTable.Rows[i][masterPrimaryKey.ToUpper()]));

            // The trailing comma is cut before the list is closed: keys A1 and B'2 with foreign
            // key MID give and MID in ('A1','B''2').
            return returnString.Substring(0, returnString.Length - 1) + ")";

        }
        /// <summary>
        /// Uses one name for both the master key and the detail foreign key, MASTERID unless
        /// another is given.
        /// </summary>
        public static string GetDetailInString(DataTable dataTable, string primaryKey= "MASTERID")
        {
            return GetDetailInString(dataTable, primaryKey, primaryKey);
        }
        #endregion

        #region 根据查询列表获得从表查询条件
        /// <summary>
        /// Same list as GetDetailInString but opening with where, for a detail query that has no
        /// where clause yet.
        /// </summary>
        public static string GetDetailWhereString(DataTable dataTable,string masterPrimaryKey, string detailForeignKey)
        {
            if (dataTable.Rows.Count == 0)
                return " where 1=2";
            string returnString = string.Format(" where {0} in (",detailForeignKey);

            for (int i = 0; i < dataTable.Rows.Count; i++)
                returnString += string.Format("'{0}',", EscapeValue(dataTable.Rows[i][masterPrimaryKey.ToUpper()]));

            return returnString.Substring(0, returnString.Length - 1) + ")";
        }
        public static string GetDetailWhereString(DataTable dataTable, string primaryKey = "MASTERID")
        {
            return GetDetailWhereString(dataTable, primaryKey, primaryKey);
        }
        /// <summary>
        /// Same where-list built from a chosen subset of rows, such as selected grid rows.
        /// </summary>
        public static string GetDetailWhereString(List<DataRow> rows, string masterPrimaryKey, string detailForeignKey)
        {
            if (rows.Count == 0)
                return " where 1=2";
            string returnString = string.Format(" where {0} in (", detailForeignKey);

            for (int i = 0; i < rows.Count; i++)
                returnString += string.Format("'{0}',", EscapeValue(rows[i][masterPrimaryKey.ToUpper()]));

            return returnString.Substring(0, returnString.Length - 1) + ")";
        }
        public static string GetDetailWhereString(List<DataRow> rows, string primaryKey = "MASTERID")
        {
            return GetDetailWhereString(rows, primaryKey, primaryKey);
        }
        /// <summary>
        /// Array form of the row-list overload, for example for the result of DataTable.Select.
        /// </summary>
        public static string GetDetailWhereString(DataRow[] rows, string masterPrimaryKey, string detailForeignKey)
        {
            if (rows.Length == 0)
                return " where 1=2";
            string returnString = string.Format(" where {0} in (", detailForeignKey);

            for (int i = 0; i < rows.Length; i++)
                returnString += string.Format("'{0}',", EscapeValue(rows[i][masterPrimaryKey.ToUpper()]));

            return returnString.Substring(0, returnString.Length - 1) + ")";
        }
        public static string GetDetailWhereString(DataRow[] rows, string primaryKey = "MASTERID")
        {
            return GetDetailWhereString(rows, primaryKey, primaryKey);
        }
        /// <summary>
        /// Quotes each given string directly instead of reading it from a row; an empty list gives
        /// where 1=2.
        /// </summary>
        public static string GetDetailWhereString(List<string> values, string detailForeignKey = "MASTERID")
        {
            if (values.Count == 0)
                return " where 1=2";
            string returnString = string.Format(" where {0} in (", detailForeignKey);

            for (int i = 0; i < values.Count; i++)
                returnString += string.Format("'{0}',",EscapeValue(values[i]));

            return returnString.Substring(0, returnString.Length - 1) + ")";
        }
        #endregion

        #region 获得开始时间查询字符串
        /// <summary>
        /// Convert.ToDateTime parses startTime, so an unparsable string throws FormatException.
        /// Both sides are cut to the first formatLength characters of style-120 text, so the
        /// default 10 compares only yyyy-MM-dd and any time on the start day passes, while 19
        /// compares down to seconds.
        /// </summary>
        public static string GetStartTimeString(string timeColumn, string startTime, int formatLength = 10)
        {
            if (!string.IsNullOrEmpty(startTime))
            {
                return string.Format(" and convert(varchar({0}),{1},120) >= convert(varchar({0}),'{2}',120)",
                    formatLength, timeColumn, Convert.ToDateTime(startTime).ToString("yyyy-MM-dd HH:mm:ss")
                 );
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Upper bound with the same rules as GetStartTimeString; with the default 10 the whole end
        /// day is included.
        /// </summary>
        public static string GetEndTimeString(string timeColumn, string endTime, int formatLength = 10)
        {

            if (!string.IsNullOrEmpty(endTime))
            {
                return string.Format(" and convert(varchar({0}),{1},120) <= convert(varchar({0}),'{2}',120)",
                    formatLength, timeColumn, Convert.ToDateTime(endTime).ToString("yyyy-MM-dd HH:mm:ss")
                 );
            }
            else
            {
                return "";
            }

        }
        /// <summary>
        /// Equality on the first formatLength characters, so with 10 it matches any time on the
        /// given day.
        /// </summary>
        public static string GetEqualTimeString(string timeColumn, string time, int formatLength = 10)
        {

            if (!string.IsNullOrEmpty(time))
            {
                return string.Format(" and convert(varchar({0}),{1},120) = convert(varchar({0}),'{2}',120)",
                    formatLength, timeColumn, Convert.ToDateTime(time).ToString("yyyy-MM-dd HH:mm:ss")
                 );
            }
            else
            {
                return "";
            }

        }


        /// <summary>
        /// Zero and negative values count as not given and add no filter, so only positive values
        /// are compared.
        /// </summary>
        public static string GetEqualString( string column, decimal value)
        {
            if (value > 0)
            {
                return string.Format(" and {0}={1}",column,value);
            }
            else
                return "";
        }
        public static string GetBigerEqualString(string column, decimal value)
        {
            if (value > 0)
            {
                return string.Format(" and {0}>={1}", column, value);
            }
            else
                return "";
        }
        public static string GetSmallerEqualString( string column, decimal value)
        {
            if (value > 0)
            {
                return string.Format(" and {0}<={1}", column, value);
            }
            else
                return "";
        }
        /// <summary>
        /// The int overloads follow the same rule: a value must be above 0 to produce a filter.
        /// </summary>
        public static string GetEqualString(string column, int value)
        {
            if (value > 0)
            {
                return string.Format(" and {0}={1}", column, value);
            }
            else
                return "";
        }
        public static string GetBigerEqualString(string column, int value)
        {
            if (value > 0)
            {
                return string.Format(" and {0}>={1}", column, value);
            }
            else
                return "";
        }
        public static string GetSmallerEqualString(string column, int value)
        {
            if (value > 0)
            {
                return string.Format(" and {0}<={1}", column, value);
            }
            else
                return "";
        }
        /// <summary>
        /// Null or empty values add no filter; otherwise the value is compared as a quoted, escaped
        /// string.
        /// </summary>
        public static string GetEqualString(string column, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return string.Format(" and {0}='{1}'", column, EscapeValue(value));
            }
            else
                return "";
        }

        /// <summary>
        /// The value is wrapped in % on both sides, so it matches anywhere in the column; only
        /// single quotes are changed, so % and _ in the value also act as wildcards.
        /// </summary>
        public static string GetLikeString(string column, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return string.Format(" and {0} like '%{1}%'", column, EscapeValue(value));
            }
            else
                return "";
        }
        #endregion

        #region 获得列查询字符串

        /// <summary>
        /// A null or empty list gives and 1=2, so the query then matches nothing.
        /// </summary>
        public static string GetInString(string column, List<string> values = null)
        {
            if (values == null || values.Count == 0)
                return " and 1=2";
            string returnString = string.Format(" and {0} in (",column);

            for (int i = 0; i < values.Count; i++)
                returnString += string.Format("'{0}',", EscapeValue(values[i]));

            return returnString.Substring(0, returnString.Length - 1) + ")";
        }
        /// <summary>
        /// Unlike GetInString, no values gives and 1=1, so nothing is excluded.
        /// </summary>
        public static string GetNotInString(string column, List<string> values = null)
        {
            if (values == null || values.Count == 0)
                return " and 1=1";
            string returnString = string.Format(" and {0} not in (", column);

            for (int i = 0; i < values.Count; i++)
                returnString += string.Format("'{0}',", EscapeValue(values[i]));

            return returnString.Substring(0, returnString.Length - 1) + ")";
        }
        #endregion

        #region 获得从表的列查询字符串
        /// <summary>
        /// Keeps master rows that have a detail row whose column equals value; column SKU, value X
        /// and detail table D give and MASTERID in (select MASTERID from D where SKU='X').
        /// </summary>
        public static string GetDetailEqualString(string column, string value, string detailTableName, string foreignKey="MASTERID")
        {
            if (!string.IsNullOrEmpty(value))
            {
                return string.Format(" and {0} in (select {0} from {1} where {2}='{3}')",
                    foreignKey, detailTableName, column, EscapeValue(value));
            }
            else
                return "";
        }

        /// <summary>
        /// Same subquery as GetDetailEqualString but with a contains match on the detail column.
        /// </summary>
        public static string GetDetailLikeString(string column, string value, string detailTableName, string foreignKey = "MASTERID")
        {
            if (!string.IsNullOrEmpty(value))
            {
                return string.Format(" and {0} in (select {0} from {1} where {2} like '%{3}%')",
                    foreignKey, detailTableName, column, EscapeValue(value));
            }
            else
                return "";
        }
        #endregion

        #region 获取except查询

        /// <summary>
        /// The not-in column is the upper-cased masterPrimaryKey, while the values come from each
        /// except row's detailForeignKey column, which defaults to masterPrimaryKey; null or no
        /// rows give an empty string, so nothing is excluded.
        /// </summary>
        public static string GetExceptString(DataRow[] exceptRows, string masterPrimaryKey, string detailForeignKey=null)
        {
            if (string.IsNullOrEmpty(detailForeignKey))
                detailForeignKey = masterPrimaryKey;
            string returnString = "";
            if (exceptRows != null && exceptRows.Length != 0)
            {
                returnString += string.Format(" and {0} not in (", masterPrimaryKey.ToUpper());

            
                for (int i = 0; i < exceptRows.Length; i++)
                    returnString += string.Format("'{0}',",EscapeValue(exceptRows[i][detailForeignKey.ToUpper()]));

                returnString = returnString.Substring(0, returnString.Length - 1) + ")";
            }
      
            return returnString;
          
        }

        /// <summary>
        /// Null or empty lists give an empty string; otherwise the column name is upper-cased and
        /// every value is quoted.
        /// </summary>
        public static string GetExceptString(List<string> exceptValues, string column)
        {
            string returnString = "";
            if (exceptValues != null&&exceptValues.Count>0)
            {
                returnString += string.Format(" and {0} not in (", column.ToUpper());

            
                for (int i = 0; i < exceptValues.Count; i++)
                    returnString += string.Format("'{0}',",EscapeValue(exceptValues[i]));

                returnString = returnString.Substring(0, returnString.Length - 1) + ")";
            }
      
            return returnString;
          
        }
        #endregion

        #region 内部方法

        //转义SQL字符串中的单引号
        private static string EscapeValue(object value)
        {
            // Convert.ToString turns null and DBNull into an empty string, so a missing key
            // becomes ''; each ' is doubled, so O'Neil is written as 'O''Neil'.
            return Convert.ToString(value).Replace("'", "''");
        }
        #endregion

    }
}
