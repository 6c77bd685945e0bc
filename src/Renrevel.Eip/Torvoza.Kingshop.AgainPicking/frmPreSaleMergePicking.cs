/*
 * Drives scan-and-print for pre-sale merged picking lists. Scanning a picking number loads its
 * goods rows into the grid. Each barcode or goods-label scan adds one to the ScannedQty of a
 * matching row and saves that row to the server, and once every row's ScannedQty equals its
 * Quantity the picking number may be queued for express-bill printing. A background thread polls
 * the shared PickingIDList under PickingIDLock and marshals each dequeued ID to the UI thread,
 * where Print checks quantities, order state and logistics, calls EPrint and can then call
 * ClickDelivery. The IsPrinting flag and the OperateStatus text on the first grid row decide which
 * print, reprint and delivery actions are allowed next.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using PluginManager;
using Torvoza.Common;
using Torvoza.Controls;
using Torvoza.Core;
using Torvoza.Eip;
using Torvoza.Fgs.Agent;
using Torvoza.Kingshop.Agent;
using Torvoza.Kingshop.Delivery;
using Torvoza.Kingshop.EWaybillPrint;
using Torvoza.Kingshop.EWaybillPrint.EPrintBusiness;
using Torvoza.Kingshop.EWaybillPrint.EPrintCommon;

namespace Torvoza.Kingshop.AgainPicking
{
    public partial class frmPreSaleMergePicking : DevExpress.XtraEditors.XtraForm, IPlugin
    {
        /// <summary>
        /// Scan mode for the current picking, loaded per warehouse in txtPickingNo_KeyDown;
        /// txtBarcode_KeyDown compares it with "3", "2" and "货品标签" to choose between the label
        /// lookup and the barcode lookup.
        /// </summary>
        private string type;
        /// <summary>
        /// FIFO of picking IDs waiting for printing; every Enqueue first checks Contains, so an ID
        /// is held at most once.
        /// </summary>
        private readonly Queue<string> PickingIDList = new Queue<string>();
        /// <summary>
        /// Held around every Enqueue and Dequeue on PickingIDList, because the poll thread and UI
        /// handlers both touch the queue.
        /// </summary>
        private readonly object PickingIDLock = "";
        /// <summary>
        /// Poll interval in milliseconds while the queue is empty or a print is running.
        /// </summary>
        private readonly int thPrintWorkSleepTime = 200;
        /// <summary>
        /// True only from just before EPrint until its finally block; the poll thread will not
        /// dequeue while it is set, and the print buttons enqueue instead of printing directly.
        /// </summary>
        private bool IsPrinting = false;
        /// <summary>
        /// Readonly and initialised to true, so the retail-order state check in Print always runs.
        /// </summary>
        private readonly bool IsCheckOrderState = true;
        /// <summary>
        /// Background poll thread running DoPrintWork; being a background thread, it does not keep
        /// the process alive after the UI exits.
        /// </summary>
        private readonly Thread printThread = null;
        /// <summary>
        /// When true, a label scan is accepted only if GoodsLabel has that LabelNo with LabelStatus
        /// = 2; reloaded with each picking number.
        /// </summary>
        private bool IsWare_ScanLabelMustCheckStatus;

        public frmPreSaleMergePicking()
        {
            // The poll thread is started here, but it calls Invoke only after an ID has been
            // queued, and IDs are queued only by scan or button handlers on the shown form.
            InitializeComponent();
            printThread = new Thread(DoPrintWork) { IsBackground = true, Name = "PrintWork" };
            printThread.Start();
            // Both switches are static, so they turn off cross-thread access detection for every
            // WinForms control and DevExpress data controller in the process, not just this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;

            // One handler persists both checkboxes, telling them apart by control Name. Because it
            // is attached before Load, the Checked assignments in Load also fire it and write the
            // loaded values back.
            chkPickCompletedPrintEBill.CheckedChanged += checkEdit_CheckedChanged;
            chkAutoDeliveryAfterPrint.CheckedChanged += checkEdit_CheckedChanged;
        }


        /// <summary>
        /// Runs until the form is disposed. Invoke blocks until Print finishes on the UI thread, so
        /// at most one queued print runs at a time.
        /// </summary>
        private void DoPrintWork()
        {
            while (!IsDisposed)
            {
                // Count is read outside the lock; only the Dequeue below is locked.
                if (PickingIDList.Count > 0 && !IsPrinting)
                {
                    string PickingID = string.Empty;
                    lock (PickingIDLock)
                    {
                        PickingID = PickingIDList.Dequeue();
                    }

                    // An empty ID is dropped and the loop re-checks the queue at once without
                    // sleeping.
                    if (string.IsNullOrEmpty(PickingID)) continue;
                    // Print reads and writes grid rows and controls, so it is marshalled onto the
                    // UI thread rather than run here.
                    Invoke((Action)(() => Print(PickingID)));
                }
                else
                {
                    Thread.Sleep(thPrintWorkSleepTime);
                }
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="PickingID"></param>
        private void Print(string PickingID)
        {
            // Status is written to the grid's bound table when its first row belongs to PickingID.
            // Otherwise the picking is reloaded into a local table that is not bound to the grid.
            DataTable dataTable = dgPickingGoods.DataSource as DataTable;
            if (dataTable == null) return;
            if (dataTable.Rows.Count == 0 || ConvertService.ConvertToString(dataTable.Rows[0]["PickingID"]) != PickingID)
            {
                //已切换拣货单：重新读取队列中的拣货单
                dataTable = KS2_Picking.FindPreSalePicking(PickingID).Result.Tables["KS2_Picking"];
                // The reloaded table gets the same display columns that txtPickingNo_KeyDown adds,
                // because the status writes below need them.
                dataTable.Columns.Add("OperateStatus", typeof(string));
                dataTable.Columns.Add("Msg", typeof(string));
            }

            // Header values such as RetailOrderID, LogisticsID and OperateStatus are read from and
            // written to the first row only.
            DataRow row = dataTable.Rows[0];
            string RetailOrderID = ConvertService.ConvertToString(row["RetailOrderID"]);

            // Totals over all rows. For example, rows with Quantity 2 and 1 and ScannedQty 2 and 0
            // give 3 against 2, so the print is refused with an error sound.
            int Quantity = ConvertService.ConvertToInt(dataTable.Compute("SUM(Quantity)", ""));
            int ScannedQty = ConvertService.ConvertToInt(dataTable.Compute("SUM(ScannedQty)", ""));
            if (Quantity != ScannedQty)
            {
                row["OperateStatus"] = "打印失败";
                row["Msg"] = "未拣货完成无法打印快递单";

                PlayAudio.Play(AudioType.AUDIO_ERROR);
                return;
            }

            //检查订单状态
            if (IsCheckOrderState)
            {
                // Distinct retail orders linked to this picking. Copy detaches the table from its
                // result DataSet, since a DataTable can belong to only one DataSet and is added to
                // a new one below.
                DataTable dtRetailOrder = KS2_Commons.GetCustomTableColumns("KS2_PickingOrders", "PickingID", PickingID, "DISTINCT RetailOrderID").Result.Tables[0].Copy();
                DataSet ds = new DataSet();
                ds.Tables.Add(dtRetailOrder);
                // Any row returned in ErrorData aborts printing with a message.
                DataSet OrderState = KS2_RetailOrderProcess.CheckRetailOrderData(ds, "0,5,3");
                if (OrderState.Tables["ErrorData"].Rows.Count > 0)
                {
                    row["OperateStatus"] = "打印失败";
                    row["Msg"] = "零售订单状态异常";
                    BusinessCommon.ShowMessage("零售订单状态异常", "提示", AudioType.AUDIO_ERROR);
                    return;
                }
            }

            // Printing needs a logistics company; EPrint repeats this check for its other callers.
            if (string.IsNullOrEmpty(ConvertService.ConvertToString(row["LogisticsID"])))
            {
                row["OperateStatus"] = "打印失败";
                row["Msg"] = "物流公司为空";
                BusinessCommon.ShowMessage("物流公司为空", "提示", AudioType.AUDIO_ERROR);
                return;
            }

            // The flag is set before the call and cleared in finally, so an exception from EPrint
            // cannot leave the poll thread blocked.
            row["OperateStatus"] = "正在打印";
            IsPrinting = true;
            Result eprintResult = null;
            try
            {
                // PrintViewWithFinish also makes EPrint mark the picking's express number as
                // finished after a successful print.
                eprintResult = EPrint(PickingID, row,
                    OperationMode.PrintViewWithFinish);
            }
            catch (Exception ex)
            {
                row["OperateStatus"] = "打印失败";
                row["Msg"] = ex.ToString();

                // The message text from the server decides between a "check the picking exists"
                // prompt and the full exception dialog.
                var msg = BusinessCommon.GetExceptionMessage(ex.Message);
                if (msg.Contains("没有查询到数据"))
                {
                    BusinessCommon.ShowMessage("请检查拣货单是否存在");
                }
                else
                {
                    Torvoza.Controls.ExceptionHelper.ShowMessage(msg, LanguageManager.GetLanguage("errprompt", "going_err"), ex.ToString());
                }
                return;
            }
            finally
            {
                IsPrinting = false;
            }

            //记录拣货单上回写的快递单号
            var bAutoDelivery = false;
            // Code 0 means success. The waybill is looked up by the first row's RetailOrderID, and
            // automatic delivery runs only when a waybill exists and the checkbox is ticked.
            if (eprintResult != null && eprintResult.Code == 0)
            {
                row["OperateStatus"] = "打印成功";
                row["Msg"] = "打印成功";

                DataSet eBill = KS2_ExpressEBill.GetExpressEBill(RetailOrderID);
                if (eBill.Tables[0].Rows.Count > 0)
                {
                    row["ExpressNo"] = ConvertService.ConvertToString(eBill.Tables[0].Rows[0]["WaybillCode"]);

                    if (chkAutoDeliveryAfterPrint.Checked)
                    {
                        bAutoDelivery = ClickDelivery(PickingID, false);
                    }
                }

                //检查拣货单
                DataSet dataSet = KS2_Picking.FindPreSalePicking(PickingID).Result;
                // Status is re-read from the server. If IsPrintExpress is false the status becomes
                // "分拣完成", so the message shown below is the Msg still reading "打印成功".
                if (dataSet.Tables[0].Rows.Count == 1)
                {
                    if (ConvertService.ConvertToBool(dataSet.Tables[0].Rows[0]["IsPrintExpress"]))
                    {
                        row["OperateStatus"] = "打印成功";
                    }
                    else
                    {
                        row["OperateStatus"] = "分拣完成";
                    }
                }
            }
            else
            {
                row["OperateStatus"] = "打印失败";
                row["Msg"] = eprintResult.Message;
            }

            // Any status other than "打印成功" shows Msg with an error sound. After a successful
            // automatic delivery, focus returns to the picking-number box for the next scan.
            if (ConvertService.ConvertToString(row["OperateStatus"]) != "打印成功")
            {
                BusinessCommon.ShowMessage(ConvertService.ConvertToString(row["Msg"]), "提示", AudioType.AUDIO_ERROR);
            }
            else
            {
                if (bAutoDelivery)
                {
                    txtPickingNo.Focus();
                    txtPickingNo.SelectAll();
                }
            }
        }

        private void frmPreSaleMergePicking_Load(object sender, EventArgs e)
        {
            // Fixed at 1 and read-only, matching the single-unit increment each successful scan
            // makes in txtBarcode_KeyDown.
            txtQuantity.Text = "1";
            txtQuantity.Properties.ReadOnly = true;

            // Restores both options from app settings; setting Checked triggers
            // checkEdit_CheckedChanged, which saves the same values again.
            chkPickCompletedPrintEBill.Checked = ConvertService.ConvertToBool(Torvoza.KingShop.BLL.Common.ReadAppSetting("PreSaleMergePicking_PickCompletedPrintEBill"));
            chkAutoDeliveryAfterPrint.Checked = ConvertService.ConvertToBool(Torvoza.KingShop.BLL.Common.ReadAppSetting("PreSaleMergePicking_AutoDeliveryAfterPrint"));
        }

        private void checkEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The cast assumes the handler is attached only to CheckEdit controls, as the
            // constructor does.
            CheckEdit checkEdit = (CheckEdit)sender;
            if (checkEdit.Name == "chkPickCompletedPrintEBill")
            {
                //保存设置
                Torvoza.KingShop.BLL.Common.SaveAppSetting("PreSaleMergePicking_PickCompletedPrintEBill", checkEdit.Checked.ToString());
            }

            else if (checkEdit.Name == "chkAutoDeliveryAfterPrint")
            {
                Torvoza.KingShop.BLL.Common.SaveAppSetting("PreSaleMergePicking_AutoDeliveryAfterPrint", checkEdit.Checked.ToString());
            }
        }

        private void txtPickingNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on Enter, which a scanner typically sends after the code.
            if (e.KeyCode != Keys.Return) return;
            if (txtPickingNo.Text.Trim() == "") return;
            try
            {
                string pickingID = txtPickingNo.Text.Trim();
                if (string.IsNullOrEmpty(pickingID))
                {
                    BusinessCommon.ShowMessage("请扫描拣货单号", "", AudioType.AUDIO_ERROR);
                    return;
                }

                //查找预售合并拣货单
                var resultDataSet = KS2_Picking.FindPreSalePicking(pickingID);
                // A negative Code clears the currently bound table in place, so the grid empties
                // without being rebound.
                if (resultDataSet.Code < 0)
                {
                    (dgPickingGoods.DataSource as DataTable)?.Clear();
                    BusinessCommon.ShowMessage(resultDataSet.Message);
                    return;
                }

                DataSet ds = resultDataSet.Result;
                // A missing table or an empty result is treated the same as an unknown picking
                // number.
                if (ds == null || ds.Tables["KS2_Picking"] == null || ds.Tables["KS2_Picking"].Rows.Count == 0)
                {
                    (dgPickingGoods.DataSource as DataTable)?.Clear();
                    BusinessCommon.ShowMessage("请检查拣货单是否存在");
                    return;
                }
                //增加前台显示列
                ds.Tables["KS2_Picking"].Columns.Add("OperateStatus", typeof(string));
                // Display-only columns that Print and the button handlers use for per-picking
                // status and messages.
                ds.Tables["KS2_Picking"].Columns.Add("Msg", typeof(string));
                //回写状态
                foreach (DataRow dr in ds.Tables["KS2_Picking"].Rows)
                {
                    // Rows already printed on the server start as "打印成功", so the print button
                    // refuses them while reprint and delivery accept them.
                    if (ConvertService.ConvertToBool(dr["IsPrintExpress"]))
                    {
                        dr["OperateStatus"] = "打印成功";
                    }
                }


                // Binding raises dgPickingGoods_DataSourceChanged, which sets the captions before
                // BestFitColumns sizes them.
                dgPickingGoods.DataSource = ds.Tables["KS2_Picking"];
                gvPickingGoods.BestFitColumns();


                // The warehouse-level option is used only when exactly one row matches; otherwise
                // the customer's KS2_CheckGoodsType option applies. Single quotes in the warehouse
                // number are doubled inside the filter literal.
                DataSet scanModeDs = Generic.GetTableData("ChannelOptions", "Data ", " and  Name = 'Ware_BillScanTextMode' and ChannelID = '" + ds.Tables["KS2_Picking"].Rows[0]["Warehouse_No"].ToString().Replace("'", "''") + "' ");
                if (scanModeDs.Tables[0].Rows.Count == 1)
                {
                    type = scanModeDs.Tables[0].Rows[0]["Data"].ToString();
                }
                else
                {
                    type = KS2_OptionsProcess.GetOptionsData(ds.Tables["KS2_Picking"].Rows[0]["KSCustomer_ID"].ToString(), "KS2_CheckGoodsType");
                }

                // Unlike the scan mode above, any number of matching rows is accepted here and the
                // first one is used.
                DataSet checkStatusDs = Generic.GetTableData("ChannelOptions", "Data ", " and  Name = 'Ware_ScanLabelMustCheckStatus' and ChannelID = '" + ds.Tables["KS2_Picking"].Rows[0]["Warehouse_No"].ToString().Replace("'", "''") + "' ");
                if (checkStatusDs.Tables[0].Rows.Count > 0)
                {
                    IsWare_ScanLabelMustCheckStatus = ConvertService.ConvertToBool(checkStatusDs.Tables[0].Rows[0]["Data"].ToString());
                }
                else
                {
                    IsWare_ScanLabelMustCheckStatus = false;
                }

                // Moves the operator on to scanning goods once the picking has loaded.
                txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                BusinessCommon.ShowMessage(ex.Message, "", AudioType.AUDIO_WARN);
            }
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) return;
            if (txtBarcode.Text.Trim() == "") return;
            // Scanning is ignored until a picking with rows is loaded.
            if (dgPickingGoods.DataSource == null || (dgPickingGoods.DataSource as DataTable).Rows.Count == 0)
                return;
            try
            {
                string barcode = txtBarcode.Text.Trim();
                // "1" selects the barcode path and "2" the label path. Mode "3" decides per scan
                // by whether GoodsLabel knows the code, and mode "2" always uses labels.
                string barcodeType = "1";
                if (type == "3")//允许交叉扫描
                {
                    DataSet labelds = GoodsLabel.SelectByID(barcode);
                    if (labelds.Tables[0].Rows.Count > 0)
                    {
                        barcodeType = "2";
                    }
                    else
                    {
                        barcodeType = "1";
                    }
                }
                if (type == "2")
                {
                    barcodeType = "2";
                }

                //检查是否扫描过
                string LabelNo = string.Empty;
                DataSet dataSet;
                if (type == "货品标签" || barcodeType == "2")
                {
                    //检查状态
                    if (IsWare_ScanLabelMustCheckStatus)
                    {
                        // Applies only when the warehouse option loaded with the picking is on.
                        DataSet CheckStatus = Generic.GetTableData("GoodsLabel", "LabelNo", " and LabelNo = '" + barcode.Replace("'", "''") + "' and LabelStatus = 2");
                        if (CheckStatus.Tables[0].Rows.Count == 0)
                        {
                            BusinessCommon.ShowMessage("标签状态须为“库存”才可进行扫描", "提示", AudioType.AUDIO_ERROR);
                            return;
                        }
                    }

                    // Labels already linked to this picking as a retail-order bill; the two filter
                    // values are comma-joined to match the two-column list.
                    DataTable dataTable = KS2_Commons.GetCustomTableColumns("GoodsLabelBill", "BillGoodsID,AccBillType", txtPickingNo.Text.Trim() + ",零售订单", "LabelNo").Result.Tables[0];
                    DataRow[] foundRows = dataTable.Select("LabelNo='" + barcode + "'");
                    if (foundRows.Length > 0)
                    {
                        //已经扫描处理返回
                        BusinessCommon.ShowMessage("此标签已被扫描，不能重复扫描", "提示", AudioType.AUDIO_ERROR);
                        return;
                    }
                    // LabelNo stays empty on the barcode path, which later decides whether a label
                    // link is saved.
                    if (!string.IsNullOrEmpty(barcode))
                    {
                        LabelNo = barcode;
                    }

                    dataSet = GoodsLabel.SelectByID(barcode);
                }
                else
                {
                    // An optional IReplaceBarcode plugin may rewrite the scanned code. The
                    // rewritten text is shown in the box, and a blank result ends the scan.
                    PluginManager.PluginManager pluginManager = new PluginManager.PluginManager();
                    object function = pluginManager.GetPluginFunction(typeof(IReplaceBarcode).Name);
                    IReplaceBarcode replacePlugin = (IReplaceBarcode)function;
                    if (replacePlugin != null)
                    {
                        barcode = replacePlugin.ReplaceBarcode(txtBarcode.Text.Trim());
                        txtBarcode.Text = barcode;
                        if (string.IsNullOrWhiteSpace(barcode)) return;
                    }

                    dataSet = KS2_Picking.FindByBarCode(barcode).Result;
                }

                //验证条形码
                if (dataSet != null && dataSet.Tables[0].Rows.Count != 0)
                {
                    // Matches grid rows by goods number, colour, length and size taken from the
                    // first record the label or barcode lookup returned.
                    DataRow[] drPickingGoods = (dgPickingGoods.DataSource as DataTable).Select(string.Format("GoodsNo = '{0}' and ColorID = '{1}' and Long = '{2}' and Size = '{3}'",
                        dataSet.Tables[0].Rows[0]["Goods_No"].ToString(), dataSet.Tables[0].Rows[0]["ColorID"].ToString(), dataSet.Tables[0].Rows[0]["Long"].ToString(), dataSet.Tables[0].Rows[0]["Size"].ToString()));
                    DataRow drPicGoods = null;
                    // Picks the first row that is not yet complete. With two rows for the same
                    // goods (Quantity 1 ScannedQty 1, Quantity 2 ScannedQty 0) the second row is
                    // chosen.
                    foreach (DataRow dr in drPickingGoods)
                    {
                        if (ConvertService.ConvertToInt(dr["Quantity"]) != ConvertService.ConvertToInt(dr["ScannedQty"]))
                        {
                            drPicGoods = dr;
                            break;
                        }
                    }
                    // No matching row means the goods are not on this picking; matching rows that
                    // are all complete give the "fully scanned" message instead.
                    if (drPickingGoods.Length == 0)
                    {
                        BusinessCommon.ShowMessage("输入的条形码错误", "", AudioType.AUDIO_ERROR);
                        return;
                    }
                    if (drPicGoods == null)
                    {
                        BusinessCommon.ShowMessage("此条码已完全扫描", "", AudioType.AUDIO_ERROR);
                        return;
                    }

                    if (!string.IsNullOrWhiteSpace(LabelNo))
                    {
                        // The label is linked to the picking before the scan itself is saved.
                        GoodsLabel.SaveGoodsLabelBill(LabelNo, txtPickingNo.Text.Trim(), "零售订单");
                    }
                    // Sends a one-row clone holding only the key columns; the server save is what
                    // records the scan.
                    DataSet ds = new DataSet();
                    ds.Tables.Add((dgPickingGoods.DataSource as DataTable).Clone());
                    DataRow dr1 = ds.Tables[0].NewRow();
                    dr1["PickingID"] = drPicGoods["PickingID"];
                    dr1["GoodsNo"] = drPicGoods["GoodsNo"];
                    dr1["ColorID"] = drPicGoods["ColorID"];
                    dr1["Long"] = drPicGoods["Long"];
                    dr1["Size"] = drPicGoods["Size"];

                    ds.Tables[0].Rows.Add(dr1);
                    KS2_Picking.SavePreSalePicking(ds);

                    // The local count rises only after SavePreSalePicking returns without
                    // throwing; an exception goes to the catch and leaves the row unchanged.
                    drPicGoods["ScannedQty"] = ConvertService.ConvertToInt(drPicGoods["ScannedQty"]) + 1;

                    //是否全部扫描
                    foreach (DataRow dr in (dgPickingGoods.DataSource as DataTable).Rows)
                    {
                        if (ConvertService.ConvertToInt(dr["Quantity"]) != ConvertService.ConvertToInt(dr["ScannedQty"]))
                        {
                            return;
                        }
                    }

                    //启用自动分拣，记录切换拣货单ID
                    if (chkPickCompletedPrintEBill.Checked)
                    {
                        // With automatic printing on, the completed picking is queued once for the
                        // poll thread to print.
                        lock (PickingIDLock)
                        {
                            if (!PickingIDList.Contains(txtPickingNo.Text))
                                PickingIDList.Enqueue(txtPickingNo.Text);
                        }
                    }

                    // Focus moves back to the picking-number box so the next picking can be
                    // scanned.
                    txtPickingNo.Focus();
                    txtPickingNo.SelectAll();
                }
                else
                {
                    BusinessCommon.ShowMessage("输入的条形码/货品标签不存在", "提示", AudioType.AUDIO_ERROR);
                    return;
                }
            }
            catch (Exception ex)
            {
                BusinessCommon.ShowMessage(ex.Message);
            }
            finally
            {
                // Clears the box on every path inside the try, including early returns and errors,
                // ready for the next scan.
                txtBarcode.Text = "";

            }
        }

        private void dgPickingGoods_DataSourceChanged(object sender, EventArgs e)
        {
            // Maps field names to the captions shown in the grid; columns not listed here are left
            // to GridViewSetCaption.
            Dictionary<string, string> dicFields = new Dictionary<string, string>
            {
                { "GoodsNo", "货号" },
                { "Goods_name", "商品名称" },
                { "ColorID", "颜色编号" },
                { "Color", "颜色" },
                { "Long", "内长" },
                { "Size", "尺码" },
                { "Quantity", "数量" },
                { "ScannedQty", "扫描数量" },
            };

            LanguageManager.GridViewSetCaption(gvPickingGoods, "", dicFields, true);
            // The grid is display-only; counts change only through scanning.
            gvPickingGoods.OptionsBehavior.Editable = false;
        }

        private void btnPrintEBill_Click(object sender, EventArgs e)
        {
            // All checks use the first row, which holds the status that Print and
            // txtPickingNo_KeyDown write.
            DataTable dataTable = dgPickingGoods.DataSource as DataTable;
            if (dataTable == null || dataTable.Rows.Count <= 0)
            {
                BusinessCommon.ShowMessage("请扫描拣货单号");
                return;
            }

            var pickingID = ConvertService.ConvertToString(dataTable.Rows[0]["PickingID"]);
            var logisticsID = ConvertService.ConvertToString(dataTable.Rows[0]["LogisticsID"]);
            if (string.IsNullOrEmpty(logisticsID))
            {
                BusinessCommon.ShowMessage("拣货单[" + pickingID + "]物流公司为空,不能打印");
                return;
            }

            var operateStatus = ConvertService.ConvertToString(dataTable.Rows[0]["OperateStatus"]);
            // Refuses pickings that are printing, printed or have failed delivery; those go
            // through reprint or delivery instead.
            if (operateStatus == "打印成功" || operateStatus == "正在打印" || operateStatus == "发货失败")
            {
                BusinessCommon.ShowMessage("拣货单[" + pickingID + "]已打印,不能重复打印");
                return;
            }

            //已在打印队列中
            if (PickingIDList.Contains(pickingID))
            {
                BusinessCommon.ShowMessage("已在打印列表中，请等待");
                return;
            }

            //没有正在打印且多线程打印启动中，直接打印
            if (!IsPrinting && printThread != null)
            {
                //挂起多线程打印
                //挂起多线程分拣完成打印
                printThread.Suspend();
                // When no print is running, the poll thread is suspended while Print runs directly
                // on the UI thread, and resumed in finally even if Print throws. If a print is
                // running, the ID is queued instead.
                try
                {
                    Print(pickingID);
                }
                finally
                {
                    printThread.Resume();
                }
            }
            else
            {
                lock (PickingIDLock)
                {
                    if (!PickingIDList.Contains(pickingID))
                        PickingIDList.Enqueue(pickingID);
                }
            }
        }

        /// <summary>
        /// Mirrors btnPrintEBill_Click but accepts only printed or delivery-failed pickings, then
        /// prints through the same Print and EPrint path.
        /// </summary>
        private void btnFreshPrintEBill_Click(object sender, EventArgs e)
        {
            DataTable dataTable = dgPickingGoods.DataSource as DataTable;
            if (dataTable == null || dataTable.Rows.Count <= 0)
            {
                BusinessCommon.ShowMessage("请扫描拣货单号");
                return;
            }

            var pickingID = ConvertService.ConvertToString(dataTable.Rows[0]["PickingID"]);
            var logisticsID = ConvertService.ConvertToString(dataTable.Rows[0]["LogisticsID"]);
            if (string.IsNullOrEmpty(logisticsID))
            {
                BusinessCommon.ShowMessage("拣货单[" + pickingID + "]物流公司为空,不能重新打印");
                return;
            }

            var operateStatus = ConvertService.ConvertToString(dataTable.Rows[0]["OperateStatus"]);
            // Only "打印成功" and "发货失败" count as printed here.
            if (operateStatus != "打印成功" && operateStatus != "发货失败")
            {
                BusinessCommon.ShowMessage("拣货单[" + pickingID + "]尚未打印,不能重新打印");
                return;
            }

            //已在打印队列中
            if (PickingIDList.Contains(pickingID))
            {
                BusinessCommon.ShowMessage("已在打印列表中，请等待");
                return;
            }

            //没有正在打印且多线程打印启动中，直接打印
            if (!IsPrinting && printThread != null)
            {
                //挂起多线程打印
                //挂起多线程分拣完成打印
                printThread.Suspend();
                // Same suspend, print and resume sequence as btnPrintEBill_Click.
                try
                {
                    Print(pickingID);
                }
                finally
                {
                    printThread.Resume();
                }
            }
            else
            {
                lock (PickingIDLock)
                {
                    if (!PickingIDList.Contains(pickingID))
                        PickingIDList.Enqueue(pickingID);
                }
            }
        }

        private void gvPickingGoods_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative handles are not data rows, so they get no colour.
            if (e.RowHandle > -1)
            {
                DataRow dr = gvPickingGoods.GetDataRow(e.RowHandle);
                int quantity = ConvertService.ConvertToInt(dr["Quantity"]);
                int scannedQty = ConvertService.ConvertToInt(dr["ScannedQty"]);
                // Partly scanned rows turn pale green and complete rows grey; unscanned rows keep
                // the default background. A row with Quantity 0 counts as complete and shows grey.
                if (quantity != scannedQty && scannedQty != 0)
                    e.Appearance.BackColor = Color.PaleGreen;
                if (quantity == scannedQty)
                {
                    e.Appearance.BackColor = Color.Gray;
                }
            }
        }
        /// <summary>
        /// 快递单打印
        /// </summary>
        /// <returns></returns>
        public Result EPrint(string PickingID, DataRow drOrder, Torvoza.Kingshop.EWaybillPrint.EPrintBusiness.OperationMode OpMode)
        {
            // On success ret is returned untouched; only the failure branches below set its Code
            // and Message.
            var ret = new Result();
            // The row's express type is used unless GetOtherEType returns a nonzero type for this
            // logistics name and warehouse.
            var eType = ConvertService.ConvertToInt(drOrder["EExpressType"]);
            var drLogisticsId = ConvertService.ConvertToString(drOrder["LogisticsId"]).Trim().TrimEnd();
            var drLogisticsName = ConvertService.ConvertToString(drOrder["LogisticsName"]).Trim().TrimEnd();
            if (string.IsNullOrWhiteSpace(drLogisticsId))
            {
                ret.Code = 1001;
                ret.Message = string.Format("拣货单[{0}]打印失败：物流公司为空，无法打印", PickingID);
                return ret;
            }

            var oType = Torvoza.Kingshop.EWaybillPrint.EPrintCommon.Common.GetOtherEType(drLogisticsName, 2, drOrder["Warehouse_No"]?.ToString());
            if (oType != 0)
            {
                eType = oType;
            }

            DataSet dataSet = new DataSet();
            EPrintControl ePrintControl = new EPrintControl();
            string eTypeExpress;
            // The factory returns the printer implementation and, through the out parameter, the
            // express-type code that selects the extra parameters below.
            EPrintBase ePrintBase = ePrintControl.CreatePrint(eType, drLogisticsId, drLogisticsName, out eTypeExpress);

            // For these codes an SFApiInfo table is passed to the server, built from app settings
            // plus order fields taken from drOrder.
            if (new string[] { "1", "3", "5", "9", "10", "12", "13", "16", "74" }.Contains(eTypeExpress))
            {
                DataTable tsSF = new DataTable("SFApiInfo");
                tsSF.Columns.Add("SFUrl");
                tsSF.Columns.Add("AccessCode");
                tsSF.Columns.Add("CheckWork");
                tsSF.Columns.Add("CustID");
                tsSF.Columns.Add("ExpressType");
                tsSF.Columns.Add("CodBank");

                tsSF.Columns.Add("OrderProductCode");
                tsSF.Columns.Add("PaymentTypeID");
                tsSF.Columns.Add("IsOnlyDeliveryPostFee");

                // For code "10", every app-setting key starting with "KuaiShou_" becomes an extra
                // column. The columns must exist before NewRow so the row can hold them.
                if (eTypeExpress == "10")
                {
                    foreach (string key in ConfigurationManager.AppSettings.Keys)
                    {
                        if (key.StartsWith("KuaiShou_"))
                        {
                            tsSF.Columns.Add(key);
                        }
                    }
                }

                var dr = tsSF.NewRow();
                dr["SFUrl"] = ConvertService.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["SFUrl"]);
                dr["AccessCode"] = ConvertService.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["AccessCode"]);
                dr["CheckWork"] = ConvertService.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["CheckWork"]);
                dr["CustID"] = ConvertService.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["CustID"]);
                dr["ExpressType"] = ConvertService.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["ExpressType"]);
                dr["CodBank"] = ConvertService.ConvertToString(System.Configuration.ConfigurationManager.AppSettings["CodBank"]);

                dr["OrderProductCode"] = ConvertService.ConvertToString(drOrder["OrderProductCode"]);
                dr["PaymentTypeID"] = ConvertService.ConvertToString(drOrder["PaymentTypeID"]);
                dr["IsOnlyDeliveryPostFee"] = drOrder["IsOnlyDeliveryPostFee"];

                // Fills the extra columns added above with the values of the same app-setting
                // keys.
                if (eTypeExpress == "10")
                {
                    foreach (string key in ConfigurationManager.AppSettings.Keys)
                    {
                        if (key.StartsWith("KuaiShou_"))
                        {
                            dr[key] = ConvertService.ConvertToString(System.Configuration.ConfigurationManager.AppSettings[key]);
                        }
                    }
                }

                tsSF.Rows.Add(dr);
                dataSet.Tables.Add(tsSF);
            }
            // Asks the server to fill in express-bill data for the picking; the dataset is empty
            // unless the block above added SFApiInfo.
            var dsResult = KS2_Picking.PickingFillExpressEBill(PickingID, drLogisticsId, eTypeExpress, dataSet);
            if (dsResult.Code == 0)
            {
                // The data is passed through Desensitization before it is printed.
                ePrintBase.Desensitization(dsResult.Result);
                // The printer is chosen by this machine's name and the logistics company.
                string printerName = KS2_RetailOrderExpressPrint.GetPrinterNameByOther(Environment.MachineName, drLogisticsId);
                var printResult = ePrintBase.Print(dsResult.Result, printerName, OpMode, drLogisticsId);
                // The express number is saved only after a successful print; its second argument
                // is true only for PrintViewWithFinish.
                if (printResult.Code == 0)
                {
                    //打印完成
                    KS2_Picking.SavePickingExpressNo(PickingID, OpMode == OperationMode.PrintViewWithFinish, GlobalObject.UserID);
                }
                else
                {
                    // Print and fill failures pass their Code and Message back, and Print shows
                    // the message.
                    ret.Code = printResult.Code;
                    ret.Message = printResult.Message;
                }
            }
            else
            {
                ret.Code = dsResult.Code;
                ret.Message = dsResult.Message;
            }

            return ret;
        }

        //发货
        private void BtnDelivery_Click(object sender, EventArgs e)
        {
            // Delivery uses the first grid row's picking and status, like the print buttons.
            DataTable dataTable = dgPickingGoods.DataSource as DataTable;
            if (dataTable == null || dataTable.Rows.Count <= 0)
            {
                BusinessCommon.ShowMessage("请扫描拣货单号");
                return;
            }

            var pickingID = ConvertService.ConvertToString(dataTable.Rows[0]["PickingID"]);
            var operateStatus = ConvertService.ConvertToString(dataTable.Rows[0]["OperateStatus"]);
            // Allowed only after a successful print or a failed delivery.
            if (operateStatus != "打印成功" && operateStatus != "发货失败")
            {
                BusinessCommon.ShowMessage("拣货单[" + pickingID + "]尚未打印,不能发货");
                return;
            }

            //已在发货队列中
            if (chkAutoDeliveryAfterPrint.Checked && PickingIDList.Contains(pickingID))
            {
                BusinessCommon.ShowMessage("已在发货列表中，请等待");
                return;
            }

            // Manual mode also reports already-shipped orders and shows a success message.
            ClickDelivery(pickingID, true);
        }

        //处理发货
        private bool ClickDelivery(string PickingID, bool isManual)
        {
            // Collects per-order failures; any row here makes the call return false.
            DataTable errorDataTable = new DataTable();
            errorDataTable.Columns.Add("RetailOrderID");
            errorDataTable.Columns.Add("Code", typeof(int));
            errorDataTable.Columns.Add("Msg");

            //获取零售订单
            DataTable dtRetailOrder = KS2_Commons.GetCustomTableColumns("KS2_PickingOrders", "PickingID", PickingID, "DISTINCT RetailOrderID").Result.Tables[0].Copy();
            // Distinct trimmed order IDs joined by commas, for example "A,B", used as a Like
            // filter.
            string retailOrderIds = string.Join(",", dtRetailOrder.AsEnumerable().Select(x => ConvertService.ConvertToString(x["RetailOrderID"]).Trim()).Distinct());

            //默认标记
            DataSet dataSet = BusinessCommon.GetFilterDataSet();
            DataTable dataTable = dataSet.Tables[0];

            BusinessCommon.AddFilter("RetailOrderIDs", retailOrderIds, (int)CompareType.Like, dataTable);
            // The CompareType column is removed from the filter table before
            // KS2_RetailOrderDelivery.Find is called.
            dataTable.Columns.Remove("CompareType");

            DataSet dsDelivery = KS2_RetailOrderDelivery.Find(dataSet, GlobalObject.UserID);
            // When nothing is deliverable this returns false before the viewer or the log below,
            // so those error rows are not shown.
            if (dsDelivery == null || dsDelivery.Tables[0].Rows.Count <= 0)
            {
                foreach (string RetailOrderID in retailOrderIds.Split(','))
                {
                    errorDataTable.Rows.Add(new object[] { RetailOrderID, -500, "没有可发货的数据" });
                }

                return false;
            }

            // Each order row gets Selected 1 or 0; the first failing check records its reason and
            // skips the remaining checks.
            foreach (DataRow dr in dsDelivery.Tables[0].Rows)
            {
                string retailOrderId = ConvertService.ConvertToString(dr["RetailOrderID"]);
                int orderStatusId = ConvertService.ConvertToInt(dr["OrderStatusID"]);
                int operateStatusId = ConvertService.ConvertToInt(dr["OperatorStatusID"]);

                //发货状态
                if (operateStatusId == (int)OperatorStatus.AlreadyShip)
                {
                    // Already-shipped orders are deselected in both modes but are reported only in
                    // manual mode, so automatic delivery skips them silently.
                    if (isManual)
                    {
                        errorDataTable.Rows.Add(new object[] { retailOrderId, -500, "已发货，不允许重复发货" });
                    }
                    dr["Selected"] = 0;
                    continue;
                }

                dr["Selected"] = 1;
                if (orderStatusId == (int)OrderStatus.OrderClose || orderStatusId == (int)OrderStatus.OrderLock)
                {
                    errorDataTable.Rows.Add(new object[] { retailOrderId, -500, "已关闭或锁定的订单不允许发货" });
                    dr["Selected"] = 0;
                    continue;
                }

                if (orderStatusId == (int)OrderStatus.OrderRefused || orderStatusId == (int)OrderStatus.OrderAssociateRefused
                    || orderStatusId == (int)OrderStatus.OrderStockOut)
                {
                    errorDataTable.Rows.Add(new object[] { retailOrderId, -500, "已取消的订单不允许发货" });
                    dr["Selected"] = 0;
                    continue;
                }

                if (ConvertService.ConvertToBool((dr["IsLock"])))
                {
                    errorDataTable.Rows.Add(new object[] { retailOrderId, -500, "已锁定的订单不允许发货" });
                    dr["Selected"] = 0;
                    continue;
                }

                // Orders still unhandled or only picking-completed are rejected.
                if (new int[] { (int)OperatorStatus.NoHandle, (int)OperatorStatus.PickingCompleted }.Contains(operateStatusId))
                {
                    errorDataTable.Rows.Add(new object[] { retailOrderId, -500, "订单操作状态异常，不允许发货" });
                    dr["Selected"] = 0;
                    continue;
                }

                //检查是否已经生成发货单
                DataTable dt1 = Generic.SelectTableDataByID("Delivery", "DeliveryID", "RetailOrderID", retailOrderId);
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    string deliveryId = ConvertService.ConvertToString(dt1.Rows[0]["DeliveryID"]).Trim();
                    if (deliveryId.Length > 0)
                    {
                        errorDataTable.Rows.Add(new object[] { retailOrderId, -500, "已生成发货单，不允许发货" });
                        dr["Selected"] = 0;
                    }
                }
            }

            // Only the rows that passed every check go to frmDelivery.ClickDelivery, which may add
            // its own errors to the same table by ref.
            var listdel = dsDelivery.Tables[0].Select("Selected=1");
            if (listdel.Length > 0)
            {
                //生成发货单逻辑
                frmDelivery.ClickDelivery(listdel, ref errorDataTable, false, false);
            }

            // Any error from the checks or from delivery shows a modal list, logs a copy under
            // "Delivery" and returns false.
            if (errorDataTable.Rows.Count > 0)
            {
                GridViewerForm viewer = new GridViewerForm(errorDataTable);
                viewer.Text = "发货异常";
                viewer.FieldListStrings = "RetailOrderID,Code,Msg";
                viewer.FieldCaptionListStrings = "零售订单号,异常编号,异常提示";
                viewer.ShowDialog();

                //记录日志
                DataSet errorSaveds = new DataSet();
                errorSaveds.Tables.Add(errorDataTable.Copy());
                KS2_RetailOrderExpressPrint.SaveExpressEBillPrintErrorLog(errorSaveds, "Delivery");
                return false;
            }
            else
            {
                // In automatic mode no message is shown here; Print refocuses the picking-number
                // box when this returns true.
                if (isManual)
                {
                    BusinessCommon.ShowMessage("发货成功！");
                    txtPickingNo.Focus();
                    txtPickingNo.SelectAll();
                    return true;
                }
            }

            return true;
        }
    }
}
