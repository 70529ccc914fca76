/*
 * Runs the grid's quick analysis commands on the open table's selected columns, opens the command
 * palette and search results, and shows or hides the Nova panel. QuickExecuteCommand reads the
 * selected grid columns and maps them to schema indexes one lower. It checks any filter from the
 * open tab, then builds a model for one analysis service and awaits it, with the loading overlay
 * shown throughout. GetTableModelAndShowValidation supplies the table record and returns null,
 * after a message and a tree or tab update, when the record, its file or its column count no
 * longer match. ControlNovaUI chooses between a popped-out form and the docked split panel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using System.Collections.Generic;
using System.ComponentModel;
using GarbeRa.Services;
using GarbeRa.Services.Models;
using GarbeRa.UI.TalraRen.Treeview;

using Exception = System.Exception;
using TalraRen.CustomControl.MIVENORNovaForm;
using Forms;

namespace GarbeRa.UI.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Returns false when the command is not one of the quick commands or the selection cannot
        /// be used for it, and true once the command has run or an error has been handled here. Any
        /// other exception is rethrown.
        /// </summary>
        private async Task<bool> QuickExecuteCommand(COMMAND_TYPE_CPP commandType, Table tableData)
        {
            // Commands outside _QUICK_EXECUTE_COMMAND return before the loading overlay is shown,
            // so the caller can fall back to another path.
            if (_QUICK_EXECUTE_COMMAND.Contains(commandType) == false) return false;

            try
            {
                // Every later exit, including the early returns, passes through the finally block,
                // which hides this overlay again.
                this.ShowLoading();

                List<int> columnSelected = _tabControlV2.GetSelectedColumns();
                // Grid column 0 is dropped, and the remaining grid indexes are one greater than
                // schema indexes. For example, selecting grid columns 0, 2 and 5 leaves 2 and 5,
                // which stand for schema indexes 1 and 4.
                columnSelected.RemoveAll(x => x == 0);

                if (columnSelected == null ||
                    columnSelected.Count == 0 ||
                    string.IsNullOrEmpty(_openingTablePath))
                {
                    return false;
                }

                // A missing table record is turned into a ServiceException carrying the file name,
                // so the ServiceException handler below reports it.
                if (tableData == null)
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "020020-024",
                        ErrorParam = new List<string>() { Path.GetFileName(_openingTablePath) },
                    });

                // These values are filled in by the first switch, which checks single-field
                // commands, and read by the second switch, which builds the models. Only the
                // branch that matches commandType sets its own field.
                string fieldBenford = "";
                string fieldGaps = "";
                string fieldHistogram = "";
                string fieldStratify = "";
                bool isFieldNumberHistogram = false;
                switch (commandType)
                {
                    case COMMAND_TYPE_CPP.CROSS_TAB:
                        // With three or more columns, CROSS_TAB skips the dialog and runs directly
                        // in the second switch. With one or two columns, the user finishes the
                        // setup in CrossTotalForm.
                        if (columnSelected.Count >= 3)
                            break;

                        var indexesColumnVertical = new List<int>();
                        foreach (var index in columnSelected)
                        {
                            // The selected grid indexes are turned into schema indexes for the
                            // dialog. Grid columns 3 and 4 become 2 and 3.
                            indexesColumnVertical.Add(index - 1);
                        }
                        var crossTotalForm = new CrossTotalForm
                        {
                            TableObj = tableData,
                            indexesColumnVerticalSelected = indexesColumnVertical
                        };
                        crossTotalForm.DisableButtonEvent += DisableButton;
                        // If the open tab has a filter, it is passed to the dialog so the cross
                        // total uses the same rows as the grid.
                        var filterCondition = _tabControlV2.CheckTabOpenTable(_openingTablePath);
                        if (!string.IsNullOrEmpty(filterCondition))
                            crossTotalForm.FilterConditon = filterCondition;

                        crossTotalForm.ShowDialog(this);
                        // The selection list is reset after the modal dialog closes. True is
                        // returned because the dialog has handled the command, so the service call
                        // below is never reached for this case.
                        crossTotalForm.indexesColumnVerticalSelected = new List<int>();
                        return true;

                    case COMMAND_TYPE_CPP.BENFORD:
                        // Benford, Gaps, Histogram and Stratify each need exactly one selected
                        // column with an index of at least 1.
                        if (columnSelected.Count != 1 || columnSelected[0] < 1)
                            return false;

                        // Finds the schema whose Index is one less than the selected grid index.
                        var benfordField = tableData.Schemas
                            .Where(schema => schema.Index == columnSelected[0] - 1)
                            .First();

                        // Benford accepts only schemas whose Category is "N" or "F" and that have
                        // a display name.
                        if (benfordField == null ||
                            string.IsNullOrEmpty(benfordField.DisplayName) ||
                            (benfordField.Category != "N" && benfordField.Category != "F"))
                            return false;

                        fieldBenford = benfordField.DisplayName;
                        break;

                    case COMMAND_TYPE_CPP.GAPS:
                        if (columnSelected.Count != 1 || columnSelected[0] < 1)
                            return false;

                        var gapsField = tableData.Schemas
                            .Where(schema => schema.Index == columnSelected[0] - 1)
                            .First();

                        // Gaps does not check the category. It only needs a display name.
                        if (gapsField == null || string.IsNullOrEmpty(gapsField.DisplayName))
                            return false;

                        fieldGaps = gapsField.DisplayName;
                        break;

                    case COMMAND_TYPE_CPP.HISTOGRAM:
                        if (columnSelected.Count != 1 || columnSelected[0] < 1)
                            return false;

                        var histogramField = tableData.Schemas
                            .Where(schema => schema.Index == columnSelected[0] - 1)
                            .First();

                        // Histogram rejects Category "D". Any category other than "C" is sent to
                        // the service as a number field.
                        if (histogramField == null ||
                            string.IsNullOrEmpty(histogramField.DisplayName) ||
                            histogramField.Category == "D")
                            return false;

                        fieldHistogram = histogramField.DisplayName;
                        isFieldNumberHistogram = histogramField.Category != "C";
                        break;

                    case COMMAND_TYPE_CPP.STRATIFY:
                        if (columnSelected.Count != 1 || columnSelected[0] < 1)
                            return false;

                        var stratifyField = tableData.Schemas
                            .Where(schema => schema.Index == columnSelected[0] - 1)
                            .First();

                        // Stratify accepts the same categories as Benford, "N" or "F".
                        if (stratifyField == null ||
                            string.IsNullOrEmpty(stratifyField.DisplayName) ||
                            (stratifyField.Category != "N" && stratifyField.Category != "F"))
                            return false;

                        fieldStratify = stratifyField.DisplayName;
                        break;
                };

                // The open tab's filter is read again for every command, and this switch applies
                // it to each service model.
                var filter = _tabControlV2.CheckTabOpenTable(_openingTablePath);
                if (!string.IsNullOrEmpty(filter))
                {
                    // The filter is checked against the table before any command runs, so the
                    // services below only start once this awaited check has finished.
                    await ServiceProvider.GetService<IScriptService>()
                        .ValidateFormulaCondition(new ReqValidateFormula
                        {
                            Table = tableData,
                            IfStmt = filter,
                        });
                }

                switch (commandType)
                {
                    case COMMAND_TYPE_CPP.DUPLICATES:
                        // Duplicates uses every selected column as a key, in selection order,
                        // after moving each to its schema index. No other fields are added.
                        var duplicatesModel = new DuplicatesModel
                        {
                            DuplicatesFields = columnSelected.Select(idx => idx - 1).ToList(),
                            OtherFields = new List<int>(),
                            TableObj = tableData,
                            IfStatement = !string.IsNullOrEmpty(filter) ? filter.Trim() : "",
                            OutType = OutputType.SCREEN
                        };

                        await ServiceProvider.GetService<IDuplicatesService>()
                            .ExecuteDuplicates(duplicatesModel);
                        break;

                    case COMMAND_TYPE_CPP.SEQUENCE:
                        var sequenceFields = new List<TableColumnInfoHasSort>();

                        // Sequence fields follow schema Index order, not selection order.
                        // Selecting grid columns 5 and then 2 gives the fields for schema 1 and
                        // then schema 4, each wrapped in brackets and sorted ascending.
                        foreach (var column in tableData.Schemas.OrderBy(c => c.Index))
                        {
                            if (columnSelected.Contains(column.Index + 1))
                            {
                                sequenceFields.Add(new TableColumnInfoHasSort
                                {
                                    FieldName = $"[{column.DisplayName}]",
                                    DataType = FunctionUtils.ConvertDataType(column.Type),
                                    isDescending = false,
                                    Format = column.DisplayFormat
                                });
                            }
                        }

                        var sequenceModel = new SequenceModel
                        {
                            ColumnCheckFields = sequenceFields,
                            ErrorLimit = 10,
                            IfStatement = !string.IsNullOrEmpty(filter) ? filter.Trim() : "",
                            OutputType = OutputType.SCREEN,
                            TablePath = _openingTablePath
                        };

                        await ServiceProvider.GetService<ISequenceService>()
                            .ExecuteSequence(sequenceModel);
                        break;

                    case COMMAND_TYPE_CPP.BENFORD:
                        var benfordModel = new BenfordModel()
                        {
                            FieldName = fieldBenford,
                            Leading = 1,
                            Ifstmt = filter,
                            OutType = Services.Constants.OutputType.SCREEN,
                            Path = _openingTablePath
                        };

                        await ServiceProvider.GetService<IBenfordService>()
                            .Execute(benfordModel);
                        break;

                    case COMMAND_TYPE_CPP.VERIFY:
                        var verifyFields = new List<TableColumnInfo>();

                        // Verify builds its field list in the same schema order as Sequence, but
                        // with no sort direction.
                        foreach (var column in tableData.Schemas.OrderBy(c => c.Index))
                        {
                            if (columnSelected.Contains(column.Index + 1))
                            {
                                verifyFields.Add(new TableColumnInfo
                                {
                                    FieldName = $"[{column.DisplayName}]",
                                    DataType = FunctionUtils.ConvertDataType(column.Type),
                                    Format = column.DisplayFormat
                                });
                            }
                        }

                        var verifyModel = new VerifyModel
                        {
                            ColumnCheckFields = verifyFields,
                            ErrorLimit = 10,
                            IfStatement = !string.IsNullOrEmpty(filter) ? filter.Trim() : "",
                            OutputType = Services.Constants.OutputType.SCREEN,
                            TablePath = _openingTablePath
                        };

                        await ServiceProvider.GetService<IVerifyService>()
                            .ExecuteVerify(verifyModel);
                        break;

                    case COMMAND_TYPE_CPP.GAPS:
                        var gapsModel = new GapsModel()
                        {
                            FieldName = fieldGaps,
                            Ifstmt = filter,
                            OutType = Services.Constants.OutputType.SCREEN,
                            Path = _openingTablePath
                        };

                        await ServiceProvider.GetService<IGapsService>()
                            .Execute(gapsModel);
                        break;

                    case COMMAND_TYPE_CPP.HISTOGRAM:
                        var histogramModel = new HistogramModel()
                        {
                            HistogramFields = fieldHistogram,
                            IsNumberField = isFieldNumberHistogram,
                            Interval = "10",
                            IsCustom = false,
                            IfStatement = !string.IsNullOrEmpty(filter) ? filter.Trim() : "",
                            OutputType = Services.Constants.OutputType.SCREEN,
                            TablePath = _openingTablePath
                        };

                        await ServiceProvider.GetService<IHistogramService>()
                            .ExecuteHistogram(histogramModel);
                        break;

                    case COMMAND_TYPE_CPP.STRATIFY:
                        var stratifyModel = new StratifyModel()
                        {
                            StratifyFields = fieldStratify,
                            Interval = "10",
                            IsCustom = false,
                            IfStatement = !string.IsNullOrEmpty(filter) ? filter.Trim() : "",
                            OutputType = Services.Constants.OutputType.SCREEN,
                            TablePath = _openingTablePath
                        };

                        await ServiceProvider.GetService<IStratifyService>()
                            .ExecuteStratify(stratifyModel);
                        break;

                    case COMMAND_TYPE_CPP.CROSS_TAB:
                        var verticalFields = new List<TableColumnInfo>();
                        var horizontalFields = "";
                        // A lookup by schema Index lets each selected grid index minus one find
                        // its schema. Selected indexes with no matching schema are skipped.
                        var columnIdxesToSchema = tableData.Schemas.ToDictionary(c => c.Index);

                        // CROSSTOTAL: Vertical columns are everything leftover EXCLUDING the last selection; Horizontal is only the last selection.
                        if (columnIdxesToSchema.TryGetValue(columnSelected.Last() - 1, out var lastColumn))
                        {
                            // If the last selection has no schema, the horizontal field stays
                            // empty.
                            horizontalFields = lastColumn.DisplayName ?? "";
                        }

                        // With grid columns 2, 4 and 7 selected, schema columns 1 and 3 become the
                        // vertical fields in selection order, and schema column 6 is the
                        // horizontal field.
                        for (var i = 0; i < columnSelected.Count - 1; i++)
                        {
                            if (columnIdxesToSchema.TryGetValue(columnSelected[i] - 1, out var column))
                            {
                                verticalFields.Add(new TableColumnInfo
                                {
                                    FieldName = $"[{column.DisplayName}]",
                                    DataType = FunctionUtils.ConvertDataType(column.Type),
                                    Format = column.DisplayFormat
                                });
                            }
                        }

                        var crossTotalModel = new CrossTotalModel()
                        {
                            VerticaFields = verticalFields,
                            HorizontalField = horizontalFields,
                            IsExportString = false,
                            IfStatement = !string.IsNullOrEmpty(filter) ? filter.Trim() : "",
                            OutputType = Services.Constants.OutputType.SCREEN,
                            TablePath = _openingTablePath
                        };
                        // Unlike the other services, cross total also gets CallbackExecute, which
                        // it calls back into this form.
                        await ServiceProvider.GetService<ICrossTotalService>()
                            .ExecuteCrossTotal(crossTotalModel, CallbackExecute);
                        break;

                    default:
                        break;
                }
                return true;
            }
            catch (ServiceException sex)
            {
                // The overlay is hidden before any message box appears, so the dialog is not
                // covered by it.
                this.HideLoading();

                // With the error code "IGNORE_CONFIRM_SOCKET", nothing is shown and the command
                // still counts as handled.
                if (sex.ErrorCode == "IGNORE_CONFIRM_SOCKET")
                {
                    return true;
                }

                // No message is shown for code "999999999999" or code "020020-045". Validation
                // errors open the validation form, and code "045005-005" uses its own localized
                // text.
                if (sex.ErrorCode != "999999999999")
                {
                    if (sex.IsForValidate())
                    {
                        sex.ShowFormValidate();
                    }
                    else if (sex.ErrorCode != "020020-045")
                    {
                        if (sex.ErrorCode == "045005-005")
                        {
                            MessageUtil.ShowErrorMessage(Languages._045005_005);
                        }
                        else if (sex.IsForValidate())
                        {
                            sex.ShowFormValidate();
                        }
                        else
                        {
                            MessageUtil.ShowErrorMessage(sex.GetMessage());
                        }
                    }
                }
                // Every ServiceException ends as true, so callers do not try another way to run
                // the command.
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions whose inner exception comes from System.Net.Sockets are swallowed and
                // reported as handled. All others hide the overlay and are rethrown as they are.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
                return true;
            }
            finally
            {
                this.HideLoading();
            }
        }

        private void CheckMenuLanguageButton()
        {
            // Only the item for the current language is checked. Any value other than "en" checks
            // the Japanese item. The other item is left as it was.
            if (AppSettingUtils.Language == "en")
            {
                menuItemEn.Checked = true;
            }
            else
            {
                menuItemJp.Checked = true;
            }
        }

        /// <summary>
        /// Returns the table record for _openingTablePath, or null after telling the user why it
        /// cannot be used. Callers such as QuickExecuteCommand get null instead of a stale table.
        /// </summary>
        private async Task<Table> GetTableModelAndShowValidation()
        {
            var tableService = ServiceProvider.GetService<ITableService>();

            Table tableData = await tableService.GetTableByPath(_openingTablePath);

            // _openingTablePath is relative to the "04_table" folder next to the last opened
            // project file. The full path is used for the existence check, the column count, the
            // tree update and the closing of the tab.
            var fullPath = Path.Combine(
                Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
                "04_table",
                _openingTablePath);

            var checkExitsFileTable = File.Exists(fullPath);

            // The table counts as valid only when the record exists and its file is on disk. The
            // column count is compared only after that.
            bool isTableValid = tableData != null && checkExitsFileTable;
            bool hasColumnCountMismatch = false;

            if (isTableValid)
            {
                int tableColumnCount = _tabControlV2.GetCountColumn(fullPath);

                // A count of -1 from the tab control skips the comparison. Any other count that
                // differs from the schema count is treated as a changed table.
                if (tableColumnCount != -1 && tableData.Schemas.Count != tableColumnCount)
                {
                    hasColumnCountMismatch = true;
                }
            }

            if (!isTableValid || hasColumnCountMismatch)
            {
                if (!isTableValid)
                {
                    MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024,
                        Path.GetFileNameWithoutExtension(_openingTablePath)));
                }
                else if (hasColumnCountMismatch)
                {
                    MessageUtil.ShowErrorMessage(Languages.Error_table_has_changed);
                }

                // A missing file is removed from the navigator tree through a simulated DELETE
                // TABLE result. When the file exists but the record is missing or the columns
                // differ, the open tab is closed.
                if (!checkExitsFileTable)
                {
                    var deletedFile = new BaseDirectoryExecResModel()
                    {
                        IsDir = false,
                        CommandType = CommandType.DELETE,
                        ObjectType = Services.Constants.ObjectType.TABLE,
                        ParsedModel = new ParsedModel { Command = "DELETE TABLE" },
                        FileNames = new List<string>() { fullPath }
                    };
                    navigatorTreeView.UpdateUITreeView(deletedFile);
                }
                else
                {
                    _tabControlV2.TriggerCloseTab(fullPath);
                }

                return null;
            }

            return tableData;
        }

        /// <summary>
        /// Initialize Search Navigation functionality.
        /// </summary>
        private void InitializeSearchNavigation()
        {
            // The palette searches under the directory that holds the last opened project file.
            // This must run before ShowCommandPalette, which uses commandPalette without a null
            // check.
            var directoryPath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
            this.commandPalette = new SearchNavigationForm(this, directoryPath);
        }

        /// <summary>
        /// Show the search navigation palette.
        /// </summary>
        public void ShowCommandPalette()
        {
            // The palette always opens in file search mode.
            commandPalette.ShowPalette(SearchNavigationModel.SearchMode.File);
        }

        /// <summary>
        /// Handle keyboard shortcuts.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handle Ctrl+Shift+P
            if (keyData == (Keys.P | Keys.Control | Keys.Shift))
            {
                // Returning true stops Ctrl+Shift+P from reaching the focused control.
                ShowCommandPalette();
                return true;
            }

            // Any other key goes to the normal command key handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Apply keyboard shortcuts at the application level.
        /// </summary>
        private void InitializeGlobalShortcuts()
        {
            // The message filter calls ShowCommandPalette for every message in the application,
            // not only for those sent to this form. It is kept in a field so OnFormClosed can
            // remove it.
            this.globalShortcutFilter = new GlobalKeyboardShortcutFilter(() => ShowCommandPalette());
            Application.AddMessageFilter(this.globalShortcutFilter);
        }

        /// <summary>
        /// Remove the shortcut filter when the form is closed.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The filter is removed from the application before it is disposed, so no further
            // messages reach a disposed filter. The null check covers a form closed before
            // InitializeGlobalShortcuts ran.
            if (this.globalShortcutFilter != null)
            {
                Application.RemoveMessageFilter(this.globalShortcutFilter);
                this.globalShortcutFilter.Dispose();
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Open table by SearchResultItem.
        /// </summary>
        public void OpenTableBySearchResultItem(SearchNavigationModel.SearchResultItem searchResultItem, bool isSearchKeyWord = false)
        {
            // Results with an empty path or a file no longer on disk are ignored without a
            // message.
            var filePath = searchResultItem.FullPath;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return;

            // Determine Object Type.
            GarbeRa.Services.Constants.ObjectType objectType = GarbeRa.Services.Constants.ObjectType.TABLE;
            // The extension is compared in lower case. ".scp" opens as a script, ".hdf5" as a
            // table and ".duckdb" as a chart. Any other file is handed to the shell.
            var extension = Path.GetExtension(filePath).ToLowerInvariant();
            var directory = Path.GetDirectoryName(filePath);

            if (extension == ".scp")
            {
                objectType = GarbeRa.Services.Constants.ObjectType.SCRIPT;
            }
            else if (extension == ".hdf5")
            {
                objectType = GarbeRa.Services.Constants.ObjectType.TABLE;
            }
            else if (extension == ".duckdb")
            {
                objectType = GarbeRa.Services.Constants.ObjectType.CHART;
            }
            else
            {
                // Open non-supported file directly
                try
                {
                    // UseShellExecute lets the operating system choose the program for the file,
                    // and nothing else is done in the application.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = filePath,
                        UseShellExecute = true
                    });
                }
                catch (Win32Exception)
                {
                    // No program opens the file here (Mono without a desktop's opener).
                }
                return;
            }

            // Create TreeNode for the file.
            var nodeData = new MIVENORTreeNode
            {
                Text = Path.GetFileNameWithoutExtension(filePath),
                NodeType = new ProjectDirectoryInfo
                {
                    Id = MIVENOREncryption.GetHashCode(filePath),
                    Name = Path.GetFileName(filePath),
                    Url = filePath,
                    ObjectType = objectType,
                    IsReference = searchResultItem.IsReferenceTable,
                    ProjectName = searchResultItem.ReferenceProjectName
                }
            };

            // Handle chart differently
            if (objectType == GarbeRa.Services.Constants.ObjectType.CHART)
            {
                // Charts open in their own form by path and never reach the tab control.
                OpenSingleChartForm(nodeData.NodeType.Url);
                return;
            }

            // If from keyword search, save searched keyword to TreeNode Tag
            if (isSearchKeyWord || !string.IsNullOrWhiteSpace(searchResultItem.Keyword))
                nodeData.Tag = ((int?)searchResultItem.LineNumber, searchResultItem.Keyword);

            _tabControlV2.OpenTabByType(nodeData, false, false, lineNumber: searchResultItem.LineNumber);
        }

        /// <summary>
        /// Open the Nova form in a specific mode.
        /// </summary>
        public MIVENORNovaTemplate OpenNovaInMode(string mode)
        {
            // The requested mode is recorded before the panel is shown. The panel is only opened,
            // never toggled closed, and its title comes from the mode.
            _isNovaOpen = true;
            _novaMode = mode;

            return ControlNovaUI(openIfHiddenOnly: true, title: MIVENORNovaTemplate.TitleOf(mode));
        }

        /// <summary>
        /// Shows, hides or toggles the Nova template. It uses the popped-out form while that form
        /// exists and is not disposed, and otherwise uses the docked second panel of
        /// splitContainer2. It returns templateNova, which may be null.
        /// </summary>
        public MIVENORNovaTemplate ControlNovaUI(bool openIfHiddenOnly = false, string title = null)
        {
            if (popNovaForm != null && !popNovaForm.IsDisposed)
            {
                // In open-only mode a hidden popup is shown and raised. A visible one is only
                // brought to the front, so calling twice never closes it.
                if (openIfHiddenOnly)
                {
                    if (!popNovaForm.Visible)
                    {
                        popNovaForm.Show();
                        templateNova?.OnNovaVisibilityChanged(true);
                    }
                    popNovaForm.BringToFront();
                }
                else
                {

                    // In toggle mode, each call switches the popup between hidden and shown, and
                    // the template is told about the new visibility.
                    if (popNovaForm.Visible)
                    {
                        popNovaForm.Hide();
                        templateNova?.OnNovaVisibilityChanged(false);
                    }
                    else
                    {
                        popNovaForm.Show();
                        popNovaForm.BringToFront();
                        templateNova?.OnNovaVisibilityChanged(true);
                    }
                }

                // A title updates both the template's button label and the popup's window caption.
                if (title != null)
                {
                    templateNova?.SetLabelBtnNova(title);
                    popNovaForm.Text = title;
                }

                return templateNova;
            }

            if (openIfHiddenOnly)
            {
                // In the docked layout, open-only mode just expands a collapsed panel. Visibility
                // is reported only if something changed.
                if (splitContainer2.Panel2Collapsed)
                {
                    splitContainer2.Panel2Collapsed = false;
                    templateNova?.OnNovaVisibilityChanged(true);
                }
            }
            else
            {
                // Toggling reverses the collapsed state and reports the new visibility, which is
                // the inverse of Panel2Collapsed.
                splitContainer2.Panel2Collapsed = !splitContainer2.Panel2Collapsed;
                templateNova?.OnNovaVisibilityChanged(!splitContainer2.Panel2Collapsed);
            }

            if (title != null)
            {
                // The docked layout has no window caption, so only the template label gets the
                // title.
                templateNova?.SetLabelBtnNova(title);
            }

            return templateNova;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components container before the base form releases its own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
