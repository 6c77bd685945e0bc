namespace Torvoza.Kingshop.AgainPicking
{
    partial class frmPreSaleMergePicking
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.chkPickCompletedPrintEBill = new DevExpress.XtraEditors.CheckEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.label3 = new System.Windows.Forms.Label();
            this.txtQuantity = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBarcode = new DevExpress.XtraEditors.TextEdit();
            this.txtPickingNo = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.dgPickingGoods = new Torvoza.Controls.DevGridControl();
            this.gvPickingGoods = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnFreshPrintEBill = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrintEBill = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelivery = new DevExpress.XtraEditors.SimpleButton();
            this.chkAutoDeliveryAfterPrint = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPickCompletedPrintEBill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPickingNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPickingGoods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPickingGoods)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoDeliveryAfterPrint.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel1.Controls.Add(this.groupControl2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupControl3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1246, 613);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.chkAutoDeliveryAfterPrint);
            this.groupControl2.Controls.Add(this.chkPickCompletedPrintEBill);
            this.groupControl2.Controls.Add(this.label6);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.Location = new System.Drawing.Point(1029, 3);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(214, 169);
            this.groupControl2.TabIndex = 3;
            this.groupControl2.Text = "扫描设置";
            // 
            // chkPickCompletedPrintEBill
            // 
            this.chkPickCompletedPrintEBill.EditValue = true;
            this.chkPickCompletedPrintEBill.Location = new System.Drawing.Point(28, 30);
            this.chkPickCompletedPrintEBill.Name = "chkPickCompletedPrintEBill";
            this.chkPickCompletedPrintEBill.Properties.Caption = "分拣完成打印快递单";
            this.chkPickCompletedPrintEBill.Size = new System.Drawing.Size(166, 19);
            this.chkPickCompletedPrintEBill.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 11F);
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(25, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(169, 86);
            this.label6.TabIndex = 2;
            this.label6.Text = "列表背景颜色说明：\n白色：未扫描\n灰色：货号已完全扫描\n浅绿：货号部分扫描";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.txtQuantity);
            this.groupControl1.Controls.Add(this.label5);
            this.groupControl1.Controls.Add(this.txtBarcode);
            this.groupControl1.Controls.Add(this.txtPickingNo);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1020, 169);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "扫描区域";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 11F);
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(567, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(421, 59);
            this.label3.TabIndex = 8;
            this.label3.Text = "注意：此模块扫描的拣货单需满足以下条件\n1.拣货单关联的零售订单必须是预售直发或预售自提产生的；\n2.拣货单关联的零售订单收货人信息要一致。";
            // 
            // txtQuantity
            // 
            this.txtQuantity.Location = new System.Drawing.Point(426, 130);
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.Size = new System.Drawing.Size(100, 20);
            this.txtQuantity.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(423, 106);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 14);
            this.label5.TabIndex = 6;
            this.label5.Text = "扫描数量";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(17, 108);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBarcode.Properties.Appearance.Options.UseFont = true;
            this.txtBarcode.Size = new System.Drawing.Size(368, 42);
            this.txtBarcode.TabIndex = 3;
            this.txtBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarcode_KeyDown);
            // 
            // txtPickingNo
            // 
            this.txtPickingNo.Location = new System.Drawing.Point(17, 46);
            this.txtPickingNo.Name = "txtPickingNo";
            this.txtPickingNo.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPickingNo.Properties.Appearance.Options.UseFont = true;
            this.txtPickingNo.Size = new System.Drawing.Size(368, 42);
            this.txtPickingNo.TabIndex = 2;
            this.txtPickingNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPickingNo_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "条形码/货品标签";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "拣货单号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupControl3
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupControl3, 2);
            this.groupControl3.Controls.Add(this.tableLayoutPanel2);
            this.groupControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl3.Location = new System.Drawing.Point(3, 178);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(1240, 392);
            this.groupControl3.TabIndex = 2;
            this.groupControl3.Text = "拣货明细";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.dgPickingGoods, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(2, 22);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 368F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1236, 368);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // dgPickingGoods
            // 
            this.dgPickingGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPickingGoods.Location = new System.Drawing.Point(3, 3);
            this.dgPickingGoods.MainView = this.gvPickingGoods;
            this.dgPickingGoods.Name = "dgPickingGoods";
            this.dgPickingGoods.Size = new System.Drawing.Size(1230, 362);
            this.dgPickingGoods.TabIndex = 0;
            this.dgPickingGoods.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPickingGoods});
            this.dgPickingGoods.DataSourceChanged += new System.EventHandler(this.dgPickingGoods_DataSourceChanged);
            // 
            // gvPickingGoods
            // 
            this.gvPickingGoods.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvPickingGoods.GridControl = this.dgPickingGoods;
            this.gvPickingGoods.Name = "gvPickingGoods";
            this.gvPickingGoods.OptionsView.ColumnAutoWidth = false;
            this.gvPickingGoods.OptionsView.ShowGroupPanel = false;
            this.gvPickingGoods.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvPickingGoods_RowStyle);
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.btnDelivery);
            this.panel1.Controls.Add(this.btnFreshPrintEBill);
            this.panel1.Controls.Add(this.btnPrintEBill);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 576);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1240, 34);
            this.panel1.TabIndex = 4;
            // 
            // btnFreshPrintEBill
            // 
            this.btnFreshPrintEBill.Location = new System.Drawing.Point(126, 6);
            this.btnFreshPrintEBill.Name = "btnFreshPrintEBill";
            this.btnFreshPrintEBill.Size = new System.Drawing.Size(88, 23);
            this.btnFreshPrintEBill.TabIndex = 1;
            this.btnFreshPrintEBill.Text = "快递单重打印";
            this.btnFreshPrintEBill.Click += new System.EventHandler(this.btnFreshPrintEBill_Click);
            // 
            // btnPrintEBill
            // 
            this.btnPrintEBill.Location = new System.Drawing.Point(17, 6);
            this.btnPrintEBill.Name = "btnPrintEBill";
            this.btnPrintEBill.Size = new System.Drawing.Size(88, 23);
            this.btnPrintEBill.TabIndex = 0;
            this.btnPrintEBill.Text = "快递单打印";
            this.btnPrintEBill.Click += new System.EventHandler(this.btnPrintEBill_Click);
            // 
            // btnDelivery
            // 
            this.btnDelivery.Location = new System.Drawing.Point(235, 6);
            this.btnDelivery.Name = "btnDelivery";
            this.btnDelivery.Size = new System.Drawing.Size(88, 23);
            this.btnDelivery.TabIndex = 2;
            this.btnDelivery.Text = "发货";
            this.btnDelivery.Click += new System.EventHandler(this.BtnDelivery_Click);
            // 
            // chkAutoDeliveryAfterPrint
            // 
            this.chkAutoDeliveryAfterPrint.Location = new System.Drawing.Point(28, 55);
            this.chkAutoDeliveryAfterPrint.Name = "chkAutoDeliveryAfterPrint";
            this.chkAutoDeliveryAfterPrint.Properties.Caption = "打印完成自动发货";
            this.chkAutoDeliveryAfterPrint.Size = new System.Drawing.Size(166, 19);
            this.chkAutoDeliveryAfterPrint.TabIndex = 4;
            // 
            // frmPreSaleMergePicking
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1246, 613);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmPreSaleMergePicking";
            this.Text = "预售合并打单";
            this.Load += new System.EventHandler(this.frmPreSaleMergePicking_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkPickCompletedPrintEBill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPickingNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgPickingGoods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPickingGoods)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoDeliveryAfterPrint.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.TextEdit txtBarcode;
        private DevExpress.XtraEditors.TextEdit txtPickingNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit txtQuantity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.CheckEdit chkPickCompletedPrintEBill;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Torvoza.Controls.DevGridControl dgPickingGoods;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPickingGoods;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SimpleButton btnFreshPrintEBill;
        private DevExpress.XtraEditors.SimpleButton btnPrintEBill;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.CheckEdit chkAutoDeliveryAfterPrint;
        private DevExpress.XtraEditors.SimpleButton btnDelivery;
    }
}
