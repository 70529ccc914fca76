/*
 * Shows a preview of one email file from a folder import and collects the options the next wizard
 * step uses. The start-line box, the two checkboxes and the file combo box each lead into
 * GetDataEmail, which builds an ImportEmailReqModel, asks IImportEmailService for preview data,
 * rewrites the header row and hands the rows to mivenorFilePreviewTable. The flags
 * _flagLoadFirstTime, _flagLoadChangeFile and IsShowByLogDetail are shared by these handlers so
 * that changing one control from code does not start a second, overlapping preview. Each UI change
 * inside the async path goes through Invoke, because the debounced callback can run off the UI
 * thread.
 */
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Core;
using GarbeRa.UI.Utils;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Extensions;
using log4net;
using System.Reflection;
using Properties = GarbeRa.UI.Properties;

namespace TalraRen.CustomControl.MIVENORImportForm;

public partial class MIVENORPreviewEmailFolder : UserControl
{
    private int _maxWidthItemListBox;
    private int _previousSeletedIndex;
    private readonly IImportEmailService _previewEmailServices;
    /// <summary>
    /// Raised by BtnNext_Click after ChoseFileName has been set, so the handler can read the chosen
    /// file.
    /// </summary>
    public Action NextClickEvent { get; set; }
    public Action CancelClickEvent { get; set; }
    /// <summary>
    /// Both type and format lists are copied from the last successful preview response.
    /// </summary>
    public List<string> ListTypeField { get; set; }
    public List<string> ListFormatField { get; set; }
    public List<string> FieldShow { get; set; }
    public List<int> InsertColumnsIndex { get; set; }
    public string ChoseFileName { get; set; }
    public List<int> DecimalDigits { get; set; } = new List<int>();
    public List<TableFolderInfo> FilesInFolder { get; set; }

    public ImportEmailReqModel Model = new ()
    {
        Start = 1,
        IsFisrtLineToHeader = true,
        IsKeepSourceColumn = true
    };
    private readonly List<int> _listWidth = new ();
    /// <summary>
    /// Stays true until the first preview succeeds or fails, and blocks
    /// cbxFileList_SelectedIndexChanged while the combo box is first bound in Load.
    /// </summary>
    private bool _flagLoadFirstTime = true;
    /// <summary>
    /// Set while a newly chosen file is loading, so the option handlers skip their own preview when
    /// the file switch resets the controls.
    /// </summary>
    private bool _flagLoadChangeFile;
    public string FolderSource { get; set; }
    public long MaxRows { get; set; }
    public bool AllChar { get; set; }
    private bool _isEmptySheet;
    /// <summary>
    /// While true, control changes made from code (log details or Model values) do not trigger
    /// another preview. OnchangeText and GetDataEmail reset it to false.
    /// </summary>
    public bool IsShowByLogDetail;
    public bool IsUserChangeOption { get; set; }
    public bool IsMore65ChanracterFieldName { get; set; }
    /// <summary>
    /// Returns a DataTable.Copy(), so changes a caller makes to the result do not reach the preview
    /// grid.
    /// </summary>
    public DataTable DataTablePreview
    {
        get
        {
            return mivenorFilePreviewTable.DataTablePreview.Copy();
        }
    }

    public string EmailPath { get; set; }
    public bool IsBaseFileEnabled { get; set; }
    public Dictionary<string, string> MappingColumnName = new Dictionary<string, string>();

    public MIVENORPreviewEmailFolder()
    {
        InitializeComponent();
        // Resolved once here, so the service must already be registered before the control is
        // constructed.
        _previewEmailServices = ServiceProvider.GetService<IImportEmailService>();
        mivenorTxtStartLine.OnTextBoxKeyPress = ValidateNumber;
        mivenorTxtStartLine.TextChangeEvent = Debounce;
        // Nine digits keep any accepted value well inside the range of long, so the later
        // long.Parse calls cannot overflow.
        mivenorTxtStartLine.MaxLength = 9;
        mivenorTxtStartLine.IsTextBoxShortcutsEnabled = false;
    }

