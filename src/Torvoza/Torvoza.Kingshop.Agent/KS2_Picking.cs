/*
 * Database functions behind the pre-sale merged picking station, all sent through Generic with
 * positional parameters @p0, @p1 and so on. A picking is first checked and loaded into a two-table
 * DataSet. Each scanned unit is then counted on the picking's goods lines. Before printing, one
 * waybill number is claimed for the picking from the logistics company's running counter and
 * stored for each of its orders. Afterwards the print is recorded on the picking and on its
 * orders. The station's tests call them in that order.
 */
using System;
using System.Data;
using System.Linq;
using Torvoza.Common;
using Torvoza.Core;
using Torvoza.Fgs.Agent;
using Torvoza.KingShop.BLL;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_Picking
    {
        /// <summary>
        /// 预售合并拣货单：表 Picking 为拣货单，表 KS2_Picking 为货品明细；
        /// 零售订单须都是预售直发或预售自提，且收货人一致，否则 Code 小于 0
        /// </summary>
        public static DataSetResult FindPreSalePicking(string pickingID)
        {
            // In MySQL a comparison counts as 0 or 1, so SUM counts the orders that are not
            // pre-sale, and COUNT(DISTINCT ...) counts the different consignee, mobile and address
            // triples. A picking with no linked orders still yields one aggregate row, with SUM
            // NULL and COUNT 0.
            DataRow check = Generic.Query("SELECT SUM(o.OrderType NOT IN ('预售直发', '预售自提')) AS NotPreSale, COUNT(DISTINCT o.Consignee, o.Mobile, o.Address) AS Consignees " +
                "FROM KS2_PickingOrders po JOIN RetailOrder o ON o.RetailOrderID = po.RetailOrderID WHERE po.PickingID = @p0", pickingID).Tables[0].Rows[0];
            // The pre-sale check runs first, so a picking that fails both checks is reported with
            // -1.
            if (ConvertService.ConvertToInt(check["NotPreSale"]) > 0)
                return new DataSetResult { Code = -1, Message = "拣货单[" + pickingID + "]关联的零售订单必须是预售直发或预售自提产生的" };
            // Example: R1 and R2 share consignee, mobile and address, which counts 1. Giving R2
            // another mobile makes it 2, and the result is -2.
            if (ConvertService.ConvertToInt(check["Consignees"]) > 1)
                return new DataSetResult { Code = -2, Message = "拣货单[" + pickingID + "]关联的零售订单收货人信息不一致" };

            DataSet dataSet = new DataSet();
            // Table "Picking" holds the single header row. Table "KS2_Picking" holds one row per
            // goods line, joined with its header, logistics company, order and stored waybill. The
            // LEFT JOINs keep lines whose logistics, order or waybill is missing; ExpressNo stays
            // NULL until a waybill is stored. `Long` is quoted because LONG is a MySQL keyword.
            Generic.Fill(dataSet, "Picking", "SELECT PickingID, LogisticsID, Warehouse_No, KSCustomer_ID, IsPrintExpress FROM KS2_Picking WHERE PickingID = @p0", pickingID);
            Generic.Fill(dataSet, "KS2_Picking", "SELECT g.PickingID, g.RetailOrderID, g.GoodsNo, g.Goods_name, g.ColorID, g.Color, g.`Long`, g.Size, g.Quantity, g.ScannedQty, " +
                "p.IsPrintExpress, p.LogisticsID, l.LogisticsName, l.EExpressType, p.Warehouse_No, p.KSCustomer_ID, " +
                "o.OrderProductCode, o.PaymentTypeID, o.IsOnlyDeliveryPostFee, e.WaybillCode AS ExpressNo " +
                "FROM KS2_PickingGoods g JOIN KS2_Picking p ON p.PickingID = g.PickingID LEFT JOIN Logistics l ON l.LogisticsID = p.LogisticsID " +
                "LEFT JOIN RetailOrder o ON o.RetailOrderID = g.RetailOrderID LEFT JOIN ExpressEBill e ON e.RetailOrderID = g.RetailOrderID " +
                "WHERE g.PickingID = @p0 ORDER BY g.LineID", pickingID);
            // Code keeps its default 0, which means success.
            return new DataSetResult { Result = dataSet };
        }

        /// <summary>
        /// 条形码对应的货品
        /// </summary>
        public static DataSetResult FindByBarCode(string barcode)
        {
            // An unknown barcode gives an empty table, not an error code; the caller decides what
            // that means.
            return new DataSetResult { Result = Generic.Query("SELECT Goods_No, ColorID, `Long`, Size FROM GoodsBarCode WHERE BarCode = @p0", barcode) };
        }

        /// <summary>
        /// 每行货品在拣货单第一条未扫完的明细上扫描数量加一
        /// </summary>
        public static void SavePreSalePicking(DataSet dataSet)
        {
            // Each row of the first table is one scanned unit and must carry PickingID, GoodsNo,
            // ColorID, Long and Size. ORDER BY LineID LIMIT 1 raises only the earliest line of
            // those goods that is not yet full. Example: G1 with Quantity 2 goes from 0 to 1 to 2,
            // and a third unit matches no row, so nothing changes.
            foreach (DataRow row in dataSet.Tables[0].Rows)
                Generic.Execute("UPDATE KS2_PickingGoods SET ScannedQty = ScannedQty + 1 WHERE PickingID = @p0 AND GoodsNo = @p1 AND ColorID = @p2 AND `Long` = @p3 AND Size = @p4 " +
                    "AND ScannedQty < Quantity ORDER BY LineID LIMIT 1", row["PickingID"], row["GoodsNo"], row["ColorID"], row["Long"], row["Size"]);
        }

        /// <summary>
        /// 拣货单的电子面单：零售订单已有面单时沿用，否则由物流公司的上一个单号取下一个单号，记为各订单的面单；
        /// 返回打印数据（表 ExpressEBill）。不调用快递公司接口，eTypeExpress 与接口信息 apiInfo 不参与取号。
        /// </summary>
        public static DataSetResult PickingFillExpressEBill(string pickingID, string logisticsID, string eTypeExpress, DataSet apiInfo)
        {
            // LEFT JOIN lists every order of the picking together with any waybill it already has.
            // A picking with no orders throws instead of returning a code.
            DataTable orders = Generic.Query("SELECT po.RetailOrderID, e.WaybillCode FROM KS2_PickingOrders po LEFT JOIN ExpressEBill e ON e.RetailOrderID = po.RetailOrderID WHERE po.PickingID = @p0", pickingID).Tables[0];
            if (orders.Rows.Count == 0)
                throw new Exception("没有查询到数据");

            // A waybill already stored on the picking's orders is reused, so reprinting keeps its
            // number. A new number is taken only when none is found.
            string waybillCode = orders.AsEnumerable().Select(row => ConvertService.ConvertToString(row["WaybillCode"])).FirstOrDefault(code => code != "");
            if (waybillCode == null)
            {
                string lastExpressNo;
                // Compare-and-set loop. The code reads the counter and computes the next number
                // (SF1000000009 gives SF1000000010). It writes that number only if the counter
                // still holds the value it read. If another station advanced the counter in
                // between, the UPDATE changes 0 rows and the loop reads again, so two stations
                // never get the same number.
                do
                {
                    lastExpressNo = ConvertService.ConvertToString(Generic.Scalar("SELECT LastExpressNo FROM Logistics WHERE LogisticsID = @p0", logisticsID));
                    waybillCode = Function.GetTransportNo(lastExpressNo);
                }
                //另一站点已取走这个单号时重新取号
                while (Generic.Execute("UPDATE Logistics SET LastExpressNo = @p1 WHERE LogisticsID = @p0 AND LastExpressNo = @p2", logisticsID, waybillCode, lastExpressNo) == 0);
            }
            // All orders of the picking share one waybill number. INSERT IGNORE drops rows that
            // would break a unique key instead of failing the statement.
            Generic.Execute("INSERT IGNORE INTO ExpressEBill (RetailOrderID, LogisticsID, WaybillCode) SELECT RetailOrderID, @p1, @p2 FROM KS2_PickingOrders WHERE PickingID = @p0", pickingID, logisticsID, waybillCode);

            DataSet dataSet = new DataSet();
            // LIMIT 1 is enough for the consignee because FindPreSalePicking required all orders
            // to share one. Quantity is the total over all goods lines. The waybill number is
            // passed in as @p1 rather than read back.
            Generic.Fill(dataSet, "ExpressEBill", "SELECT po.PickingID, @p1 AS WaybillCode, o.Consignee, o.Mobile, o.Address, (SELECT SUM(Quantity) FROM KS2_PickingGoods WHERE PickingID = @p0) AS Quantity " +
                "FROM KS2_PickingOrders po JOIN RetailOrder o ON o.RetailOrderID = po.RetailOrderID WHERE po.PickingID = @p0 LIMIT 1", pickingID, waybillCode);
            return new DataSetResult { Result = dataSet };
        }

        /// <summary>
        /// 打印完成：拣货单记为已打印，其零售订单为已打印（已发货的不变）
        /// </summary>
        public static void SavePickingExpressNo(string pickingID, bool finish, string userID)
        {
            // Two statements run in one call. IsPrintExpress takes the value of finish, so passing
            // false clears it. OperatorStatus values are sent as their integers, and orders
            // already shipped keep their status.
            Generic.Execute("UPDATE KS2_Picking SET IsPrintExpress = @p1, PrintUserID = @p2 WHERE PickingID = @p0; " +
                "UPDATE RetailOrder SET OperatorStatusID = @p3 WHERE OperatorStatusID <> @p4 AND RetailOrderID IN (SELECT RetailOrderID FROM KS2_PickingOrders WHERE PickingID = @p0)",
                pickingID, finish, userID, (int)OperatorStatus.AlreadyPrint, (int)OperatorStatus.AlreadyShip);
        }
    }
}
