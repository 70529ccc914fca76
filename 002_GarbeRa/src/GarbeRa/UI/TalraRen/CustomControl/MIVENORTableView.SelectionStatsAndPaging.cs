/*
 * Handles the table control's selection statistics, page-number entry, filter composition and
 * sort-icon placement. A plain cell selection is summed, counted and averaged locally by
 * CalculateSelectionStatistics; a selection of whole columns instead shows btnCalculate, whose
 * handler Calculate_Click asks ITableService for aggregates. Typing a page number reformats it
 * with separators and restarts debounceTimer; when it fires, DebounceTimer_Tick validates the
 * page, removes the sort icons and their extra header width, reloads through LoadData, then
 * restores the widths and redraws the icons. The handlers share _params (sorts, row range, chosen
 * columns), previousColumnIndex, _isFirstLoad and _totalPage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Microsoft.Web.WebView2.WinForms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public partial class MIVENORTableView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Merges a new filter with the current one and hands the result to SetCondition, if a
        /// handler is attached. With "A=1" existing, And and "B=2" the result is "((A=1) AND B=2)".
        /// An empty existing condition, or any type other than and/or, makes the new condition
        /// stand alone.
        /// </summary>
        private void ApplyFilteringCondition(string newCondition, AppConstant.TypeFiltering filteringType, string existingFilterCondition)
        {

            if (string.IsNullOrEmpty(existingFilterCondition))
            {
                SetCondition?.Invoke(newCondition);
                return;
            }

            switch (filteringType)
            {
                case AppConstant.TypeFiltering.and:
                    SetCondition?.Invoke($"(({existingFilterCondition}) AND {newCondition})");
                    break;

                case AppConstant.TypeFiltering.or:
                    SetCondition?.Invoke($"(({existingFilterCondition}) OR {newCondition})");
                    break;

                default:
                    SetCondition?.Invoke(newCondition);
                    break;
            }
        }

        private void tableLayoutPanel1_Click(object sender, EventArgs e)
        {
            // Casts Parent.Parent to Panel, so the control must sit two levels below a Panel or
            // the cast throws.
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent.Parent);
        }

        private void lblPaginationTable_Click(object sender, EventArgs e)
        {
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent.Parent);
        }

        /// <summary>
        /// Sort icons are child controls named "sort" plus the column key, laid over the headers,
        /// and they do not move with the grid, so each horizontal scroll shifts them by OldValue -
        /// NewValue. Scrolling right from 0 to 50 moves every icon 50 px left.
        /// </summary>
        private void dataGridView_Scroll(object? sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                if (_params.Sorts != null && _params.Sorts.Count > 0)
                {
                    foreach (var item in _params.Sorts)
                    {
                        if (dataGridView.Controls["sort" + item.Key] != null)
                        {
                            dataGridView.Controls["sort" + item.Key].Location = new Point(dataGridView.Controls["sort" + item.Key].Location.X + e.OldValue - e.NewValue, dataGridView.Controls["sort" + item.Key].Location.Y);

                            // An icon whose X is above 2 but left of the frozen area's right edge
                            // is hidden so it does not draw over frozen columns. With no frozen
                            // width a fixed 42 px edge is used instead. Any other position shows
                            // the icon again.
                            if (2 < dataGridView.Controls["sort" + item.Key].Location.X)
                            {
                                if (dataGridView.Controls["sort" + item.Key].Location.X < (CalculateFrozenColumnsWidth() == 0 ? 42 : CalculateFrozenColumnsWidth()))
                                {
                                    dataGridView.Controls["sort" + item.Key].Visible = false;
                                    continue;
                                }
                            }
                            dataGridView.Controls["sort" + item.Key].Visible = true;

                        }
                    }
                }
                _scrollValue = e.NewValue;
            }
        }

        /// <summary>
        /// Returns the pixel right edge of the frozen area by adding the widths of visible columns
        /// 0 through _cellSelectedFreezee.ColumnIndex inclusive, or 0 when the freeze type is
        /// Cancel. A freeze at column 2 with widths 40, 100 and a hidden column gives 140.
        /// </summary>
        private int CalculateFrozenColumnsWidth()
        {
            int totalWith = 0;
            if (_cellSelectedFreezee.FreezeTableViewType != FreezeTableViewType.Cancel)
            {
                for (int i = 0; i < _cellSelectedFreezee.ColumnIndex + 1; i++)
                {
                    if (dataGridView.Columns[i].Visible)
                    {
                        totalWith += dataGridView.Columns[i].Width;
                    }
                }
            }
            return totalWith;
        }

        private void dataGridView_SelectionChanged(object? sender, EventArgs e)
        {
            // Selection events are ignored until SetFirstLoad clears _isFirstLoad.
            if (_isFirstLoad)
            {
                return;
            }

            if ((ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                // Shift with the current cell on row 0 extends a selection of whole columns from
                // an anchor column.
                if (dataGridView.CurrentCell != null && dataGridView.CurrentCell.RowIndex == 0)
                {
                    int currentColumnIndex = dataGridView.CurrentCell.ColumnIndex;

                    // The first shift-click only selects its own column and becomes the anchor.
                    if (previousColumnIndex == -1)
                    {
                        if (!dataGridView.Columns[currentColumnIndex].Selected)
                        {
                            dataGridView.Columns[currentColumnIndex].Selected = true;
                        }
                        previousColumnIndex = currentColumnIndex;
                        return;
                    }

                    // Anchor 5 and current 2 select columns 2 through 5. Column 0 is never
                    // selected here.
                    int startIndex = Math.Min(previousColumnIndex, currentColumnIndex);
                    int endIndex = Math.Max(previousColumnIndex, currentColumnIndex);

                    for (int i = startIndex; i <= endIndex; i++)
                    {
                        if (i != 0 && !dataGridView.Columns[i].Selected)
                        {
                            dataGridView.Columns[i].Selected = true;
                        }
                    }

                    return;
                }
            }
            else
            {
                // Without Shift, the current column becomes the anchor for the next shift-range.
                if (dataGridView.CurrentCell != null)
                {
                    previousColumnIndex = dataGridView.CurrentCell.ColumnIndex > -1 ? dataGridView.CurrentCell.ColumnIndex : -1;
                }

                // Whole columns are not summed locally. The labels are cleared and btnCalculate is
                // shown so the user can request aggregates from the service.
                if (dataGridView.SelectedColumns.Count > 0)
                {
                    btnCalculate.Visible = true;
                    btnCalculate.Text = Languages.btnCalculate;
                    lblSum.Text = lblCount.Text = lblAverage.Text = string.Empty;

                    return;
                }
                else
                {

                    btnCalculate.Visible = false;

                    // The index picks the cell whose column schema formats the result: the first
                    // selected cell with Control held, otherwise the last.
                    if ((ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        CalculateSelectionStatistics(dataGridView.SelectedCells, 0);
                        return;
                    }

                    CalculateSelectionStatistics(dataGridView.SelectedCells, dataGridView.SelectedCells.Count - 1);
                }
            }
        }

        private void CalculateSelectionStatistics(DataGridViewSelectedCellCollection selectedCells, int schemaCellIndex)
        {
            try
            {
                // Zero or one selected cell hides the status panel, since there is nothing to
                // aggregate.
                if (selectedCells.Count <= 1)
                {
                    panelStatus.Visible = false;
                    return;
                }

                // Grid column index minus 1 gives the schema Index, because column 0 has no schema
                // entry.
                var schema = _paramsTable.Schemas.FirstOrDefault(x => x.Index == selectedCells[schemaCellIndex].ColumnIndex - 1);
                decimal sum = decimal.Zero;
                decimal avg = decimal.Zero;
                long count = 0, countNull = 0;
                bool hasError = false;

                foreach (DataGridViewCell cell in selectedCells)
                {
                    // Empty cells and column 0 cells count as blanks and are left out of the count
                    // label.
                    if (string.IsNullOrEmpty(cell.Value?.ToString()) || cell.ColumnIndex == 0)
                    {
                        countNull++;

                        continue;
                    }

                    // Parsing uses the current culture. Only parsed values add to count, which is
                    // the divisor of the average.
                    if (decimal.TryParse(cell.Value?.ToString(), out decimal value))
                    {
                        count++;
                        sum += value;
                    }
                    else if (cell.Value?.ToString() == AppConstant.VALUE_CELL_ERROR_STRING)
                    {
                        // One error cell makes both sum and average show the error text, whatever
                        // the other cells hold.
                        hasError = true;
                    }
                    else
                    {
                        // Non-numeric text falls back to its column's DefaultValue when that
                        // parses. Otherwise it adds nothing to sum or count, yet it still counts
                        // in the count label.
                        var schema2 = _paramsTable.Schemas.FirstOrDefault(x => x.Index == cell.ColumnIndex - 1);

                        if (!string.IsNullOrEmpty(schema2.DefaultValue))
                        {
                            if (decimal.TryParse(schema2.DefaultValue, out decimal value2))
                            {
                                count++;
                                sum += value2;
                            }
                        }
                    }
                }

                // Cells "5", "" and "abc" with no default give sum 5, average 5 and a count label
                // of 2.
                avg = count > 0 ? sum / count : decimal.Zero;

                if (hasError)
                {
                    lblSum.Text = $"{Languages.Label_Total}: {AppConstant.VALUE_FILTER_ERROR}";
                    lblAverage.Text = $"{Languages.Label_Average}: {AppConstant.VALUE_FILTER_ERROR}";
                }
                else if (count == 0 || sum == decimal.Zero)
                {
                    // A zero sum, or no numeric cell, blanks sum and average while the count is
                    // still shown.
                    lblAverage.Text = lblSum.Text = string.Empty;
                }
                else
                {
                    // Category "D" columns hold day counts and are shown as time or date instead
                    // of as plain numbers.
                    if (schema?.Category == "D")
                    {
                        if (schema.DisplayFormat == "hh:mm:ss")
                        {
                            // Date sums are in days. FormatDaysAsTime turns them into elapsed hours,
                            // which can go past 24, e.g. 1.5 days gives 36:00:00.
                            lblSum.Text = $"{Languages.Label_Total}: {FormatDaysAsTime(sum)}";
                            lblAverage.Text = $"{Languages.Label_Average}: {FormatDaysAsTime(avg)}";
                        }

                        else
                        {
                            // Other date formats truncate sum and average to whole days and add
                            // them to 1900-01-01, so a sum of 2.9 becomes that base plus 2 days.
                            // The replacements turn "mm" into the month pattern and "hh" into the
                            // 24-hour pattern.
                            DateTime baseDate = new DateTime(1900, 01, 01);
                            DateTime totalDate = baseDate.AddDays((long)sum);
                            DateTime avgDate = baseDate.AddDays((long)avg);
                            string datetimeFormat = schema.DisplayFormat.Replace("mm", "MM").Replace("hh", "HH");
                            lblAverage.Text = $"{Languages.Label_Average}: {avgDate.ToString(datetimeFormat)}";
                            lblSum.Text = $"{Languages.Label_Total}: {totalDate.ToString(datetimeFormat)}";
                        }
                    }
                    else
                    {
                        // Grouped, with up to six decimals and no trailing zeros, so 1234.5 prints
                        // as "1,234.5" with the current culture's separators.
                        lblAverage.Text = $"{Languages.Label_Average}: {avg.ToString("#,##0.######")}";
                        lblSum.Text = $"{Languages.Label_Total}: {sum.ToString("#,##0.######")}";
                    }
                }   

                // Selected cells minus blanks, so non-numeric and error cells are still counted.
                lblCount.Text = $@"{Languages.Label_Count}: {selectedCells.Count - countNull:N0}";

                panelStatus.Visible = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets sum, average and count for whole selected columns from ITableService rather than
        /// from the loaded rows.
        /// </summary>
        private async void Calculate_Click(object sender, EventArgs e)
        {
            try
            {
                decimal sum = 0;
                decimal avg = 0;
                long count = 0;

                // Above TOTAL_ITEM_ORIGIN rows the user must confirm first; No leaves the labels
                // unchanged.
                if (_totalItemOrigin > TOTAL_ITEM_ORIGIN)
                {
                    if (MessageUtil.ShowConfirmMessage(Languages.Message_Calculate_AVG) == DialogResult.No)
                    {
                        return;
                    }
                }
                UIExtension.ShowLoading(ParentForm, false);
                var tableService = ServiceProvider.GetService<ITableService>();

                // Column 0 is excluded and the rest are sent in on-screen order. Their Index and
                // HeaderText replace the lists in _params before the call.
                var columns = dataGridView.SelectedColumns
                    .Cast<DataGridViewColumn>()
                    .Where(c => c.Index != 0)
                    .OrderBy(c => c.DisplayIndex)
                    .ToList();

                _params?.ColumnIndex?.Clear();
                _params?.ColumnName?.Clear();
                foreach (var col in columns)
                {
                    _params?.ColumnIndex?.Add(col.Index);
                    _params?.ColumnName?.Add(col.HeaderText);
                }

                var columnAggregate = await tableService.GetDataColumn(_params);

                if (columnAggregate != null)
                {
                    if (columnAggregate.Sum == AppConstant.VALUE_CELL_ERROR_STRING)
                    {
                        lblSum.Text = $"{Languages.Label_Total}: {AppConstant.VALUE_FILTER_ERROR}";
                    }
                    else
                    {
                        // The service returns strings parsed with the invariant culture. A zero
                        // result blanks its label, matching the local statistics.
                        sum = Convert.ToDecimal(columnAggregate.Sum, CultureInfo.InvariantCulture);
                        lblSum.Text = sum == decimal.Zero ? string.Empty : $"{Languages.Label_Total}: {sum.ToString("#,##0.######")}";
                    }

                    if (columnAggregate.Avagare == AppConstant.VALUE_CELL_ERROR_STRING)
                    {
                        lblAverage.Text = $"{Languages.Label_Average}: {AppConstant.VALUE_FILTER_ERROR}";
                    }
                    else
                    {
                        avg = Convert.ToDecimal(columnAggregate.Avagare, CultureInfo.InvariantCulture);
                        lblAverage.Text = avg == decimal.Zero ? string.Empty : $"{Languages.Label_Average}: {avg.ToString("#,##0.######")}";
                    }


                    // If the service returns null, count stays 0 and the panel shows a count of 0.
                    count = columnAggregate.CountAll;
                }

                lblCount.Text = $@"{Languages.Label_Count}: {count:N0}";
                panelStatus.Visible = true;
            }
            catch
            {
            }
            finally
            {
                // Runs both after success and after an exception caught above.
                UIExtension.HideLoading(ParentForm);
            }
        }

        /// <summary>
        /// Sizes the label to its measured text in its own font plus 10 scaled pixels, and fixes
        /// its height at 30.
        /// </summary>
        private void AdjustLabelWidth(Label label, string text)
        {
            using (Graphics g = label.CreateGraphics())
            {
                SizeF textSize = g.MeasureString(text, label.Font);
                label.Width = (int)textSize.Width + FunctionUtils.GetPixel(10, panelMain);
                label.Height = 30;
            }
            label.Text = text;
        }

        /// <summary>
        /// Converts days to seconds, truncating fractions, then splits them into hours, minutes and
        /// seconds without wrapping hours. 0.75 gives 64800 seconds, which is 18:00:00.
        /// </summary>
        private string FormatDaysAsTime(decimal days)
        {
            long secondsPerDay = 86400;
            long totalSeconds = (long)(days * secondsPerDay);

            long hours = totalSeconds / 3600;
            long minutes = (totalSeconds % 3600) / 60;
            long seconds = totalSeconds % 60;

            return $"{hours:D2}:{minutes:D2}:{seconds:D2}";
        }

        /// <summary>
        /// Same sizing as AdjustLabelWidth, for a TextBox.
        /// </summary>
        private void AdjustTextWidth(TextBox textBox, string text)
        {
            using (Graphics g = textBox.CreateGraphics())
            {
                SizeF textSize = g.MeasureString(text, textBox.Font);
                textBox.Width = (int)textSize.Width + FunctionUtils.GetPixel(10, panelMain);
                textBox.Height = 30;
            }
            textBox.Text = text;
        }

        /// <summary>
        /// Several pages make the page box an editable, bordered input next to lblTotalPage. One
        /// page turns it into read-only text that blends with its parent.
        /// </summary>
        private void UpdatePaginationUI(int totalPage = 1, string currentPage = "1")
        {
            txtIndexPageCurrent.Visible = true;
            _totalPage = totalPage;
            if (totalPage > 1)
            {
                // Sets the text. The width is then fixed at 63 scaled pixels below.
                AdjustTextWidth(txtIndexPageCurrent, currentPage);
                txtIndexPageCurrent.ReadOnly = false;
                txtIndexPageCurrent.BorderStyle = BorderStyle.FixedSingle;
                txtIndexPageCurrent.BackColor = SystemColors.Window;
                txtIndexPageCurrent.TabStop = false;
                txtIndexPageCurrent.Width = FunctionUtils.GetPixel(63, panelMain);
                txtIndexPageCurrent.Margin = new Padding(3, 3, 3, 3);
                lblTotalPage.Visible = true;
            }
            else
            {
                txtIndexPageCurrent.ReadOnly = true;
                txtIndexPageCurrent.BorderStyle = BorderStyle.None;
                txtIndexPageCurrent.TabStop = false;
                txtIndexPageCurrent.BackColor = txtIndexPageCurrent.Parent.BackColor;
                txtIndexPageCurrent.Cursor = Cursors.Default;
                // Page "1" of 1 shows as "1 / 1", sized to fit.
                currentPage = $"{currentPage} / {totalPage}";
                AdjustTextWidth(txtIndexPageCurrent, currentPage);
                lblTotalPage.Visible = false;
                txtIndexPageCurrent.Margin = new Padding(0, 6, 0, 0);

            }

        }

        private async void DebounceTimer_Tick(object? sender, EventArgs e)
        {
            // Stopping the timer first makes each pause in typing load at most once.
            StopDebounceTimer();
            FunctionUtils.CheckEventClickControlInTabPage((Panel)Parent.Parent);
            var currentPage = txtIndexPageCurrent.Text.Trim();

            if (string.IsNullOrEmpty(currentPage))
            {
                return;
            }

            // Rejects "0" and any entry with leading zeros such as "012".
            if (currentPage.StartsWith("0"))
            {

                MessageUtil.ShowErrorMessage(Languages.Validate_min_page);
                return;
            }

            // Removes the thousands separators that TxtIndexPageCurrent_TextChanged inserts.
            if (currentPage.Contains(','))
            {
                currentPage = currentPage.Replace(",", "");
            }

            // A value that does not fit in int is reported with the same over-maximum message.
            if (!int.TryParse(currentPage, out var currentPageNo))
            {

                MessageUtil.ShowErrorMessage(string.Format(Languages.Validate_max_page, currentPage, _totalPage));
                return;
            }

            // LastPage comes from _totalItem and the configured page size.
            var pagination = FunctionUtils.GetPagination(_totalItem, currentPageNo, AppSettingUtils.SizePage);

            if (currentPageNo > pagination.LastPage)
            {

                MessageUtil.ShowErrorMessage(string.Format(Languages.Validate_max_page, currentPageNo, pagination.LastPage));
                return;
            }
            _currentPage = currentPageNo;

            // The width change handler is detached so these adjustments do not trigger it. Each
            // sort icon is removed and its column shrunk by the room it took: 30 scaled pixels for
            // a single sort, 15 each for several.
            dataGridView.ColumnWidthChanged -= new DataGridViewColumnEventHandler(DataGridView_ColumnWidthChanged);
            foreach (var key in _params.Sorts.Keys)
            {
                if (dataGridView.Controls["sort" + key] != null)
                {
                    dataGridView.Controls.RemoveByKey("sort" + key);
                    dataGridView.Columns[key].Width = dataGridView.Columns[key].Width - (_params.Sorts.Count == 1 ? FunctionUtils.GetPixel(30, this) : FunctionUtils.GetPixel(15, this));
                }
            }
            dataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(DataGridView_ColumnWidthChanged);

            // Recomputed for the accepted page; From and To become the query's Start and End, and
            // IsSaveLog is turned off.
            pagination = FunctionUtils.GetPagination(_totalItem, _currentPage, AppSettingUtils.SizePage);
            _params.End = pagination.To;
            _params.Start = pagination.From;
            _params.IsSaveLog = false;

            // LoadData runs on the UI thread through Invoke and is awaited before the icons are
            // restored.
            await (Task)Invoke(new Func<Task>(async () => await LoadData()));
            dataGridView.ColumnWidthChanged -= new DataGridViewColumnEventHandler(DataGridView_ColumnWidthChanged);
            // Adds back the same allowance removed before the load, so each sorted column regains
            // room for its icon.
            foreach (var item in _params.Sorts)
            {
                int idx = dataGridView.Columns.IndexOf(dataGridView.Columns[item.Key.ToString()]);

                dataGridView.Columns[idx].Width = dataGridView.Columns[idx].Width + (_params.Sorts.Count == 1 ? FunctionUtils.GetPixel(30, this) : FunctionUtils.GetPixel(15, this));

            }
            foreach (var item in _params.Sorts)
            {
                int idx = dataGridView.Columns.IndexOf(dataGridView.Columns[item.Key.ToString()]);
                // indexJoin is the sort's position in the Sorts key order, passed to DrawSortIcon
                // with a multi-sort flag when there is more than one sort.
                int indexJoin = Array.IndexOf(_params.Sorts.Keys.ToArray(), item.Key);
                DrawSortIcon(idx, indexJoin, _params.Sorts.Count == 1 ? false : true, item.Value, 0);
            }

            dataGridView.ColumnWidthChanged += new DataGridViewColumnEventHandler(DataGridView_ColumnWidthChanged);
        }
        private void LoadInvisibleColumnTable(List<Schema> schemas)
        {
            // Null or empty schemas leave _columnsHidden as it was.
            if (schemas == null || schemas.Count == 0)
            {
                return;
            }
            _columnsHidden.Clear();
            foreach (var schema in schemas)
            {
                if (schema.Invisible)
                {
                    // Columns are matched by HeaderText against DisplayName, taking the first
                    // match.
                    var column = dataGridView.Columns
                    .Cast<DataGridViewColumn>()
                    .FirstOrDefault(c => c.HeaderText == schema.DisplayName);

                    if (column != null)
                    {
                        // The column is collapsed to COLUMN_WIDTH_HIDDEN, and its width from
                        // _listAutoSizeColumn is stored in _columnWidthsHidden, both keyed by
                        // display index.
                        column.Width = COLUMN_WIDTH_HIDDEN;
                        int displayIndex = column.DisplayIndex;
                        _columnsHidden.Add(displayIndex);
                        _columnWidthsHidden[displayIndex] = _listAutoSizeColumn[displayIndex];
                    }
                }

            }

        }

        private void StopDebounceTimer()
        {
            debounceTimer.Stop();
        }

        private void TxtIndexPageCurrent_TextChanged(object sender, EventArgs e)
        {
            debounceTimer.Stop();

            // Reformats the number with N0 separators while typing, then keeps the caret at the
            // same digit.
            string text = txtIndexPageCurrent.Text.Replace(",", "");
            if (long.TryParse(text, out long number))
            {
                int cursorPosition = txtIndexPageCurrent.SelectionStart;
                int lengthBefore = txtIndexPageCurrent.Text.Length;

                txtIndexPageCurrent.Text = number.ToString("N0");

                int lengthAfter = txtIndexPageCurrent.Text.Length;

                // The expression reduces to the caret plus the change in length: "1234" with the
                // caret at 4 becomes "1,234" with the caret at 5.
                txtIndexPageCurrent.SelectionStart = Math.Max(0, cursorPosition + (lengthAfter - text.Length - (lengthBefore - text.Length)));
            }

            // Restarting the timer means the page loads only after typing pauses.
            debounceTimer.Start();

        }

        private void TxtIndexPageCurrent_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace reach the box.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Turns on selection handling and clears the shift-range anchor.
        /// </summary>
        public void SetFirstLoad()
        {
            _isFirstLoad = false;
            previousColumnIndex = -1;
        }

        /// <summary>
        /// Inside the disposing branch, debounceTimer is stopped and disposed along with the
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
                if (debounceTimer != null)
                {
                    debounceTimer.Stop();
                    debounceTimer.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
