/*
 * Lets the user pick a numeric column of a loaded table, a leading-digit count, a bound flag, an
 * optional filter formula and an output target, then runs the analysis service with those
 * settings. On load the form either fills its controls from CommandOptions (a parsed script) or
 * applies defaults, and a missing table makes it close at once. Confirm validates the input,
 * validates any filter formula, awaits IBenfordService.Execute with the progress bar's callback,
 * and then closes without asking. The digit combobox and the output type control share
 * oldOutputType: picking five or six digits forces table output and disables screen output, and
 * smaller counts restore the earlier type. _isCloseByUser decides whether FormClosing asks the
 * user to confirm.
 */
namespace GarbeRa.UI.Forms
{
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
    using GarbeRa.UI.Utils;

    /// <summary>
    /// Represents the BenfordForm class, which is a subclass of the Form class.
    /// This class is used to create a form for Benford's law analysis.
    /// </summary>
    public partial class BenfordForm : Form
    {
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        private Table _tableData;

        /// <summary>
        /// Gets or sets a value indicating whether the form is closed by the user.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Load replaces this with a control that lists only the N and F columns, and
        /// ValidateUserInput and Confirm read the selected key from it.
        /// </summary>
        private MIVENORTableOneKey _miveNorTable = new MIVENORTableOneKey();
        /// <summary>
        /// Load attaches it to the form, and Confirm passes its CallbackExecute to the service so
        /// progress shows while Execute runs.
        /// </summary>
        private InitializeProgressBar progressBar = new InitializeProgressBar();

        /// <summary>
        /// Represents a collection of options for a combobox.
        /// </summary>
        public static readonly List<OptionsCombobox> options = new List<OptionsCombobox>()
        {
            new OptionsCombobox(){ Value = "1", Display = "1" },
            new OptionsCombobox(){ Value = "2", Display = "2" },
            new OptionsCombobox(){ Value = "3", Display = "3" },
            new OptionsCombobox(){ Value = "4", Display = "4" },
            new OptionsCombobox(){ Value = "5", Display = "5" },
            new OptionsCombobox(){ Value = "6", Display = "6" },
        };

        /// <summary>
        /// Gets or sets the old OutputType.
        /// </summary>
        public OutputType oldOutputType;

        /// <summary>
        /// Gets or sets the API command options for the command.
        /// </summary>
        public CommandOptionsBenfordModel CommandOptions { get; set; }

        /// <summary>
        /// Gets or sets the DisableButtonEvent.
        /// </summary>
        public Action DisableButtonEvent { get; set; }

