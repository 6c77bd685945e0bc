/*
 * Rechecks orders in the database before an operation and returns the ones whose status is not
 * allowed or that are locked.
 */
using System.Data;
using System.Linq;
using Torvoza.Common;
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_RetailOrderProcess
    {
        /// <summary>
        /// 检查订单状态：表 ErrorData 列出状态不在 orderStatusIDs（逗号分隔）中或已锁定的订单
        /// </summary>
        public static DataSet CheckRetailOrderData(DataSet retailOrders, string orderStatusIDs)
        {
            string ids = string.Join(",", retailOrders.Tables[0].AsEnumerable().Select(row => ConvertService.ConvertToString(row["RetailOrderID"])));
            DataSet result = new DataSet();
            // Example: with orderStatusIDs "0,3,5", an order with status 1 or IsLock = 1 is
            // listed; an empty ErrorData table means every order passed.
            Generic.Fill(result, "ErrorData", "SELECT RetailOrderID, OrderStatusID, IsLock FROM RetailOrder WHERE FIND_IN_SET(RetailOrderID, @p0) AND (NOT FIND_IN_SET(OrderStatusID, @p1) OR IsLock = 1)", ids, orderStatusIDs);
            return result;
        }
    }
}
