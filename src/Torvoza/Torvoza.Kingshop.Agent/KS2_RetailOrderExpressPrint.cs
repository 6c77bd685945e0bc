/*
 * Looks up the waybill printer set for a machine and logistics company, and writes print errors to
 * ExpressEBillPrintErrorLog under the current user.
 */
using System.Data;
using Torvoza.Common;
using Torvoza.Eip;
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_RetailOrderExpressPrint
    {
        /// <summary>
        /// 本机为物流公司设置的快递单打印机
        /// </summary>
        public static string GetPrinterNameByOther(string machineName, string logisticsID)
        {
            // A missing setting gives an empty string.
            return ConvertService.ConvertToString(Generic.Scalar("SELECT PrinterName FROM PrinterSetting WHERE MachineName = @p0 AND LogisticsID = @p1", machineName, logisticsID));
        }

        /// <summary>
        /// 记录异常：表的每行（RetailOrderID、Code、Msg）一条日志
        /// </summary>
        public static void SaveExpressEBillPrintErrorLog(DataSet errors, string logType)
        {
            // Each row is inserted by a separate Execute, on its own connection and with no
            // transaction, so a failure partway leaves the earlier rows logged.
            foreach (DataRow row in errors.Tables[0].Rows)
                Generic.Execute("INSERT INTO ExpressEBillPrintErrorLog (LogType, RetailOrderID, Code, Msg, UserID) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    logType, row["RetailOrderID"], row["Code"], row["Msg"], GlobalObject.UserID);
        }
    }
}
