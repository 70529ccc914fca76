/*
 * Drives a dialog that draws a sample from a loaded table, either per record or by monetary unit,
 * by fixed interval or at random, and saves it under a new table name. On load it binds the kind,
 * target-field and method lists, collapses the layout to the per-record state, then may open the
 * sample-size dialog and replay saved command options into the inputs. The two selection-changed
 * handlers keep labels, visible boxes and control positions in step with kind and method. The
 * sample-size dialog hands its result back through ResSampleSize, and Confirm builds a SampleModel
 * for the sample service. _isCloseByUser, set by load and confirm, decides whether closing asks
 * the user first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class SampleForm : Form
    {
        #region Property

        /// <summary>
        /// コマンドのオプション
        /// </summary>
        public CommandOptionsSampleModel? CommandOptions { get; set; }

        /// <summary>
        /// テーブル選択不可制御イベント
        /// </summary>
        public Action DisableButtonEvent { get; set; }

        /// <summary>
        /// Gets or sets the value of table data.
        /// </summary>
        /// <returns>The table data.</returns>
        public GarbeRa.Services.Database.Models.Table? TableObj
        {
            get
            {
                // Returns the table last assigned through the setter.
                return this._tableData;
            }

            set
            {
                // Setting the table also derives _tablePath from its FileFullPath, or an empty
                // string for null, so TableObj must be assigned before the form loads for the
                // path-based name display, requests and checks to see a path.
                this._tableData = value;
                this._tablePath = value?.FileFullPath ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the value of table path.
        /// </summary>
        /// <returns>The string value of table path.</returns>
        private string _tablePath { get; set; }

        /// <summary>
        /// WHERE条件
        /// </summary>
        public string? FilterConditon { get; set; }

        /// <summary>
        /// サンプル結果
        /// </summary>
        public ResultSelectSample? ResSample { get; set; }

        /// <summary>
        /// Gets or sets the selected index of the sample type.
        /// </summary>
        public int SelectedIndexType { get; set; }

        /// <summary>
        /// Gets or sets the target column.
        /// </summary>
        public string? ColumnTarget { get; set; }

        /// <summary>
        /// Gets or sets the sample size options.
        /// </summary>
        public CommandOptionsSampleSizeModel? CommandOptionsSize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the sample size window opens on load.
        /// </summary>
        public bool IsTriggerSampleSize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the sample size was calculated.
        /// </summary>
        public bool IsCalculatedSampleSize { get; set; }

        /// <summary>
        /// Sample Select Interval Result.
        /// </summary>
        /// <param name="model">Filter result.</param>
        public delegate void ResultSelectSample(SampleModel model);
        #endregion

        #region Variable

        /// <summary>
        /// Resolved once per form instance, when the field initializers run at construction.
        /// </summary>
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();

        // カラムデータ
        private Table? _tableData;

        // ユーザーによる終了かどうか
        private bool _isCloseByUser = true;

        /// <summary>
        /// Order matters: index 0 is per-record and index 1 is monetary unit, and load, the kind
        /// handler and replayed command options select by these indexes.
        /// </summary>
        private readonly List<string> _optionKinds = new List<string> { Languages.Option_KindSampleRecord, Languages.Option_KindSampleMoneyUnit };
        /// <summary>
        /// Index 0 is fixed interval and index 1 is random; load defaults to 1, and replayed
        /// options pick 0 only when an interval was given.
        /// </summary>
        private readonly List<string> _optionSelectionMethod = new List<string> { Languages.Option_SelectMethodFixedInterval, Languages.Option_SelectMethodRandom };
        /// <summary>
        /// Hold the last sample size and interval returned by the sample-size dialog, as text.
        /// </summary>
        private string ValueSampleSize = string.Empty;
        private string ValueInternal = string.Empty;
        /// <summary>
        /// One progress bar per form: Load attaches it to this form, and Confirm passes its
        /// CallbackExecute to the sample service as the progress callback.
        /// </summary>
        private InitializeProgressBar progressBar = new InitializeProgressBar();
        #endregion

        #region ClassMagic

        /// <summary>
        /// Initializes a new instance of the <see cref="SampleForm"/> class.
        /// </summary>
        public SampleForm()
        {
            // Builds the designer layout first so every control exists before anything else
            // touches it.
            this.InitializeComponent();
            this.AddCloseWhenPressESC();
        }
        #endregion

        #region EventProc

        /// <summary>
        /// Load Event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private async void SampleForm_Load(object sender, EventArgs e)
        {
            // Attached before any path that can show or hide the loading indicator.
            this.progressBar.SetProgressBar(this);

            this.lblTableName.Text = FunctionUtils.GetDisplayTableName(this._tablePath, this.lblTableName);

            var projectFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

            // Without a table the form shows an error naming the file from the path and closes
            // with _isCloseByUser cleared so FormClosing skips its confirmation;
            // DisableButtonEvent runs only when no command options were supplied.
            if (this._tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(this._tablePath)));
                this._isCloseByUser = false;
                this.Close();
                if (this.CommandOptions == null)
                {
                    this.DisableButtonEvent();
                }
                return;
            }

            // Target-field candidates are only schema columns whose converted type is "N", ordered
            // by Index and shown by display name; the same list maps ColumnTarget and FieldNumber
            // back to indexes, where IndexOf gives -1 for a name not in it.
            var targetSource = this._tableData.Schemas.Where<GarbeRa.Services.Database.Models.Schema>((x) => FunctionUtils.ConvertDataType(x.Type) == "N")
                 .OrderBy(s => s.Index).Select<GarbeRa.Services.Database.Models.Schema, string>(col => col.DisplayName).ToList<string>()!;
            // The caller's kind index is stashed and SelectedIndexType reset to 0, so binding the
            // list, whose first entry is per-record, does not count as a kind change in
            // FieldKindsCbx_SelectedIndexChanged.
            var tempSelectTypeCommandScreen = SelectedIndexType;
            this.SelectedIndexType = 0;
            this.cbxSampleType.DataSource = this._optionKinds;
            this.cbxTargetField.DataSource = targetSource;
            this.cbxTargetField.Enabled = false;
            this.cutOffpnl.Visible = false;

            this.cbxSelectMethod.DataSource = this._optionSelectionMethod;
            // Random is the default method; changing the index runs
            // SelectMethodCbx_SelectedIndexChanged, which clears the boxes and sets labels.
            this.cbxSelectMethod.SelectedIndex = 1;

            // Set here as well so the labels are right even if the method handler did not run.
            this.param1Lbl.Text = Languages.Lbl_SampleSize;
            this.param2Lbl.Text = Languages.Lbl_SeedValue;
            this.param3Lbl.Text = Languages.Lbl_Population;

            //The default sample kind is レコードごと so it should not show
            this.cbxTargetField.Visible = false;
            // The designer layout holds the monetary-unit controls, so load hides them to match
            // the default per-record kind.
            this.sampleTargetLbl.Visible = false;
            this.param4Lbl.Visible = false;
            this.txtSeedOrCutoffValue.Visible = false;
            //The default sample kind is レコードごと so it should not show
            pnlBody.Dock = DockStyle.None;
            // The body is undocked while the title shrinks by 30 scaled pixels and redocked to the
            // bottom so it follows the new title height; the kind handler grows and shrinks by the
            // same amount.
            pnlTitle.Height -= FunctionUtils.GetPixel(30, this);
            pnlBody.Dock = DockStyle.Bottom;

            // The method row and sample-size button move up 40 scaled pixels into the space of the
            // hidden target row; the kind handler moves them back by the same 40, so every shift
            // must stay paired with its inverse.
            this.cbxSelectMethod.Location = new Point(cbxSelectMethod.Location.X, cbxSelectMethod.Location.Y - FunctionUtils.GetPixel(40, this));
            this.selectionMethodLbl.Location = new Point(selectionMethodLbl.Location.X, selectionMethodLbl.Location.Y - FunctionUtils.GetPixel(40, this));
            this.btnSampleSizeDetermination.Location = new Point(btnSampleSizeDetermination.Location.X, btnSampleSizeDetermination.Location.Y - FunctionUtils.GetPixel(40, this));

            // When opened to compute a sample size, the caller's kind is restored first, which
            // runs the kind handler and its layout change, then fixed interval is chosen and
            // ColumnTarget selected if given.
            if (this.IsTriggerSampleSize)
            {
                this.cbxSampleType.SelectedIndex = tempSelectTypeCommandScreen;
                this.cbxSelectMethod.SelectedIndex = 0;
                if (!string.IsNullOrEmpty(this.ColumnTarget))
                {
                    this.cbxTargetField.SelectedIndex = targetSource.IndexOf(this.ColumnTarget);
                }
                // Shows loading before the modal sample-size dialog; TriggerSampleSize hides it
                // again once the dialog closes.
                this.ShowLoading(false);
                this.TriggerSampleSize();
            }

            // Replays a saved command: TypeRecord chooses the per-record branch, and in either
            // kind a non-empty Interval means fixed interval, otherwise random.
            if (this.CommandOptions != null )
            {
                if (this.CommandOptions.TypeRecord)
                {
                    if (!string.IsNullOrEmpty(this.CommandOptions.Interval))
                    {
                        // The method is chosen before any text is written because the method
                        // handler clears the size, seed and population boxes.
                        this.cbxSelectMethod.SelectedIndex = 0;
                        this.txtSampleSize.Text = this.CommandOptions.Interval;
                        this.txtSeed.Text = this.CommandOptions.FixedFirst;
                    }
                    else
                    {
                        this.cbxSelectMethod.SelectedIndex = 1;
                        this.txtSampleSize.Text = this.CommandOptions.SampleSize;
                        this.txtSeed.Text = this.CommandOptions.RandomSeed;
                    }
                }
                else
                {
                    // Switching to monetary unit runs the kind handler, which shows the cutoff
                    // panel and forces random, before the method below is picked.
                    this.cbxSampleType.SelectedIndex = 1;
                    if (!string.IsNullOrEmpty(this.CommandOptions.Interval))
                    {
                        // Under fixed interval the boxes hold interval, first value, cutoff and
                        // random seed in that order, matching the labels the method handler sets.
                        this.cbxSelectMethod.SelectedIndex = 0;
                        this.txtSampleSize.Text = this.CommandOptions.Interval;
                        this.txtSeed.Text = this.CommandOptions.FixedFirst;
                        this.txtPopulation.Text = this.CommandOptions.Cutoff;
                        this.txtSeedOrCutoffValue.Text = this.CommandOptions.RandomSeed;
                    }
                    else
                    {
                        // Under random the same boxes hold sample size, seed, population and
                        // cutoff.
                        this.cbxSelectMethod.SelectedIndex = 1;
                        this.txtSampleSize.Text = this.CommandOptions.SampleSize;
                        this.txtSeed.Text = this.CommandOptions.RandomSeed;
                        this.txtPopulation.Text = this.CommandOptions.Population;
                        this.txtSeedOrCutoffValue.Text = this.CommandOptions.Cutoff;
                    }
                    this.cbxTargetField.SelectedIndex = targetSource.IndexOf(this.CommandOptions.FieldNumber);
                }
                // Pre-fills the output name from the replayed table object, or null when it has
                // none.
                this.mivenorFileSelect.FilePath = this.CommandOptions?.TableObject?.TableName;
            }
        }

        /// <summary>
        /// Cancel button click.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Leaves _isCloseByUser set, so FormClosing asks for confirmation.
            this.Close();
        }

        /// <summary>
        /// Confirm button Click.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns the first failing check on the output name with its message; the form
                // stays open on failure.
                if (!this.ValidateUserInput().isValid)
                {
                    MessageUtil.ShowErrorMessage(this.ValidateUserInput().message);
                    return;
                }

                this.ShowLoading(true);

                ISampleService sampleService;
                sampleService = ServiceProvider.GetService<ISampleService>();

                var fileTempName = this.mivenorFileSelect.FilePath;
                // Adds ".hdf5" unless the file name already contains it: "out" becomes "out.hdf5",
                // while "out.hdf5" is kept.
                var fileValue = Path.GetFileName(fileTempName!).Contains(".hdf5") ? fileTempName : fileTempName + ".hdf5";
                // Checks the bare output name with the table service's field-name check; any
                // exception it throws is handled by the catch blocks below.
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(fileValue) });
                // Kind and method come from comparing combo text with localized strings: anything
                // other than monetary unit is RECORD and anything other than fixed interval is
                // RANDOM, and the four boxes pass their text as is, their meaning set by the
                // chosen method.
                var sampleInput = new SampleModel()
                {
                    TablePath = this._tablePath,
                    Kind = this.cbxSampleType.Text == Languages.Option_KindSampleMoneyUnit ? SampleType.MONETARY_UNIT.ToString() : SampleType.RECORD.ToString(),
                    FieldName = this.cbxTargetField.Text,
                    SelectionMethod = this.cbxSelectMethod.Text == Languages.Option_SelectMethodFixedInterval ? SelectionMethodSample.INTERVAL.ToString() : SelectionMethodSample.RANDOM.ToString(),
                    IntervalOrSampleSize = this.txtSampleSize.Text,
                    FirstOrSeed = this.txtSeed.Text,
                    PopulationOrCutoff = this.txtPopulation.Text,
                    SeedRandomOrCutoff = this.txtSeedOrCutoffValue.Text,
                    TableName = fileValue
                };

                var projectFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                // A path not already under the project's 04_table folder is joined onto it, so a
                // bare name like "a.hdf5" becomes that folder plus "a.hdf5".
                sampleInput.TablePath = sampleInput.TablePath.StartsWith(projectFolder) ? sampleInput.TablePath : Path.Combine(projectFolder, sampleInput.TablePath);

                FunctionUtils.ResetReferenceInfoByTableModel(this._tableData);

                // Awaited so the form closes only after the sample has run; progress flows to the
                // shared progress bar.
                await sampleService.ExecuteSample(sampleInput, callbackExecute: new CallbackDelegate(this.progressBar.CallbackExecute));

                // A successful run closes without the confirmation prompt.
                this._isCloseByUser = false;
                this.Close();
                this.HideLoading();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // Errors are handled by code: two codes are silent, one maps to a fixed message,
                // validation errors are shown on the form and any other shows the exception's
                // message.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                    // api中断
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
                // An exception whose inner source is the socket library is swallowed; any other
                // hides the loading indicator and is rethrown.
                if (ex.InnerException?.Source == "System.Net.Sockets")
                {
                    // api中断
                }
                else
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        /// <summary>
		/// Form closing event.
		/// </summary>
		/// <param name="sender">Control.</param>
		/// <param name="e">Form closing event.</param>
		private void SampleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes are intercepted: with _isCloseByUser set a confirmation
            // appears and answering No cancels; otherwise the close goes ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (this._isCloseByUser)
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
        /// ヘルプ Click.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event.</param>
        private void LblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the help page through the shell so the system's default browser handles it.
            Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = "https://manage-staging.help.example/" });
        }
        /// <summary>
        /// Acts only when the kind index really differs from SelectedIndexType, which is updated at
        /// the end, so a repeat event for the same kind does nothing.
        /// </summary>
        private void FieldKindsCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedIndexType != this.cbxSampleType.SelectedIndex)
            {
                if (this.cbxSampleType.Text == Languages.Option_KindSampleMoneyUnit)
                {
                    // Monetary unit enables and shows the target field and the cutoff panel with
                    // its population box.
                    this.cbxTargetField.Enabled = true;
                    this.cutOffpnl.Visible = true;
                    // Forcing random runs the method handler only if the index was not already 1,
                    // and that handler relabels and clears the boxes.
                    this.cbxSelectMethod.SelectedIndex = 1;
                    this.cbxTargetField.Visible = true;
                    this.sampleTargetLbl.Visible = true;

                    // Grows the title by the same 30 scaled pixels that load and the per-record
                    // branch remove.
                    pnlBody.Dock = DockStyle.None;
                    pnlTitle.Height += FunctionUtils.GetPixel(30, this);
                    pnlBody.Dock = DockStyle.Bottom;

                    this.param4Lbl.Visible = true;
                    this.txtSeedOrCutoffValue.Visible = true;
                    this.param4Lbl.Text = Languages.Lbl_CutoffValue;

                    // Moves the method row down 40 scaled pixels, undoing the upward shift from
                    // load or the per-record branch.
                    this.cbxSelectMethod.Location = new Point(cbxSelectMethod.Location.X, cbxSelectMethod.Location.Y + FunctionUtils.GetPixel(40, this));
                    this.selectionMethodLbl.Location = new Point(selectionMethodLbl.Location.X, selectionMethodLbl.Location.Y + FunctionUtils.GetPixel(40, this));
                    this.btnSampleSizeDetermination.Location = new Point(btnSampleSizeDetermination.Location.X, btnSampleSizeDetermination.Location.Y + FunctionUtils.GetPixel(40, this));

                }
                else if (this.cbxSampleType.Text == Languages.Option_KindSampleRecord)
                {
                    this.cbxTargetField.Enabled = false;
                    // The population box is cleared because its panel is hidden for per-record
                    // sampling.
                    this.txtPopulation.Text = string.Empty;
                    this.cutOffpnl.Visible = false;
                    this.cbxSelectMethod.SelectedIndex = 1;
                    this.cbxTargetField.Visible = false;
                    this.sampleTargetLbl.Visible = false;

                    pnlBody.Dock = DockStyle.None;
                    pnlTitle.Height -= FunctionUtils.GetPixel(30, this);
                    pnlBody.Dock = DockStyle.Bottom;

                    this.param4Lbl.Visible = false;
                    this.txtSeedOrCutoffValue.Visible = false;

                    this.cbxSelectMethod.Location = new Point(cbxSelectMethod.Location.X, cbxSelectMethod.Location.Y - FunctionUtils.GetPixel(40, this));
                    this.selectionMethodLbl.Location = new Point(selectionMethodLbl.Location.X, selectionMethodLbl.Location.Y - FunctionUtils.GetPixel(40, this));
                    this.btnSampleSizeDetermination.Location = new Point(btnSampleSizeDetermination.Location.X, btnSampleSizeDetermination.Location.Y - FunctionUtils.GetPixel(40, this));
                }

                // A calculated sample size belongs to the old kind, so the flag is cleared and the
                // size dialog then gets fresh options instead of the stored ones.
                this.IsCalculatedSampleSize = false;
                this.SelectedIndexType = this.cbxSampleType.SelectedIndex;
            }
        }

        private void SelectMethodCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each method change clears the size, seed and population boxes before relabeling; for
            // monetary unit, random puts population in the third box and cutoff in the fourth,
            // while fixed interval puts cutoff in the third and seed in the fourth.
            if (this.cbxSelectMethod.Text == Languages.Option_SelectMethodRandom)
            {
                this.txtSampleSize.Text = "";
                this.txtSeed.Text = "";
                this.txtPopulation.Text = "";

                param1Lbl.Text = Languages.Lbl_SampleSize;
                param2Lbl.Text = Languages.Lbl_SeedValue;
                if (this.cbxSampleType.Text == Languages.Option_KindSampleRecord)
                {
                    this.param4Lbl.Visible = false;
                    this.txtSeedOrCutoffValue.Visible = false;

                }
                else if (this.cbxSampleType.Text == Languages.Option_KindSampleMoneyUnit)
                {
                    // The calculate button, which fills the population box, is shown only under
                    // random.
                    this.calculateBtn.Visible = true;
                    this.param3Lbl.Text = Languages.Lbl_Population;
                    this.param4Lbl.Visible = true;
                    this.txtSeedOrCutoffValue.Visible = true;
                    this.param4Lbl.Text = Languages.Lbl_CutoffValue;
                }
            }
            else if (this.cbxSelectMethod.Text == Languages.Option_SelectMethodFixedInterval)
            {
                this.txtSampleSize.Text = "";
                this.txtSeed.Text = "";
                this.txtPopulation.Text = "";
                if (this.cbxSampleType.Text == Languages.Option_KindSampleRecord)
                {
                    param1Lbl.Text = Languages.Lbl_IntervalValue;
                    param2Lbl.Text = Languages.Lbl_FirstValue;
                    this.param4Lbl.Visible = false;
                    this.txtSeedOrCutoffValue.Visible = false;
                }
                else if (this.cbxSampleType.Text == Languages.Option_KindSampleMoneyUnit)
                {

                    this.calculateBtn.Visible = false;
                    param1Lbl.Text = Languages.Lbl_IntervalValue;
                    param2Lbl.Text = Languages.Lbl_FirstValue;
                    this.param3Lbl.Text = Languages.Lbl_CutoffValue;
                    this.param4Lbl.Visible = true;
                    this.txtSeedOrCutoffValue.Visible = true;
                    this.param4Lbl.Text = Languages.Lbl_SeedValue;
                    // The fourth box is cleared only here, as its meaning changes from cutoff to
                    // seed.
                    this.txtSeedOrCutoffValue.Text = "";

                }
            }
        }

        /// <summary>
        /// Opens the sample size window.
        /// </summary>
        private void TriggerSampleSize()
        {
            // The dialog receives the current kind text, ColumnTarget, the table path and the
            // stored size options; its result comes back through ResSampleSize.
            var card = new SampleSizeForm
            {
                FormStart = ObjectType.SAMPLE.ToString(),
                KindValue = this.cbxSampleType.Text, //種別
                ColumnTarget = this.ColumnTarget, // 対象項目
                TablePath = this._tablePath,
                CommandOptions = this.CommandOptionsSize,
            };
            card.ResSampleSize += this.ResSampleSize;
            card.ShowDialog();
            // Hides the loading indicator that load showed before opening the dialog.
            this.HideLoading();
        }

        private void BtnSampleSizeDetermination_Click(object sender, EventArgs e)
        {
            // A target field is passed only when its combo is enabled, which happens for monetary
            // unit; otherwise an empty name is sent.
            string cbxTargetFieldValue = string.Empty;
            if (this.cbxTargetField.Enabled)
            {
                cbxTargetFieldValue = this.cbxTargetField.Text;
            }

            var card = new SampleSizeForm
            {
                FormStart = ObjectType.SAMPLE.ToString(),
                KindValue = this.cbxSampleType.Text, //種別
                ColumnTarget = cbxTargetFieldValue, // 対象項目
                TablePath = this._tablePath,
            };

            // Stored options are reused whole only after a calculation for the current kind;
            // otherwise only confidence carries over, with TypeRecord from the current kind, and
            // with no stored options the dialog gets none.
            if (IsCalculatedSampleSize)
            {
                card.CommandOptions = CommandOptionsSize;
            }
            else if (CommandOptionsSize != null)
            {
                card.CommandOptions = new CommandOptionsSampleSizeModel
                {
                    Confidence=CommandOptionsSize.Confidence,
                    TypeRecord = this.cbxSampleType.Text == Languages.Option_KindSampleRecord,
                };
            }

            card.ResSampleSize += this.ResSampleSize;
            card.ShowDialog();
        }

        /// <summary>
        /// Fills the size box with the interval or the sample size according to the current method,
        /// then stores the dialog's parameters as CommandOptionsSize and marks the size calculated;
        /// a null model changes nothing.
        /// </summary>
        private void ResSampleSize(ParsedExecScriptSampleSize? model)
        {
            if (model == null)
            {
                return;
            }
            if (this.cbxSelectMethod.Text == Languages.Option_SelectMethodFixedInterval)
            {
                ValueInternal = model.IntervalValue!.ToString();
                this.txtSampleSize.Text = ValueInternal;
            }
            else if (this.cbxSelectMethod.Text == Languages.Option_SelectMethodRandom)
            {
                ValueSampleSize = model.SampleSize!.ToString();
                this.txtSampleSize.Text = ValueSampleSize;
            }

            this.IsCalculatedSampleSize = true;
            this.CommandOptionsSize = new CommandOptionsSampleSizeModel
            {
                Confidence = model?.ParsedModel?.Confidence,
                Population = model?.ParsedModel?.Population,
                Prediction = model?.ParsedModel?.Prediction,
                Permissible = model?.ParsedModel?.Permissible,
                TypeRecord = model.ParsedModel.TypeRecord,
            };
            
        }

        private (bool isValid, string message) ValidateUserInput()
        {
            // Checks run in order and the first failure wins; for example, output "sales" over
            // source "sales.hdf5" passes the first three checks and fails the same-name one.
            if (string.IsNullOrEmpty(this.mivenorFileSelect.FilePath!.Trim()))
            {
                return (false, Languages._999_999_989);
            }

            if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath!.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }

            // Names without extension longer than 69 characters are rejected.
            if (Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath!.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath!.Trim())));
            }

            // Compares names without extension against the untrimmed path, using the default
            // case-sensitive string comparison.
            if (Path.GetFileNameWithoutExtension(this._tablePath).Equals(Path.GetFileNameWithoutExtension(this.mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013);
            }

            if (this.mivenorFileSelect.FilePath!.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }

            if (this.mivenorFileSelect.FilePath!.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Languages._020020_020, "\\"));
            }

            return (true, string.Empty);
        }

        /// <summary>
        /// Fills the population box: the row count for per-record kind, or the sum of the target
        /// column for monetary unit.
        /// </summary>
        private async void CalculateBtn_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowLoading(true);
                // Rows are requested in pages of 10000; the monetary total reads further pages
                // until a page comes back short.
                TableReqModel requestModel = new TableReqModel()
                {
                    Start = 0,
                    PathTable = this._tablePath,
                    End = 10000,
                };

                var result = await ServiceProvider.GetService<ITableService>().GetTableData(requestModel);
                // For per-record kind the count from the first response is used; an absent count
                // leaves the box empty.
                if (this.cbxSampleType.Text == Languages.Option_KindSampleRecord)
                {
                    this.txtPopulation.Text = result?.Count == null ? "" : result.Count.ToString();
                }
                else if (this.cbxSampleType.Text == Languages.Option_KindSampleMoneyUnit && !string.IsNullOrEmpty(this.cbxTargetField.Text))
                {
                    // With 25000 rows, the first page holds 10000, reaching End, so rows 10000 to
                    // 20000 follow; 20000 still reaches the new End, and the third page brings
                    // 25000, short of 30000, which ends the loop.
                    while (result?.Body != null && result.Body.Count >= requestModel.End)
                    {
                        requestModel.Start = result.Body.Count;
                        requestModel.End = result.Body.Count + 10000;
                        var page = await ServiceProvider.GetService<ITableService>().GetTableData(requestModel);
                        if (page?.Body == null || page.Body.Count == 0)
                        {
                            break;
                        }

                        result.Body.AddRange(page.Body);
                    }

                    // Position of the target column among the display columns, used to index every
                    // row and the Types list.
                    var indexField = result?.DisplayColumns == null ? -1 : result.DisplayColumns.IndexOf(this.cbxTargetField.Text);
                    if (result?.Body != null && result?.Body.Count > 0)
                    {
                        double sum = 0;
                        BigInteger sumBig = 0;
                        for (int i = 0; i < result.Body.Count; i++)
                        {
                            // A single error cell aborts the sum with a ServiceException handled
                            // by the catch below.
                            if (result.Body[i][indexField].Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                throw new ServiceException(new MIVENORResError() { Detail = "SampleSize.ColumnHasError" });
                            }

                            // int64 columns are summed as BigInteger and float64 as double;
                            // thousands separators are stripped first, so "1,234" adds 1234.
                            if (result?.Types?[indexField] == "int64" && result.Body[i].Count > 0)
                            {
                                sumBig += BigInteger.Parse(result.Body[i][indexField].Replace(",", ""));
                            }
                            else if (result?.Types?[indexField] == "float64" && result.Body[i].Count > 0)
                            {
                                sum += Double.Parse(result.Body[i][indexField].Replace(",", ""));
                            }
                        }

                        // Columns of any other type leave the population box unchanged.
                        if (result?.Types?[indexField] == "int64")
                        {
                            this.txtPopulation.Text = sumBig.ToString();
                        }
                        else if (result?.Types?[indexField] == "float64")
                        {
                            this.txtPopulation.Text = sum.ToString();
                        }
                    }
                    else
                    {
                        // A table with no rows gives a population of 0.
                        this.txtPopulation.Text = "0";
                    }
                }

                this.HideLoading();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // Same error handling by code as in the confirm handler.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                    // api中断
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
                // Besides socket errors, two specific exception messages are also swallowed
                // without hiding the indicator; anything else hides it and is rethrown.
                if (ex.InnerException?.Source == "System.Net.Sockets" || ex.Message == "stop api cpp" || ex.Message == "stop command cpp")
                {
                    // api中断
                }
                else
                {
                    this.HideLoading();
                    throw;
                }
            }
        }
        #endregion
    }

}
