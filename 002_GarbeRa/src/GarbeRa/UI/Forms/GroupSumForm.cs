/*
 * Collects group-sum settings for one table and runs the group sum through IGroupSumService,
 * writing the result to a new table file. TableObj must be set before the form loads; Load turns
 * its schema into a column list, fills three field pickers from it (key fields, numeric subtotal
 * fields, other fields) and, when CommandGroupSumOptions is given, restores earlier choices from
 * it. Confirm checks the inputs, builds a GroupSumModel from the pickers, the filter condition and
 * the optional breakpoint, then awaits the service. The _isCloseByUser flag decides whether
 * closing asks the user to confirm, and it is cleared on the paths that close the form from code.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Group sum form
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class GroupSumForm : Form
    {
        /// <summary>
        /// Backing field for TableObj; Load and Confirm both read the schema, name and path from
        /// it.
        /// </summary>
        private Table? _tableData;
        /// <summary>
        /// Gets or sets the Table object.
        /// </summary>
        public Table? TableObj
        {
            // The setter also refreshes _tablePath, so the two stay in step; a null table leaves
            // _tablePath empty rather than null.
            get { return _tableData; }
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the tablePath.
        /// </summary>
        private string _tablePath { get; set; }

        /// <summary>
        /// Gets or sets the command group sum options.
        /// </summary>
        public CommandOptionGroupSumModel? CommandGroupSumOptions { get; set; }

        /// <summary>
        /// Gets or sets the filter condition string value.
        /// </summary>
        public string? FilterCondition { get; set; }
        /// <summary>
        /// Breakpoint field name, updated only from the field combo's SelectedIndexChanged handler;
        /// Confirm adds a breakpoint clause only when it is non-empty.
        /// </summary>
        private string? _fieldSpecify { get; set; }

        /// <summary>
        /// Resolved once when the form is constructed and used in Confirm to check the output file
        /// name.
        /// </summary>
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

        /// <summary>
        /// When true, a user close asks for confirmation; Load failure and a successful run set it
        /// to false before calling Close so no prompt appears.
        /// </summary>
        private bool _isCloseByUser = true;

        /// <summary>
        /// Gets or sets the DisableButton event.
        /// </summary>
        public Action? DisableButtonEvent { get; set; }

        /// <summary>
        /// Empty placeholders so the fields are never null; Load replaces all three, and
        /// GroupSum_SizeChanged checks Columnlist before resizing, since it can fire before that.
        /// </summary>
        private MIVENORTableInfoButton _miveNorTableGroup = new();
        private MIVENORTableInfoButton _miveNorTableSubtotalField = new();
        private MIVENORTableInfoButton _miveNorTableOther = new();

        /// <summary>
        /// All schema columns in schema Index order; shared by the key-field and other-field
        /// pickers.
        /// </summary>
        private List<TableColumnInfo> _columnList = new();       
        /// <summary>
        /// Only the columns whose converted type contains the N or F marker; the subtotal picker
        /// lists these.
        /// </summary>
        private List<TableColumnInfo> _subtotalList = new();
        /// <summary>
        /// Single-entry list sent as SyntheticFields in place of the real selection when every
        /// subtotal column is selected in order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new() { new() { FieldName = "ALLFIELDS" } };
        /// <summary>
        /// Attached to the form in Load; its CallbackExecute is passed to the service so progress
        /// shows during the run.
        /// </summary>
        private InitializeProgressBar progressBar = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupSumForm"/> class.
        /// </summary>
        public GroupSumForm()
        {
            // Break-point controls are set up right after the designer controls exist, so their
            // texts and handlers are in place before Load.
            InitializeComponent();
            ShowBreakPointsGroupSumV2();
            UIExtension.AddCloseWhenPressESC(this);
        }

        /// <summary>
        /// GroupSumForm_Load event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event args</param>
        private async void GroupSumForm_Load(object sender, EventArgs e)
        {
            // Must run before the table check so the progress bar is attached even on the
            // early-return path.
            progressBar.SetProgressBar(this);
            // If the designed size is larger than the primary screen's working area in either
            // direction, the form opens maximized instead.
            Size workingArea = Screen.PrimaryScreen.WorkingArea.Size;
            if (workingArea.Width < Width || workingArea.Height < Height)
            {
                WindowState = FormWindowState.Maximized;
            }
            lblTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, lblTableName);
            string workDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // Without a table nothing can be listed: the error names the table file, the form
            // closes without the confirm prompt, and when not opened from command options
            // DisableButtonEvent is invoked.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Properties.Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                Close();
                if (CommandGroupSumOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }

            // Each schema entry becomes a TableColumnInfo with its display name, converted data
            // type, display format and index.
            _columnList = _tableData.Schemas
                .OrderBy(key => key.Index)
                .Select(s => new TableColumnInfo()
                {
                    FieldName = s.DisplayName,
                    DataType = FunctionUtils.ConvertDataType(s.Type),
                    Format = s.DisplayFormat,
                    Index = s.Index
                }).ToList();

            _subtotalList = _columnList.Where(s => s.DataType.Contains($"{DataTypeToScriptInBackend.N}") ||
                s.DataType.Contains($"{DataTypeToScriptInBackend.F}")).ToList();

            // Each picker gets the same table name and command options; only the column list and
            // label differ, and the subtotal picker sees just the numeric-like columns.
            _miveNorTableGroup = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Properties.Languages.Common_SyntheticKeyField,
                FeatureForm = "GroupSum",
                CommandGroupSumOptions = CommandGroupSumOptions,
                Dock = DockStyle.Fill,
            };
            panelSynthetic.Controls.Add(_miveNorTableGroup);
            _miveNorTableGroup.ColumnFirstWidth = _miveNorTableGroup.ColumnFirstWidth;
            _miveNorTableGroup.ColumnSecondWidth = _miveNorTableGroup.ColumnSecondWidth;

            _miveNorTableSubtotalField = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _subtotalList,
                LabelName = Properties.Languages.Common_TemporaryField,
                CommandGroupSumOptions = CommandGroupSumOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "GroupSum"
            };
            panelTemporary.Controls.Add(_miveNorTableSubtotalField);
            _miveNorTableSubtotalField.ColumnFirstWidth = _miveNorTableSubtotalField.ColumnFirstWidth;
            _miveNorTableSubtotalField.ColumnSecondWidth = _miveNorTableSubtotalField.ColumnSecondWidth;

            _miveNorTableOther = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Properties.Languages.Common_OtherField,
                CommandGroupSumOptions = CommandGroupSumOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "GroupSum"
            };
            panelOther.Controls.Add(_miveNorTableOther);
            _miveNorTableOther.ColumnFirstWidth = _miveNorTableOther.ColumnFirstWidth;
            _miveNorTableOther.ColumnSecondWidth = _miveNorTableOther.ColumnSecondWidth;


            // The breakpoint field combo lists every column by display name, in schema order.
            if (_columnList.Count > 0)
            {
                foreach (TableColumnInfo field in _columnList)
                {
                    cbSpecifyField.Items.Add(field.FieldName);
                }
            }

            // Reopening from saved command options restores the three pickers' selections, the
            // filter condition, the output path and the breakpoint settings.
            if (CommandGroupSumOptions != null)
            {
                _miveNorTableGroup.LoadFieldGroupSumKeyField();
                _miveNorTableSubtotalField.LoadFieldGroupSumSubtotalField();
                _miveNorTableOther.LoadFieldGroupSumOtherField();
                mivenorTxtCondition.Value = CommandGroupSumOptions.FilterCondition;
                string fullPath = CommandGroupSumOptions.TableObject != null ?
                    CommandGroupSumOptions.TableObject.FileFullPath : string.Empty;
                // The output path is shown relative to the 04_table folder: for
                // "C:\p\04_table\sales\a.hdf5" the text after "04_table" and one separator gives
                // "sales\a.hdf5"; a path without that folder name is kept whole.
                string tablePath = fullPath.IndexOf("04_table") == -1 ? fullPath : fullPath[(fullPath.IndexOf("04_table") + "04_table".Length + 1)..];

                mivenorFileSelect.FilePath = tablePath;
                LoadDataBreakPoint();
            }

            // Runs after the command-options block, so a non-empty FilterCondition replaces the
            // condition restored from those options.
            if (!string.IsNullOrEmpty(FilterCondition))
            {
                mivenorTxtCondition.Value = FilterCondition;
            }
        }

        /// <summary>
        /// ViewCalculateCondition_Click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event args</param>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            // The calculator starts from the current condition and validates it as a filter; only
            // an OK result writes the edited formula back.
            CalculateForm calculateForm = new()
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true,
            };
            if (calculateForm.ShowDialog(this) == DialogResult.OK)
            {
                mivenorTxtCondition.Value = calculateForm.Formula;
            }
        }

        /// <summary>
        /// Check field list
        /// </summary>
        /// <param name="column">The column</param>
        /// <param name="count">The count</param>
        /// <returns>True: is all fields columns</returns>
        private static bool IsAllFields(List<int> column, int count)
        {
            // True only when the selected indices are exactly 0, 1, ..., count-1 in that order.
            // With count 3: [0,1,2] gives true, [0,2,1] stops at index 1 and gives false, [0,1]
            // fails the length test, and an empty list is always false.
            bool result;
            if (column.Count != count || column.Count == 0)
            {
                result = false;
            }
            else
            {
                result = true;
                for (int i = 0; i < count; i++)
                {
                    if (column[i] != i)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// BtnCancel_Click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event args</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, so the user is asked to confirm while _isCloseByUser is
            // still true.
            Close();
        }

        /// <summary>
        /// Validate user's input for radio button and text
        /// </summary>
        /// <returns>True: if it is valid ,False: if not</returns>
        private (bool, string) ValidateUserInput()
        {
            // Checks run in a fixed order and the first failure wins: output path present, at
            // least one key field, then name, path-ending and breakpoint rules.
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Properties.Languages._999_999_989);
            }

            // Check selected Synthetic key field
            if (_miveNorTableGroup.GetSelectedColumn().Count == 0)
            {
                return (false, Properties.Languages.Error_Select_GroupSum);
            }

            // Validate KeepDataName
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Properties.Languages._020020_020, "."));
            }
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Properties.Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                return (false, Properties.Languages._02005_013);
            }
            // A path ending in a separator names a folder, not a file, and each separator gets its
            // own message.
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Properties.Languages._020020_020, "/"));
            }
            else if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Properties.Languages._020020_020, "\\"));
            }
            // Breakpoint input is checked only when Specify is selected; a search string without a
            // field is rejected first.
            if (rdSpecify.Checked)
            {
                if (!string.IsNullOrEmpty(txtSpecifyString.Text.Trim())
                    && string.IsNullOrEmpty(cbSpecifyField.Text.Trim()))
                {
                    return (false, string.Format(Properties.Languages.Requires_Entering_A_Search_Field));
                }
                var str = txtSpecifyString.Text.Trim();
                // The search string must begin and end with the same quote character: "\"A,B\""
                // and "'x'" pass, while "abc", "'x\"", a lone quote and an empty string all fail.
                if (!Regex.IsMatch(str, @"^(['""]).*\1$"))
                {
                    return (false, string.Format(Properties.Languages._020020_072, str));
                }
            }

            return (true, string.Empty);
        }

        /// <summary>
        /// BtnConfirm_Click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event args</param>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }

                UIExtension.ShowLoading(this, true);

                // Adds the .hdf5 extension when the file name does not already contain it: "out"
                // becomes "out.hdf5", "out.hdf5" is kept.
                string saveFileName = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5")
                    ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";

                IGroupSumService groupSumService = ServiceProvider.GetService<IGroupSumService>();

                //Checks invalid field name
                _tableService.CheckInvalidFieldName(new() { Path.GetFileNameWithoutExtension(saveFileName) });
                // Breakpoint clause for the service: field Region with string "\"A\"" gives
                // ([Region], "A"), and with no string just ([Region]); with no field it stays
                // empty.
                string bpSpecified = string.Empty;
                if (!string.IsNullOrEmpty(_fieldSpecify))
                {
                    if (!string.IsNullOrEmpty(txtSpecifyString.Text.Trim()))
                    {
                        bpSpecified = $"([{_fieldSpecify}], {txtSpecifyString.Text})";
                    }
                    else
                    {
                        bpSpecified = $"([{_fieldSpecify}])";
                    }
                }

                // Subtotal fields go as column objects, or as the single ALLFIELDS entry when all
                // are selected in order, while key and other fields go as indices.
                GroupSumModel model = new()
                {
                    GroupFields = _miveNorTableGroup.GetSelectedIndex(),
                    SyntheticFields = IsAllFields(_miveNorTableSubtotalField.GetSelectedIndex(), _subtotalList.Count) ? _allField : _miveNorTableSubtotalField.GetSelectedColumn(),
                    OtherFields = _miveNorTableOther.GetSelectedIndex(),
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    TablePath = _tableData.FileFullPath,
                    TableObj = _tableData,
                    OutputTablePath = saveFileName,
                    BreakpointSpecified = bpSpecified,
                    HasBreakPoint = rdSpecify.Checked
                };

                string workDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // A relative table path is made absolute under the project's 04_table folder; one
                // already inside it is kept.
                model.TablePath = model.TablePath.StartsWith(workDir) ? model.TablePath : Path.Combine(workDir, model.TablePath);
                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

                // A non-empty condition is validated against the table and awaited before the
                // group sum starts.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula() { Table = _tableData, IfStmt = model.IfStatement });
                }

                // A result with DataToTable set means the output table was produced: both buttons
                // are disabled and the form closes without the prompt; any other result only hides
                // the loading overlay so the user can retry.
                var result = await groupSumService.ExecuteGroupSum(model, progressBar.CallbackExecute);
                if (result.DataToTable != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    _isCloseByUser = false;
                    Close();
                }
                else
                {
                    UIExtension.HideLoading(this);
                }
            }
            catch (ServiceException ex)
            {
                UIExtension.HideLoading(this);
                // This code ends the handler with no message after the overlay is hidden.
                if (ex.ErrorCode == "999999999999")
                {
                    return;
                }

                // Validation errors are shown through the exception's own form display; code
                // 020020-045 shows nothing, code 045005-005 shows its localized message, and any
                // other code shows the exception message.
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                    return;
                }
                else if (ex.ErrorCode != "020020-045")
                {
                    if (ex.ErrorCode == "045005-005")
                    {
                        MessageUtil.ShowErrorMessage(Properties.Languages._045005_005);
                        return;
                    }
                    if (ex.IsForValidate())
                    {
                        ex.ShowFormValidate();
                        return;
                    }
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch (Exception ex)
            {
                // Only exceptions whose inner exception came from System.Net.Sockets are absorbed
                // here; any other exception hides the overlay and is rethrown.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    UIExtension.HideLoading(this);
                    throw;
                }
            }
        }

        /// <summary>
        /// LblHelp_LinkClicked event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event args</param>
        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help page through the shell so the system's default handler shows it.
            ProcessStartInfo sInfo = new()
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/"
            };
            _ = Process.Start(sInfo);
        }

        /// <summary>
        /// GroupSumForm_FormClosing event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void GroupSumForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close() from code also reports UserClosing, so _isCloseByUser is what tells a user
            // close from a programmatic one; answering No to the prompt cancels the close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999) == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }      

        private void GroupSum_SizeChanged(object sender, EventArgs e)
        {
            // Runs from panelSynthetic's SizeChanged; minimized sizes are ignored.
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                if (_miveNorTableGroup?.Columnlist?.Count > 0)
                {
                    // Every table gets two equal columns from panelSynthetic's width less a scaled
                    // 35-pixel allowance, using integer division: a 400-pixel panel with a
                    // 36-pixel allowance gives 200 - 18 = 182 for each column.
                    _miveNorTableGroup.ColumnFirstWidth = panelSynthetic.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;
                    _miveNorTableGroup.ColumnSecondWidth = panelSynthetic.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;

                    _miveNorTableSubtotalField.ColumnFirstWidth = panelSynthetic.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;
                    _miveNorTableSubtotalField.ColumnSecondWidth = panelSynthetic.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;

                    _miveNorTableOther.ColumnFirstWidth = panelSynthetic.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;
                    _miveNorTableOther.ColumnSecondWidth = panelSynthetic.Width / 2 - FunctionUtils.GetPixel(35, this) / 2;
                }
            }
        }

        #region Break Point GroupSum
        /// <summary>
        /// Show break points group sum
        /// </summary>
        private void ShowBreakPointsGroupSumV2()
        {
            // Do-not-specify is checked here, before the CheckedChanged handlers are attached, so
            // this first change runs no handler and the field and string inputs start disabled.
            lbBreakPoints.Text = Properties.Languages.lbBreakPoints;
            rdDoNotSpecify.Text = Properties.Languages.rdDoNotSpecify;
            rdDoNotSpecify.Checked = true;
            rdSpecify.Text = Properties.Languages.rdSpecify;
            lbSpecifiesSubtotal.Text = Properties.Languages.lbSpecifiesSubtotal;
            lbTargetField.Text = Properties.Languages.lbTargetField;
            lbTargetString.Text = Properties.Languages.lbTargetString;
            lbSpecifySearch.Text = Properties.Languages.lbSpecifySearch;
            lbSpecifyString.Text = Properties.Languages.lbSpecifyString;
            cbSpecifyField.Enabled = false;
            txtSpecifyString.Enabled = false;

            rdDoNotSpecify.CheckedChanged += GroupSumRadioNotSpecify_CheckedChanged;
            rdSpecify.CheckedChanged += GroupSumRadioSpecify_CheckedChanged;
            cbSpecifyField.SelectedIndexChanged += GroupSumSpecifyFieldComboBox_SelectedIndexChanged;
        }
        #endregion 

        #region Radio button Group Sum V2
        /// <summary>
        /// radio button not specify radio button group sum v2 checked changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupSumRadioNotSpecify_CheckedChanged(object? sender, EventArgs? e)
        {
            // Acts only for the radio button now checked whose text matches the do-not-specify
            // label; it unchecks Specify, disables both breakpoint inputs and clears the search
            // string.
            if (sender is RadioButton radio && radio.Checked && radio.Text == Properties.Languages.rdDoNotSpecify)
            {
                if (!rdDoNotSpecify.Checked)
                {
                    rdDoNotSpecify.Checked = true;
                }
                if (rdSpecify.Checked)
                {
                    rdSpecify.Checked = false;
                }
                cbSpecifyField.Enabled = false;
                txtSpecifyString.Enabled = false;
                txtSpecifyString.Text = "";
            }
        }

        /// <summary>
        /// radio button specify radio button group sum v2 checked changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupSumRadioSpecify_CheckedChanged(object? sender, EventArgs? e)
        {
            // Mirror of the do-not-specify handler: it unchecks do-not-specify and enables the
            // field combo and search string, keeping whatever text they hold.
            if (sender is RadioButton radio && radio.Checked && radio.Text == Properties.Languages.rdSpecify)
            {
                if (!rdSpecify.Checked)
                {
                    rdSpecify.Checked = true;
                }
                if (rdDoNotSpecify.Checked)
                {
                    rdDoNotSpecify.Checked = false;
                }
                cbSpecifyField.Enabled = true;
                txtSpecifyString.Enabled = true;
            }
        }

        /// <summary>
        /// GroupSumSpecifyFieldComboBox_SelectedIndexChanged Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupSumSpecifyFieldComboBox_SelectedIndexChanged(object? sender, EventArgs? e)
        {
            // Copies the combo's text, so the breakpoint field follows the latest selection from
            // the list.
            _fieldSpecify = cbSpecifyField.Text;
        }

        /// <summary>
        /// Load data break point
        /// </summary>
        private void LoadDataBreakPoint()
        {
            // Restores Specify mode only when the saved options mark a breakpoint; setting Checked
            // also raises the radio handler, which enables the same inputs.
            if (CommandGroupSumOptions != null && CommandGroupSumOptions.IsBreakPoint)
            {
                rdSpecify.Checked = true;
                rdDoNotSpecify.Checked = false;
                cbSpecifyField.Enabled = true;
                txtSpecifyString.Enabled = true;
                if (CommandGroupSumOptions.FieldBreak != null)
                {
                    // Each saved breakpoint field overwrites the combo text, so the last field in
                    // the list is the one shown.
                    foreach (var field in CommandGroupSumOptions.FieldBreak)
                    {
                        cbSpecifyField.Text = $"{field}";
                    }
                }

                if (CommandGroupSumOptions.ListStringSearch != null)
                {
                    // Saved search strings are joined with commas and wrapped in double quotes:
                    // ["A","B"] becomes "\"A,B\"", which passes the quote check in
                    // ValidateUserInput; an empty list leaves the box empty.
                    string concatenatedText = string.Empty;
                    foreach (var text in CommandGroupSumOptions.ListStringSearch)
                    {
                        if (!string.IsNullOrEmpty(concatenatedText))
                        {
                            concatenatedText += ",";
                        }
                        concatenatedText += $"{text}";
                    }
                    txtSpecifyString.Text = !string.IsNullOrEmpty(concatenatedText) ? $"\"{concatenatedText}\"" : string.Empty;
                }
            }

        }
        #endregion
    }
}
