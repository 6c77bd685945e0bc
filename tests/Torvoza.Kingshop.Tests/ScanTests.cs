/*
 * Scanning tests for the station. They cover the two options being saved, a picking loaded into
 * the grid, pickings that are refused, and barcodes counted one unit at a time with row colours.
 * They also cover refused barcodes, a barcode plugin found in the Plugins folder, goods labels
 * counted once, and labels refused by stock status. ScannerPrefixPlugin is the plugin the station
 * loads from a copy of this test assembly.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PluginManager;
using Torvoza.Kingshop.AgainPicking;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Kingshop.Tests
{
    public class ScanTests
    {
        public ScanTests()
        {
            Db.Seed();
        }

        [Fact]
        public void StationOptionsAreLoadedAndSavedWhenTicked()
        {
            using (Station station = new Station(printWhenPicked: false, deliverWhenPrinted: true))
            {
                Assert.False(station.Find<CheckBox>("chkPickCompletedPrintEBill").Checked);
                Assert.True(station.Find<CheckBox>("chkAutoDeliveryAfterPrint").Checked);
                // The ticks set on the first form are what a second form shows, so the change is
                // saved to the config file without any other step.
                station.Find<CheckBox>("chkPickCompletedPrintEBill").Checked = true;
                station.Find<CheckBox>("chkAutoDeliveryAfterPrint").Checked = false;
            }
            using (frmPreSaleMergePicking form = new frmPreSaleMergePicking())
            {
                form.Show();
                Assert.True(((CheckBox)form.Controls.Find("chkPickCompletedPrintEBill", true)[0]).Checked);
                Assert.False(((CheckBox)form.Controls.Find("chkAutoDeliveryAfterPrint", true)[0]).Checked);
            }
        }

        [Fact]
        public void PickingNumberFillsTheGridWithItsGoodsLines()
        {
            using (Station station = new Station())
            {
                station.ScanPicking("P1");
                Assert.Empty(station.Messages);
                // Lines appear in LineID order, one per goods line of P1.
                Assert.Equal(new object[] { "G1", "G2" }, station.Lines.AsEnumerable().Select(r => r["GoodsNo"]));
                Assert.Equal(new object[] { 2, 1 }, station.Lines.AsEnumerable().Select(r => r["Quantity"]));
                DataGridViewColumnCollection columns = station.Grid.Columns;
                // Columns carry Chinese headers. OperateStatus and Msg are shown, and PickingID is
                // hidden.
                Assert.Equal("货号", columns["GoodsNo"].HeaderText);
                Assert.Equal("扫描数量", columns["ScannedQty"].HeaderText);
                Assert.True(columns["OperateStatus"].Visible);
                Assert.Equal("操作状态", columns["OperateStatus"].HeaderText);
                Assert.True(columns["Msg"].Visible);
                Assert.False(columns["PickingID"].Visible);
            }
        }

        [Fact]
        public void PickingThatIsUnknownNotPreSaleOrToTwoConsigneesIsRefused()
        {
            using (Station station = new Station())
            {
                // The unknown P9 is refused first. The consignee mismatch comes next. When R2 then
                // also stops being pre-sale, that message wins even though the mobile still
                // differs, because the pre-sale check runs first.
                station.ScanPicking("P9");
                Generic.Execute("UPDATE RetailOrder SET Mobile = '13900000000' WHERE RetailOrderID = 'R2'");
                station.ScanPicking("P1");
                Generic.Execute("UPDATE RetailOrder SET OrderType = '普通' WHERE RetailOrderID = 'R2'");
                station.ScanPicking("P1");
                Assert.Equal(new[] { "请检查拣货单是否存在", "拣货单[P1]关联的零售订单收货人信息不一致", "拣货单[P1]关联的零售订单必须是预售直发或预售自提产生的" }, station.Messages);
            }
        }

        [Fact]
        public void GoodsBarcodeCountsOneUnitOnTheFirstOpenLine()
        {
            using (Station station = new Station())
            {
                station.ScanPicking("P1");
                station.Scan("B1");
                // Refresh forces painting, so the row colours are set before they are read. Pale
                // green means partly scanned and gray means fully scanned.
                station.Grid.Refresh();
                Assert.Equal(1, station.Lines.Rows[0]["ScannedQty"]);
                Assert.Equal(Color.PaleGreen, station.Grid.Rows[0].DefaultCellStyle.BackColor);
                station.Scan("B1");
                station.Grid.Refresh();
                Assert.Equal(Color.Gray, station.Grid.Rows[0].DefaultCellStyle.BackColor);
                // The count is written to KS2_PickingGoods, not only shown in the grid.
                Assert.Equal(2, Generic.Scalar("SELECT ScannedQty FROM KS2_PickingGoods WHERE GoodsNo = 'G1'"));
            }
        }

        [Fact]
        public void BarcodeOfOtherGoodsUnknownOrFullyScannedIsRefused()
        {
            using (Station station = new Station())
            {
                station.ScanPicking("P1");
                // The first B2 fills G2's only unit. B3 is a known barcode of goods not in P1, and
                // B9 is not known at all; each gets its own message.
                station.Scan("B2");
                station.Scan("B2");
                station.Scan("B3");
                station.Scan("B9");
                Assert.Equal(new[] { "此条码已完全扫描", "输入的条形码错误", "输入的条形码/货品标签不存在" }, station.Messages);
                Assert.Equal(1, Generic.Scalar("SELECT ScannedQty FROM KS2_PickingGoods WHERE GoodsNo = 'G2'"));
            }
        }

        [Fact]
        public void InstalledPluginReplacesTheScannedBarcode()
        {
            string plugins = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Plugins");
            Directory.CreateDirectory(plugins);
            // The station finds the plugin by loading DLLs from the Plugins folder next to the
            // test binaries. A copy of this assembly, with ScannerPrefixPlugin in it, serves as
            // one.
            File.Copy(typeof(ScanTests).Assembly.Location, Path.Combine(plugins, "ReplaceBarcode.dll"), true);
            try
            {
                using (Station station = new Station())
                {
                    station.ScanPicking("P1");
                    station.Scan("PX-B2");
                    Assert.Empty(station.Messages);
                    // PX-B2 is reduced to B2, so the G2 line (row 1) is counted with no message.
                    Assert.Equal(1, station.Lines.Rows[1]["ScannedQty"]);
                }
            }
            finally
            {
                // The folder is removed even when the test fails, so later stations start without
                // the plugin.
                Directory.Delete(plugins, true);
            }
        }

        [Fact]
        public void GoodsLabelIsCountedAndRecordedOnce()
        {
            // Customer C1's option KS2_CheckGoodsType is set to 3 for this test, and label L1 is
            // registered for G1 in white M.
            Generic.Execute("INSERT INTO KS2_Options VALUES ('C1', 'KS2_CheckGoodsType', '3'); INSERT INTO GoodsLabel (LabelNo, Goods_No, ColorID, Size) VALUES ('L1', 'G1', '01', 'M')");
            using (Station station = new Station())
            {
                station.ScanPicking("P1");
                station.Scan("L1");
                station.Scan("B2");
                station.Scan("L1");
                // Scanning L1 again is refused, while B2 in between still counts normally.
                Assert.Equal(new[] { "此标签已被扫描，不能重复扫描" }, station.Messages);
                Assert.Equal(new object[] { 1, 1 }, station.Lines.AsEnumerable().Select(r => r["ScannedQty"]));
                // The label is bound to the picking number under bill type 零售订单, which is how the
                // repeated scan is detected.
                Assert.Equal("P1", Generic.Scalar("SELECT BillGoodsID FROM GoodsLabelBill WHERE LabelNo = 'L1' AND AccBillType = '零售订单'"));
            }
        }

        [Fact]
        public void LabelNotInStockIsRefusedWhereTheWarehouseRequiresIt()
        {
            // Warehouse W1 gets both options. L2 has status 1 and is counted. L1 has status 2 and
            // is refused with the stock-status message.
            Generic.Execute("INSERT INTO ChannelOptions VALUES ('W1', 'Ware_BillScanTextMode', '2'), ('W1', 'Ware_ScanLabelMustCheckStatus', '1');" +
                "INSERT INTO GoodsLabel (LabelNo, Goods_No, ColorID, Size, LabelStatus) VALUES ('L1', 'G1', '01', 'M', 2), ('L2', 'G1', '01', 'M', 1)");
            using (Station station = new Station())
            {
                station.ScanPicking("P1");
                station.Scan("L2");
                station.Scan("L1");
                Assert.Equal(new[] { "标签状态须为“库存”才可进行扫描" }, station.Messages);
                Assert.Equal(1, Generic.Scalar("SELECT ScannedQty FROM KS2_PickingGoods WHERE GoodsNo = 'G1'"));
            }
        }
    }

    public class ScannerPrefixPlugin : IReplaceBarcode
    {
        /// <summary>
        /// Every "PX-" in the barcode is removed, not only a leading one. Barcodes without it pass
        /// through unchanged.
        /// </summary>
        public string ReplaceBarcode(string barcode) => barcode.Replace("PX-", "");
    }
}
