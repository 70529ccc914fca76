/*
 * Collects sample-size parameters in four text boxes, sends them with TablePath to
 * ISampleSizeService, shows the returned sample size, interval value and rejection area, and can
 * pass the result back through the ResSampleSize callback. The caller sets KindValue, FormStart,
 * ColumnTarget, TablePath and optionally CommandOptions before the form loads. Load then relabels
 * the inputs for record or monetary-unit sampling, and the label text it leaves in lblKindValue
 * decides which request fields are filled later. ResData is shared between the calculate and apply
 * buttons, and _isCloseByUser tells FormClosing whether to ask for confirmation.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using GarbeRa.UI.TalraRen;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// サンプルサイズ処理
    /// </summary>
    public partial class SampleSizeForm : Form
    {
        /// <summary>
        /// 結果表示処理
        /// </summary>
        /// <param name="model">解析結果に必要なデータ</param>
        public delegate void ResultCalculateSampleSize(ParsedExecScriptSampleSize model);
        /// <summary>
        /// コマンドオプションをセット
        /// </summary>
        public CommandOptionsSampleSizeModel CommandOptions { get; set; }
        /// <summary>
        /// 解析処理実行
        /// </summary>
        public ResultCalculateSampleSize ResSampleSize { get; set; }
        /// <summary>
        /// 解析結果
        /// </summary>
        public ParsedExecScriptSampleSize ResData { get; private set; }
        /// <summary>
        /// 基本統計量画面のテーブルファイルパス
        /// </summary>
        public string TablePath { get; set; }

        /// <summary>
        /// 処理元の種別
        /// </summary>
        public string FormStart { get; set; }
        /// <summary>
        /// チャート種類
        /// </summary>
        public string KindValue { get; set; }
        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnTarget { get; set; }
        /// <summary>
        /// 処理元画面コードの格納
        /// </summary>
        public FormParent FormParent { get; set; }
        /// <summary>
        /// ユーザー操作で閉じるかどうかを判断する。
        /// <c>true</c> BasicStatisticsに戻る時：ユーザー操作で閉じる</br>
        /// <c>false</c> OK・キャンセルボタンを押す時：自動操作で閉じる。
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// The same instance is attached to the form on load and its CallbackExecute is given to
        /// the service, so progress reports reach this form's bar.
        /// </summary>
        private readonly InitializeProgressBar progressBar = new InitializeProgressBar();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SampleSizeForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Runs after the caller's properties are set, so KindValue, FormStart, ColumnTarget and
        /// CommandOptions must be assigned before Show. If KindValue matches neither kind string,
        /// the inputs keep their designer labels.
        /// </summary>
        private void SampleSizeForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            lblKindValue.Text = KindValue;
            // Record sampling asks for rates, so the percent signs next to the third and fourth
            // inputs are shown.
            if (lblKindValue.Text == Languages.Option_KindSampleRecord)
            {
                param3Lbl.Text = Languages.Lbl_TolerableErrorRate;
                param4Lbl.Text = Languages.Lbl_ExpectedErrorRate;
                lblPercent2.Visible = true;
                lblPercent3.Visible = true;
            }
            else if (lblKindValue.Text == Languages.Option_KindSampleMoneyUnit)
            {
                // Monetary-unit sampling asks for amounts, so the percent signs are hidden along
                // with the rejection-area result row, which only record sampling displays.
                param3Lbl.Text = Languages.Lbl_AllowableErrorAmount;
                param4Lbl.Text = Languages.Lbl_ExpectedErrorAmount;
                lblPercent2.Visible = false;
                lblPercent3.Visible = false;
                txtResultAllowError.Visible = false;
                lblResult3.Visible = false;
            }

            // Built here from FormStart and ColumnTarget and later sent inside every sample-size
            // request; it replaces any FormParent assigned before load.
            FormParent = new FormParent
            {
                FormStart = FormStart,
                ColumnTarget = ColumnTarget,
            };

            // Command options run after the KindValue branch, so their TypeRecord flag decides the
            // final kind label that HandleCalculate and CalculateBtn_Click compare against.
            if (CommandOptions != null)
            {
                if (CommandOptions.TypeRecord)
                {
                    lblKindValue.Text = Languages.Option_KindSampleRecord;
                }
                else
                {
                    lblKindValue.Text = Languages.Option_KindSampleMoneyUnit;
                    param3Lbl.Text = Languages.Lbl_AllowableErrorAmount;
                    param4Lbl.Text = Languages.Lbl_ExpectedErrorAmount;
                    lblPercent2.Visible = false;
                    lblPercent3.Visible = false;
                    txtResultAllowError.Visible = false;
                    lblResult3.Visible = false;
                }
                // Values are copied as raw strings; Prediction fills the expected box and
                // Permissible the allowable box, matching how HandleCalculate reads them back.
                txtDegreeOfReliability.Text = CommandOptions.Confidence;
                txtPopulation.Text = CommandOptions.Population;
                txtExpectedErrorAmount.Text = CommandOptions.Prediction;
                txtAllowableErrorAmount.Text = CommandOptions.Permissible;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reuses ResData when a calculation has already succeeded. Otherwise it calculates first
        /// and stays open if ResData is still null, for example when the service returned null or
        /// HandleCalculate swallowed an error.
        /// </summary>
        private async void BtnApplication_Click(object sender, EventArgs e)
        {
            try
            {
                if (ResData == null)
                {
                    await HandleCalculate();
                    if (ResData == null)
                    {
                        return;
                    }
                }

                // Cleared before Close so FormClosing skips the confirmation; the callback
                // receives ResData while the form is still open.
                _isCloseByUser = false;
                if (_isCloseByUser == false)
                {
                    ResSampleSize?.Invoke(ResData);
                    Close();
                }
            }
            catch (ServiceException service)
            {
                // The loading overlay is hidden before any message box. Two error codes end
                // silently, one is replaced by a fixed language message, validation errors go to
                // the form's validation display, and any other code shows the service message.
                UIExtension.HideLoading(this);
                if (service.ErrorCode != "999999999999" && service.ErrorCode != "020020-045")
                {
                    if (service.ErrorCode == "020020-037")
                    {
                        MessageUtil.ShowErrorMessage(Languages._999_999_1001); return;
                    }
                    if (service.IsForValidate())
                    {
                        service.ShowFormValidate();
                        return;
                    }
                    MessageUtil.ShowErrorMessage(service.GetMessage());
                }
            }
            catch (Exception e1)
            {
                // Socket-sourced failures and the two stop messages are swallowed and leave the
                // overlay as it is; anything else hides the overlay and is rethrown, which from an
                // async void handler surfaces on the UI thread.
                if (e1.InnerException?.Source != "System.Net.Sockets" && e1.Message != "stop api cpp" && e1.Message != "stop command cpp")
                {
                    UIExtension.HideLoading(this);
                    throw;
                }
            }
        }

        private void SampleSizeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close called from code also reports UserClosing, so the reason alone cannot tell a
            // window-button close from the apply path; _isCloseByUser makes that split.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    // Answering No cancels the close; any other answer lets it proceed.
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
            // Shell execution is needed so the link opens in the default browser instead of being
            // started as a program.
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/",
            });
        }
        /// <summary>
        /// Calculates and shows the result without closing; errors are filtered exactly as in the
        /// apply handler.
        /// </summary>
        private async void BtnCanculate_Click(object sender, EventArgs e)
        {
            try
            {
                await HandleCalculate();
            }
            catch (ServiceException service)
            {
                UIExtension.HideLoading(this);
                if (service.ErrorCode != "999999999999" && service.ErrorCode != "020020-045")
                {
                    if (service.ErrorCode == "020020-037")
                    {
                        MessageUtil.ShowErrorMessage(Languages._999_999_1001); return;
                    }
                    if (service.IsForValidate())
                    {
                        service.ShowFormValidate();
                        return;
                    }
                    MessageUtil.ShowErrorMessage(service.GetMessage());
                }
            }
            catch (Exception e1)
            {
                if (e1.InnerException?.Source != "System.Net.Sockets" && e1.Message != "stop api cpp" && e1.Message != "stop command cpp")
                {
                    UIExtension.HideLoading(this);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds the request from the trimmed text boxes without parsing them. The kind label
        /// picks MONETARY_UNIT or RECORD, and the same two boxes feed either the amount pair or the
        /// rate pair while the other pair is sent as null.
        /// </summary>
        private async System.Threading.Tasks.Task HandleCalculate()
        {
            try
            {
                this.ShowLoading(true);
                var sampleSize = ServiceProvider.GetService<ISampleSizeService>();
                var param = new SampleSizeModel
                {
                    TablePath = TablePath,
                    TrustLevelInput = txtDegreeOfReliability.Text.Trim(),
                    PopulationInput = txtPopulation.Text.Trim(),
                    Kind = lblKindValue.Text == Languages.Option_KindSampleMoneyUnit
                        ? SampleType.MONETARY_UNIT.ToString()
                        : SampleType.RECORD.ToString(),
                    AllowableErrorAmount =
                        lblKindValue.Text == Languages.Option_KindSampleMoneyUnit
                            ? txtAllowableErrorAmount.Text.Trim()
                            : null,
                    ExpectedErrorAmount =
                        lblKindValue.Text == Languages.Option_KindSampleMoneyUnit
                            ? txtExpectedErrorAmount.Text.Trim()
                            : null,
                    TolerableErrorRate = lblKindValue.Text == Languages.Option_KindSampleRecord ? txtAllowableErrorAmount.Text.Trim() : null,
                    ExpectedErrorRate = lblKindValue.Text == Languages.Option_KindSampleRecord ? txtExpectedErrorAmount.Text.Trim() : null,
                    FormParent = FormParent,
                };
                // ResData is assigned only after the await returns, so a thrown exception leaves
                // the previous value, while a null result clears it and makes the apply button
                // calculate again.
                var result = await sampleSize.ExecuteSampleSize(param, progressBar.CallbackExecute);
                ResData = result;
                if (ResData != null)
                {
                    // A null value in the result shows as empty text. When the whole result is
                    // null, the labels keep their previous text.
                    txtResultSampleSize.Text = ResData.SampleSize?.ToString();
                    txtResultIntervalValue.Text = ResData.IntervalValue?.ToString();
                    txtResultAllowError.Text = ResData.RejectionArea?.ToString();
                }
                UIExtension.HideLoading(this);
            }
            catch (ServiceException serviceException)
            {
                UIExtension.HideLoading(this);
                // One error code is swallowed here, leaving ResData unchanged. Other service
                // errors are rethrown as a new ServiceException built from the original's message
                // for the button handlers to display.
                if (serviceException.ErrorCode != "999999999999")
                {
                    throw new ServiceException(serviceException.GetMessage());
                }
            }
            catch (Exception e1)
            {
                // Same filter as the button handlers: socket and stop failures are swallowed,
                // everything else hides the overlay and propagates.
                if (e1.InnerException?.Source != "System.Net.Sockets" && e1.Message != "stop api cpp" && e1.Message != "stop command cpp")
                {
                    UIExtension.HideLoading(this);
                    throw;
                }
            }
        }

        /// <summary>
        /// Fills the population box. Record sampling uses the table's row count, and monetary-unit
        /// sampling uses the sum of ColumnTarget over all pages. Monetary sampling with no target
        /// column changes nothing.
        /// </summary>
        private async void CalculateBtn_Click(object sender, EventArgs e)
        {
            try
            {
                UIExtension.ShowLoading(this,true);
                // Rows are requested in pages of 10000; the monetary sum reads further pages until
                // a page comes back short.
                var tableReq = new TableReqModel
                {
                    Start = 0,
                    PathTable = TablePath,
                    End = 10000,
                };
                ListTableResModel table = await ServiceProvider.GetService<ITableService>().GetTableData(tableReq);
                if (lblKindValue.Text == Languages.Option_KindSampleRecord)
                {
                    // Count comes from the first page response; a null count leaves the box empty.
                    txtPopulation.Text = table?.Count == null ? "" : table?.Count.ToString();
                }
                else if (lblKindValue.Text == Languages.Option_KindSampleMoneyUnit && !string.IsNullOrEmpty(ColumnTarget))
                {
                    // A page that fills up to End means more rows may follow. Example: 10000 rows
                    // against End 10000 requests rows 10000 to 20000; if 3500 come back, the body
                    // holds 13500, which is below 20000, and the loop ends.
                    while (table?.Body != null && table.Body.Count >= tableReq.End)
                    {
                        tableReq.Start = table.Body.Count;
                        tableReq.End = table.Body.Count + 10000;
                        var page = await ServiceProvider.GetService<ITableService>().GetTableData(tableReq);
                        // An empty or missing page ends paging, so a table of exactly 10000 rows
                        // stops after one extra request.
                        if (page?.Body == null || page.Body.Count == 0)
                        {
                            break;
                        }

                        table.Body.AddRange(page.Body);
                    }

                    // Position of the target column in DisplayColumns, or -1 when the response has
                    // no column list.
                    var columnIndex = table?.DisplayColumns != null ? (int)table?.DisplayColumns?.IndexOf(ColumnTarget) : -1;
                    if (table?.Body != null && table?.Body.Count > 0)
                    {
                        // int64 columns are summed as BigInteger so large totals cannot overflow;
                        // float64 columns use double. Columns of any other type add nothing and
                        // leave the population box unchanged.
                        double sum = 0f;
                        System.Numerics.BigInteger sums = 0;
                        for (int i = 0; i < table?.Body.Count; i++)
                        {
                            // A single error cell aborts the sum with a ServiceException, which
                            // the catch below shows as a message.
                            if (table.Body[i][(int)columnIndex].Equals(AppConstant.VALUE_CELL_ERROR_STRING))
                            {
                                throw new ServiceException(new MIVENORResError
                                {
                                    Detail = "SampleSize.ColumnHasError"
                                });
                            }
                            if (table?.Types?[(int)columnIndex] == "int64" && table.Body[i].Count > 0)
                            {
                                // Thousands separators are removed before parsing, so "1,234" adds
                                // 1234.
                                sums += System.Numerics.BigInteger.Parse(table.Body[i][(int)columnIndex].Replace(",", ""));
                            }
                            else if (table?.Types?[(int)columnIndex] == "float64" && table.Body[i].Count > 0)
                            {
                                sum += double.Parse(table.Body[i][(int)columnIndex].Replace(",", ""));
                            }
                        }

                        if (table?.Types?[(int)columnIndex] == "int64")
                        {
                            txtPopulation.Text = sums.ToString();
                        }
                        else if (table?.Types?[(int)columnIndex] == "float64")
                        {
                            txtPopulation.Text = sum.ToString();
                        }
                    }
                    else
                    {
                        // A table with no rows gives a population of zero.
                        txtPopulation.Text = "0";
                    }
                }
                // Hidden only on success here; the catches handle hiding on failure paths.
                UIExtension.HideLoading(this);
            }
            catch (ServiceException service)
            {
                UIExtension.HideLoading(this);
                if (service.ErrorCode != "999999999999" && service.ErrorCode != "020020-045")
                {
                    if (service.ErrorCode == "020020-037")
                    {
                        MessageUtil.ShowErrorMessage(Languages._999_999_1001); return;
                    }
                    if (service.IsForValidate())
                    {
                        service.ShowFormValidate();
                        return;
                    }
                    MessageUtil.ShowErrorMessage(service.GetMessage());
                }
            }
            catch (Exception e1)
            {
                if (e1.InnerException?.Source != "System.Net.Sockets" && e1.Message != "stop api cpp" && e1.Message != "stop command cpp")
                {
                    UIExtension.HideLoading(this);
                    throw;
                }
            }
        }
    }
}
