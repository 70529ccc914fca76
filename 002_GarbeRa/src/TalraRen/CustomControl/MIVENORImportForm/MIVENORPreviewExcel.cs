/*
 * A user control that previews one sheet of an Excel file before import. A start-line text box, a
 * "first line" check box and a sheet list box each trigger a reload through HandleDataInteral,
 * which calls GetDataExcel to ask IImportExcelService for sheet names and rows and push them into
 * mivenorFilePreviewTable. The shared Model carries the request; a non-empty Model.FilePath on
 * entry means the UI is filled from Model instead, and _isShowByLogDetail then suppresses the
 * change handlers this would fire. Next and Cancel only forward to the NextClickEvent and
 * CancelClickEvent callbacks set by the host.
 */
using System.Data;
using System.Diagnostics;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using static TalraRen.MIVENORFilePreviewTable;
using Language = GarbeRa.UI.Properties.Languages;
namespace TalraRen.CustomControl.MIVENORImportForm
{
    public partial class MIVENORPreviewExcel : UserControl
    {
        /// <summary>
        /// Widest sheet-name width measured so far, in pixels, used to size the list box's
        /// horizontal scroll extent.
        /// </summary>
        private int _maxWidthItemListBox;
        /// <summary>
        /// Last sheet index that triggered a reload; a SelectedIndexChanged event with the same
        /// index does nothing.
        /// </summary>
        private int _previousSeletedIndex;
        /// <summary>
        /// Callback run by the Next button; with no callback set the click does nothing.
        /// </summary>
        public Action? NextClickEvent { get; set; }
        public Action? CancelClickEvent { get; set; }
        public List<string>? ListTypeField { get; set; }
        public List<string>? ListFormatField { get; set; }
        public List<string>? FieldShow { get; set; }
        public List<int>? InsertColumnsIndex { get; set; }
        /// <summary>
        /// Last row number reported by the service for the current sheet, parsed from its string
        /// MaxRows field.
        /// </summary>
        public int MaxRows { get; set; }
        public bool AllChar { get; set; }
        public bool IsUserChangeOption { get; set; }
        public Dictionary<string, string>? MappingColumnName = new();

        public List<int>? DecimalDigits { get; set; } = new List<int>();
        public bool IsMore65ChanracterFieldName { get; set; }
        private readonly IImportExcelService _previewExcelServices;
        public string FileName { get => lblFileName.Text; set => lblFileName.Text = value; }

        /// <summary>
        /// Reads the list box through Invoke so it can be called off the UI thread; it needs a
        /// selected item, since with SelectedIndex -1 the Items indexer throws.
        /// </summary>
        public string SelectedSheetName
        {
            get
            {
                var selectedSheetName = string.Empty;
                lbxSheetName.Invoke(new Action(() =>
                {
                    selectedSheetName = lbxSheetName.Items[lbxSheetName.SelectedIndex].ToString();
                }));
                return selectedSheetName;
            }
        }
        /// <summary>
        /// Returns a DataTable.Copy of the preview, so callers can change the result without
        /// touching the table shown on screen.
        /// </summary>
        public DataTable DataTablePreview { get => mivenorFilePreviewTable.DataTablePreview.Copy(); }
        public string ExcelPath { get; set; }
        public List<string>? OriginTypes { get; set; }
        public int StartLine { get; set; }
        public bool KeepTitle { get => checkBoxImportFile.Checked; set { } }
        public ImportExcelReqModel? Model = new ImportExcelReqModel()
        {
            SheetName = string.Empty,
            Start = 1,
            End = 100,
            IsFisrtLineToHeader = true,
        };
        /// <summary>
        /// Grows by one entry each time a list item is drawn; only its maximum is used.
        /// </summary>
        private readonly List<int> _listWidth = new();
        /// <summary>
        /// True until the first successful load binds the sheet list; while true, sheet changes do
        /// not reload and the sheet name is sent empty.
        /// </summary>
        private bool _flagLoadFirstTime = true;
        private bool _isEmptySheet;
        private readonly Debouncer _debouncer = new();
        /// <summary>
        /// Set while values from Model are pushed into the controls, so the resulting change events
        /// skip their reloads; each handler clears it again after running.
        /// </summary>
        private bool _isShowByLogDetail;
        /// <summary>
        /// Re-entry guard for GetDataExcel: a call made while one is running returns at once and is
        /// dropped, not queued.
        /// </summary>
        private bool _isProcessing;
        public MIVENORPreviewExcel()
        {
            InitializeComponent();
            // The service comes from the global ServiceProvider, so construction depends on it
            // having IImportExcelService registered.
            _previewExcelServices = ServiceProvider.GetService<IImportExcelService>();
            mivenorTxtStartLine.OnTextBoxKeyPress = ValidateNumber;
            mivenorTxtStartLine.TextChangeEvent = Debounce;
            // Nine digits keep the start line inside int range (999,999,999 is below
            // 2,147,483,647), so the int.Parse calls in OnchangeText cannot overflow.
            mivenorTxtStartLine.MaxLength = 9;
            mivenorTxtStartLine.IsTextBoxShortcutsEnabled = false;
        }

