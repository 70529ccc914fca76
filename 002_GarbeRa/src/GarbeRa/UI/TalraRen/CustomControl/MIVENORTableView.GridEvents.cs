using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;


namespace GarbeRa.UI.TalraRen.CustomControl
{
    public partial class MIVENORTableView : UserControl
    {
        #region "Properties"

#if false // duplicate of _ignoreSizeChangedEvent and _paramsTable in MIVENORTableView.cs
        private bool _ignoreSizeChangedEvent = false;
        private Table _paramsTable; // File 1 ,file 2,....
#endif

        #endregion

        #region "Events"

        /// <summary>
        /// DataGridView sizeChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void DataGridView_ColumnWidthChanged(object? sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Index == 0)
            {
                // Column 0 is the row-number column, so its width is pinned back to a fixed
                // 40-pixel value and never saved to the schema.
                dataGridView.Columns[0].Width = FunctionUtils.GetPixel(40, dataGridView, true, null, true);
                return;
            }

            if (_ignoreSizeChangedEvent)
            {
                return;
            }

            // Grid column N maps to schema Index N-1 because column 0 has no schema entry. The
            // difference from the stored width is passed to DrawSortIcon so sort markers shift by
            // the same amount.
            int widthChange = e.Column.Width - _paramsTable.Schemas.Where(s => s.Index == e.Column.Index - 1).FirstOrDefault()!.WidthField;
            List<int> selectedColumns = new List<int>();
            List<int> schemaColumns = new List<int>();
            foreach (DataGridViewColumn s in dataGridView.SelectedColumns)
            {
                selectedColumns.Add(s.Index);
            }
            selectedColumns.Reverse();
            // Setting widths inside this handler would otherwise raise ColumnWidthChanged again
            // for every selected column. The handler is attached again at the end.
            dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;

            if (selectedColumns.Count > 0)
            {
                // A width dragged on one column of a multi-column selection is copied to every
                // selected column, and each copied width is stored in its schema entry.
                for (int i = 0; i < selectedColumns.Count; i++)
                {
                    if (selectedColumns[i] == 0)
                    {
                        continue;
                    }

                    // A column in _ignoreSizeChangeColumns is skipped once and then taken off the
                    // list, so the next resize applies normally.
                    if (_ignoreSizeChangeColumns.Contains(selectedColumns[i]))
                    {
                        _ignoreSizeChangeColumns.Remove(selectedColumns[i]);
                        continue;
                    }

                    // Giving a hidden column a width makes it visible again. Its schema index goes
                    // into schemaColumns so the invisible flag is cleared when the table is saved.
                    if (_columnsHidden.Contains(selectedColumns[i]))
                    {
                        _columnsHidden.Remove(selectedColumns[i]);
                        schemaColumns.Add(selectedColumns[i] - 1);
                    }

                    dataGridView.Columns[selectedColumns[i]].Width = e.Column.Width;
                    _paramsTable.Schemas.Where(s => s.Index == selectedColumns[i] - 1).FirstOrDefault()!.WidthField = e.Column.Width;
                }

                // The resized column may not be in the selection. If it was hidden, it is restored
                // in the same way.
                if (e.Column.Index != 0 && _columnsHidden.Contains(e.Column.Index))
                {
                    _columnsHidden.Remove(e.Column.Index);
                    schemaColumns.Add(e.Column.Index - 1);
                }
            }
            else if (e.Column.Index != 0)
            {
                _paramsTable.Schemas.Where(s => s.Index == e.Column.Index - 1).FirstOrDefault()!.WidthField = e.Column.Width;
                // A width of 5 pixels or less still counts as hidden, so the invisible flag is
                // only cleared for wider columns. Its entry in _columnsHidden is still removed.
                if (e.Column.Width > COLUMN_WIDTH_HIDDEN)
                {
                    schemaColumns.Add(e.Column.Index - 1);
                }

                if (_columnsHidden.Contains(e.Column.Index))
                {
                    _columnsHidden.Remove(e.Column.Index);
                }
            }

            var tableService = ServiceProvider.GetService<ITableService>();
            // Widths are saved first. Only then are the restored columns dropped from the saved
            // hidden widths and their invisible flag cleared in storage.
            await tableService.UpdateFieldWidth(_paramsTable);

