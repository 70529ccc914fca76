/*
 * Collects the settings for a group-extract run on one table and passes them to
 * IGroupExtractService. Before showing the form, the caller sets TableObj, and may set
 * CommandOptions, FilterCondition and DisableButtonEvent. Load builds two column pickers from the
 * table schema, one for group keys and one for extract fields, and fills the inputs from
 * CommandOptions when it is present. Picking the record-count option in the combo box shows the
 * count input and moves the extract picker into the group-key panel. Confirm validates the inputs,
 * builds a GroupExtractModel, checks any filter formula, runs the extract with a progress callback
 * and then closes without asking for confirmation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

// ReSharper disable once CheckNamespace
namespace Forms
{
    public partial class GroupExtractForm : Form
    {
        /// <summary>
        /// Column descriptions built in Load from the table schema, sorted by schema Index; both
        /// pickers share this list, and its Count is the reference size for the all-fields test.
        /// </summary>
        private List<TableColumnInfo> _columnList = new();

        /// <summary>
        /// Kept in step with TableObj by its setter; it holds an empty string when the table is
        /// null.
        /// </summary>
        private string _tablePath { get; set; }

        /// <summary>
        /// Load replaces the instance created here with a configured picker; the same holds for the
        /// extract picker below.
        /// </summary>
        private MIVENORTableInfoButton _miveNorTableGroupKey = new();

        private MIVENORTableInfoButton _miveNorTableExtract = new();

        /// <summary>
        /// Item order matters: index 0 is grouping by field and index 1 is grouping by record
        /// count, and Load and the combo handler rely on those indices.
        /// </summary>
        private readonly List<string> _optionGroupKey = new()
        {
            Languages.Option_Field,
            Languages.Option_NumberOfRecords
        };

        private Table _tableData;

        private bool isCreateFolder = true;

        /// <summary>
        /// A single entry named ALLFIELDS, sent in place of an explicit column list when every
        /// column is selected in schema order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new()
        {
            new TableColumnInfo()
            {
                FieldName = "ALLFIELDS"
            }
        };

        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

        /// <summary>
        /// While true, a user-initiated close asks for confirmation; code that closes the form
        /// itself after an error or a successful run clears it first so the prompt is skipped.
        /// </summary>
        private bool _isCloseByUser = true;

        private InitializeProgressBar progressBar = new();

        public CommandOptionsGroupExtractModel CommandOptions { get; set; }

        /// <summary>
        /// Called from Load when the table is missing and CommandOptions is null, so it must be set
        /// in that case or the call throws a NullReferenceException.
        /// </summary>
        public Action DisableButtonEvent { get; set; }

        public Table TableObj
        {
            get => _tableData;

            set
            {
                _tableData = value;
                // Deriving the path here means _tablePath never lags behind _tableData, and it is
                // never null.
                _tablePath = value?.FileFullPath ?? String.Empty;
            }
        }

        public string FilterCondition { get; set; }
        /// <summary>
        /// The last combo index the combo handler acted on; it starts at 0, so a selection of index
        /// 0 counts as no change, and a non-zero value sets IsRecords in the model.
        /// </summary>
        public int SelectedIndexType { get; set; }

        public GroupExtractForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private async void GroupExtractForm_Load(object sender, EventArgs e)
        {
            // The progress bar is attached to this form before any work starts, because Confirm
            // passes its callback to the service.
            progressBar.SetProgressBar(this);

            txtCreateFolder.Text = Languages.Default_Folder_Name_For_Group_Extract;
            lblHelp.Visible = false;
            nameLbl.Text = FunctionUtils.GetDisplayTableName(_tablePath, nameLbl);
            recordCountValueLbl.Visible = false;
            txtRecordCountValue.Visible = false;

            // The body panel is undocked while the title height changes and docked again
            // afterwards, so it fills the space left; the title starts 30 scaled pixels shorter
            // because the record-count row begins hidden.
            pnlBody.Dock = DockStyle.None;
            pnlTitle.Height -= FunctionUtils.GetPixel(30, this);
            pnlBody.Dock = DockStyle.Fill;

            // If binding raises SelectedIndexChanged with index 0, the handler does nothing,
            // because SelectedIndexType is also 0.
            cbxGroupKey.DataSource = _optionGroupKey;

            string targetFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
                "04_table");

            // With no table, the form shows an error and closes without a prompt, and
            // DisableButtonEvent is called only when the form is not driven by command options.
            if (_tableData is null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();

                if (CommandOptions is null)
                {
                    DisableButtonEvent();
                }

                return;
            }

            _columnList =
                _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo()
                {
                    FieldName = s.DisplayName,
                    DataType = FunctionUtils.ConvertDataType(s.Type),
                    Format = s.DisplayFormat,
                    Index = s.Index
                }).ToList();

            // Both pickers get the same column list and the same command options, and differ only
            // in label and target panel.
            _miveNorTableGroupKey = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_GroupKeyField,
                CommandGroupExtractOptions = this.CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "GroupExtract",
            };
            groupKeyPnl.Controls.Add(_miveNorTableGroupKey);

            _miveNorTableExtract = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_ExtractField,
                CommandGroupExtractOptions = this.CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "GroupExtract",
            };
            extractFieldsPnl.Controls.Add(_miveNorTableExtract);

            if (!String.IsNullOrEmpty(FilterCondition))
            {
                mivenorTxtCondition.Value = FilterCondition;
            }

            if (CommandOptions is not null)
            {
                // With command options, the pickers restore their own selections, and the values
                // below override any FilterCondition set earlier.
                _miveNorTableGroupKey.LoadGroupExtractKeyField();
                _miveNorTableExtract.LoadGroupExtractField();

                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                txtCreateFolder.Text = CommandOptions.FolderName;
                txtTableOutput.Text = CommandOptions.TableName;
                cbOriginTableName.Checked = CommandOptions.IsOriginTableName;

                // Group keys, or the all-keys flag, select field mode; otherwise record-count mode
                // is used. For example, with no keys, AllKeyField false and RecordCountValue 5,
                // index 1 is selected and the count box shows "5". Setting SelectedIndex fires the
                // combo handler, which moves the panels.
                if (CommandOptions.GroupKeys.Count > 0 || CommandOptions.AllKeyField)
                {
                    cbxGroupKey.SelectedIndex = 0;
                    txtRecordCountValue.Text = string.Empty;
                }
                else
                {
                    cbxGroupKey.SelectedIndex = 1;
                    txtRecordCountValue.Text = CommandOptions.RecordCountValue.HasValue
                        ? CommandOptions.RecordCountValue.ToString()
                        : "";
                }

                // Setting the radio Checked values also fires
                // RadioButtonCreateFolder_CheckedChanged for the one that becomes checked.
                if (CommandOptions.IsCreateFolder)
                {
                    isCreateFolder = true;
                    txtCreateFolder.Enabled = true;
                    this.notCreateFolderField.Checked = false;
                    this.createFolderField.Checked = true;
                }
                else
                {
                    isCreateFolder = false;
                    txtCreateFolder.Enabled = false;
                    this.notCreateFolderField.Checked = true;
                    this.createFolderField.Checked = false;
                }

                // Called directly because assigning Checked raises CheckedChanged only when the
                // value changes; this keeps the output-name box's enabled state in step either
                // way.
                checkBox1_CheckedChanged(sender, e);
            }

            // Reaches into the picker through child controls named "panel2" and
            // "mivenorTableInfo"; if either is not found, the widths stay as they are. Columns 1
            // to 3 each get a third of the group-key panel width minus GetPixel(2)/2. For example,
            // with width 600 and GetPixel(2) = 2, each column is 200 - 1 = 199.
            if (this._miveNorTableGroupKey.Controls["panel2"] is Panel tableGroukeyPanel)
            {
                if (tableGroukeyPanel.Controls["mivenorTableInfo"] is GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo tableGroupKey)
                {
                    tableGroupKey.Columns[1].Width = (groupKeyPnl.Width / 3) - FunctionUtils.GetPixel(2, this) / 2;
                    tableGroupKey.Columns[2].Width = (groupKeyPnl.Width / 3) - FunctionUtils.GetPixel(2, this) / 2;
                    tableGroupKey.Columns[3].Width = (groupKeyPnl.Width / 3) - FunctionUtils.GetPixel(2, this) / 2;
                }
            }

            // The extract picker's columns are sized the same way, also from groupKeyPnl's width.
            if (this._miveNorTableExtract.Controls["panel2"] is Panel tableExtractPanel)
            {
                if (tableExtractPanel.Controls["mivenorTableInfo"] is GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo tableExtract)
                {
                    tableExtract.Columns[1].Width = (groupKeyPnl.Width / 3) - FunctionUtils.GetPixel(2, this) / 2;
                    tableExtract.Columns[2].Width = (groupKeyPnl.Width / 3) - FunctionUtils.GetPixel(2, this) / 2;
                    tableExtract.Columns[3].Width = (groupKeyPnl.Width / 3) - FunctionUtils.GetPixel(2, this) / 2;
                }
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void GroupExtractForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes are checked: the prompt runs while _isCloseByUser is true, and
            // answering No cancels the close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") ==
                               DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            // The formula editor starts from the current condition text, and its result is written
            // back only when it returns OK.
            CalculateForm calculateForm = new()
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
        /// Returns true only when the list has exactly count entries and entry i equals i. With
        /// count 3, [0,1,2] is true, while [0,2,1] and [0,1] are false; an empty list with count 0
        /// is true.
        /// </summary>
        private bool IsAllFields(List<int> column, int count)
        {
            if (column.Count != count)
            {
                return false;
            }
            bool isAllField = true;
            for (var i = 0; i < count; i++)
            {
                if (column[i] != i)
                {
                    isAllField = false;
                    break;
                }
            }
            return isAllField;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure's message is returned with false;
        /// success returns an empty message.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (!_miveNorTableExtract.GetSelectedColumn().Any())
            {
                return (false, Languages._999_888_989);
            }

            if (_miveNorTableGroupKey.GetSelectedIndex().Count == 0 && cbxGroupKey.Text == Languages.Option_Field)
            {
                return (false, Languages._999_888_988);
            }

            if (Path.GetFileNameWithoutExtension(txtTableOutput.Text.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }

            // The output name without its extension may be at most 69 characters after trimming.
            if (Path.GetFileNameWithoutExtension(txtTableOutput.Text.Trim()).Length > 69)
            {
                return (false,
                    string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(txtTableOutput.Text.Trim())));
            }

            // Compares the names without extensions and is case-sensitive; this check uses the
            // untrimmed text.
            if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(txtTableOutput.Text)))
            {
                return (false, Languages._02005_013);
            }

            if (txtTableOutput.Text.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }

            if (txtTableOutput.Text.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Languages._020020_020, "\\"));
            }

            if (cbxGroupKey.Text == Languages.Option_NumberOfRecords)
            {
                // "3.5" fails to parse, "-2" parses but is rejected by the next check, and "0"
                // passes.
                if (!int.TryParse(txtRecordCountValue.Text, out int number) || txtRecordCountValue.Text.Contains('.'))
                {
                    return (false, Languages._020020_482);
                }

                if (int.Parse(txtRecordCountValue.Text) < 0)
                {
                    return (false, Languages._020020_483);
                }
            }

            return (true, string.Empty);
        }

        /// <summary>
        /// Both radio buttons share this handler; only the one becoming checked acts, and it is
        /// told apart by comparing its Text with Languages.Radio_Create.
        /// </summary>
        private void RadioButtonCreateFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton { Checked: true })
            {
                if (((RadioButton)sender).Text == Languages.Radio_Create)
                {
                    isCreateFolder = true;
                    txtCreateFolder.Enabled = true;
                    txtCreateFolder.Focus();
                }
                else
                {
                    isCreateFolder = false;
                    txtCreateFolder.Enabled = false;
                }
            }
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // The message shown comes from a second call to ValidateUserInput, which repeats
                // the same checks.
                if (!ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }

                this.ShowLoading(true);

                var outputPath = txtTableOutput.Text;
                var tableService = ServiceProvider.GetService<ITableService>();
                if (!String.IsNullOrEmpty(outputPath))
                {
                    // The output name without its extension goes through the service's field-name
                    // check; a failure comes back as an exception handled below.
                    tableService.CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(outputPath) });
                }

                // The all-fields flags decide whether the ALLFIELDS entry replaces the explicit
                // column lists in the model.
                bool isAllKeyFieldChecked = IsAllFields(_miveNorTableGroupKey.GetSelectedIndex(), _columnList.Count);
                bool isAllExtractFieldChecked = IsAllFields(_miveNorTableExtract.GetSelectedIndex(), _columnList.Count);

                // RecordCountValue is null whenever the count text does not parse, for example in
                // field mode where the box is hidden and usually empty.
                GroupExtractModel model = new GroupExtractModel()
                {
                    TablePath = _tablePath,
                    RecordCountValue = int.TryParse(txtRecordCountValue.Text, out int recordCount) ? recordCount : null,
                    GroupKeyFields = isAllKeyFieldChecked ? _allField : _miveNorTableGroupKey.GetSelectedColumn(),
                    ExtractFields = isAllExtractFieldChecked ? _allField : _miveNorTableExtract.GetSelectedColumn(),
                    FolderName = isCreateFolder ? txtCreateFolder.Text.Trim() : "",
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    OutputTablePath = outputPath,
                    TableObj = _tableData,
                    IsAllFields = isAllExtractFieldChecked,
                    IsRecords = SelectedIndexType != 0,
                    IsOriginTableName = cbOriginTableName.Checked,
                };
                var targetFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
                    "04_table");

                // A table path that does not already start with the 04_table folder beside the
                // last project path is combined onto that folder.
                model.TablePath = model.TablePath.StartsWith(targetFolderPath)
                    ? model.TablePath
                    : Path.Combine(targetFolderPath, model.TablePath);

                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

                // The condition is checked only when it is non-empty; a failure throws, and the
                // extract is skipped.
                if (!String.IsNullOrEmpty(model.IfStatement))
                {
                    var scriptService = ServiceProvider.GetService<IScriptService>();
                    await scriptService.ValidateFormulaCondition(new ReqValidateFormula()
                    {
                        Table = _tableData,
                        IfStmt = model.IfStatement
                    });
                }

                var groupExtractService = ServiceProvider.GetService<IGroupExtractService>();
                // On success the form closes without the confirmation prompt.
                await groupExtractService.ExecuteGroupExtract(model, progressBar.CallbackExecute);
                _isCloseByUser = false;
                this.Close();
            }

            catch (ServiceException ex)
            {
                //キャンセルボタンを押された場合
                this.HideLoading();
                // These codes end the handler silently once the loading state is hidden.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                    return;
                }

                //「04_table」フォルダが存在しない場合
                if (ex.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_005);
                    return;
                }

                // Exceptions marked for validation show their own form-level message.
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                    return;
                }

                switch (ex.ErrorCode)
                {
                    case "020020-019":
                        MessageUtil.ShowErrorMessage(Languages._020020_019);
                        return;
                    case "020020-026":
                        MessageUtil.ShowErrorMessage(Languages._020020_026);
                        return;
                    case "020020-238":
                        MessageUtil.ShowErrorMessage(Languages._020020_238);
                        return;
                    default:
                        MessageUtil.ShowErrorMessage(ex.GetMessage());
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions whose inner exception comes from System.Net.Sockets are swallowed at
                // once; any other exception hides the loading state and is rethrown.
                if (ex.InnerException?.Source == "System.Net.Sockets")
                {
                    return;
                }

                this.HideLoading();
                throw;
            }
        }

        private void CbxGroupKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only when the index differs from the last one handled, so the ±30 pixel title
            // changes stay paired: switching to record count adds 30, and switching back removes
            // it.
            if (SelectedIndexType != cbxGroupKey.SelectedIndex)
            {
                if (cbxGroupKey.Text == Languages.Option_Field)
                {
                    recordCountValueLbl.Visible = false;
                    txtRecordCountValue.Visible = false;

                    pnlBody.Dock = DockStyle.None;
                    pnlTitle.Height -= FunctionUtils.GetPixel(30, this);
                    pnlBody.Dock = DockStyle.Fill;

                    // Adding a control that already has another parent moves it, so these two
                    // lines put each picker back in its own panel after record-count mode.
                    groupKeyPnl.Controls.Add(_miveNorTableGroupKey);
                    extractFieldsPnl.Controls.Add(_miveNorTableExtract);
                }
                else
                    if (cbxGroupKey.Text == Languages.Option_NumberOfRecords)
                    {
                        pnlBody.Dock = DockStyle.None;
                        pnlTitle.Height += FunctionUtils.GetPixel(30, this);
                        recordCountValueLbl.Visible = true;
                        txtRecordCountValue.Visible = true;
                        pnlBody.Dock = DockStyle.Fill;

                        // In record-count mode, only the extract picker is shown, in the group-key
                        // panel, and the extract panel is left empty.
                        groupKeyPnl.Controls.Remove(_miveNorTableGroupKey);
                        extractFieldsPnl.Controls.Remove(_miveNorTableExtract);
                        groupKeyPnl.Controls.Add(_miveNorTableExtract);
                    }
                SelectedIndexType = cbxGroupKey.SelectedIndex;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // When the original-table-name box is checked, the output name box is disabled, and
            // enabled again when it is cleared.
            if (cbOriginTableName.Checked == true)
            {
                txtTableOutput.Enabled = false;
            }
            else
            {
                txtTableOutput.Enabled = true;
            }
        }
    }
}
