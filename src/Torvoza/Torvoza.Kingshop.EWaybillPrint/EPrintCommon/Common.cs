/*
 * Looks up a warehouse's alternative electronic waybill type for a logistics company and type; no
 * row, NULL or non-numeric data gives 0.
 */
using Torvoza.Fgs.Agent;

namespace Torvoza.Kingshop.EWaybillPrint.EPrintCommon
{
    public static class Common
    {
        /// <summary>
        /// 仓库为物流公司另设的电子面单类型，没有时为 0
        /// </summary>
        public static int GetOtherEType(string logisticsName, int type, string warehouseNo)
        {
            return Torvoza.Common.ConvertService.ConvertToInt(Generic.Scalar("SELECT EExpressType FROM LogisticsOtherEType WHERE LogisticsName = @p0 AND Type = @p1 AND Warehouse_No = @p2", logisticsName, type, warehouseNo));
        }
    }
}
