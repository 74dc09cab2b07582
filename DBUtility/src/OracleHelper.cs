/*
 * Runs Oracle commands and moves DataTable contents to and from the database through
 * System.Data.OracleClient. The overloads without a connection string forward to the string
 * overloads using the connection string stored under the configuration key
 * defaultOracleConnectionString. The ExecuteNonQuery and ExecuteReader overloads go through
 * PrepareCommand, which opens the connection when needed and attaches text, type, transaction and
 * parameters. The update methods open one connection and one transaction, let the three-argument
 * UpdateDataTable push each table's changes with generated commands, and commit only after every
 * table succeeds, otherwise rolling back and rethrowing.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Configuration;


namespace DBUtility
{
    /// <summary>
    /// Oracle数据访问底层操作辅助类
    /// </summary>
    public abstract class OracleHelper
    {   
        //Oracle默认配置
        public readonly static string defaultOracleConnectionString = ConfigurationManager.ConnectionStrings["defaultOracleConnectionString"].ConnectionString; 

        #region  执行数据库操作

        //使用默认连接字符串执行SQL语句
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params OracleParameter[] commandParameters)
        {
            return ExecuteNonQuery(defaultOracleConnectionString, cmdType, cmdText, commandParameters);  
        }


        //使用指定连接字符串执行SQL语句
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params OracleParameter[] commandParameters)
        {
            OracleCommand cmd = new OracleCommand();

            // Disposing the connection at the end of the block closes it, so no connection stays
            // open after this call returns.
            using (OracleConnection conn = new OracleConnection(connectionString))
            {
                // The new connection starts closed, so PrepareCommand opens it; passing null keeps
                // the command out of any transaction.
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);

                // After execution the parameters are cleared so the caller's OracleParameter
                // objects are released from this command and can be added to another one.
                int val = cmd.ExecuteNonQuery();

                //清除参数
                cmd.Parameters.Clear();
                return val;
            }
        }

        //通过事物执行SQL语句
        public static int ExecuteNonQuery(OracleTransaction trans, CommandType cmdType, string cmdText, params OracleParameter[] commandParameters)
        {
            OracleCommand cmd = new OracleCommand();
            // Runs on the connection the transaction belongs to and enlists the command in it;
            // committing, rolling back and closing are left to the caller.
            PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, commandParameters);
            int val = cmd.ExecuteNonQuery();
            //清除参数
            cmd.Parameters.Clear();
            return val;
        }

        #endregion

        #region  返回数据

        //使用默认连接字符串执行SQL语句
        public static OracleDataReader ExecuteReader(CommandType cmdType, string cmdText, params OracleParameter[] commandParameters)
        {
            return ExecuteReader(defaultOracleConnectionString, cmdType, cmdText, commandParameters);          
        }

        //使用指定连接字符串执行SQL语句
        public static OracleDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params OracleParameter[] commandParameters)
        {
            OracleCommand cmd = new OracleCommand();
            // The connection is not in a using block because it must stay open while the caller
            // reads; CommandBehavior.CloseConnection hands its closing to the reader, so the
            // caller has to close or dispose the returned reader.
            OracleConnection conn = new OracleConnection(connectionString);

            try
            {
                PrepareCommand(cmd, conn, null, cmdType, cmdText, commandParameters);
                OracleDataReader dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                //清除参数
                cmd.Parameters.Clear();
                return dataReader;
            }
            catch
            {
                // If preparing or executing fails there is no reader to close the connection, so
                // it is closed here and the exception is rethrown with its stack intact.
                conn.Close();
                throw;
            }
        }
        #endregion

        #region 数据库操作封装

        // 为执行命令准备参数

        private static void PrepareCommand(OracleCommand cmd, OracleConnection conn, OracleTransaction trans, CommandType cmdType, string cmdText, OracleParameter[] cmdParms)
        {
            // Only a closed connection is opened, so a transaction's connection, which is already
            // open, is used as it is.
            if (conn.State != ConnectionState.Open)
                conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;

            cmd.CommandType = cmdType;

            // A null parameter array adds nothing; otherwise parameters are added in array order.
            if (cmdParms != null)
            {
                foreach (OracleParameter parameter in cmdParms)
                    cmd.Parameters.Add(parameter);
            }
        }
        #endregion

        #region 泛型数据访问代码

        //根据连接字符串键获得数据表
        public static DataTable GetDataTableBySqlString(string sqlString, string tableName = "", string connectionStringName="")
        {
            // The table name is the upper-cased tableName, or empty when none is given;
            // UpdateDataTable later builds its select from this name.
            DataTable dataTable = new DataTable(tableName.ToUpper());
          
            // An empty connectionStringName resolves to the default string through
            // GetConnectionString.
            using(OracleConnection Connection = new OracleConnection(GetConnectionString(connectionStringName)))
            {
                Connection.Open();
                using (OracleDataAdapter sqlDataAdapter = new OracleDataAdapter())
                {
                    sqlDataAdapter.SelectCommand = new OracleCommand(sqlString, Connection);
                    // Columns and rows come from whatever sqlString selects; the connection is
                    // already open, and the using block closes it.
                    sqlDataAdapter.Fill(dataTable);
                }
            }

            return dataTable;
        }

        //更新表到数据库(事物处理)
        public static void UpdateDataTable(DataTable dataTable,string connectionStringName="")
        {                
            OracleConnection Connection = new OracleConnection(GetConnectionString(connectionStringName));
            Connection.Open();
            // One connection and one transaction span the whole update, so every row change
            // commits or rolls back together.
            OracleTransaction tran = Connection.BeginTransaction();
            try
            {
                UpdateDataTable(dataTable, Connection, tran);
                 tran.Commit();  
            }
            catch (Exception e)
            {
                // Any failure undoes all changes made so far in the transaction before the
                // exception is passed on.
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
            OracleConnection Connection = new OracleConnection(GetConnectionString(connectionStringName));
            Connection.Open();
            OracleTransaction tran = Connection.BeginTransaction();
            try
            {
                // Tables are updated in the DataSet's order inside one transaction, so a failure
                // in a later table also rolls back earlier tables.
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
            // Null or empty names select the default string; any other name must exist in the
            // connectionStrings section, because a missing entry makes the indexer return null and
            // reading ConnectionString then throws.
            if (string.IsNullOrEmpty(connectionStringName))
                return defaultOracleConnectionString;

            return ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString;
        }
        #endregion

        #region 内部方法

        //更新数据表到数据库(事务)
        public static void UpdateDataTable(DataTable dataTable, OracleConnection connection, OracleTransaction tran)
        {
            using (OracleDataAdapter sqlDataAdapter = new OracleDataAdapter())
            {
                // The always-false condition returns no rows but gives the command builder the
                // table's columns, so the DataTable's TableName must be the database table name; a
                // table named ORDERS gives select * from ORDERS where 1=2.
                sqlDataAdapter.SelectCommand = new OracleCommand(string.Format("select * from {0} where 1=2", dataTable.TableName), connection, tran);

                // Creating the builder attaches it to the adapter, which then generates insert,
                // update and delete commands from the select when Update runs.
                OracleCommandBuilder sqlCommandBuilder = new OracleCommandBuilder(sqlDataAdapter);

                // Sends one statement per added, modified or deleted row and accepts those changes
                // on success; unchanged rows are skipped.
                sqlDataAdapter.Update(dataTable);

            }
        }
        #endregion
    }
}
