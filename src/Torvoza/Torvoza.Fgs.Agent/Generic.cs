/*
 * Runs MySQL statements against the Kingshop connection string, with a new connection for each
 * call. Query and Fill load results into a DataSet, Scalar returns the first cell, and Execute
 * returns the affected row count. All of them bind their values by position as @p0, @p1… through
 * Command. The table, column and where text is joined into the SQL as written.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// 数据访问：连接串为配置文件中的 Kingshop，SQL 参数依次为 @p0、@p1…
    /// </summary>
    public static class Generic
    {
        /// <summary>
        /// SELECT columns FROM tableName WHERE 1=1 + where（where 以 and 开头）
        /// </summary>
        public static DataSet GetTableData(string tableName, string columns, string where)
        {
            // where must supply its own connector: " and Status = 1" gives "... WHERE 1=1  and
            // Status = 1", and an empty where selects every row.
            return Query("SELECT " + columns + " FROM " + tableName + " WHERE 1=1 " + where);
        }

        public static DataTable SelectTableDataByID(string tableName, string columns, string keyColumn, string keyValue)
        {
            return Query("SELECT " + columns + " FROM " + tableName + " WHERE " + keyColumn + " = @p0", keyValue).Tables[0];
        }

        internal static DataSet Query(string sql, params object[] values)
        {
            DataSet dataSet = new DataSet();
            Fill(dataSet, "Table", sql, values);
            return dataSet;
        }

        internal static DataTable Fill(DataSet dataSet, string tableName, string sql, params object[] values)
        {
            // The adapter opens and closes the connection itself during Fill, so Fill needs no
            // Open call, unlike Scalar and Execute.
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(Command(connection, sql, values)))
            {
                adapter.Fill(dataSet, tableName);
                return dataSet.Tables[tableName];
            }
        }

        internal static object Scalar(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return Command(connection, sql, values).ExecuteScalar();
            }
        }

        internal static int Execute(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return Command(connection, sql, values).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// If the config file has no Kingshop entry, the indexer returns null and this throws
        /// NullReferenceException on first use.
        /// </summary>
        private static string ConnectionString => ConfigurationManager.ConnectionStrings["Kingshop"].ConnectionString;

        private static MySqlCommand Command(MySqlConnection connection, string sql, object[] values)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }
    }
}
