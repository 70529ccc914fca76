/*
 * Collects the options for a stratify run over one table and hands them to the stratify service.
 * The TableObj setter stores the table and its path. StratifyForm_Load keeps the table's fields of
 * type C, N or F, places a single-select stratify-field grid and a subtotal-field grid on the body
 * panels, and, when CommandOptions is set, fills every input from it. The Equal/Custom radio pair
 * decides which interval box is enabled, and the output type decides whether the file selector is
 * enabled. BtnConfirm_Click runs ValidateUserInput, builds a StratifyModel, checks any filter
 * formula, runs the stratify and then closes without asking for confirmation.
 */
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace Forms
{
    public partial class StratifyForm : Form
    {
        #region Properties
        /// <summary>
        /// When non-null, Load restores the stratify field, subtotal fields, minimum, maximum,
        /// interval, statistics option, condition, output path and output type from it.
        /// </summary>
        public CommandOptionsStratifyModel CommandOptions { get; set; }
        private Table _tableData;
        /// <summary>
        /// Invoked by Load only when the table is missing and CommandOptions is null.
        /// </summary>
        public Action DisableButtonEvent { get; set; }
        /// <summary>
        /// The setter keeps _tablePath in step with the table; assigning null leaves the path as an
        /// empty string.
        /// </summary>
        public Table TableObj
        {
            get { return _tableData; }
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        /// <summary>
        /// Set only through TableObj. BtnConfirm_Click prefixes it with the project's 04_table
        /// folder when it does not already start with that folder.
        /// </summary>
        private string _tablePath { get; set; }

        /// <summary>
        /// A non-empty value is shown in the condition box at load, but
        /// CommandOptions.FilterCondition overwrites it whenever CommandOptions is set.
        /// </summary>
        public string FilterCondition { get; set; }
        #endregion

        #region Private Value
        /// <summary>
        /// The C/N/F fields in schema Index order. Both grids share this list, and IsAllFields
        /// compares the subtotal selection against its count.
        /// </summary>
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// True means a user close asks for confirmation. It is set to false just before the form
        /// closes itself, after a missing table or a finished stratify, so no prompt appears.
        /// </summary>
        private bool _isCloseByUser = true;
        private MIVENORTableOneKey _miveNorTableStratifyFields = new MIVENORTableOneKey();
        private MIVENORTableInfoButton _miveNorTableSubtotal = new();
        /// <summary>
        /// Single "ALLFIELDS" entry sent as SubtotalFields in place of the column list when every
        /// column is selected in order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new() { new TableColumnInfo() { FieldName = "ALLFIELDS" } };
        /// <summary>
        /// Attached to the form at load; its CallbackExecute is passed to ExecuteStratify as the
        /// callback.
        /// </summary>
        InitializeProgressBar progressBar = new InitializeProgressBar();
        #endregion

        public StratifyForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        #region Event
        private async void StratifyForm_Load(object sender, EventArgs e)
        {
            // Khoi tao progress bar
            progressBar.SetProgressBar(this);

            // Runs before the null check, so the label is set even when the table is missing and
            // the path is empty.
            nameLbl.Text = FunctionUtils.GetDisplayTableName(_tablePath, nameLbl);
            // The designer checks rbEqual, and RbEqual_CheckedChanged only fires on a change, so
            // the custom box must be disabled here by hand.
            mivenorTextCustomInterval.Enabled = false;

            var exportDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // A missing table shows an error with the path's file name, clears _isCloseByUser so
            // FormClosing skips the prompt, and closes before any grid is built.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }
            // Schemas are sorted by Index, mapped, then filtered on the converted DataType
            // containing the C, N or F name. Positions in this list can therefore differ from
            // schema Index once fields are removed.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = s.Type.ConvertDataType(),
                Format = s.DisplayFormat,
                Index = s.Index

            }).Where(s => s.DataType.Contains(DataTypeToScriptInBackend.C.ToString()) || s.DataType.Contains(DataTypeToScriptInBackend.N.ToString()) || s.DataType.Contains(DataTypeToScriptInBackend.F.ToString())).ToList();
            // Stays -1 with no CommandOptions or no match; otherwise the first field whose name
            // equals StratifyField exactly wins. Example: fields [A, B, C] with StratifyField "B"
            // gives 1.
            int indexselected = -1;
            if (CommandOptions != null)
            {
                for (int i = 0; i < _columnList.Count; i++)
                {
                    if (_columnList[i].FieldName == CommandOptions.StratifyField)
                    {
                        indexselected = i;
                        break;
                    }
                }
            }

            // Replaces the instance from the field initializer, so grid selections are only
            // meaningful after this point in Load.
            _miveNorTableStratifyFields = new MIVENORTableOneKey()
            {
                IndexSelected = indexselected,
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_StratifyField,
                Dock = DockStyle.Fill,
            };
            pnlStratifyField.Controls.Add(_miveNorTableStratifyFields);

            _miveNorTableSubtotal = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_SubtotalField,
                FeatureForm = "Stratify",
                CommandStratifyOptions = CommandOptions,
                Dock = DockStyle.Fill,
            };
            pnlSubtotalField.Controls.Add(_miveNorTableSubtotal);


            // The designer sets OutputDestinationType_Click to null, so the handler is attached
            // here with +=.
            mivenorOutputDestinationType.OutputDestinationType_Click += GetOutPut;

            if (!string.IsNullOrEmpty(FilterCondition))
            {
                mivenorTxtCondition.Value = FilterCondition;
            }

            if (CommandOptions != null)
            {
                _miveNorTableSubtotal.LoadFieldSubtotalFieldStratify();
                if (CommandOptions.Minimum != null)
                {
                    mivenorTextMinimum.Value = CommandOptions.Minimum.ToString();
                }
                if (CommandOptions.Maximum != null)
                {
                    mivenorTextMaximum.Value = CommandOptions.Maximum.ToString();
                }

                // Keeps the part of the saved output path after "04_table" and one separator.
                // Example: "D:/p/04_table/sub/out.hdf5" gives "sub/out.hdf5". Without "04_table"
                // the full path is kept, and with no TableObject the result is empty.
                var tableOutput = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                int index = tableOutput.IndexOf("04_table");
                string relativePath = (index == -1) ? tableOutput : tableOutput.Substring(index + "04_table".Length + 1);
                // Interval wins when both are set. For Free, checking rbCustom unchecks rbEqual,
                // which raises RbEqual_CheckedChanged, and the designer's default interval "10" is
                // cleared.
                if (CommandOptions.Interval != null)
                {
                    mivenorTextEqualInterval.Value = CommandOptions.Interval.ToString();
                }
                else if (CommandOptions.Free != null)
                {
                    rbCustom.Checked = true;
                    mivenorTextCustomInterval.Value = string.Join(",", CommandOptions.Free);
                    mivenorTextCustomInterval.Enabled = true;
                    mivenorTextEqualInterval.Enabled = false;
                    mivenorTextEqualInterval.Value = "";
                }
                if (CommandOptions.IsStatistics)
                {
                    cbxOption.Checked = true;
                }
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                mivenorFileSelect.FilePath = relativePath;
                // ToScreen maps to SCREEN; otherwise ToOpen maps to TABLE; anything else maps to
                // GRAPH.
                mivenorOutputDestinationType.Type = CommandOptions.ToScreen ? OutputType.SCREEN : CommandOptions.ToOpen ? OutputType.TABLE : OutputType.GRAPH;
            }

            // Finds the inner grid by control names; if either lookup fails, the widths are left
            // unchanged. Example: a panel width of 400 and GetPixel of 2 give columns of 199, 199
            // and 99.
            if (_miveNorTableSubtotal.Controls["panel2"] is Panel panel && panel.Controls["mivenorTableInfo"] is MIVENORTableInfo table)
            {
                table.Columns[1].Width = pnlSubtotalField.Width * 2 / 4 - FunctionUtils.GetPixel(2, this) / 2;
                table.Columns[2].Width = pnlSubtotalField.Width * 2 / 4 - FunctionUtils.GetPixel(2, this) / 2;
                table.Columns[3].Width = pnlSubtotalField.Width / 4 - FunctionUtils.GetPixel(2, this) / 2;
            }

        }

        /// <summary>
        /// Only rbEqual is wired, but both radios share pnlIntervalNumber, so rbEqual's state
        /// changes whenever rbCustom is picked.
        /// </summary>
        private void RbEqual_CheckedChanged(object sender, EventArgs e)
        {
            if (rbEqual.Checked)
            {
                mivenorTextEqualInterval.Enabled = true;
                mivenorTextEqualInterval.Focus();
                mivenorTextCustomInterval.Enabled = false;
            }
            else
            {
                mivenorTextEqualInterval.Enabled = false;
                mivenorTextCustomInterval.Enabled = true;
                mivenorTextCustomInterval.Focus();
            }
        }

        /// <summary>
        /// The file selector is enabled only for TABLE output; SCREEN and GRAPH disable it.
        /// </summary>
        private void GetOutPut()
        {
            if (mivenorOutputDestinationType.Type == OutputType.SCREEN ||
                mivenorOutputDestinationType.Type == OutputType.GRAPH)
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
        /// Checks run in order and the first failure returns false with its message. The file-name
        /// checks run for every output type, not only TABLE.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            //Nếu đâấu ra là kết quả thì bắt bắt buộc phải save
            if (mivenorOutputDestinationType.Type == OutputType.TABLE && string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            var item = _miveNorTableStratifyFields.GetSelectedItem();
            if (item == null)
            {
                return (false, Languages._999_888_991);
            }
            // GetFileNameWithoutExtension drops the folders and the last extension. Example:
            // "a..b.hdf5" becomes "a..b" and is rejected.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }
            // The limit is 69 characters of the name without folders or extension.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }
            // Rejects an output with the same name as the source table, ignoring folders and
            // extension.
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
                return (false, Languages._02005_013);
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
                return (false, string.Format(Languages._020020_020, "/"));
            if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
                return (false, string.Format(Languages._020020_020, "\\"));
            // An empty interval passes. Otherwise values above 50000 or at most 0 fail. Example:
            // "0" and "50000.5" are rejected, "50000" is accepted.
            if (rbEqual.Checked)
            {
                if (mivenorTextEqualInterval.Value != "" && float.Parse(mivenorTextEqualInterval.Value) > 50000d)
                {
                    return (false, Languages._999_999_10050);
                }
                if (mivenorTextEqualInterval.Value != "" && float.Parse(mivenorTextEqualInterval.Value) <= 0)
                {
                    return (false, Languages._020023_093);
                }
            }

            if (rbCustom.Checked)
            {
                // Splits on commas and spaces, drops empty pieces, and reports the first token
                // that does not parse as a double. Example: "10, 20,x" reports "x". A null or
                // blank value passes.
                var checker = mivenorTextCustomInterval.Value?
                    .ToString()
                    .Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => v.Trim())
                    .FirstOrDefault(v => !double.TryParse(v, out _));

                if (checker != null)
                {
                    return (false, string.Format(Languages._999_999_10054, checker));
                }
            }
            return (true, string.Empty);
        }

        /// <summary>
        /// Close() called from code also reports UserClosing, so _isCloseByUser is what separates a
        /// prompted close from a silent one. Answering No cancels the close.
        /// </summary>
        private void StratifyForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                else
                {
                    e.Cancel = false;
                }
            }
        }
        /// <summary>
        /// Opens the formula editor modally with the current condition and table; only an OK result
        /// writes the formula back.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var form = new CalculateForm()
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                mivenorTxtCondition.Value = form.Formula;
            }
        }
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var validateInput = ValidateUserInput();
                if (!validateInput.Item1)
                {
                    MessageUtil.ShowErrorMessage(validateInput.Item2);
                    return;

                }
                this.ShowLoading();
                // ".hdf5" is appended unless the file-name part already contains it anywhere.
                // Example: "out" becomes "out.hdf5", while "out.hdf5.bak" is kept as it is.
                var filename = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";

                // Kiem tra xem ten bang output co trung voi cac truong khong
                if (mivenorOutputDestinationType.Type == OutputType.TABLE)
                {
                    // The output table's name is checked by the table service only for TABLE
                    // output.
                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(filename) }, false);
                }


                var isAllFields = IsAllFields(_miveNorTableSubtotal.GetSelectedIndex(), _columnList.Count);
                // Only the active radio's interval value is sent; the other stays null.
                var model = new StratifyModel()
                {
                    TablePath = _tablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    StratifyFields = _miveNorTableStratifyFields.GetSelectedItem().FieldName,
                    OutputTablePath = filename,
                    OutputType = mivenorOutputDestinationType.Type,
                    IsCustom = rbCustom.Checked,
                    Interval = rbEqual.Checked ? mivenorTextEqualInterval.Value : null,
                    Free = rbCustom.Checked ? mivenorTextCustomInterval.Value.Trim() : null,
                    SubtotalFields = isAllFields ? _allField : _miveNorTableSubtotal.GetSelectedColumn(),
                    IsStatistic = cbxOption.Checked
                };
                // Minimum and maximum are set only when non-empty; otherwise the model keeps its
                // defaults.
                if (mivenorTextMinimum.Value != "")
                {
                    model.Minimum = mivenorTextMinimum.Value;
                }
                if (mivenorTextMaximum.Value != "")
                {
                    model.Maximum = mivenorTextMaximum.Value;
                }
                var exportDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                model.TablePath = model.TablePath.StartsWith(exportDirectory) ? model.TablePath : Path.Combine(exportDirectory, model.TablePath);

                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

                // A non-empty condition is validated by the script service before the stratify
                // runs.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula
                    {
                        Table = _tableData,
                        IfStmt = model.IfStatement
                    });
                }

                await ServiceProvider.GetService<IStratifyService>().ExecuteStratify(model, progressBar.CallbackExecute);
                // After ExecuteStratify completes, the flag is cleared so Close does not prompt.
                _isCloseByUser = false;
                Close();
            }
            catch (ServiceException ex)
            {
                // The loading indicator is hidden first, then error codes are matched in order.
                // Two codes return silently, some map to fixed messages, validation errors use
                // ShowFormValidate, and the rest use GetMessage. The form stays open in every
                // case.
                this.HideLoading();
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                    return;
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
                if (ex.ErrorCode == "020020-019")
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_019);
                    return;
                }
                if (ex.ErrorCode == "020020-026")
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_026);
                    return;
                }
                if (ex.ErrorCode == "020020-238")
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_238);
                    return;
                }
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception ex)
            {
                // Every exception hides the loading indicator. One whose inner source is
                // System.Net.Sockets is shown as a message; all others propagate.
                this.HideLoading();
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    throw;
                };
                MessageUtil.ShowErrorMessage(ex.InnerException.Message);
            }
        }
        /// <summary>
        /// True only when the selection has exactly count entries and entry i equals i. Example
        /// with count 3: [0,1,2] is true, while [0,2,1] and [0,1] are false.
        /// </summary>
        private bool IsAllFields(List<int> column, int count)
        {
            if (column.Count != count)
            {
                return false;
            }
            else
            {
                // Kiểm tra từng giá trị trong list (0 -> count)
                for (int i = 0; i < count; i++)
                {
                    if (column[i] != i)
                    {
                        return false; 
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
