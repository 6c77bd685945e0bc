/*
 * Loads the retail orders listed in a filter DataSet built through BusinessCommon, reading only
 * the value of the RetailOrderIDs row.
 */
using System.Data;
using System.Linq;
using Torvoza.Common;
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_RetailOrderDelivery
    {
        /// <summary>
        /// 待发货的零售订单：条件 RetailOrderIDs 为逗号分隔的订单号；Selected 初始为 0
        /// </summary>
        public static DataSet Find(DataSet filter, string userID)
        {
            string ids = filter.Tables[0].AsEnumerable().Where(row => ConvertService.ConvertToString(row["FieldName"]) == "RetailOrderIDs")
                .Select(row => ConvertService.ConvertToString(row["Value"])).FirstOrDefault();
            // FIND_IN_SET matches whole comma-separated items, so "1001,1002" selects both orders;
            // if there is no RetailOrderIDs row, null is bound and no rows return.
            return Generic.Query("SELECT RetailOrderID, OrderStatusID, OperatorStatusID, IsLock, 0 AS Selected FROM RetailOrder WHERE FIND_IN_SET(RetailOrderID, @p0)", ids);
        }
    }
}
