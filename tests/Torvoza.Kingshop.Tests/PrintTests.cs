/*
 * Waybill printing tests. Each one picks P1 (or P2) at a real station and prints to the CUPS queue
 * named in Db.Printer. It checks the number drawn from SF's counter, the number of jobs on the
 * queue, and which prints are refused and why. PickAll scans all three units of P1: B1 twice for
 * G1 and B2 once for G2.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Torvoza.Common;
using Torvoza.Fgs.Agent;
using Torvoza.Kingshop.Agent;
using Xunit;

namespace Torvoza.Kingshop.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// A second picking P2 of one order R3 with G2 ×1, sent by SF.
        /// </summary>
        private const string Picking2 = "INSERT INTO RetailOrder (RetailOrderID) VALUES ('R3'); INSERT INTO KS2_Picking (PickingID, LogisticsID) VALUES ('P2', 'SF');" +
            "INSERT INTO KS2_PickingOrders VALUES ('P2', 'R3'); INSERT INTO KS2_PickingGoods (PickingID, RetailOrderID, GoodsNo, ColorID, Size, Quantity) VALUES ('P2', 'R3', 'G2', '02', 'L', 1)";

        public PrintTests()
        {
            Db.Seed();
        }

        /// <summary>
        /// Scanning the picking number first is required, because barcodes are counted against the
        /// loaded picking.
        /// </summary>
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
            // -W all lists finished jobs as well as pending ones, so a job that has already
            // printed is still counted.
            Process lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W all -o " + Db.Printer) { RedirectStandardOutput = true, UseShellExecute = false });
            string output = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            // The job number is the part after the last dash of the first word. DefaultIfEmpty
            // gives 0 for a queue that has never had a job.
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line => int.Parse(line.Split(' ')[0].Split('-').Last())).DefaultIfEmpty(0).Max();
        }

        [Fact]
        public void WaybillIsPrintedWithANewNumberForEachPicking()
        {
            // Reading the last job number before and after printing shows that exactly one job was
            // sent.
            int job = LastJob();
            using (Station station = new Station())
            {
                PickAll(station);
                station.Click("btnPrintEBill");
                Assert.Empty(station.Messages);
                Assert.Equal("打印成功", station.Lines.Rows[0]["OperateStatus"]);
                // Seed counter SF1000000009 plus one. Both orders of P1 then carry the same
                // number, so ExpressEBill has 2 rows.
                Assert.Equal("SF1000000010", station.Lines.Rows[0]["ExpressNo"]);
                Assert.Equal(job + 1, LastJob());
                Assert.Equal(2L, Generic.Scalar("SELECT COUNT(*) FROM ExpressEBill WHERE WaybillCode = 'SF1000000010'"));
                Assert.Equal(true, Generic.Scalar("SELECT IsPrintExpress FROM KS2_Picking WHERE PickingID = 'P1'"));

                Generic.Execute(Picking2);
                station.ScanPicking("P2");
                station.Scan("B2");
                station.Click("btnPrintEBill");
                // P2 gets the next number after P1's.
                Assert.Equal("SF1000000011", station.Lines.Rows[0]["ExpressNo"]);
            }

            //two stations fill the waybills of their pickings for SF at the same time, a few times over
            using (Barrier barrier = new Barrier(2))
                for (int round = 0; round < 10; round++)
                {
                    Generic.Execute("DELETE FROM ExpressEBill");
                    Task<string>[] fills = new[] { "P1", "P2" }.Select(pickingID => Task.Factory.StartNew(() =>
                    {
                        barrier.SignalAndWait();
                        return ConvertService.ConvertToString(KS2_Picking.PickingFillExpressEBill(pickingID, "SF", "", new DataSet()).Result.Tables[0].Rows[0]["WaybillCode"]);
                    }, TaskCreationOptions.LongRunning)).ToArray();
                    Assert.NotEqual(fills[0].Result, fills[1].Result);
                }
        }

        [Fact]
        public void WaybillIsPrintedByItselfOnceAllGoodsAreScannedWhenTicked()
        {
            // P2 is inserted before the station starts. Scanning its only unit completes it, and
            // the print then runs by itself; WaitFor keeps pumping messages until the print is
            // recorded.
            Generic.Execute(Picking2);
            using (Station station = new Station(printWhenPicked: true))
            {
                station.ScanPicking("P2");
                station.Scan("B2");
                station.ScanPicking("P1");
                station.WaitFor(() => true.Equals(Generic.Scalar("SELECT IsPrintExpress FROM KS2_Picking WHERE PickingID = 'P2'")));
                // After one of P1's three units is scanned and messages are pumped for half a
                // second, OperateStatus is still empty, so a partly picked picking is not printed.
                station.Scan("B1");
                Thread.Sleep(500);
                Application.DoEvents();
                Assert.Equal(DBNull.Value, station.Lines.Rows[0]["OperateStatus"]);
                station.Scan("B1");
                station.Scan("B2");
                station.WaitFor(() => "打印成功".Equals(station.Lines.Rows[0]["OperateStatus"]));
                // P1 gets SF1000000011 because the automatic print of P2 already took
                // SF1000000010.
                Assert.Equal("SF1000000011", station.Lines.Rows[0]["ExpressNo"]);
                Assert.Empty(station.Messages);
            }
        }

        [Fact]
        public void PrintIsRefusedUntilPickedWithOpenOrdersAndALogisticsCompanyAndOnlyOnce()
        {
            using (Station station = new Station())
            {
                station.ScanPicking("P1");
                station.Scan("B1");
                // Reprint before any print is refused with a message box. A print while goods
                // remain is refused only in the line's Msg cell, with no box.
                station.Click("btnFreshPrintEBill");
                station.Click("btnPrintEBill");
                Assert.Equal("未拣货完成无法打印快递单", station.Lines.Rows[0]["Msg"]);
                station.Scan("B1");
                station.Scan("B2");
                // R2 is closed only during this print attempt. The attempt after reopening it
                // succeeds without a message, and the one after that is refused as already
                // printed.
                Generic.Execute("UPDATE RetailOrder SET OrderStatusID = 1 WHERE RetailOrderID = 'R2'");
                station.Click("btnPrintEBill");
                Generic.Execute("UPDATE RetailOrder SET OrderStatusID = 0 WHERE RetailOrderID = 'R2'");
                station.Click("btnPrintEBill");
                station.Click("btnPrintEBill");
                // The picking must be scanned again so that the empty logistics company is loaded
                // before the last attempt.
                Generic.Execute("UPDATE KS2_Picking SET LogisticsID = NULL");
                station.ScanPicking("P1");
                station.Click("btnPrintEBill");
                Assert.Equal(new[] { "拣货单[P1]尚未打印,不能重新打印", "零售订单状态异常", "拣货单[P1]已打印,不能重复打印", "拣货单[P1]物流公司为空,不能打印" }, station.Messages);
                // The refused attempts drew no numbers: only one waybill number was ever stored.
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
                // Scanning a printed picking again shows 打印成功 on its line.
                station.ScanPicking("P1");
                Assert.Equal("打印成功", station.Lines.Rows[0]["OperateStatus"]);
                station.Click("btnFreshPrintEBill");
                Assert.Empty(station.Messages);
                // The reprint sends one more job but keeps the stored number, and SF's counter
                // does not move.
                Assert.Equal(job + 1, LastJob());
                Assert.Equal("SF1000000010", station.Lines.Rows[0]["ExpressNo"]);
                Assert.Equal("SF1000000010", Generic.Scalar("SELECT LastExpressNo FROM Logistics"));
            }
        }
    }
}
