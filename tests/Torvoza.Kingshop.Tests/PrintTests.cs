using System;
using System.Diagnostics;
using System.Linq;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Kingshop.Tests
{
    public class PrintTests
    {
        public PrintTests()
        {
            Db.Seed();
        }

        internal static void PickAll(Station station, string pickingID = "P1")
        {
            station.ScanPicking(pickingID);
            foreach (string barcode in new[] { "B1", "B1", "B2" })
                station.Scan(barcode);
        }

        /// <summary>
        /// The number of the last job on the waybill printer's CUPS queue (lines "Kingshop_Waybill-12 root ...").
        /// </summary>
        internal static int LastJob()
        {
            Process lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W all -o " + Db.Printer) { RedirectStandardOutput = true, UseShellExecute = false });
            string output = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line => int.Parse(line.Split(' ')[0].Split('-').Last())).DefaultIfEmpty(0).Max();
        }

        [Fact]
        public void WaybillIsPrintedWithANewNumberForEachPicking()
        {
            int job = LastJob();
            using (Station station = new Station())
            {
                PickAll(station);
                station.Click("btnPrintEBill");
                Assert.Empty(station.Messages);
                Assert.Equal("打印成功", station.Lines.Rows[0]["OperateStatus"]);
                Assert.Equal("SF1000000010", station.Lines.Rows[0]["ExpressNo"]);
                Assert.Equal(job + 1, LastJob());
                Assert.Equal(2L, Generic.Scalar("SELECT COUNT(*) FROM ExpressEBill WHERE WaybillCode = 'SF1000000010'"));
                Assert.Equal(true, Generic.Scalar("SELECT IsPrintExpress FROM KS2_Picking WHERE PickingID = 'P1'"));

                Generic.Execute("INSERT INTO RetailOrder (RetailOrderID) VALUES ('R3'); INSERT INTO KS2_Picking (PickingID, LogisticsID) VALUES ('P2', 'SF');" +
                    "INSERT INTO KS2_PickingOrders VALUES ('P2', 'R3'); INSERT INTO KS2_PickingGoods (PickingID, RetailOrderID, GoodsNo, ColorID, Size, Quantity) VALUES ('P2', 'R3', 'G2', '02', 'L', 1)");
                station.ScanPicking("P2");
                station.Scan("B2");
                station.Click("btnPrintEBill");
                Assert.Equal("SF1000000011", station.Lines.Rows[0]["ExpressNo"]);
            }
        }

        [Fact]
        public void WaybillIsPrintedByItselfOnceAllGoodsAreScannedWhenTicked()
        {
            using (Station station = new Station(printWhenPicked: true))
            {
                PickAll(station);
                station.WaitFor(() => "打印成功".Equals(station.Lines.Rows[0]["OperateStatus"]));
                Assert.Equal("SF1000000010", station.Lines.Rows[0]["ExpressNo"]);
            }
        }

        [Fact]
        public void PrintIsRefusedUntilPickedWithOpenOrdersAndALogisticsCompanyAndOnlyOnce()
        {
            using (Station station = new Station())
            {
                station.ScanPicking("P1");
                station.Scan("B1");
                station.Click("btnFreshPrintEBill");
                station.Click("btnPrintEBill");
                Assert.Equal("未拣货完成无法打印快递单", station.Lines.Rows[0]["Msg"]);
                station.Scan("B1");
                station.Scan("B2");
                Generic.Execute("UPDATE RetailOrder SET OrderStatusID = 1 WHERE RetailOrderID = 'R2'");
                station.Click("btnPrintEBill");
                Generic.Execute("UPDATE RetailOrder SET OrderStatusID = 0 WHERE RetailOrderID = 'R2'");
                station.Click("btnPrintEBill");
                station.Click("btnPrintEBill");
                Generic.Execute("UPDATE KS2_Picking SET LogisticsID = NULL");
                station.ScanPicking("P1");
                station.Click("btnPrintEBill");
                Assert.Equal(new[] { "拣货单[P1]尚未打印,不能重新打印", "零售订单状态异常", "拣货单[P1]已打印,不能重复打印", "拣货单[P1]物流公司为空,不能打印" }, station.Messages);
                Assert.Equal(1L, Generic.Scalar("SELECT COUNT(DISTINCT WaybillCode) FROM ExpressEBill"));
            }
        }

        [Fact]
        public void PrintedWaybillIsReprintedWithItsNumber()
        {
            using (Station station = new Station())
            {
                PickAll(station);
                station.Click("btnPrintEBill");
                int job = LastJob();
                station.ScanPicking("P1");
                Assert.Equal("打印成功", station.Lines.Rows[0]["OperateStatus"]);
                station.Click("btnFreshPrintEBill");
                Assert.Empty(station.Messages);
                Assert.Equal(job + 1, LastJob());
                Assert.Equal("SF1000000010", station.Lines.Rows[0]["ExpressNo"]);
                Assert.Equal("SF1000000010", Generic.Scalar("SELECT LastExpressNo FROM Logistics"));
            }
        }
    }
}
