/*
 * Shows a dialog that collects sample evaluation settings for one table and runs the evaluation
 * through ISampleEvaluationService. The caller sets TableObj and optionally CommandOptions,
 * SelectedTypeIndex, ColumnTarget, IsTriggerSampleSize and CommandOptionsSize before showing it,
 * and Load turns these into the initial control state. The sample type combo switches the layout
 * between record mode (a single error count) and money-unit mode (a target numeric column plus a
 * list of fallacy items), resizing the form each time. Sample size can be filled from a nested
 * SampleSizeForm, whose result is kept so it can be reopened with the same inputs. After a
 * successful run, ResData holds the backend result and the form closes without asking for
 * confirmation.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using GarbeRa.Services.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static GarbeRa.UI.Utils.UIExtension;
using System.Collections.Generic;

namespace GarbeRa.UI.Forms
{
    public partial class SampleEvaluationForm : Form
    {
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
        /// <summary>
        /// Index 0 is the record option and index 1 the money-unit option; SelectedTypeIndex and
        /// the combo's SelectedIndex both index into this list.
        /// </summary>
        private readonly List<string> _optionKinds = new List<string>() { Languages.Option_KindSampleRecord, Languages.Option_KindSampleMoneyUnit };
        /// <summary>
        /// View close data
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// When set, Load fills the controls from these options; when null, a failed load calls
        /// DisableButtonEvent instead.
        /// </summary>
        public CommandOptionsSampleEvaluationModel CommandOptions { get; set; }
        public Action DisableButtonEvent { get; set; }
        /// <summary>
        /// Setting the table also derives _tablePath from its FileFullPath, falling back to an
        /// empty string when the table or the path is null.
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
        /// <summary>
        /// Path of tbl file
        /// </summary>
        private string _tablePath { get; set; }
        public string FilterConditon { get; set; }
        //progress bar to execute writing data
        private TextProgressBar textProgress = new TextProgressBar();
        //progress bar to loading
        private InitializeProgressBar progressBar = new InitializeProgressBar();
        //Value of error textbox if it change calculate -> record
        private string _valueNumberOfError;
        //data send from table list screen
        private Table _tableData;
        //data respond from backend
        public ParsedExecScriptSampleEvaluation ResData { get; private set; }
        /// <summary>
        /// set value to option choice screen
        /// </summary>
        public int SelectedTypeIndex { get; set; }
        /// <summary>
        /// set default column target
        /// </summary>
        public string ColumnTarget { get; set; }
        /// <summary>
        /// if true call backend to calculate sample size
        /// </summary>
        public bool IsTriggerSampleSize { get; set; }
        /// <summary>
        /// Becomes true once a sample size result arrives and is reset to false whenever the sample
        /// type changes, which decides how much of CommandOptionsSize is passed back to the
        /// calculator.
        /// </summary>
        public bool IsCalculatedSampleSize { get; set; }
        public CommandOptionsSampleSizeModel CommandOptionsSize { get; set; }
        public SampleEvaluationForm()
        {
            InitializeComponent();
            //v27.05.1 Reopen sample From table
            pnlFallacyArea.Dock = DockStyle.None;
            this.AddCloseWhenPressESC();
        }
        private async void SampleEvaluationForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            // Without a table, the form reports the error using the file name taken from the path
            // and closes itself. The flag is cleared first so the closing handler does not ask for
            // confirmation.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if(CommandOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }
            lblTableNameValue.Text = FunctionUtils.GetDisplayTableName(_tablePath, lblTableNameValue);
            // SelectedTypeIndex is reset to 0 before binding the data source. Binding selects
            // index 0, so the change handler sees no difference and leaves the record layout in
            // place. The requested index is kept in indexOption and applied later, which does run
            // the handler.
            cbxSampleType.Text = _optionKinds[SelectedTypeIndex];
            var indexOption = SelectedTypeIndex;
            SelectedTypeIndex = 0;
            // set data SampleType combobox
            cbxSampleType.DataSource = _optionKinds;
            mivenorFallacyArea.Visible = false;
            pnlFallacyArea.AutoScroll = true;
            // Only schema columns whose converted type is "N" can be targets; they are listed by
            // display name in schema Index order.
            var targetDataSource = (from col in _tableData.Schemas where FunctionUtils.ConvertDataType(col.Type) == "N" orderby col.Index select col.DisplayName).ToList();
            cbxTargetField.DataSource = targetDataSource;
            cbxTargetField.Visible = false;
            lblTargetField.Visible = false;
            //v27.05.1 Reopen sample From table
            panel7.Dock = DockStyle.None;
            // The record layout has no target field row, so panel5 loses 30 scaled pixels here;
            // switching to money unit adds them back.
            panel5.Height -= FunctionUtils.GetPixel(30, this, true);
            panel7.Dock = DockStyle.Fill;
            if (IsTriggerSampleSize)
            {
                // Selecting the saved index, for example 1, runs the change handler and switches
                // to the money-unit layout before the calculator opens.
                cbxSampleType.SelectedIndex = indexOption;
                if (!string.IsNullOrEmpty(ColumnTarget))
                {
                    // IndexOf returns -1 when the column is not among the numeric targets, which
                    // leaves the combo with no selection.
                    cbxTargetField.SelectedIndex = targetDataSource.IndexOf(ColumnTarget);
                }
                this.ShowLoading(false);
                // The calculator opens modally, and TriggerSampleSize hides the loading overlay
                // once it closes.
                TriggerSampleSize();
            }
            if(CommandOptions != null)
            {
                if (CommandOptions.SampleType.Equals(nameof(SampleType.RECORD)))
                {
                    txtDegreeOfReliability.Text = CommandOptions.Confidence;
                    txtSampleSize.Text = CommandOptions.SampleSize;
                    txtNumberOfError.Text = CommandOptions.ErrorLimit.First();
                }
                else
                {
                    // Selecting index 1 switches the layout to money unit first; in this mode the
                    // Interval value goes into the sample size box.
                    cbxSampleType.SelectedIndex = 1;
                    txtDegreeOfReliability.Text = CommandOptions.Confidence;
                    txtSampleSize.Text = CommandOptions.Interval;
                    var fallacyItems = new Dictionary<int, FallacyItemModel>();
                    // ErrorLimit holds pairs of amount and fallacy value. For example
                    // ["100","2","500","3"] becomes item 0 {100, 2} and item 1 {500, 3}, keyed by
                    // insertion order.
                    for (var k = 0; k < CommandOptions.ErrorLimit.Count; k += 2)
                    {
                        fallacyItems.Add(fallacyItems.Count, new FallacyItemModel
                        {
                            RecordAmntItem = CommandOptions.ErrorLimit[k],
                            FallacyItem = CommandOptions.ErrorLimit[k + 1]
                        });
                    }
                    mivenorFallacyArea.ListFallacyItems = fallacyItems;
                    cbxTargetField.SelectedIndex = targetDataSource.IndexOf(CommandOptions.FieldName);
                }
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowLoading(true);
                // The fallacy control's add handler is invoked with this click's arguments before
                // ListFallacyItems is read into the model below.
                mivenorFallacyArea.BtnAddCondition_Click(sender, e);
                var service = ServiceProvider.GetService<ISampleEvaluationService>();
                var sampleEvaluationModel = new SampleEvaluationModel
                {
                    TablePath = _tablePath,
                    DegreeOfReliability = txtDegreeOfReliability.Text.Trim(),
                    SampleSize = txtSampleSize.Text.Trim(),
                    SampleType = cbxSampleType.Text == Languages.Option_KindSampleMoneyUnit ? SampleType.MONETARY_UNIT.ToString() : SampleType.RECORD.ToString(),
                    NumberOfError = txtNumberOfError.Text,
                    FallacyItems = mivenorFallacyArea.ListFallacyItems?.Values.ToList(),
                    FieldName = cbxTargetField.Text
                };
                FunctionUtils.ResetReferenceInfoByTableModel(_tableData);
                ResData = await service.ExecuteSampleEvaluation(sampleEvaluationModel,progressBar.CallbackExecute);
                // The form closes only when the result carries table data; otherwise it stays open
                // with the inputs unchanged so the user can try again.
                if (ResData.DataToTable != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    
                    // The flag is cleared so the close below skips the confirmation prompt.
                    _isCloseByUser = false;
                    Close();
                }
                this.HideLoading();
                return;
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // These two error codes are passed over without a message, one code shows a fixed
                // message, validation errors are shown on the form, and anything else shows the
                // exception's own message.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                }
                else if (ex.ErrorCode == "020020-037")
                {
                    MessageUtil.ShowErrorMessage(Languages._999_999_1001);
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
                // Exceptions whose inner source is System.Net.Sockets hide the loading overlay and
                // are shown as a message. All others are rethrown after hiding the overlay.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
                this.HideLoading();
                MessageUtil.ShowErrorMessage(ex.InnerException.Message);
            }
        }
        private void SampleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Calling Close() from code also reports UserClosing, so _isCloseByUser separates a
            // close made by the user, which needs a Yes on the confirmation dialog, from closes
            // the form makes itself.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if(_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
                
            }
        }
        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // UseShellExecute lets the operating system open the address with its default handler.
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.portal.example/"
            });
        }

        private void FieldKindsCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Comparing with the last applied index keeps the resize from running twice for the
            // same selection, including the automatic selection made when the data source is
            // bound.
            if (SelectedTypeIndex != cbxSampleType.SelectedIndex)
            {
                if (cbxSampleType.Text == Languages.Option_KindSampleMoneyUnit)
                {
                    // The error count typed in record mode is saved here and restored when
                    // switching back, since money-unit mode uses the fallacy list instead.
                    _valueNumberOfError = txtNumberOfError.Text;
                    lblSampleSize.Text = Languages.Lbl_SampleSize;
                    // The form, the fallacy panel and the fallacy control each grow by 150 scaled
                    // pixels. The record branch subtracts the same amounts, so switching to money
                    // unit and back leaves the net height unchanged.
                    Height = Height + FunctionUtils.GetPixel(150, this, true);
                    pnlFallacyArea.Height += FunctionUtils.GetPixel(150, this, true);
                    mivenorFallacyArea.Height += FunctionUtils.GetPixel(150, this, true);
                    txtNumberOfError.Text = string.Empty;
                    lblNumberOfError.Visible = false;
                    txtNumberOfError.Visible = false;
                    mivenorFallacyArea.Visible = true;
                    cbxTargetField.Enabled = true;
                    cbxTargetField.Visible = true;
                    lblTargetField.Visible = true;
                    
                    //v27.05.1 Reopen sample From table
                    panel7.Dock = DockStyle.None;
                    panel5.Height += FunctionUtils.GetPixel(30, this, true);
                    panel7.Dock = DockStyle.Fill;
                    // Both branches clear the sample size, since a value computed for one sample
                    // type is not carried over to the other.
                    txtSampleSize.Text = string.Empty;
                }
                else if (cbxSampleType.Text == Languages.Option_KindSampleRecord)
                {
                    cbxTargetField.Enabled = false;
                    lblSampleSize.Text = Languages.Lbl_SampleSize;
                    Height = Height - FunctionUtils.GetPixel(150, this, true);
                    pnlFallacyArea.Height -= FunctionUtils.GetPixel(150, this, true);
                    mivenorFallacyArea.Height -= FunctionUtils.GetPixel(150, this, true);
                    mivenorFallacyArea.Visible = false;
                    lblNumberOfError.Visible = true;
                    txtNumberOfError.Visible = true;
                    txtNumberOfError.Text = _valueNumberOfError;
                    cbxTargetField.Visible = false;
                    lblTargetField.Visible = false;
                    
                    //v27.05.1 Reopen sample From table
                    panel7.Dock = DockStyle.None;
                    panel5.Height -= FunctionUtils.GetPixel(30, this, true);
                    panel7.Dock = DockStyle.Fill;
                    txtSampleSize.Text = string.Empty;
                }
                IsCalculatedSampleSize = false;
                SelectedTypeIndex = cbxSampleType.SelectedIndex;
            }
        }

        private void CalculateBtn_Click(object sender, EventArgs e)
        {
            var columnTarget = string.Empty;
            // The target column is only enabled in money-unit mode; in record mode an empty column
            // name is passed.
            if(cbxTargetField.Enabled)
            {
                columnTarget = cbxTargetField.Text;
            }
            var calForm = new SampleSizeForm
            {
                FormStart = ObjectType.Evaluation.ToString(),
                KindValue = cbxSampleType.Text,
                ColumnTarget = columnTarget,
                TablePath = _tablePath
            };
            // After a calculation, the full previous inputs are passed back. Otherwise, if options
            // were supplied, only their confidence and a record-mode flag matching the current
            // type are reused.
            if (IsCalculatedSampleSize)
            {
                calForm.CommandOptions = CommandOptionsSize;
            }
            else if (CommandOptionsSize != null)
            {
                calForm.CommandOptions = new CommandOptionsSampleSizeModel
                {
                    Confidence = CommandOptionsSize.Confidence,
                    TypeRecord = cbxSampleType.Text == Languages.Option_KindSampleRecord
                }; 
            }
            // The result comes back through ResSampleSize while the dialog is still open modally.
            calForm.ResSampleSize += ResSampleSize;
            calForm.ShowDialog();
        }

        private void TriggerSampleSize()
        {
            var calForm = new SampleSizeForm
            {
                FormStart = ObjectType.Evaluation.ToString(),
                KindValue = cbxSampleType.Text,
                ColumnTarget = ColumnTarget,
                TablePath = _tablePath,
                CommandOptions = CommandOptionsSize
            };
            calForm.ResSampleSize += ResSampleSize;
            calForm.ShowDialog();
            // This pairs with the ShowLoading(false) call that Load makes just before opening the
            // dialog.
            this.HideLoading();
        }
        private void ResSampleSize(ParsedExecScriptSampleSize model)
        {
            // A null result leaves the sample size box and the stored options as they are.
            if (model == null)
            {
                return;
            }
            txtSampleSize.Text = model.SampleSize.ToString();
            IsCalculatedSampleSize = true;
            // The calculator's parsed inputs are stored, so the next click on the calculate button
            // reopens it with the same values.
            CommandOptionsSize = new CommandOptionsSampleSizeModel
            {
                Confidence = model?.ParsedModel?.Confidence,
                Population = model?.ParsedModel?.Population,
                Prediction = model?.ParsedModel?.Prediction,
                Permissible =model?.ParsedModel?.Permissible,
                TypeRecord = model.ParsedModel.TypeRecord
            };
        }
    }
}