        /// <summary>
        /// Public entry for the first preview; it calls GetDataExcel with IsFirstPreview left true
        /// and lets every exception, including close-form codes, reach the caller.
        /// </summary>
        public async Task GetDataForm()
        {
            await GetDataExcel();
        }

        /// <summary>
        /// Runs on each start-line text change: the controls are disabled at once, and the reload
        /// only runs once the debouncer fires, after typing pauses.
        /// </summary>
        void Debounce()
        {
            btnNext.Invoke(new Action(() =>
            {
                btnNext.Enabled = false;
                lbxSheetName.Enabled = false;
                checkBoxImportFile.Enabled = false;
            }));

            _debouncer.Debounce(async () =>
            {
                if (mivenorTxtStartLine.Value != "" || mivenorTxtStartLine.Value != "0")
                {
                    mivenorTxtStartLine.Invoke(new Action(() =>
                    {
                        mivenorTxtStartLine.Enabled = false;
                    }));
                }
                // The parent must be an ImportForm; while its _isFirstPrevewByLog flag is set, the
                // reload is skipped.
                if (!(ParentForm as ImportForm)!._isFirstPrevewByLog)
                {
                    await OnchangeText();
                }
            }, 500, 10);
        }

        private async Task OnchangeText()
        {
            // A value that is not a number, such as an empty box, leaves only the text box enabled
            // so the user can correct it.
            if (!int.TryParse(mivenorTxtStartLine.Value, out int numParsed))
            {
                checkBoxImportFile.Invoke(new Action(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                    lbxSheetName.Enabled = false;
                    mivenorTxtStartLine.Enabled = true;
                }));
                return;
            }
            else
            {
                btnNext.Invoke(new Action(() =>
                {
                    btnNext.Enabled = true;
                    checkBoxImportFile.Enabled = true;
                    // Re-parsing normalises the text, so "007" becomes "7"; this is safe because
                    // TryParse above already succeeded.
                    mivenorTxtStartLine.Value = int.Parse(mivenorTxtStartLine.Value).ToString();
                }));

                // Zero is not a valid start line: "0" or "000" clears the box and disables the
                // other controls, and no reload happens.
                if (string.IsNullOrEmpty(mivenorTxtStartLine.Value) || int.Parse(mivenorTxtStartLine.Value) == 0)
                {
                    checkBoxImportFile.Invoke(new Action(() =>
                    {
                        checkBoxImportFile.Enabled = false;
                        btnNext.Enabled = false;
                        lbxSheetName.Enabled = false;
                        mivenorTxtStartLine.Enabled = true;
                        mivenorTxtStartLine.Value = string.Empty;
                    }));
                    return;
                }
                else if (!_isShowByLogDetail)
                {
                    await HandleDataInteral();
                    IsUserChangeOption = true;
                }
            }
            _isShowByLogDetail = false;
        }