        /// <summary>
        /// Gets or sets the table file.
        /// </summary>
        public Table TableObj
        {
            get => _tableData;
            set
            {
                _tableData = value;
                // Keeps the path in step with the table, and a null table leaves an empty path.
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the Table path.
        /// </summary>
        private string _tablePath { get; set; }

        /// <summary>
        /// Gets or sets the string representing the condition for filtering.
        /// </summary>
        public string FilterConditon { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BenfordForm"/> class.
        /// </summary>
        public BenfordForm()
        {
            this.InitializeComponent();
            this.panel1.Dock = DockStyle.None;
            this.panel2.Dock = DockStyle.None;
            // Subscribed after InitializeComponent because the designer code sets
            // ChangeSelectedItemClick to null, which would drop an earlier subscription.
            this.cbxDigits.ChangeSelectedItemClick += this.cbxDigits_Changed;
            this.AddCloseWhenPressESC();
        }

        private async void BenfordForm_Load(object sender, EventArgs e)
        {
            this.progressBar.SetProgressBar(this);
            this.lblHelp.Visible = false;
            this.lblTableName.Text = FunctionUtils.GetDisplayTableName(this._tablePath, this.lblTableName, false);

            var tableDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // With no table the form shows an error naming the file, turns off the closing prompt,
            // closes, and then returns before any control is filled.
            if (this._tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(this._tablePath)));
                this._isCloseByUser = false;
                this.Close();
                // Only when the form was not opened from a script does it invoke
                // DisableButtonEvent.
                if (this.CommandOptions == null)
                {
                    DisableButtonEvent.Invoke();
                }

                return;
            }

            // Option index i stands for i + 1 leading digits, so Confirm sends SelectedIndex + 1
            // and Load sets Leading - 1.
            this.cbxDigits.DataSource = options;
            // Only schemas in category N or F are offered, ordered by Index and shown by display
            // name.
            List<TableColumnInfo> dataSource = this._tableData.Schemas.Where(key => key.Category == "N" || key.Category == "F").OrderBy(key => key.Index).Select(s => new TableColumnInfo { FieldName = s.DisplayName, DataType = FunctionUtils.ConvertDataType(s.Type, false), Format = s.DisplayFormat }).ToList();
            int indexSelected = -1;
            if (this.CommandOptions != null)
            {
                var tableSchemas = this._tableData.Schemas.ToList();
                // The script names the field by SqlName, but the key control indexes the filtered
                // list, so the match goes through DisplayName. If the field is schema 5 but the
                // second numeric column, the index becomes 1, and a field that is not found stays
                // -1.
                indexSelected = tableSchemas.FindIndex(x => x.SqlName == this.CommandOptions.FieldName);
                if (indexSelected != -1)
                {
                    var selectedSchema = tableSchemas[indexSelected].DisplayName;
                    indexSelected = dataSource.FindIndex(c => c.FieldName == selectedSchema);
                }
            }

            this._miveNorTable = new MIVENORTableOneKey
            {
                IndexSelected = indexSelected,
                TableName = this._tableData.Name,
                Columnlist = dataSource,
                LabelName = Languages.Benford_Key,
                Dock = DockStyle.Fill,
            };

            this.tableSubtotalPnl.Controls.Add(this._miveNorTable);

            this.mivenorOutputType.OutputType_Click += this.GetOutPut;
            if (this.CommandOptions != null)
            {
                // Script output that is not to the screen takes the script's TableName as the
                // target file.
                if (!this.CommandOptions.ToScreen)
                {
                    this.mivenorFileSelect.FilePath = ((BaseParsedScript)this.CommandOptions).TableName;
                    this.mivenorOutputType.Type = OutputType.TABLE;
                }
                else
                {
                    this.mivenorOutputType.Type = OutputType.SCREEN;
                }

                // Syncs the file selector's enabled state and records the script's type in
                // oldOutputType before the digit count is set.
                this.GetOutPut();

                // For example, Leading 5 selects index 4, which is one of the counts that force
                // table output.
                this.cbxDigits.SelectedIndex = this.CommandOptions.Leading - 1;
                this.cbBound.Checked = this.CommandOptions.IsBound;
                if (this.CommandOptions.IsBound)
                {
                    this.cbBound.Checked = true;
                }

                // A filter made only of whitespace is ignored, and any other filter is stored
                // trimmed.
                if (!string.IsNullOrEmpty(((BaseParsedScript)this.CommandOptions).FilterCondition?.Trim()))
                {
                    this.mivenorTxtCondition.Value = ((BaseParsedScript)this.CommandOptions).FilterCondition.Trim();
                }
            }
            else
            {
                // Without a script the caller's filter is used if one is given, with one digit and
                // screen output as defaults.
                if (!string.IsNullOrEmpty(this.FilterConditon))
                {
                    this.mivenorTxtCondition.Value = this.FilterConditon;
                }

                this.cbxDigits.SelectedIndex = 0;
                this.mivenorOutputType.Type = OutputType.SCREEN;
            }
        }

        /// <summary>
        /// The file selector is enabled only for non-screen output, and the chosen type is kept so
        /// cbxDigits_Changed can restore it.
        /// </summary>
        private void GetOutPut()
        {
            if (this.mivenorOutputType.Type == OutputType.SCREEN)
            {
                this.mivenorFileSelect.Enabled = false;
            }
            else
            {
                this.mivenorFileSelect.Enabled = true;
            }

            this.oldOutputType = this.mivenorOutputType.Type;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the formula editor on the current filter in filter-validation mode, and the text
        /// box changes only when the editor returns OK.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var calcForm = new CalculateForm
            {
                Formula = this.mivenorTxtCondition.Value,
                TableParam = this._tableData,
                ValidateForFilter = true,
            };

            if (calcForm.ShowDialog(this) == DialogResult.OK)
            {
                this.mivenorTxtCondition.Value = calcForm.Formula;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure is returned, and the file name checks after
        /// the key checks run for screen output as well.
        /// </summary>
        private (bool IsValid, string ErrorMessage) ValidateUserInput()
        {
            if (this.mivenorOutputType.Type == OutputType.TABLE && string.IsNullOrEmpty(this.mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }

            var calculationKey = this._miveNorTable.GetSelectedItem();
            if (calculationKey == null)
            {
                return (false, Languages._999_888_985);
            }

            // The key must be numeric (N) or floating (F), which matches the filter used when the
            // key list was built.
            if (calculationKey.DataType != "N" && calculationKey.DataType != "F")
            {
                return (false, Languages._020020_073);
            }

            if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }

            // The file name without its extension may be at most 69 characters, so a 70-character
            // name is rejected.
            if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath.Trim())));
            }

            // Writing over the source table is refused by comparing file stems with a
            // case-sensitive string comparison.
            if (Path.GetFileNameWithoutExtension(this._tablePath).Equals(Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);
            }

