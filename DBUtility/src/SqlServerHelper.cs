/*
 * Runs SQL Server commands and moves DataTable contents to and from the database through
 * System.Data.SqlClient. The overloads without a connection string forward to the string overloads
 * with the static defaultConnectionString. The ExecuteNonQuery and ExecuteReader overloads build
 * their commands through PrepareCommand, which opens the connection when it is closed.
 * UpdateDataTable and UpdateDataSet wrap the three-argument UpdateDataTable in one transaction,
 * committing after all tables are written and rolling back on any exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;


namespace DBUtility
{
    /// <summary>
    /// MSSQLServer数据库访问底层操作辅助类
    /// </summary>
    public abstract class SqlServerHelper
    {
        /// <summary>
        /// Has no initializer, so it is null until some code assigns it; the overloads without a
        /// connection string and GetConnectionString with an empty name all read it.
        /// </summary>
        public static string defaultConnectionString;

        public static readonly string dcs = "9D-A4-C1-30-D1-8E-62-3C-AF-34-02-36-52-A1-EF-D6-6A-F0-3D-07-AD-ED-1F-C7-1B-B0-B6-72-3F-D7-7E-68-F4-21-11-BA-3F-AE-63-F3-4A-F9-DA-6D-9D-87-8D-E5-C1-7B-57-84-5F-89-A8-82-80-A8-4C-55-6E-0F-16-03-AD-F5-39-0F-CA-CA-56-19-62-76-46-4E-8D-83-24-5C-3F-73-9C-41-F4-C8-46-68-23-4F-A6-66-4C-56-02-D6-4C-19-EB-6F-02-D3-B7-A8-57-BD-6F-1E-2C-8A-FA-1A";

        #region  执行数据库操作

        //使用默认连接字符串执行SQL语句
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            return ExecuteNonQuery(defaultConnectionString, cmdType, cmdText, commandParameters);  
        }


        //使用指定连接字符串执行SQL语句
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();

            // The connection is disposed, and so closed, when the block ends, including when
            // execution throws.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // PrepareCommand opens the fresh connection; null means no transaction.
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                // Clearing the parameters afterwards lets the caller reuse its SqlParameter
                // objects on another command.
                int val = cmd.ExecuteNonQuery();

                //清除参数
                cmd.Parameters.Clear();
                return val;
            }
        }

        //通过事物执行SQL语句
        public static int ExecuteNonQuery(SqlTransaction trans, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();
            // The command runs on the transaction's connection and inside it; the caller commits
            // or rolls back and closes the connection.
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            int val = cmd.ExecuteNonQuery();
            //清除参数
            cmd.Parameters.Clear();
            return val;
        }
        #endregion

        #region  返回数据

        //使用默认连接字符串执行SQL语句
        public static SqlDataReader ExecuteReader(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            return ExecuteReader(defaultConnectionString, cmdType, cmdText, commandParameters);          
        }

        //使用指定连接字符串执行SQL语句
        public static SqlDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();
            // Left open on purpose: CommandBehavior.CloseConnection closes it when the returned
            // reader is closed, so the caller owns that reader.
            SqlConnection conn = new SqlConnection(connectionString);

            try
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                SqlDataReader dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                //清除参数
                cmd.Parameters.Clear();
                return dataReader;
            }
            catch
            {
                // When no reader is created nothing else would close the connection, so it is
                // closed before rethrowing.
                conn.Close();
                throw;
            }
        }
        #endregion

        #region 数据库操作封装

        // 为执行命令准备参数

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            // A connection that is already open, such as a transaction's, is not opened again.
            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            // A null array is allowed and adds no parameters.
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                    cmd.Parameters.Add(parameter);
            }
        }
        #endregion

        #region 泛型数据访问代码

        //根据传来的SqlString获得新的datatable
        public static DataTable GetDataTable(string sqlString="", string tableName="", string connectionStringName="")
        {
            // An empty tableName gives an unnamed table; a given name is upper-cased.
            DataTable dataTable = new DataTable(tableName.ToUpper());
          
            // An empty connectionStringName falls back to defaultConnectionString.
            using(SqlConnection Connection = new SqlConnection(GetConnectionString(connectionStringName)))
            {
                Connection.Open();
                using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter())
                {
                    sqlDataAdapter.SelectCommand = new SqlCommand(sqlString, Connection);
                    // The table's columns and rows are whatever sqlString selects.
                    sqlDataAdapter.Fill(dataTable);
                }
            }

            return dataTable;
        }

        //更新表到数据库(事物处理)
        public static void UpdateDataTable(DataTable dataTable,string connectionStringName="")
        {                
            SqlConnection Connection = new SqlConnection(GetConnectionString(connectionStringName));
            Connection.Open();
            // The transaction covers all row changes of the table, so they are committed together
            // or not at all.
            SqlTransaction tran = Connection.BeginTransaction();
            try
            {
                UpdateDataTable(dataTable, Connection, tran);
                 tran.Commit();  
            }
            catch (Exception e)
            {
                // The rollback discards every change sent before the failure, then the exception
                // propagates to the caller.
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (Connection != null)
                    Connection.Close();                
            }      
        }

        //更新数据集到数据库(事物处理)
        public static void UpdateDataSet(DataSet dataSet, string connectionStringName="")
        {
            SqlConnection Connection = new SqlConnection(GetConnectionString(connectionStringName));
            Connection.Open();
            SqlTransaction tran = Connection.BeginTransaction();
            try
            {
                // Every table in the DataSet is written in order inside the same transaction, so
                // one failing table undoes all of them.
                foreach (DataTable dataTable in dataSet.Tables)
                    UpdateDataTable(dataTable, Connection, tran);
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                throw e;
            }
            finally
            {
                if (Connection != null)
                    Connection.Close();
            }
        }

        //根据连接字符串名称获得连接字符串
        public static string GetConnectionString(string connectionStringName)
        {
            // Null or empty names return defaultConnectionString; other names are read from the
            // configuration's connectionStrings section and must exist there, or reading
            // ConnectionString throws.
            if (string.IsNullOrEmpty(connectionStringName))
                return defaultConnectionString;

            return ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;
        }
        #endregion

        #region 内部方法

        //更新数据表到数据库(事务)
        public static void UpdateDataTable(DataTable dataTable,SqlConnection connection, SqlTransaction tran)
        {
            using (SqlDataAdapter sqlDataAdapter = new SqlDataAdapter())
            {
                // The false condition fetches no rows, only the schema the command builder needs,
                // so the DataTable's TableName must match the database table.
                sqlDataAdapter.SelectCommand = new SqlCommand(string.Format("select * from {0} where 1=2",dataTable.TableName), connection, tran);

                // The builder registers itself with the adapter and derives insert, update and
                // delete commands from the select when Update runs.
                SqlCommandBuilder sqlCommandBuilder = new SqlCommandBuilder(sqlDataAdapter);

                // Writes only added, modified and deleted rows and accepts their changes on
                // success.
                sqlDataAdapter.Update(dataTable);
                
            }
        }
        #endregion
    }
}
