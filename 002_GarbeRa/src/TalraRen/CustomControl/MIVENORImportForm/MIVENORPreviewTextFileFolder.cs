/*
 * Previews one text file picked from a folder as a table and lets the user tune how it is read:
 * encoding, delimiter, quote character, start line and two checkboxes. Option changes share one
 * path. GetOptionToPreview copies the control state into the public option properties, a handler
 * builds an ImportTextFileReqModel from them, and GetDataTextFile sends it to
 * IImportTextFileService, checks the reply and fills mivenorTableCsvFileData on the UI thread. The
 * host sets FolderSource and FilesInFolder before Load, may call GetDataForm to push saved options
 * in, and reads the option properties once NextClickEvent fires. _isShowByLogDetail and
 * _flagLoadFirstTime stop control changes made by code from starting extra previews.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Forms;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.UIExtension;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    /// <summary>
    /// Prevew data with csv file type
    /// </summary>
    public partial class MIVENORPreviewTextFileFolder : UserControl
    {
        /// <summary>
        /// Set by GetDataForm while it writes saved options into the controls. The start-line,
        /// checkbox and file-list handlers skip their own fetch while it is true and then clear it.
        /// Only the first handler that sees it is suppressed; GetDataForm also clears it after its
        /// own request.
        /// </summary>
        private bool _isShowByLogDetail;
        /// <summary>
        /// Read only in GetDataTextFile: a nonzero count sends IsDoubleQuotationMark = true in the
        /// request, and zero sends false.
        /// </summary>
        private int _countCheckQuotationMark;

        /// <summary>
        /// Action next click
        /// </summary>
        public Action NextClickEvent { get; set; }

        /// <summary>
        /// Action cancel click
        /// </summary>
        public Action CancelClickEvent { get; set; }

        /// <summary>
        /// File path
        /// </summary>
        public string InputTextFilePath { get; set; }

        /// <summary>
        /// Folder path
        /// </summary>
        public string FolderSource { get; set; }

        /// <summary>
        /// List type field
        /// </summary>
        public List<string> ListTypeField { get; set; }

        /// <summary>
        /// List format field
        /// </summary>
        public List<string> ListFormatField { get; set; }

        /// <summary>
        /// List field show in preview page
        /// </summary>
        public List<string> FieldShow { get; set; }


        /// <summary>
        /// Gets or sets the add decimal points.
        /// </summary>
        /// <value>The add decimal points.</value>
        public List<int> DecimalDigits { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets the chose file name.
        /// </summary>
        /// <value>The chose file name.</value>
        public string ChoseFileName { get; set; }
        /// <summary>
        /// Row indicating last row of file
        /// </summary>
        public long MaxRows { get; set; }

        /// <summary>
        /// Flag indicating user change Option value in preview form
        /// </summary>
        public bool IsUserChangeOption { get; set; }

        /// <summary>
        /// Flag load List Combobox First Time
        /// </summary>
        private bool _flagLoadFirstTime = true;

        /// <summary>
        /// Check more 64 character
        /// </summary>
        public bool IsMore65ChanracterFieldName { get; set; }

        /// <summary>
        /// gets data table previews
        /// </summary>
        public DataTable DataTablePreview => mivenorTableCsvFileData.DataTablePreview.Copy();

        /// <summary>
        /// Gets or sets files in folder.
        /// </summary>
        /// <value>The files in folder.</value>
        public List<TableFolderInfo> FilesInFolder { get; set; }

        /// <summary>
        /// Resolved once in the constructor. GetDataTextFile is the only caller here; it awaits
        /// GetDataInTextFile once per preview.
        /// </summary>
        private readonly IImportTextFileService _previewTextFileServices;
        /// <summary>
        /// One instance is shared by the start-line, delimiter and quote text boxes through
        /// Debounce, so edits in any of them go through the same Debouncer.
        /// </summary>
        private readonly Debouncer _debouncer = new Debouncer();

        /// <summary>
        /// Gets or sets the insert columns index.
        /// </summary>
        /// <value>The insert columns index.</value>
        public List<int> InsertColumnsIndex { get; set; }

        /// <summary>
        /// Ifile encode
        /// </summary>
        public string FileEncode { get; set; }

        /// <summary>
        /// Option delimiterCharater
        /// </summary>
        public string DelimiterCharater { get; set; }

        /// <summary>
        /// Option quotationMark
        /// </summary>
        public string QuotationMark { get; set; }

        /// <summary>
        /// Option startLine
        /// </summary>
        public long StartLine { get; set; }

        /// <summary>
        /// Option AllChar
        /// </summary>
        public bool AllChar { get; set; }

        /// <summary>
        /// Option IsFisrtLineToHeader
        /// </summary>
        public bool IsFisrtLineToHeader { get; set; }

        /// <summary>
        /// Option Copy Source
        /// </summary>
        public bool IsKeepSourceColumn { get; set; } = true;

        /// <summary>
        /// Option IsDoubleQuotationMarkByPython
        /// </summary>
        public bool IsDoubleQuotationMarkByPython { get; set; }

        /// <summary>
        /// Option IsBaseFileEnabled
        /// </summary>
        public bool IsBaseFileEnabled { get; set; }

        ///<summary>
        ///Save mapping column name, so that we can rejoin columns when appending
        ///<summary>
        ///Key is preview column name
        ///Value is preview source column name
        ///<summary>
        public Dictionary<string, string> MappingColumnName = new Dictionary<string, string>();

        /// <summary>
        /// Constructor
        /// </summary>
        public MIVENORPreviewTextFileFolder()
        {
            // Must run first, because SetingInit and every later line use controls that
            // InitializeComponent creates.
            InitializeComponent();
            // Resolved from the shared service provider, since the control's constructor takes no
            // arguments.
            _previewTextFileServices = GarbeRa.Services.Core.ServiceProvider.GetService<IImportTextFileService>();
            // Binds the option combo boxes, wires their callbacks and sets the starting selections
            // before the control is shown.
            SetingInit();
            // The line-break combo stays hidden, though GetDataTextFile and OnChangeQuotationMark
            // still swap its DataSource.
            mivenorCbxLineBreakDelete.Visible = false;
        }

        /// <summary>
        /// Seting Init All MIVENORTextBoxGroup, MIVENORGroupbox, MIVENORCombobox , MIVENORLabel
        /// </summary>
        public void SetingInit()
        {
            // Hidden from the start; linkLabel2_LinkClicked is the only code that acts on it.
            linkLabel2.Visible = false;
            // Only allow numbers for TextBoxStartLine
            mivenorTxtStartLine.IsTextBoxInImportForm = true;
            // ValidateNumber filters each keystroke, so typed start-line text holds only digits
            // and control keys.
            mivenorTxtStartLine.OnTextBoxKeyPress = ValidateNumber;

            //CbxDelimiterCharacter
            mivenorCbxDelimiterCharacter.DataSource = AppConstant.OpptionDelimiterCharacter;
            // Starts on index 5, the entry for which GetOptionToPreview reads the delimiter from
            // mivenorTxtDelimiterCharacter instead of AppConstant.DelimiterCharacter.
            mivenorCbxDelimiterCharacter.SelectedIndex = 5;

            //CbxQuotationMark
            mivenorCbxQuotationMark.DataSource = AppConstant.OpptionQuotationMark;
            // Starts on index 2, which GetOptionToPreview turns into an empty quote string.
            mivenorCbxQuotationMark.SelectedIndex = 2;

            //CbxFileEncoding
            mivenorCbxEncodeCharacter.DataSource = AppConstant.OpptionEncoding;

            // The group box captions come from the localized resources and replace the captions
            // set in the designer.
            mivenorCbxEncodeCharacter.GroupBoxName = GarbeRa.UI.Properties.Languages.Common_CharacterEncoding;
            mivenorCbxDelimiterCharacter.GroupBoxName = GarbeRa.UI.Properties.Languages.Common_DelimiterCharacter;
            mivenorCbxLineBreakDelete.GroupBoxName = GarbeRa.UI.Properties.Languages.Common_DeleteLineBreak;
            mivenorCbxQuotationMark.GroupBoxName = GarbeRa.UI.Properties.Languages.Common_QuotationMark;


            // CbxDelimiterCharacter Event
            mivenorCbxDelimiterCharacter.ChangeSelectedItemCommittedClick = OnChangeDelimiterCharacter;
            // CbxQuotationMark Event
            mivenorCbxQuotationMark.ChangeSelectedItemCommittedClick = OnChangeQuotationMark;
            // CbxEncode Event
            mivenorCbxEncodeCharacter.ChangeSelectedItemClick = OnChangeEncode;

            // The custom delimiter and custom quote boxes accept one character each.
            mivenorTxtDelimiterCharacter.MaxLength = 1;

            mivenorTxtQuotationMark.MaxLength = 1;

            // All three text boxes share Debounce as their change callback. Any edit therefore
            // disables Next and the header checkbox until the debounced work enables them again.
            mivenorTxtDelimiterCharacter.TextChangeEvent = Debounce;
            mivenorTxtQuotationMark.TextChangeEvent = Debounce;
            mivenorTxtStartLine.TextChangeEvent = Debounce;
            // With nine digits the largest typed start line is 999999999, well inside long. The
            // long.Parse calls in OnchangeText, GetDataTextFile and GetOptionToPreview therefore
            // do not overflow on typed input.
            mivenorTxtStartLine.MaxLength = 9;

            //Language Chose
            rtbQuotationMark.Text = GarbeRa.UI.Properties.Languages.Common_Import_Custome;
            // Both rich text boxes show localized hint texts, and the blocks below colour a fixed
            // slice of each text red.
            rtbDelimiterCharacter.Text = GarbeRa.UI.Properties.Languages.Common_Import_CustomeDelimiterChar;
            //Add color for letter 

            if (AppSettingUtils.Language == "ja")
            {
                // The offsets and lengths are fixed for each language and index into the localized
                // strings. Editing those resource texts can shift which characters turn red.
                rtbQuotationMark.SelectionStart = 33;
                rtbQuotationMark.SelectionLength = 5;
                rtbQuotationMark.SelectionColor = Color.Red;

                rtbDelimiterCharacter.SelectionStart = 32;
                rtbDelimiterCharacter.SelectionLength = 5;
                rtbDelimiterCharacter.SelectionColor = Color.Red;
            }
            else
            {
                // Every language other than Japanese uses start 39 and length 19 for both hints.
                rtbQuotationMark.SelectionStart = 39;
                rtbQuotationMark.SelectionLength = 19;
                rtbQuotationMark.SelectionColor = Color.Red;

                rtbDelimiterCharacter.SelectionStart = 39;
                rtbDelimiterCharacter.SelectionLength = 19;
                rtbDelimiterCharacter.SelectionColor = Color.Red;
            }

            // A hint is shown only while its combo sits on the custom entry. GetDataTextFile and
            // the two combo callbacks switch the hints on and off.
            rtbQuotationMark.Visible = false;
            rtbDelimiterCharacter.Visible = false;

            // Turns off the text box's built-in shortcuts for the start line; the key filter in
            // ValidateNumber works alongside this.
            mivenorTxtStartLine.IsTextBoxShortcutsEnabled = false;
        }

        /// <summary>
        /// Shared change callback of the three text boxes. It locks Next and the header checkbox at
        /// once, then hands the rest to _debouncer with the arguments 500 and 10. That work does
        /// one of two things. If the parent FolderImportForm has _isFirstPrevewByLog set, it only
        /// refreshes the option properties. Otherwise it runs OnchangeText, which validates the
        /// input and fetches a new preview.
        /// </summary>
        private void Debounce()
        {
            // Invoke runs the block on the thread that owns btnNext and waits until it finishes.
            btnNext.Invoke(new Action(() =>
            {
                //Button
                btnNext.Enabled = false;
                checkBoxImportFile.Enabled = false;
            }));
            _debouncer.Debounce(async () =>
                {
                    // Locks the start-line box during the debounced work. OnchangeText,
                    // GetDataTextFile or the branch below unlock it again.
                    if (mivenorTxtStartLine.Value != string.Empty || mivenorTxtStartLine.Value != "0") mivenorTxtStartLine.Invoke(new Action(() => { mivenorTxtStartLine.Enabled = false; }));
                    // ParentForm is cast to FolderImportForm only to read its _isFirstPrevewByLog
                    // flag.
                    var mainForm = ParentForm as FolderImportForm;
                    // In this case the options are copied into the properties, and no request is
                    // sent to the service.
                    if ( mainForm._isFirstPrevewByLog)
                    {
                        checkBoxImportFile.Invoke(new Action(() => { mivenorTxtStartLine.Enabled = true; }));
                        GetOptionToPreview();
                    }
                    else
                    {
                        // Otherwise the text is validated and, if it is usable, a new preview is
                        // requested.
                        await OnchangeText();
                    }
                }
                , 500, 10);
        }

        /// <summary>
        /// Validates the start line and the custom delimiter and quote boxes, then fetches a new
        /// preview built from the current options. A non-numeric, empty or zero start line, or an
        /// empty custom entry, leaves Next and the header checkbox disabled, and the service is not
        /// called.
        /// </summary>
        private async Task OnchangeText()
        {
            // Non-numeric text, including an empty box, cannot be a line number. Next and the
            // checkbox stay locked, only the start-line box is unlocked, and nothing is fetched.
            if (!long.TryParse(mivenorTxtStartLine.Value, out _))
            {
                checkBoxImportFile.Invoke(new Action(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                    mivenorTxtStartLine.Enabled = true;
                }));
                return;
            }
            else
            {
                btnNext.Invoke(new Action(() =>
                {
                    //Button
                    btnNext.Enabled = true;
                    checkBoxImportFile.Enabled = true;
                    // Writing the parsed value back normalizes the text. For example "007" becomes
                    // "7", and "000" becomes "0", which the next check then rejects.
                    mivenorTxtStartLine.Value = long.Parse(mivenorTxtStartLine.Value) + "";
                }));
            }

            // A start line of 0, or a custom delimiter (index 5) or custom quote (index 3) left
            // empty, makes the request unusable. In that case the start line is cleared so the
            // user must type it again. For example, typing "0" passes the parse above but empties
            // the box here.
            if ((string.IsNullOrEmpty(mivenorTxtStartLine.Value))
                || long.Parse(mivenorTxtStartLine.Value) == 0
                || (mivenorCbxDelimiterCharacter.SelectedIndex == 5 && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value))
                || (mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)))
            {
                checkBoxImportFile.Invoke(new Action(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                    mivenorTxtStartLine.Enabled = true;
                    mivenorTxtStartLine.Value = string.Empty;
                }));
            }
            else
            {
                // Skipped once after GetDataForm writes saved options, because GetDataForm sends
                // its own request. The flag is cleared either way.
                if (!_isShowByLogDetail)
                {
                    GetOptionToPreview();
                    // Head is fixed at 100 and Top carries the start line. FilePath joins
                    // FolderSource and the chosen file name with a backslash.
                    var model = new ImportTextFileReqModel
                    {
                        FilePath = FolderSource + "\\" + ChoseFileName,
                        Head = 100,
                        Top = StartLine,
                        Delimitedchar = DelimiterCharater,
                        Encode = FileEncode,
                        Quotechar = QuotationMark,
                        IsFisrtLineToHeader = IsFisrtLineToHeader,
                        IsKeepSourceColumn = IsKeepSourceColumn,
                        FolderPath = FolderSource,
                        ProjectPath = AppSettingUtils.LastProjectInfo.Path
                    };
                    await GetDataTextFile(model);
                    // Set after the awaited fetch whether the preview succeeded or showed an
                    // error, because GetDataTextFile catches its expected failures itself.
                    IsUserChangeOption = true;
                }
                _isShowByLogDetail = false;
            }
        }

        /// <summary>
        /// ONLY ALLOW NUMBER When press
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyPressEventArgs"/> instance containing the event data.</param>
        private void ValidateNumber(object sender, KeyPressEventArgs e)
        {
            // Character code 22 is blocked explicitly because it is a control character, and the
            // check below would let it through.
            if ((int)e.KeyChar == 22)
            {
                e.Handled = true;
            }

            // Any other key passes only if it is a control character such as Backspace or a digit.
            // Letters, signs and punctuation are swallowed.
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
                e.Handled = true;
        }

        /// <summary>
        /// Gets the data form.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="isFirstLoad">if set to <c>true</c> [is first load].</param>
        /// <returns>Task.</returns>
        public async Task GetDataForm(ImportTextFileReqModel model, bool isFirstLoad = false)
        {
            // A non-empty Encode is taken as saved options. Its encoding, delimiter, quote, start
            // line and checkbox states are pushed into the controls. An empty Encode instead fills
            // the model with the same defaults cbxFileList_SelectedIndexChanged uses. In both
            // cases the chosen file is selected and exactly one preview is fetched with the given
            // isFirstLoad.
            if (!string.IsNullOrEmpty(model.Encode))
            {
                // Finds the encoding entry whose Value equals model.Encode and selects that
                // entry's position in the list.
                mivenorCbxEncodeCharacter.SelectedIndex = AppConstant.OpptionEncoding.IndexOf(
                                                          AppConstant.OpptionEncoding.Where(item => item.Value == model.Encode)
                                                              .FirstOrDefault());

                // A delimiter absent from AppConstant.DelimiterCharacter selects custom entry 5
                // and shows the character in the text box. A known delimiter selects its own array
                // index, so the combo list and that array must keep the same order.
                if (Array.FindIndex(AppConstant.DelimiterCharacter, row => row == model.Delimitedchar) == -1)
                {
                    mivenorCbxDelimiterCharacter.SelectedIndex = 5;
                    mivenorTxtDelimiterCharacter.Visible = true;
                    mivenorTxtDelimiterCharacter.Value = model.Delimitedchar;
                }
                else
                {
                    mivenorCbxDelimiterCharacter.SelectedIndex = Array.FindIndex(AppConstant.DelimiterCharacter,
                        row => row == model.Delimitedchar);
                }


                // The quote follows the same rule. An unknown character selects custom entry 3 and
                // fills the text box; a known one selects the matching OpptionQuotationMark entry.
                if (AppConstant.OpptionQuotationMark.IndexOf(
                        AppConstant.OpptionQuotationMark.Where(item => item.Value == model.Quotechar)
                            .FirstOrDefault()) == -1)
                {
                    mivenorCbxQuotationMark.SelectedIndex = 3;
                    mivenorTxtQuotationMark.Visible = true;
                    mivenorTxtQuotationMark.Value = model.Quotechar;
                }
                else
                {
                    mivenorCbxQuotationMark.SelectedIndex = AppConstant.OpptionQuotationMark.IndexOf(AppConstant.OpptionQuotationMark.Where(item => item.Value == model.Quotechar).FirstOrDefault());
                }

                // Raised before the start line and header checkbox are written, so the handlers
                // those writes can trigger skip their own fetch.
                _isShowByLogDetail = true;
                mivenorTxtStartLine.Value = model.Top.ToString();
                // The checkbox holds the inverse of IsFisrtLineToHeader, the same way
                // GetOptionToPreview and GetDataTextFile read it back. Reading .Value throws if
                // the saved flag is null.
                checkBoxImportFile.Checked = !model.IsFisrtLineToHeader.Value;
                checkBoxAddSource.Checked = model.IsKeepSourceColumn.Value;
            }
            else
            {
                //Get default option when user not log detail
                model.FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString();
                model.Head = 100;
                model.Top = 1;
                model.Delimitedchar = AppConstant.DelimiterCharacter[6];
                model.Encode = string.Empty;
                model.Quotechar = "☘\uFE0E";
                model.IsFisrtLineToHeader = true;
                model.IsKeepSourceColumn = true;
                model.FolderPath = FolderSource;
                model.ProjectPath = AppSettingUtils.LastProjectInfo.Path;
            }

            // The file is selected before the fetch. Before the first preview has finished,
            // _flagLoadFirstTime keeps the list's change handler from starting another preview
            // here.
            cbxFileList.SelectedItem = ChoseFileName;

            await GetDataTextFile(model, isFirstLoad);
            // Cleared again in case no handler used the flag.
            _isShowByLogDetail = false;
        }

        /// <summary>
        /// Gets the data text file.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="isFirstLoad">if set to <c>true</c> [is first load].</param>
        /// <returns>Task.</returns>
        private async Task GetDataTextFile(ImportTextFileReqModel model, bool isFirstLoad = false)
        {
            // Central preview fetch used by every handler. It checks the start line against the
            // previous MaxRows and calls the service. It refuses a reply whose first row has 65535
            // or more cells, and on a first load it syncs the delimiter and quote combos to the
            // reply. It then checks the start line against the new MaxRows. On the UI thread it
            // trims or rejects header names over 64 characters, replaces special characters and
            // binds the rows. Errors appear as messages and leave Next disabled. Only unexpected
            // exceptions outside the socket and stop cases are rethrown.
            try
            {
                // Shows a loading indicator on the parent form. The success path and each catch
                // block hide it again.
                UIExtension.ShowLoading(ParentForm);
                if (!long.TryParse(mivenorTxtStartLine.Value, out _))
                {
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                    // Raised with resource 020020-110 and handled by the ServiceException branch
                    // below, which shows the message.
                    throw new ServiceException(GarbeRa.UI.Properties.Languages.ResourceManager.GetString("020020-110"));
                }

                #region ErrorNumber

                if (long.Parse(mivenorTxtStartLine.Value) == MaxRows)
                {
                    if (checkBoxImportFile.Checked)
                    {
                        btnNext.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = false;
                        }));
                        throw new ServiceException(GarbeRa.UI.Properties.Languages.ResourceManager.GetString("020020-036"));
                    }
                    checkBoxImportFile.Invoke(new Action(() =>
                    {
                        checkBoxImportFile.Enabled = false;
                    }));
                }
                else
                {
                    // Any other start line re-enables Next and the checkbox before the request is
                    // sent.
                    checkBoxImportFile.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = true;
                        checkBoxImportFile.Enabled = true;
                    }));
                }
                #endregion
                model.IsDoubleQuotationMark = _countCheckQuotationMark != 0 ? true : false;
                // Both flags are taken from the checkboxes at this point, which overrides whatever
                // the caller put in the model.
                model.IsFisrtLineToHeader = !checkBoxImportFile.Checked;
                model.IsKeepSourceColumn = checkBoxAddSource.Checked;
                // The service call is awaited, and the controls touched after it are reached
                // through Invoke.
                var data = await _previewTextFileServices.GetDataInTextFile(model);

                var datalist = data;



                // A first row of 65535 or more cells is refused with 020020-081. A null Body skips
                // this test.
                if (datalist.Body != null && datalist.Body[0].Count >= 65535)
                {
                    throw new ServiceException(GarbeRa.UI.Properties.Languages.ResourceManager.GetString("020020-081"));

                }

                if (isFirstLoad)
                {


                    // On a first load the delimiter combo follows the reply's delimiter. A listed
                    // delimiter selects its index; anything else selects custom entry 5 and shows
                    // the character.
                    if (AppConstant.DelimiterCharacter.Contains(datalist.Delimitedchar))
                    {
                        // The loop sets the index on every match, so if a value were listed twice
                        // the last index would win.
                        for (var i = 0; i < AppConstant.DelimiterCharacter.Length; i++)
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

                    // Quote mapping from the reply: a double quote gives 1, a single quote 0, and
                    // null or empty gives 2. Any other string gives custom entry 3 with the text
                    // box showing it. These positions mirror the switch in GetOptionToPreview.
                    if (datalist.Quotechar == "\"")
                    {
                        mivenorCbxQuotationMark.SelectedIndex = 1;
                    }
                    else if (datalist.Quotechar == "'")
                    {
                        mivenorCbxQuotationMark.SelectedIndex = 0;
                    }
                    else if (String.IsNullOrEmpty(datalist.Quotechar))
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

                // A second check against the fresh row count. With the box checked, a start line
                // equal to the file's MaxRows is refused with 020020-036. datalist.MaxRows is a
                // string and is parsed as a long here and below.
                if (checkBoxImportFile.Checked && model.Top == long.Parse(datalist.MaxRows))
                {
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                    throw new ServiceException(GarbeRa.UI.Properties.Languages.ResourceManager.GetString("020020-036"));

                }

                // Stored so that the next call's first check uses this reply's row count. The type
                // and format lists are kept in the public properties.
                MaxRows = long.Parse(datalist.MaxRows);
                ListTypeField = datalist.ListTypeColumn;
                ListFormatField = datalist.ListFormatColumn;
                btnNext.Invoke(new Action(() =>
                   {
                       btnNext.Enabled = true;
                   }));

                // An empty start line resets the table's start line to 1 and disables Next and the
                // checkbox, without binding new rows.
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
                    // Table rows are numbered from the typed start line.
                    mivenorTableCsvFileData.StartLine = long.Parse(mivenorTxtStartLine.Value);

                    mivenorTableCsvFileData.Invoke(new Action(() =>
                    {
                        // Header names longer than 64 characters need the user's confirmation. Yes
                        // cuts each name to its first 64 characters, so a 70-character name keeps
                        // characters 1 to 64. No hides the table and returns from this lambda
                        // only, so the steps after it still run and the check further down then
                        // disables Next.
                        if (FunctionUtils.IsMoreThan64Characters(datalist.Body[0]))
                        {
                            // IsMore65ChanracterFieldName records whether any header name was too
                            // long, whatever the user answered.
                            IsMore65ChanracterFieldName = true;
                            btnNext.Enabled = false;

                            if (MessageUtil.ShowConfirmMessage(GarbeRa.UI.Properties.Languages._020020_123, "GARBERA") == DialogResult.Yes)
                            {
                                btnNext.Enabled = true;

                                for (var i = 0; i < datalist.Body[0].Count; i++)
                                {

                                    if (datalist.Body[0][i].Length > 64)
                                    {
                                        datalist.Body[0][i] = datalist.Body[0][i].Substring(0, 64);
                                    }
                                }
                            }
                            else
                            {
                                mivenorTableCsvFileData.Visible = false;
                                return;
                            }
                        }
                        else
                        {
                            IsMore65ChanracterFieldName = false;
                        }

                        // The flag is cleared before the replacement so that it reports only
                        // replacements made in this pass. It is read after the loop to decide
                        // whether to show the info message.
                        CheckSpecialReplaced.IsReplacing = false;
                        FunctionUtils.ReplaceSpecialCharactersToUnderscores(datalist.Body[0]);

                        // Every index of Body[0] receives the replaced name, so the header row is
                        // fully rewritten before binding.
                        for (var i = 0; i < FunctionUtils.ReplaceSpecialCharactersToUnderscores(datalist.Body[0]).Count; i++)
                        {
                            datalist.Body[0][i] = FunctionUtils.ReplaceSpecialCharactersToUnderscores(datalist.Body[0])[i];
                        }

                        if (CheckSpecialReplaced.IsReplacing)
                        {
                            MessageUtil.ShowInforMessage(GarbeRa.UI.Properties.Languages._999_999_983);
                        }

                        

                        // The table's header flag is the checkbox state itself, while the request
                        // was sent its inverse.
                        mivenorTableCsvFileData.IsFirstLineHeader = checkBoxImportFile.Checked;
                        // Binding hands every row of Body, header row included, to the preview
                        // table.
                        mivenorTableCsvFileData.DataSource = datalist.Body;
                        mivenorTableCsvFileData.Visible = true;
                    }));

                    // A reply that names an encoding moves the encoding combo to it through
                    // LoadCbxFileEncode. A reply without one leaves the combo as it was.
                    if (!string.IsNullOrEmpty(datalist.Encode))
                        LoadCbxFileEncode(datalist.Encode);

                    // Each custom text box and its red hint is visible only while its combo sits
                    // on the custom entry: 5 for the delimiter, 3 for the quote.
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = true;
                        mivenorTxtQuotationMark.Visible = mivenorCbxQuotationMark.SelectedIndex == 3;
                        mivenorTxtDelimiterCharacter.Visible = mivenorCbxDelimiterCharacter.SelectedIndex == 5;
                        rtbQuotationMark.Visible = mivenorCbxQuotationMark.SelectedIndex == 3;
                        rtbDelimiterCharacter.Visible = mivenorCbxDelimiterCharacter.SelectedIndex == 5;
                    }));


                    // Runs after the binding lambda. If the user declined the long-name
                    // confirmation, the table is hidden and Next ends disabled.
                    btnNext.Invoke(new Action(() =>
                    {
                        if (!mivenorTableCsvFileData.Visible) btnNext.Enabled = false;
                    }));
                }

                // The line-break options depend on the quote. Entry 2, the empty quote, offers
                // only AppConstant.OpptionNone; any other entry offers
                // AppConstant.OpptionLineBreak.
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
                // Unlocks the start-line box and the checkbox that Debounce locked.
                mivenorTxtStartLine.Invoke(new Action(() =>
                {
                    mivenorTxtStartLine.Enabled = true;
                    checkBoxImportFile.Enabled = true;
                }));
                // The layout is redone after the visibility changes, so the stacked controls close
                // up or make room for the custom boxes.
                Invoke(new Action(SetPositionItem));
                UIExtension.HideLoading(ParentForm);

            }
            catch (InvalidOperationException)
            {
                // Shown as the general 020020_236 message, with Next disabled.
                Invoke(new Action(() =>
                {
                    MessageUtil.ShowErrorMessage(GarbeRa.UI.Properties.Languages._020020_236);
                }));
                btnNext.Invoke(new Action(() =>
                   {
                       btnNext.Enabled = false;
                   }));
                UIExtension.HideLoading(ParentForm);

            }
            catch (ServiceException servicesException)
            {
                // Loading is hidden first. Controls are touched through Invoke only while the
                // window handle still exists, because Invoke needs one.
                UIExtension.HideLoading(ParentForm);
                if (IsHandleCreated)
                {
                    mivenorTxtStartLine.Invoke(new Action(() =>
                   {
                       mivenorTxtStartLine.Enabled = true;
                   }));
                    // Code 020020-029 also disables the header checkbox along with Next.
                    if (servicesException.ErrorCode == "020020-029")
                    {
                        checkBoxImportFile.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = false;
                            checkBoxImportFile.Enabled = false;
                        }));
                    }

                    Invoke(new Action(() =>
                    {
                        MessageUtil.ShowErrorMessage(servicesException.GetMessage());
                    }));

                    btnNext.Invoke(new Action(() =>
                       {
                           btnNext.Enabled = false;
                       }));
                }
                // Code 020020-043 hides a visible table and disables Next, even when the handle
                // check above was false.
                if (servicesException.ErrorCode == "020020-043")
                {
                    if (mivenorTableCsvFileData.Visible)
                    {
                        mivenorTableCsvFileData.Visible = false;
                        btnNext.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                UIExtension.HideLoading(ParentForm);
                // Exceptions from the socket layer and the two stop messages are absorbed, leaving
                // Next disabled. Any other exception disables Next and is rethrown to the awaiting
                // handler.
                if (ex.InnerException?.Source != "System.Net.Sockets"
                    && ex.Message != "stop api cpp"
                    && ex.Message != "stop command cpp")
                {
                    if (IsHandleCreated)
                    {
                        btnNext.Invoke(new Action(() =>
                           {
                               btnNext.Enabled = false;
                           }));
                    }
                    throw;
                }
                else if (IsHandleCreated)
                {
                    btnNext.Invoke(new Action(() =>
                   {
                       btnNext.Enabled = false;
                   }));
                }
            }
            finally
            {
                // Cleared after the first attempt whatever its outcome. From then on, selections
                // in the file list start their own previews.
                _flagLoadFirstTime = false;
            }
        }


        /// <summary>
        /// set location control group
        /// </summary>
        private void SetPositionItem()
        {
            // Stacks the option controls downward from mivenorCbxDelimiterCharacter. Each control
            // goes at the previous one's Y plus its Height plus GetPixel(15, this). Four branches
            // cover the custom delimiter (index 5) and custom quote (index 3) being on or off, and
            // insert the text boxes and hints only where needed. For example, with the delimiter
            // combo at Y 10, height 40 and GetPixel returning g, the quote combo lands at 50 + g
            // when neither custom entry is selected. The gap above checkBoxAddSource is 30 for
            // Japanese and 15 otherwise, both passed through GetPixel.
            int spacePixel = AppSettingUtils.Language == "ja" ? 30 : 15;

            // Custom delimiter only: its text box and hint sit between the two combos, and the
            // quote stack follows without its text box.
            if (mivenorCbxDelimiterCharacter.SelectedIndex == 5 && mivenorCbxQuotationMark.SelectedIndex != 3)
            {
                mivenorTxtDelimiterCharacter.Location = new Point(mivenorCbxDelimiterCharacter.Location.X,
                    mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));
                rtbDelimiterCharacter.Location = new Point(mivenorTxtDelimiterCharacter.Location.X,
                    mivenorTxtDelimiterCharacter.Location.Y + mivenorTxtDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorCbxQuotationMark.Location = new Point(rtbDelimiterCharacter.Location.X,
                    rtbDelimiterCharacter.Location.Y + rtbDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorLabel6.Location = new Point(mivenorCbxQuotationMark.Location.X,
                    mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorTxtStartLine.Location = new Point(mivenorLabel6.Location.X,
                    mivenorLabel6.Location.Y + mivenorLabel6.Height
                    + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new Point(mivenorTxtStartLine.Location.X,
                    mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height
                    + FunctionUtils.GetPixel(15, this));
                // Each label sits 10 pixels to the right of its checkbox, and the second line of
                // text sits 3 pixels below the label.
                mivenorLabel1.Location = new Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
                this.checkBoxAddSource.Location = new System.Drawing.Point(this.checkBoxImportFile.Location.X, this.checkBoxImportFile.Location.Y + this.checkBoxImportFile.Height + FunctionUtils.GetPixel(spacePixel, this));
                this.mivenorLabelSource.Location = new System.Drawing.Point(this.checkBoxAddSource.Location.X + 10 + this.checkBoxAddSource.Width, this.checkBoxAddSource.Location.Y);
                this.labelSource.Location = new System.Drawing.Point(this.mivenorLabelSource.Location.X, this.mivenorLabelSource.Location.Y + this.mivenorLabelSource.Height + 3);


            }
            else if (mivenorCbxDelimiterCharacter.SelectedIndex != 5 && mivenorCbxQuotationMark.SelectedIndex != 3)
            {
                // Neither custom entry: the quote combo goes directly under the delimiter combo,
                // and neither text box is placed.
                mivenorCbxQuotationMark.Location = new Point(mivenorCbxDelimiterCharacter.Location.X,
                    mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorLabel6.Location = new Point(mivenorCbxQuotationMark.Location.X,
                    mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorTxtStartLine.Location = new Point(mivenorLabel6.Location.X,
                    mivenorLabel6.Location.Y + mivenorLabel6.Height
                    + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new Point(mivenorTxtStartLine.Location.X,
                    mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height
                    + FunctionUtils.GetPixel(15, this));
                mivenorLabel1.Location = new Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
                this.checkBoxAddSource.Location = new System.Drawing.Point(this.checkBoxImportFile.Location.X, this.checkBoxImportFile.Location.Y + this.checkBoxImportFile.Height + FunctionUtils.GetPixel(spacePixel, this));
                this.mivenorLabelSource.Location = new System.Drawing.Point(this.checkBoxAddSource.Location.X + 10 + this.checkBoxAddSource.Width, this.checkBoxAddSource.Location.Y);
                this.labelSource.Location = new System.Drawing.Point(this.mivenorLabelSource.Location.X, this.mivenorLabelSource.Location.Y + this.mivenorLabelSource.Height + 3);

            }
            else if (mivenorCbxDelimiterCharacter.SelectedIndex != 5 && mivenorCbxQuotationMark.SelectedIndex == 3)
            {
                // Custom quote only: the quote text box and its hint sit between the quote combo
                // and mivenorLabel6.
                mivenorCbxQuotationMark.Location = new Point(mivenorCbxDelimiterCharacter.Location.X,
                    mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorTxtQuotationMark.Location = new Point(mivenorCbxQuotationMark.Location.X,
                    mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));

                rtbQuotationMark.Location = new Point(mivenorTxtQuotationMark.Location.X,
                    mivenorTxtQuotationMark.Location.Y + mivenorTxtQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorLabel6.Location = new Point(rtbQuotationMark.Location.X,
                    rtbQuotationMark.Location.Y + rtbQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorTxtStartLine.Location = new Point(mivenorLabel6.Location.X,
                    mivenorLabel6.Location.Y + mivenorLabel6.Height
                    + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new Point(mivenorTxtStartLine.Location.X,
                    mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height
                    + FunctionUtils.GetPixel(15, this));
                mivenorLabel1.Location = new Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
                this.checkBoxAddSource.Location = new System.Drawing.Point(this.checkBoxImportFile.Location.X, this.checkBoxImportFile.Location.Y + this.checkBoxImportFile.Height + FunctionUtils.GetPixel(spacePixel, this));
                this.mivenorLabelSource.Location = new System.Drawing.Point(this.checkBoxAddSource.Location.X + 10 + this.checkBoxAddSource.Width, this.checkBoxAddSource.Location.Y);
                this.labelSource.Location = new System.Drawing.Point(this.mivenorLabelSource.Location.X, this.mivenorLabelSource.Location.Y + this.mivenorLabelSource.Height + 3);

            }
            else
            {
                // Both custom entries: both text boxes and both hints are in the stack, which
                // makes this the tallest layout.
                mivenorTxtDelimiterCharacter.Location = new Point(mivenorCbxDelimiterCharacter.Location.X,
                    mivenorCbxDelimiterCharacter.Location.Y + mivenorCbxDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));
                rtbDelimiterCharacter.Location = new Point(mivenorTxtDelimiterCharacter.Location.X,
                    mivenorTxtDelimiterCharacter.Location.Y + mivenorTxtDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorCbxQuotationMark.Location = new Point(rtbDelimiterCharacter.Location.X,
                    rtbDelimiterCharacter.Location.Y + rtbDelimiterCharacter.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorTxtQuotationMark.Location = new Point(mivenorCbxQuotationMark.Location.X,
                    mivenorCbxQuotationMark.Location.Y + mivenorCbxQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));

                rtbQuotationMark.Location = new Point(mivenorTxtQuotationMark.Location.X,
                    mivenorTxtQuotationMark.Location.Y + mivenorTxtQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));

                mivenorLabel6.Location = new Point(rtbQuotationMark.Location.X,
                    rtbQuotationMark.Location.Y + rtbQuotationMark.Height
                    + FunctionUtils.GetPixel(15, this));
                mivenorTxtStartLine.Location = new Point(mivenorLabel6.Location.X,
                    mivenorLabel6.Location.Y + mivenorLabel6.Height
                    + FunctionUtils.GetPixel(15, this));
                checkBoxImportFile.Location = new Point(mivenorTxtStartLine.Location.X,
                    mivenorTxtStartLine.Location.Y + mivenorTxtStartLine.Height
                    + FunctionUtils.GetPixel(15, this));


                mivenorLabel1.Location = new Point(checkBoxImportFile.Location.X + 10 + checkBoxImportFile.Width, checkBoxImportFile.Location.Y);
                label3.Location = new Point(mivenorLabel1.Location.X, mivenorLabel1.Location.Y + mivenorLabel1.Height + 3);
                this.checkBoxAddSource.Location = new System.Drawing.Point(this.checkBoxImportFile.Location.X, this.checkBoxImportFile.Location.Y + this.checkBoxImportFile.Height + FunctionUtils.GetPixel(spacePixel, this));
                this.mivenorLabelSource.Location = new System.Drawing.Point(this.checkBoxAddSource.Location.X + 10 + this.checkBoxAddSource.Width, this.checkBoxAddSource.Location.Y);
                this.labelSource.Location = new System.Drawing.Point(this.mivenorLabelSource.Location.X, this.mivenorLabelSource.Location.Y + this.mivenorLabelSource.Height + 3);

            }
        }


        /// <summary>
        /// load data for cbxFileEncoding
        /// </summary>
        private void LoadCbxFileEncode(string encode)
        {
            // Selects the encoding entry whose Value equals encode. No match leaves the combo
            // unchanged. Invoke waits for the block, so the loop variable i read inside it is the
            // current index.
            for (var i = 0; i < AppConstant.OpptionEncoding.Count; i++)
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
        /// This method set value to the parameters before preview
        /// </summary>
        private void GetOptionToPreview()
        {
            // Copies the control state into FileEncode, DelimiterCharater, QuotationMark,
            // IsFisrtLineToHeader, StartLine and IsKeepSourceColumn; requests and the host read
            // these. An encoding index of -1 matches no entry and leaves FileEncode at its
            // previous value.
            for (var i = 0; i < AppConstant.OpptionEncoding.Count; i++)
            {
                if (mivenorCbxEncodeCharacter.SelectedIndex == i)
                {
                    FileEncode = AppConstant.OpptionEncoding[i].Value;
                }
            }

            // The result is the custom text for entry 5, and otherwise the array entry at the
            // combo's index, so the combo list and AppConstant.DelimiterCharacter share positions.
            for (var i = 0; i < AppConstant.DelimiterCharacter.Length; i++)
            {
                if (mivenorCbxDelimiterCharacter.SelectedIndex == 5)
                {
                    DelimiterCharater = mivenorTxtDelimiterCharacter.Value;
                }
                else
                {
                    DelimiterCharater = AppConstant.DelimiterCharacter[mivenorCbxDelimiterCharacter.SelectedIndex];
                }
            }

            // Quote mapping: 0 gives a single quote, 1 a double quote, 2 an empty string and 3 the
            // custom text. Any other index keeps the previous value.
            switch (mivenorCbxQuotationMark.SelectedIndex)
            {
                case 0:
                    QuotationMark = "'";
                    break;
                case 1:
                    QuotationMark = "\"";
                    break;
                case 2:
                    QuotationMark = string.Empty;
                    break;
                case 3:
                    QuotationMark = mivenorTxtQuotationMark.Value;
                    break;
            }

            // The header checkbox is stored inverted.
            IsFisrtLineToHeader = !checkBoxImportFile.Checked;

            // An empty start line falls back to 1. For example, "" gives 1 and "25" gives 25.
            StartLine = 1;
            if (!string.IsNullOrEmpty(mivenorTxtStartLine.Value))
            {
                StartLine = long.Parse(mivenorTxtStartLine.Value);
            }

            IsKeepSourceColumn = checkBoxAddSource.Checked;
        }

        /// <summary>
        /// EventChangeCbxEncode
        /// </summary>
        private async void OnChangeEncode()
        {
            // Callback of the encoding combo. It reads every option and fetches the preview again
            // with them.
            GetOptionToPreview();

            var model = new ImportTextFileReqModel
            {
                FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString(),
                Head = 100,
                Top = StartLine,
                Delimitedchar = DelimiterCharater,
                Encode = FileEncode,
                Quotechar = QuotationMark,
                IsFisrtLineToHeader = IsFisrtLineToHeader,
                IsKeepSourceColumn = IsKeepSourceColumn,
                FolderPath = FolderSource,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            };
            await GetDataTextFile(model);
            // Raised after each handler-driven fetch, so the public flag shows that the options
            // were touched in the preview.
            IsUserChangeOption = true;
        }

        /// <summary>
        /// EventChangeCbxDelimiterCharacter
        /// </summary>
        private async void OnChangeDelimiterCharacter()
        {
            // Committed-selection callback of the delimiter combo. It redoes the layout, shows or
            // hides the custom box and its hint, and fetches again unless a custom entry is still
            // empty.
            SetPositionItem();
            mivenorTxtDelimiterCharacter.Visible = mivenorCbxDelimiterCharacter.SelectedIndex == 5;
            rtbDelimiterCharacter.Visible = mivenorCbxDelimiterCharacter.SelectedIndex == 5;

            // An empty custom delimiter or custom quote would give the service an empty character.
            // Next is disabled and nothing is fetched; once the user types a character, Debounce
            // takes over.
            if ((mivenorCbxDelimiterCharacter.SelectedIndex == 5
                 && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value))
                || (mivenorCbxQuotationMark.SelectedIndex == 3
                    && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)))
            {
                btnNext.Enabled = false;
                return;
            }

            GetOptionToPreview();

            var model = new ImportTextFileReqModel
            {
                FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString(),
                Head = 100,
                Top = StartLine,
                Delimitedchar = DelimiterCharater,
                Encode = FileEncode,
                Quotechar = QuotationMark,

                IsFisrtLineToHeader = IsFisrtLineToHeader,
                IsKeepSourceColumn = IsKeepSourceColumn,
                FolderPath = FolderSource,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            };

            // For the custom entry the text box character is copied into the request again,
            // matching what GetOptionToPreview already put there.
            if (!string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value)
                && mivenorCbxDelimiterCharacter.SelectedIndex == 5)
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

        /// <summary>
        /// EventChangeCbxQuotationMark
        /// </summary>
        ///
        private async void OnChangeQuotationMark()
        {
            // Same flow for the quote combo, with the line-break options swapped as well.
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

            // Here the delimiter box counts as custom when it is visible, not by its combo index.
            if ((mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value))
            || (mivenorTxtDelimiterCharacter.Visible && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value)))
            {
                btnNext.Enabled = false;
                return;
            }

            // Same rule that ends GetDataTextFile: entry 2 offers only AppConstant.OpptionNone.
            if (mivenorCbxQuotationMark.SelectedIndex == 2)
            {
                mivenorCbxLineBreakDelete.DataSource = AppConstant.OpptionNone;
            }
            else
            {
                mivenorCbxLineBreakDelete.DataSource = AppConstant.OpptionLineBreak;
            }

            GetOptionToPreview();

            var model = new ImportTextFileReqModel
            {
                FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString(),
                Head = 100,
                Top = StartLine,
                Delimitedchar = DelimiterCharater,
                Encode = FileEncode,
                Quotechar = QuotationMark,

                IsFisrtLineToHeader = IsFisrtLineToHeader,
                IsKeepSourceColumn = IsKeepSourceColumn,
                FolderPath = FolderSource,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            };
            if (!string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)
                && mivenorCbxQuotationMark.SelectedIndex == 3)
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
        /// EventChangeStartLine
        /// </summary>

        private async void CheckBoxStartLine_CheckedChanged(object sender, EventArgs e)
        {
            // Refuses to fetch while the custom quote entry or any visible custom box is empty.
            // Otherwise it fetches again unless GetDataForm's flag is set, and it clears that
            // flag.
            if ((mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value))
            || (mivenorTxtDelimiterCharacter.Visible && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value)
            || (mivenorTxtQuotationMark.Visible && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value))))
            {
                btnNext.Enabled = false;
                return;
            }

            if (!_isShowByLogDetail)
            {
                GetOptionToPreview();
                var model = new ImportTextFileReqModel
                {
                    FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString(),
                    Head = 100,
                    Top = StartLine,
                    Delimitedchar = DelimiterCharater,
                    Encode = FileEncode,
                    Quotechar = QuotationMark,

                    IsFisrtLineToHeader = IsFisrtLineToHeader,
                    IsKeepSourceColumn = IsKeepSourceColumn,
                    FolderPath = FolderSource,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path
                };
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }

            _isShowByLogDetail = false;

        }

        /// <summary>
        /// Captures the selected file and the current options into the public properties before
        /// raising NextClickEvent, so a subscriber reads the state shown on screen.
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {
            ChoseFileName = cbxFileList.SelectedItem.ToString();
            GetOptionToPreview();
            NextClickEvent?.Invoke();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // With no subscriber, nothing happens.
            CancelClickEvent?.Invoke();
        }

        private void MIVENORPreviewTextFileFolder_Load(object sender, EventArgs e)
        {
            // The header checkbox is ticked before its handler is attached, so the initial tick
            // does not fetch. The designer does not wire this event, so it is attached here.
            checkBoxImportFile.CheckedChanged -= CheckBoxImportFile_CheckedChanged;
            checkBoxImportFile.Checked = true;
            checkBoxImportFile.CheckedChanged += CheckBoxImportFile_CheckedChanged;

            var files = new List<string>();
            // get all file in folder and add to combobox
            foreach (var file in FilesInFolder)
            {
                // Each list entry is SubFolder and FileName joined as they stand. Each request
                // later adds FolderSource and a backslash in front.
                files.Add(file.SubFolder + file.FileName);
            }
            // Binding selects the first file and raises SelectedIndexChanged while
            // _flagLoadFirstTime is still true, so no preview starts here.
            cbxFileList.DataSource = files;
        }

        private async void CheckBoxImportFile_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard as the other option handlers: an empty custom entry disables Next and
            // skips the fetch.
            if (mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)
                || mivenorTxtDelimiterCharacter.Visible && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value)
                || mivenorTxtQuotationMark.Visible && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value))
            {
                btnNext.Enabled = false;
                return;
            }

            // Skipped once when GetDataForm set the checkbox itself.
            if (!_isShowByLogDetail)
            {
                GetOptionToPreview();

                var model = new ImportTextFileReqModel
                {
                    FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString(),
                    Head = 100,
                    Top = StartLine,
                    Delimitedchar = DelimiterCharater,
                    Encode = FileEncode,
                    Quotechar = QuotationMark,

                    IsFisrtLineToHeader = IsFisrtLineToHeader,
                    IsKeepSourceColumn = IsKeepSourceColumn,
                    FolderPath = FolderSource,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path
                };
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }

            _isShowByLogDetail = false;
        }

        /// <summary>
        /// Switching files resets the start line to 1, ticks the header checkbox, and previews the
        /// new file with default delimiter entry 6, no encoding and the fixed marker quote.
        /// isFirstLoad true makes the reply set the delimiter and quote combos. This runs only
        /// after the first preview and outside GetDataForm's restore.
        /// </summary>
        private async void cbxFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ChoseFileName follows the list even when no preview is started.
            ChoseFileName = cbxFileList.SelectedItem.ToString();
            // _flagLoadFirstTime stays true until the first GetDataTextFile call finishes.
            if (!_isShowByLogDetail && !_flagLoadFirstTime)
            {
                mivenorTxtStartLine.Value = "1";
                checkBoxImportFile.Checked = true;
                btnNext.Enabled = true;
                mivenorTableCsvFileData.Visible = true;
                GetOptionToPreview();
                var model = new ImportTextFileReqModel
                {
                    FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString(),
                    Head = 100,
                    Top = StartLine,
                    Delimitedchar = AppConstant.DelimiterCharacter[6],
                    Encode = null,
                    Quotechar = "☘\uFE0E",

                    IsFisrtLineToHeader = IsFisrtLineToHeader,
                    IsKeepSourceColumn = IsKeepSourceColumn,
                    FolderPath = FolderSource,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path
                };
                await GetDataTextFile(model, true);
                IsUserChangeOption = true;
                // The layout is redone because the reply may have switched the combos to or from
                // their custom entries.
                SetPositionItem();
            }

            _isShowByLogDetail = false;
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a fixed web address through the shell, which passes it to the system's default
            // handler.
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/"
            });
        }

        /// <summary>
        /// Unchecking returns the list to its first file and locks it. That selection change can
        /// itself start a preview through cbxFileList_SelectedIndexChanged.
        /// </summary>
        private void checkBoxBaseFile_CheckedChanged(object sender, EventArgs e)
        {
            IsBaseFileEnabled = checkBoxBaseFile.Checked;
            if (checkBoxBaseFile.Checked)
            {

                cbxFileList.Enabled = true;
            }
            else
            {
                cbxFileList.SelectedIndex = 0;
                cbxFileList.Enabled = false;
            }

        }

        /// <summary>
        /// Lets the host set this state from outside. Writing Checked runs
        /// checkBoxBaseFile_CheckedChanged when the value changes, so false also resets the list to
        /// its first file.
        /// </summary>
        public void ChangeCheckBoxBaseFile(bool value)
        {
            cbxFileList.Enabled = value;
            checkBoxBaseFile.Checked = value;
            IsBaseFileEnabled = value;
        }

        /// <summary>
        /// Source-column toggle with the same guard and restore-flag handling as the header
        /// checkbox. Its state reaches the request as IsKeepSourceColumn through
        /// GetOptionToPreview, and again inside GetDataTextFile.
        /// </summary>
        private async void checkBoxAddSource_CheckedChanged(object sender, EventArgs e)
        {
            if (mivenorCbxQuotationMark.SelectedIndex == 3 && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value)
                || mivenorTxtDelimiterCharacter.Visible && string.IsNullOrEmpty(mivenorTxtDelimiterCharacter.Value)
                || mivenorTxtQuotationMark.Visible && string.IsNullOrEmpty(mivenorTxtQuotationMark.Value))
            {
                btnNext.Enabled = false;
                return;
            }

            if (!_isShowByLogDetail)
            {
                GetOptionToPreview();

                var model = new ImportTextFileReqModel
                {
                    FilePath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString(),
                    Head = 100,
                    Top = StartLine,
                    Delimitedchar = DelimiterCharater,
                    Encode = FileEncode,
                    Quotechar = QuotationMark,

                    IsFisrtLineToHeader = IsFisrtLineToHeader,
                    IsKeepSourceColumn = IsKeepSourceColumn,
                    FolderPath = FolderSource,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path
                };
                await GetDataTextFile(model);
                IsUserChangeOption = true;
            }

            _isShowByLogDetail = false;
        }


    }
}
