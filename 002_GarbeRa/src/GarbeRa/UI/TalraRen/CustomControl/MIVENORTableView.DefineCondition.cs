/*
 * Turns the cells selected in dataGridView into a filter-expression string whose shape depends on
 * the requested TypeCondition, and hands the result on. _paramsTable.Schemas maps each grid column
 * to a column name, data type and display format; grid column 0 holds the row label, so a cell's
 * schema sits at its column index minus one. Cell text is normalised before it goes in: commas are
 * stripped for int64/float64, and string values get their backslashes doubled and a quote style
 * picked from their content. Date and duration values are written between backticks, and error
 * cells become VALUE_FILTER_ERROR with no quotes. Most branches pass the text to
 * ApplyFilteringCondition, OrEqual raises SetCondition, and Color matches rows through
 * _cellColors.
 */
using GarbeRa.Services.Database.Models;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public partial class MIVENORTableView : UserControl
    {
        /// <summary>
        /// Builds one condition for the current selection: type picks the branch and the shape of
        /// the expression, typeColumn steers quoting in the value branches, conditionOperator joins
        /// the parts inside one condition, and typeFiltering is passed through to
        /// ApplyFilteringCondition unchanged.
        /// </summary>
        private void DefineCondition(AppConstant.TypeCondition type, AppConstant.TypeColumn typeColumn,
            string conditionOperator = "AND", AppConstant.TypeFiltering typeFiltering = AppConstant.TypeFiltering.replace,
            string format = "")
        {
            var nameProperty = string.Empty;
            var condition = string.Empty;

            // Int and Float columns default to no quotes, so a value is written as 42. Any other
            // typeColumn defaults to double quotes. Only the single-cell comparison branch falls
            // back on this default.
            string defaultQuote = typeColumn == AppConstant.TypeColumn.Int || typeColumn == AppConstant.TypeColumn.Float
                ? ""
                : "\"";
            string quote = defaultQuote;
            // Backticks delimit date and duration literals in the expression, for example
            // `t123000`.
            string addBacktick = "`";

            // column, value and quote are reused by every branch. condition starts empty and the
            // branches append to it with +=, so the output holds only the case that ran.
            var column = new Schema();
            var value = string.Empty;

            switch (type)
            {
                case AppConstant.TypeCondition.BiggerThan:
                case AppConstant.TypeCondition.LessThan:
                case AppConstant.TypeCondition.GreaterThanOrEqualTo:
                case AppConstant.TypeCondition.LessThanOrEqualTo:
                    // Uses whichever cell SelectedCells lists first. Enumerable.First throws
                    // InvalidOperationException when nothing is selected, so this branch needs at
                    // least one selected cell.
                    var selectedCell = dataGridView.SelectedCells.Cast<DataGridViewCell>().First();
                    // Schemas are sorted by Index and picked by list position, so grid column 3
                    // maps to the third schema, since column 0 is the row label.
                    column = _paramsTable.Schemas.OrderBy(x => x.Index).ToList()[selectedCell.ColumnIndex - 1];
                    // A cell that shows the error placeholder is filtered with the error marker
                    // instead of its text.
                    if (selectedCell.Value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                    {
                        value = AppConstant.VALUE_FILTER_ERROR;
                    }
                    else if (column.Type == "int64")
                    {
                        // Thousands separators are dropped so the number parses in the expression,
                        // e.g. "1,234,567" becomes 1234567.
                        value = selectedCell.Value.ToString().Replace(",", "");
                    }
                    else if (column.Type == "float64")
                    {
                        value = selectedCell.Value.ToString().Replace(",", "");
                    }
                    else
                    {
                        value = selectedCell.Value.ToString();
                    }
                    // Only String and Datetime columns are escaped here. For Int and Float the
                    // quote stays empty, and for any other typeColumn it stays as a double quote.
                    if (typeColumn == AppConstant.TypeColumn.String || typeColumn == AppConstant.TypeColumn.Datetime)
                    {
                        // Backslashes are doubled before any quote is escaped, so the backslash
                        // added by the quote escaping is not doubled a second time.
                        if (value.Contains('\\'))
                        {
                            value = value.ToString().Replace("\\", "\\\\");
                        }
                        // With both quote kinds present, double quotes are escaped and the value
                        // keeps double quotes: It's "x" becomes "It's \"x\"". With only double
                        // quotes, single quotes wrap it: 'say "hi"'. Otherwise double quotes are
                        // used.
                        if (value.ToString().Contains('\'') && value.ToString().Contains('"'))
                        {
                            value = value.ToString().Replace("\"", "\\\"");
                        }
                        else if (value.ToString().Contains('"'))
                        {
                            quote = "'";
                        }
                        else
                        {
                            quote = "\"";
                        }
                    }

                    // The error marker is placed bare so it is not read as a literal string.
                    if (selectedCell.Value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                    {
                        quote = "";
                    }

                    nameProperty = column.DisplayName;
                    // Example: a cell showing "1,200" in an int64 column named Price with an Int
                    // typeColumn gives [Price] followed by the mapped operator and 1200.
                    condition = $"[{nameProperty}] {AppConstant.MappingCondition[type]} {quote}" + value + quote;
                    // The finished text goes out with the caller's filtering mode and the current
                    // _params.FilterCondition.
                    ApplyFilteringCondition(condition, typeFiltering, _params.FilterCondition);
                    break;
                case AppConstant.TypeCondition.Equal:
                case AppConstant.TypeCondition.NotEqual:
                    // Equal and NotEqual turn every selected cell into one comparison, and the
                    // comparisons are joined with conditionOperator.
                    var selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                    // Remove the name of row
                    for (var i = 0; i < selectedCells.Count; i++)
                    {
                        // Row-label cells have no schema (index minus one would be -1). The loop
                        // below also skips any that remain.
                        if (selectedCells[i].ColumnIndex == 0)
                        {
                            selectedCells.Remove(selectedCells[i]);
                        }
                    }
                    for (var i = 0; i < selectedCells.Count; i++)
                    {
                        // The quote is reset for each cell so one cell's quoting does not carry
                        // over. Unless a rule below sets it, the value stays unquoted; for example
                        // an int64 column with a non-Random typeColumn.
                        quote = "";
                        if (selectedCells[i].ColumnIndex == 0)
                        {
                            continue;
                        }
                        column = _paramsTable.Schemas.OrderBy(x => x.Index).ToList()[selectedCells[i].ColumnIndex - 1];
                        var displayFormat = column.DisplayFormat;
                        if (selectedCells[i].Value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                        {
                            value = AppConstant.VALUE_FILTER_ERROR;
                        }
                        else if (column.Type == "int64")
                        {
                            value = selectedCells[i].Value.ToString().Replace(",", "");
                        }
                        else if (column.Type == "float64")
                        {
                            value = selectedCells[i].Value.ToString().Replace(",", "");
                        }
                        else
                        {
                            value = selectedCells[i].Value.ToString();
                        }
                        // With a Random typeColumn the selection may span columns of different
                        // types, so the quote comes from each cell's own column type.
                        if (typeColumn == AppConstant.TypeColumn.Random)
                        {
                            quote = column.Type == "int64" || column.Type == "float64" ? "" : "\"";
                        }

                        // str and datetime columns always get escaping and content-based quoting
                        // here, whatever typeColumn says. Error cells lose their quotes so the
                        // marker stays bare.
                        if (column.Type == "str" || column.Type == "datetime")
                        {
                            if (value.Contains("\\"))
                            {
                                value = value.Replace("\\", "\\\\");
                            }
                            if (value.Contains("'") && value.Contains('"'))
                            {
                                value = value.Replace("\"", "\\\"");
                                quote = "\"";
                            }
                            else if (value.Contains('"'))
                            {
                                quote = "'";
                            }
                            else
                            {
                                quote = "\"";
                            }
                            if (selectedCells[i].Value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                quote = "";
                            }
                        }

                        // Example with two cells and "OR": the first comparison, then " OR ", then
                        // the second.
                        if (i > 0)
                        {
                            condition += " " + conditionOperator + " ";
                        }

                        // When several cells are selected, each comparison gets its own
                        // parentheses: ([A] op "x") OR ([B] op 5).
                        if (selectedCells.Count > 1)
                        {
                            condition += "(";
                        }

                        // The name comes from the schema whose Index equals the grid column minus
                        // one, not from the sorted list position used for column above.
                        nameProperty = _paramsTable.Schemas.First(x => x.Index == selectedCells[i].ColumnIndex - 1).DisplayName;
                        condition += $"[{nameProperty}] {AppConstant.MappingCondition[type]} ";

                        // Datetime columns use the raw cell text inside backticks, not the escaped
                        // value.
                        if (column.Type != "datetime")
                        {
                            condition += quote + value + quote;
                        }
                        else
                        {
                            if (selectedCells[i].Value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                condition += AppConstant.VALUE_FILTER_ERROR;
                            }
                            else
                            {
                                condition += addBacktick;
                                // Duration formats become "t" plus the digits: 12:34:56 gives
                                // t123456.
                                if (displayFormat == "Σhh:mm:ss")
                                {
                                    condition += "t" + selectedCells[i].Value.ToString().Replace(":", "");
                                }
                                else if (displayFormat == "Σhh:mm" || displayFormat == "Σhhmm")
                                {
                                    // Hour-minute durations get "00" seconds appended: 12:34 gives
                                    // t123400, and with the Σhhmm format 1234 also gives t123400.
                                    condition += "t" + selectedCells[i].Value.ToString().Replace(":", "") + "00";
                                }
                                else
                                {
                                    // Every other date format is converted by FunctionUtils using
                                    // the column's display format.
                                    condition += FunctionUtils.convertDatetimeStringToCondition(selectedCells[i].Value.ToString(), displayFormat);
                                }
                                condition += addBacktick;
                            }
                        }

                        if (selectedCells.Count > 1)
                        {
                            condition += ")";
                        }
                    }

                    // The joined condition for all cells is applied once.
                    ApplyFilteringCondition(condition, typeFiltering, _params.FilterCondition);
                    break;
                case AppConstant.TypeCondition.Empty:
                case AppConstant.TypeCondition.NotEmpty:
                    // Empty and NotEmpty read only the first selected cell's column and write no
                    // value. Indexing [0] needs at least one selected cell.
                    selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();

                    nameProperty = _paramsTable.Schemas.First(x => x.Index == selectedCells[0].ColumnIndex - 1).DisplayName;
                    condition = $"[{nameProperty}] {AppConstant.MappingCondition[type]}";

                    ApplyFilteringCondition(condition, typeFiltering, _params.FilterCondition);
                    break;
                case AppConstant.TypeCondition.WithinRange:
                case AppConstant.TypeCondition.OutRange:
                    // The range takes its column from the first selected cell, but it collects
                    // values from every selected cell, whatever column each cell is in.
                    selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                    column = _paramsTable.Schemas.OrderBy(x => x.Index).ToList()[selectedCells[0].ColumnIndex - 1];
                    var columnType = column.Type;

                    var secondCondition = "";
                    var listColumnValue = selectedCells.Select(x =>
                    {
                        return x.Value.ToString();
                    }).ToList();
                    var firstParam = "";
                    var secondParam = "";
                    // For str columns, firstParam is the quote for the upper bound (the maximum)
                    // and secondParam is the quote for the lower bound (the minimum). Max and Min
                    // compare strings with the default comparer.
                    if (columnType == "str")
                    {
                        firstParam = "\"";
                        secondParam = "\"";
                        // The escaped text is written back into the list in place, so the later
                        // Max/Min calls and notAvaiable see escaped values. The entry at the
                        // position of the current maximum is replaced with the largest escaped
                        // value.
                        if (listColumnValue.Max(x => x).ToString().Contains("\\"))
                        {
                            listColumnValue[listColumnValue.IndexOf(listColumnValue.Max())] = listColumnValue.Max(x => x.Replace("\\", "\\\\"));
                        }
                        // If the maximum has both quote kinds, its double quotes are escaped and
                        // it keeps double quotes. If it has only double quotes, it is wrapped in
                        // single quotes.
                        if (listColumnValue.Max(x => x).ToString().Contains("\""))
                        {
                            if (listColumnValue.Max(x => x).ToString().Contains("'"))
                            {
                                listColumnValue[listColumnValue.IndexOf(listColumnValue.Max())] = listColumnValue.Max(x => x.Replace("\"", "\\\""));
                            }
                            else
                            {
                                firstParam = "'";
                            }
                        }
                        else if (listColumnValue.Max(x => x).ToString().Contains('"'))
                        {
                            firstParam = "'";
                        }
                        // The same escaping and quote choice are applied to the minimum, using
                        // secondParam.
                        if (listColumnValue.Min(x => x).ToString().Contains("\\"))
                        {
                            listColumnValue[listColumnValue.IndexOf(listColumnValue.Min())] = listColumnValue.Min(x => x.Replace("\\", "\\\\"));
                        }
                        if (listColumnValue.Min(x => x).ToString().Contains("\""))
                        {
                            if (listColumnValue.Min(x => x).ToString().Contains("'"))
                            {
                                listColumnValue[listColumnValue.IndexOf(listColumnValue.Min())] = listColumnValue.Min(x => x.Replace("\"", "\\\""));
                            }
                            else
                            {
                                secondParam = "'";
                            }
                        }
                        else if (listColumnValue.Min(x => x).ToString().Contains('"'))
                        {
                            secondParam = "'";
                        }
                    }

                    // notAvaiable keeps every value other than the error placeholder. Text bounds
                    // are taken from it, while the numeric helpers get the full list.
                    var notAvaiable = listColumnValue.Where(x => x != AppConstant.VALUE_CELL_ERROR_STRING).ToList();
                    // If every selected cell is an error, both bounds become the error marker.
                    if (notAvaiable.Count == 0)
                    {
                        value = AppConstant.VALUE_FILTER_ERROR;
                        secondCondition = AppConstant.VALUE_FILTER_ERROR;
                    }
                    else
                    {
                        // The upper bound comes from GetMPZValueFromList for int64 and
                        // GetMPFValueFromList for float64, each called with true where other types
                        // take the maximum. Numeric types leave firstParam empty, so their bounds
                        // are bare.
                        secondCondition = firstParam 
                            + (columnType == "int64" ? GetMPZValueFromList(listColumnValue, true) : columnType == "float64" ? GetMPFValueFromList(listColumnValue, true) : notAvaiable.Max(x => x))
                            + firstParam;

                        // The lower bound mirrors the upper one: the helpers are called with
                        // false, and other types take the minimum wrapped in secondParam.
                        value = secondParam
                            + (columnType == "int64" ? GetMPZValueFromList(listColumnValue, false) : columnType == "float64" ? GetMPFValueFromList(listColumnValue, false) : notAvaiable.Min(x => x))
                            + secondParam;
                        // If at least one cell is an error but not all are, the lower bound
                        // becomes the error marker while the upper bound is kept. Example: three
                        // cells, one of them an error.
                        if (notAvaiable.Count < listColumnValue.Count)
                        {
                            value = AppConstant.VALUE_FILTER_ERROR;
                        }
                    }
                    nameProperty = column.DisplayName;

                    // WithinRange uses the LessThanOrEqualTo operator on both sides: (10 op [Qty])
                    // AND ([Qty] op 40) when the lower bound is 10, the upper bound is 40 and
                    // conditionOperator is AND.
                    if (type == AppConstant.TypeCondition.WithinRange)
                    {
                        var conditionCompare = AppConstant.MappingCondition[AppConstant.TypeCondition.LessThanOrEqualTo];
                        condition += "(" + value + " " + conditionCompare + " [" + nameProperty + "]) " + conditionOperator + " ([" + nameProperty + "] "
                            + conditionCompare + " " + secondCondition + ")";
                    }
                    else
                    {
                        // OutRange uses the BiggerThan operator: lower op [Name] on the left and
                        // [Name] op upper on the right, joined by the caller's conditionOperator.
                        var conditionCompare = AppConstant.MappingCondition[AppConstant.TypeCondition.BiggerThan];
                        condition += "(" + value + " " + conditionCompare + " [" + nameProperty + "]) " + conditionOperator + " ([" + nameProperty + "]"
                            + conditionCompare + " " + secondCondition + ")";
                    }

                    ApplyFilteringCondition(condition, typeFiltering, _params.FilterCondition);

                    break;
                case AppConstant.TypeCondition.IsSame:
                case AppConstant.TypeCondition.NotSame:
                case AppConstant.TypeCondition.IsBefore:
                case AppConstant.TypeCondition.IsAfter:
                case AppConstant.TypeCondition.IsSameOrAfter:
                case AppConstant.TypeCondition.IsSameOrBefore:
                    // Each selected cell becomes one comparison joined with conditionOperator.
                    // Unlike Equal, no parentheses are added per cell except for datetime error
                    // cells.
                    selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();

                    for (var i = 0; i < selectedCells.Count; i++)
                    {
                        // Double quotes are the default for every cell here, numeric columns
                        // included.
                        quote = "\"";
                        column = _paramsTable.Schemas.OrderBy(x => x.Index).ToList()[selectedCells[i].ColumnIndex - 1];
                        var displayFormat = column.DisplayFormat;
                        if (i > 0)
                        {
                            condition += " " + conditionOperator + " ";
                        }
                        // Escaping works on a copy of the cell text, so the grid cell's Value is
                        // left as it is.
                        value = selectedCells[i].Value.ToString();
                        if (value.Contains("\\"))
                        {
                            value = value.Replace("\\", "\\\\");
                        }
                        // If the text has both quote kinds, its double quotes are escaped. If it
                        // has only double quotes, the quote switches to single.
                        if (value.Contains("\"") && value.Contains("'"))
                        {
                            value = value.Replace("\"", "\\\"");
                        }
                        else if (value.Contains('"'))
                        {
                            quote = "'";
                        }
                        // The name is found by Index equal to the grid column minus one, while
                        // column above comes from the sorted list position.
                        nameProperty = _paramsTable.Schemas.First(x => x.Index == selectedCells[i].ColumnIndex - 1).DisplayName;
                        // Error cells get the bare marker, and for datetime columns the comparison
                        // is wrapped in parentheses.
                        if (selectedCells[i].Value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                        {
                            condition += (column.Type == "datetime" ? "(" : "") + "[" + nameProperty + "]"
                                + AppConstant.MappingCondition[type] + AppConstant.VALUE_FILTER_ERROR + (column.Type == "datetime" ? ")" : "");
                        }
                        else
                        {
                            // No spaces are inserted around the mapped operator in this branch.
                            if (column.Type != "datetime")
                            {
                                condition = condition + "[" + nameProperty + "]"
                                  + AppConstant.MappingCondition[type] + quote + value + quote;
                            }
                            else
                            {
                                // Datetime literals follow the same backtick forms as in Equal and
                                // are built from the raw cell text.
                                condition += "[" + nameProperty + "]"
                                  + AppConstant.MappingCondition[type];
                                condition += addBacktick;
                                if (displayFormat == "Σhh:mm:ss")
                                {
                                    condition += "t" + selectedCells[i].Value.ToString().Replace(":", "");
                                }
                                else if (displayFormat == "Σhh:mm" || displayFormat == "Σhhmm")
                                {
                                    condition += "t" + selectedCells[i].Value.ToString().Replace(":", "") + "00";
                                }
                                else
                                {
                                    condition += FunctionUtils.convertDatetimeStringToCondition(
                                        selectedCells[i].Value.ToString(), displayFormat);
                                }
                                condition += addBacktick;
                            }
                        }
                    }
                    // All per-cell comparisons are applied as one condition.
                    ApplyFilteringCondition(condition, typeFiltering, _params.FilterCondition);
                    break;
                case AppConstant.TypeCondition.WithinRangeDatetime:
                case AppConstant.TypeCondition.OutRangeDatetime:
                    // The range uses the first selected cell's column and format for every value,
                    // and the cell values are cast straight to string.
                    selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                    column = _paramsTable.Schemas.OrderBy(x => x.Index).ToList()[selectedCells[0].ColumnIndex - 1];
                    string maxValue;
                    // Duration ranges are ordered by the whole value read as a number without
                    // colons, e.g. "100:00" is greater than "99:59".
                    if (column.DisplayFormat == "Σhh:mm:ss" || column.DisplayFormat == "Σhh:mm" || column.DisplayFormat == "Σhhmm")
                    {
                        // value and maxValue start as the first cell's text. The sentinels make
                        // the first valid cell replace both. Example: cells "12:30" and "9:05"
                        // read as 1230 and 905, so value becomes "9:05" and maxValue becomes
                        // "12:30".
                        bool hasAvailable = false;
                        value = (string)selectedCells[0].Value;
                        maxValue = (string)selectedCells[0].Value;
                        long valueSearchMin = Int64.MaxValue;
                        long valueSearchMax = Int64.MinValue;
                        foreach (var cell in selectedCells)
                        {
                            var timeString = (string)cell.Value;
                            if (timeString.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                hasAvailable = true;
                                continue;
                            }
                            int indexOfSemiColon = timeString.IndexOf(':');
                            // Minutes and seconds are always two digits, so the digits with the
                            // colons removed keep the duration order.
                            long timeStringValue = long.Parse(timeString.Replace(":", ""));
                            // A strictly smaller number replaces the minimum, so among equal
                            // numbers the first one seen wins.
                            if (valueSearchMin > timeStringValue)
                            {
                                valueSearchMin = timeStringValue;
                                value = timeString;
                            }
                            if (valueSearchMax < timeStringValue)
                            {
                                valueSearchMax = timeStringValue;
                                maxValue = timeString;
                            }
                        }
                        // Once an error cell is seen, the lower bound becomes the marker. maxValue
                        // still holds error text only when the first cell was an error and no
                        // valid cell raised the maximum; in that case it also becomes the marker.
                        if (hasAvailable)
                        {
                            value = AppConstant.VALUE_FILTER_ERROR;
                            if (maxValue.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                maxValue = value;
                            }
                        }
                    }
                    else
                    {
                        // Other formats are ordered by the value that GetDatetimeValueByDateString
                        // returns. Name keeps the original text for the conversion further down.
                        var datetimeList = new List<MappingDatetime>();
                        bool hasAvailableDatetime = false;
                        foreach (var cell in selectedCells)
                        {
                            var dateString = (string)cell.Value;
                            if(dateString.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                hasAvailableDatetime = true;
                                continue;
                            }
                            var matchingModel = new MappingDatetime
                            {
                                Name = dateString,
                                Value = FunctionUtils.GetDatetimeValueByDateString(dateString, column.DisplayFormat)
                            };
                            datetimeList.Add(matchingModel);
                        }
                        // With no valid dates, both bounds become the marker.
                        if (datetimeList.Count == 0)
                        {
                            value = AppConstant.VALUE_FILTER_ERROR;
                            maxValue = value;
                        }
                        else if (hasAvailableDatetime)
                        {
                            value = AppConstant.VALUE_FILTER_ERROR;
                            maxValue = datetimeList.OrderByDescending(item => item.Value).First().Name;
                        }
                        else
                        {
                            // Without errors, the bounds are the earliest and the latest date by
                            // parsed value, written back as their original text.
                            value = datetimeList.OrderBy(item => item.Value).First().Name;
                            maxValue = datetimeList.OrderByDescending(item => item.Value).First().Name;
                        }
                    }
                    
                    // From here both the duration and the date branch feed their bound strings to
                    // convertDatetimeStringToCondition with the column's display format.
                    nameProperty = column.DisplayName;

                    // WithinRangeDatetime example: ([Name] then the IsSameOrAfter operator, the
                    // lower bound in backticks, " ) AND ( [Name]", the IsSameOrBefore operator and
                    // the upper bound in backticks, closed by ")".
                    if (type == AppConstant.TypeCondition.WithinRangeDatetime)
                    {
                        condition += "([" + nameProperty + "]" + AppConstant.MappingCondition[AppConstant.TypeCondition.IsSameOrAfter];
                        // The error marker is written bare, with no backticks around it.
                        if (value.Equals(AppConstant.VALUE_FILTER_ERROR))
                        {
                            condition += value;
                        }
                        else
                        {
                            condition += addBacktick;
                            condition += FunctionUtils.convertDatetimeStringToCondition(value, column.DisplayFormat);
                            condition += addBacktick;
                        }
                        condition += " ) " + conditionOperator + " ( [" + nameProperty + "]" + AppConstant.MappingCondition[AppConstant.TypeCondition.IsSameOrBefore];
                        if (maxValue.Equals(AppConstant.VALUE_FILTER_ERROR))
                        {
                            condition += value + ")";
                        }
                        else
                        {
                            condition += addBacktick;
                            condition += FunctionUtils.convertDatetimeStringToCondition(maxValue, column.DisplayFormat);
                            condition += addBacktick + ")";
                        }
                    } else
                    {
                        // OutRangeDatetime uses IsBefore against the lower bound and IsAfter
                        // against the upper bound.
                        condition += "([" + nameProperty + "] " + AppConstant.MappingCondition[AppConstant.TypeCondition.IsBefore];
                        if (value.Equals(AppConstant.VALUE_FILTER_ERROR))
                        {
                            condition += value;
                        }
                        else
                        {
                            condition += addBacktick;
                            condition += FunctionUtils.convertDatetimeStringToCondition(value, column.DisplayFormat);
                            condition += addBacktick;
                        }
                        condition += " ) " + conditionOperator + " ( [" + nameProperty + "]" + AppConstant.MappingCondition[AppConstant.TypeCondition.IsAfter];
                        if (maxValue.Equals(AppConstant.VALUE_FILTER_ERROR))
                        {
                            condition += maxValue + ")";
                        }
                        else
                        {
                            condition += addBacktick;
                            condition += FunctionUtils.convertDatetimeStringToCondition(maxValue, column.DisplayFormat);
                            condition += addBacktick + ")";
                        }
                    }


                    ApplyFilteringCondition(condition, typeFiltering, _params.FilterCondition);
                    break;
                case AppConstant.TypeCondition.OrEqual:
                    // OrEqual groups the selected cells by grid row. Cells in the same row are
                    // joined with conditionOperator, and the row groups are joined with OR.
                    var selectedCellsByRow = new Dictionary<int, List<DataGridViewCell>>();

                    selectedCells = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                    // OrderBy is stable, so the second sort keeps the column order inside each
                    // row: cells end up ordered by row and then by column, with row-label cells
                    // removed.
                    selectedCells = selectedCells.OrderBy(x => x.ColumnIndex).OrderBy(x => x.RowIndex)
                        .Where(x => x.ColumnIndex != 0).ToList();

                    // Each row index gets its own list of cells, added in sorted order.
                    for (var i = 0; i < selectedCells.Count; i++)
                    {
                        if (selectedCellsByRow.ContainsKey(selectedCells[i].RowIndex))
                        {
                            selectedCellsByRow[selectedCells[i].RowIndex].Add(selectedCells[i]);
                        }
                        else
                        {
                            selectedCellsByRow.Add(selectedCells[i].RowIndex, new List<DataGridViewCell>() { selectedCells[i] });
                        }
                    }
                    for (var l1 = 0; l1 < selectedCellsByRow.Count; l1++)
                    {
                        var row = selectedCellsByRow.Keys.ElementAt(l1);
                        for (var l2 = 0; l2 < selectedCellsByRow[row].Count; l2++)
                        {
                            // Double quotes are the default. A Random typeColumn drops them for
                            // numeric columns.
                            quote = "\"";
                            column = _paramsTable.Schemas.OrderBy(x => x.Index).ToList()[selectedCellsByRow[row][l2].ColumnIndex - 1];
                            var displayFormat = column.DisplayFormat;
                            if (column.Type == "int64")
                            {
                                value = selectedCellsByRow[row][l2].Value.ToString().Replace(",", "");
                            }
                            else if (column.Type == "float64")
                            {
                                value = selectedCellsByRow[row][l2].Value.ToString().Replace(",", "");
                            }
                            else
                            {
                                value = selectedCellsByRow[row][l2].Value.ToString();
                            }
                            if (typeColumn == AppConstant.TypeColumn.Random)
                            {
                                quote = column.Type == "int64" || column.Type == "float64" ? "" : "\"";
                            }

                            // The escaping matches the Equal branch. When both quote kinds appear,
                            // double quotes are escaped and the value keeps double quotes.
                            if (column.Type == "str" || column.Type == "datetime")
                            {
                                if (value.Contains('\\'))
                                {
                                    value = value.Replace("\\", "\\\\");
                                }
                                if (value.Contains('\"') && value.Contains("'"))
                                {
                                    value = value.Replace("\"", "\\\"");
                                    quote = "\"";
                                }
                                else if (value.Contains('"'))
                                {
                                    quote = "'";
                                }
                            }

                            // Inside a row, cells are joined with conditionOperator. The "("
                            // before the first cell and the ")" after the last wrap the whole row
                            // in one pair.
                            if (l2 > 0)
                            {
                                condition += " " + conditionOperator + " ";
                            }

                            if (l2 == 0)
                            {
                                condition += "(";
                            }
                            nameProperty = column.DisplayName;
                            // The check uses the normalised value, and a match writes the bare
                            // error marker.
                            if (value.Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                condition += $"[{nameProperty}] {AppConstant.MappingCondition[type]} {AppConstant.VALUE_FILTER_ERROR}";
                            }
                            else
                            {
                                if (column.Type != "datetime")
                                {
                                    condition += $"[{nameProperty}] {AppConstant.MappingCondition[type]} {quote}{value}{quote}";
                                }
                                else
                                {
                                    // Datetime cells get an extra pair of parentheses and build
                                    // their literal from the escaped value.
                                    condition += $"([{nameProperty}] {AppConstant.MappingCondition[type]} {addBacktick}";
                                    if (displayFormat == "Σhh:mm:ss")
                                    {
                                        condition += "t" + value.Replace(":", "");
                                    }
                                    else if (displayFormat == "Σhh:mm" || displayFormat == "Σhhmm")
                                    {
                                        condition += "t" + value.Replace(":", "") + "00";
                                    }
                                    else
                                    {
                                        condition += FunctionUtils.convertDatetimeStringToCondition(
                                        value, displayFormat);
                                    }
                                    condition += addBacktick + ")";
                                }
                            }

                            if (l2 >= selectedCellsByRow[row].Count - 1)
                            {
                                condition += ")";
                            }
                        }
                        // Example: row 2 cells A and C and row 5 cell A give (A-part AND C-part)
                        // OR (A-part), whatever conditionOperator is used between rows.
                        if (l1 < selectedCellsByRow.Count - 1)
                        {
                            condition += " OR ";
                        }
                    }
                    
                    // This branch raises SetCondition instead of applying the filter, so
                    // typeFiltering is not used. Nothing happens if there is no subscriber.
                    SetCondition?.Invoke(condition);
                    break;
                case AppConstant.TypeCondition.Color:
                    // Color selects every row that holds a cell sharing a color with any selected
                    // cell.
                    var selectedColumns = dataGridView.SelectedCells.Cast<DataGridViewCell>().ToList();
                    if(selectedColumns.Count() <= 0)
                    {
                        return;
                    }
                    // Each key pairs the row id from grid column 0, converted to Int64, with the
                    // column index, which is the key shape _cellColors uses.
                    var cellPositions = selectedColumns.Select(cell => (Convert.ToInt64(dataGridView.Rows[cell.RowIndex].Cells[0].Value), cell.ColumnIndex))
                                        .Distinct()
                                        .ToList();
                    // Only selected cells that have an entry in _cellColors contribute colors.
                    var colors = cellPositions.Where(k => _cellColors.ContainsKey(k))
                                              .Select(k => _cellColors[k])
                                              .Distinct()
                                              .ToList();
                    // All colored cells in the table that use one of those colors are collected,
                    // not only the selected ones.
                    var matchingKeys = _cellColors.Where(kvp => colors.Contains(kvp.Value))
                                                  .Select(kvp => kvp.Key)
                                                  .Distinct()
                                                  .ToList();
                    // The column part of each key is dropped because the filter works on whole
                    // rows.
                    var rowIndexes = matchingKeys.Select(k => k.Item1)
                                                 .Distinct()
                                                 .ToList();
                    // When no selected cell is colored, the method returns without changing the
                    // filter.
                    if (rowIndexes.Count <= 0)
                    {
                        return;
                    }

                    // Example: a selected cell in row 7 is red and a cell in row 12 is also red,
                    // giving ROW() = 7 OR ROW() = 12.
                    condition = string.Join(" OR ", rowIndexes.Select(rowIndex => $"ROW() = {rowIndex}"));

                    ApplyFilteringCondition(condition, typeFiltering, _params.FilterCondition);

                    break;
            }
        }
    }
}
