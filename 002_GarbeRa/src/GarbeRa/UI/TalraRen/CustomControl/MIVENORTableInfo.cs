/*
 * Extends DataGridView into a field-list grid whose row selection lives in its own ordered list of
 * row indices rather than in the grid's native selection. A mouse-down toggles a row in that list,
 * shades every listed row with one fixed colour and resets the others to white. UpdateOrderText
 * then writes each shaded row's 1-based place in the list into column 0 and syncs a header "all"
 * checkbox. The mode flags (HasCheckbox, HasSort, Functions, HasTemplate, IsUseAgeForm,
 * CheckboxVisible) pick both the column layout built when DataSource is assigned and the click
 * behaviour, so they must be set before data is bound and before the handle is created. Hosts hear
 * about clicks through public delegate fields and two events, and push or clear a selection
 * through the public methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    internal class MIVENORTableInfo : DataGridView
    {
        /// <summary>
        /// Guards the insertion of the extra order-number column in the DataSource setter. Only the
        /// non-sort checkbox branch lowers it, so later bindings there reuse the inserted column.
        /// </summary>
        private bool _isFirstInit = true;


        public delegate void RowClick(string col);
        /// <summary>
        /// RowClickFunc, DoubleRowClickEvent, OnRowSelected and OnRowUnselected are plain public
        /// delegate fields, not events, so assigning one replaces any handler set before.
        /// </summary>
        public RowClick RowClickFunc;

        public delegate void CheckBoxSelected();

        public delegate void CheckBoxUnselected();

        public delegate void CheckSelectedRow(List<int> listindex, string tableNameRemove);

        public delegate void DoubleRowClick(string colName);
        public DoubleRowClick DoubleRowClickEvent;

        public delegate void SelectedRow(string col);

        public event DataGridViewCellMouseEventHandler CellMouseDownEvent;
        public event EventHandler CbxAllClickEvent;

        public SelectedRow OnRowSelected;
        public CheckSelectedRow OnRowUnselected;


        public bool IsSortFormUsed { get; set; }
        public bool IsUseAgeForm { get; set; }

        /// <summary>
        /// Header "all" checkbox, laid over the column header area by SetDefaultProperties and
        /// positioned again in MIVENORTableInfo_ColumnWidthChanged.
        /// </summary>
        private readonly CheckBox _cbAll = new CheckBox();

        private readonly ToolTip _toolTip = new ToolTip();

        /// <summary>
        /// Row indices in the order the rows were picked; a row's position here (+1) becomes the
        /// number UpdateOrderText shows in column 0.
        /// </summary>
        private List<int> _selectedIndex = new List<int>();
        /// <summary>
        /// Returns the live list, not a copy. The IsUseAgeForm click path may swap in a new list
        /// object while the list is empty, so a reference taken earlier can stop tracking the
        /// selection.
        /// </summary>
        public List<int> SelectedIndex
        {
            get { return _selectedIndex; }
        }

        /// <summary>
        /// While false, CbxAll_Click skips its clear-all branch; it is lowered around code that
        /// unchecks _cbAll itself.
        /// </summary>
        private bool _isCheckByUser = true;

        public int ColumnFirstWidth
        {
            get => Columns[0].Width;
            // Switching column 0 to fixed sizing matters beyond the width: the non-sort branch of
            // MIVENORTableInfo_ColumnWidthChanged re-centres the header checkbox only when columns
            // 0 and 1 are both in None mode.
            set
            {
                Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                Columns[0].Width = value;
            }
        }

        public int ColumnSecondWidth
        {
            get => Columns[1].Width;
            set
            {
                Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                Columns[1].Width = value;
            }
        }

        /// <summary>
        /// Hides the base property with new, so layout is applied only when the grid is assigned
        /// through this type; a DataGridView-typed reference reaches the base setter alone.
        /// </summary>
        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                base.DataSource = value;
                // A null source is bound without touching columns. A non-null one is laid out from
                // the flags as they stand now, so they must be set before this assignment.
                if (value != null)
                {
                    // Checkbox layouts need the bound source to give at least four columns with
                    // sort and three without, since indices are addressed after the extra column
                    // is inserted.
                    if (HasCheckbox)
                    {
                        if (HasSort)
                        {
                            Columns[0].HeaderText = Properties.Languages.Common_Descend;
                            Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                            // With sorting, the extra column goes in at index 0 (the order number,
                            // shown second, after the descending box), which moves the bound columns to 1..5.
                            if (_isFirstInit)
                            {
                                var otherCol = new DataGridViewTextBoxColumn
                                {
                                    HeaderText = "    ",
                                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                                    Width = FunctionUtils.GetPixel(30, this),
                                    DisplayIndex = 1
                                };
                                Columns.Insert(0, otherCol);
                            }

                            Columns[2].HeaderText = Properties.Languages.Common_FieldName;
                            Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                            Columns[3].HeaderText = Properties.Languages.Common_DataType;
                            Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                            Columns[4].HeaderText = Properties.Languages.Common_Format;
                            Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }
                        else
                        {
                            // Without sorting the order-number column sits at index 0 and display
                            // position 0, and the bound field name, type and format columns shift
                            // to 1..3.
                            if (_isFirstInit)
                            {
                                var otherCol = new DataGridViewTextBoxColumn
                                {
                                    HeaderText = "    ",
                                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                                    Width = FunctionUtils.GetPixel(30, this)
                                };
                                Columns.Insert(0, otherCol);
                                _isFirstInit = false;
                            }

                            Columns[1].HeaderText = Properties.Languages.Common_FieldName;
                            Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                            Columns[2].HeaderText = Properties.Languages.Common_DataType;
                            Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                            Columns[3].HeaderText = Properties.Languages.Common_Format;
                            Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                            // Freezing the order-number column keeps the selection numbers visible
                            // when the grid is scrolled sideways.
                            Columns[0].Frozen = true;
                        }
                    }
                    else if (Functions)
                    {
                        // Function layout: column 0 is the name and column 1 the explanation,
                        // which grows to fit its text.
                        Columns[0].HeaderText = Properties.Languages.Common_FunctionName;
                        Columns[0].FillWeight = 70;
                        Columns[0].MinimumWidth = 70;
                        Columns[1].HeaderText = Properties.Languages.Common_FunctionExplain;
                        Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    }
                    else if (HasTemplate)
                    {
                        // Template layout expects at least five bound columns and lets all five
                        // share the width.
                        Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                    else
                    {
                        // Default layout: two bound columns, the field name filling the space and
                        // the type sized to its content.
                        Columns[0].HeaderText = Properties.Languages.Common_FieldName;
                        Columns[1].HeaderText = Properties.Languages.Common_DataType;

                        Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    }
                    AllowUserToResizeColumns = true;
                }
            }
        }

        public bool HasSort { get; set; }

        public bool HasCheckbox { get; set; }

        public bool CheckboxVisible { get; set; }


        public bool Functions { get; set; }

        public bool HasTemplate { get; set; }

        #region Init Data

        /// <summary>
        /// The shade that marks a listed row. Selection is later tested by comparing a row's
        /// SelectionBackColor to _backSelectionColorRow, so any code that marks a row selected must
        /// use exactly this value.
        /// </summary>
        private Color _backColorRow = Color.FromArgb(232, 234, 239);
        private Color _backSelectionColorRow = Color.FromArgb(232, 234, 239);
        public MIVENORTableInfo()
        {
            // The header checkbox's Click handler is attached here and again in
            // SetDefaultProperties; each attach is preceded by a detach, so it never ends up
            // subscribed twice.
            this.CellMouseDown += MIVENORTableInfo_CellMouseDown;
            this.MouseMove += MIVENORTableInfo_MouseMove;
            this._cbAll.MouseHover += _cbAll_MouseHover;

            if (_selectedIndex.Count > 0)
            {
                this._cbAll.Click -= CbxAll_Click;
                this._cbAll.Checked = true;
                this._cbAll.Click += CbxAll_Click;
            }
            else
            {
                this._cbAll.Click -= CbxAll_Click;
                this._cbAll.Checked = false;
                this._cbAll.Click += CbxAll_Click;
            }
        }

        /// <summary>
        /// Sets the tooltip from the box's current state each time the pointer hovers: Japanese
        /// text when AppSettingUtils.Language is "ja", English otherwise.
        /// </summary>
        private void _cbAll_MouseHover(object sender, EventArgs e)
        {
            var cb = (CheckBox)sender;
            if (_cbAll.Checked)
            {
                this._toolTip.SetToolTip(cb, AppSettingUtils.Language == "ja" ? "全解除" : "UnCheck All");
            }
            else
            {
                this._toolTip.SetToolTip(cb, AppSettingUtils.Language == "ja" ? "全選択" : "Select All");
            }
        }

        /// <summary>
        /// A left-button drag would let the grid select rows on its own, so each move clears that
        /// and repaints the selection from _selectedIndex.
        /// </summary>
        private void MIVENORTableInfo_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.ClearSelection();

                for (int i = 0; i < this.Rows.Count; i++)
                {
                    this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                }
                for (int i = 0; i < _selectedIndex.Count; i++)
                {
                    this.Rows[_selectedIndex[i]].Selected = true;
                    this.Rows[_selectedIndex[i]].DefaultCellStyle.BackColor = _backColorRow;
                    this.Rows[_selectedIndex[i]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                }

            }
        }

        /// <summary>
        /// Rebuilds the selection from _selectedIndex on every press instead of relying on the
        /// grid's native selection, then notifies the host and renumbers. Header clicks (row -1)
        /// only fall through to the header-box sync at the end.
        /// </summary>
        private void MIVENORTableInfo_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Drops the grid's native selection first; the loops below set Selected again only for
            // listed rows.
            this.ClearSelection();
            if (e.RowIndex != -1)
            {
                if (HasCheckbox)
                {
                    if (HasSort)
                    {
                        // A click on the descending cell of an already shaded row only flips that
                        // cell and returns. The grid is read-only, so this is the one way it
                        // changes, and the early return leaves the selection, numbering and
                        // notifications untouched.
                        if (e.ColumnIndex == 1 && this.Rows[e.RowIndex].DefaultCellStyle.BackColor == _backColorRow)
                        {
                            this.Rows[e.RowIndex].Cells[1].Value = !Convert.ToBoolean(this.Rows[e.RowIndex].Cells[1].Value);
                            return;
                        }

                        // The row is reset to white before the toggle, so a row just removed stays
                        // white while the loop re-shades every row still listed.
                        this.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        this.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;

                        if (!_selectedIndex.Contains(e.RowIndex))
                        {
                            _selectedIndex.Add(e.RowIndex);
                        }
                        else
                        {
                            _selectedIndex.Remove(e.RowIndex);
                        }
                        for (int i = 0; i < _selectedIndex.Count; i++)
                        {
                            this.Rows[_selectedIndex[i]].Selected = true;
                            this.Rows[_selectedIndex[i]].DefaultCellStyle.BackColor = _backColorRow;
                            this.Rows[_selectedIndex[i]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                        }
                    }
                    else if (IsUseAgeForm)
                    {
                        // At most one row is selected here. With a row already listed, a click on
                        // any other row keeps it white and returns at once, skipping notification
                        // and renumbering. Example: list [3]; clicking row 5 does nothing,
                        // clicking row 3 removes it.
                        if (_selectedIndex.Count > 0)
                        {
                            if (!_selectedIndex.Contains(e.RowIndex))
                            {
                                this.Rows[e.RowIndex].Selected = false;
                                this.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;
                                this.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = Color.White;
                                return;
                            }

                            for (int i = 0; i < _selectedIndex.Count; i++)
                            {
                                this.Rows[_selectedIndex[i]].Selected = true;
                                this.Rows[_selectedIndex[i]].DefaultCellStyle.BackColor = Color.White;
                                this.Rows[_selectedIndex[i]].DefaultCellStyle.SelectionBackColor = Color.White;
                            }
                        }

                        if (_selectedIndex.Count == 0)
                        {
                            _selectedIndex = new List<int>();
                        }

                        // Reached with an unlisted row only when the list is empty, so the new row
                        // is _selectedIndex[0] and is the one shaded.
                        if (!_selectedIndex.Contains(e.RowIndex))
                        {
                            _selectedIndex.Add(e.RowIndex);
                            this.Rows[_selectedIndex[0]].Selected = true;
                            this.Rows[_selectedIndex[0]].DefaultCellStyle.BackColor = _backColorRow;
                            this.Rows[_selectedIndex[0]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                        }
                        else
                        {
                            _selectedIndex.Remove(e.RowIndex);
                        }
                    }
                    else
                    {
                        // Column 0 is cleared here; UpdateOrderText refills it for the row if it
                        // is still shaded.
                        this.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        this.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = Color.White;
                        this.Rows[e.RowIndex].Cells[0].Value = string.Empty;
                        if (!_selectedIndex.Contains(e.RowIndex))
                        {
                            _selectedIndex.Add(e.RowIndex);
                        }
                        else
                        {
                            _selectedIndex.Remove(e.RowIndex);
                        }

                        for (int i = 0; i < _selectedIndex.Count; i++)
                        {
                            this.Rows[_selectedIndex[i]].Selected = true;
                            this.Rows[_selectedIndex[i]].DefaultCellStyle.BackColor = _backColorRow;
                            this.Rows[_selectedIndex[i]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                        }

                        // The host's CellMouseDownEvent is raised only in the plain checkbox mode,
                        // after the list and shading are already updated.
                        CellMouseDownEvent?.Invoke(sender, e);
                    }

                    // Selected or not is read back from the row's shade, not the list. The name
                    // sent to the host comes from column 1 when CheckboxVisible is set and from
                    // column 2 otherwise, and a null cell value there throws on ToString.
                    if (CheckboxVisible)
                    {
                        if (this.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor == _backSelectionColorRow)
                        {
                            this.OnRowSelected?.Invoke(this.Rows[e.RowIndex].Cells[1].Value.ToString());

                        }
                        else
                        {
                            // Any unselect unchecks the header box with _isCheckByUser lowered, so
                            // CbxAll_Click cannot take this as a request to clear every row.
                            _isCheckByUser = false;
                            _cbAll.Checked = false;
                            _isCheckByUser = true;
                            this.OnRowUnselected?.Invoke(_selectedIndex, this.Rows[e.RowIndex].Cells[1].Value.ToString());
                        }
                    }
                    else
                    {
                        if (this.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor == _backSelectionColorRow)
                        {
                            this.OnRowSelected?.Invoke(this.Rows[e.RowIndex].Cells[2].Value.ToString());
                        }
                        else
                        {
                            _isCheckByUser = false;
                            _cbAll.Checked = false;
                            _isCheckByUser = true;
                            this.OnRowUnselected?.Invoke(this._selectedIndex, this.Rows[e.RowIndex].Cells[2].Value.ToString());
                        }
                    }

                    // The box is checked when every row is listed, but UpdateOrderText and the
                    // block at the end of this handler set it again from whether any row is
                    // listed.
                    if (_selectedIndex.Count == Rows.Count)
                    {
                        _cbAll.Checked = true;
                    }
                    else
                    {
                        _isCheckByUser = false;
                        _cbAll.Checked = false;
                        _isCheckByUser = true;
                    }
                    UpdateOrderText();
                }
                else
                {
                    // Without checkboxes a click only passes the text of column 0 to RowClickFunc;
                    // nothing is added to the list.
                    RowClickFunc?.Invoke(this.Rows[e.RowIndex].Cells[0].Value.ToString());
                }
            }


            // Detaching CbxAll_Click around the Checked assignment and reattaching it leaves
            // exactly one subscription however often this runs.
            if (_selectedIndex.Count > 0)
            {
                this._cbAll.Click -= CbxAll_Click;
                this._cbAll.Checked = true;
                this._cbAll.Click += CbxAll_Click;
            }
            else
            {
                this._cbAll.Click -= CbxAll_Click;
                this._cbAll.Checked = false;
                this._cbAll.Click += CbxAll_Click;
            }
        }

        /// <summary>
        /// Styling and the header checkbox are set up only once the window handle exists, so the
        /// flags read in SetDefaultProperties must be set before then.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SetDefaultProperties();
        }

        /// <summary>
        /// Override: OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //Draw border for container
            base.OnPaint(e);
            // Draws a 2-pixel frame in the system dark control colour over the grid after the base
            // painting.
            Graphics g = e.Graphics;
            Pen p = new Pen(SystemColors.ControlDark, 2);
            g.DrawRectangle(p, 0, 0, base.Width, base.Height);
        }
        #endregion

        #region Event

        /// <summary>
        /// Select Field
        /// </summary>
        /// <param name="SelectedFields"></param>
        public void SelectFieldEvent(List<int> SelectedFields)
        {
            // Replaces the whole selection with the given rows. Every row goes white first, then
            // the given ones are listed in the order supplied.
            _selectedIndex.Clear();
            this.ClearSelection();
            for (int i = 0; i < this.Rows.Count; i++)
            {
                this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            }
            // Entries of -1 are skipped and nothing is selected unless HasCheckbox is set.
            // Example: [4, 1, -1] gives list [4, 1], so row 4 shows 1 and row 1 shows 2. Any other
            // entry must be a valid row index.
            foreach (int item in SelectedFields)
            {
                if (HasCheckbox)
                {
                    if (item > -1)
                    {
                        this.Rows[item].Selected = true;

                        _selectedIndex.Add(item);
                        for (int i = 0; i < _selectedIndex.Count; i++)
                        {
                            this.Rows[_selectedIndex[i]].Selected = true;
                            this.Rows[_selectedIndex[i]].DefaultCellStyle.BackColor = _backColorRow;
                            this.Rows[_selectedIndex[i]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                        }
                    }
                }
            }
            UpdateOrderText();
        }


        /// <summary>
        /// Select Field and mark Descending
        /// </summary>
        /// <param name="SelectedFields"></param>
        /// <param name="AscOrDesc"></param>
        public void AddCheckboxDescend(List<int> SelectedFields, List<string> AscOrDesc)
        {
            // Same reset as SelectFieldEvent, but also marks the descending cell (column 1, the
            // sort layout's descend box) from a list that runs in parallel with SelectedFields.
            _selectedIndex.Clear();
            this.ClearSelection();
            for (int i = 0; i < this.Rows.Count; i++)
            {
                this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            }
            for (int i = 0; i < SelectedFields.Count; i++)
            {
                if (SelectedFields[i] != -1)
                {
                    if (HasCheckbox)
                    {
                        this.Rows[SelectedFields[i]].Selected = true;

                        // AscOrDesc is matched by position, so when it is non-empty it needs an
                        // entry for each index in SelectedFields. Only the exact, case-sensitive
                        // text "desc" ticks the box.
                        if (AscOrDesc != null && AscOrDesc.Any() && AscOrDesc[i].Equals("desc"))
                        {
                            this.Rows[SelectedFields[i]].Cells[1].Value = true;
                        }

                        _selectedIndex.Add(SelectedFields[i]);
                        for (int j = 0; j < _selectedIndex.Count; j++)
                        {
                            this.Rows[_selectedIndex[j]].Selected = true;
                            this.Rows[_selectedIndex[j]].DefaultCellStyle.BackColor = _backColorRow;
                            this.Rows[_selectedIndex[j]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                        }
                    }
                }
            }
            UpdateOrderText();
        }

        /// <summary>
        /// UnSelect Field
        /// </summary>
        /// <param name="UnSelectedFields"></param>
        public void UnSelectFieldEvent(int UnSelectedFields)
        {
            // Removes one row from the list and whitens it, without renumbering or syncing the
            // header box. Later rows shift up in the list, but their numbers in column 0 stay as
            // they were until another method calls UpdateOrderText.
            _selectedIndex.Remove(UnSelectedFields);
            this.Rows[UnSelectedFields].DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.Rows[UnSelectedFields].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Drops whatever the grid selects after each binding, so only the list-driven shading is
        /// shown.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            this.ClearSelection();
        }

        /// <summary>
        /// Passing true lists every row in index order 0..n-1, so row i shows i+1. Passing false
        /// leaves the list untouched, and UpdateOrderText checks the box again if any row is still
        /// listed.
        /// </summary>
        public void CheckUncheckbox(bool checkBoxStatus)
        {
            _cbAll.Checked = checkBoxStatus;

            if (_cbAll.Checked)
            {
                _selectedIndex.Clear();
                _selectedIndex.AddRange(Enumerable.Range(0, Rows.Count));
                this.SelectAll();
                for (int i = 0; i < _selectedIndex.Count; i++)
                {
                    this.Rows[_selectedIndex[i]].Selected = true;
                    this.Rows[_selectedIndex[i]].DefaultCellStyle.BackColor = _backColorRow;
                    this.Rows[_selectedIndex[i]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                }
            }

            UpdateOrderText();
        }

        public void CheckTrue(bool checkBoxStatus)
        {
        }

        /// <summary>
        /// Empties the list, whitens every row and renumbers, which also blanks column 0 and, with
        /// sorting, resets every descending cell to false.
        /// </summary>
        public void ClearAllField()
        {
            _selectedIndex.Clear();
            this.ClearSelection();
            for (int i = 0; i < this.Rows.Count; i++)
            {
                this.Rows[i].Selected = false;
                this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
            }
            UpdateOrderText();
        }

        #endregion

        #region Method

        /// <summary>
        /// Runs after the click has flipped the box, so Checked already holds the new state the
        /// user asked for.
        /// </summary>
        private void CbxAll_Click(object sender, EventArgs e)
        {
            if (_cbAll.Checked)
            {
                // Select-all is refused in the single-row IsUseAgeForm mode; the box is unchecked
                // again and the return skips CbxAllClickEvent and renumbering.
                if (IsUseAgeForm)
                {
                    _cbAll.Checked = false;
                    return;
                }

                _selectedIndex.Clear();
                _selectedIndex.AddRange(Enumerable.Range(0, Rows.Count));
                this.SelectAll();
                for (int i = 0; i < _selectedIndex.Count; i++)
                {
                    this.Rows[_selectedIndex[i]].Selected = true;
                    this.Rows[_selectedIndex[i]].DefaultCellStyle.BackColor = _backColorRow;
                    this.Rows[_selectedIndex[i]].DefaultCellStyle.SelectionBackColor = _backSelectionColorRow;
                }
            }
            else
            {
                // Clears the list only when the uncheck came from the user and not from code that
                // lowered _isCheckByUser.
                if (_isCheckByUser)
                {
                    _selectedIndex.Clear();
                    for (int i = 0; i < this.Rows.Count; i++)
                    {
                        this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                    }
                    this.ClearSelection();
                }
            }
            // The host event is raised after the list changes but before the numbers are
            // rewritten.
            CbxAllClickEvent?.Invoke(sender, e);
            UpdateOrderText();
        }

        /// <summary>
        /// Renumbers all rows from their shade and the list, then syncs the header box. Any method
        /// that changes the list or the shading should end with this call so column 0 matches.
        /// </summary>
        private void UpdateOrderText()
        {
            for (int i = 0; i < this.Rows.Count; i++)
            {
                if (this.Rows[i].DefaultCellStyle.SelectionBackColor == _backSelectionColorRow)
                {
                    // The number is the row's place in _selectedIndex plus one. Example: list [4,
                    // 1] gives row 4 the value 1 and row 1 the value 2. A row shaded but absent
                    // from the list gets IndexOf -1 + 1 = 0.
                    this.Rows[i].Cells[0].Value = _selectedIndex.IndexOf(i) + 1;
                }
                else
                {
                    this.Rows[i].Cells[0].Value = string.Empty;
                    // In the sort layout, unselected rows also lose their descending mark, so a
                    // row picked again starts ascending.
                    if (HasSort)
                    {
                        this.Rows[i].Cells[1].Value = false;
                    }
                }
            }
            this.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // The header box means "some row is listed", not "all rows": with list [2] out of five
            // rows it ends up checked.
            if (_selectedIndex.Count > 0)
            {
                this._cbAll.Click -= CbxAll_Click;
                this._cbAll.Checked = true;
                this._cbAll.Click += CbxAll_Click;
            }
            else
            {
                this._cbAll.Click -= CbxAll_Click;
                this._cbAll.Checked = false;
                this._cbAll.Click += CbxAll_Click;
            }
        }

        /// <summary>
        /// Set default properties
        /// </summary>
        private void SetDefaultProperties()
        {
            // Header colours would follow the visual style if EnableHeadersVisualStyles stayed
            // true, so it is turned off for the custom header colours below to show.
            this.EnableHeadersVisualStyles = false;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.ScrollBars = ScrollBars.Both;

            this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            this.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            this.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);

            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this);

            // Making the header's selection colour equal its back colour keeps headers from
            // changing colour when columns are selected.
            this.ColumnHeadersDefaultCellStyle.SelectionBackColor = this.ColumnHeadersDefaultCellStyle.BackColor;
            this.ColumnWidthChanged += MIVENORTableInfo_ColumnWidthChanged;
            this.CellDoubleClick += MIVENORTableInfo_CellDoubleClick;

            this.RowHeadersVisible = false;
            this.AllowUserToResizeRows = false;
            this.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.DefaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
            this.DefaultCellStyle.SelectionForeColor = Color.Black;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.BackgroundColor = Color.White;
            // ReadOnly blocks user edits only; this class still writes column 0 numbers and
            // descending flags into cells from code.
            this.ReadOnly = true;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Rows that already exist are given a height scaled from row 0's current height
            // through FunctionUtils.GetPixel; rows bound later are not touched here.
            if (this.Rows.Count > 0)
            {
                var h = FunctionUtils.GetPixel(this.Rows[0].Height, this);
                foreach (DataGridViewRow row in this.Rows)
                {
                    row.Height = h;
                }
            }

            // The header box is created, sized and added only in checkbox layouts; in other
            // layouts it never becomes a child control.
            if (HasCheckbox)
            {
                this._cbAll.Width = FunctionUtils.GetPixel(13, this);
                this._cbAll.Height = FunctionUtils.GetPixel(13, this);
                if (HasSort)
                {
                    // With sorting the box's x offset differs by language, 46 for "ja" and 68
                    // otherwise, before scaling; without sorting it sits at 10 over the
                    // order-number column.
                    this._cbAll.Location = new Point(FunctionUtils.GetPixel(AppSettingUtils.Language == "ja" ? 46 : 68, this), FunctionUtils.GetPixel(7, this));
                }
                else
                {
                    this._cbAll.Location = new Point(FunctionUtils.GetPixel(10, this), FunctionUtils.GetPixel(7, this));
                }

                this._cbAll.Click -= CbxAll_Click;
                this._cbAll.Click += CbxAll_Click;
                this.Controls.Add(_cbAll);
                // CheckboxVisible set hides the header "all" box, leaving selection to row clicks
                // alone.
                if (this.CheckboxVisible)
                {
                    this._cbAll.Visible = false;
                }
            }
        }

        /// <summary>
        /// Double-clicking a data row passes the text of column 0 to DoubleRowClickEvent, except in
        /// IsUseAgeForm mode; header double-clicks are ignored.
        /// </summary>
        private void MIVENORTableInfo_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                if (!IsUseAgeForm)
                {
                    string colName = this.Rows[e.RowIndex].Cells[0].Value.ToString();
                    DoubleRowClickEvent?.Invoke(colName);
                }
            }
        }

        /// <summary>
        /// Keeps the header checkbox centred over the order-number column after widths change, but
        /// only once the relevant columns are fixed-width and the grid has at least one row.
        /// </summary>
        private void MIVENORTableInfo_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (this.Columns.Count > 0)
            {
                if (this.Rows.Count > 0)
                {
                    // The sort-form branch reads columns 2 and 3, so it needs at least four
                    // columns; the guards above check only that some column exists.
                    if (IsSortFormUsed)
                    {
                        if (this.Columns[2].AutoSizeMode == DataGridViewAutoSizeColumnMode.None && this.Columns[3].AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
                        {
                            // The minimum widths and freezing of columns 0 and 1 are posted with
                            // BeginInvoke, so they run after this event handler returns.
                            this.BeginInvoke(() =>
                            {
                                this.Columns[0].MinimumWidth = FunctionUtils.GetPixel(40, this);
                                this.Columns[1].MinimumWidth = FunctionUtils.GetPixel(30, this);
                                this.Columns[0].Frozen = true;
                                this.Columns[1].Frozen = true;
                            });

                            var oldLocation = this._cbAll.Location;
                            // In the sort layout the descend column (1) is displayed before the
                            // order column (0), so the box sits after column 1's width, centred in
                            // column 0. Example: widths 60 and 40 with a 13-pixel box give x = 60
                            // + (40 - 13) / 2 = 73.
                            this._cbAll.Location = new Point(Columns[1].Width + (Columns[0].Width - this._cbAll.Width) / 2, oldLocation.Y);
                        }
                    }
                    else
                    {
                        if (this.Columns[0].AutoSizeMode == DataGridViewAutoSizeColumnMode.None && this.Columns[1].AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
                        {
                            this.Columns[0].MinimumWidth = FunctionUtils.GetPixel(30, this);
                            var oldLocation = this._cbAll.Location;
                            // Centres the box in column 0. Example: width 30 and a 13-pixel box
                            // give x = (30 - 13) / 2 = 8 by integer division.
                            this._cbAll.Location = new Point((Columns[0].Width - this._cbAll.Width) / 2, oldLocation.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Greys the grid out or restores its normal colours.
        /// </summary>
        public void setBackColorTableInfo(bool _isDisable)
        {
            // Disabling greys every row, blanks its number, unselects it, empties the list and
            // unchecks the header box.
            if (_isDisable)
            {
                for (int i = 0; i < this.Rows.Count; i++)
                {
                    this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 243, 243, 243);
                    this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(255, 243, 243, 243);
                    this.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(255, 160, 160, 160);
                    this.Rows[i].Cells[0].Value = string.Empty;
                    this.Rows[i].Selected = false;
                }
                _selectedIndex.Clear();
                _cbAll.Checked = false;
            }
            else
            {
                // Re-enabling colours rows by the grid's own Selected flag rather than the list.
                // Listed rows get the normal shade, so UpdateOrderText would count them as
                // selected. After a disable all rows come back white.
                for (int i = 0; i < this.Rows.Count; i++)
                {
                    if (this.Rows[i].Selected)
                    {
                        this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(232, 234, 239);
                        this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
                        this.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                    }
                    else
                    {
                        this.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
                        this.Rows[i].DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                        this.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                    }
                }
            }
        }
        #endregion
    }
}
