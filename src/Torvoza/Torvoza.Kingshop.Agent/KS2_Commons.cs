/*
 * Builds an equality query on several key columns, pairing comma-separated names and values by
 * position.
 */
using System.Linq;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_Commons
    {
        /// <summary>
        /// SELECT columns FROM tableName，keyColumns 与 keyValues 为逗号分隔、一一对应的条件
        /// </summary>
        public static DataSetResult GetCustomTableColumns(string tableName, string keyColumns, string keyValues, string columns)
        {
            // Example: "A,B" with "1,2" gives WHERE A = @p0 AND B = @p1, with both values bound as
            // strings; Code stays 0.
            string where = string.Join(" AND ", keyColumns.Split(',').Select((key, i) => key + " = @p" + i));
            return new DataSetResult { Result = Generic.Query("SELECT " + columns + " FROM " + tableName + " WHERE " + where, keyValues.Split(',')) };
        }
    }
}
