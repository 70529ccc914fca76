/*
 * A read-only, full-row-select grid that tracks one highlighted row by index and shows it through
 * per-row colors rather than through the grid's own selection. A mouse down or double-click on a
 * cell stores that row's index, and setBackColorTableInfo then recolors every row. Moving the
 * mouse with the left button held clears the selection and repaints the stored row, so a drag
 * leaves the same row highlighted. Setting DataSource binds the data, then relabels the first
 * three columns and sets them to fill. Handle creation applies the default look.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    internal class MIVENORTableInfoOneKey : DataGridView
    {
        /// <summary>
        /// Raised at the end of the CellMouseDown handler with the original sender and arguments,
        /// after SelectedIndex and the row colors are already updated.
        /// </summary>
        public event DataGridViewCellMouseEventHandler CellMouseDownEvent;

        /// <summary>
        /// The value -1 means no row. The setter does not range-check it; an out-of-range value
        /// matches no row in setBackColorTableInfo, so every row turns white.
        /// </summary>
        private int _selectedIndex = -1;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // Assigning repaints every row at once, so setting -1 clears the highlight.
                _selectedIndex = value;
                this.setBackColorTableInfo();
            }

        }

        /// <summary>
        /// Needs at least one column. Setting it turns off auto-sizing so the width holds; the Fill
        /// mode set by DataSource would otherwise override it.
        /// </summary>
        public int ColumnFirstWidth
        {
            get => base.Columns[0].Width;
            set
            {
                base.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                base.Columns[0].Width = value;
            }
        }

        /// <summary>
        /// Needs at least two columns and turns off auto-sizing for the same reason as
        /// ColumnFirstWidth.
        /// </summary>
        public int ColumnSecondWidth
        {
            get => base.Columns[1].Width;
            set
            {
                base.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                base.Columns[1].Width = value;
            }
        }

        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                // The data is bound first so that the columns exist before their headers are set.
                // A null value returns early and leaves the headers untouched.
                base.DataSource = value;

                if (value == null)
                {
                    return;
                }

                // Assumes the bound source yields at least three columns; with fewer, these
                // indexes throw.
                base.Columns[0].HeaderText = Languages.Common_FieldName;
                base.Columns[1].HeaderText = Languages.Common_DataType;
                base.Columns[2].HeaderText = Languages.Common_Format;
                base.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                base.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                base.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                base.AllowUserToResizeColumns = true;
            }
        }
        /// <summary>
        /// These colors are used for the stored row while dragging and match the gray literal in
        /// setBackColorTableInfo.
        /// </summary>
        private Color _backColorRow = Color.FromArgb(232, 234, 239);
        private Color _backSelectionColorRow = Color.FromArgb(232, 234, 239);
        public MIVENORTableInfoOneKey()
        {
            this.CellMouseDown += MIVENORTableInfoOneKey_CellMouseDown;
            this.MouseMove += MIVENORTableInfoOneKey_MouseMove;
        }

        private void _cbAll_MouseHover(object sender, EventArgs e)
        {
            var cb = (CheckBox)sender;
        }

        private void MIVENORTableInfoOneKey_MouseMove(object? sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Clears any rows the drag selected, then resets every row to white before
                // restoring the stored row.
                this.ClearSelection();

                for (int i = 0; i < this.Rows.Count; i++)
                {
                    this.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    this.Rows[i].DefaultCellStyle.SelectionBackColor = Color.White;
                }
                // Skips -1 and any index left stale after rows were removed.
                if (_selectedIndex >= 0 && _selectedIndex < this.Rows.Count)
                {
                    this.Rows[_selectedIndex].Selected = true;
                    this.Rows[_selectedIndex].DefaultCellStyle.BackColor = _backColorRow;
                    this.Rows[_selectedIndex].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;

                }
            }
        }

        private void MIVENORTableInfoOneKey_CellMouseDown(object? sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex is -1 when a column header is clicked, so a header click clears the
            // highlight.
            this.ClearSelection();
            _selectedIndex = e.RowIndex;
            this.setBackColorTableInfo();
            this.CellMouseDownEvent?.Invoke(sender,e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Styles are applied once the handle exists. Only rows present at that moment get the
            // adjusted height.
            SetDefaultProperties();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;


            // Draws a 2-pixel frame along the control's edge on top of the base painting.
            Pen pen = new(SystemColors.ControlDark, 2);
            g.DrawRectangle(pen, 0, 0, this.Width, this.Height);
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            // Without this call, binding leaves a row selected, which would show beside the
            // color-based highlight.
            this.ClearSelection();
        }

        private void SetDefaultProperties()
        {
            this.EnableHeadersVisualStyles = false;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.ScrollBars = ScrollBars.Both;
            this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            this.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            this.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this, true, null, true);
            // Matching the header's selection color to its back color keeps a selected header from
            // changing color.
            this.ColumnHeadersDefaultCellStyle.SelectionBackColor = this.ColumnHeadersDefaultCellStyle.BackColor;
            this.ColumnWidthChanged += MIVENORTableInfoOneKey_ColumnWidthChanged;
            this.CellDoubleClick += MIVENORTableInfoOneKey_CellDoubleClick;
            this.RowHeadersVisible = false;
            this.AllowUserToResizeRows = false;
            this.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.DefaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
            this.DefaultCellStyle.SelectionForeColor = Color.Black;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.BackgroundColor = Color.White;
            this.ReadOnly = true;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // The first row's height passes through GetPixel and is applied to every row, so all
            // rows share one height. An empty grid skips this step.
            if (this.Rows.Count > 0)
            {
                int rowHeight = FunctionUtils.GetPixel(this.Rows[0].Height, this, true, null, true);
                foreach(DataGridViewRow row in this.Rows)
                {
                    row.Height = rowHeight;
                }
            }
        }

        private void MIVENORTableInfoOneKey_CellDoubleClick(object? sender, DataGridViewCellEventArgs e)
        {
            // Moves the highlight like a mouse down but does not raise CellMouseDownEvent.
            this._selectedIndex = e.RowIndex;
            this.setBackColorTableInfo();
        }

        private void MIVENORTableInfoOneKey_ColumnWidthChanged(object? sender, DataGridViewColumnEventArgs e)
        {
            // Runs only when the first two columns both have fixed widths, as after
            // ColumnFirstWidth and ColumnSecondWidth are set. The first column then gets a minimum
            // width of GetPixel(30, ...).
            if (Columns.Count > 0 && this.Rows.Count > 0 && this.Columns[0].AutoSizeMode == DataGridViewAutoSizeColumnMode.None && this.Columns[1].AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
            {
                this.Columns[0].MinimumWidth = FunctionUtils.GetPixel(30, this, true, null, true);
            }
        }

        /// <summary>
        /// For example, with 3 rows and _selectedIndex 1, row 1 gets gray back and selection colors
        /// and rows 0 and 2 get white. Every row's text is set to opaque black. Setting
        /// SelectionBackColor as well keeps a row the grid marks as selected from showing a
        /// different color.
        /// </summary>
        public void setBackColorTableInfo()
        {
            for (int i = 0; i < this.Rows.Count; i++)
            {

                if (i == _selectedIndex)
                {
                    this.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(232, 234, 239);
                    this.Rows[i].DefaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
                    this.Rows[i].DefaultCellStyle.ForeColor = Color.FromArgb(255, 0, 0, 0);
                }
                else
                {
                    this.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    this.Rows[i].DefaultCellStyle.SelectionBackColor = Color.White;
                    this.Rows[i].DefaultCellStyle.ForeColor = Color.FromArgb(255, 0, 0, 0);

                }
            }
        }

    }
}
