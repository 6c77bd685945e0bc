/*
 * Test harness that runs the real station form on the test thread. It writes the two options to
 * the config file, shows the form, and closes every modal window, keeping its text. Tests type
 * into the picking and barcode boxes, send Enter, click buttons, and pump messages while the form
 * works. The assembly attribute turns off parallel tests because all tests share one database,
 * config file and printer queue. Db.Seed resets the tables to the single picking every test starts
 * from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Torvoza.Fgs.Agent;
using Torvoza.Kingshop.AgainPicking;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Torvoza.Kingshop.Tests
{
    using Common = Torvoza.KingShop.BLL.Common;

    /// <summary>
    /// The scanning station as Program starts it, with its two options set in the config file first.
    /// Every modal window it opens (message box, 发货异常) is recorded and closed.
    /// </summary>
    internal sealed class Station : IDisposable
    {
        public readonly frmPreSaleMergePicking Form;
        public readonly List<string> Messages = new List<string>();
        public readonly List<Form> Dialogs = new List<Form>();
        /// <summary>
        /// A WinForms timer fires on the UI thread, so its ticks also arrive inside a modal
        /// window's own message loop. That is what lets a blocking MessageBox be closed so the call
        /// can return.
        /// </summary>
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };

        public Station(bool printWhenPicked = false, bool deliverWhenPrinted = false)
        {
            Common.SaveAppSetting("PreSaleMergePicking_PickCompletedPrintEBill", printWhenPicked.ToString());
            Common.SaveAppSetting("PreSaleMergePicking_AutoDeliveryAfterPrint", deliverWhenPrinted.ToString());
            closer.Tick += (sender, e) =>
            {
                // The list is copied first because closing a dialog changes OpenForms during the
                // loop.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Message boxes keep their text in a private msgbox_text field. Other modal
                    // windows, such as the delivery error dialog, are recorded by their title.
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(text == null ? dialog.Text : (string)text.GetValue(dialog));
                    Dialogs.Add(dialog);
                    dialog.Close();
                }
            };
            closer.Start();
            Form = new frmPreSaleMergePicking();
            Form.Show();
            // Pumping messages once lets the form's load and show handlers finish before a test
            // looks at it.
            Application.DoEvents();
        }

        /// <summary>
        /// Controls.Find searches nested controls, and [0] throws when the name does not exist.
        /// </summary>
        public T Find<T>(string name) where T : Control => (T)Form.Controls.Find(name, true)[0];
        public DataGridView Grid => Find<DataGridView>("dgPickingGoods");
        public DataTable Lines => (DataTable)Grid.DataSource;

        public void ScanPicking(string pickingID) => Enter("txtPickingNo", pickingID);
        public void Scan(string barcode) => Enter("txtBarcode", barcode);
        public void Click(string button) => Find<Button>(button).PerformClick();

        public void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The loop pumps messages every 20 ms for at most 20 seconds, so background work can
            // report back. The final check makes a timeout fail with "timed out".
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Xunit.Assert.True(done(), "timed out");
        }

        private void Enter(string box, string text)
        {
            TextBox textBox = Find<TextBox>(box);
            textBox.Text = text;
            // OnKeyDown is protected, so it is called through reflection. The Text is set first,
            // so the Return key handler reads the new value, as it would after a scanner entry.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(textBox, new object[] { new KeyEventArgs(Keys.Return) });
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The timer is stopped before the form closes.
            closer.Dispose();
            Form.Close();
            Form.Dispose();
        }
    }

    /// <summary>
    /// The station's database, through the station's own data access: each test starts from one pre-sale merged picking P1
    /// of two orders R1, R2 to one consignee, with goods G1 ×2 (order R1) and G2 ×1 (order R2), sent by SF.
    /// </summary>
    internal static class Db
    {
        /// <summary>
        /// Name of the CUPS queue. The seed binds it to SF for this machine in PrinterSetting.
        /// </summary>
        public const string Printer = "Kingshop_Waybill";

        public static void Seed()
        {
            // All tables the tests touch are emptied in one batch, so each test starts from the
            // same rows whatever ran before.
            Generic.Execute(string.Join(";", new[] { "Logistics", "LogisticsOtherEType", "RetailOrder", "KS2_Picking", "KS2_PickingOrders", "KS2_PickingGoods", "GoodsBarCode",
                "GoodsLabel", "GoodsLabelBill", "ChannelOptions", "KS2_Options", "ExpressEBill", "PrinterSetting", "Delivery", "ExpressEBillPrintErrorLog" }.Select(t => "DELETE FROM " + t)));
            // The counter starts at SF1000000009, so the first waybill is SF1000000010. R1 and R2
            // share consignee, mobile and address, which passes the consignee check.
            Generic.Execute("INSERT INTO Logistics (LogisticsID, LogisticsName, LastExpressNo) VALUES ('SF', '顺丰速运', 'SF1000000009');" +
                "INSERT INTO PrinterSetting VALUES (@p0, 'SF', @p1);" +
                "INSERT INTO RetailOrder (RetailOrderID, Consignee, Mobile, Address) VALUES ('R1', '张小三', '13812345678', '上海市徐汇区'), ('R2', '张小三', '13812345678', '上海市徐汇区');" +
                "INSERT INTO KS2_Picking (PickingID, LogisticsID, Warehouse_No, KSCustomer_ID) VALUES ('P1', 'SF', 'W1', 'C1');" +
                "INSERT INTO KS2_PickingOrders VALUES ('P1', 'R1'), ('P1', 'R2');" +
                "INSERT INTO KS2_PickingGoods (PickingID, RetailOrderID, GoodsNo, Goods_name, ColorID, Color, Size, Quantity) VALUES " +
                "('P1', 'R1', 'G1', 'T恤', '01', '白', 'M', 2), ('P1', 'R2', 'G2', '长裤', '02', '黑', 'L', 1);" +
                "INSERT INTO GoodsBarCode (BarCode, Goods_No, ColorID, Size) VALUES ('B1', 'G1', '01', 'M'), ('B2', 'G2', '02', 'L'), ('B3', 'G3', '03', 'S')",
                Environment.MachineName, Printer);
        }
    }
}
