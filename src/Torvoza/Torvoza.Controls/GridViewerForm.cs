/*
 * Shows a DataTable read-only in a form. The constructor stores the table and adds a grid. OnLoad
 * adds one text column for each name in FieldListStrings, captioned from FieldCaptionListStrings,
 * and then binds the table, so both properties must be set before the form loads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Torvoza.Controls
{
    /// <summary>
    /// 表格查看窗口：按 FieldListStrings 显示列，标题取 FieldCaptionListStrings（都以逗号分隔）
    /// </summary>
    public class GridViewerForm : XtraForm
    {
        private readonly DataTable table;
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false };

        public GridViewerForm(DataTable table)
        {
            this.table = table;
            ClientSize = new Size(600, 360);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(grid);
        }

        public string FieldListStrings { get; set; }
        public string FieldCaptionListStrings { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            string[] fields = FieldListStrings.Split(',');
            string[] captions = FieldCaptionListStrings.Split(',');
            // Captions pair with fields by position; fewer captions than fields throws
            // IndexOutOfRangeException, and a null property throws on Split.
            for (int i = 0; i < fields.Length; i++)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = fields[i], DataPropertyName = fields[i], HeaderText = captions[i], AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            // Because AutoGenerateColumns is off, table columns that are not listed stay out of
            // the grid.
            grid.DataSource = table;
            base.OnLoad(e);
        }
    }
}
