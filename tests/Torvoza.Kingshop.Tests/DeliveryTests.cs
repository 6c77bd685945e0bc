/*
 * Shipping tests. P1 is picked completely, its waybill is printed, and delivery is then run by
 * button or automatically after printing. The tests check which orders end up shipped and how
 * refused orders are shown and logged. xUnit makes a new instance for each test, so the
 * constructor reseeds the database every time.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Kingshop.Tests
{
    public class DeliveryTests
    {
        public DeliveryTests()
        {
            Db.Seed();
        }

        /// <summary>
        /// Shipped orders are those with a Delivery row and status 3. Status 3 is the value the
        /// refusal test gives R2 to make it count as already shipped.
        /// </summary>
        private static object[] Shipped() => Generic.Query("SELECT o.RetailOrderID FROM RetailOrder o JOIN Delivery d ON d.RetailOrderID = o.RetailOrderID WHERE o.OperatorStatusID = 3 ORDER BY 1").Tables[0]
            .AsEnumerable().Select(r => r[0]).ToArray();

        [Fact]
        public void PrintedPickingIsShippedWithADeliveryDocumentPerOrder()
        {
            using (Station station = new Station())
            {
                PrintTests.PickAll(station);
                station.Click("btnPrintEBill");
                station.Click("btnDelivery");
                Assert.Equal(new[] { "发货成功！" }, station.Messages);
                Assert.Equal(new object[] { "R1", "R2" }, Shipped());
            }
        }

        [Fact]
        public void PickingIsShippedByItselfAfterPrintWhenTicked()
        {
            using (Station station = new Station(deliverWhenPrinted: true))
            {
                PrintTests.PickAll(station);
                station.Click("btnPrintEBill");
                // With the option ticked, delivery follows the print with no message box.
                Assert.Empty(station.Messages);
                Assert.Equal(new object[] { "R1", "R2" }, Shipped());
            }
        }

        [Fact]
        public void OrdersThatMayNotShipAreListedAndLogged()
        {
            using (Station station = new Station())
            {
                // Delivery is first tried before printing and refused with a message box. Two
                // refused attempts follow after printing, each on changed order data.
                PrintTests.PickAll(station);
                station.Click("btnDelivery");
                station.Click("btnPrintEBill");
                // R1 is closed and R2 already has a delivery document, so the second attempt opens
                // the 发货异常 dialog.
                Generic.Execute("UPDATE RetailOrder SET OrderStatusID = 1 WHERE RetailOrderID = 'R1'; INSERT INTO Delivery (RetailOrderID) VALUES ('R2')");
                station.Click("btnDelivery");
                Generic.Execute("UPDATE RetailOrder SET OrderStatusID = 0, IsLock = 1 WHERE RetailOrderID = 'R1'; UPDATE RetailOrder SET OperatorStatusID = 3 WHERE RetailOrderID = 'R2'");
                station.Click("btnDelivery");
                Assert.Equal(new[] { "拣货单[P1]尚未打印,不能发货", "发货异常", "发货异常" }, station.Messages);
                // Dialogs[2] is the second 发货异常 window. Its grid shows only the last attempt's
                // refusals (R1 locked, R2 already shipped).
                DataTable errors = (DataTable)((DataGridView)station.Dialogs[2].Controls[0]).DataSource;
                Assert.Equal(new object[] { "R1", "已锁定的订单不允许发货", "R2", "已发货，不允许重复发货" }, errors.AsEnumerable().SelectMany(r => new[] { r["RetailOrderID"], r["Msg"] }));
                // The log keeps the refusals of both attempts in LogID order, which is four
                // messages against the grid's two.
                Assert.Equal(new object[] { "已关闭或锁定的订单不允许发货", "已生成发货单，不允许发货", "已锁定的订单不允许发货", "已发货，不允许重复发货" },
                    Generic.Query("SELECT Msg FROM ExpressEBillPrintErrorLog WHERE LogType = 'Delivery' ORDER BY LogID").Tables[0].AsEnumerable().Select(r => r[0]));
                Assert.Equal(0L, Generic.Scalar("SELECT COUNT(*) FROM Delivery WHERE RetailOrderID = 'R1'"));
            }
        }
    }
}
