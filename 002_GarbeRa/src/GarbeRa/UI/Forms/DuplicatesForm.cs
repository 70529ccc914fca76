/*
 * Collects duplicate-key fields, other fields, an optional filter condition, an output type and a
 * target path for one table, then runs the duplicates service on them. Load builds two column
 * pickers from the table schema. When CommandOptions is supplied, Load also prefills the output
 * choice, the selected fields, the add-group flag and the filter from it. Confirm validates the
 * input, turns the chosen path into an .hdf5 path under the project's 04_table folder, checks any
 * filter formula, and calls ExecuteDuplicates with the progress bar's callback. The _isCloseByUser
 * flag decides whether closing asks for confirmation, and it is cleared before every close the
 * code starts itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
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
using GarbeRa.UI.Utils;
using static GarbeRa.UI.TalraRen.MIVENORFileSelect;

namespace GarbeRa.UI.Forms
{
    public partial class DuplicatesForm : Form
    {
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

        /// <summary>
        /// Must be assigned before Load whenever CommandOptions is null, because Load invokes it
        /// without a null check when the table data is missing.
        /// </summary>
        public Action DisableButtonEvent { get; set; }

        private Table _tableData;
        /// <summary>
        /// Setting the table also sets _tablePath from its FileFullPath, or to empty for null. Set
        /// it before Load, since Load reads _tablePath for the header label and the error message.
        /// </summary>
        public Table TableObj
        {
            get => _tableData;
            set { _tableData = value; _tablePath = value?.FileFullPath ?? string.Empty; }
        }
        private string _tablePath { get; set; }

        public CommandOptionsDuplicatesModel CommandOptions { get; set; }
        public string FilterConditon { get; set; }

        /// <summary>
        /// Stays true for closes the user starts (Cancel, ESC, title bar), so FormClosing asks for
        /// confirmation. It is set false right before the form closes itself after a missing table
        /// or a successful run.
        /// </summary>
        private bool _isCloseByUser = true;

        /// <summary>
        /// Load replaces these with configured instances. The initial empty instances keep the
        /// fields non-null if a SizeChanged event fires before Load.
        /// </summary>
        MIVENORTableInfoButton _miveNorTableGroup = new();
        MIVENORTableInfoButton _miveNorTableSubtotalField = new();

        /// <summary>
        /// Built as two separate lists from the same schema, so each picker holds its own
        /// TableColumnInfo objects.
        /// </summary>
        List<TableColumnInfo> _columnList = new List<TableColumnInfo>();
        List<TableColumnInfo> _subtotalList = new List<TableColumnInfo>();

        /// <summary>
        /// Attached to the form in Load; its CallbackExecute is passed to ExecuteDuplicates to
        /// report progress.
        /// </summary>
        InitializeProgressBar progressBar = new InitializeProgressBar();

        public DuplicatesForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private async void DuplicatesForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);

            // The form is maximized when either of its dimensions exceeds the primary screen's
            // working area.
            var screenSize = Screen.PrimaryScreen.WorkingArea.Size;
            if (screenSize.Width < this.Width || screenSize.Height < this.Height)
            {
                this.WindowState = FormWindowState.Maximized;
            }

            lblTableName.Text = _tablePath.GetDisplayTableName(lblTableName);
            var defaultTablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

            // Without table data the form shows an error and closes without confirmation. Outside
            // a command-driven run it also invokes DisableButtonEvent, and the return skips
            // building the pickers.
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

            // Both lists are sorted by schema Index, so picker rows follow column order, and each
            // type is mapped through ConvertDataType.
            _columnList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo { FieldName = s.DisplayName, DataType = s.Type.ConvertDataType(), Format = s.DisplayFormat, Index = s.Index }).ToList();
            _subtotalList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo { FieldName = s.DisplayName, DataType = s.Type.ConvertDataType(), Format = s.DisplayFormat, Index = s.Index }).ToList();

            _miveNorTableGroup = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _columnList,
                LabelName = Languages.Common_DuplicatesKeyField,
                CommandDuplicatesOptions = this.CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Duplicates"
            };
            panelDuplicates.Controls.Add(_miveNorTableGroup);
            _miveNorTableGroup.ColumnFirstWidth = _miveNorTableGroup.ColumnFirstWidth;
            _miveNorTableGroup.ColumnSecondWidth = _miveNorTableGroup.ColumnSecondWidth;

            _miveNorTableSubtotalField = new MIVENORTableInfoButton
            {
                TableName = _tableData.Name,
                Columnlist = _subtotalList,
                LabelName = Languages.otherFieldDuplicates,
                CommandDuplicatesOptions = this.CommandOptions,
                Dock = DockStyle.Fill,
                FeatureForm = "Duplicates"
            };
            panelSubtotal.Controls.Add(_miveNorTableSubtotalField);
            _miveNorTableSubtotalField.ColumnFirstWidth = _miveNorTableSubtotalField.ColumnFirstWidth;
            _miveNorTableSubtotalField.ColumnSecondWidth = _miveNorTableSubtotalField.ColumnSecondWidth;

            mivenorOutputType.OutputType_Click += GetOutPut;

            if (this.CommandOptions != null)
            {
                this.FilterConditon = this.CommandOptions.FilterCondition;

                // For table output, the path shown is the part of the output table's FileFullPath
                // after the 04_table folder. For example, "C:\p\04_table\sub\out.hdf5" finds the
                // folder name at index 5, and the substring from 5+8+1 gives "sub\out.hdf5".
                // Without that folder name the full path is kept, and this value replaces the
                // TableName assigned just before.
                if (!this.CommandOptions.ToScreen)
                {
                    mivenorFileSelect.FilePath = CommandOptions.TableName;
                    mivenorOutputType.Type = OutputType.TABLE;
                    var outputDir = this.CommandOptions.TableObject?.FileFullPath ?? string.Empty;
                    var index = outputDir.IndexOf("04_table");
                    var subPath = index == -1 ? outputDir : outputDir.Substring(index + "04_table".Length + 1);
                    mivenorFileSelect.FilePath = subPath;
                }
                else
                {
                    mivenorOutputType.Type = OutputType.SCREEN;
                }

                // Restores the previously chosen fields into both pickers from the
                // CommandDuplicatesOptions given to them above.
                _miveNorTableGroup.LoadFieldDuplicatesKeyField();
                _miveNorTableSubtotalField.LoadDuplicatesFieldOtherField();

                cbAddGroup.Checked = this.CommandOptions.addGroup;
            }
            else
            {
                mivenorOutputType.Type = OutputType.SCREEN;
            }

            if (!string.IsNullOrEmpty(FilterConditon))
            {
                mivenorTxtCondition.Value = this.FilterConditon;
            }
        }

        /// <summary>
        /// The file selector is enabled only for non-SCREEN output, because the path matters only
        /// when a table is written.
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

        /// <summary>
        /// Opens the expression builder on the current condition and table in filter-validation
        /// mode. The condition is replaced only when that dialog returns OK.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var formCalculate = new CalculateForm { Formula = mivenorTxtCondition.Value, TableParam = _tableData, ValidateForFilter = true };
            if (formCalculate.ShowDialog(this) == DialogResult.OK)
            {
                mivenorTxtCondition.Value = formCalculate.Formula;
            }
        }

        /// <summary>
        /// Returns true only when the list holds exactly 0..count-1 in order. For count 3, [0,1,2]
        /// gives true, while [0,2,1], [0,1] and an empty list give false.
        /// </summary>
        private static bool IsAllFields(List<int> column, int count)
        {
            if (column.Count != count || column.Count == 0) return false;

            bool isAllNumbers = true;
            for (int i = 0; i < count; i++)
            {
                if (column[i] != i)
                {
                    isAllNumbers = false;
                    break;
                }
            }
            return isAllNumbers;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs the checks in order and returns the first failure's message, or (true, empty) when
        /// all pass. The path checks after the key-field check run for SCREEN output too, against
        /// whatever path the selector holds. A name equal to the source table's name
        /// (case-sensitive, extensions ignored) is rejected, and names longer than 69 characters
        /// are rejected.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (mivenorOutputType.Type == OutputType.TABLE && string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            else if (_miveNorTableGroup.GetSelectedColumn().Count == 0)
            {
                return (false, Languages.Warning_Message_Group_Duplicates);
            }
            else if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }
            else if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }
            else if (Path.GetFileNameWithoutExtension(_tablePath).Equals(Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);
            }
            else if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }

            else if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Languages._020020_020, "\\"));
            }
            return (true, string.Empty);
        }
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // The error text comes from a second call, which evaluates the same checks again.
                if (!this.ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(this.ValidateUserInput().Item2);
                    return;
                }
                #region show message error when input invalid filename.

                string tablePath = "";
                // For non-SCREEN output, ".hdf5" is appended unless the file name already contains
                // it, so "sub\out" becomes "sub\out.hdf5". The bare name is then checked with
                // CheckInvalidFieldName.
                if (this.mivenorOutputType.Type != OutputType.SCREEN)
                {
                    string fileName = Path.GetFileName(this.mivenorFileSelect.FilePath);
                    tablePath = fileName.Contains(".hdf5") ? this.mivenorFileSelect.FilePath : this.mivenorFileSelect.FilePath + ".hdf5";

                    List<string> validFileName = new List<string>() { Path.GetFileNameWithoutExtension(tablePath) };
                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(validFileName);
                }
                #endregion
                this.ShowLoading();
                var DuplicatesService = ServiceProvider.GetService<IDuplicatesService>();
                var model = new DuplicatesModel()
                {
                    DuplicatesFields = this._miveNorTableGroup.GetSelectedIndex(),
                    OtherFields = this._miveNorTableSubtotalField.GetSelectedIndex(),
                    IfStatement = this.mivenorTxtCondition.Value.Trim(),
                    OutputTablePath = tablePath,
                    OutType = this.mivenorOutputType.Type,
                    TableObj = this._tableData,
                    TablePath = tablePath,
                    AddGroup = this.cbAddGroup.Checked
                };
                //set default folder
                string _tableDefaultFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                // A relative path is placed under the project's 04_table folder, while
                // OutputTablePath keeps the path as entered. For SCREEN output tablePath is empty,
                // so TablePath becomes the folder itself.
                model.TablePath = model.TablePath.StartsWith(_tableDefaultFolder) ? model.TablePath : Path.Combine(_tableDefaultFolder, model.TablePath);

                _tableData.ResetReferenceInfoByTableModel();

                // The filter formula is validated only when one was entered, and its return value
                // is discarded.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    _ = await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula { Table = this._tableData, IfStmt = model.IfStatement });
                }

                //Execute Command
                var ResultJson = await DuplicatesService.ExecuteDuplicates(model, progressBar.CallbackExecute);
                // A non-null DataToTable disables both buttons and closes the form without
                // confirmation. Otherwise the loading display is hidden and the form stays open.
                if (ResultJson.DataToTable != null)
                {
                    this.btnConfirm.Enabled = false;
                    this.btnCancel.Enabled = false;
                    _isCloseByUser = false;
                    this.Close();
                }
                else
                {
                    this.HideLoading();
                }
            }
            catch (ServiceException sex)
            {
                // Error code "999999999999" ends silently, and validation errors open the
                // validation form. "020020-045" shows nothing beyond hiding the loading display.
                // "045005-005" shows its own message, and any other code shows the exception's
                // message.
                this.HideLoading();
                if (sex.ErrorCode == "999999999999")
                {
                    return;
                }
                if (sex.IsForValidate())
                {
                    sex.ShowFormValidate();
                    return;
                }
                else if (sex.ErrorCode != "020020-045")
                {
                    switch (sex.ErrorCode)
                    {
                        case "045005-005":
                            MessageUtil.ShowErrorMessage(Languages._045005_005);
                            return;
                    }
                    if (sex.IsForValidate())
                    {
                        sex.ShowFormValidate();
                        return;
                    }
                    MessageUtil.ShowErrorMessage(sex.GetMessage());
                    return;
                }
            }
            catch (Exception ex)
            {
                // Every exception hides the loading display. An exception whose inner source is
                // System.Net.Sockets is shown as a message; every other exception is rethrown.
                this.HideLoading();
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    throw;
                }
                MessageUtil.ShowErrorMessage(ex.InnerException.Message);
            }
        }

        /// <summary>
        /// Opens the help page through the shell, so the system's default handler shows it.
        /// </summary>
        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo { UseShellExecute = true, FileName = "https://help.example/" };
            Process.Start(sInfo);
        }

        /// <summary>
        /// Form.Close called from code also raises UserClosing, which is why _isCloseByUser decides
        /// whether to ask. Answering No to the confirmation cancels the close.
        /// </summary>
        private void DuplicatesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = GarbeRa.UI.Utils.MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip.Show(Languages.ToolTip_ExpressionBuilder, this.viewCalculateCondition);
        }

        /// <summary>
        /// Skipped when the form is minimized or before Load has given the picker columns. Both
        /// pickers get a third of panelDuplicates' width minus half of 35 scaled pixels. For
        /// example, a width of 600 at 35 pixels gives 200 - 17 = 183.
        /// </summary>
        private void panelDuplicates_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Normal)
            {
                if (this._miveNorTableGroup != null && this._miveNorTableGroup.Columnlist != null && this._miveNorTableGroup.Columnlist.Count > 0)
                {
                    _miveNorTableGroup.ColumnFirstWidth = (panelDuplicates.Width / 3) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableGroup.ColumnSecondWidth = (panelDuplicates.Width / 3) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableSubtotalField.ColumnFirstWidth = (panelDuplicates.Width / 3) - (FunctionUtils.GetPixel(35, this) / 2);
                    _miveNorTableSubtotalField.ColumnSecondWidth = (panelDuplicates.Width / 3) - (FunctionUtils.GetPixel(35, this) / 2);
                }
            }
        }

        /// <summary>
        /// On each resize of an owned form, the window state is re-applied relative to the owner.
        /// </summary>
        private void DuplicatesForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }
    }
}