    private readonly Debouncer _debouncer = new Debouncer();
    /// <summary>
    /// Disables Next and both checkboxes at once on every text change, then queues the refresh on
    /// _debouncer. Nothing can be confirmed while the typed start line is still unchecked.
    /// </summary>
    private void Debounce()
    {
        btnNext.Invoke((MethodInvoker)(() =>
        {
            btnNext.Enabled = false;
            checkBoxImportFile.Enabled = false;
            checkBoxAddSource.Enabled = false;
        }));
        _debouncer.Debounce(async () =>
        {
            if (mivenorTxtStartLine.Value != "" || mivenorTxtStartLine.Value != "0")
            {
                mivenorTxtStartLine.Invoke((MethodInvoker)(() =>
                {
                    mivenorTxtStartLine.Enabled = false;
                }));
            }
            // The cast expects the host form to be a FolderImportForm. While its
            // _isFirstPrevewByLog is set, text changes do not refresh the preview.
            if (!((FolderImportForm)ParentForm)._isFirstPrevewByLog)
            {
                await OnchangeText();
            }
        }, 500, 10);
    }

    /// <summary>
    /// Checks the debounced start-line text. A non-number disables Next and returns. A number is
    /// normalised, so "007" becomes "7". Zero clears the box and returns. Only a positive value
    /// reaches GetDataEmail(false), and not while a log-detail or file-change load is running.
    /// </summary>
    private async Task OnchangeText()
    {
        if (!long.TryParse(mivenorTxtStartLine.Value, out long _))
        {
            checkBoxImportFile.Invoke((MethodInvoker)(() =>
            {
                checkBoxImportFile.Enabled = false;
                btnNext.Enabled = false;
                mivenorTxtStartLine.Enabled = true;
            }));
            return;
        }
        btnNext.Invoke((MethodInvoker)(() =>
        {
            btnNext.Enabled = true;
            checkBoxImportFile.Enabled = true;
            checkBoxAddSource.Enabled = true;
            mivenorTxtStartLine.Value = long.Parse(mivenorTxtStartLine.Value).ToString();
        }));
        if (string.IsNullOrEmpty(mivenorTxtStartLine.Value) || long.Parse(mivenorTxtStartLine.Value) == 0)
        {
            checkBoxImportFile.Invoke((MethodInvoker)(() =>
            {
                checkBoxImportFile.Enabled = false;
                btnNext.Enabled = false;
                mivenorTxtStartLine.Enabled = true;
                mivenorTxtStartLine.Value = string.Empty;
            }));
            return;
        }
        if (!IsShowByLogDetail && !_flagLoadChangeFile)
        {
            await GetDataEmail(false);
            IsUserChangeOption = true;
        }
        // During a file switch, the reset of the start line ends up here. Next stays disabled
        // until GetDataEmail for the new file re-enables it.
        if(_flagLoadChangeFile)
        {
            btnNext.Invoke((MethodInvoker)(() =>
            {
                btnNext.Enabled = false;
            }));
        }
        IsShowByLogDetail = false;
    }

    /// <summary>
    /// Lets through only digits and control keys. (char)22 is the character Ctrl+V produces, so it
    /// is rejected even though it is a control character. This stops keyboard paste of non-digits.
    /// </summary>
    private void ValidateNumber(object sender, KeyPressEventArgs e)
    {
        if (e.KeyChar == (char)22)
        {
            e.Handled = true;
        }
        if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
        {
            e.Handled = true;
        }
    }

    private void MIVENORPreviewEmailFolder_Load(object sender, EventArgs e)
    {
        linkLabel1.Visible = false;
        // The handler is detached while Checked is set, so the initial value does not start a
        // preview before a file is known.
        checkBoxImportFile.CheckedChanged -=
                                    new EventHandler(
                                        CheckBoxImportFile_CheckedChanged);
        checkBoxImportFile.Checked = true;
        checkBoxImportFile.CheckedChanged +=
                                    new EventHandler(
                                        CheckBoxImportFile_CheckedChanged);
        List<string> sourceList = new List<string>();
        // FilesInFolder must be assigned before the control loads. Each entry is shown as
        // SubFolder followed by FileName.
        foreach (var source in FilesInFolder) 
        { 
            sourceList.Add(source.SubFolder + source.FileName);
        }
        // Binding raises SelectedIndexChanged, which is ignored because _flagLoadFirstTime is
        // still true.
        cbxFileList.DataSource = sourceList;
    }

    private async void CheckBoxImportFile_CheckedChanged(object sender, EventArgs e)
    {
        if (!IsShowByLogDetail && !_flagLoadChangeFile)
        {
            await GetDataEmail(false);
            IsUserChangeOption = true;
        }}

