/*
 * Prints a plain-text waybill headed by the logistics name given to the constructor.
 * Desensitization masks names and phone numbers in place. Print then draws five lines from the
 * first row to the named printer and reports success or the print error as a Result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using Torvoza.Common;
using Torvoza.Core;
using Torvoza.Kingshop.EWaybillPrint.EPrintBusiness;

namespace Torvoza.Kingshop.EWaybillPrint
{
    /// <summary>
    /// 电子面单打印：打印数据为表 ExpressEBill 的第一行
    /// </summary>
    public class EPrintBase
    {
        private readonly string logisticsName;

        public EPrintBase(string logisticsName)
        {
            this.logisticsName = logisticsName;
        }

        /// <summary>
        /// 脱敏：收件人只留第一个字，电话只留前三位和后四位
        /// </summary>
        public void Desensitization(DataSet printData)
        {
            foreach (DataRow row in printData.Tables[0].Rows)
            {
                string consignee = ConvertService.ConvertToString(row["Consignee"]);
                string mobile = ConvertService.ConvertToString(row["Mobile"]);
                if (consignee.Length > 1)
                    row["Consignee"] = consignee.Substring(0, 1) + new string('*', consignee.Length - 1);
                if (mobile.Length > 7)
                    row["Mobile"] = mobile.Substring(0, 3) + new string('*', mobile.Length - 7) + mobile.Substring(mobile.Length - 4);
            }
        }

        /// <summary>
        /// 在打印机 printerName 上打印面单；Code 为 0 已打印，否则 Message 为错误
        /// </summary>
        public Result Print(DataSet printData, string printerName, OperationMode mode, string logisticsID)
        {
            // An empty first table throws IndexOutOfRangeException here, outside the try, so the
            // caller gets an exception instead of a Result.
            DataRow row = printData.Tables[0].Rows[0];
            string[] lines =
            {
                logisticsName,
                "运单号：" + row["WaybillCode"],
                "收件人：" + row["Consignee"] + "  " + row["Mobile"],
                "地址：" + row["Address"],
                "拣货单：" + row["PickingID"] + "  件数：" + row["Quantity"]
            };
            PrintDocument document = new PrintDocument { DocumentName = ConvertService.ConvertToString(row["WaybillCode"]) };
            document.PrinterSettings.PrinterName = printerName;
            document.PrintPage += (sender, e) =>
            {
                using (Font font = new Font(FontFamily.GenericSansSerif, 12))
                    for (int i = 0; i < lines.Length; i++)
                        e.Graphics.DrawString(lines[i], font, Brushes.Black, 20, 20 + i * 30);
            };
            try
            {
                document.Print();
                return new Result();
            }
            catch (Exception ex)
            {
                // Code -1 marks a printing failure, such as an unknown printer name.
                return new Result { Code = -1, Message = ex.Message };
            }
        }
    }
}