            // A path that ends in a separator names a folder, not a file, so it is rejected for
            // either slash.
            if (this.mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }

            if (this.mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Languages._020020_020, "\\"));
            }

            return (true, string.Empty);
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                var result = this.ValidateUserInput();
                if (!result.IsValid)
                {
                    MessageUtil.ShowErrorMessage(result.ErrorMessage);
                    return;
                }

                if (this.mivenorOutputType.Type != OutputType.SCREEN)
                {
                    // Only for the name check is ".hdf5" appended when the file name lacks it, so
                    // "out" is checked as "out". PathExport still gets the raw path.
                    var exportName = Path.GetFileName(this.mivenorFileSelect.FilePath).Contains(".hdf5") ? this.mivenorFileSelect.FilePath : this.mivenorFileSelect.FilePath + ".hdf5";
                    ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(exportName) }, false);
                }

                // The loading overlay is shown before formula validation and execution, and every
                // catch path hides it again.
                this.ShowLoading(true);

                var service = ServiceProvider.GetService<IBenfordService>();

                var param = new BenfordModel() {
                    Path = _tablePath,
                    PathExport = this.mivenorFileSelect.FilePath,
                    OutType = this.mivenorOutputType.Type,
                    Ifstmt = this.mivenorTxtCondition.Value.Trim(),
                    Leading = this.cbxDigits.SelectedIndex + 1,
                    Bounds = this.cbBound.Checked,
                    FieldName = this._miveNorTable.GetSelectedItem().FieldName,
                };

                FunctionUtils.ResetReferenceInfoByTableModel(this._tableData);
                if (!string.IsNullOrEmpty(param.Ifstmt))
                {
                    var reqCalculateFormula = new ReqValidateFormula
                    {
                        Table = this._tableData,
                        IfStmt = param.Ifstmt,
                    };

                    // A formula that fails validation surfaces as an exception handled below, so
                    // Execute is never reached.
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(reqCalculateFormula);
                }

                await service.Execute(param, this.progressBar.CallbackExecute);

                // The closing prompt is turned off so that a successful run closes the form
                // without asking.
                this._isCloseByUser = false;
                this.Close();
            }
            catch (ServiceException serEx)
            {
                this.HideLoading();

                // These two codes only hide the overlay and show no message.
                if (serEx.ErrorCode == "999999999999" || serEx.ErrorCode == "020020-045")
                {
                    return;
                }

                // This code shows a different localized message in place of the exception's own
                // message.
                if (serEx.ErrorCode == "020020-037")
                {
                    MessageUtil.ShowErrorMessage(Languages._999_999_1001);
                    return;
                }

                // Validation errors are shown through the exception's own form display.
                if (serEx.IsForValidate())
                {
                    serEx.ShowFormValidate();
                    return;
                }

                MessageUtil.ShowErrorMessage(serEx.GetMessage());
            }
            catch (Exception ex)
            {
                // An inner exception sourced from System.Net.Sockets hides the loading overlay and
                // is shown as a message. Any other exception hides it and is rethrown.
                if (ex.InnerException?.Source == "System.Net.Sockets")
                {
                    this.HideLoading();
                    MessageUtil.ShowErrorMessage(ex.InnerException.Message);
                    return;
                }

                this.HideLoading();
                throw;
            }
        }

        /// <summary>
        /// Handles the FormClosing event of the Benford form.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void BenfordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Form.Close called in code also reports UserClosing, so this flag is what tells a
                // real user close from one made by the code.
                if (this._isCloseByUser)
                {
                    // The close is cancelled only when the user answers No.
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
            // UseShellExecute is needed so the link opens in the default browser.
            Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = "https://manage-staging.example/" });
        }

        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            this.toolTip.Show(Languages.ToolTip_ExpressionBuilder, this.viewCalculateCondition);
        }

        private void BenfordForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Indexes above 3 (five or six digits) force table output, enable the file selector and
        /// disable the screen option, while four or fewer digits allow screen output again.
        /// </summary>
        private void cbxDigits_Changed()
        {
            if (this.cbxDigits.SelectedIndex > 3)
            {
                // Saves the current type before forcing table output so that a later smaller digit
                // count can bring it back.
                this.oldOutputType = this.mivenorOutputType.Type;
                this.mivenorOutputType.Type = OutputType.TABLE;
                this.mivenorFileSelect.Enabled = true;
                this.mivenorOutputType.SetState(OutputType.SCREEN, false);
            }
            else
            {
                this.mivenorOutputType.SetState(OutputType.SCREEN, true);
                // This restores whatever type was current before File was forced. Load records
                // the command's type (GetOutPut) before it sets the index.
                this.mivenorOutputType.Type = this.oldOutputType;
            }
        }
    }
}