            for (int i = 0; i < schemaColumns.Count; i++)
            {
                // _columnWidthsHidden is keyed by grid column index, so the schema index is
                // shifted back by one.
                _columnWidthsHidden.Remove(schemaColumns[i] + 1);
            }

            await tableService.ToggleInvisibleColumnTable(_paramsTable.FileFullPath, false, schemaColumns);

            // Sort markers are placed using positions measured from an unscrolled grid. The scroll
            // offset is set to 0 while drawing and put back afterwards.
            int scrollOffset = dataGridView.HorizontalScrollingOffset;
            dataGridView.HorizontalScrollingOffset = 0;

            Graphics g = dataGridView.CreateGraphics();
            foreach (var s in _params.Sorts)
            {
                // The sort key is a column name, so the grid index is looked up by that name.
                int indexCol = dataGridView.Columns.IndexOf(dataGridView.Columns[s.Key.ToString()]);
                if (indexCol == e.Column.Index)
                {
                    var headerFont = dataGridView.ColumnHeadersDefaultCellStyle.Font ?? dataGridView.Font;
                    int headerTextWidth = (int)g.MeasureString(dataGridView.Columns[e.Column.Index].HeaderText, headerFont).Width;

                    // If less than 25 pixels is left beside the header text, there is no room for
                    // the sort marker, so it is removed and not drawn again.
                    if (dataGridView.Columns[e.Column.Index].Width - headerTextWidth <= FunctionUtils.GetPixel(25, this, true, null, true))
                    {
                        dataGridView.Controls.RemoveByKey("sort" + s.Key);
                        continue;
                    }
                    else
                    {
                        dataGridView.Controls.RemoveByKey("sort" + s.Key);
                        // indexSort is the column's position in the sort order. DrawSortIcon
                        // receives it, along with whether there is more than one sort.
                        int indexSort = Array.IndexOf(_params.Sorts.Keys.ToArray(), s.Key);
                        DrawSortIcon(indexCol, indexSort, !(_params.Sorts.Count == 1), s.Value, widthChange);
                    }
                }
                else
                {
                    dataGridView.Controls.RemoveByKey("sort" + s.Key);
                    int indexSort = Array.IndexOf(_params.Sorts.Keys.ToArray(), s.Key);
                    DrawSortIcon(indexCol, indexSort, !(_params.Sorts.Count == 1), s.Value, widthChange);
                }
            }
            dataGridView.HorizontalScrollingOffset = scrollOffset;
            dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
        }

        /// <summary>
        /// Chuyển trang
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ChangePage(object sender, EventArgs e)
        {
            // ChangePage moves to the first, previous, next or last page. Each button does nothing
            // when the grid is already on the target page.
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent?.Parent!);
            var pagination = FunctionUtils.GetPagination(_totalItem, _currentPage, AppSettingUtils.SizePage);
            if (sender == pbPaginationFirst)
            {
                if (_currentPage == 1)
                {
                    return;
                }

                _currentPage = 1;
            }
            else if (sender == pbPaginationPre)
            {
                // The second comparison can never be true, so only page 1 stops the Previous
                // button.
                if (_currentPage == 1 || _currentPage == _currentPage - 1)
                {
                    return;
                }

                _currentPage -= 1;
            }
            else if (sender == pbPaginationNext)
            {
                // Likewise, only the last page stops the Next button.
                if (_currentPage == pagination.LastPage || _currentPage == _currentPage + 1)
                {
                    return;
                }

                _currentPage += 1;
            }
            else
            {
                if (_currentPage == pagination.LastPage)
                {
                    return;
                }

                _currentPage = pagination.LastPage;
            }

            // Sort markers and their extra column width are removed before reloading. The handler
            // is detached so these width edits are not saved as user resizes.
            dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;
            foreach (var s in _params.Sorts.Keys)
            {
                if (dataGridView.Controls["sort" + s] != null)
                {
                    dataGridView.Controls.RemoveByKey("sort" + s);
                    // The amount taken off is 30 pixels for a single sort and 15 for several, the
                    // same amounts that are added back after loading.
                    dataGridView.Columns[s].Width -= _params.Sorts.Count == 1 ? FunctionUtils.GetPixel(30, this, true, null, true) : FunctionUtils.GetPixel(15, this, true, null, true);
                }
            }
            dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;

