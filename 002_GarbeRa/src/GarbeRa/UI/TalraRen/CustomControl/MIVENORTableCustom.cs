/*
 * A read-only, full-row-select grid that keeps its own list of "selected" row indices and shows
 * them by row colour instead of the built-in selection. A mouse-down on a cell clears the grid's
 * own selection and updates that list. In single mode (IsOneKey) the list is replaced by the
 * clicked row; otherwise the clicked row is toggled in or out. The rows are then recoloured and
 * the click is passed on through CellMouseDownEvent. When IsOrder is set, the first cell of each
 * selected row shows its 1-based position in the list.
 */
using GarbeRa.Services.Utils;
using GarbeRa.UI.Utils;
using System.Drawing.Drawing2D;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    internal class MIVENORTableCustom : DataGridView
    {
        /// <summary>
        /// Row indices in click order, shared by the mouse handler and setBackColorTableInfo;
        /// replacing the list through ListSelectedIndex recolours the rows at once.
        /// </summary>
        private List<int> _listSelectedIndex = new List<int>();
        /// <summary>
        /// When true a click replaces the selection with one row; when false each click toggles the
        /// clicked row.
        /// </summary>
        private bool _isOneKey = false;
        /// <summary>
        /// When true setBackColorTableInfo overwrites column 0 with selection order numbers.
        /// </summary>
        private bool _isOrder = false;
        private List<DataGridViewTextBoxColumn> _listColumn = new List<DataGridViewTextBoxColumn>();
        public List<List<string>> _rowsData = new List<List<string>>();

        /// <summary>
        /// Raised after the internal selection list and colours are already updated, so handlers
        /// read the new ListSelectedIndex.
        /// </summary>
        public event DataGridViewCellMouseEventHandler CellMouseDownEvent;

        public List<int> ListSelectedIndex
        {
            get
            {
                return _listSelectedIndex;
            }
            set
            {
                _listSelectedIndex = value;
                setBackColorTableInfo();
            }
        }

        public bool IsOneKey
        {
            get { return _isOneKey; }
            set
            {
                _isOneKey = value;
            }
        }

        public bool IsOrder
        {
            get { return _isOrder; }
            set
            {
                _isOrder = value;
                // Needs at least one column, so ListColumn must be assigned before this property.
                Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
        }

        public List<List<string>> RowsData
        {
            get { return _rowsData; }
            set
            {
                _rowsData = value;

                // Rows are rebuilt positionally while ListSelectedIndex is kept, so old indices
                // now mark whichever new rows sit at those positions.
                Rows.Clear();

                for (int i = 0; i < RowsData.Count; i++)
                {
                    Rows.Add(_rowsData[i].ToArray());
                }
                setBackColorTableInfo();
            }
        }

        public int FirstDisplayedIndex
        {
            set { FirstDisplayedScrollingRowIndex = value; }
        }

        /// <summary>
        /// Replacing the column list removes every existing column and disables header-click
        /// sorting, so row indices in the selection list keep matching display order.
        /// </summary>
        public List<DataGridViewTextBoxColumn> ListColumn
        {
            get { return _listColumn; }
            set
            {
                _listColumn = value;
                Columns.Clear();

                for (int i = 0; i < _listColumn.Count; i++)
                {
                    Columns.Add(_listColumn[i]);
                    Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                AllowUserToResizeColumns = true;
            }
        }

        public MIVENORTableCustom()
        {
            AutoGenerateColumns = false;
            CellMouseDown += MIVENORTableCustomInfo_CellMouseDown;
        }

        private void _cbAll_MouseHover(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
        }

        private void MIVENORTableCustomInfo_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clearing the built-in selection leaves row colour to come only from the row styles
            // that setBackColorTableInfo sets.
            ClearSelection();
            // Header clicks arrive with RowIndex -1 and leave the list unchanged, but rows are
            // still recoloured and the event still fires.
            MIVENORTableCustomInfo_HandleSelectedIndex(e.RowIndex);
            setBackColorTableInfo();
            CellMouseDownEvent?.Invoke(sender, e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Styling is applied once the window handle exists; the row-height pass inside only
            // reaches rows added before that point.
            SetDefaultProperties();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            Pen leftRightPen = new Pen(SystemColors.ControlDark, 2);
            g.DrawRectangle(leftRightPen, 0, 0, this.Width, this.Height);
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);

            // Prevents a row from showing the built-in highlight straight after data binding.
            this.ClearSelection();
        }

        private void SetDefaultProperties()
        {
            // برای جلوگیری از استفاده از سیستم تم‌های ویندوز برای هدرها
            EnableHeadersVisualStyles = false;

            // تنظیم حالت پر شدن ستون‌ها
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            ScrollBars = ScrollBars.Both;

            // Set the column header style.
            ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);

            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = FunctionUtils.GetPixel(25, this);
            ColumnHeadersDefaultCellStyle.SelectionBackColor = ColumnHeadersDefaultCellStyle.BackColor;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            ColumnWidthChanged += MIVENORTableCustomInfo_ColumnWidthChanged;

            //// Set the row header style.
            RowHeadersVisible = false;
            AllowUserToResizeRows = false;

            //// Set the cell style.
            CellBorderStyle = DataGridViewCellBorderStyle.Single;
            DefaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
            DefaultCellStyle.SelectionForeColor = Color.Black;

            BorderStyle = BorderStyle.FixedSingle;
            BackgroundColor = Color.White;

            ReadOnly = true;

            SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // Each row gets the height FunctionUtils.GetPixel derives from the first row's current
            // height.
            if (Rows.Count > 0)
            {
                var rowHeight = FunctionUtils.GetPixel(Rows[0].Height, this);

                foreach (DataGridViewRow row in Rows)
                {
                    row.Height = rowHeight;
                }
            }

        }

        /// <summary>
        /// Example with IsOneKey false: clicks on rows 3, 5, 3 leave [5]; with IsOneKey true the
        /// same clicks leave [3].
        /// </summary>
        private void MIVENORTableCustomInfo_HandleSelectedIndex(int rowIndex)
        {
            if (rowIndex >= 0)
            {
                if (_isOneKey)
                {
                    _listSelectedIndex.Clear();
                    _listSelectedIndex.Add(rowIndex);
                }
                else
                {
                    if (_listSelectedIndex.Contains(rowIndex))
                    {
                        _listSelectedIndex.Remove(rowIndex);
                    }
                    else
                    {
                        _listSelectedIndex.Add(rowIndex);
                    }
                }
            }

        }

        /// <summary>
        /// The minimum width is only applied when the first two columns have fixed sizing and the
        /// grid has rows.
        /// </summary>
        private void MIVENORTableCustomInfo_ColumnWidthChanged(object? sender, DataGridViewColumnEventArgs e)
        {
            if (Columns.Count > 1 && Rows.Count > 0)
            {
                if (Columns[0].AutoSizeMode == DataGridViewAutoSizeColumnMode.None && Columns[1].AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
                {
                    Columns[0].MinimumWidth = FunctionUtils.GetPixel(30, this);
                }
            }
        }

        /// <summary>
        /// Every row is restyled on each call. Selected rows get the same BackColor and
        /// SelectionBackColor, so the grid's own selection cannot change how they look.
        /// </summary>
        public void setBackColorTableInfo()
        {
            for (int i = 0; i < Rows.Count; i++)
            {
                if (_listSelectedIndex.Contains(i))
                {
                    Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(232, 234, 239);
                    Rows[i].DefaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
                    Rows[i].DefaultCellStyle.ForeColor = Color.FromArgb(255, 0, 0, 0);
                    if (_isOrder)
                    {
                        // IndexOf gives the click order. With the list [7, 2], row 2 shows 2 and
                        // row 7 shows 1.
                        Rows[i].Cells[0].Value = _listSelectedIndex.IndexOf(i) + 1;
                    }
                }
                else
                {
                    Rows[i].DefaultCellStyle.BackColor = Color.White;
                    Rows[i].DefaultCellStyle.SelectionBackColor = Color.White;
                    Rows[i].DefaultCellStyle.ForeColor = Color.FromArgb(255, 0, 0, 0);

                    if (_isOrder)
                    {
                        // Clears an order number left from an earlier selection.
                        Rows[i].Cells[0].Value = "";
                    }
                }
            }
        }
    }
}
