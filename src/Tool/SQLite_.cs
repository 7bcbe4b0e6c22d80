/*
 * Runs SQL against one SQLite database file whose path GetConnectionString builds from the run
 * directory held in Setting, so Setting.setRunDirectoryPath must be assigned before any call. Each
 * execute method opens its own new connection. ExecuteNonQuery closes it before returning the
 * affected row count or passing on an error, while ExecuteReader leaves it open and ties its
 * lifetime to the returned reader (closing it itself only when the query fails). Both bind their
 * parameters through AttachParameters, which binds nothing when the list is null or empty.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using SunlightParalleObservation.Base;

namespace SunlightParalleObservation.Tool
{
    /// <summary>
    /// SQLite数据库操作类
    /// </summary>
    public static class SQLite_
    {
        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <returns>数据库连接字符串</returns>
        public static string GetConnectionString()
        {
            // Read on every call, so a later change of the run directory takes effect on the next
            // connection; if it was never set, string.Format renders the null as empty and the
            // path begins with \database.
            string runDictory = Setting.getRunDirectoryPath;
            string dbPath = string.Format(@"{0}\database\SunlightDB.db", runDictory);
            string connectionString = string.Format("data source={0}", dbPath);
            return connectionString;
        }

        /// <summary>
        /// 对SQLite数据库执行增删改操作，返回受影响的行数。
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="commandText">SQL语句</param>
        /// <param name="paramList">参数列表</param>
        /// <returns>受影响的行数</returns>
        public static int ExecuteNonQuery(string connectionString, string commandText, params SQLiteParameter[] paramList)
        {
            SQLiteConnection cnn = new SQLiteConnection(connectionString);  //创建连接
            SQLiteCommand cmd = cnn.CreateCommand();  //创建语句
            cmd.CommandText = commandText;

            AttachParameters(cmd, commandText, paramList);  //附加参数

            // A freshly created connection is always Closed here, so this branch always opens it.
            if (cnn.State == ConnectionState.Closed)
                cnn.Open();

            int val;
            try
            {
                val = cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Dispose();
                cnn.Close();
            }
            return val;
        }

        /// <summary>
        /// 执行查询，返回数据读取器
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        /// <param name="commandText">SQL语句</param>
        /// <param name="paramList">参数列表</param>
        /// <returns>数据读取器</returns>
        public static IDataReader ExecuteReader(string connectionString, string commandText, SQLiteParameter[] paramList)
        {
            SQLiteConnection cnn = new SQLiteConnection(connectionString);
            SQLiteCommand cmd = cnn.CreateCommand();
            cmd.CommandText = commandText;

            AttachParameters(cmd, commandText, paramList);      //附加参数

            if (cmd.Connection.State == ConnectionState.Closed)
                cmd.Connection.Open();
            // The caller owns the reader and must close or dispose it; until then the connection
            // opened above stays open.
            IDataReader reader;
            try
            {
                reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);  //读取器关闭时一并关闭连接
            }
            catch
            {
                // Without a reader nothing would close the connection.
                cmd.Dispose();
                cnn.Close();
                throw;
            }
           
            return reader;
        }

        /// <summary>
        /// 附加参数到数据库
        /// </summary>
        /// <param name="commandText"></param>
        /// <param name="paramList"></param>
        /// <returns></returns>
        private static SQLiteParameterCollection AttachParameters(SQLiteCommand cmd, string commandText, params SQLiteParameter[] paramList)
        {
            // With no parameters the command is left unbound and null is returned; the callers
            // here ignore the return value either way.
            if (paramList == null || paramList.Length == 0)
                return null;

            SQLiteParameterCollection paramCols = cmd.Parameters;
            paramCols.AddRange(paramList);

            return paramCols;
        }
    }
}
