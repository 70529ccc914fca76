/*
 * Collects a source table, a set of fixed columns, a set of columns to stack vertically, an
 * optional filter formula, a blank-exclusion flag and an output path, then passes them to the
 * vertical-stack service. On load it builds two column pickers from the table schema and, when
 * CommandOptions is set, prefills them and the other inputs from it. Confirm validates the input,
 * replaces a selection of every column in schema order with a single ALLFIELDS entry, checks the
 * formula and output name through services, runs the stack and closes. The _isCloseByUser flag
 * decides whether closing asks the user to confirm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using GarbeRa.UI.Forms;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Models;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Exceptions;

namespace Forms
{
    public partial class VStackForm : Form
    {
        private Table _tableData;
        public CommandOptionsVStackModel CommandOptions { get; set; }
        public Action DisableButtonEvent { get; set; }
        /// <summary>
        /// Setting the table also refreshes _tablePath from its FileFullPath, or an empty string
        /// when null, so it must be set before the form loads.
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
        public string FilterCondition { get; set; }
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// Set to false just before the form closes itself after a load error or a successful run,
        /// so FormClosing skips the confirmation prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Placeholder pickers; Load replaces both with configured instances once the table schema
        /// is known.
        /// </summary>
        private MIVENORTableInfoButton _tableFixedField = new MIVENORTableInfoButton();
        private MIVENORTableInfoButton _tableStackField = new MIVENORTableInfoButton();
        /// <summary>
        /// Sentinel list sent instead of an explicit column list when IsAllField finds every column
        /// selected in schema order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>()
        {
            new TableColumnInfo()
            {
                FieldName = "ALLFIELDS"
            }
        };
        private InitializeProgressBar progressBar = new InitializeProgressBar();
        public VStackForm()
        {
            InitializeComponent();
            // Default state; Load overwrites it from CommandOptions when present.
            cbxExcludeBlanks.Checked = true;
            this.AddCloseWhenPressESC();
        }
        private async void VStackForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            nameLbl.Text = FunctionUtils.GetDisplayTableName(_tablePath, nameLbl);
            var dir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // With no table, the form shows an error and closes without prompting;
            // DisableButtonEvent is invoked directly when CommandOptions is null, so it must be
            // assigned in that case.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if (CommandOptions == null)
                    DisableButtonEvent();
                return;
            }
            // Columns are sorted by schema Index so picker positions match the 0..n-1 order that
            // IsAllField checks.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo()
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
                Index = s.Index
            }).ToList();
            // Both pickers share the same _columnList instance and the same CommandOptions.
            _tableFixedField = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.VStack_Fixed_Field,
                CommandVStackOptions = this.CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "VStack",
            };
            pnlFixedField.Controls.Add(_tableFixedField);
            _tableStackField = new MIVENORTableInfoButton()
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.VStack_Vertical_Stack_Field,
                CommandVStackOptions = this.CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "VStack",
            };
            pnlStackField.Controls.Add(_tableStackField);

            // CommandOptions' own filter, applied below, takes precedence over this property when
            // both are non-empty.
            if (!string.IsNullOrEmpty(this.FilterCondition)) this.mivenorTxtCondition.Value = this.FilterCondition;

            if (CommandOptions != null)
            {
                if (!string.IsNullOrEmpty(CommandOptions.FilterCondition)) mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                var fullPath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                // Keeps only the part after the "04_table" folder and its separator, e.g.
                // "C:\p\04_table\sub\t.hdf5" becomes "sub\t.hdf5"; without that folder the full
                // path is kept.
                int indexTables = fullPath.IndexOf("04_table");
                var tblPath = indexTables == -1 ? fullPath : fullPath.Substring(indexTables + "04_table".Length + 1);
                mivenorFileSelect.FilePath = tblPath;
                // Called only after each picker received CommandVStackOptions above.
                _tableFixedField.LoadFixedFieldVerticalStack();
                _tableStackField.LoadStackFieldVerticalStack();
                cbxExcludeBlanks.Checked = CommandOptions.IsExcludeBlanks;
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Checks run in order and the first failure returns its message; (true, empty string)
        /// means every check passed.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (_tableFixedField.GetSelectedIndex().Count == 0)
            {
                return (false, Languages.VStack_Required_Fixed_Field);
            }
            
            if (_tableStackField.GetSelectedIndex().Count == 0)
            {
                return (false, Languages.VStack_Required_Stack_Field);
            }
            
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            
            // Rejects any ".." in the output file name without its extension.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }
            // Base names longer than 69 characters are rejected; 69 itself is allowed.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }
            // The output may not share the source table's base name; this comparison uses the
            // untrimmed path.
            if(Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);
            }
            // A trailing separator means no file name was given, so both slash forms are rejected.
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }
            if (mivenorFileSelect.FilePath.Trim().EndsWith(@"\"))
            {
                return (false, string.Format(Languages._020020_020, @"\"));
            }

            return (true, string.Empty);
        }
        private void VStackForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes are handled; other close reasons pass through unchanged.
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
        /// <summary>
        /// Opens the formula editor seeded with the current condition; the edited formula is
        /// written back only on OK.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var calculateForm = new CalculateForm()
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };
            var result = calculateForm.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                mivenorTxtCondition.Value = calculateForm.Formula;
            }
        }
        /// <summary>
        /// Validation failures show a message and leave the form open; only a successful run closes
        /// it.
        /// </summary>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var (isOk, error) = ValidateUserInput();
                if (!isOk)
                {
                    MessageUtil.ShowErrorMessage(error);
                    return;
                }
                this.ShowLoading(true);
                var listFixedField = _allField;
                // IsAllField decides whether the ALLFIELDS sentinel or the explicit selected
                // columns are sent.
                if (!IsAllField(_tableFixedField.GetSelectedIndex(), _columnList.Count))
                {
                    listFixedField = _tableFixedField.GetSelectedColumn();
                }
                
                var listStackField = _allField;
                if (!IsAllField(_tableStackField.GetSelectedIndex(), _columnList.Count))
                {
                    listStackField = _tableStackField.GetSelectedColumn();
                }

                // Adds ".hdf5" unless the file name already contains it anywhere, e.g. "out"
                // becomes "out.hdf5" while "a.hdf5.bak" is left as is.
                var outPutName = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                VStackModel model = new VStackModel()
                {
                    TablePath = this._tablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    IsExcludeBlanks = cbxExcludeBlanks.Checked,
                    FixedFields = listFixedField,
                    StackFields = listStackField,
                    OutputTablePath = outPutName,
                };

                //Before Execute, reset model Reference Information
                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);

                // The formula is checked against the table only when the trimmed condition is
                // non-empty.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula()
                    {
                        Table = _tableData,
                        IfStmt = model.IfStatement
                    });
                }
                // The output base name is checked with the same rules as field names.
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(outPutName) });
                // Progress is reported through the bar attached to this form in Load.
                await ServiceProvider.GetService<IVStackService>().ExecuteVStack(model, progressBar.CallbackExecute);
                _isCloseByUser = false;
                this.Close();
            }
            catch (ServiceException ex)
            {
                // The loading overlay is hidden and the form stays open; the two listed error
                // codes are dropped without a message, others are shown as form validation or as a
                // plain error.
                this.HideLoading();
                if (ex.ErrorCode != "999999999999" && ex.ErrorCode != "020020-045")
                {
                    if (ex.IsForValidate())
                    {
                        ex.ShowFormValidate();
                    }
                    else
                        MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch(Exception ex)
            {
                // Exceptions whose inner source is System.Net.Sockets are swallowed without hiding
                // the loading overlay; all others hide it and are rethrown.
                if(ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }

            }
        }

        /// <summary>
        /// Returns true only when the counts match and each position i holds index i; with
        /// countList 3, [0,1,2] is true while [0,2,1] and [0,1] are false, and an empty list with
        /// countList 0 is true.
        /// </summary>
        private bool IsAllField(List<int> indexSelected, int countList)
        {
            if (indexSelected.Count != countList)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < countList; i++)
                {
                    if (indexSelected[i] != i)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
