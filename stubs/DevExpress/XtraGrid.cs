// Stand-in for DevExpress.XtraGrid (not served by any registry here): a grid on the WinForms DataGridView
// whose view gives the row style, the data row of a row handle, best-fit columns and column captions.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            AllowUserToAddRows = false;
        }

        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private readonly DataGridViewColumn column;

        public GridColumn(DataGridViewColumn column)
        {
            this.column = column;
        }

        public string FieldName => column.DataPropertyName;
        public string Caption { get => column.HeaderText; set => column.HeaderText = value; }
        public bool Visible { get => column.Visible; set => column.Visible = value; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowStyleEventArgs
    {
        public RowStyleEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class GridView : BaseView
    {
        private GridControl gridControl;

        public event RowStyleEventHandler RowStyle;

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                gridControl = value;
                OptionsBehavior.Grid = value;
                value.RowPrePaint += (sender, e) =>
                {
                    var args = new RowStyleEventArgs(e.RowIndex);
                    RowStyle?.Invoke(this, args);
                    var style = value.Rows[e.RowIndex].DefaultCellStyle;
                    if (style.BackColor != args.Appearance.BackColor) style.BackColor = args.Appearance.BackColor;
                };
            }
        }

        public List<GridColumn> Columns => gridControl.Columns.Cast<DataGridViewColumn>().Select(c => new GridColumn(c)).ToList();

        /// <summary>
        /// An out-of-range or negative handle throws here, unlike DevExpress, where GetDataRow
        /// returns null for a handle without a data row.
        /// </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            return (gridControl.Rows[rowHandle].DataBoundItem as DataRowView)?.Row;
        }

        public void BestFitColumns()
        {
            gridControl.AutoResizeColumns();
        }
    }

    public class GridViewAppearances
    {
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
    }

    /// <summary>
    /// This stub stores both options but ignores them; in DevExpress, ColumnAutoWidth stretches
    /// columns to the view width and ShowGroupPanel shows the group-by panel.
    /// </summary>
    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; }
        public bool ShowGroupPanel { get; set; }
    }

    public class GridOptionsBehavior
    {
        internal GridControl Grid;

        public bool Editable { get => !Grid.ReadOnly; set => Grid.ReadOnly = !value; }
    }
}
