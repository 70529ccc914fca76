/*
 * Drives the text-file step of an import: the user picks an encoding, delimiter, quote character,
 * start line and a header checkbox, and each change asks the import service for a 100-line preview
 * and shows it in the grid. Each option change goes through GetOptionToPreview, which copies the
 * controls into the public option properties, then builds an ImportTextFileReqModel and awaits
 * GetDataTextFile. GetDataTextFile calls the service, updates MaxRows and the field type lists,
 * cleans the header row, fills the grid, sets which controls are enabled and visible, and lays
 * them out again. _isShowByLogDetail lets GetDataForm restore saved options without each restored
 * control firing its own preview.
 */
using System.Data;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    public partial class MIVENORPreviewTextFile : UserControl
    {
        /// <summary>
        /// Set by GetDataForm while it writes saved options into the controls. Handlers that check
        /// it skip their own preview request and reset it.
        /// </summary>
        private bool _isShowByLogDetail;
        /// <summary>
        /// Invoked by BtnNext_Click after the option properties have been refreshed, so the owner
        /// can read them right away.
        /// </summary>
        public Action NextClickEvent { get; set; }
        public Action CancelClickEvent { get; set; }
        public string InputTextFilePath { get; set; }
        public List<string> ListTypeField { get; set; }
        public List<string> ListFormatField { get; set; }
        public List<string> FieldShow { get; set; }
        /// <summary>
        /// Row count parsed from the service's last preview response. GetDataTextFile compares it
        /// with the start line to decide whether the header checkbox may stay on.
        /// </summary>
        public long MaxRows { get; set; }
        /// <summary>
        /// Set to true after each preview that a user edit starts (text, combo, checkbox), and
        /// never reset here.
        /// </summary>
        public bool IsUserChangeOption { get; set; }
        public bool IsMore65ChanracterFieldName { get; set; }
        public DataTable DataTablePreview
        {
            // Returns a DataTable.Copy of the grid's table, so callers can change the result
            // without changing what the grid shows.
            get { return mivenorTableCsvFileData.DataTablePreview.Copy(); }
        }

        public List<int> InsertColumnsIndex { get; set; }

        public List<int> DecimalDigits { get; set; } = new List<int>();

        /// <summary>
        /// This property and the five after it are written only by GetOptionToPreview. They hold
        /// the last options read from the controls, and every preview request and the Next button
        /// use them.
        /// </summary>
        public string FileEncode { get; set; }
        public string DelimiterCharater { get; set; }
        public string QuotationMark { get; set; }
        public long StartLine { get; set; }
        public bool AllChar { get; set; }
        public bool IsFisrtLineToHeader { get; set; }
        public bool IsDoubleQuotationMarkByPython { get; set; }
        public Dictionary<string, string> MappingColumnName = new Dictionary<string, string>();
        /// <summary>
        /// Shared by all three text boxes through Debounce, so edits in any of them feed the same
        /// delayed work.
        /// </summary>
        private readonly Debouncer _debouncer = new();

        /// <summary>
        /// Read only when building the request: IsDoubleQuotationMark is true when it is non-zero.
        /// </summary>
        private int _countCheckQuotationMark;
        private readonly IImportTextFileService _previewTextFileServices;

        public MIVENORPreviewTextFile()
        {
            // InitializeComponent must run first because SetingInit sets data sources and handlers
            // on the controls it creates.
            InitializeComponent();
            _previewTextFileServices = ServiceProvider.GetService<IImportTextFileService>();
            SetingInit();
            // Hidden on every path. GetDataTextFile and OnChangeQuotationMark still change its
            // data source.
            mivenorCbxLineBreakDelete.Visible = false;

        }

        /// <summary>
        /// Fills the combo boxes, sets their localized captions, and connects the change callbacks.
        /// Defaults: delimiter index 5, the choice that shows the free-text delimiter box, and
        /// quote index 2, which GetOptionToPreview maps to an empty quote character.
        /// </summary>
        public void SetingInit()
        {
            mivenorTxtStartLine.IsTextBoxInImportForm = true;
            // Key filter for the start line: only digits and control keys get through (see
            // ValidateNumber).
            mivenorTxtStartLine.OnTextBoxKeyPress = ValidateNumber;
            //load list tùy chọn cho từng combbox
            this.mivenorCbxDelimiterCharacter.DataSource = AppConstant.OpptionDelimiterCharacter;
            mivenorCbxDelimiterCharacter.SelectedIndex = 5;
            this.mivenorCbxQuotationMark.DataSource = AppConstant.OpptionQuotationMark;
            mivenorCbxQuotationMark.SelectedIndex = 2;

            this.mivenorCbxEncodeCharacter.DataSource = AppConstant.OpptionEncoding;

            this.mivenorCbxEncodeCharacter.GroupBoxName = Languages.Common_CharacterEncoding;
            this.mivenorCbxDelimiterCharacter.GroupBoxName = Languages.Common_DelimiterCharacter;
            this.mivenorCbxLineBreakDelete.GroupBoxName = Languages.Common_DeleteLineBreak;
            this.mivenorCbxQuotationMark.GroupBoxName = Languages.Common_QuotationMark;

            //event thay đổi lựa chọn
            mivenorCbxDelimiterCharacter.ChangeSelectedItemCommittedClick = OnChangeDelimiterCharacter;
            mivenorCbxQuotationMark.ChangeSelectedItemCommittedClick = OnChangeQuotationMark;
            mivenorCbxEncodeCharacter.ChangeSelectedItemClick = OnChangeEncode;
            // Custom delimiter and quote are one character each, matching the single-character
            // values the combos offer.
            mivenorTxtDelimiterCharacter.MaxLength = 1;
            mivenorTxtQuotationMark.MaxLength = 1;

            // All three text boxes route their text changes to Debounce instead of fetching right
            // away.
            mivenorTxtDelimiterCharacter.TextChangeEvent = Debounce;
            mivenorTxtQuotationMark.TextChangeEvent = Debounce;
            mivenorTxtStartLine.TextChangeEvent = Debounce;
            // Nine digits keep the start line below one billion, so long.Parse later cannot
            // overflow.
            mivenorTxtStartLine.MaxLength = 9;
            rtbQuotationMark.Text = Languages.Common_Import_Custome;
            rtbDelimiterCharacter.Text = Languages.Common_Import_CustomeDelimiterChar;

            //// set lại màu đỏ cho chữ thay thế
            if (AppSettingUtils.Language == "ja")
            {
                // Colors a fixed span of the localized help text red by character offset. If the
                // resource string changes, these offsets must change with it, or the wrong
                // characters turn red.
                rtbQuotationMark.SelectionStart = 33;
                rtbQuotationMark.SelectionLength = 5;
                rtbQuotationMark.SelectionColor = Color.Red;
                rtbDelimiterCharacter.SelectionStart = 32;
                rtbDelimiterCharacter.SelectionLength = 5;
                rtbDelimiterCharacter.SelectionColor = Color.Red;
            }
            else
            {
                // Non-Japanese text uses its own offsets (39, length 19) for the same coloring.
                rtbQuotationMark.SelectionStart = 39;
                rtbQuotationMark.SelectionLength = 19;
                rtbQuotationMark.SelectionColor = Color.Red;
                rtbDelimiterCharacter.SelectionStart = 39;
                rtbDelimiterCharacter.SelectionLength = 19;
                rtbDelimiterCharacter.SelectionColor = Color.Red;
            }
            // Both help boxes start hidden. GetDataTextFile and the change handlers show them only
            // for the custom delimiter (5) or custom quote (3) choice.
            rtbQuotationMark.Visible = false;
            rtbDelimiterCharacter.Visible = false;
            mivenorTxtStartLine.IsTextBoxShortcutsEnabled = false;
        }

        /// <summary>
        /// Runs on every text change in the delimiter, quote or start-line box. It disables Next
        /// and the header checkbox at once, then hands the real work to _debouncer.
        /// </summary>
        private void Debounce()
        {
            // Invoke marshals to the UI thread, because this callback may arrive from a non-UI
            // thread.
            btnNext.Invoke(new Action(() =>
            {
                btnNext.Enabled = false;
                checkBoxImportFile.Enabled = false;
            }));
            this._debouncer
                .Debounce(async () =>
                {
                    if (mivenorTxtStartLine.Value != "" || mivenorTxtStartLine.Value != "0")
                    {
                        mivenorTxtStartLine.Invoke(new Action(() =>
                        {
                            mivenorTxtStartLine.Enabled = false;
                        }));
                    }
                    // Casts ParentForm to ImportForm with no check, so this control must be hosted
                    // in an ImportForm. During the first preview from a log, only the options are
                    // re-read and the start-line box is re-enabled, with no request.
                    if ((ParentForm as ImportForm)._isFirstPrevewByLog)
                    {
                        checkBoxImportFile.Invoke(new Action(() =>
                        {
                            mivenorTxtStartLine.Enabled = true;
                        }));
                        GetOptionToPreview();
                    }
                    else
                    {
                        await OnchangeText();
                    }
                }, 500, 10);
        }

        /// <summary>
        /// Checks the start line and custom fields, then requests a preview unless GetDataForm is
        /// restoring saved options. On any invalid input it disables Next and the checkbox and
        /// returns without calling the service.
        /// </summary>
        private async Task OnchangeText()
        {
            // A value that does not parse, such as an empty box, stops here. The start-line box
            // stays editable so the user can correct it.
            if (!long.TryParse(mivenorTxtStartLine.Value, out long startLine))
            {
                checkBoxImportFile.Invoke(new Action(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                    mivenorTxtStartLine.Enabled = true;
                }));
                return;
            }
            btnNext.Invoke(new Action(() =>
            {
                btnNext.Enabled = true;
                checkBoxImportFile.Enabled = true;
                // Rewrites the text in normalized form, for example "007" becomes "7". Because
                // this is a text change it can call Debounce again.
                mivenorTxtStartLine.Value = long.Parse(mivenorTxtStartLine.Value).ToString();
            }));
            // Rejects a start line of 0, and a custom delimiter (index 5) or custom quote (index
            // 3) with an empty box. The start-line box is also cleared in that case.
            if (string.IsNullOrEmpty(mivenorTxtStartLine.Value) || long.Parse(mivenorTxtStartLine.Value) == 0
                || (((mivenorCbxDelimiterCharacter.SelectedIndex == 5) && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value))
                || mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)))
            {
                checkBoxImportFile.Invoke(new Action(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                    mivenorTxtStartLine.Enabled = true;
                    mivenorTxtStartLine.Value = string.Empty;
                }));
                return;
            }
            if (!_isShowByLogDetail)
            {
                GetOptionToPreview();
                // Head 100 asks for a preview of at most 100 lines, beginning at the start line
                // the user entered.
                ImportTextFileReqModel model = new()
                {
                    FilePath = InputTextFilePath,
                    Head = 100,
                    Top = StartLine,
                    Delimitedchar = DelimiterCharater,
                    Encode = FileEncode,
                    Quotechar = QuotationMark,
                    IsFisrtLineToHeader = IsFisrtLineToHeader
                };
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }
            _isShowByLogDetail = false;
        }


        /// <summary>
        /// load datasource phía tableview dữ liệu
        /// </summary>
        /// <param name="model"></param>
        public async Task GetDataForm(ImportTextFileReqModel model, bool isFirstLoad = false)
        {
            if (!string.IsNullOrEmpty(model.Encode))
            {
                // Selects the encoding entry whose Value matches model.Encode. If none matches,
                // FirstOrDefault gives null and IndexOf gives -1, which clears the selection.
                mivenorCbxEncodeCharacter.SelectedIndex = AppConstant.OpptionEncoding.IndexOf(AppConstant.OpptionEncoding.Where(item => item.Value == model.Encode).FirstOrDefault());

                // A delimiter that is not in AppConstant.DelimiterCharacter is shown as custom:
                // index 5 plus the free-text box filled with that character.
                if (Array.FindIndex(AppConstant.DelimiterCharacter, row => row == model.Delimitedchar) == -1)
                {
                    mivenorCbxDelimiterCharacter.SelectedIndex = 5;
                    mivenorTxtDelimiterCharacter.Visible = true;
                    mivenorTxtDelimiterCharacter.Value = model.Delimitedchar;
                }
                else
                {
                    mivenorCbxDelimiterCharacter.SelectedIndex = Array.FindIndex(AppConstant.DelimiterCharacter, row => row == model.Delimitedchar);
                }

                // In the same way, a quote character that matches no option goes to custom index 3
                // with its value in the quote box.
                if (AppConstant.OpptionQuotationMark.IndexOf(AppConstant.OpptionQuotationMark.Where(item => item.Value == model.Quotechar).FirstOrDefault()) == -1)
                {
                    mivenorCbxQuotationMark.SelectedIndex = 3;
                    mivenorTxtQuotationMark.Visible = true;
                    mivenorTxtQuotationMark.Value = model.Quotechar;
                }
                else
                {
                    mivenorCbxQuotationMark.SelectedIndex = AppConstant.OpptionQuotationMark.IndexOf(AppConstant.OpptionQuotationMark.Where(item => item.Value == model.Quotechar).FirstOrDefault());
                }
                // Set just before the start-line text and checkbox assignments, so the handlers
                // they may trigger skip a second preview request.
                _isShowByLogDetail = true;
                mivenorTxtStartLine.Value = model.Top.ToString();
                // The checkbox is the inverse of IsFisrtLineToHeader. Checked means the first line
                // is the header, as the preview grid shows it.
                checkBoxImportFile.Checked = !model.IsFisrtLineToHeader.Value;
            }
            else
            {
                model.FilePath = InputTextFilePath;
                model.Head = 100;
                model.Top = 1;
                model.Delimitedchar = AppConstant.DelimiterCharacter[6];
                model.Encode = string.Empty;
                model.Quotechar = "☘\uFE0E";
                model.IsFisrtLineToHeader = true;
            }

            await GetDataTextFile(model, isFirstLoad);
            // Cleared again after the fetch so later user edits fetch as usual.
            _isShowByLogDetail = false;
        }

        /// <summary>
        /// Calls the service for a preview and applies the result to every control. Any failure is
        /// caught here: the error is shown (unless the exception matches the suppressed cases),
        /// Next is disabled and the loading overlay is hidden, so callers never see an exception.
        /// </summary>
        private async Task GetDataTextFile(ImportTextFileReqModel model, bool isFirstLoad = false)
        {
            try
            {
                // The loading overlay is hidden again on every path below, including each catch
                // block.
                this.ParentForm.ShowLoading(true);
                // Checks the start-line text on its own, not model.Top, so the text currently in
                // the box decides whether the request goes ahead.
                if (!long.TryParse(mivenorTxtStartLine.Value, out long startLine))
                {
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                    throw new ServiceException(Languages.ResourceManager.GetString("020020-110"));
                }
                else
                {
                    // When the start line equals the last known row count, only one line remains.
                    // With the checkbox checked that case raises error 020020-036. Otherwise the
                    // checkbox is locked so it cannot be turned on.
                    if (long.Parse(mivenorTxtStartLine.Value) == MaxRows)
                    {
                        if (checkBoxImportFile.Checked)
                        {
                            btnNext.Invoke(new Action(() =>
                            {
                                btnNext.Enabled = false;
                            }));
                            throw new ServiceException(Languages.ResourceManager.GetString("020020-036"));
                        }
                        else
                        {
                            checkBoxImportFile.Invoke(new Action(() =>
                            {
                                checkBoxImportFile.Enabled = false;
                            }));
                        }
                    }
                    else
                    {
                        checkBoxImportFile.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = true;
                            checkBoxImportFile.Enabled = true;
                        }));
                    }
                }
                // The header flag sent to the service is always the inverse of the checkbox,
                // whatever the model carried in.
                model.IsDoubleQuotationMark = _countCheckQuotationMark != 0;
                model.IsFisrtLineToHeader = !checkBoxImportFile.Checked;
                var datalist = await _previewTextFileServices.GetDataInTextFile(model);
                // check file with column count greater than or equal to 65535
                if (datalist.Body?[0].Count >= 65535) throw new ServiceException(Languages.ResourceManager.GetString("020020-081"));
                // Update Load Option
                if (isFirstLoad)
                {
                    // Only on first load: the service's detected delimiter picks the matching
                    // combo index, or custom index 5 with the text filled in.
                    if (AppConstant.DelimiterCharacter.Contains(datalist.Delimitedchar))
                    {
                        for (int i = 0; i < AppConstant.DelimiterCharacter.Length; i++)
                        {
                            if (datalist.Delimitedchar == AppConstant.DelimiterCharacter[i])
                            {
                                mivenorCbxDelimiterCharacter.SelectedIndex = i;
                            }
                        }
                    }
                    else
                    {
                        mivenorCbxDelimiterCharacter.SelectedIndex = 5;
                        mivenorTxtDelimiterCharacter.Visible = true;
                        mivenorTxtDelimiterCharacter.Value = datalist.Delimitedchar;
                    }

                    // Maps the detected quote back to an index: "\"" to 1, "'" to 0, empty to 2,
                    // anything else to custom 3. This is the reverse of the mapping in
                    // GetOptionToPreview.
                    if (datalist.Quotechar == "\"")
                    {
                        mivenorCbxQuotationMark.SelectedIndex = 1;
                    }
                    else if (datalist.Quotechar == "'")
                    {
                        mivenorCbxQuotationMark.SelectedIndex = 0;
                    }
                    else if (string.IsNullOrEmpty(datalist.Quotechar))
                    {
                        mivenorCbxQuotationMark.SelectedIndex = 2;
                    }
                    else
                    {
                        mivenorCbxQuotationMark.SelectedIndex = 3;
                        mivenorTxtQuotationMark.Visible = true;
                        mivenorTxtQuotationMark.Value = datalist.Quotechar;
                    }
                }
                // The service returns the row count as a string. A non-numeric value throws here
                // and ends up in the general catch.
                MaxRows = long.Parse(datalist.MaxRows);
                ListTypeField = datalist.ListTypeColumn;
                ListFormatField = datalist.ListFormatColumn;
                btnNext.Invoke(new Action(() =>
                {
                    btnNext.Enabled = true;
                }));
                if (string.IsNullOrEmpty(mivenorTxtStartLine.Value))
                {
                    mivenorTableCsvFileData.StartLine = 1;
                    checkBoxImportFile.Invoke(new Action(() =>
                    {
                        checkBoxImportFile.Enabled = false;
                        btnNext.Enabled = false;
                    }));
                }
                else
                {
                    mivenorTableCsvFileData.StartLine = long.Parse(mivenorTxtStartLine.Value);
                    mivenorTableCsvFileData.Invoke(new Action(() =>
                    {
                        // Header names longer than 64 characters need consent. Yes shortens them
                        // and renames duplicates. No hides the loading overlay and returns the
                        // ImportForm to file selection.
                        if (FunctionUtils.IsMoreThan64Characters(datalist.Body[0]))
                        {
                            this.IsMore65ChanracterFieldName = true;
                            this.btnNext.Enabled = false;
                            if (MessageUtil.ShowConfirmMessage(
                                Languages._020020_123, "GARBERA") == DialogResult.Yes)
                            {
                                this.btnNext.Enabled = true;
                                datalist.Body[0] = FunctionUtils.CuttingTo64CharacterAndRenameDuplicatedInList(datalist.Body[0]);
                            }
                            else
                            {
                                if (ParentForm is ImportForm importForm)
                                {
                                    this.ParentForm.HideLoading();
                                    importForm.ReturnSelectFile();
                                }
                            }
                        }
                        else
                        {
                            this.IsMore65ChanracterFieldName = false;
                        }
                        // All char special, 0x include, _ to database
                        CheckSpecialReplaced.IsReplacing = false;
                        FunctionUtils.ReplaceSpecialCharactersToUnderscores(datalist.Body[0]);
                        // Each call returns the replaced list, and element i is copied back into
                        // Body[0], so the grid shows the replaced names.
                        for (int i = 0; i < FunctionUtils.ReplaceSpecialCharactersToUnderscores(datalist.Body[0]).Count; i++)
                        {
                            datalist.Body[0][i] = FunctionUtils.ReplaceSpecialCharactersToUnderscores(datalist.Body[0])[i];
                        }
                        if (CheckSpecialReplaced.IsReplacing)
                        {
                            MessageUtil.ShowInforMessage(Languages._999_999_983);
                        }
                        // All char special, 0x include, _ to database
                        mivenorTableCsvFileData.IsFirstLineHeader = checkBoxImportFile.Checked;
                        mivenorTableCsvFileData.DataSource = datalist.Body;
                    }));
                    // Selects the encoding the service reports, for example after it detects one
                    // for an empty request encoding.
                    if (!string.IsNullOrEmpty(datalist.Encode))
                    {
                        LoadCbxFileEncode(datalist.Encode);
                    }
                    mivenorLabelNameFile.Invoke(new Action(() =>
                    {
                    mivenorLabelNameFile.Text = Path.GetFileName(InputTextFilePath);
                    }));
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = true;
                    }));
                }
                // With no quote character (index 2) the line-break options collapse to
                // AppConstant.OpptionNone, otherwise OpptionLineBreak is offered.
                mivenorCbxLineBreakDelete.Invoke(new Action(() =>
                {
                    if (mivenorCbxQuotationMark.SelectedIndex == 2)
                    {
                        mivenorCbxLineBreakDelete.DataSource = AppConstant.OpptionNone;
                    }
                    else
                    {
                        mivenorCbxLineBreakDelete.DataSource = AppConstant.OpptionLineBreak;
                    }
                }));
                // The custom text boxes and their help texts are visible exactly when the custom
                // index is selected: 3 for quote, 5 for delimiter.
                mivenorTxtStartLine.Invoke(new Action(() =>
                {
                    mivenorTxtStartLine.Enabled = true;
                    checkBoxImportFile.Enabled = true;
                    mivenorTxtQuotationMark.Visible = (mivenorCbxQuotationMark.SelectedIndex == 3);
                    mivenorTxtDelimiterCharacter.Visible = (mivenorCbxDelimiterCharacter.SelectedIndex == 5);
                    rtbQuotationMark.Visible = (mivenorCbxQuotationMark.SelectedIndex == 3);
                    rtbDelimiterCharacter.Visible = (mivenorCbxDelimiterCharacter.SelectedIndex == 5);
                }));

                // Layout runs after visibility is set, because SetPositionItem stacks each control
                // under the one before it.
                this.Invoke(new Action(SetPositionItem));
                this.ParentForm.HideLoading();
            }
            catch (InvalidOperationException)
            {
                this.Invoke(new Action(() =>
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_236);
                }));
                btnNext.Invoke(new Action(() =>
                {
                    btnNext.Enabled = false;
                }));
                this.ParentForm.HideLoading();
            }
            catch (ServiceException servicesException)
            {
                this.ParentForm.HideLoading();
                // Invokes are skipped when the handle no longer exists, for example after the host
                // form has closed.
                if (this.IsHandleCreated)
                {
                    mivenorTxtStartLine.Invoke(new Action(() =>
                    {
                        mivenorTxtStartLine.Enabled = true;
                    }));
                    // For error 020020-029, Next and the checkbox are both disabled before the
                    // message appears.
                    if (servicesException.ErrorCode == "020020-029")
                    {
                        checkBoxImportFile.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = false;
                            checkBoxImportFile.Enabled = false;
                        }));
                    }
                    this.Invoke(new Action(() =>
                    {
                        MessageUtil.ShowErrorMessage(servicesException.GetMessage());
                    }));
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                }
                // These error codes close the whole ImportForm through CloseFormByChirldForm,
                // whether or not this control still has a handle.
                if (servicesException.ErrorCode == "020020-043" || servicesException.ErrorCode == "020011-001" || servicesException.ErrorCode == "050005-002" || servicesException.ErrorCode == "Data_length_exceeds_maximum")
                {
                    if (this.ParentForm is ImportForm importForm)
                    {
                        importForm.CloseFormByChirldForm(true);
                    }
                }
            }
            catch (Exception ex)
            {
                this.ParentForm.HideLoading();
                // Errors whose inner exception comes from System.Net.Sockets, or whose message is
                // one of the two stop strings, give no dialog. Next is still disabled.
                if (ex.InnerException?.Source != "System.Net.Sockets" && ex.Message != "stop api cpp" && ex.Message != "stop command cpp")
                {
                    if (this.IsHandleCreated)
                    {
                        this.Invoke(new Action(() =>
                        {
                            MessageUtil.ShowErrorMessage(Languages._001005_999);
                        }));
                        btnNext.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = false;
                        }));
                    }
                }
                else if (this.IsHandleCreated)
                {
                    btnNext.Invoke(new Action(() => btnNext.Enabled = false));
                }

            }
        }

        /// <summary>
        /// Stacks the option controls top to bottom with a 15-unit GetPixel gap. There are four
        /// layouts, one for each combination of custom delimiter (index 5) and custom quote (index
        /// 3). Each layout places only the custom boxes and help texts that are visible.
        /// </summary>
        private void SetPositionItem()
        {
            // Custom delimiter, standard quote: delimiter combo, delimiter box, delimiter help,
            // then quote combo and the rest.
            if (mivenorCbxDelimiterCharacter.SelectedIndex == 5 && mivenorCbxQuotationMark.SelectedIndex != 3)
            {
                mivenorTxtDelimiterCharacter.Location = new System.Drawing.Point(mivenorCbxDelimiterCharacter.Location.X, mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                rtbDelimiterCharacter.Location = new System.Drawing.Point(mivenorTxtDelimiterCharacter.Location.X, mivenorTxtDelimiterCharacter.Location.Y + mivenorTxtDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                mivenorCbxQuotationMark.Location = new System.Drawing.Point(rtbDelimiterCharacter.Location.X, rtbDelimiterCharacter.Location.Y + rtbDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                mivenorLabel6.Location = new System.Drawing.Point(mivenorCbxQuotationMark.Location.X, mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                mivenorTxtStartLine.Location = new System.Drawing.Point(mivenorLabel6.Location.X, mivenorLabel6.Location.Y + mivenorLabel6.Height + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new System.Drawing.Point(mivenorTxtStartLine.Location.X, mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height + FunctionUtils.GetPixel(15, this));
                // The two labels sit to the right of the checkbox, 10 pixels after it, with label3
                // placed 3 pixels below mivenorLabel1.
                mivenorLabel1.Location = new System.Drawing.Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new System.Drawing.Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
            }
            else if (mivenorCbxDelimiterCharacter.SelectedIndex != 5 && mivenorCbxQuotationMark.SelectedIndex != 3)
            {
                mivenorCbxQuotationMark.Location = new System.Drawing.Point(mivenorCbxDelimiterCharacter.Location.X, mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                mivenorLabel6.Location = new System.Drawing.Point(mivenorCbxQuotationMark.Location.X, mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                mivenorTxtStartLine.Location = new System.Drawing.Point(mivenorLabel6.Location.X, mivenorLabel6.Location.Y + mivenorLabel6.Height + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new System.Drawing.Point(mivenorTxtStartLine.Location.X, mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height + FunctionUtils.GetPixel(15, this));
                mivenorLabel1.Location = new System.Drawing.Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new System.Drawing.Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
            }
            else if (mivenorCbxDelimiterCharacter.SelectedIndex != 5 && mivenorCbxQuotationMark.SelectedIndex == 3)
            {
                mivenorCbxQuotationMark.Location = new System.Drawing.Point(mivenorCbxDelimiterCharacter.Location.X, mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                mivenorTxtQuotationMark.Location = new System.Drawing.Point(mivenorCbxQuotationMark.Location.X, mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                rtbQuotationMark.Location = new System.Drawing.Point(mivenorTxtQuotationMark.Location.X, mivenorTxtQuotationMark.Location.Y + mivenorTxtQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                mivenorLabel6.Location = new System.Drawing.Point(rtbQuotationMark.Location.X, rtbQuotationMark.Location.Y + rtbQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                mivenorTxtStartLine.Location = new System.Drawing.Point(mivenorLabel6.Location.X, mivenorLabel6.Location.Y + mivenorLabel6.Height + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new System.Drawing.Point(mivenorTxtStartLine.Location.X, mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height + FunctionUtils.GetPixel(15, this));
                mivenorLabel1.Location = new System.Drawing.Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new System.Drawing.Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
            }
            else
            {
                mivenorTxtDelimiterCharacter.Location = new System.Drawing.Point(mivenorCbxDelimiterCharacter.Location.X, mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                rtbDelimiterCharacter.Location = new System.Drawing.Point(mivenorTxtDelimiterCharacter.Location.X, mivenorTxtDelimiterCharacter.Location.Y + mivenorTxtDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                mivenorCbxQuotationMark.Location = new System.Drawing.Point(rtbDelimiterCharacter.Location.X, rtbDelimiterCharacter.Location.Y + rtbDelimiterCharacter.Height + FunctionUtils.GetPixel(15, this));
                mivenorTxtQuotationMark.Location = new System.Drawing.Point(mivenorCbxQuotationMark.Location.X, mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                rtbQuotationMark.Location = new System.Drawing.Point(mivenorTxtQuotationMark.Location.X, mivenorTxtQuotationMark.Location.Y + mivenorTxtQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                mivenorLabel6.Location = new System.Drawing.Point(rtbQuotationMark.Location.X, rtbQuotationMark.Location.Y + rtbQuotationMark.Height + FunctionUtils.GetPixel(15, this));
                mivenorTxtStartLine.Location = new System.Drawing.Point(mivenorLabel6.Location.X, mivenorLabel6.Location.Y + mivenorLabel6.Height + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new System.Drawing.Point(mivenorTxtStartLine.Location.X, mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height + FunctionUtils.GetPixel(15, this));
                mivenorLabel1.Location = new System.Drawing.Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new System.Drawing.Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
            }
        }

        /// <summary>
        /// Selects every encoding entry whose Value equals encode, so if several match, the last
        /// one wins. Invoke runs synchronously, so the captured i is still the matching index when
        /// the delegate runs.
        /// </summary>
        private void LoadCbxFileEncode(string encode)
        {
            for (int i = 0; i < AppConstant.OpptionEncoding.Count; i++)
            {
                if (AppConstant.OpptionEncoding[i].Value.Equals(encode))
                {
                    mivenorCbxEncodeCharacter.Invoke(new Action(() =>
                    {
                    mivenorCbxEncodeCharacter.SelectedIndex = i;
                    }));
                }
            }
        }
        /// <summary>
        /// lấy option từ form
        /// </summary>
        private void GetOptionToPreview()
        {
            // If nothing is selected (SelectedIndex -1), no entry matches and FileEncode keeps its
            // earlier value.
            for (int i = 0; i < AppConstant.OpptionEncoding.Count; i++)
            {
                if (mivenorCbxEncodeCharacter.SelectedIndex == i)
                {
                    FileEncode = AppConstant.OpptionEncoding[i].Value;
                }
            }
            for (int i = 0; i < AppConstant.DelimiterCharacter.Length; i++)
            {
                // The result depends only on the selected index, not on i. Index 5 takes the
                // free-text value, any other index indexes DelimiterCharacter directly.
                if (mivenorCbxDelimiterCharacter.SelectedIndex == 5)
                {
                    DelimiterCharater = mivenorTxtDelimiterCharacter.Value;
                }
                else
                {
                    DelimiterCharater = AppConstant.DelimiterCharacter[mivenorCbxDelimiterCharacter.SelectedIndex];
                }
            }

            // Index 0 gives a single quote, 1 a double quote, 2 an empty string, and 3 the custom
            // text. Any other index leaves QuotationMark unchanged.
            if (mivenorCbxQuotationMark.SelectedIndex == 0)
            {
                QuotationMark = "'";
            }
            else if (mivenorCbxQuotationMark.SelectedIndex == 1)
            {
                QuotationMark = "\"";
            }
            else if (mivenorCbxQuotationMark.SelectedIndex == 2)
            {
                QuotationMark = string.Empty;
            }
            else if (mivenorCbxQuotationMark.SelectedIndex == 3)
            {
                QuotationMark = mivenorTxtQuotationMark.Value;
            }

            // The checkbox is inverted here in the same way as in GetDataTextFile.
            IsFisrtLineToHeader = !checkBoxImportFile.Checked;
            // An empty start-line box defaults to 1. Otherwise the digits-only, nine-character box
            // parses without error.
            StartLine = 1;
            if (!string.IsNullOrEmpty(mivenorTxtStartLine.Value))
            {
                StartLine = long.Parse(mivenorTxtStartLine.Value);
            }
        }

        /// <summary>
        /// async void because it is the encoding combo's callback. GetDataTextFile catches its own
        /// errors, so nothing escapes this method.
        /// </summary>
        private async void OnChangeEncode()
        {
            GetOptionToPreview();
            ImportTextFileReqModel model = new()
            {
                FilePath = InputTextFilePath,
                Head = 100,
                Top = StartLine,
                Delimitedchar = DelimiterCharater,
                Encode = FileEncode,
                Quotechar = QuotationMark,
                IsFisrtLineToHeader = IsFisrtLineToHeader
            };
            await GetDataTextFile(model);
            IsUserChangeOption = true;
        }

        private async void OnChangeDelimiterCharacter()
        {
            // Layout and visibility update first, so the custom box appears even when the early
            // return below is taken.
            SetPositionItem();
            mivenorTxtDelimiterCharacter.Visible = (mivenorCbxDelimiterCharacter.SelectedIndex == 5);
            rtbDelimiterCharacter.Visible = (mivenorCbxDelimiterCharacter.SelectedIndex == 5);
            // Stops while any custom field that needs a value is empty. Next stays disabled until
            // the text box's Debounce path starts a preview.
            if ((mivenorCbxDelimiterCharacter.SelectedIndex == 5 && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value)) || (mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)))
            {
                btnNext.Enabled = false;
                return;
            }
            GetOptionToPreview();
            ImportTextFileReqModel model = new()
            {
                FilePath = InputTextFilePath,
                Head = 100,
                Top = StartLine,
                Delimitedchar = DelimiterCharater,
                Encode = FileEncode,
                Quotechar = QuotationMark,
                IsFisrtLineToHeader = IsFisrtLineToHeader
            };
            // The custom value is written into the model again. Custom with an empty box never
            // gets this far because of the check above.
            if (!String.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value) && mivenorCbxDelimiterCharacter.SelectedIndex == 5)
            {
                model.Delimitedchar = mivenorTxtDelimiterCharacter.Value;
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }
            else if (mivenorCbxDelimiterCharacter.SelectedIndex != 5)
            {
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }
        }

        private async void OnChangeQuotationMark()
        {
            SetPositionItem();
            if (mivenorCbxQuotationMark.SelectedIndex == 3)
            {
                mivenorTxtQuotationMark.Visible = true;
                rtbQuotationMark.Visible = true;
            }
            else
            {
                mivenorTxtQuotationMark.Visible = false;
                rtbQuotationMark.Visible = false;
            }

            // Here the delimiter check uses the box's visibility, not the combo index, to decide
            // whether an empty custom delimiter blocks the request.
            if ((mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)) || (mivenorTxtDelimiterCharacter.Visible && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value)))
            {
                btnNext.Enabled = false;
                return;
            }

            // Same line-break data source rule as in GetDataTextFile, applied before the fetch.
            if (mivenorCbxQuotationMark.SelectedIndex == 2)
            {
                mivenorCbxLineBreakDelete.DataSource = AppConstant.OpptionNone;
            }
            else
            {
                mivenorCbxLineBreakDelete.DataSource = AppConstant.OpptionLineBreak;
            }

            GetOptionToPreview();
            ImportTextFileReqModel model = new()
            {
                FilePath = InputTextFilePath,
                Head = 100,
                Top = StartLine,
                Delimitedchar = DelimiterCharater,
                Encode = FileEncode,
                Quotechar = QuotationMark,
                IsFisrtLineToHeader = IsFisrtLineToHeader
            };
            if (!String.IsNullOrEmpty(mivenorTxtQuotationMark.Value) && mivenorCbxQuotationMark.SelectedIndex == 3)
            {
                model.Quotechar = mivenorTxtQuotationMark.Value;
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }
            else if (mivenorCbxQuotationMark.SelectedIndex != 3)
            {
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }
        }

        /// <summary>
        /// Uses the same empty-custom-field guard and _isShowByLogDetail check as
        /// CheckBoxImportFile_CheckedChanged.
        /// </summary>
        private async void CheckBoxStartLine_CheckedChanged(object sender, EventArgs e)
        {
            if (mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value) || (mivenorTxtDelimiterCharacter.Visible && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value) || (mivenorTxtQuotationMark.Visible && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value))))
            {
                btnNext.Enabled = false;
                return;
            }
            if (!_isShowByLogDetail)
            {
                GetOptionToPreview();
                ImportTextFileReqModel model = new()
                {
                    FilePath = InputTextFilePath,
                    Head = 100,
                    Top = StartLine,
                    Delimitedchar = DelimiterCharater,
                    Encode = FileEncode,
                    Quotechar = QuotationMark,
                    IsFisrtLineToHeader = IsFisrtLineToHeader
                };
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }
            _isShowByLogDetail = false;
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            // Options are read again before notifying the owner, so the properties match the
            // controls even if the last preview failed.
            GetOptionToPreview();
            NextClickEvent?.Invoke();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            CancelClickEvent?.Invoke();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://portal.example/"
            });
        }

        private void ValidateNumber(object sender, KeyPressEventArgs e)
        {
            // prevent text paste
            if (e.KeyChar == (char)22)
            {
                e.Handled = true;
            }
            // only allow control & digits
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The handler is detached while Checked is set to true, so the initial state does not
        /// start a preview before any file options exist. It is attached again afterwards.
        /// </summary>
        private void MIVENORPreviewTextFile_Load(object sender, EventArgs e)
        {
            linkLabel2.Visible = false;
            checkBoxImportFile.CheckedChanged -= CheckBoxImportFile_CheckedChanged;
            checkBoxImportFile.Checked = true;
            checkBoxImportFile.CheckedChanged += CheckBoxImportFile_CheckedChanged;
        }

        /// <summary>
        /// Header toggle: re-fetches the preview with the inverted header flag, unless a custom
        /// field is empty or GetDataForm is restoring saved options.
        /// </summary>
        private async void CheckBoxImportFile_CheckedChanged(object sender, EventArgs e)
        {
            if (mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value) || (mivenorTxtDelimiterCharacter.Visible && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value) || (mivenorTxtQuotationMark.Visible && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value))))
            {
                btnNext.Enabled = false;
                return;
            }
            if (!_isShowByLogDetail)
            {
                GetOptionToPreview();
                ImportTextFileReqModel model = new()
                {
                    FilePath = InputTextFilePath,
                    Head = 100,
                    Top = StartLine,
                    Delimitedchar = DelimiterCharater,
                    Encode = FileEncode,
                    Quotechar = QuotationMark,
                    IsFisrtLineToHeader = IsFisrtLineToHeader
                };
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }
            _isShowByLogDetail = false;
        }
    }
}
