/*
 * Adds clipboard copy, column auto-sizing, column freezing, per-cell colouring and localized field
 * labels to a data grid control, saving widths, freeze state and colours through the table
 * service. Grid column 0 holds a row number, so grid column i maps to the schema with Index i-1.
 * The value in column 0 is also the row key in the (row, column) map of hex colours.
 * LoadCellColors fills that map, and HandleColor and ResetColor update it and the store in step.
 * _cellSelectedFreezee carries the frozen column and hidden-column count between calls, and
 * ResetPositionSortIcon runs after every freeze change.
 */
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using CsvHelper;
using System.Data;
using System.Drawing.Drawing2D;
using System.Text.Json;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public partial class MIVENORTableView : UserControl
    {
        #region "Event Click Context Menu"
        private void dataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Setting Handled after the custom copy keeps the grid's built-in Ctrl+C from also
            // writing to the clipboard.
            if (e.Control && e.KeyCode == Keys.C)
            {
                HandleCopie(sender, e);
                e.Handled = true;
            }
        }

        private void ItemMainTainContextMenuStripClick(object sender, EventArgs e)
        {
            // The dialog gets the current filter condition and runs modally. Once it closes, the
            // grid is put back into row-header selection mode.
            MaintainTableForm maintainTableForm = new MaintainTableForm(_pathTable, false)
            {
                FilterCondition = _params.FilterCondition
            };
            maintainTableForm.ShowDialog(this);
            dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
        }
        #endregion

        private static string ConvertMultiLanguageFieldName(string name)
        {
            // The text before the first underscore picks the label, and the remainder keeps its
            // leading underscore. For example, "SUM_Price" gives "SUM" and "_Price", so the result
            // is Common_SUM followed by "_Price". A name with no underscore makes the whole name
            // the key and leaves an empty remainder.
            var fieldName = name.Split("_")[0];
            var otherFieldName = name.Remove(0, fieldName.Length);
            // Any prefix not listed returns the name unchanged. Note that "PERCENTAGE" and
            // "TOTALPERCENTAGE" both map to the same resource.
            return fieldName switch
            {
                "SUM" => GarbeRa.UI.Properties.Languages.Common_SUM + otherFieldName,
                "AVERAGE" => GarbeRa.UI.Properties.Languages.Common_AVERAGE + otherFieldName,
                "MIN" => GarbeRa.UI.Properties.Languages.Common_MIN + otherFieldName,
                "MAX" => GarbeRa.UI.Properties.Languages.Common_MAX + otherFieldName,
                "PERCENTAGE" => GarbeRa.UI.Properties.Languages.Common_TOTALPERCENTAGE + otherFieldName,
                "PERCENTAGECASES" => GarbeRa.UI.Properties.Languages.Common_PERCENTAGECASES + otherFieldName,
                "TOTALPERCENTAGE" => GarbeRa.UI.Properties.Languages.Common_TOTALPERCENTAGE + otherFieldName,
                "STANDARDDEVIATION" => GarbeRa.UI.Properties.Languages.Common_STANDARDDEVIATION + otherFieldName,
                "COUNTS" => GarbeRa.UI.Properties.Languages.Common_COUNTS + otherFieldName,
                _ => name,
            };
        }
        private static string ConvertMultiLanguageFieldNameBefore(string name)
        {
            var languageService = ServiceProvider.GetService<ILanguageService>();
            // The last underscore-separated part is the key, and the rest keeps its trailing
            // underscore. For example, "Region_BLANK" becomes "Region_" plus Common_BLANK. A name
            // with no underscore is wholly the key, so "BLANK" alone yields just Common_BLANK.
            var lastPart = name.Split("_").Last();
            var otherFieldName = name.Remove(name.Length - lastPart.Length, lastPart.Length);
            return lastPart switch
            {
                "BLANK" => otherFieldName + GarbeRa.UI.Properties.Languages.Common_BLANK,
                _ => name,
            };
        }

        #region "Auto Size"
        /// <summary>
        /// Sizes every grid column and writes the chosen widths into the schemas, then saves them
        /// with UpdateFieldWidth. A first schema with WidthField 0 means no widths are stored yet,
        /// so widths are measured. Otherwise measured widths are reconciled with the stored ones.
        /// </summary>
        private async Task AutoSizeColumn()
        {
            var tableService = ServiceProvider.GetService<ITableService>();
            GarbeRa.Services.Database.Models.Table tableInfo;
            // Reference tables are looked up by path and project name, and others by path in the
            // main project. The schemas found replace those in _paramsTable before any width is
            // written into them.
            if (_tableSourceInfo.IsReferenceTable)
            {
                tableInfo = await tableService.GetTableReference(_pathTable, _tableSourceInfo.ProjectName);

            }
            else
            {
                tableInfo = await tableService.GetTableMainProject(_pathTable);
            }
            _paramsTable.Schemas = tableInfo.Schemas;
            // Appends one zero slot per column, so the indexed writes to _listAutoSizeColumn[i]
            // below have room.
            _listAutoSizeColumn.AddRange(Enumerable.Repeat(0, dataGridView.Columns.Count));
            if (_paramsTable.Schemas.First().WidthField == 0)
            {
                Graphics g = dataGridView.CreateGraphics();
                dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
                // At most the first 40 rows are sampled when checking for long cell text.
                int rowSample = dataGridView.Rows.Count > 40 ? 40 : dataGridView.Rows.Count;
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    if (i == 0)
                    {
                        dataGridView.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                        dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        if (dataGridView.Rows.Count != 0)
                        {
                            // The row-number column is sized to the text in the last row's first
                            // cell plus 5 scaled pixels. With no rows it falls back to a fixed 40.
                            var number_width = (int)g.MeasureString(dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[0].Value.ToString(), dataGridView.Font).Width + FunctionUtils.GetPixel(5, dataGridView, YAxis: true);
                            dataGridView.Columns[0].Width = System.Math.Max(FunctionUtils.GetPixel(number_width, dataGridView, YAxis: true), dataGridView.Columns[0].MinimumWidth); // Windows raises a width below MinimumWidth to it; Mono throws
                        }
                        else
                        {
                            dataGridView.Columns[0].Width = 40;
                        }

                    }
                    else
                    {
                        dataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                        int maxWidthCell = 0;
                        // The header width includes 25 scaled pixels of extra room beyond the
                        // measured header text.
                        int maxWidthHeader = (int)g.MeasureString(dataGridView.Columns[i].HeaderText, dataGridView.Font).Width + FunctionUtils.GetPixel(25, dataGridView, YAxis: true);
                        for (int j = 0; j < rowSample; j++)
                        {
                            // Only cells longer than 64 characters change maxWidthCell. If the
                            // text is still over 64 after trimming, the first 63 characters are
                            // measured; otherwise the header width is used. Each such row
                            // overwrites the value, so the last long row in the sample decides it.
                            if (dataGridView.Rows[j].Cells[i].Value.ToString().Length > 64)
                            {
                                if (dataGridView.Rows[j].Cells[i].Value.ToString()?.Trim().Length  > 64)
                                {
                                    maxWidthCell = (int)g.MeasureString(dataGridView.Rows[j].Cells[i].Value.ToString().Substring(0, 63), dataGridView.Font).Width;
                                }
                                else
                                {
                                    maxWidthCell = maxWidthHeader;
                                }
                            }
                        }
                        // This is the width the grid chose under DisplayedCells sizing. The header
                        // width wins if larger; otherwise a long-cell width is used if one was
                        // found, else this width. For example, a header of 80+25=105 over a
                        // 90-pixel column gives 105.
                        int schemaWidth = dataGridView.Columns[i].Width;
                        if (maxWidthHeader > schemaWidth)
                        {
                            _listAutoSizeColumn[i] = maxWidthHeader;
                        }
                        else
                        {
                            _listAutoSizeColumn[i] = maxWidthCell == 0 ? schemaWidth : maxWidthCell;
                        }
                        dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        // A hidden column keeps its computed width in _columnWidthsHidden for
                        // later, while its visible width is set to COLUMN_WIDTH_HIDDEN.
                        if (_columnsHidden.Contains(i))
                        {
                            if (maxWidthHeader > schemaWidth)
                            {
                                _columnWidthsHidden[i] = maxWidthHeader;
                            }
                            else
                            {
                                _columnWidthsHidden[i] = maxWidthCell == 0 ? schemaWidth : maxWidthCell;
                            }
                            dataGridView.Columns[i].Width = COLUMN_WIDTH_HIDDEN;
                        }
                        else
                        {
                            if (maxWidthHeader > schemaWidth)
                            {
                                dataGridView.Columns[i].Width = maxWidthHeader;
                            }
                            else
                            {
                                dataGridView.Columns[i].Width = maxWidthCell == 0 ? schemaWidth : maxWidthCell;
                            }
                        }

                    }
                    // A width the column had before filtering, looked up by column name, overrides
                    // the computed one.
                    if (columnsWidthBeforeFilter.ContainsKey(dataGridView.Columns[i].Name))
                    {
                        dataGridView.Columns[i].Width = columnsWidthBeforeFilter[dataGridView.Columns[i].Name];
                    }
                    if (i != 0)
                    {
                        if (_columnsHidden.Contains(i))
                        {
                            // For a hidden column, a stored width no larger than
                            // COLUMN_WIDTH_HIDDEN is saved as 0, so the narrow placeholder width
                            // is not recorded as the field width.
                            _paramsTable.Schemas.Where(s => s.Index == i - 1).FirstOrDefault().WidthField = _columnWidthsHidden[i] > COLUMN_WIDTH_HIDDEN ? _columnWidthsHidden[i] : 0;
                        }
                        else
                        {
                            _paramsTable.Schemas.Where(s => s.Index == i - 1).FirstOrDefault().WidthField = dataGridView.Columns[i].Width;
                        }
                    }
                    dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }
                g.Dispose();
            }
            else
            {
                // When widths are already stored, each column is measured the same way, then
                // compared with its stored width.
                for (int i = 0; i < dataGridView.Columns.Count; i++)
                {
                    if (i == 0)
                    {
                        Graphics g = dataGridView.CreateGraphics();
                        dataGridView.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                        dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        if (dataGridView.Rows.Count != 0)
                        {
                            var number_width = (int)g.MeasureString(dataGridView.Rows[dataGridView.Rows.Count - 1].Cells[0].Value.ToString(), dataGridView.Font).Width + FunctionUtils.GetPixel(5, dataGridView, YAxis: true);

                            dataGridView.Columns[0].Width = System.Math.Max(FunctionUtils.GetPixel(number_width, dataGridView, YAxis: true), dataGridView.Columns[0].MinimumWidth); // Windows raises a width below MinimumWidth to it; Mono throws
                        }
                        else
                        {
                            dataGridView.Columns[0].Width = 40;
                        }
                        g.Dispose();
                    }
                    else
                    {
                        dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

                        int rowSample = dataGridView.Rows.Count > 40 ? 40 : dataGridView.Rows.Count;
                        Graphics g = dataGridView.CreateGraphics();
                        dataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                        int maxWidthCell = 0;
                        int maxWidthHeader = (int)g.MeasureString(dataGridView.Columns[i].HeaderText, dataGridView.Font).Width + FunctionUtils.GetPixel(25, dataGridView, YAxis: true);
                        for (int j = 0; j < rowSample; j++)
                        {
                            if (dataGridView.Rows[j].Cells[i].Value.ToString().Length > 64)
                            {
                                if (dataGridView.Rows[j].Cells[i].Value.ToString()?.Trim().Length > 64)
                                {
                                    maxWidthCell = (int)g.MeasureString((dataGridView.Rows[j].Cells[i].Value.ToString()).Substring(0, 63), dataGridView.Font).Width;
                                }
                                else
                                {
                                    maxWidthCell = maxWidthHeader;
                                }
                            }
                        }
                        int schemaWidth = dataGridView.Columns[i].Width;
                        dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                        if (maxWidthHeader > schemaWidth)
                        {
                            dataGridView.Columns[i].Width = maxWidthHeader;
                        }
                        else
                        {
                            dataGridView.Columns[i].Width = maxWidthCell == 0 ? schemaWidth : maxWidthCell;
                        }
                        // The measured width is kept in _listAutoSizeColumn before any pre-filter
                        // override is applied.
                        _listAutoSizeColumn[i] = dataGridView.Columns[i].Width;
                        if (columnsWidthBeforeFilter.ContainsKey(dataGridView.Columns[i].Name))
                        {
                            dataGridView.Columns[i].Width = columnsWidthBeforeFilter[dataGridView.Columns[i].Name];
                        }
                        // A column wider than its stored width (40 if no schema has Index i-1)
                        // updates the stored width. Otherwise the column takes the stored width,
                        // capped at Interval. For example, a measured 120 against a stored 150
                        // sets the column to 150, or to Interval if that is smaller.
                        if (dataGridView.Columns[i].Width > (_paramsTable.Schemas.Where(s => s.Index == i - 1).FirstOrDefault()?.WidthField ?? 40))
                        {
                            if (_paramsTable.Schemas.Where(s => s.Index == i - 1).FirstOrDefault() != null)
                            {
                                _paramsTable.Schemas.Where(s => s.Index == i - 1).First().WidthField = dataGridView.Columns[i].Width;
                            }


                        }
                        else
                        {
                            int schemaWidthNew = _paramsTable.Schemas.Where(s => s.Index == i - 1).FirstOrDefault()?.WidthField ?? 40;
                            dataGridView.Columns[i].Width = (schemaWidthNew > Interval ? Interval : schemaWidthNew);
                        }
                        g.Dispose();
                    }
                    dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }
            }

            // Saves every WidthField set above in one call.
            await tableService.UpdateFieldWidth(_paramsTable);
        }
        #endregion

        private void TextAlignmentByTypeData(List<GarbeRa.Services.Database.Models.Schema> schemas)
        {
            // Sorting by Index lines schemas up with grid columns, so grid column i uses
            // schemas[i-1]. The list needs at least one entry per column after the first. Column 0
            // keeps its alignment.
            schemas = schemas.OrderBy(item => item.Index).ToList();
            for (int i = 1; i < dataGridView.Columns.Count; i++)
            {
                // Columns typed "str" are left-aligned, and every other type is right-aligned.
                if (schemas[i - 1].Type == "str")
                {
                    dataGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else
                {
                    dataGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }
        private void HandleCopie(object sender, EventArgs e)
        {
            if (dataGridView.SelectedCells.Count == 0)
            {
                return;
            }
            bool copyColumnName = false;
            // Yes includes a header row. The default button is No, so pressing Enter copies
            // without headers.
            using (new BoldMessageBox(onlyButtonOk: false))
            {
                copyColumnName = MessageBox.Show(Languages.Message_Copy_Confirmation, Languages.Copy_Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
            }
            // Rows and columns are gathered separately, so the copied block is every selected row
            // crossed with every selected column. For example, selecting only A1 and B2 copies
            // both rows with both columns, four values in all.
            var groupedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>()
                    .GroupBy(m => m.RowIndex)
                    .OrderBy(g => g.Key)
                    .ToList();
            var groupedColumns = dataGridView.SelectedCells.Cast<DataGridViewCell>()
                    .Select(n => n.OwningColumn).Distinct()
                    .OrderBy(c => c.Index).ToList();
            List<string> lines = new List<string>();
            if (copyColumnName == true)
            {
                string headerLine = string.Join("\t", groupedColumns.Select(col => col.HeaderText));
                lines.Add(headerLine);
            }
            foreach (var group in groupedCells)
            {
                int key = group.Key;
                DataGridViewRow row = dataGridView.Rows[key];
                // Null cell values become empty strings, and values are tab-separated. A line can
                // only be empty when one column is copied and its value is empty, and such rows
                // are dropped.
                string line = string.Join("\t", groupedColumns.Select(col => row.Cells[col.Index].Value?.ToString() ?? ""));
                if (!string.IsNullOrEmpty(line))
                {
                    lines.Add(line);
                }
            }
            // Gửi lên clipboard
            if (lines.Count > 0)
            {
                // Lines are joined with the platform newline, giving text that pastes as rows and
                // columns into spreadsheet tools.
                Clipboard.SetText(string.Join(Environment.NewLine, lines));
            }
            else
            {
                // A single space is placed instead, since Clipboard.SetText rejects an empty
                // string.
                Clipboard.SetDataObject(" ");
            }
        }
        #region "Table Freeze"
        /// <summary>
        /// Toggles the freeze. From Cancel it freezes the chosen column; from any other state it
        /// unfreezes. Both paths pass isClicked so the new state is saved.
        /// </summary>
        private async Task HandleTableViewFreeze(object sender, EventArgs e)
        {
            if (_cellSelectedFreezee.FreezeTableViewType == FreezeTableViewType.Cancel)
            {
                await HandleTableViewFreezeeContext(FreezeTableViewType.Column, true);
            }
            else
            {
                await HandleTableViewFreezeeContext(FreezeTableViewType.Cancel, true);
            }

        }

        private async Task HandleTableViewFreezeeContext(FreezeTableViewType freezeTableViewType, bool isClicked = false, bool isInitFreeze = false)
        {
            switch (freezeTableViewType)
            {
                case FreezeTableViewType.Column:
                    // Freezing needs a column index inside the grid and above 0, so the row-number
                    // column is never the target.
                    if (dataGridView.Columns.Count > _cellSelectedFreezee.ColumnIndex && _cellSelectedFreezee.ColumnIndex > 0)
                    {
                        // Prefers a first-displayed index already stored in the freeze state.
                        // Otherwise it takes the grid's current first scrolled column if the view
                        // is scrolled, else 0.
                        int firstDisplayedColumnIndex = _cellSelectedFreezee.FirstDisplayedColumnIndex > 0 ?
                            _cellSelectedFreezee.FirstDisplayedColumnIndex :
                            _scrollValue > 0 ?
                            dataGridView.FirstDisplayedScrollingColumnIndex :
                            0;
                        // Columns 1 to firstDisplayedColumnIndex-1 are hidden, so the frozen block
                        // starts at the row-number column and continues from the position the user
                        // had scrolled to. For example, with first displayed 3 and column 5
                        // chosen, columns 1 and 2 are hidden and 0, 3, 4 and 5 stay pinned.
                        for (int i = 1; i < firstDisplayedColumnIndex; i++)
                        {
                            dataGridView.Columns[i].Visible = false;
                        }
                        _cellSelectedFreezee.FirstDisplayedColumnIndex = firstDisplayedColumnIndex;
                        _cellSelectedFreezee.FreezeTableViewType = FreezeTableViewType.Column;
                        // In a DataGridView, freezing one column also freezes every column to its
                        // left in display order. The grey back colour marks the frozen edge.
                        dataGridView.Columns[_cellSelectedFreezee.ColumnIndex].Frozen = true;
                        dataGridView.Columns[_cellSelectedFreezee.ColumnIndex].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(197, 197, 197);

                    }
                    break;
                case FreezeTableViewType.Cancel:
                    // Cancelling does nothing unless a column above 0 was recorded.
                    if (_cellSelectedFreezee.ColumnIndex > 0)
                    {
                        _cellSelectedFreezee.FreezeTableViewType = FreezeTableViewType.Cancel;
                        // Re-shows the columns hidden when freezing, clears the grey marker, and
                        // unfreezes columns 1 through the frozen one, since all of them were
                        // pinned together.
                        for (int i = 0; i < _cellSelectedFreezee.FirstDisplayedColumnIndex; i++)
                        {
                            dataGridView.Columns[i].Visible = true;
                        }
                        dataGridView.Columns[_cellSelectedFreezee.ColumnIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Empty;
                        for (int i = 1; i <= _cellSelectedFreezee.ColumnIndex; i++)
                        {
                            dataGridView.Columns[i].Frozen = false;
                        }
                        // Resetting to 0 makes the next freeze take its first displayed column
                        // from the current scroll position again.
                        _cellSelectedFreezee.FirstDisplayedColumnIndex = 0;
                    }
                    break;
            }
            // Only Column and Cancel reposition the sort icon. The state is saved only when the
            // change came from a click.
            if (freezeTableViewType == FreezeTableViewType.Column || freezeTableViewType == FreezeTableViewType.Cancel)
            {
                ResetPositionSortIcon();
                if (isClicked)
                {
                    await ServiceProvider.GetService<ITableService>().UpdateTableFreezeeValue(_paramsTable.Id, _cellSelectedFreezee);
                }
            }
        }
        #endregion
        /// <summary>
        /// The handler is async void, so a failure in SaveCellColors surfaces as an unhandled
        /// exception rather than to the caller.
        /// </summary>
        private async void HandleColor(object sender, EventArgs e)
        {
            if (dataGridView.SelectedCells.Count == 0)
            {
                return;
            }
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.AllowFullOpen = true;
                colorDialog.FullOpen = true;
                DialogResult result = colorDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    Color selectedColor = colorDialog.Color;
                    var saveColors = new List<GarbeRa.Services.Database.Models.ColorTable>();
                    // One HTML colour string is shared by every selected cell and is both kept in
                    // memory and saved.
                    var hexColor = ColorTranslator.ToHtml(selectedColor);
                    foreach (DataGridViewCell cell in dataGridView.SelectedCells)
                    {
                        // The key uses the row's column-0 value, not RowIndex, so the colour is
                        // tied to that value rather than to where the row sits in the grid.
                        int indexKey = Convert.ToInt32(dataGridView.Rows[cell.RowIndex].Cells[0].Value);
                        // Assigning by key replaces any colour the cell already had. Each cell is
                        // invalidated so it repaints in the new colour.
                        _cellColors[(indexKey, cell.ColumnIndex)] = hexColor;
                        var saveColor = new GarbeRa.Services.Database.Models.ColorTable()
                        {
                            NameTable = _params.Table.Name,
                            ColumnName = dataGridView.Columns[cell.ColumnIndex].Name,
                            ColumnIndex = cell.ColumnIndex,
                            RealIndex = indexKey,
                            ColorHex = hexColor
                        };
                        saveColors.Add(saveColor);
                        dataGridView.InvalidateCell(cell);
                    }
                    // Every coloured cell is saved in one batch after the loop.
                    await ServiceProvider.GetService<ITableService>().SaveCellColors(saveColors);
                }
            }
        }
        private async void ResetColor(object sender, EventArgs e)
        {
            if (dataGridView.SelectedCells.Count == 0)
            {
                return;
            }
            var removeColors = new List<ColorTable>();
            foreach (DataGridViewCell cell in dataGridView.SelectedCells)
            {
                int indexKey = Convert.ToInt32(dataGridView.Rows[cell.RowIndex].Cells[0].Value);
                // Only cells that already have a colour are removed and sent for deletion. If none
                // had one, no delete call is made.
                if (_cellColors.ContainsKey((indexKey, cell.ColumnIndex)))
                {
                    _cellColors.Remove((indexKey, cell.ColumnIndex));
                    var removeColor = new ColorTable()
                    {
                        NameTable = _params.Table.Name,
                        ColumnName = dataGridView.Columns[cell.ColumnIndex].Name,
                        ColumnIndex = cell.ColumnIndex,
                        RealIndex = indexKey,
                    };
                    removeColors.Add(removeColor);
                    dataGridView.InvalidateCell(cell);
                }
            }
            if (removeColors.Count > 0)
            {
                await ServiceProvider.GetService<ITableService>().DeleteCellColors(removeColors);
            }
        }
        public async Task LoadCellColors(string tableName)
        {
            var tableColors = await _tableService.GetCellColors(tableName);
            // Replaces the whole in-memory map with the stored colours. ToDictionary throws if two
            // stored rows share the same (RealIndex, ColumnIndex) pair.
            _cellColors = tableColors.ToDictionary(c => (c.RealIndex, c.ColumnIndex), c => c.ColorHex);
        }
    }
}
