/*
 * Marks retail orders as shipped one at a time. Each order gets a Delivery row inserted and its
 * OperatorStatusID set to AlreadyShip in a single command, and failures are collected for each
 * order instead of stopping the loop.
 */
using System;
using System.Data;
using Torvoza.Common;
using Torvoza.Eip;
using Torvoza.Fgs.Agent;
using Torvoza.Kingshop.Agent;

namespace Torvoza.Kingshop.Delivery
{
    public class frmDelivery
    {
        /// <summary>
        /// 生成发货单：每个零售订单一张发货单，订单改为已发货；失败的订单记入 errorTable（RetailOrderID、Code、Msg）。
        /// 预售合并打单不打印发货单（isPrint）、不逐单提示（isShowMessage）。
        /// </summary>
        public static void ClickDelivery(DataRow[] retailOrders, ref DataTable errorTable, bool isPrint, bool isShowMessage)
        {
            foreach (DataRow row in retailOrders)
            {
                string retailOrderID = ConvertService.ConvertToString(row["RetailOrderID"]);
                try
                {
                    Generic.Execute("INSERT INTO Delivery (RetailOrderID, UserID) VALUES (@p0, @p1); UPDATE RetailOrder SET OperatorStatusID = @p2 WHERE RetailOrderID = @p0",
                        retailOrderID, GlobalObject.UserID, (int)OperatorStatus.AlreadyShip);
                }
                catch (Exception ex)
                {
                    // errorTable needs RetailOrderID, Code and Msg columns in that order; a failed
                    // order is added with Code -500 and the exception text.
                    errorTable.Rows.Add(retailOrderID, -500, ex.Message);
                }
            }
        }
    }
}
