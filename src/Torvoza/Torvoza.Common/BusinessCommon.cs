/*
 * Provides station helpers: a message box preceded by a system sound, a trim of exception text
 * down to its message, and an empty filter table that AddFilter fills row by row for query methods
 * such as KS2_RetailOrderDelivery.Find.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Torvoza.Common
{
    public enum CompareType
    {
        Like
    }

    public static class BusinessCommon
    {
        public static void ShowMessage(string message, string caption = "提示", AudioType audioType = AudioType.AUDIO_WARN)
        {
            PlayAudio.Play(audioType);
            MessageBox.Show(message, caption);
        }

        /// <summary>
        /// 取异常信息的第一行，去掉异常类型名
        /// </summary>
        public static string GetExceptionMessage(string message)
        {
            // Example: "System.InvalidOperationException: Bad state" followed by a stack trace
            // gives "Bad state"; a null message gives an empty string.
            string line = ConvertService.ConvertToString(message).Split('\n')[0].Trim();
            int index = line.LastIndexOf("Exception: ", StringComparison.Ordinal);
            return index < 0 ? line : line.Substring(index + "Exception: ".Length);
        }

        /// <summary>
        /// 查询条件表：FieldName、Value、CompareType
        /// </summary>
        public static DataSet GetFilterDataSet()
        {
            DataTable filter = new DataTable("Filter");
            filter.Columns.Add("FieldName");
            filter.Columns.Add("Value");
            filter.Columns.Add("CompareType", typeof(int));
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(filter);
            return dataSet;
        }

        public static void AddFilter(string fieldName, string value, int compareType, DataTable filter)
        {
            // Values go in column order FieldName, Value, CompareType, so filter should come from
            // GetFilterDataSet.
            filter.Rows.Add(fieldName, value, compareType);
        }
    }
}