        /// <summary>
        /// Keeps the start-line box numeric by accepting only digits and control keys such as
        /// Backspace.
        /// </summary>
        private void ValidateNumber(object? sender, KeyPressEventArgs e)
        {
            // Character code 22 is rejected on its own because the second check lets every control
            // character through.
            if (e.KeyChar == 22)
            {
                e.Handled = true;
            }
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Control listbox
        /// </summary>
        private void ListBox_DrawItems(object? sender, DrawItemEventArgs e)
        {
            // Selected rows get a blue fill and others a white fill; each row then gets a grey
            // border, even when Index is -1 for an empty list.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.FillRectangle(Brushes.CornflowerBlue, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            }
            e.Graphics.DrawRectangle(Pens.DarkGray, e.Bounds);
            if (e.Index == -1)
            {
                return;
            }
            // The text is drawn in the control's Font, offset down by ItemHeight divided by
            // FunctionUtils.GetPixel(5, lbxSheetName).
            e.Graphics.DrawString(lbxSheetName.Items[e.Index].ToString(), Font, Brushes.Black, e.Bounds.X, e.Bounds.Y + lbxSheetName.ItemHeight / FunctionUtils.GetPixel(5, lbxSheetName));
            int stringWidth = TextRenderer.MeasureText(lbxSheetName.Items[e.Index].ToString(), lbxSheetName.Font).Width;
            _listWidth.Add(stringWidth);
            _maxWidthItemListBox = _listWidth.Max();
            e.DrawFocusRectangle();
            // Once any name is wider than 190 px, the scroll extent is set to the widest name plus
            // GetPixel(50), so the longest name can be scrolled fully into view.
            if (_maxWidthItemListBox > 190)
            {
                lbxSheetName.HorizontalExtent = _maxWidthItemListBox + FunctionUtils.GetPixel(50, lbxSheetName);
            }
        }

        private void MIVENORPreviewExcel_Load(object sender, EventArgs e)
        {
            linkLabel1.Visible = false;
            lbxSheetName.ItemHeight = FunctionUtils.GetPixel(25, lbxSheetName);
            // The handler is detached while the default check is set, so loading the control does
            // not start a reload.
            checkBoxImportFile.CheckedChanged -= CheckBoxImportFile_CheckedChanged;
            checkBoxImportFile.Checked = true;
            checkBoxImportFile.CheckedChanged += CheckBoxImportFile_CheckedChanged;
        }

        /// <summary>
        /// A user toggle reloads the preview unless the change came from filling the controls from
        /// Model.
        /// </summary>
        private async void CheckBoxImportFile_CheckedChanged(object? sender, EventArgs e)
        {
            if (!_isShowByLogDetail)
            {
                await HandleDataInteral();
                IsUserChangeOption = true;
            }
        }

        /// <summary>
        /// A real change of sheet resets the start line to 1 and re-checks the check box before one
        /// reload.
        /// </summary>
        private async void LbxSheetName_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (!_isShowByLogDetail)
            {
                if (_previousSeletedIndex != lbxSheetName.SelectedIndex)
                {
                    mivenorFilePreviewTable.Visible = true;
                    // Both resets run with their handlers detached, so they cannot start extra
                    // reloads of their own.
                    mivenorTxtStartLine.TextChangeEvent -= Debounce;
                    mivenorTxtStartLine.Value = 1.ToString();
                    mivenorTxtStartLine.TextChangeEvent += Debounce;
                    checkBoxImportFile.CheckedChanged -= CheckBoxImportFile_CheckedChanged;
                    checkBoxImportFile.Checked = true;
                    checkBoxImportFile.CheckedChanged += CheckBoxImportFile_CheckedChanged;
                    // During the first load the list is bound and selected by GetDataExcel itself,
                    // which loads the data anyway, so no second reload is started here.
                    if (!_flagLoadFirstTime)
                    {
                        await HandleDataInteral();
                        IsUserChangeOption = true;
                    }
                }
                _previousSeletedIndex = lbxSheetName.SelectedIndex;
            }
            // Cleared even when the event was suppressed, so a programmatic selection in log mode
            // skips exactly one event.
            _isShowByLogDetail = false;
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            NextClickEvent?.Invoke();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            CancelClickEvent?.Invoke();
        }

