/*
 * Converts loosely typed values, such as database cells and scalars, to string, int and bool;
 * null, DBNull and unparsable text give "", 0 and false.
 */
using System;

namespace Torvoza.Common
{
    /// <summary>
    /// 类型转换：null、DBNull 和不能转换的值取默认值
    /// </summary>
    public static class ConvertService
    {
        public static string ConvertToString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public static int ConvertToInt(object value)
        {
            decimal result;
            // Parses as decimal, then truncates, so "12.9" gives 12 and "-1.5" gives -1; a value
            // outside int range throws OverflowException in the cast.
            return decimal.TryParse(ConvertToString(value), out result) ? (int)result : 0;
        }

        /// <summary>
        /// "True"（不分大小写）和 "1" 为真
        /// </summary>
        public static bool ConvertToBool(object value)
        {
            string text = ConvertToString(value).Trim();
            return text == "1" || text.Equals("True", StringComparison.OrdinalIgnoreCase);
        }
    }
}
