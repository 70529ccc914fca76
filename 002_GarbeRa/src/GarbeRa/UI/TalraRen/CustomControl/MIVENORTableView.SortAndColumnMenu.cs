// The GMP library is referenced under the alias gmp: its root namespace Math would hide System.Math.
extern alias gmp;
using Microsoft.Win32;
using System.Data;
using GarbeRa.Services;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.AppConstant;
using Font = System.Drawing.Font;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public partial class MIVENORTableView : UserControl
    {
        /// <summary>
        /// Sorts the table by the columns selected in the grid, in the direction named by the
        /// clicked menu item. It removes the old sort icons and the width added for them, stores
        /// the new sort keys, reloads the data, widens tight columns and draws the new icons. Grid
        /// column 0 is never a sort key. An empty table only switches the selection mode. More than
        /// six columns is reported as a ServiceException in an error message.
        /// </summary>
        private async void HandleSort(object sender, EventArgs e)
        {
            try
            {
                var menuItem = (ToolStripMenuItem)sender;
                bool isSortAsc = menuItem.Text == Languages.Common_OrderAscending;

                if (IsEmptyTable || dataGridView.Rows.Count == 0)
                {
                    dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
                    return;
                }

                List<int> selectedColumns = new();
                foreach (DataGridViewColumn column in dataGridView.SelectedColumns)
                {
                    if (column.Index != 0)
                    {
                        selectedColumns.Add(column.Index);
                    }
                }

                if (selectedColumns.Count == 0)
                {
                    return;
                }

                // The position in this list becomes the sort priority. Entry 0 is the primary key,
                // and its icon is drawn with the number 1.
                selectedColumns.Reverse();
                if (selectedColumns.Count > 6)
                {
                    throw new ServiceException(new MIVENORResError { Detail = "020020-122" });
                }
                // The handler is detached while widths are shrunk here, so these width changes are
                // not handled as user resizes. It is re-attached right after the loop.
                dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;
                var keys = _params.Sorts.Keys.GetEnumerator();
                var idx = 0;
                while (keys.MoveNext())
                {
                    var k = keys.Current;
                    if (dataGridView.Controls["sort" + k] != null)
                    {
                        dataGridView.Controls.RemoveByKey("sort" + k);
                        dataGridView.Columns[_listSort[idx]].Width = dataGridView.Columns[_listSort[idx]].Width - (_params.Sorts.Count == 1 ? FunctionUtils.GetPixel(30, this) : FunctionUtils.GetPixel(15, this));
                    }
                    idx++;
                }
                dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
                _params.Sorts.Clear();
                _listSort.Clear();

                // 条件付りセッティング
                var tableDataView = Parent as MIVENORTableDataView;
                // The current filter from the parent data view is carried into the parameters, so
                // sorting keeps the filtered rows.
                _params.FilterCondition = tableDataView.Filter;
                foreach (int column in selectedColumns)
                {
                    // Schema indexes are one less than grid indexes because grid column 0 is not a
                    // schema column. For example, grid column 3 maps to the schema entry with
                    // Index 2. First throws if no entry matches.
                    string col = _paramsTable.Schemas.First(x => x.Index == column - 1).DisplayName;
                    _params.Sorts.Add(col, isSortAsc);
                    _listSort.Add(column);
                }

                // Invoke runs the delegate on the UI thread and returns the Task it produced.
                // Awaiting that Task waits until LoadData has finished, before widths are
                // measured.
                await (Task)Invoke(new Func<Task>(async () =>
                {
                    await LoadData();
                }));


                // コールカラム幅が調整
                Graphics graphics = dataGridView.CreateGraphics();

                for (int i = 0; i < selectedColumns.Count; i++)
                {
                    int columnIndex = selectedColumns[i];
                    if (columnIndex >= 0 && columnIndex < dataGridView.Columns.Count)
                    {
                        var font = dataGridView.ColumnHeadersDefaultCellStyle.Font ?? dataGridView.Font;
                        int columnHeaderWidth = (int)graphics.MeasureString(dataGridView.Columns[selectedColumns[i]].HeaderText, font).Width;

                        // A column is widened only if it is wider than the hidden width and its
                        // spare space after the header text is at most GetPixel(30). For example,
                        // a width of 120 with a header of 100 leaves 20. That column then gains 30
                        // for a single sort, or 15 per column for a multi-column sort, to make
                        // room for the icon.
                        if (dataGridView.Columns[selectedColumns[i]].Width > COLUMN_WIDTH_HIDDEN && dataGridView.Columns[selectedColumns[i]].Width - columnHeaderWidth <= FunctionUtils.GetPixel(30, this))
                        {
                            if (selectedColumns.Count == 1)
                            {
                                dataGridView.Columns[selectedColumns[i]].Width += FunctionUtils.GetPixel(30, this);
                            }
                            else
                            {
                                dataGridView.Columns[selectedColumns[i]].Width += FunctionUtils.GetPixel(15, this);
                            }
                        }
                    }
                }
                // Any icon already present under one of the new keys is removed first, so each
                // sorted column ends up with exactly one icon.
                foreach (var item in _params.Sorts)
                {
                    dataGridView.Controls.RemoveByKey("sort" + item.Key);
                }
                for (int i = 0; i < selectedColumns.Count; i++)
                {
                    // Pass true to indicate this is a multi-column sort
                    DrawSortIcon(selectedColumns[i], i, selectedColumns.Count == 1 ? false : true, isSortAsc ? true : false);
                }

                if (_cellSelectedFreezee.ColumnIndex >= 0 && _cellSelectedFreezee.ColumnIndex < selectedColumns.Max())
                {
                    dataGridView.FirstDisplayedScrollingColumnIndex = selectedColumns[0];
                }
            }
            catch (ServiceException exc)
            {
                MessageUtil.ShowErrorMessage(exc.GetMessage());
            }
            finally
            {
                // SetFirstLoad runs on every exit: the early returns, the error path and normal
                // completion.
                SetFirstLoad();
            }
        }

        /// <summary>
        /// Places an arrow PictureBox at the right edge of a column header. Its Tag is
        /// "indexSort_indexColumn"; the click and paint handlers parse the two parts back out of
        /// it. rec_header.Width is never set, so it stays 0. The icon's x is therefore the running
        /// sum of column widths up to and including indexColumn, minus the icon width and
        /// GetPixel(3). For example, with widths 40, 100 and 80, indexColumn 2, an icon 25 wide and
        /// a margin of 3, x is 220 − 25 − 3 = 192. A non-zero changeWidthValue makes hidden columns
        /// count toward that sum.
        /// </summary>
        private void DrawSortIcon(int indexColumn, int indexSort, bool isMutiColumn = false, bool isSortAsc = true, int changeWidthValue = 0)
        {
            Rectangle rec_header = new Rectangle
            {
                X = 0,
                Y = 1,
                Height = 23,
                Location = new Point
                {
                    X = 0,
                    Y = 1,
                }
            };
            if (changeWidthValue != 0)
            {
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    if (i <= indexColumn)
                    {
                        rec_header.X += dataGridView.Columns[i].Width;
                    }
                }
            }
            else
            {
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    if (i <= indexColumn && dataGridView.Columns[i].Visible)
                    {
                        rec_header.X += dataGridView.Columns[i].Width;
                    }
                }
            }
            string col = _paramsTable.Schemas.First(x => x.Index == indexColumn - 1).DisplayName;
            // Add sort icon in column header
            PictureBox ctl_sort = new()
            {
                Name = "sort" + col,
                Size = isSortAsc ? new(FunctionUtils.GetPixel(25, this), FunctionUtils.GetPixel(12, this)) : new(FunctionUtils.GetPixel(25, this), FunctionUtils.GetPixel(11, this)),
                Image = isSortAsc ? Resources.icon_uparrow : Resources.icon_downarrow,
                SizeMode = PictureBoxSizeMode.StretchImage,
                BackColor = Color.Transparent,
                Tag = $"{indexSort}_{indexColumn}",
            };
            // The priority number is painted only when more than one column is sorted; a single
            // sort shows just the arrow.
            if (isMutiColumn)
            {
                ctl_sort.Paint += new PaintEventHandler(PictBox_Paint);
            }
            ctl_sort.Location = new Point(
                rec_header.Location.X + rec_header.Width - ctl_sort.Width - FunctionUtils.GetPixel(3, this),
                6
            );
            ctl_sort.Click += new EventHandler(PictBox_Click);
            dataGridView.Controls.Add(ctl_sort);
        }

        /// <summary>
        /// Moves the existing sort icons to the right edge of their columns after widths change.
        /// The grid is scrolled back to offset 0 first, because the positions are sums of column
        /// widths and ignore scrolling. The lookup treats each sort key, which is a schema display
        /// name, as a grid column name. Each icon keeps its Y, and the width handler is detached
        /// during the move.
        /// </summary>
        private void ResetPositionSortIcon()
        {
            dataGridView.ColumnWidthChanged -= DataGridView_ColumnWidthChanged;
            if (_params.Sorts != null && _params.Sorts.Count > 0)
            {
                dataGridView.HorizontalScrollingOffset = 0;
                foreach (var item in _params.Sorts)
                {
                    if (dataGridView.Controls["sort" + item.Key] != null)
                    {
                        int columnIndex = dataGridView.Columns[item.Key].Index;
                        int widthDistance = 0;
                        for (int i = 0; i < dataGridView.Columns.Count; i++)
                        {
                            // Only visible columns strictly left of the target are summed. Adding
                            // the target's own width on the next step gives the same right edge
                            // that DrawSortIcon computes.
                            if (i < columnIndex && dataGridView.Columns[i].Visible)
                            {
                                widthDistance += dataGridView.Columns[i].Width;
                            }
                        }
                        dataGridView.Controls["sort" + item.Key].Location = new Point(widthDistance + dataGridView.Columns[item.Key].Width - dataGridView.Controls["sort" + item.Key].Width - FunctionUtils.GetPixel(3, this), dataGridView.Controls["sort" + item.Key].Location.Y);
                    }
                }
            }
            dataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
        }

        /// <summary>
        /// Handles a click on a sort icon like a click on its column header. The grid column index
        /// is taken from the part of the Tag after the last "_". Index 0 selects every column.
        /// Otherwise, when there are items, only that column is selected. A right click also opens
        /// the column context menu, offset (40, 20) from the header cell.
        /// </summary>
        private void PictBox_Click(object sender, EventArgs e)
        {
            int index = int.Parse(((sender as PictureBox).Tag.ToString()).Split("_").Last());
            _clickedHeaderColumnIndex = index;

            if (index == 0)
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
            if (_totalItem > 0)
            {
                dataGridView.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    if (dataGridView.Columns[i].Selected)
                    {
                        dataGridView.Columns[i].Selected = false;
                    }
                }
                if (!dataGridView.Columns[index].Selected)
                {
                    dataGridView.Columns[index].Selected = true;
                }
                if (((MouseEventArgs)e).Button == MouseButtons.Right)
                {
                    if (index == 0) return;
                    Point headerPoint = dataGridView.GetCellDisplayRectangle(index, -1, false).Location;
                    _contextMenuAllColSelecting.Show(dataGridView, new Point(headerPoint.X + 40, headerPoint.Y + 20));
                }
            }
        }

        /// <summary>
        /// Paints the sort priority on a multi-column icon: the part of the Tag before "_" plus
        /// one. A Tag of "0_5" draws "1". A new Arial 8 font is created on each paint and disposed
        /// in finally.
        /// </summary>
        private void PictBox_Paint(object? sender, PaintEventArgs e)
        {
            // Create string to draw.
            int number = int.Parse(((sender as PictureBox).Tag.ToString()).Split("_").First()) + 1;
            String drawString = number.ToString();
            // Set up string.
            Font drawFont = new("Arial", 8);
            try
            {
                // Draw string to screen.
                e.Graphics.DrawString(drawString, drawFont, Brushes.Black, new Point(0,-1));
            }
            finally
            {
                drawFont?.Dispose();
            }
        }

        /// <summary>
        /// Applies a filter chosen from the column menu. Custom conditions open the formula dialog
        /// on the UI thread. Other types run DefineCondition on a thread-pool thread with the
        /// parent form's loading indicator shown. The indicator is hidden in finally even if
        /// DefineCondition throws.
        /// </summary>
        private async void HandleMenuContext(object sender, EventArgs e, TypeCondition type, TypeColumn typeColumn, string conditionOperator = "AND", TypeFiltering typeFiltering = TypeFiltering.replace, string format = "")
        {
            IsFilterDataTable = true;
            if (type == TypeCondition.Custom)
            {
                HandleCustom(typeFiltering);
            }
            else
            {
                try
                {
                    this.ParentForm.ShowLoading(false);
                    await Task.Run(() =>
                    {
                        DefineCondition(type, typeColumn, conditionOperator, typeFiltering, format);
                    });
                }
                finally
                {
                    this.ParentForm.HideLoading();
                }
            }
        }

        /// <summary>
        /// Opens the table maintenance dialog for a column. The column is the first selected cell's
        /// column, or _clickedHeaderColumnIndex + 1 when no cell is selected.
        /// </summary>
        private void HandleDefineField(object sender, EventArgs e)
        {
            var cell = dataGridView.SelectedCells.Cast<DataGridViewCell>().FirstOrDefault();
            var maintainTable = new MaintainTableForm(_pathTable, true, cell is null ? _clickedHeaderColumnIndex + 1 : cell.ColumnIndex);
            maintainTable.ShowDialog(this);
        }

        /// <summary>
        /// Collapses or restores the selected columns, depending on whether the menu text is the
        /// hide label. It stores the changes through the table service and then redraws the sort
        /// icons. Column 0 is skipped. _ignoreSizeChangedEvent stays true while widths change and
        /// until the service call returns.
        /// </summary>
        private async void HandleHideColumns(object sender, EventArgs e)
        {
            bool isHide = ((ToolStripMenuItem)sender).Text == Languages.Common_HideColumn;
            int widthDefault = COLUMN_WIDTH_HIDDEN;

            _ignoreSizeChangedEvent = true;
            List<int> columnIndexes = new();

            for (int i = 0; i < dataGridView.SelectedColumns.Count; i++)
            {
                int columnIndex = dataGridView.SelectedColumns[i].Index;
                if (columnIndex == 0)
                {
                    continue;
                }
                if (isHide)
                {
                    // Both branches store the current width whenever the column is wider than the
                    // hidden width. That way restoring can return to it, and a column already at
                    // the hidden width does not overwrite the stored value.
                    if (!_columnWidthsHidden.ContainsKey(columnIndex) && dataGridView.SelectedColumns[i].Width > widthDefault)
                    {
                        _columnWidthsHidden[columnIndex] = dataGridView.SelectedColumns[i].Width;
                    }
                    else if (dataGridView.SelectedColumns[i].Width > widthDefault)
                    {
                        _columnWidthsHidden[columnIndex] = dataGridView.SelectedColumns[i].Width;
                    }
                    _columnsHidden.Add(columnIndex);
                    dataGridView.SelectedColumns[i].Width = widthDefault;

					// Thumgy独自のデータベースの情報変更（msdbには変更なし）
					columnIndexes.Add(dataGridView.SelectedColumns[i].Index - 1);
                }
                else
                {
                    int oldWidth;
                    bool isChangeWidth = false;
                    // Only columns with a stored width can be restored; other selected columns are
                    // left unchanged and not reported.
                    if (_columnWidthsHidden.ContainsKey(columnIndex))
                    {
                        oldWidth = _columnWidthsHidden[columnIndex];
                        if (dataGridView.Columns[columnIndex].Width == widthDefault)
                        {
                            // A column still at the hidden width gets its stored width plus
                            // GetPixel(15). Otherwise it gets the stored width with a minimum of
                            // 40, so a stored 30 gives 40.
                            dataGridView.Columns[columnIndex].Width = oldWidth + FunctionUtils.GetPixel(15, this);
                        }
                        else
                        {
                            dataGridView.Columns[columnIndex].Width = oldWidth > 40 ? oldWidth : 40;
                        }
                        for (int idx = 0; idx < _columnsHidden.Count; idx++)
                        {
                            if (_columnsHidden[idx] == columnIndex)
                            {
                                _columnsHidden.RemoveAt(idx);
                            }
                        }
						// 変更した列の左隣に表示列が存在する場合
						if (columnIndex > 0)
						{
							// Thumgy独自のデータベースの情報変更（msdbには変更なし）
							columnIndexes.Add(columnIndex - 1);
						}
						isChangeWidth = true;
                    }
                    if (isChangeWidth)
                    {
                        // Restored columns are recorded in _ignoreSizeChangeColumns alongside the
                        // width change made above.
                        _ignoreSizeChangeColumns.Add(columnIndex);
                    }
                }
            }
            await _tableService.ToggleInvisibleColumnTable(_paramsTable.FileFullPath, isHide, columnIndexes);
            _ignoreSizeChangedEvent = false;

            // Sort standard column width
            foreach (var item in _params.Sorts)
            {
                dataGridView.Controls.RemoveByKey("sort" + item.Key);
            }
            Graphics graphics = dataGridView.CreateGraphics();
            foreach (var item in _params.Sorts)
            {
                // The grid column is found by treating the sort key, a display name, as the column
                // name.
                int columnIndex = dataGridView.Columns.IndexOf(dataGridView.Columns[item.Key.ToString()]);
                var font = dataGridView.ColumnHeadersDefaultCellStyle.Font ?? dataGridView.Font;
                int columnHeaderWidth = (int)graphics.MeasureString(dataGridView.Columns[columnIndex].HeaderText, font).Width;
                // The priority shown on the icon is the key's position among _params.Sorts.Keys.
                int columnNameIndex = Array.IndexOf(_params.Sorts.Keys.ToArray(), item.Key);
                // The icon is drawn again only if the column leaves more than GetPixel(20) beyond
                // its header text. For example, a width of 150 with a header of 120 leaves 30 and
                // gets an icon. A collapsed column normally fails this test and shows none.
                if (dataGridView.Columns[columnIndex].Width - columnHeaderWidth > FunctionUtils.GetPixel(20, this))
                {
                    DrawSortIcon(columnIndex, columnNameIndex, _params.Sorts.Count == 1 ? false : true, item.Value);
                }
            }
        }

        /// <summary>
        /// Opens the formula dialog with empty inputs. When it reports a condition, the condition
        /// is applied with the given filtering mode on top of the current filter.
        /// </summary>
        private void HandleCustom(TypeFiltering typeFiltering)
        {
            CalculateForm calculateForm = new()
            {
                Formula = string.Empty,
                TableParam = _paramsTable,
                DataTypeField = string.Empty,
                Format = string.Empty,
                SetCondition = new CalculateForm.Condition(value =>
                {
                    ApplyFilteringCondition(value, typeFiltering, _params.FilterCondition);
                }),
            };
            calculateForm.ShowDialog(this);
        }

        /// <summary>
        /// Returns the largest (for_max) or smallest integer string in the list, compared as
        /// arbitrary-precision GMP integers. Commas are removed from every element of the caller's
        /// list in place, and the returned string is the one without commas. The comparisons are
        /// strict, so on a tie the earliest element wins. For ["1,200", "950", "1,300"], max
        /// returns "1300" and min returns "950". An empty list leaves idx at -1, so the final
        /// indexing throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetMPZValueFromList(List<string> listValues, bool for_max)
        {
            gmp::Math.Gmp.Native.mpz_t gmp_value = "0";
            int idx = -1;
            for (int i = 0; i < listValues.Count(); i++)
            {
                listValues[i] = listValues[i].Replace(",", "");
                if (i == 0)
                {
                    gmp_value = listValues[i];
                    idx = i;
                    continue;
                }
                gmp::Math.Gmp.Native.mpz_t gmp_item = listValues[i];
                if (for_max)
                {
                    if (gmp::Math.Gmp.Native.gmp_lib.mpz_cmp(gmp_item, gmp_value) > 0)
                    {
                        gmp::Math.Gmp.Native.gmp_lib.mpz_set(gmp_value, gmp_item);
                        idx = i;
                    }
                }
                else
                {
                    if (gmp::Math.Gmp.Native.gmp_lib.mpz_cmp(gmp_item, gmp_value) < 0)
                    {
                        gmp::Math.Gmp.Native.gmp_lib.mpz_set(gmp_value, gmp_item);
                        idx = i;
                    }
                }
                // Each temporary GMP value is cleared after its comparison, and the running value
                // is cleared after the loop, which frees their GMP memory.
                gmp::Math.Gmp.Native.gmp_lib.mpz_clear(gmp_item);
            }
            gmp::Math.Gmp.Native.gmp_lib.mpz_clear(gmp_value);

            return listValues[idx];
        }

        /// <summary>
        /// Does the same as GetMPZValueFromList but compares GMP floating-point values. It also
        /// strips commas in place and keeps the earliest element on a tie. For ["2.5", "10.25",
        /// "-3"], max returns "10.25" and min returns "-3".
        /// </summary>
        private static string GetMPFValueFromList(List<string> listValues, bool for_max)
        {
            gmp::Math.Gmp.Native.mpf_t gmp_value = "0";
            int idx = -1;
            for (int i = 0; i < listValues.Count(); i++)
            {
                listValues[i] = listValues[i].Replace(",", "");
                if (i == 0)
                {
                    gmp_value = listValues[i];
                    idx = i;
                    continue;
                }
                gmp::Math.Gmp.Native.mpf_t gmp_item = listValues[i];
                if (for_max)
                {
                    if (gmp::Math.Gmp.Native.gmp_lib.mpf_cmp(gmp_item, gmp_value) > 0)
                    {
                        gmp::Math.Gmp.Native.gmp_lib.mpf_set(gmp_value, gmp_item);
                        idx = i;
                    }
                }
                else
                {
                    if (gmp::Math.Gmp.Native.gmp_lib.mpf_cmp(gmp_item, gmp_value) < 0)
                    {
                        gmp::Math.Gmp.Native.gmp_lib.mpf_set(gmp_value, gmp_item);
                        idx = i;
                    }
                }
                gmp::Math.Gmp.Native.gmp_lib.mpf_clear(gmp_item);
            }
            gmp::Math.Gmp.Native.gmp_lib.mpf_clear(gmp_value);

            return listValues[idx];
        }
    }
}