        /// <summary>
        /// Loads the sheet list and the preview rows for the current Model and updates every
        /// control; IsFirstPreview is false when called from HandleDataInteral.
        /// </summary>
        private async Task GetDataExcel(bool IsFirstPreview = true)
        {
            if (_isProcessing)
            {
                return;
            }

            try
            {
                _isProcessing = true;
                ParentForm.ShowLoading(true);
                // A non-numeric start line throws a ServiceException, which the catch below turns
                // into an error message.
                if (!int.TryParse(mivenorTxtStartLine.Value, out int numParsed))
                {
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                    throw new ServiceException(Language.ResourceManager.GetString("020020-110"));
                }
                else
                {
                    // An empty FilePath means a normal load: the request is built from the
                    // controls.
                    if (string.IsNullOrEmpty(Model!.FilePath))
                    {
                        Model!.FilePath = ExcelPath;
                        if (_flagLoadFirstTime)
                        {
                            // The first request sends no sheet name; the sheet is chosen
                            // afterwards from the response's SheetNames and IndexSheetSelect.
                            Model!.SheetName = string.Empty;
                        }
                        else
                        {
                            Model!.SheetName = SelectedSheetName;
                        }
                        Model!.Start = numParsed;
                        // The request flag is the inverse of the check box, while the preview
                        // table below gets the check box value directly.
                        Model!.IsFisrtLineToHeader = !checkBoxImportFile.Checked;
                    }
                    else
                    {
                        // FilePath was already set by the caller, so Model is the source: the
                        // controls are filled from it with _isShowByLogDetail set to mute their
                        // handlers.
                        mivenorTxtStartLine.Invoke(new Action(() =>
                        {
                            _isShowByLogDetail = true;
                            mivenorTxtStartLine.Value = Model!.Start.ToString();
                            checkBoxImportFile.Checked = !Model!.IsFisrtLineToHeader!.Value;
                        }));
                    }
                    var listSheetNamePreview = await _previewExcelServices.GetListSheetName(Model!);
                    // The sheet list is bound here only on the first load and only if the service
                    // returned at least one name.
                    if (_flagLoadFirstTime && listSheetNamePreview != null && listSheetNamePreview.SheetNames.Count > 0)
                    {
                        lbxSheetName.Invoke(new Action(() =>
                        {
                            // Load list sheet name at first time
                            lbxSheetName.DataSource = listSheetNamePreview.SheetNames;
                        }));
                    }
                    Model.IsFirstPreview = IsFirstPreview;

                    var previewSheetExcelResModel = await _previewExcelServices.GetDataBySheetName(Model!);
                    // int.Parse throws a FormatException on a non-numeric MaxRows; the catch below
                    // only handles ServiceException, so that error goes to the caller.
                    MaxRows = int.Parse(previewSheetExcelResModel.MaxRows);
                    var dataCount = previewSheetExcelResModel.Data?.Count;
                    // The controls are re-enabled unless the start line is the sheet's last row.
                    if (numParsed != MaxRows)
                    {
                        checkBoxImportFile.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = true;
                            checkBoxImportFile.Enabled = true;
                            lbxSheetName.Enabled = true;
                        }));
                    }