            // Pagination is worked out again for the new page. From and To become the row range
            // that LoadData fetches. IsSaveLog is switched off because only the page changed.
            pagination = FunctionUtils.GetPagination(_totalItem, _currentPage, AppSettingUtils.SizePage);
            _params.End = pagination.To;
            _params.Start = pagination.From;
            _params.IsSaveLog = false;
            // LoadData runs on the UI thread because it rebuilds the grid.
            await (Task)Invoke(new Func<Task>(async () =>
            {
                await LoadData();
            }));
            dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;
            foreach (var s in _params.Sorts)
            {
                int indexCol = dataGridView.Columns.IndexOf(dataGridView.Columns[s.Key.ToString()]);
                int indexSort = Array.IndexOf(_params.Sorts.Keys.ToArray(), s.Key);
                // Width is added back to every sorted column after the reload: 30 pixels for one
                // sort and 15 for several, the amounts removed above. The handler stays detached
                // so these widths are not saved.
                dataGridView.Columns[indexCol].Width += _params.Sorts.Count == 1 ? FunctionUtils.GetPixel(30, this, true, null, true) : FunctionUtils.GetPixel(15, this, true, null, true);
            }

            foreach (var s in _params.Sorts)
            {
                int indexCol = dataGridView.Columns.IndexOf(dataGridView.Columns[s.Key.ToString()]);
                int indexSort = Array.IndexOf(_params.Sorts.Keys.ToArray(), s.Key);
                // The markers are drawn again with no width change, because the widths were
                // already restored above.
                DrawSortIcon(indexCol, indexSort, !(_params.Sorts.Count == 1), s.Value, 0);
            }
            dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
        }

        /// <summary>
        /// Header Column selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            _isFirstLoad = false;
            // The clicked header index is kept for later use by the context menus.
            _clickedHeaderColumnIndex = e.ColumnIndex;

            // Ctrl+click on a header selects that whole column. The current cell is moved to row 0
            // first when the grid has rows.
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                dataGridView.ClearSelection();
                if (dataGridView.Rows.Count > 0)
                {
                    dataGridView.CurrentCell = dataGridView.Rows[0].Cells[e.ColumnIndex];
                }
                dataGridView.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                if (!dataGridView.Columns[e.ColumnIndex].Selected)
                {
                    dataGridView.Columns[e.ColumnIndex].Selected = true;
                    return;
                }
            }
            else
            {
                // A click on the row-number header selects every column.
                if (e.ColumnIndex == 0)
                {
                    dataGridView.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                    for (int i = 0; i < dataGridView.Columns.Count; i++)
                    {
                        if (!dataGridView.Columns[i].Selected)
                        {
                            dataGridView.Columns[i].Selected = true;
                        }
                    }

                    return;
                }

                // Right-click menus and column selection only work when the table holds rows.
                if (_totalItem > 0)
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        if (e.ColumnIndex == 0)
                        {
                            return;
                        }

                        // The menu opens 40 pixels right of and 20 pixels below the header cell's
                        // top-left corner.
                        Point location = dataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location;
                        _contextMenuAllColSelecting.Show(dataGridView, new Point(location.X + 40, location.Y + 20));
                        return;
                    }

                    dataGridView.CurrentCell = dataGridView.Rows[0].Cells[e.ColumnIndex];
                    dataGridView.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                    if (!dataGridView.Columns[e.ColumnIndex].Selected)
                    {
                        dataGridView.Columns[e.ColumnIndex].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// DataGridView Cell selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            _isFirstLoad = false;

            // With Ctrl held and an anchor row already set, a click in the row-number column
            // selects every row between the anchor and the clicked row. Both rows are included,
            // and either may come first.
            if (e.ColumnIndex == 0 && e.RowIndex != -1 && (ModifierKeys & Keys.Control) == Keys.Control && _firstColumnRowAnchor != -1)
            {
                int min = Math.Min(_firstColumnRowAnchor, e.RowIndex);
                int max = Math.Max(_firstColumnRowAnchor, e.RowIndex);
                dataGridView.ClearSelection();

                for (int i = min; i <= max; i++)
                {
                    dataGridView.Rows[i].Selected = true;
                }

                return;
            }

            // Any other Ctrl+click keeps the grid's own multi-select behaviour.
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                return;
            }

            if (Parent?.Parent is Panel)
            {
                if (Parent?.Parent?.Tag is TabItem)
                {
                    FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent?.Parent!);
                }
            }

            IEnumerable<DataGridViewCell> lstCellSelection = dataGridView.SelectedCells.Cast<DataGridViewCell>();
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                // A plain click in the row-number column sets the anchor for later Ctrl range
                // selection and selects the whole row.
                _firstColumnRowAnchor = e.RowIndex;
                dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                if (!dataGridView.Rows[e.RowIndex].Selected)
                {
                    dataGridView.Rows[e.RowIndex].Selected = true;
                }
            }

            // The selection is cleared only when nothing was selected and Shift is not held, so
            // Shift extends the existing selection.
            if (ModifierKeys != Keys.Shift && lstCellSelection.Count() == 0)
            {
                dataGridView.ClearSelection();
            }

            if (e.RowIndex > -1)
            {
                if (e.ColumnIndex == 0)
                {
                    // A row-number click ends here, so the row selection made above is kept.
                    return;
                }

                dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
                dataGridView.CurrentCell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (!dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected)
                {
                    dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
                }
            }
        }

        /// <summary>
        /// DataGridView OnClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            _isFirstLoad = false;
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                return;
            }

            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent?.Parent!);
            if (e.Button == MouseButtons.Right)
            {
                // The selection is copied before the hit cell is selected. This lets a right-click
                // inside the current selection keep it, and selected cells are marked selected
                // again afterwards.
                var dataCellSelection = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                if (ModifierKeys != Keys.Shift && dataCellSelection.Count() == 0)
                {
                    dataGridView.ClearSelection();
                }

                // A right-click opens the cell menu only on a data cell: not a header, and not the
                // row-number column.
                if (dataGridView.HitTest(e.X, e.Y).RowIndex != -1 && dataGridView.HitTest(e.X, e.Y).ColumnIndex > 0)
                {
                    var currentCell = dataGridView.Rows[dataGridView.HitTest(e.X, e.Y).RowIndex].Cells[dataGridView.HitTest(e.X, e.Y).ColumnIndex];
                    var exists = dataCellSelection.Any(x => x.RowIndex == currentCell.RowIndex && x.ColumnIndex == currentCell.ColumnIndex);

                    if (!exists)
                    {
                        dataGridView.ClearSelection();
                    }

                    currentCell.Selected = true;
                    for (int i = 0; i < dataCellSelection.Count; i++)
                    {
                        if (!dataCellSelection[i].Selected)
                        {
                            dataCellSelection[i].Selected = true;
                        }
                    }

                    if (currentCell.RowIndex != -1)
                    {
                        // The menu items are updated from the current selection before the menu is
                        // shown.
                        SetDropdownMenuCellByCondition();
                        SetDropdownMenuTableViewFrezze();
                        _contextMenuCellSelecting.Show(dataGridView, new Point(e.X, e.Y));
                        return;
                    }
                }
            }
            else if (dataGridView.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
            {
                dataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// Hiển thị những dropdown được sử dụng trong context menu cell chọn
        /// </summary>
        private void SetDropdownMenuTableViewFrezze()
        {
            // When every column is on screen there is nothing to scroll, so the freeze item at
            // menu position 2 is disabled.
            if (dataGridView.DisplayedColumnCount(false) == dataGridView.Columns.Count)
            {
                _contextMenuCellSelecting.Items[2].Enabled = false;
                return;
            }

            var dataCellSelection = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
            ((ToolStripMenuItem)_contextMenuCellSelecting.Items[2]).DropDownItems.Clear();

            // Freeze and unfreeze are offered only for a single selected cell. In Row mode, that
            // cell's column is stored as the freeze target.
            if (dataCellSelection.Count == 1)
            {
                if (_cellSelectedFreezee.FreezeTableViewType == FreezeTableViewType.Cancel)
                {
                    _cellSelectedFreezee.ColumnIndex = dataCellSelection.First().ColumnIndex;
                }

                _contextMenuCellSelecting.Items[2].Enabled = true;
                _contextMenuCellSelecting.Items[2].Text = _cellSelectedFreezee.FreezeTableViewType == FreezeTableViewType.Cancel ? Languages.FreezeMenuTooltipTopColumn : Languages.UnfreezeMenuTooltip;
                _contextMenuCellSelecting.Items[2].Image = _cellSelectedFreezee.FreezeTableViewType == FreezeTableViewType.Cancel ? Resources.icon_freezeMenuTopColumn : Resources.icon__freezeMenuPanel;
            }
            else
            {
                _contextMenuCellSelecting.Items[2].Enabled = false;
            }
        }

        #endregion
    }
}
