/*
 * Lets the user pick fields of a table, an optional filter condition and an output path, then
 * extracts them into a new .hdf5 table. The caller sets TableObj, and optionally CommandOptions or
 * FilterConditon, before showing the form. On Load the table schema becomes a column list in a
 * MIVENORTableInfoButton docked inside panelExtract, and earlier options prefill the inputs.
 * Confirm validates the inputs, builds an ExtractModel, checks any condition through the script
 * service, runs the extract with the progress callback and closes. The _isCloseByUser flag is
 * shared by Load, Confirm and FormClosing so that only a close the user starts asks for
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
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
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class ExtractForm : Form
    {
        /// <summary>
        /// Adding WS_EX_COMPOSITED makes Windows paint the form and its child controls
        /// double-buffered, which cuts flicker when the nested panels and the column grid resize.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var createParams = base.CreateParams;
                createParams.ExStyle = createParams.ExStyle | 0x02000000;// WS_EX_COMPOSITED
                return createParams;
            }
        }
        #region Properties

        /// <summary>
        /// Invoked only when Load finds no table, after the form has been closed.
        /// </summary>
        public Action DisableButtonEvent { get; set; }
        /// <summary>
        /// When set, Load restores the selected key fields, the condition and the output path from
        /// these options.
        /// </summary>
        public CommandOptionsExtractModel CommandOptions;
        public Table TableObj
        {
            get => _tableData;
            // Keeps _tablePath in step with the table; a null table gives an empty path, so the
            // Path calls in Load and validation get "" rather than null.
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }
        private string _tablePath { get; set; }
        /// <summary>
        /// Applied in Load after CommandOptions, so a non-empty value overrides their condition.
        /// </summary>
        public string FilterConditon { get; set; }

        #endregion

        #region Private variables

        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        private Table _tableData;
        private MIVENORTableInfoButton _miveNorTableGroup = new MIVENORTableInfoButton();
        /// <summary>
        /// True by default; code paths set it to false before calling Close so that FormClosing
        /// skips the confirmation prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        private List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        /// <summary>
        /// A single pseudo-column sent in place of the field list when every column is selected in
        /// schema order.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>() { new TableColumnInfo { FieldName = "ALLFIELDS" } };
        private InitializeProgressBar progress = new InitializeProgressBar();
        public ExtractForm()
        {
            InitializeComponent();

            //Add tooltip
            var toolTip = new ToolTip();
            toolTip.SetToolTip(iconExpressionBuilder, Properties.Languages.ToolTip_ExpressionBuilder);

            this.AddCloseWhenPressESC();
        }

        #endregion

        #region Event

        private async void ExtractForm_Load(object sender, EventArgs e)
        {
            progress.SetProgressBar(this);
            this.lbHelp.Visible = false;
            this.lblTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, this.lblTableName, false);

            if (_tableData == null)
            {

                MessageUtil.ShowErrorMessage(string.Format(Properties.Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                // The flag is cleared before Close so the closing handler does not ask the user to
                // confirm.
                _isCloseByUser = false;
                this.Close();
                DisableButtonEvent?.Invoke();
                return;
            }
            // Columns are ordered by schema Index, so position i in _columnList matches that
            // order, which IsAllFields relies on.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo()
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type, false),
                Format = s.DisplayFormat,
                Index = s.Index,
            }).ToList();
            _miveNorTableGroup = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Properties.Languages.Common_ExtractKeyField,
                FeatureForm = "Extract",
                CommandExtractOptions = CommandOptions,
                Dock = DockStyle.Fill,
            };
            this.panelExtract.Controls.Add(_miveNorTableGroup);
            _miveNorTableGroup.ColumnFirstWidth = _miveNorTableGroup.ColumnFirstWidth;
            _miveNorTableGroup.ColumnSecondWidth = _miveNorTableGroup.ColumnSecondWidth;
            if (CommandOptions != null)
            {
                _miveNorTableGroup.LoadFieldExtractKeyField();
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                var filePath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                // Keeps only the part after the 04_table folder and one separator. For example,
                // "C:\p\04_table\sub\out.hdf5" becomes "sub\out.hdf5", and a path without 04_table
                // stays whole.
                int index = filePath.IndexOf("04_table");
                var realativePath = index == -1 ? filePath : filePath.Substring(index + "04_table".Length + 1);
                mivenorFileSelect.FilePath = realativePath;
            }
            if (!string.IsNullOrEmpty(FilterConditon))
            {
                mivenorTxtCondition.Value = FilterConditon;
            }
        }
        private void ShowCalculateForm(object sender, EventArgs e)
        {
            // The condition editor opens modally on the current condition and table; only OK
            // copies the edited formula back, so Cancel leaves the text as it was.
            CalculateForm formula = new CalculateForm
            {
                Formula = mivenorTxtCondition.Value,
                TableParam = _tableData,
                ValidateForFilter = true
            };

            if (formula.ShowDialog(this) == DialogResult.OK)
            {
                this.mivenorTxtCondition.Value = formula.Formula;
            }
        }
        /// <summary>
        /// Validate User Input
        /// </summary>
        /// <returns></returns>
        private (bool, string) ValidateUserInput()
        {
            // Checks run in this order and the first failure decides the message, so an empty path
            // is reported before a missing column selection.
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath))
            {
                return (false, Properties.Languages._999_999_989);
            }
            else if (_miveNorTableGroup.GetSelectedColumn().Count == 0)
            {
                return (false, Properties.Languages._999_888_999);
            }
            else if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Properties.Languages._020020_020, "."));
            }
            else if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                // The file name without extension may have at most 69 characters: 69 passes and 70
                // fails.
                return (false, string.Format(Properties.Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }
            else if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                // The output name may not match the source table name, whatever the folders and
                // extensions; "sales" against "sub\sales.hdf5" is rejected.
                return (false, Properties.Languages._02005_013);
            }
            else if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                // A trailing separator leaves no file name, so it is rejected.
                return (false, string.Format(Properties.Languages._020020_020, "/"));
            }
            else if (mivenorFileSelect.FilePath.Trim().EndsWith(@"\"))
            {
                return (false, string.Format(Properties.Languages._020020_020, @"\"));
            }
            return (true, string.Empty);
        }
        /// <summary>
        /// True only when every column is selected and the selected index at each position i equals
        /// i. For three columns selected as [0, 2, 1] it returns false, so the explicit list is
        /// sent and keeps the new order.
        /// </summary>
        private bool IsAllFields()
        {
            if (_miveNorTableGroup.GetSelectedColumn().Count != _columnList.Count)
            {
                return false;
            }
            else
            {
                var isAllFields = true;
                for (int i = 0; i < _columnList.Count; i++)
                {
                    if (_miveNorTableGroup.GetSelectedIndex()[i] != i)
                    {
                        isAllFields = false;
                        break;
                    }
                }
                return isAllFields;
            }
        }

        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shell execute opens the help page in the default browser; Load hides lbHelp, so this
            // handler runs only if the link is made visible.
            var sInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = string.Format("https://manage-staging.vendor.example/")
            };
            Process.Start(sInfo);
        }

        private async void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var (validInput, errorMessage) = this.ValidateUserInput();
                if (!validInput)
                {
                    MessageUtil.ShowErrorMessage(errorMessage);
                    return;
                }
                this.ShowLoading(true);
                // The extension is added when the file name lacks it: "sub\out" becomes
                // "sub\out.hdf5", while "out.hdf5" stays as it is.
                string outputTablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                IExtractService extractService = ServiceProvider.GetService<IExtractService>();
                // Table files live in the 04_table folder next to the last project path. The
                // table's stored path is joined onto that folder and written back to the shared
                // Table object.
                var tableFilesPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                _tableData.FileFullPath = Path.Combine(tableFilesPath, _tableData.FileFullPath);
                // The output table name goes through the same name check as field names before
                // anything is extracted.
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(outputTablePath) }, false);

                ExtractModel extractModel = new ExtractModel
                {
                    ExtractFields = this.IsAllFields() ? _allField : _miveNorTableGroup.GetSelectedColumn(),
                    TablePath = _tableData.FileFullPath,
                    OutputTablePath = outputTablePath,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                };

                FunctionUtils.ResetReferenceInfoByTableModel(_tableData, null);
                // An empty condition means no filter, so it is checked only when present.
                if (!string.IsNullOrEmpty(extractModel.IfStatement))
                {
                    var scriptService = ServiceProvider.GetService<IScriptService>();
                    var validateInput = new ReqValidateFormula()
                    {
                        Table = _tableData,
                        IfStmt = extractModel.IfStatement
                    };
                    await scriptService.ValidateFormulaCondition(validateInput);
                }

                // The buttons are disabled and the flag cleared only after the extract succeeds,
                // so the form then closes without a prompt.
                await extractService.ExecuteExtract(extractModel, progress.CallbackExecute);
                btnConfirm.Enabled = false;
                btnCancel.Enabled = false;
                _isCloseByUser = false;
                this.Close();
            }
            catch (ServiceException ex)
            {
                // A service error hides the loading overlay and leaves the form open for
                // correction; the two listed error codes show no message.
                this.HideLoading();
                if (ex.ErrorCode != "999999999999" && ex.ErrorCode != "020020-045")
                {
                    if (ex.IsForValidate())
                    {
                        ex.ShowFormValidate();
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
            }
            catch (System.Exception exApp)
            {
                // Other exceptions hide the overlay and are rethrown unless their inner exception
                // comes from System.Net.Sockets; from an async void handler they reach the UI
                // synchronization context.
                if (exApp.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        #endregion

        #region Water Marks Event

        private void ExtractForm_SizeChanged(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
            {
                // The Columnlist check skips resizes that happen before Load has filled the column
                // group.
                if (_miveNorTableGroup != null && _miveNorTableGroup.Columnlist != null && _miveNorTableGroup.Columnlist.Count > 0)
                {
                    // Each of the two columns gets half of panel1's width minus half of the scaled
                    // 75-pixel gap. If GetPixel returns 75 and the panel is 600 wide, each column
                    // gets 300 - 37 = 263.
                    _miveNorTableGroup.ColumnFirstWidth = panel1.Width / 2 - FunctionUtils.GetPixel(75, this, true) / 2;
                    _miveNorTableGroup.ColumnSecondWidth = panel1.Width / 2 - FunctionUtils.GetPixel(75, this, true) / 2;
                }
            }
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Close still reports UserClosing with the flag set, so Cancel goes through the
            // confirmation prompt.
            this.Close();
        }

        private void ExtractForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Calling Close in code also reports UserClosing, which is why the flag separates user
            // closes from programmatic ones. Answering No cancels the close, and programmatic
            // closes disable the form to block further input.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    var confirmReslut = MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999, "GARBERA");
                    if (confirmReslut == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    this.Enabled = false;
                }
            }
        }


        #endregion
    }
}
