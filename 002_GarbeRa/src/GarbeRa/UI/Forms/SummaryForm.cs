/*
 * Shows a summary setup dialog for one loaded Table and turns the user's choices into a
 * SummaryModel for ISummaryService.ExecuteSummary. The caller sets TableObj, and optionally
 * SelectedColumns, CommandOptions and FilterConditon, before the form loads. SummaryForm_Load
 * builds three MIVENORTableInfoButton pickers (key, subtotal and other fields) from the table
 * schema and restores saved options from CommandOptions. The constructor hides the
 * aggregation-field area by shrinking the footer by its height.
 * comboBoxOption_SelectedIndexChanged grows the footer again and builds a fourth picker, or
 * removes it. _isCloseByUser decides whether a close asks the user to confirm, and
 * BtnConfirm_Click validates the input, runs the summary and closes on success.
 */
using System.Data;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class SummaryForm : Form
    {
        /// <summary>
        /// Backing field for TableObj; when it is still null at load time, SummaryForm_Load reports
        /// an error and closes the form.
        /// </summary>
        private Table _tableData;
        /// <summary>
        /// Index in comboBoxOption that means "select"; it matches the second entry of
        /// optionAggregateField.
        /// </summary>
        private const int OPTION_SELECT = 1;
        private string _tablePath { get; set; }
        public List<int> SelectedColumns { get; set; }

        public Action DisableButtonEvent { get; set; }

        /// <summary>
        /// The setter keeps _tablePath in step with the table, so both must be assigned through
        /// this property rather than through the field.
        /// </summary>
        public Table TableObj
        {
            get
            {
                return _tableData;
            }
            set
            {
                _tableData = value;
                // A null table leaves an empty path, so later Path calls receive "" rather than
                // null.
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }

        public CommandOptionsSummaryModel CommandOptions { get; set; }
        public string FilterConditon { get; set; }

        /// <summary>
        /// Set true by FormGroupCompileV3 and false when the combo returns to index 0; it is copied
        /// into SummaryModel.IsAggregateField.
        /// </summary>
        public bool isAggregateField { get; set; }
        /// <summary>
        /// Guards comboBoxOption_SelectedIndexChanged so the footer height is added and removed
        /// only in matching pairs.
        /// </summary>
        private bool isFormGroupDisplayed { get; set; }
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// Cleared before every close started by code, so SummaryForm_FormClosing skips the
        /// confirmation prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// These starting instances are replaced in SummaryForm_Load. _miveNorTableGroupCompile is
        /// replaced only when the aggregation picker is built, and BtnConfirm_Click reads whichever
        /// instance is current.
        /// </summary>
        private MIVENORTableInfoButton _miveNorTableGroup = new MIVENORTableInfoButton();
        private MIVENORTableInfoButton _miveNorTableSubtotalField = new MIVENORTableInfoButton();
        private MIVENORTableInfoButton _miveNorTableOther = new MIVENORTableInfoButton();
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        private List<TableColumnInfo> _subtotalList = new List<TableColumnInfo>();
        /// <summary>
        /// Single-entry list that is sent in place of an explicit field list when IsAllFields finds
        /// that every column is selected in schema order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new()
        {
            new TableColumnInfo()
            {
                FieldName = "ALLFIELDS"
            }
        };
        private MIVENORTableInfoButton _miveNorTableGroupCompile = new MIVENORTableInfoButton();
        /// <summary>
        /// Attached to the form in SummaryForm_Load; its CallbackExecute receives progress from
        /// ExecuteSummary.
        /// </summary>
        private InitializeProgressBar progressBar = new InitializeProgressBar();
        /// <summary>
        /// The entry at index 0 means "not select" and the entry at index 1 means "select". Because
        /// the list is static readonly, its text is read once for the type.
        /// </summary>
        public static readonly List<string> optionAggregateField = new List<string>() { Languages.Option_not_select, Languages.Option_Select };
        /// <summary>
        /// Height of panelGroupCompile as laid out by the designer, saved so the footer can be
        /// shrunk and regrown by exactly that amount.
        /// </summary>
        private int _heightGroupCompile;
        public delegate void CallbackDelegate(CallbackExecuteRes model);
        /// <summary>
        /// InitializeComponent must run first because SetupFormSummaryV3 reads designer sizes and
        /// fills controls that the designer creates.
        /// </summary>
        public SummaryForm()
        {
            InitializeComponent();
            lbSummaryField.Text = Languages.Common_SummaryKeyField;
            lbSubtotalField.Text = Languages.Common_SubtotalField;
            lbOtherField.Text = Languages.Common_OtherField;
            lbRecordOutput.Text = Languages.Common_Record_Output;
            rdSummaryField.Text = Languages.Radio_Field;
            rdSummaryRecord.Text = Languages.Radio_Record;
            rdSubtotalNotSelect.Text = Languages.Radio_Subtotal_Do_Not_Select;
            rdSubtotalSelect.Text = Languages.Radio_Subtotal_Select;
            rdOtherNotSelect.Text = Languages.Radio_Other_Do_Not_Select;
            rdOtherSelect.Text = Languages.Radio_Other_Select;
            rdRecordFirst.Text = Languages.Radio_Record_First;
            rdAllRecord.Text = Languages.Radio_Record_All_Records;
            lbGroupCompile.Text = Languages.Summary__Aggregation_Field;
            SetupFormSummaryV3();
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Builds the column lists and pickers from _tableData and then restores any saved
        /// CommandOptions. Picker contents depend on _columnList, so the order of steps matters.
        /// </summary>
        private async void SummaryForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            lblHelp.Visible = false;
            // If the form is larger than the primary screen's working area in either dimension, it
            // opens maximized instead.
            var resolution = Screen.PrimaryScreen.WorkingArea.Size;
            if (resolution.Width < this.Width || resolution.Height < this.Height)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            lblTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, lblTableName, false);

            var outputTablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // Without a table, nothing can be built. The flag is cleared before Close so no
            // confirmation is asked, and DisableButtonEvent runs only when no saved options were
            // passed in.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }
            // Columns are ordered by schema Index, so positions in _columnList follow that order.
            // SelectedColumns and IsAllFields depend on this.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo()
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
                Index = s.Index
            }).ToList();

            // Subtotal candidates are columns whose DataType contains the name of
            // DataTypeToScriptInBackend N, F or D, plus columns whose DataType contains C and
            // whose Format appears in Common.TIME_FORMATS.
            _subtotalList = _columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.N.ToString()) || s.DataType.Contains(DataTypeToScriptInBackend.F.ToString())
                || s.DataType.Contains(DataTypeToScriptInBackend.D.ToString())
                || ( s.DataType.Contains(DataTypeToScriptInBackend.C.ToString()) && Common.TIME_FORMATS.Contains(s.Format))).ToList();

            // SelectedColumns holds 1-based positions into _columnList, and values outside
            // 1..Count are skipped. For example, {2, 0, 9} with 5 columns adds only the second
            // column's name to CommandOptions.On. Creating CommandOptions here also makes the
            // restore branch below run.
            if (SelectedColumns != null)
            {
                if (CommandOptions == null)
                {
                    CommandOptions = new CommandOptionsSummaryModel();
                }
                if (CommandOptions.On == null)
                {
                    CommandOptions.On = new List<string>();
                }
                foreach (var groupField in SelectedColumns)
                {
                    if (groupField > 0 && groupField <= _columnList.Count())
                    {
                        // Names are appended without a duplicate check, so a position that appears
                        // twice adds the same name twice.
                        CommandOptions.On.Add(_columnList[groupField - 1].FieldName ?? "");
                    }
                }
            }

            // All three pickers share the same CommandOptions instance, so the Load calls below
            // read from one set of saved options.
            _miveNorTableGroup = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_SummaryKeyField,
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Summary",
            };
            panelSummary.Controls.Add(_miveNorTableGroup);
            // Each width is assigned to itself after the control is parented, which runs the
            // property setters with the current values.
            _miveNorTableGroup.ColumnFirstWidth = _miveNorTableGroup.ColumnFirstWidth;
            _miveNorTableGroup.ColumnSecondWidth = _miveNorTableGroup.ColumnSecondWidth;

            _miveNorTableSubtotalField = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _subtotalList,
                LabelName = Languages.Common_SubtotalField,
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Summary",
                IsChangeBackColor = true
            };
            panelSubtotal.Controls.Add(_miveNorTableSubtotalField);
            _miveNorTableSubtotalField.ColumnFirstWidth = _miveNorTableSubtotalField.ColumnFirstWidth;
            _miveNorTableSubtotalField.ColumnSecondWidth = _miveNorTableSubtotalField.ColumnSecondWidth;

            // The other-field picker gets its own copy of the column list rather than sharing
            // _columnList.
            _miveNorTableOther = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = new List<TableColumnInfo>(_columnList),
                LabelName = Languages.Common_OtherField,
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Summary",
                IsChangeBackColor = true
            };
            panelOther.Controls.Add(_miveNorTableOther);
            _miveNorTableOther.ColumnFirstWidth = _miveNorTableOther.ColumnFirstWidth;
            _miveNorTableOther.ColumnSecondWidth = _miveNorTableOther.ColumnSecondWidth;
            // Every output-type click re-evaluates whether the file selector should be enabled.
            mivenorOutputDirection.OutputType_Click += GetOutPut;

            // The three statistics checkboxes start cleared and disabled, and only
            // RadioButtonSubtotal_CheckedChanged enables them. The percent-of-cases box is left as
            // it is.
            cbIsCalculateDevPercent.Checked = false;
            cbIsCalculateDevPercent.Enabled = false;
            cbIsCalculateMinMaxAve.Checked = false;
            cbIsCalculateMinMaxAve.Enabled = false;
            cbIsCalculateMedianMode.Checked = false;
            cbIsCalculateMedianMode.Enabled = false;

            if (CommandOptions != null)
            {
                _miveNorTableGroup.LoadFieldSummaryKeyField();
                _miveNorTableSubtotalField.LoadFieldSubtotalField();
                _miveNorTableOther.LoadFieldOtherField();

                // When ButtonRadioSubtotalSelect is true, checking rdSubtotalSelect below fires
                // RadioButtonSubtotal_CheckedChanged. That handler enables these boxes without
                // clearing the values restored here.
                cbIsCalculateMinMaxAve.Checked = CommandOptions.Statitics;
                cbIsCalculateDevPercent.Checked = CommandOptions.Stdev;
                cbIsCalculateMedianMode.Checked = CommandOptions.Modmedq;
                cbIsCalculatePercentOfCases.Checked = CommandOptions.Cpercent;

                // ToOpen true restores table output, and false restores screen output.
                mivenorOutputDirection.Type = CommandOptions.ToOpen ? OutputType.TABLE : OutputType.SCREEN;
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;

                // Setting Checked fires the CheckedChanged handlers, which recolor the pickers.
                // Field mode also forces rdRecordFirst, so rdAllRecord is restored after it.
                rdSummaryRecord.Checked = CommandOptions.ButtonRadioSummaryRecord;
                rdSubtotalSelect.Checked = CommandOptions.ButtonRadioSubtotalSelect;
                rdOtherSelect.Checked = CommandOptions.ButtonRadioOtherSelect;
                rdAllRecord.Checked = CommandOptions.ButtonRadioAllRecord;

                // Setting SelectedIndex to 1 fires comboBoxOption_SelectedIndexChanged, which
                // builds a new _miveNorTableGroupCompile through FormGroupCompileV3.
                // LoadFieldGroupCompile must run after that, so it fills the new control rather
                // than the placeholder created with the field.
                if (CommandOptions.AllFieldsGroupCompile || CommandOptions.GroupCompile is { Count: > 0 })
                {
                    comboBoxOption.SelectedIndex = 1;
                    _miveNorTableGroupCompile.LoadFieldGroupCompile();
                    radioAdd.Checked = CommandOptions.ReferenceNumber;
                    radioNotAdd.Checked = !CommandOptions.ReferenceNumber;
                }

                // The stored output path is shown relative to the "04_table" folder. For example,
                // "C:\p\04_table\sub\out.hdf5" becomes "sub\out.hdf5": the extra +1 skips the
                // separator. A path without that folder is shown unchanged.
                var tablePath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                var folderIndex = tablePath.IndexOf("04_table");
                var fileName = folderIndex == -1 ? tablePath : tablePath.Substring(folderIndex + "04_table".Length + 1);
                mivenorFileSelect.FilePath = fileName;
            }
            // When a checkbox's text has wrapped to more than 40 pixels, all four boxes are capped
            // at 34 pixels and their checks are centred vertically.
            if (cbIsCalculateMinMaxAve.Height > 40)
            {
                cbIsCalculateMinMaxAve.Height = 34;
                cbIsCalculateMinMaxAve.CheckAlign = ContentAlignment.MiddleLeft;

                cbIsCalculateDevPercent.Height = 34;
                cbIsCalculateDevPercent.CheckAlign = ContentAlignment.MiddleLeft;

                cbIsCalculateMedianMode.Height = 34;
                cbIsCalculateMedianMode.CheckAlign = ContentAlignment.MiddleLeft;

                cbIsCalculatePercentOfCases.Height = 34;
                cbIsCalculatePercentOfCases.CheckAlign = ContentAlignment.MiddleLeft;
            }
            cbIsCalculateMinMaxAve.TextAlign = ContentAlignment.TopLeft;
            cbIsCalculateDevPercent.TextAlign = ContentAlignment.TopLeft;
            cbIsCalculateMedianMode.TextAlign = ContentAlignment.TopLeft;
            cbIsCalculatePercentOfCases.TextAlign = ContentAlignment.TopLeft;
            // A non-empty FilterConditon overrides the filter restored from CommandOptions because
            // it is applied last.
            if(!string.IsNullOrEmpty(FilterConditon))
            {
                mivenorTxtCondition.Value = FilterConditon;
            }
        }

        /// <summary>
        /// A file path is only meaningful for table output, so the selector is disabled for SCREEN
        /// output and enabled for any other type.
        /// </summary>
        private void GetOutPut()
        {
            if (mivenorOutputDirection.Type == OutputType.SCREEN)
            {
                mivenorFileSelect.Enabled = false;
            }
            else
            {
                mivenorFileSelect.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the expression builder in filter-validation mode with the current condition. The
        /// text box changes only when the builder returns OK.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var expressionBuilderForm = new CalculateForm
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };
            var result = expressionBuilderForm.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                mivenorTxtCondition.Value = expressionBuilderForm.Formula;
            }
        }

        /// <summary>
        /// True only when the selection is exactly the indices 0..count-1 in order. With count 3,
        /// {0,1,2} gives true, {0,2,1} gives false and {0,1} gives false. An empty selection always
        /// gives false, even when count is 0.
        /// </summary>
        private static bool IsAllFields(List<int> column, int count)
        {
            if (column.Count != count || column.Count == 0)
            {
                return false;
            }
            var result = true;
            for (int i = 0; i < count; i++)
            {
                if (column[i] != i)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs the checks in order and returns the message of the first one that fails. The
        /// file-name checks run in screen mode too, where an empty path passes them.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (mivenorOutputDirection.Type == OutputType.TABLE && string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            // An empty key selection is an error only in field mode.
            if (!rdSummaryRecord.Checked && _miveNorTableGroup.GetSelectedColumn().Count == 0)
            {
                return (false, Languages._999_999_988);

            }
            // Example: "out..x" is rejected for containing "..", while "out.x" passes.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));

            }
            // A name longer than 69 characters without its extension is rejected, and the message
            // includes that name.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));

            }
            // The output may not share the source table's base name. The comparison is
            // case-sensitive and uses the untrimmed path, so "sales" is rejected for "sales.hdf5"
            // but "Sales" is not.
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);

            }
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }

            if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Languages._020020_020, "\\"));
            }

            return (true, string.Empty);
        }

        /// <summary>
        /// Validates the input, builds the SummaryModel, validates any filter formula, runs the
        /// summary and closes on success. Any ServiceException thrown along the way is handled by
        /// the first catch block.
        /// </summary>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the summary key field check is skipped when record mode is chosen.
                if (!ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }
                this.ShowLoading(true);
                // Adds ".hdf5" unless the file name already contains it. For example, "out"
                // becomes "out.hdf5", while "out.hdf5" and "a.hdf5.bak" stay as they are.
                var outputTablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                var summaryService = ServiceProvider.GetService<ISummaryService>();
                if (mivenorOutputDirection.Type == OutputType.TABLE)
                {
                    // In table mode, the output base name is also checked as a field name. Any
                    // exception from this check ends up in the catch blocks below.
                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(outputTablePath) });
                }


                // Each field list collapses to the single ALLFIELDS entry when its picker has
                // every column selected in order. Subtotal selections are compared with
                // _subtotalList, and the others with _columnList.
                var model = new SummaryModel()
                {
                    GroupFields = IsAllFields(_miveNorTableGroup.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableGroup.GetSelectedColumn(),
                    SummaryFields = IsAllFields(_miveNorTableSubtotalField.GetSelectedIndex(), _subtotalList.Count) ? _allField : _miveNorTableSubtotalField.GetSelectedColumn(),
                    OtherFields = IsAllFields(_miveNorTableOther.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableOther.GetSelectedColumn(),
                    IsCalculateMinMaxAve = cbIsCalculateMinMaxAve.Checked,
                    IsCalculateDevPercent = cbIsCalculateDevPercent.Checked,
                    IsCalculateMedianMode = cbIsCalculateMedianMode.Checked,
                    IsCalculatePercentOfCases = cbIsCalculatePercentOfCases.Checked,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    TablePath = _tableData.FileFullPath,
                    OutputTablePath = outputTablePath,
                    OutputType = mivenorOutputDirection.Type,
                    IsRecords = rdSummaryRecord.Checked,
                    IsOutputAllRecords = rdAllRecord.Checked,
                    IsSubtotal = rdSubtotalSelect.Checked,
                    IsOther = rdOtherSelect.Checked,
                    GroupCompileField = IsAllFields(_miveNorTableGroupCompile.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableGroupCompile.GetSelectedColumn(),
                    IsAggregateField = isAggregateField,
                    IsReferenceNumber = radioAdd.Checked
                };
                // A table path that does not already start with the project's "04_table" folder is
                // joined onto it. If the path is already rooted, Path.Combine returns it
                // unchanged.
                var outputTablepath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                model.TablePath = model.TablePath.StartsWith(outputTablepath) ? model.TablePath : Path.Combine(outputTablepath, model.TablePath);
                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);
                // The filter formula is checked against the table only when one was entered; an
                // invalid formula surfaces as an exception.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula
                    {
                        Table = _tableData,
                        IfStmt = model.IfStatement
                    });
                }
                // A non-null DataToTable counts as success: the buttons are disabled and the form
                // closes without a prompt. Otherwise only the loading overlay is removed and the
                // dialog stays open.
                var executionResult = await summaryService.ExecuteSummary(model, progressBar.CallbackExecute);
                if (executionResult.DataToTable != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    _isCloseByUser = false;
                    this.Close();
                }
                else
                {
                    this.HideLoading();
                }
            }
            catch (ServiceException ex)
            {
                // The overlay is hidden first, so every ServiceException path leaves the form
                // usable.
                this.HideLoading();
                // These two error codes end the click silently, with no message shown.
                if (ex.ErrorCode == "IGNORE_CONFIRM_SOCKET")
                {
                    return;
                }
                else if (ex.ErrorCode == "999999999999")
                {
                    return;
                }
                else
                    {
                        // Validation-type errors open the validation display instead of a plain
                        // message box.
                        if (ex.IsForValidate())
                        {
                            ex.ShowFormValidate();
                            return;
                        }
                        // Error code "020020-045" shows nothing. "045005-005" gets its own
                        // localized message, and any other code shows the exception's message.
                        if (ex.ErrorCode != "020020-045")
                        {
                            if (ex.ErrorCode == "045005-005")
                            {
                                MessageUtil.ShowErrorMessage(Languages._045005_005);
                                return;
                            }
                            if (ex.IsForValidate())
                            {
                                ex.ShowFormValidate();
                                return;
                            }
                            else
                            {
                                MessageUtil.ShowErrorMessage(ex.GetMessage());
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                // A socket failure found in the inner exception returns without hiding the
                // overlay. Any other exception hides it and is rethrown.
                if (ex.InnerException?.Source == "System.Net.Sockets")
                {
                    return;
                }
                this.HideLoading();
                throw;
            }
        }

        /// <summary>
        /// Opens the help address through the shell, which uses the default browser.
        /// SummaryForm_Load hides this link.
        /// </summary>
        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var psi = new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.garbera.example/"
            };

            System.Diagnostics.Process.Start(psi);
        }

        /// <summary>
        /// Form.Close called from code also reports UserClosing, so _isCloseByUser is what
        /// separates a real user close from a programmatic one. Answering No to the prompt cancels
        /// the close.
        /// </summary>
        private void SummaryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser == true)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Shows the expression-builder tooltip over the calculate-condition picture.
        /// </summary>
        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip.Show(Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
        }

        /// <summary>
        /// Splits panelSummary's width into two equal columns for all three pickers, minus half of
        /// a 35-pixel gap scaled by GetPixel. Example: a width of 400 with a scaled gap of 35 gives
        /// 200 - 17 = 183 per column. The work is skipped until the key picker has columns.
        /// </summary>
        private void panelSummary_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                if (_miveNorTableGroup != null && _miveNorTableGroup.Columnlist != null && _miveNorTableGroup.Columnlist.Any())
                {
                    _miveNorTableGroup.ColumnFirstWidth = (panelSummary.Width / 2) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableGroup.ColumnSecondWidth = (panelSummary.Width / 2) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableSubtotalField.ColumnFirstWidth = (panelSummary.Width / 2) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableSubtotalField.ColumnSecondWidth = (panelSummary.Width / 2) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableOther.ColumnFirstWidth = (panelSummary.Width / 2) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableOther.ColumnSecondWidth = (panelSummary.Width / 2) - (FunctionUtils.GetPixel(35, this) / 2);
                }
            }
        }
        /// <summary>
        /// Whenever the size changes, the form's window state is synchronised with the owner's.
        /// </summary>
        private void SummaryForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }

        /// <summary>
        /// The record radio is recognised by comparing its Text with the localized label. Only the
        /// newly checked button acts. Choosing field mode also forces "first record" output.
        /// </summary>
        private void RadioButtonSummary_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton != null && radioButton.Checked)
            {
                var isRadioButtonRecordSelected = radioButton.Text == Languages.Radio_Record;
                if (!isRadioButtonRecordSelected)
                {
                    rdRecordFirst.Checked = true;
                }
                _miveNorTableGroup.ChangeBackColorTableInfo(isRadioButtonRecordSelected);
            }
        }

        /// <summary>
        /// This handler fires for both subtotal radios on each switch, and running it twice gives
        /// the same result. Leaving subtotals unselected clears and disables the three statistics
        /// boxes.
        /// </summary>
        private void RadioButtonSubtotal_CheckedChanged(object sender, EventArgs e)
        {
            _miveNorTableSubtotalField.ChangeBackColorTableInfo(!rdSubtotalSelect.Checked);
            if (rdSubtotalSelect.Checked == true)
            {
                cbIsCalculateDevPercent.Enabled = true;
                cbIsCalculateMinMaxAve.Enabled = true;
                cbIsCalculateMedianMode.Enabled = true;
            }
            else
            {
                cbIsCalculateDevPercent.Checked = false;
                cbIsCalculateDevPercent.Enabled = false;
                cbIsCalculateMinMaxAve.Checked = false;
                cbIsCalculateMinMaxAve.Enabled = false;
                cbIsCalculateMedianMode.Checked = false;
                cbIsCalculateMedianMode.Enabled = false;
            }
        }

        /// <summary>
        /// As with the summary radios, only the newly checked button acts, and the "do not select"
        /// label is identified by its Text.
        /// </summary>
        private void RadioButtonOther_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton != null && radioButton.Checked)
            {
                var isRadioButtonNotSelected = radioButton.Text == Languages.Radio_Other_Do_Not_Select;
                _miveNorTableOther.ChangeBackColorTableInfo(isRadioButtonNotSelected);
            }
        }
        /// <summary>
        /// Builds a new aggregation picker inside a GroupCompileForm dialog. This replaces
        /// _miveNorTableGroupCompile, so BtnConfirm_Click then reads this dialog's selection.
        /// </summary>
        private void btnGroupCompile_Click(object sender, EventArgs e)
        {
            GroupCompileForm aggregateFieldForm = new GroupCompileForm();
            _miveNorTableGroupCompile = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = new List<TableColumnInfo>(_columnList),
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill,
            };
            aggregateFieldForm.pnGroupCompile.Controls.Add(_miveNorTableGroupCompile);
            _miveNorTableGroupCompile.ColumnFirstWidth = _miveNorTableGroupCompile.ColumnFirstWidth;
            _miveNorTableGroupCompile.ColumnSecondWidth = _miveNorTableGroupCompile.ColumnSecondWidth;
            aggregateFieldForm.ShowDialog(this);
        }
        /// <summary>
        /// Keeps both reference-number radios right-aligned. Example: with a panel width of 600 and
        /// radio widths of 80, radioNotAdd lands at x = 600 - 160 - 5 = 435 and radioAdd at x =
        /// 520.
        /// </summary>
        private void FormAggregateField_Resize(object sender, EventArgs e)
        {
            pnReferenceNumber.Width = panelSummary.Width;
            pnAggregateField.Width = panelSummary.Width;

            var locationY = FunctionUtils.GetPixel(2, pnReferenceNumber);
            radioNotAdd.Location = new Point(pnReferenceNumber.Width - radioNotAdd.Width * 2 - 5, locationY);
            radioAdd.Location = new Point(pnReferenceNumber.Width - radioAdd.Width, locationY);
        }
        /// <summary>
        /// Starts with the aggregation area collapsed. The footer shrinks by the designer height of
        /// panelGroupCompile, which is saved so it can be added back later.
        /// </summary>
        private void SetupFormSummaryV3()
        {
            pnReferenceNumber.Width = panelSummary.Width;
            _heightGroupCompile = panelGroupCompile.Height;
            pnlFooter.Height = pnlFooter.Height - _heightGroupCompile;

            comboBoxOption.DataSource = optionAggregateField;
            // The handler is detached while index 0 is set, so the initial selection does not run
            // the show/hide logic.
            comboBoxOption.SelectedIndexChanged -= comboBoxOption_SelectedIndexChanged;
            comboBoxOption.SelectedIndex = 0;
            comboBoxOption.SelectedIndexChanged += comboBoxOption_SelectedIndexChanged;

            var locationReferenceNumberY = FunctionUtils.GetPixel(2, pnReferenceNumber);

            // The reference-number label and radios are added to pnReferenceNumber in code, and
            // "not add" is the default.
            var reference = new Label();
            reference.Text = Languages.Reference_Number;
            reference.AutoSize = true;
            reference.Location = new Point(0, locationReferenceNumberY);

            radioNotAdd.Text = Languages.Radio_Not_Add;
            radioNotAdd.AutoSize = true;
            radioNotAdd.Checked = true;

            radioAdd.Text = Languages.Radio_add;
            radioAdd.AutoSize = true;

            pnReferenceNumber.Controls.Add(reference);
            pnReferenceNumber.Controls.Add(radioNotAdd);
            pnReferenceNumber.Controls.Add(radioAdd);
            
        }
        /// <summary>
        /// Replaces the aggregation picker with a full copy of the columns, marks aggregation as on
        /// and docks the picker in pnAggregateField. The caller is responsible for making the panel
        /// visible.
        /// </summary>
        public void FormGroupCompileV3()
        {
            _miveNorTableGroupCompile = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = new List<TableColumnInfo>(_columnList),
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Summary",
                LabelName = Languages.Summary__Aggregation_Field
            };
            _miveNorTableGroupCompile.ColumnFirstWidth = _miveNorTableGroupCompile.ColumnFirstWidth;
            _miveNorTableGroupCompile.ColumnSecondWidth = _miveNorTableGroupCompile.ColumnSecondWidth;
            isAggregateField = true;
            pnAggregateField.Width = panelSummary.Width;
            pnAggregateField.Controls.Add(_miveNorTableGroupCompile);
        }

        /// <summary>
        /// Moving to index 1 shows the aggregation area, grows the footer by the saved height and
        /// builds the picker. Moving back to 0 reverses each step and resets the reference choice
        /// to "not add". isFormGroupDisplayed stops either step from running twice in a row.
        /// </summary>
        private void comboBoxOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isFormGroupDisplayed && comboBoxOption.SelectedIndex == OPTION_SELECT)
            {
                var pointY = FunctionUtils.GetPixel(2, pnReferenceNumber);

                panelGroupCompile.Visible = true;
                panelGroupCompile.Dock = DockStyle.Fill;
                panel7.Dock = DockStyle.Bottom;
                // This matches the subtraction in SetupFormSummaryV3, so the footer returns to its
                // designer height.
                pnlFooter.Height = pnlFooter.Height + _heightGroupCompile;
                isFormGroupDisplayed = true;


                radioNotAdd.Location = new Point(pnReferenceNumber.Width - radioNotAdd.Width * 2 - 5, pointY);
                radioAdd.Location = new Point(pnReferenceNumber.Width - radioAdd.Width, pointY);
                FormGroupCompileV3();
            }
            else if (isFormGroupDisplayed && comboBoxOption.SelectedIndex == 0)
            {
                panelGroupCompile.Visible = false;
                panel7.Dock = DockStyle.Top;
                radioNotAdd.Checked = true;
                radioAdd.Checked = false;
                isAggregateField = false;
                // Removing the picker from the panel does not reset the field, so
                // _miveNorTableGroupCompile still refers to the removed instance when
                // BtnConfirm_Click reads it.
                pnlFooter.Height = pnlFooter.Height - _heightGroupCompile;
                pnAggregateField.Controls.Remove(_miveNorTableGroupCompile);
                isFormGroupDisplayed = false;
            }
        }
    }
}
