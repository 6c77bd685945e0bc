/*
 * Loads the electronic waybill rows, with logistics company and waybill code, of one retail order.
 */
using System.Data;
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_ExpressEBill
    {
        public static DataSet GetExpressEBill(string retailOrderID)
        {
            return Generic.Query("SELECT RetailOrderID, LogisticsID, WaybillCode FROM ExpressEBill WHERE RetailOrderID = @p0", retailOrderID);
        }
    }
}
