/*
 * Offers one shared instance that reads the database server's clock and generates sequential codes
 * made of a prefix and a zero-padded number. Every query goes through SqlServerHelper.GetDataTable
 * with no connection name, so it uses SqlServerHelper.defaultConnectionString. GetNewCode reads
 * the highest number stored after the prefix and adds one, and GetNewCodeByDateTime builds its
 * prefix from a date.
 */
using System;
using System.Data;
using System.Data.Common;
using DBUtility;

namespace DBUtility
{
    /// <summary>
    /// 系统操作相关辅助类
    /// </summary>
    public class SystemDataManager
    {
        //记时锁
        private static object locker = new object();

        //系统实例
        private static SystemDataManager instance;

        /// <summary>
        /// 系统实例
        /// </summary>
        public static SystemDataManager sharedInstance
        {
            get
            {
                // The lock makes the null check and the creation one step, so concurrent first
                // calls still create a single instance.
                lock (locker)
                    if (instance == null)
                        instance = new SystemDataManager();
                return instance;
            }
        }

        #region 取得系统时间
        /// <summary>
        /// 取得数据库系统时间
        /// </summary>
        public DateTime GetSystemDateTime()
        {
            // Returns the server's getdate() value; if no row comes back the local clock is used.
            DataTable dataTable = SqlServerHelper.GetDataTable("select getdate()");
            if (dataTable.Rows.Count > 0)
                return Convert.ToDateTime(dataTable.Rows[0][0]);
            else
                return DateTime.Now;
        }
        #endregion

        #region  获取编号

        //获取字头某字段当前最大编号
        public int GetMaxSn(string matchCode, string tableName, string columnName, int snLength)
        {
            // Reads the snLength characters after the prefix in codes starting with matchCode and
            // takes their maximum, with isnull giving 0 when none match; prefix AB and snLength 4
            // with codes AB0007 and AB0012 give 12.
            string sqlString = string.Format(
            @"select isnull(max(substring({1},len('{3}')+1,{2})),0) 
                 from {0} where substring({1},1,len('{3}'))='{3}'"
            , tableName, columnName, snLength, (matchCode ?? "").Replace("'", "''"));

            DataTable dataTable = SqlServerHelper.GetDataTable(sqlString, tableName);
            int result = 0;
            if (dataTable.Rows.Count > 0)
                result = CalculateHelper.ConvertToInt(dataTable.Rows[0][0]);
            return result;
        }

        //获取字头某字段当前下一个编号
        public string GetNewCode(string matchCode, string tableName, string columnName, int snLength)
        {
            string sqlString = string.Format(
            @"select isnull(max(substring({1},len('{3}')+1,{2})),0) 
                 from {0} where substring({1},1,len('{3}'))='{3}'"
            , tableName, columnName, snLength, (matchCode ?? "").Replace("'", "''"));

            DataTable dataTable = SqlServerHelper.GetDataTable(sqlString, tableName);
            // Starts at 1 so that without a row the first code is numbered 1.
            int result = 1;
            if (dataTable.Rows.Count > 0)
                result = CalculateHelper.ConvertToInt(dataTable.Rows[0][0]) + 1;

            string formatString = "";
            // snLength zeros form the format, so 13 with snLength 4 becomes 0013 and the code
            // AB0013; a longer number is written in full.
            for (int i = 0; i < snLength; i++)
                formatString += "0";

            return matchCode + result.ToString(formatString);
        }

        //获取根据时间生成的前缀当前下一个编号
        public string GetNewCodeByDateTime(DateTime dateTime, string tableName, string columnName, int snLength, string prefix=null)
        {
            // The date is written as yyMMdd after the prefix, so each day's codes have their own
            // prefix and their own numbering.
            return GetNewCode(prefix + dateTime.ToString("yyMMdd"), tableName, columnName, snLength);
        }
        #endregion

    }
}