    private void BtnNext_Click(object sender, EventArgs e)
    {
        // Expects a selected item. The name is copied so NextClickEvent handlers see the file that
        // is currently shown.
        ChoseFileName = cbxFileList.SelectedItem.ToString();
        NextClickEvent?.Invoke();
    }

    private void BtnCancel_Click(object sender, EventArgs e)
    {
        CancelClickEvent?.Invoke();
    }

    /// <summary>
    /// Entry point for the first preview. After the data loads, the combo box is moved back to
    /// ChoseFileName.
    /// </summary>
    public async Task GetDataForm()
    {
        await GetDataEmail();
        cbxFileList.SelectedItem = ChoseFileName;
    }

    /// <summary>
    /// Runs one preview round trip. The loading overlay is shown first and hidden on every path.
    /// Model.FilePath is cleared at the end and in both catch blocks, so the next call builds the
    /// request from the controls again.
    /// </summary>
    private async Task GetDataEmail(bool IsFirstPreview = true)
    {
        try
        {
            UIExtension.ShowLoading(ParentForm, true);
            if (!long.TryParse(mivenorTxtStartLine.Value, out long num))
            {
                btnNext.Invoke((MethodInvoker)(() =>
                {
                    btnNext.Enabled = false;
                }));
                throw new ServiceException(Properties.Languages.ResourceManager.GetString("020020-110"));
            }
            // An empty FilePath means a fresh request taken from the controls. Otherwise the
            // prefilled Model is copied into the controls, with IsShowByLogDetail set so their
            // change handlers do not call back in here.
            if (string.IsNullOrEmpty(Model.FilePath))
            {
                Model.FilePath = EmailPath;
                Model.Start = num;
                Model.IsFisrtLineToHeader = !checkBoxImportFile.Checked;
                Model.IsKeepSourceColumn = checkBoxAddSource.Checked;
            }
            else
            {
                mivenorTxtStartLine.Invoke((MethodInvoker)(() =>
                {
                    IsShowByLogDetail = true;
                    mivenorTxtStartLine.Value = Model.Start.ToString();
                    checkBoxImportFile.Checked = !Model.IsFisrtLineToHeader.Value;
                    checkBoxAddSource.Checked = Model.IsKeepSourceColumn.Value ? true : false;
                }));
            }
            Model.IsFirstPreview = IsFirstPreview;
            var dataPreview = await _previewEmailServices.GetDataPreview(Model);

            // MaxRows arrives as a string. When header use is on and the start line equals it (for
            // example, start 5 of 5 rows), no data rows remain, so error 020020-036 is raised and
            // handled in the catch block below.
            MaxRows = long.Parse(dataPreview.MaxRows);
            if (num != MaxRows)
            {
                checkBoxImportFile.Invoke((MethodInvoker)delegate
                {
                    btnNext.Enabled = true;
                    checkBoxImportFile.Enabled = true;
                });
            }
            if (checkBoxImportFile.Checked)
            {
                if (Model.Start == MaxRows)
                {
                    btnNext.Invoke((MethodInvoker)(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                    throw new ServiceException(Properties.Languages.ResourceManager.GetString("020020-036"));
                }
            }
            btnNext.Invoke((MethodInvoker)(() =>
            {
                btnNext.Enabled = true;
            }));
            // Only the else branch fills the grid. The nested empty check repeats this test
            // because the value may be cleared on the UI thread between the two tests.
            if (string.IsNullOrEmpty(mivenorTxtStartLine.Value))
            {
                mivenorFilePreviewTable.StartLine = 1;
                checkBoxImportFile.Invoke((MethodInvoker)(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                }));
            }
            else
            {
                ListTypeField = dataPreview.ListTypeColumn;
                ListFormatField = dataPreview.ListFormatColumn;
                if (string.IsNullOrEmpty(mivenorTxtStartLine.Value))
                {
                    mivenorFilePreviewTable.StartLine = 1;
                    checkBoxImportFile.Invoke((MethodInvoker)(() =>
                    {
                        checkBoxImportFile.Enabled = false;
                        btnNext.Enabled = false;
                    }));
                }
                else
                {
                    mivenorFilePreviewTable.StartLine = long.Parse(mivenorTxtStartLine.Value);
                    mivenorFilePreviewTable.Invoke(new MethodInvoker(delegate
                    {
                        // Without header use, a synthetic header is added whose length follows the
                        // first row. Three columns give Column1, Column2 and Column3.
                        if (!checkBoxImportFile.Checked)
                        {
                            List<string> item = new List<string>();
                            for (int i = 0; i < dataPreview.Body[0].Count; i++)
                            {
                                item.Add(string.Format("Column{0}", i + 1));
                            }
                            dataPreview.Body.Insert(0, item);
                        }
                        if(checkBoxAddSource.Checked)
                        {
                            _previewEmailServices.AddSourceColumnEmail(dataPreview,Model.FilePath,FolderSource);
                        }
                        // Field names over 64 characters need confirmation. Yes cuts each one to
                        // its first 64 characters, so a 70-character name keeps 64. No sends an
                        // ImportForm parent back to file selection and leaves Next disabled.
                        if (FunctionUtils.IsMoreThan64Characters(dataPreview.Body[0]))
                        {
                            IsMore65ChanracterFieldName = true;
                            btnNext.Enabled = false;
                            var messageResult = MessageUtil.ShowConfirmMessage(Properties.Languages._020020_123, "GARBERA");
                            if (messageResult == DialogResult.Yes)
                            {
                                btnNext.Enabled = true;
                                for (int i = 0; i < dataPreview.Body[0].Count; i++)
                                {
                                    if (dataPreview.Body[0][i].Length > 64)
                                    {
                                        dataPreview.Body[0][i] = dataPreview.Body[0][i].Substring(0, 64);
                                    }    
                                }
                            }
                            else
                            {
                                if (ParentForm is ImportForm f)
                                {
                                    UIExtension.HideLoading(ParentForm);
                                    f.ReturnSelectFile();
                                }
                            }
                        }
                        else
                        {
                            IsMore65ChanracterFieldName = false;
                        }
                        // The replacement flag is reset first, so only replacements made in this
                        // pass show the notice. The header row is replaced element by element with
                        // the underscored names.
                        CheckSpecialReplaced.IsReplacing = false;
                        FunctionUtils.ReplaceSpecialCharactersToUnderscores(dataPreview.Body[0]);
                        for (int i = 0; i < FunctionUtils.ReplaceSpecialCharactersToUnderscores(dataPreview.Body[0]).Count; i++)
                        {
                            dataPreview.Body[0][i] = FunctionUtils.ReplaceSpecialCharactersToUnderscores(dataPreview.Body[0])[i];
                        }
                        if (CheckSpecialReplaced.IsReplacing)
                        {
                            MessageUtil.ShowInforMessage(Properties.Languages._999_999_983);
                        }
                        mivenorFilePreviewTable.IsFirstLineHeader = checkBoxImportFile.Checked;
                        mivenorFilePreviewTable.DataSource = dataPreview.Body;
                    }));
                    // After the first load or a file switch succeeds, both flags clear and later
                    // option changes refresh the preview again.
                    if (_flagLoadFirstTime || _flagLoadChangeFile)
                    {
                        _flagLoadFirstTime = false;
                        _flagLoadChangeFile = false;
                    }
                }
            }
            mivenorTxtStartLine.Invoke((MethodInvoker)(() =>
            {
                mivenorTxtStartLine.Enabled = true;
                checkBoxImportFile.Enabled = true;
                checkBoxAddSource.Enabled = true;
            }));
            UIExtension.HideLoading(ParentForm);
            IsShowByLogDetail = false;
            Model.FilePath = null;
        }
        catch (ServiceException e)
        {
            _flagLoadFirstTime = false;
            _flagLoadChangeFile = false;
            mivenorTxtStartLine.Invoke((MethodInvoker)(() =>
            {
                mivenorTxtStartLine.Enabled = true;
            }));
            btnNext.Invoke((MethodInvoker)(() =>
            {
                btnNext.Enabled = false;
            }));
            Model.FilePath = null;
            UIExtension.HideLoading(ParentForm);
            // This code hides the table and disables every input until another file is chosen.
            _isEmptySheet = e.ErrorCode == "020011-001";
            if (_isEmptySheet)
            {
                mivenorFilePreviewTable.Invoke((MethodInvoker)(() =>
                {
                    mivenorFilePreviewTable.Visible = false;
                    btnNext.Enabled = false;
                    mivenorTxtStartLine.Enabled = false;
                    checkBoxImportFile.Enabled = false;
                    checkBoxAddSource.Enabled = false;
                }));
            }
            if (e.ErrorCode == "020020-029")
            {
                checkBoxImportFile.Invoke((MethodInvoker)(() =>
                {
                    btnNext.Enabled = false;
                    checkBoxImportFile.Enabled = false;
                }));
            }
            else if (e.ErrorCode == "020020-036")
            {
                if (checkBoxImportFile.Checked)
                {
                    btnNext.Invoke((MethodInvoker)(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                }
                else
                {
                    checkBoxImportFile.Invoke((MethodInvoker)(() =>
                    {
                        checkBoxImportFile.Enabled = false;
                    }));
                }
            }
            if (e.ErrorCode == "050005-002" || e.ErrorCode == "Cannot_Access_File")
            {
                btnNext.Enabled = false;
                mivenorTxtStartLine.Enabled = false;
                checkBoxImportFile.Enabled = false;
                checkBoxAddSource.Enabled = false;
            }
            // This code is re-thrown to the caller without showing a message, after the state
            // above is reset.
            if (e.ErrorCode == "020020-027")
            {
                throw;
            }
            this.Invoke((MethodInvoker)(() =>
            {
                MessageUtil.ShowErrorMessage(e.GetMessage());
            }));
            // For these codes, a visible table is hidden after the message, so a stale preview is
            // not left on screen.
            if (e.ErrorCode == "020020-043" || e.ErrorCode == "020020-044" || e.ErrorCode == "020020-042" || e.ErrorCode == "999-999-10010")
            {
                if (mivenorFilePreviewTable.Visible)
                {
                    mivenorFilePreviewTable.Visible = false;
                    btnNext.Enabled = false;
                }
            }
        }
        catch (Exception ex)
        {
            _flagLoadFirstTime = false;
            _flagLoadChangeFile = false;
            // Socket failures and the two stop messages end quietly with Next disabled. Any other
            // exception closes the parent FolderImportForm through CloseFormByChirldForm(true) and
            // is re-thrown.
            if ((ex.InnerException?.Source != "System.Net.Sockets") && (ex.Message != "stop api cpp") && (ex.Message != "stop command cpp"))
            {
                Model.FilePath = null;
                UIExtension.HideLoading(ParentForm);
                if (ParentForm is FolderImportForm chirld)
                {
                    chirld.CloseFormByChirldForm(true);
                }
                throw;
            }
            Model.FilePath = null;
            UIExtension.HideLoading(ParentForm);
            btnNext.Invoke((MethodInvoker)(() =>
            {
                btnNext.Enabled = false;
            }));
        }
    }

    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.ProcessStartInfo sInfo = new ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = "https://manage-staging.example/"
        };
        System.Diagnostics.Process.Start(sInfo);
    }

    /// <summary>
    /// Ignored during the first bind and while log details are shown. _flagLoadChangeFile is set
    /// before the start line and the header checkbox are reset, so their handlers skip their own
    /// previews and only the GetDataEmail call here runs, as a first preview.
    /// </summary>
    private async void cbxFileList_SelectedIndexChanged(object sender, EventArgs e)
    {
        ChoseFileName = cbxFileList.SelectedItem.ToString();
        if (!IsShowByLogDetail && !_flagLoadFirstTime)
        {
            btnNext.Enabled = true;
            mivenorFilePreviewTable.Visible = true;
            _flagLoadChangeFile = true;
            // The path is FolderSource, a backslash and the displayed text, which includes any
            // SubFolder prefix added in Load.
            EmailPath = FolderSource + "\\" +   cbxFileList.SelectedItem.ToString();
            mivenorTxtStartLine.Value = "1";
            checkBoxImportFile.Checked = true;
            if(!IsShowByLogDetail)
            {
                await GetDataEmail();
                IsUserChangeOption = true;
            }
        }
    }

    /// <summary>
    /// Unchecking returns the selection to the first file. If the index changes, this raises
    /// SelectedIndexChanged and that file is previewed.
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
    /// Setting Checked also runs checkBoxBaseFile_CheckedChanged, so an unchecked call resets the
    /// selection to index 0. The lines after it set the same state directly.
    /// </summary>
    public void ChangeCheckBoxBaseFile(bool value)
    {
        checkBoxBaseFile.Checked = value;
        cbxFileList.Enabled = value;
        IsBaseFileEnabled = value;
    }

    /// <summary>
    /// Like the header checkbox, this refreshes the preview with IsFirstPreview false, unless a
    /// log-detail or file-change load is running.
    /// </summary>
    private async void checkBoxAddSource_CheckedChanged(object sender, EventArgs e)
    {
        if (!IsShowByLogDetail && !_flagLoadChangeFile)
        {
            await GetDataEmail(false);
            IsUserChangeOption = true;
        }
    }
}