                    // When the check box is ticked, a start line on the last row or data with one
                    // row leaves no rows after the header row, so Next is disabled and an error is
                    // thrown.
                    if (checkBoxImportFile.Checked && (Model.Start == MaxRows || dataCount == 1))
                    {
                        btnNext.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = false;
                        }));
                        throw new ServiceException(Language.ResourceManager.GetString("020020-036"));
                    }
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = true;
                    }));
                    if (string.IsNullOrEmpty(mivenorTxtStartLine.Value))
                    {
                        mivenorFilePreviewTable.StartLine = 1;
                        checkBoxImportFile.Invoke(new Action(() =>
                        {
                            checkBoxImportFile.Enabled = false;
                            btnNext.Enabled = false;
                        }));
                    }
                    else
                    {
                        ListTypeField = previewSheetExcelResModel.ListTypeColumn;
                        ListFormatField = previewSheetExcelResModel.ListFormatColumn;
                        mivenorFilePreviewTable.StartLine = numParsed;
                        mivenorFilePreviewTable.Invoke(new Action(() =>
                        {
                            mivenorFilePreviewTable.Visible = true;
                            // Without the check, a generated header row is inserted above the
                            // data, sized by the first row: three cells give Column1, Column2,
                            // Column3.
                            if (!checkBoxImportFile.Checked)
                            {
                                List<string> data = new List<string>();
                                for (int i = 0; i < previewSheetExcelResModel.Data![0].Count; i++)
                                {
                                    data.Add($"Column{i + 1}");
                                }
                                previewSheetExcelResModel.Data.Insert(0, data);
                            }

                            // Header names over 64 characters need a choice: Yes shortens them and
                            // renames any duplicates, and No closes the parent form.
                            if (FunctionUtils.IsMoreThan64Characters(previewSheetExcelResModel.Data![0]))
                            {
                                IsMore65ChanracterFieldName = true;
                                btnNext.Enabled = false;
                                if (MessageUtil.ShowConfirmMessage(Language._020020_123, "GARBERA") == DialogResult.Yes)
                                {
                                    btnNext.Enabled = true;
                                    previewSheetExcelResModel.Data[0] = FunctionUtils.CuttingTo64CharacterAndRenameDuplicatedInList(previewSheetExcelResModel.Data[0]);
                                }
                                else
                                {
                                    HandleCloseParentForm();
                                }
                            }
                            else
                            {
                                IsMore65ChanracterFieldName = false;
                            }

                            // The flag is cleared before the replacement calls and read after
                            // them, and the info message depends on it.
                            CheckSpecialReplaced.IsReplacing = false;
                            FunctionUtils.ReplaceSpecialCharactersToUnderscores(previewSheetExcelResModel.Data[0]);
                            // Each cleaned header name is copied back into row 0 by index, so the
                            // table shows the underscore-replaced names.
                            for (var i = 0; i < FunctionUtils.ReplaceSpecialCharactersToUnderscores(previewSheetExcelResModel.Data[0]).Count; i++)
                            {
                                previewSheetExcelResModel.Data[0][i] = FunctionUtils.ReplaceSpecialCharactersToUnderscores(previewSheetExcelResModel.Data[0])[i];
                            }

                            if (CheckSpecialReplaced.IsReplacing)
                            {
                                MessageUtil.ShowInforMessage(Language._999_999_983);
                            }

                            mivenorFilePreviewTable.IsFirstLineHeader = checkBoxImportFile.Checked;
                            mivenorFilePreviewTable.DataSource = previewSheetExcelResModel.Data;
                            OriginTypes = previewSheetExcelResModel.ListTypeColumn;
                            StartLine = numParsed;
                            KeepTitle = checkBoxImportFile.Checked;
                        }));
                        if (_flagLoadFirstTime)
                        {
                            lbxSheetName.Invoke(new Action(() =>
                            {
                                // Load list sheet name at first time
                                lbxSheetName.DataSource = previewSheetExcelResModel.SheetNames;
                                // When Model names a sheet, that sheet is selected with the
                                // handler muted; IndexOf gives -1 for an unknown name, which
                                // clears the selection.
                                if (!string.IsNullOrEmpty(Model.SheetName))
                                {
                                    _isShowByLogDetail = true;
                                    lbxSheetName.SelectedIndex = previewSheetExcelResModel.SheetNames.IndexOf(Model.SheetName);
                                    _previousSeletedIndex = lbxSheetName.SelectedIndex;
                                }
                                else
                                {
                                    // With no sheet named, the list shows the sheet index the
                                    // service picked.
                                    lbxSheetName.SelectedIndex = previewSheetExcelResModel.IndexSheetSelect;
                                }
                                _flagLoadFirstTime = false;
                            }));
                        }
                        else
                        {
                            // On later loads the list is reselected only if its selected item
                            // differs from SelectedSheetName.
                            lbxSheetName.Invoke(new Action(() =>
                            {
                                if (lbxSheetName.SelectedItem?.ToString() != SelectedSheetName)
                                {
                                    lbxSheetName.SelectedIndex = lbxSheetName.Items.IndexOf(SelectedSheetName);
                                }
                            }));
                        }
                    }
                    mivenorTxtStartLine.Invoke(new Action(() =>
                    {
                        mivenorTxtStartLine.Enabled = true;
                        checkBoxImportFile.Enabled = true;
                    }));
                    ParentForm.HideLoading();
                    _isShowByLogDetail = false;
                    // FilePath is cleared after a successful load so the next call builds its
                    // request from the controls.
                    Model!.FilePath = null!;
                }
            }
            catch (ServiceException ex)
            {
                // Error codes listed in EXCEPTION_CLOSE_FORM_IMPORT are rethrown untouched for the
                // caller to close the form; all other service errors are handled here.
                if (!string.IsNullOrEmpty(ex?.ErrorCode) && AppConstant.EXCEPTION_CLOSE_FORM_IMPORT.Contains(ex.ErrorCode))
                {
                    throw;
                }
                mivenorTxtStartLine.Invoke(new Action(() =>
                {
                    mivenorTxtStartLine.Enabled = true;
                }));
                Model!.FilePath = null!;
                ParentForm.HideLoading();
                // This error code marks the sheet as empty: the table is hidden and the controls
                // that need data are disabled.
                _isEmptySheet = ex?.ErrorCode == "020011-001";
                if (_isEmptySheet)
                {
                    mivenorFilePreviewTable.Invoke(new Action(() =>
                    {
                        mivenorFilePreviewTable.Visible = false;
                        btnNext.Enabled = false;
                        mivenorTxtStartLine.Enabled = false;
                        checkBoxImportFile.Enabled = false;
                    }));
                }
                if (ex?.ErrorCode == "020020-029")
                {
                    checkBoxImportFile.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                        checkBoxImportFile.Enabled = false;
                    }));
                }
                else if (ex?.ErrorCode == "020020-036")
                {
                    // For this code only one control is disabled: Next when the check box is
                    // ticked, the check box otherwise.
                    if (checkBoxImportFile.Checked)
                    {
                        btnNext.Invoke(new Action(() =>
                        {
                            btnNext.Enabled = false;
                        }));
                    }
                    else
                    {
                        checkBoxImportFile.Invoke(new Action(() =>
                        {
                            checkBoxImportFile.Enabled = false;
                        }));
                    }
                }
                // The message is shown through the control's Invoke, so it runs on the UI thread.
                Invoke(new Action(() =>
                {
                    MessageUtil.ShowErrorMessage(ex!.GetMessage());
                }));

                btnNext.Invoke(new Action(() =>
                {
                    btnNext.Enabled = false;
                    mivenorFilePreviewTable.Visible = false;
                }));
                // With at most one sheet there is nothing else to pick, so the form closes;
                // otherwise the list stays usable so the user can try another sheet.
                if (lbxSheetName.Items.Count <= 1)
                {
                    HandleCloseParentForm();
                }
                else
                {
                    lbxSheetName.Invoke(new Action(() =>
                    {
                        lbxSheetName.Enabled = true;
                        // If the failure came during the first load, the first-load flag is
                        // cleared here so later sheet changes reload, and the inputs are enabled.
                        if (_flagLoadFirstTime)
                        {
                            _flagLoadFirstTime = false;
                            checkBoxImportFile.Enabled = true;
                            mivenorTxtStartLine.Enabled = true;
                        }
                    }));
                }
            }
            finally
            {
                _isProcessing = false;
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a fixed web address through the shell, so the system's default handler opens
            // it.
            Process.Start(new ProcessStartInfo("https://manage-staging.vendor.example/")
            {
                UseShellExecute = true,
            });
        }

        /// <summary>
        /// Reloads used by the change handlers call GetDataExcel with IsFirstPreview false; for
        /// close-form errors they show the message, hide the loading display and close the parent,
        /// and they rethrow all other service errors.
        /// </summary>
        private async Task HandleDataInteral()
        {
            try
            {
                await GetDataExcel(false);
            }
            catch (ServiceException serviceException)
            {
                if (!string.IsNullOrEmpty(serviceException?.ErrorCode) && AppConstant.EXCEPTION_CLOSE_FORM_IMPORT.Contains(serviceException.ErrorCode))
                {
                    MessageUtil.ShowErrorMessage(serviceException.GetMessage());
                    ParentForm.HideLoading();
                    HandleCloseParentForm();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves itself onto the UI thread through Invoke, then closes the parent only when it is
        /// an ImportForm.
        /// </summary>
        private void HandleCloseParentForm()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    HandleCloseParentForm();
                }));
                return;
            }
            if (ParentForm as ImportForm is ImportForm importForm)
            {
                importForm.CloseFormByChirldForm(true);
            }
        }
    }
}
