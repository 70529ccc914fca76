/*
 * Collects cross-tabulation settings for one loaded table and passes them to the cross-total
 * service. On load it builds the column list from the table's schemas, fills the horizontal-field
 * combo, and creates two table-info controls: one over every column for vertical fields, and one
 * over subtotal candidates whose data types depend on whether string export or subtotal mode is
 * chosen. When CommandOptions is supplied, Load restores every control from it; otherwise the
 * preselected vertical indexes are applied. Confirm validates the input, builds a CrossTotalModel,
 * checks any filter formula, runs the service with a progress callback, and then closes without
 * the exit prompt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
    public partial class CrossTotalForm : Form
    {
        private Table _tableData;
        /// <summary>
        /// Indexes here are 1-based. Load turns each in-range index into a field name appended to
        /// CommandOptions.On, creating CommandOptions if needed.
        /// </summary>
        public List<int> SelectedColumns { get; set; }
        /// <summary>
        /// Zero-based vertical selections, applied by Load only when no CommandOptions exist.
        /// </summary>
        public List<int> indexesColumnVerticalSelected { get; set; } = new List<int>();
        public CommandOptionsCrosstabModel CommandOptions { get; set; }
        public Action DisableButtonEvent { get; set; }
        readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// Close() called from code still arrives in FormClosing as CloseReason.UserClosing.
        /// Clearing this flag before such a close is what skips the confirmation prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        /// <summary>
        /// Candidate subtotal columns. In string-export mode these are columns whose type contains
        /// C; otherwise they are N or F columns, or D columns whose format is in
        /// Common.TIME_FORMATS.
        /// </summary>
        private List<TableColumnInfo> _subtotalList = new List<TableColumnInfo>();
        MIVENORTableInfoButton _miveNorTableGroup = new MIVENORTableInfoButton();
        MIVENORTableInfoButton _miveNorTableOther = new MIVENORTableInfoButton();
        /// <summary>
        /// A single-entry list with the field name ALLFIELDS. It is sent instead of an explicit
        /// column list when IsAllFields finds every column selected in schema order.
        /// </summary>
        readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>
        {
            new TableColumnInfo
            {
                FieldName = "ALLFIELDS"
            }
        };

        /// <summary>
        /// Setting the table also keeps _tablePath in step: it becomes the table's full file path,
        /// or an empty string when the table is null.
        /// </summary>
        public Table TableObj
        {
            get => _tableData;
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        private string _tablePath { get; set; }
        public string FilterConditon { get; set; }

        private InitializeProgressBar progressBar = new InitializeProgressBar();
        /// <summary>
        /// Stays true for the whole of Load, so that radio buttons checked there do not trigger the
        /// rebuild in RadioSubtotalButton_CheckedChanged.
        /// </summary>
        private bool _isFirstLoad = true;

        public CrossTotalForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private async void CrossTotalForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            lblHelp.Visible = false;
            lblTableName.Text = _tablePath.GetDisplayTableName(lblTableName);
            // Path of 04_Table
            string path04 = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

            // A missing table ends the load early. The flag is cleared first so that Close() skips
            // the exit confirmation, and the owner's DisableButtonEvent is invoked only when no
            // CommandOptions were passed in.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent.Invoke();
                }
                return;
            }

            // Columns are ordered by schema Index. The lists below rely on this order: the combo
            // items, the 1-based lookups in SelectedColumns, and IsAllFields' positional check.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = s.Type.ConvertDataType(),
                Format = s.DisplayFormat,
                Index = s.Index,
            })
                .ToList();
            List<OptionsCombobox> temp = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new OptionsCombobox { Value = s.DisplayName, Display = s.DisplayName + " : " + s.Type.ConvertDataType() }).ToList();

            mivenorCbxField.DataSource = temp;

            if (CommandOptions?.IsExportString == true)
            {
                _subtotalList = _columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.C.ToString())).ToList();
            }
            else
            {
                _subtotalList = _columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.N.ToString())
                                                || s.DataType.Contains(DataTypeToScriptInBackend.F.ToString())
                                                || (s.DataType.Contains(DataTypeToScriptInBackend.D.ToString()) && Common.TIME_FORMATS.Contains(s.Format))).ToList();
            }

            if (SelectedColumns != null)
            {
                CommandOptions ??= new CommandOptionsCrosstabModel();

                CommandOptions.On ??= new List<string>();

                foreach (var index in SelectedColumns)
                {
                    // Out-of-range indexes are skipped without any message. For example, with two
                    // columns and SelectedColumns [1, 3], only the first column's name is added.
                    if (index > 0 && index <= _columnList.Count())
                    {
                        CommandOptions.On.Add(_columnList[index - 1].FieldName ?? "");
                    }
                }
            }

            // Table info with option
            _miveNorTableGroup = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_SubtotalFieldCrossTotal,
                CommandCrossTabOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "CrossTotal"
            };

            panelTableCrossTab.Controls.Add(_miveNorTableGroup);
            _miveNorTableGroup.ColumnFirstWidth = _miveNorTableGroup.ColumnFirstWidth;
            _miveNorTableGroup.ColumnSecondWidth = _miveNorTableGroup.ColumnSecondWidth;

            // Table info without option
            _miveNorTableOther = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _subtotalList,
                LabelName = Languages.Common_SubtotalFieldCrossTotal,
                CommandCrossTabOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "CrossTotal"
            };

            panel2.Controls.Add(_miveNorTableOther);
            _miveNorTableOther.ColumnFirstWidth = _miveNorTableOther.ColumnFirstWidth;
            _miveNorTableOther.ColumnSecondWidth = _miveNorTableOther.ColumnSecondWidth;

            mivenorOutputType.OutputType_Click += GetOutPut;

            // Restoring a saved command. Each control is set from CommandOptions, so a form
            // reopened with the same options shows the same state.
            if (CommandOptions != null)
            {
                _miveNorTableGroup.LoadFieldVerticalFieldCrosstab();
                _miveNorTableOther.LoadFieldSubtotalFieldCrosstab();

                ckCount.Checked = CommandOptions.Count;
                // Stored horizontal field names may carry square brackets, so they are stripped
                // before matching display names. A missing or empty HorizontalField, like an
                // unmatched name, gives -1 from FindIndex.
                mivenorCbxField.SelectedIndex = _columnList.FindIndex(a => a.FieldName.Equals(CommandOptions.HorizontalField?.FirstOrDefault()?.Replace("[", "").Replace("]", "")));

                // A null ToScreen, like false, selects table output.
                mivenorOutputType.Type = CommandOptions.ToScreen == true ? OutputType.SCREEN : OutputType.TABLE;
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;

                string tablePath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;

                // Shows the output path relative to the 04_table folder. For example,
                // ...\04_table\sub\out.hdf5 becomes sub\out.hdf5; the +1 skips the separator. When
                // 04_table is absent, the whole path is shown.
                int index04TablePath = tablePath.IndexOf("04_table");

                var outputPath = index04TablePath == -1 ? tablePath : tablePath.Substring(index04TablePath + "04_table".Length + 1);

                mivenorFileSelect.FilePath = outputPath;

                if (CommandOptions.IsExportString)
                {
                    radioExportStringButton.Checked = true;
                    panelRecordOutput.Enabled = true;
                    ckCount.Enabled = false;
                }
                else
                {
                    radioSubtotalButton.Checked = true;
                    panelRecordOutput.Enabled = false;
                }

                if (CommandOptions.IsExportAllRecord)
                {
                    radioAllRecordButton.Checked = true;
                }
                else
                {
                    radioFirstRecordButton.Checked = true;
                }
                // Setting this last can raise RadioButtonVertical_CheckedChanged, which recolors
                // the vertical-field control to match record mode.
                rdCrossTabRecord.Checked = CommandOptions.IsOnRecord;
            }
            else
            {
                _miveNorTableGroup.SetSelectedVerticalFieldCrossTab(indexesColumnVerticalSelected);
                radioSubtotalButton.Checked = true;
                panelRecordOutput.Enabled = false;
            }

            // Applied after CommandOptions, so a non-empty FilterConditon overrides the restored
            // FilterCondition.
            if (!string.IsNullOrEmpty(FilterConditon))
            {
                mivenorTxtCondition.Value = FilterConditon;
            }
            _isFirstLoad = false;
        }

        /// <summary>
        /// Subscribed to the output-type control in Load. The file picker is enabled only for table
        /// output, because screen output writes no file.
        /// </summary>
        private void GetOutPut()
        {
            if (mivenorOutputType.Type == OutputType.SCREEN)
            {
                mivenorFileSelect.Enabled = false;
            }
            else
            {
                mivenorFileSelect.Enabled = true;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the expression builder prefilled with the current condition. The text box is
        /// updated only when that dialog returns OK.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            CalculateForm calculateForm = new CalculateForm
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };

            if (calculateForm.ShowDialog(this) == DialogResult.OK)
            {
                mivenorTxtCondition.Value = calculateForm.Formula;
            }
        }

        /// <summary>
        /// Returns true only when column is exactly 0..count-1 in order. With count 3: [0,1,2]
        /// gives true, [0,2] gives false (length differs), and [1,0,2] gives false (position 0
        /// holds 1). A count of 0 gives false, so an empty table never maps to ALLFIELDS.
        /// </summary>
        private bool IsAllFields(List<int> column, int count)
        {
            if (count == 0)
            {
                return false;
            }

            bool output;

            if (column.Count != count)
            {
                output = false;
            }
            else
            {
                output = true;
                for (int i = 0; i < count; i++)
                {
                    if (column[i] != i)
                    {
                        output = false;
                        break;
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Checks run in order and the first failure wins, returning false with its localized
        /// message. Apart from the first check, the file-path checks also run for screen output.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (mivenorOutputType.Type == OutputType.TABLE && string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }

            // At least one vertical field is required unless record mode is chosen.
            if (!_miveNorTableGroup.GetSelectedColumn().Any() && !rdCrossTabRecord.Checked)
            {
                return (false, Languages._999_888_984);
            }

            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }

            // The output name, without its extension, is limited to 69 characters.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }

            // Compares bare file names, so an output named like the source table is rejected even
            // when it lies in another folder.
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

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }

                this.ShowLoading();

                var crossTotalService = ServiceProvider.GetService<ICrossTotalService>();

                // Adds the .hdf5 extension when the file name lacks it, so result becomes
                // result.hdf5. A name containing .hdf5 anywhere is kept as typed.
                string outputPath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";

                // For table output, the output file's base name goes through the same validity
                // check as a field name.
                if (mivenorOutputType.Type == OutputType.TABLE)
                {
                    var fields = new List<string>
                    {
                        Path.GetFileNameWithoutExtension(outputPath)
                    };

                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(fields);
                }

                var inputData = new CrossTotalModel
                {
                    TablePath = _tablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    IsIncludeCount = ckCount.Checked,
                    VerticaFields = IsAllFields(_miveNorTableGroup.GetSelectedIndex(), _columnList.Count) ? _allField : _miveNorTableGroup.GetSelectedColumn(),
                    OtherFields = IsAllFields(_miveNorTableOther.GetSelectedIndex(), _subtotalList.Count) ? _allField : _miveNorTableOther.GetSelectedColumn(),
                    HorizontalField = mivenorCbxField.SelectedItemValue,
                    OutputTablePath = outputPath,
                    OutputType = mivenorOutputType.Type,
                    IsExportString = radioExportStringButton.Checked,
                    IsExportAllRecord = radioAllRecordButton.Checked,
                    IsOnRecord = rdCrossTabRecord.Checked
                };

                // Path of 04_Table
                string path04 = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                // A table path not already under the project's 04_table folder is combined onto
                // that folder.
                inputData.TablePath = inputData.TablePath.StartsWith(path04) ? inputData.TablePath : Path.Combine(path04, inputData.TablePath);

                _tableData.ResetReferenceInfoByTableModel();

                // A non-empty condition is validated against the table before execution. A failure
                // surfaces as an exception handled by the catch blocks below.
                if (!string.IsNullOrEmpty(inputData.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula { Table = _tableData, IfStmt = inputData.IfStatement });
                }

                await crossTotalService.ExecuteCrossTotal(inputData, progressBar.CallbackExecute);

                // Success path: the exit prompt is suppressed before closing.
                _isCloseByUser = false;
                this.Close();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // These error codes, like the two checked next, end the handler without showing
                // any message.
                if (ex.ErrorCode == "IGNORE_CONFIRM_SOCKET") return;

                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                    return;
                }

                if (ex.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_005);
                }
                else if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch (Exception ex)
            {
                // Other exceptions hide the loading indicator and are rethrown, unless their inner
                // exception came from System.Net.Sockets; those are absorbed here.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        /// <summary>
        /// Only user-initiated closes are considered. For those, the confirmation is asked only
        /// while _isCloseByUser is true, and answering No cancels the close.
        /// </summary>
        private void CrossTotalForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void lblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var sInfo = new ProcessStartInfo("https://manage-staging.example/")
            {
                UseShellExecute = true,
            };
            Process.Start(sInfo);
        }

        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip.Show(Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
        }

        /// <summary>
        /// When the form is maximized or normal, and only if the vertical-field control has
        /// columns, each table-info column gets half its panel minus half the scaled 35-pixel
        /// value. For a 400-wide panel and a scaled value of 35, that is 200 - 17 = 183, using
        /// integer division.
        /// </summary>
        private void CrossTotalForm_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                // Set width for table info
                if (_miveNorTableGroup != null && _miveNorTableGroup.Columnlist != null && _miveNorTableGroup.Columnlist.Count > 0)
                {
                    _miveNorTableGroup.ColumnFirstWidth = (panelTableCrossTab.Width / 2) - (this.GetPixel(35, true) / 2);
                    _miveNorTableGroup.ColumnSecondWidth = (panelTableCrossTab.Width / 2) - (this.GetPixel(35, true) / 2);

                    _miveNorTableOther.ColumnFirstWidth = (panel2.Width / 2) - (this.GetPixel(35, true) / 2);
                    _miveNorTableOther.ColumnSecondWidth = (panel2.Width / 2) - (this.GetPixel(35, true) / 2);
                }
            }

            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }

        /// <summary>
        /// Both vertical-mode radio buttons share this handler. The unchecked side's event is
        /// ignored, and record mode is recognized by comparing the button text with the localized
        /// Radio_Record string.
        /// </summary>
        private void RadioButtonVertical_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is not RadioButton radioButton || !radioButton.Checked) return;

            bool isRecord = radioButton.Text == Languages.Radio_Record;
            _miveNorTableGroup.ChangeBackColorTableInfo(isRecord);
        }

        /// <summary>
        /// Raised for both checking and unchecking of the subtotal button. Unchecked means the
        /// string-export button in the same panel took the selection.
        /// </summary>
        private void RadioSubtotalButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_isFirstLoad) return;

            if (!((RadioButton)sender).Checked)
            {
                ckCount.Enabled = false;
                // Record-output mode needs one choice, so when neither record option is checked,
                // First Record is chosen.
                if (!radioFirstRecordButton.Checked && !radioAllRecordButton.Checked)
                {
                    radioFirstRecordButton.Checked = true;
                }
                panelRecordOutput.Enabled = true;
                panel2.Controls.Clear();
                _subtotalList = _columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.C.ToString())).ToList();
            }
            else
            {
                ckCount.Enabled = true;
                panelRecordOutput.Enabled = false;
                panel2.Controls.Clear();
                _subtotalList = _columnList.Where(s => s.DataType.Contains(DataTypeToScriptInBackend.N.ToString())
                                                || s.DataType.Contains(DataTypeToScriptInBackend.F.ToString())
                                                || (s.DataType.Contains(DataTypeToScriptInBackend.D.ToString()) && Common.TIME_FORMATS.Contains(s.Format))).ToList();
            }

            // The subtotal control is rebuilt rather than refiltered, so any fields picked before
            // the mode change are dropped.
            _miveNorTableOther = new MIVENORTableInfoButton
            {
                TableName = _tableData?.Name,
                Columnlist = _subtotalList,
                LabelName = Languages.Common_SubtotalFieldCrossTotal,
                CommandCrossTabOptions = CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "CrossTotal"
            };

            panel2.Controls.Add(_miveNorTableOther);
            _miveNorTableOther.ColumnFirstWidth = _miveNorTableOther.ColumnFirstWidth;
            _miveNorTableOther.ColumnSecondWidth = _miveNorTableOther.ColumnSecondWidth;
        }
    }
}
