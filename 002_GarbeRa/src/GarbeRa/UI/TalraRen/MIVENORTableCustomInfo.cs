/*
 * Wraps a MIVENORTableCustom grid in a docked panel and exposes its columns, row data, selected
 * indexes and flags as pass-through properties. Mouse-down events on grid cells are relayed
 * outward through CellMouseDownEvent. AttachFillColumn chooses one column to stretch, and
 * ResizeFillColumn sets that column's width to whatever is left of the grid's client width. On
 * Load, any selected indexes already present are re-applied and the grid's row colours are
 * refreshed.
 */
namespace GarbeRa.UI.TalraRen
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using GarbeRa.UI.TalraRen.CustomControl;
    using GarbeRa.UI.Utils;

    public class MIVENORTableCustomInfo : UserControl
    {
        private IContainer components;
        private Panel panel2;
        private MIVENORTableCustom mivenorTableInfo;

        public List<DataGridViewTextBoxColumn> ListColumn
        {
            get
            {
                return this.mivenorTableInfo.ListColumn;
            }

            set
            {
                this.mivenorTableInfo.ListColumn = value;
            }
        }

        /// <summary>
        /// Reads and writes the same grid property as ListSelectedIndex below, so both names see
        /// the same list.
        /// </summary>
        public List<int> ListIndexSelected
        {
            get
            {
                return this.mivenorTableInfo.ListSelectedIndex;
            }

            set
            {
                this.mivenorTableInfo.ListSelectedIndex = value;
            }
        }

        public event DataGridViewCellMouseEventHandler CellMouseDownEvent;
        public List<List<string>> RowsData
        {
            get
            {
                return this.mivenorTableInfo.RowsData;
            }

            set
            {
                this.mivenorTableInfo.RowsData = value;
            }
        }

        public bool IsOneKey
        {
            get
            {
                return this.mivenorTableInfo.IsOneKey;
            }

            set
            {
                this.mivenorTableInfo.IsOneKey = value;
            }
        }

        public bool IsOrder
        {
            get
            {
                return this.mivenorTableInfo.IsOrder;
            }

            set
            {
                this.mivenorTableInfo.IsOrder = value;
            }
        }

        /// <summary>
        /// Write-only, and passed straight to the grid.
        /// </summary>
        public int FirstDisplayedIndex
        {
            set
            {
                this.mivenorTableInfo.FirstDisplayedIndex = value;
            }
        }
        /// <summary>
        /// -1 means no fill column, and ResizeFillColumn then does nothing. The minimum width
        /// defaults to 100 pixels.
        /// </summary>
        private int _fillColumnIndex = -1;
        private int _minFillWidth = 100;

        /// <summary>
        /// The 25-pixel heights from InitializeComponent are replaced by FunctionUtils.GetPixel
        /// values. The grid's mouse-down event is hooked once here for the life of the control.
        /// </summary>
        public MIVENORTableCustomInfo()
        {
            this.InitializeComponent();
            this.mivenorTableInfo.RowTemplate.Height = FunctionUtils.GetPixel(25, this.mivenorTableInfo, true, null, true);
            this.mivenorTableInfo.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this.mivenorTableInfo, true, null, true);
            this.mivenorTableInfo.CellMouseDownEvent += new DataGridViewCellMouseEventHandler(this.MIVENORTableCustomInfo_CellMouseDownEvent);
        }

        /// <summary>
        /// Resizes right away. The width is set once per call, so callers must call
        /// ResizeFillColumn again after the control resizes or its columns change.
        /// </summary>
        public void AttachFillColumn(int fillColumnIndex, int minWidth = 100)
        {
            this._fillColumnIndex = fillColumnIndex;
            this._minFillWidth = minWidth;
            this.ResizeFillColumn();
        }

        /// <summary>
        /// It returns early when there is no grid, no fill column, or the index is past the last
        /// column.
        /// </summary>
        public void ResizeFillColumn()
        {
            var mivenorTable = this.mivenorTableInfo;
            if (mivenorTable is null) return;
            if (this._fillColumnIndex < 0) return;
            if (mivenorTable.Columns.Count <= this._fillColumnIndex) return;

            // Adds up the widths of all the other columns, then the row headers if they are shown,
            // then one vertical scrollbar width if the grid has a visible VScrollBar child.
            int otherWidths = 0;
            for (int i = 0; i < mivenorTable.Columns.Count; i ++)
            {
                if (i != this._fillColumnIndex) otherWidths += mivenorTable.Columns[i].Width;
            }
            if (mivenorTable.RowHeadersVisible) otherWidths += mivenorTable.RowHeadersWidth;
            foreach (Control ctrl in mivenorTable.Controls)
            {
                if (ctrl is VScrollBar vsb && vsb.Visible)
                {
                    otherWidths += SystemInformation.VerticalScrollBarWidth;
                    break;
                }
            }

            const int padding = 3;
            // Example: client width 301, other columns 120 + 80, no row headers, and a visible
            // scrollbar of 17 gives 301 - 217 - 3 = 81, which is raised to the minimum of 100.
            int newWidth = mivenorTable.ClientSize.Width - otherWidths - padding;
            if (newWidth < this._minFillWidth) newWidth = this._minFillWidth;
            // The result can only be 0 or less when the minimum width is 0 or less. In that case
            // the column keeps its current width.
            if (newWidth > 0)
            {
                mivenorTable.Columns[this._fillColumnIndex].Width = newWidth;
            }
        }

        public List<int> ListSelectedIndex
        {
            get
            {
                return this.mivenorTableInfo.ListSelectedIndex;
            }

            set
            {
                this.mivenorTableInfo.ListSelectedIndex = value;
            }
        }

        /// <summary>
        /// Relays the event with the grid itself as sender, and drops calls with a null sender or
        /// null arguments.
        /// </summary>
        public void MIVENORTableCustomInfo_CellMouseDownEvent(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (sender is null || e is null)
            {
                return;
            }

            this.CellMouseDownEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Assigns the grid's selected-index list back through its setter and recolours the rows.
        /// This happens only when the list is non-empty.
        /// </summary>
        private void MIVENORTableCustomInfo_Load(object sender, System.EventArgs e)
        {
            if (this.ListIndexSelected.Count > 0)
            {
                this.mivenorTableInfo.ListSelectedIndex = this.ListIndexSelected;
                this.mivenorTableInfo.setBackColorTableInfo();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.panel2 = new Panel();
            this.mivenorTableInfo = new MIVENORTableCustom();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)this.mivenorTableInfo).BeginInit();
            this.SuspendLayout();

            // panel2
            this.panel2.Controls.Add(this.mivenorTableInfo);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(301, 290);
            this.panel2.TabIndex = 1;

            // mivenorTableInfo
            this.mivenorTableInfo.AllowUserToAddRows = false;
            this.mivenorTableInfo.AllowUserToDeleteRows = false;
            this.mivenorTableInfo.AllowUserToResizeRows = false;
            this.mivenorTableInfo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.mivenorTableInfo.BackgroundColor = Color.White;
            this.mivenorTableInfo.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            headerCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            headerCellStyle.ForeColor = Color.White;
            headerCellStyle.SelectionBackColor = Color.FromArgb(76, 92, 129);
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.mivenorTableInfo.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.mivenorTableInfo.ColumnHeadersHeight = 25;
            this.mivenorTableInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
            defaultCellStyle.SelectionForeColor = Color.Black;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.mivenorTableInfo.DefaultCellStyle = defaultCellStyle;
            this.mivenorTableInfo.Dock = DockStyle.Fill;
            this.mivenorTableInfo.EnableHeadersVisualStyles = false;
            this.mivenorTableInfo.Location = new Point(0, 0);
            this.mivenorTableInfo.Name = "mivenorTableInfo";
            this.mivenorTableInfo.ReadOnly = true;
            this.mivenorTableInfo.RowHeadersVisible = false;
            this.mivenorTableInfo.RowTemplate.Height = 25;
            this.mivenorTableInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.mivenorTableInfo.Size = new Size(301, 290);
            this.mivenorTableInfo.TabIndex = 0;

            // MIVENORTableCustomInfo
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel2);
            this.Name = "MIVENORScriptInfo";
            this.Size = new Size(301, 290);
            this.Load += new System.EventHandler(this.MIVENORTableCustomInfo_Load);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)this.mivenorTableInfo).EndInit();
            this.ResumeLayout(false);
        }
    }
}
