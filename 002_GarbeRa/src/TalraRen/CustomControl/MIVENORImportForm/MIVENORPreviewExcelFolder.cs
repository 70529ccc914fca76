/*
 * Shows the preview step of a folder import. The user picks one file of the folder in a combo box,
 * a sheet in a list box, a start line and two options, and each change reloads the preview through
 * IImportExcelService.GetDataBySheetName. Every reload runs through HandleDataInteral into
 * GetDataExcel. GetDataExcel fills the shared Model request from the controls, or pushes a preset
 * Model back into them, and then renders the returned rows in mivenorFilePreviewTable. The
 * handlers share the flags _flagLoadFirstTime, _flagLoadChangeFile and IsShowByLogDetail so that
 * controls changed by code do not start extra reloads. Next and Cancel are passed to the host
 * through NextClickEvent and CancelClickEvent.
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
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Forms;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.FunctionUtils;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    public class MIVENORPreviewExcelFolder : UserControl
    {
        public Action? NextClickEvent { get; set; }
        public Action? CancelClickEvent { get; set; }
        /// <summary>
        /// Column type and format lists, replaced by the service response on each successful load
        /// with a start line.
        /// </summary>
        public List<string> ListTypeField { get; set; }
        public List<string> ListFormatField { get; set; }
        public List<string> FieldShow { get; set; }
        public List<int> InsertColumnsIndex { get; set; }
        /// <summary>
        /// Set from the combo box when the selection changes and again when Next is clicked;
        /// GetDataForm selects this item after the first load.
        /// </summary>
        public string ChoseFileName { get; set; }
        public List<int> DecimalDigits { get; set; } = new List<int>();
        public List<TableFolderInfo> FilesInFolder { get; set; }
        public string FolderSource { get; set; }
        /// <summary>
        /// One-shot guard: while true, the sheet, checkbox and file handlers skip their reload. It
        /// is cleared at the end of GetDataExcel, by OnchangeText and by the sheet list handler.
        /// </summary>
        public bool IsShowByLogDetail = false;
        /// <summary>
        /// Row count reported by the service as a string and parsed here; a start line equal to it
        /// disables Next when checkBoxImportFile is checked.
        /// </summary>
        public int MaxRows { get; set; }
        public bool AllChar { get; set; }
        /// <summary>
        /// Set to true after each reload started by a control handler.
        /// </summary>
        public bool IsUserChangeOption { get; set; }
        /// <summary>
        /// True when the last preview had a header longer than 64 characters.
        /// </summary>
        public bool IsMore65ChanracterFieldName { get; set; }
        public bool IsBaseFileEnabled { get; set; }
        public Dictionary<string, string> MappingColumnName = new Dictionary<string, string>();
        /// <summary>
        /// Widest sheet name measured so far, in pixels; it drives HorizontalExtent in
        /// ListBox_DrawItems.
        /// </summary>
        private int _maxWidthItemListBox;
        /// <summary>
        /// Last sheet index handled, so that selecting the same sheet again does not reset the
        /// options or reload.
        /// </summary>
        private int _previousSeletedIndex;
        /// <summary>
        /// Reads through Invoke so that continuations off the UI thread can call it. It needs a
        /// selected sheet, because Items[-1] throws ArgumentOutOfRangeException.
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
        /// DataTable.Copy duplicates structure and rows, so callers can edit the result without
        /// touching the table shown in the preview.
        /// </summary>
        public DataTable DataTablePreview
        {
            get
            {
                return mivenorFilePreviewTable.DataTablePreview.Copy();
            }
        }
        /// <summary>
        /// Request shared by every load. An empty FilePath means "read the controls"; a preset
        /// FilePath means "push Model into the controls". FilePath is set back to null after each
        /// load so that the next one reads the controls again.
        /// </summary>
        public ImportExcelReqModel Model = new ImportExcelReqModel()
        {
            SheetName = string.Empty,
            Start = 1,
            End = 100,
            IsFisrtLineToHeader = true,
            IsKeepSourceColumn = true
        };

        private readonly IImportExcelService _previewExcelServices;
        /// <summary>
        /// Width of each sheet name drawn, added on every DrawItem call; its maximum becomes
        /// _maxWidthItemListBox.
        /// </summary>
        private readonly List<int> _listWidth = new List<int>();
        /// <summary>
        /// True until the first load finishes or fails. While it is true, the sheet name is sent
        /// empty so that the service picks the sheet, the sheet list is refilled, and the sheet and
        /// file handlers do not reload.
        /// </summary>
        private bool _flagLoadFirstTime = true;
        /// <summary>
        /// Set when another file is chosen. Like the first-load flag, it forces an empty sheet name
        /// and a list refill, and it stops the checkbox handlers from reloading.
        /// </summary>
        private bool _flagLoadChangeFile = false;
        private readonly Debouncer _debouncer = new Debouncer();
        /// <summary>
        /// Path of the workbook to load. It is rebuilt from FolderSource and the selected combo
        /// item when the file changes.
        /// </summary>
        public string ExcelPath { get; set; }
        /// <summary>
        /// Set in the ServiceException handler from one specific error code; that code hides the
        /// preview and disables all inputs.
        /// </summary>
        private bool _isEmptySheet;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel13;
        private Panel panel12;
        private Label label2;
        private MIVENORFilePreviewTable mivenorFilePreviewTable;
        private Panel panel1;
        private Panel panel6;
        private Panel panel5;
        private Panel panel7;
        private Panel panel11;
        private Panel panel14;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel6;
        private CheckBox checkBoxImportFile;
        private MIVENORTextBoxGroup mivenorTxtStartLine;
        private Label label3;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel1;
        private Panel panel10;
        private Button btnCancel;
        private Button btnNext;
        private Panel panel9;
        private LinkLabel linkLabel1;
        private Panel panel8;
        private Label label1;
        private ListBox lbxSheetName;
        private ComboBox cbxFileList;
        private CheckBox checkBoxBaseFile;
        private CheckBox checkBoxAddSource;
        private Label label4;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel2;

        /// <summary>
        /// Wires the start-line box: a key filter, a reload on text change, and at most 9
        /// characters.
        /// </summary>
        public MIVENORPreviewExcelFolder()
        {
            InitializeComponent();
            _previewExcelServices = GarbeRa.Services.Core.ServiceProvider.GetService<IImportExcelService>();
            mivenorTxtStartLine.OnTextBoxKeyPress = new MIVENORTextBoxGroup.KeyPressEventArgs(ValidateNumber);
            mivenorTxtStartLine.TextChangeEvent = new MIVENORTextBoxGroup.TextChange(Debounce);
            // Nine digits keep the value within int: 999,999,999 is below 2,147,483,647, so the
            // int.Parse calls on this text cannot overflow.
            mivenorTxtStartLine.MaxLength = 9;
            mivenorTxtStartLine.IsTextBoxShortcutsEnabled = false;
        }

        /// <summary>
        /// First load, with IsFirstPreview true. Setting SelectedItem afterwards can raise
        /// cbxFileList_SelectedIndexChanged; because a successful load has cleared
        /// _flagLoadFirstTime, that handler would then load the chosen file.
        /// </summary>
        public async Task GetDataForm()
        {
            await GetDataExcel(true);
            cbxFileList.SelectedItem = ChoseFileName;
        }

        /// <summary>
        /// Setting Checked raises checkBoxBaseFile_CheckedChanged when the value changes. With
        /// false, that handler also moves the combo box back to its first file.
        /// </summary>
        public void ChangeCheckBoxBaseFile(bool value)
        {
            checkBoxBaseFile.Checked = value;
            cbxFileList.Enabled = value;
            IsBaseFileEnabled = value;
        }

        /// <summary>
        /// Disables Next, the sheet list and both checkboxes at once, then queues the reload on
        /// _debouncer. ParentForm must be a FolderImportForm, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private void Debounce()
        {
            btnNext.Invoke(new Action(() =>
            {
                btnNext.Enabled = false;
                lbxSheetName.Enabled = false;
                checkBoxImportFile.Enabled = false;
                checkBoxAddSource.Enabled = false;
            }));

            _debouncer.Debounce(async () =>
            {
                if (mivenorTxtStartLine.Value != "" || mivenorTxtStartLine.Value != "0")
                {
                    mivenorTxtStartLine.Invoke(new System.Action(() =>
                    {
                        mivenorTxtStartLine.Enabled = false;
                    }));
                }
                // While the parent's _isFirstPrevewByLog flag is set, typing only disables
                // controls and nothing reloads.
                if (!((FolderImportForm)this.ParentForm)._isFirstPrevewByLog)
                {
                    await OnchangeText();
                }
            }, 500, 10);
        }

        /// <summary>
        /// Validates and normalises the start line, then reloads. Text that does not parse, or
        /// parses to zero, leaves Next, the header checkbox and the sheet list disabled and only
        /// the text box editable.
        /// </summary>
        private async Task OnchangeText()
        {
            // Empty text fails TryParse as well, so a cleared box takes this branch.
            if (!int.TryParse(mivenorTxtStartLine.Value, out int StartLine))
            {
                checkBoxImportFile.Invoke(new System.Action(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                    lbxSheetName.Enabled = false;
                    mivenorTxtStartLine.Enabled = true;
                }));
                return;
            }

            btnNext.Invoke(new System.Action(() =>
            {
                btnNext.Enabled = true;
                checkBoxImportFile.Enabled = true;
                checkBoxAddSource.Enabled = true;
                // Strips leading zeros: "007" becomes "7", and "000" becomes "0", which the check
                // below then clears.
                mivenorTxtStartLine.Value = long.Parse(mivenorTxtStartLine.Value).ToString();
            }));
            if (string.IsNullOrEmpty(mivenorTxtStartLine.Value) || long.Parse(mivenorTxtStartLine.Value) == 0)
            {
                checkBoxImportFile.Invoke(new System.Action(() =>
                {
                    checkBoxImportFile.Enabled = false;
                    btnNext.Enabled = false;
                    lbxSheetName.Enabled = false;
                    mivenorTxtStartLine.Enabled = true;
                    mivenorTxtStartLine.Value = string.Empty;
                }));
                return;
            }
            else
            {
                // Skipped during a file change, because the file handler already runs its own
                // load.
                if (!IsShowByLogDetail && !_flagLoadChangeFile)
                {
                    await HandleDataInteral(false);
                    IsUserChangeOption = true;
                }
                // During a file change the load is still running, so Next stays disabled here.
                if (_flagLoadChangeFile)
                {
                    btnNext.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                }
            }

            IsShowByLogDetail = false;
        }

        /// <summary>
        /// Makes the start-line box accept only typed digits. Key char 22 is always swallowed;
        /// control characters such as Backspace pass, and every other non-digit is rejected.
        /// </summary>
        private void ValidateNumber(object? sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 22)
            {
                e.Handled = true;
            }
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Owner-draw handler for lbxSheetName, which InitializeComponent sets to OwnerDrawFixed.
        /// The background and gray border are drawn even for index -1, which arrives when the list
        /// is empty, and the text is skipped.
        /// </summary>
        private void ListBox_DrawItems(object? sender, DrawItemEventArgs e)
        {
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
                return;

            // Vertical offset is ItemHeight divided by GetPixel(5) in integer division. For
            // example, an ItemHeight of 25 and a GetPixel result of 5 gives a 5-pixel offset.
            e.Graphics.DrawString(lbxSheetName.Items[e.Index].ToString(),
                        Font, Brushes.Black, e.Bounds.X, e.Bounds.Y + (lbxSheetName.ItemHeight / FunctionUtils.GetPixel(5, lbxSheetName)));

            // Records each drawn name's width. Once the widest passes 190 pixels, HorizontalExtent
            // becomes that width plus GetPixel(50); for example, a 240-pixel name gives 240 +
            // GetPixel(50).
            int width = TextRenderer.MeasureText(lbxSheetName.Items[e.Index].ToString(), lbxSheetName.Font).Width;
            _listWidth.Add(width);
            _maxWidthItemListBox = _listWidth.Max();
            e.DrawFocusRectangle();
            if (_maxWidthItemListBox > 190)
            {
                lbxSheetName.HorizontalExtent = _maxWidthItemListBox + FunctionUtils.GetPixel(50, lbxSheetName);
            }
        }

        /// <summary>
        /// FilesInFolder must be assigned before the control loads, because a null list makes the
        /// foreach throw.
        /// </summary>
        private void MIVENORPreviewExcel_Load(object? sender, EventArgs e)
        {
            linkLabel1.Visible = false;
            lbxSheetName.ItemHeight = FunctionUtils.GetPixel(25, lbxSheetName);
            // The handler is detached while Checked is set, so this default does not start a
            // reload. The handler is attached only here, not in InitializeComponent.
            checkBoxImportFile.CheckedChanged -= CheckBoxImportFile_CheckedChanged;
            checkBoxImportFile.Checked = true;
            checkBoxImportFile.CheckedChanged += CheckBoxImportFile_CheckedChanged;
            var listNameFile = new List<string>();

            foreach (var file in FilesInFolder)
            {
                // Each entry is SubFolder followed directly by FileName, with no separator added;
                // cbxFileList_SelectedIndexChanged later appends this to FolderSource.
                listNameFile.Add(file.SubFolder + file.FileName);
            }
            // Binding can select the first file and raise the selection handler. While
            // _flagLoadFirstTime is true, that handler only records ChoseFileName.
            cbxFileList.DataSource = listNameFile;
        }

        /// <summary>
        /// Reloads with IsFirstPreview false unless a preset Model is being shown or a file change
        /// is loading.
        /// </summary>
        private async void CheckBoxImportFile_CheckedChanged(object? sender, EventArgs e)
        {
            if (!IsShowByLogDetail && !_flagLoadChangeFile)
            {
                await HandleDataInteral(false);
                IsUserChangeOption = true;
            }
        }

        /// <summary>
        /// A new sheet resets the start line to 1 and checks the header box. Both handlers are
        /// detached around those assignments so that only one reload follows, and it is skipped
        /// during the first load or a file change.
        /// </summary>
        private async void LbxSheetName_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (!IsShowByLogDetail)
            {
                if (_previousSeletedIndex != lbxSheetName.SelectedIndex)
                {
                    mivenorFilePreviewTable.Visible = true;
                    mivenorTxtStartLine.TextChangeEvent -= Debounce;
                    mivenorTxtStartLine.Value = 1.ToString();
                    mivenorTxtStartLine.TextChangeEvent += Debounce;
                    checkBoxImportFile.CheckedChanged -= CheckBoxImportFile_CheckedChanged;
                    checkBoxImportFile.Checked = true;
                    checkBoxImportFile.CheckedChanged += CheckBoxImportFile_CheckedChanged;
                    if (!_flagLoadFirstTime && !_flagLoadChangeFile)
                    {
                        await HandleDataInteral(false);
                        IsUserChangeOption = true;
                    }
                }
                _previousSeletedIndex = lbxSheetName.SelectedIndex;
            }
            // Consumes the one-shot flag that GetDataExcel sets before it selects a sheet by code.
            IsShowByLogDetail = false;
        }

        /// <summary>
        /// SelectedItem is read before the host is notified, so the host sees the current file in
        /// ChoseFileName.
        /// </summary>
        private void BtnNext_Click(object? sender, EventArgs e)
        {
            ChoseFileName = cbxFileList.SelectedItem.ToString();
            NextClickEvent?.Invoke();
        }

        private void BtnCancel_Click(object? sender, EventArgs e)
        {
            CancelClickEvent?.Invoke();
        }

        /// <summary>
        /// Loads and renders one sheet preview. The success path re-enables the inputs, hides the
        /// loading overlay and resets Model.FilePath. Service errors are turned into control states
        /// and a message, and close-form codes are rethrown. Other exceptions close the parent
        /// FolderImportForm and are rethrown, except the socket and stop cases, which are
        /// swallowed.
        /// </summary>
        private async Task GetDataExcel(bool IsFirstPreview = true)
        {
            try
            {
                this.ParentForm.ShowLoading(true);
                // Text that does not parse as int is turned into a ServiceException, which the
                // handler below shows as an error message.
                if (!int.TryParse(mivenorTxtStartLine.Value, out int StartLine))
                {
                    btnNext.Invoke(new System.Action(() =>
                    {
                        btnNext.Enabled = false;
                    }));
                    throw new ServiceException(GarbeRa.UI.Properties.Languages.ResourceManager.GetString("020020-110"));
                }
                // Normal mode: the request is built from the controls. An empty sheet name lets
                // the service choose the sheet, and its IndexSheetSelect is selected later.
                if (string.IsNullOrEmpty(Model.FilePath))
                {
                    Model.FilePath = ExcelPath;
                    if (_flagLoadFirstTime || _flagLoadChangeFile)
                    {
                        Model.SheetName = string.Empty;
                    }
                    else
                    {
                        Model.SheetName = SelectedSheetName;
                    }

                    if (!string.IsNullOrEmpty(mivenorTxtStartLine.Value))
                    {
                        Model.Start = int.Parse(mivenorTxtStartLine.Value);
                    }
                    // Inverted mapping: checkBoxImportFile checked sends IsFisrtLineToHeader
                    // false, and unchecked sends true.
                    Model.IsFisrtLineToHeader = !checkBoxImportFile.Checked;
                    Model.IsKeepSourceColumn = checkBoxAddSource.Checked;
                }
                else //Via Log By Detail showing
                {
                    // Preset-Model mode: the controls are set from Model. IsShowByLogDetail is
                    // raised first so that their change handlers skip reloading. Both nullable
                    // flags must have values here, or .Value throws InvalidOperationException.
                    mivenorTxtStartLine.Invoke(new Action(() =>
                    {
                        IsShowByLogDetail = true;
                        mivenorTxtStartLine.Value = Model.Start.ToString();
                        checkBoxImportFile.Checked = !Model.IsFisrtLineToHeader.Value;
                        checkBoxAddSource.Checked = Model.IsKeepSourceColumn.Value ? true : false;
                    }));
                }

                Model.IsFirstPreview = IsFirstPreview;
                var previewSheetExcelResModel = await _previewExcelServices.GetDataBySheetName(Model);
                MaxRows = int.Parse(previewSheetExcelResModel.MaxRows);
                // Re-enables the inputs unless the start line equals the sheet's row count.
                if ((int.Parse(mivenorTxtStartLine.Value)) != MaxRows)
                {
                    checkBoxImportFile.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = true;
                        checkBoxImportFile.Enabled = true;
                        lbxSheetName.Enabled = true;
                    }));
                }
                if (checkBoxImportFile.Checked)
                {
                    // With the box checked, a start line equal to MaxRows is rejected. For
                    // example, start 50 on a 50-row sheet throws, and the catch keeps Next
                    // disabled.
                    if (Model.Start == MaxRows)
                    {
                        btnNext.Invoke(new System.Action(() =>
                        {
                            btnNext.Enabled = false;
                        }));
                        throw new ServiceException(GarbeRa.UI.Properties.Languages.ResourceManager.GetString("020020-036"));
                    }
                }

                btnNext.Invoke(new System.Action(() =>
                {
                    btnNext.Enabled = true;
                }));

                if (string.IsNullOrEmpty(mivenorTxtStartLine.Value))
                {
                    mivenorFilePreviewTable.StartLine = 1;
                    checkBoxImportFile.Invoke(new System.Action(() =>
                    {
                        checkBoxImportFile.Enabled = false;
                        btnNext.Enabled = false;
                    }));
                }
                else
                {
                    ListTypeField = previewSheetExcelResModel.ListTypeColumn;
                    ListFormatField = previewSheetExcelResModel.ListFormatColumn;
                    if (string.IsNullOrEmpty(mivenorTxtStartLine.Value))
                    {
                        mivenorFilePreviewTable.StartLine = 1;
                        checkBoxImportFile.Invoke(new System.Action(() =>
                        {
                            checkBoxImportFile.Enabled = false;
                            btnNext.Enabled = false;
                        }));
                    }
                    else
                    {
                        mivenorFilePreviewTable.StartLine = int.Parse(mivenorTxtStartLine.Value);

                        // Runs on the UI thread. Data must have at least one row, because Data[0]
                        // serves both as the header row and for the column count.
                        mivenorFilePreviewTable.Invoke(new Action(() =>
                        {
                            // With the box unchecked, a generated header row is inserted at the
                            // top. For example, three columns give Column1, Column2 and Column3.
                            if (!checkBoxImportFile.Checked)
                            {
                                List<string> listHeaders = new List<string>();
                                for (int i = 0; i < previewSheetExcelResModel.Data[0].Count; i++)
                                {
                                    listHeaders.Add($"Column{i + 1}");
                                }
                                previewSheetExcelResModel.Data.Insert(0, listHeaders);
                            }
                            if (checkBoxAddSource.Checked)
                            {
                                _previewExcelServices.AddSourceColumnExcel(previewSheetExcelResModel, Model.FilePath, FolderSource);
                            }
                            // Headers over 64 characters need confirmation, and Next stays
                            // disabled until the user answers Yes. Yes cuts each long header to 64
                            // characters, so a 70-character name keeps its first 64. No returns an
                            // ImportForm parent to file selection.
                            if (IsMoreThan64Characters(previewSheetExcelResModel.Data[0]))
                            {
                                IsMore65ChanracterFieldName = true;
                                btnNext.Enabled = false;
                                DialogResult dialogResult = MessageUtil.ShowConfirmMessage(GarbeRa.UI.Properties.Languages._020020_123, "GARBERA");
                                if (dialogResult == DialogResult.Yes)
                                {
                                    btnNext.Enabled = true;
                                    //import and use first 64 characters as field name
                                    for (int i = 0; i < previewSheetExcelResModel.Data[0].Count; i++)
                                    {
                                        if (previewSheetExcelResModel.Data[0][i].Length > 64)
                                        {
                                            previewSheetExcelResModel.Data[0][i] = previewSheetExcelResModel.Data[0][i].Substring(0, 64);
                                        }
                                    }
                                }
                                else
                                {
                                    if (this.ParentForm is ImportForm)
                                    {
                                        this.ParentForm.HideLoading();
                                        ((ImportForm)this.ParentForm).ReturnSelectFile();
                                    }
                                }
                            }
                            else
                            {
                                IsMore65ChanracterFieldName = false;
                            }

                            // The static flag is cleared before the replacement calls and read
                            // after them to decide whether to show the info message. The replaced
                            // names are copied back into the header row one element at a time.
                            CheckSpecialReplaced.IsReplacing = false;
                            ReplaceSpecialCharactersToUnderscores(previewSheetExcelResModel.Data[0]);
                            for (int i = 0; i < ReplaceSpecialCharactersToUnderscores(previewSheetExcelResModel.Data[0]).Count; i++)
                            {
                                previewSheetExcelResModel.Data[0][i] = ReplaceSpecialCharactersToUnderscores(previewSheetExcelResModel.Data[0])[i];
                            }

                            if (CheckSpecialReplaced.IsReplacing)
                            {
                                MessageUtil.ShowInforMessage(GarbeRa.UI.Properties.Languages._999_999_983);
                            }
                            // Options are set before DataSource, so the table renders with the
                            // current header and source-column settings.
                            mivenorFilePreviewTable.IsFirstLineHeader = checkBoxImportFile.Checked;
                            mivenorFilePreviewTable.IsKeepSourceColumn = checkBoxAddSource.Checked;
                            mivenorFilePreviewTable.DataSource = previewSheetExcelResModel.Data;


                        }));
                        // The sheet list is refilled only on first load or file change. The flags
                        // are cleared after the selection, so the SelectedIndexChanged raised by
                        // the selection still sees them set and does not reload.
                        if (_flagLoadFirstTime || _flagLoadChangeFile)
                        {
                            lbxSheetName.Invoke(new System.Action(() =>
                            {
                                lbxSheetName.DataSource = previewSheetExcelResModel.SheetNames;
                                if (!string.IsNullOrEmpty(Model.SheetName))
                                {
                                    // Set so the SelectedIndexChanged raised by the line below
                                    // does not trigger a second reload.
                                    IsShowByLogDetail = true;
                                    lbxSheetName.SelectedIndex = previewSheetExcelResModel.SheetNames.IndexOf(Model.SheetName);
                                    _previousSeletedIndex = lbxSheetName.SelectedIndex;
                                }
                                else
                                {
                                    // No sheet was requested, so the sheet the service chose is
                                    // selected.
                                    lbxSheetName.SelectedIndex = previewSheetExcelResModel.IndexSheetSelect;
                                }
                                _flagLoadFirstTime = false;
                                _flagLoadChangeFile = false;
                            }));
                        }
                    }
                }
                mivenorTxtStartLine.Invoke(new Action(() =>
                {
                    mivenorTxtStartLine.Enabled = true;
                    checkBoxImportFile.Enabled = true;
                    checkBoxAddSource.Enabled = true;
                }));

                // FilePath is reset to null so that the next load reads the controls again instead
                // of pushing a preset Model.
                this.ParentForm.HideLoading();
                IsShowByLogDetail = false;
                Model.FilePath = null;
            }
            catch (ServiceException servicesException)
            {
                // Both load flags are cleared on any service error, so later selection handlers
                // reload normally.
                _flagLoadFirstTime = false;
                _flagLoadChangeFile = false;
                // Close-form codes go up to the caller; HandleDataInteral shows them and closes
                // the parent.
                if (!string.IsNullOrEmpty(servicesException?.ErrorCode) && AppConstant.EXCEPTION_CLOSE_FORM_IMPORT.Contains(servicesException.ErrorCode))
                {
                    throw;
                }
                mivenorTxtStartLine.Invoke(new Action(() =>
                {
                    mivenorTxtStartLine.Enabled = true;
                }));
                btnNext.Invoke(new System.Action(() =>
                {
                    btnNext.Enabled = false;
                }));
                Model.FilePath = null;
                this.ParentForm.HideLoading();
                // This code hides the preview and disables every input until another sheet or file
                // is chosen.
                _isEmptySheet = servicesException.ErrorCode == "020011-001";
                if (_isEmptySheet)
                {
                    mivenorFilePreviewTable.Invoke(new Action(() =>
                    {
                        mivenorFilePreviewTable.Visible = false;
                        btnNext.Enabled = false;
                        mivenorTxtStartLine.Enabled = false;
                        checkBoxImportFile.Enabled = false;
                        checkBoxAddSource.Enabled = false;
                    }));
                }

                if (servicesException.ErrorCode == "020020-029")
                {
                    checkBoxImportFile.Invoke(new Action(() =>
                    {
                        btnNext.Enabled = false;
                        checkBoxImportFile.Enabled = false;
                    }));
                }

                else if (servicesException.ErrorCode == "020020-036")
                {
                    if (checkBoxImportFile.Checked)
                    {
                        btnNext.Invoke(new System.Action(() =>
                        {
                            btnNext.Enabled = false;
                        }));
                    }
                    else
                    {
                        checkBoxImportFile.Invoke(new System.Action(() =>
                        {
                            checkBoxImportFile.Enabled = false;
                        }));
                    }
                }

                if (servicesException.ErrorCode == "050005-002")
                {
                    btnNext.Enabled = false;
                    mivenorTxtStartLine.Enabled = false;
                    checkBoxImportFile.Enabled = false;
                    checkBoxAddSource.Enabled = false;
                }
                // The error message is shown on the UI thread after the control states are set.
                this.Invoke(new Action(() =>
                {
                    MessageUtil.ShowErrorMessage(servicesException.GetMessage());
                }));
            }
            catch (System.Exception ex)
            {
                _flagLoadFirstTime = false;
                _flagLoadChangeFile = false;
                // Exceptions other than a socket inner exception or the two stop messages close
                // the parent FolderImportForm and are rethrown. Those three cases only disable
                // Next, and the method returns normally.
                if (ex.InnerException?.Source != "System.Net.Sockets" && ex.Message != "stop api cpp" && ex.Message != "stop command cpp")
                {
                    Model.FilePath = null;
                    this.ParentForm.HideLoading();

                    if (this.ParentForm is FolderImportForm)
                    {
                        ((FolderImportForm)this.ParentForm).CloseFormByChirldForm(true);
                    }
                    throw;
                }
                Model.FilePath = null;
                this.ParentForm.HideLoading();
                btnNext.Invoke(new System.Action(() =>
                {
                    btnNext.Enabled = false;
                }));
            }
        }

        /// <summary>
        /// Opens a fixed web page in the default browser through the shell. The link is hidden at
        /// Load.
        /// </summary>
        private void linkLabel1_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
        {
            var ps = new ProcessStartInfo("https://manage-staging.example/")
            {
                UseShellExecute = true
            };
            Process.Start(ps);
        }

        /// <summary>
        /// Loads the newly chosen file after the first load is done. _flagLoadChangeFile is raised
        /// first, so that resetting the start line and the header checkbox does not start checkbox
        /// reloads, and the next load refills the sheet list.
        /// </summary>
        private async void cbxFileList_SelectedIndexChanged(object? sender, EventArgs e)
        {
            ChoseFileName = cbxFileList.SelectedItem.ToString();
            if (!IsShowByLogDetail && !_flagLoadFirstTime)
            {
                btnNext.Enabled = true;
                mivenorFilePreviewTable.Visible = true;
                _flagLoadChangeFile = true;
                // For example, a FolderSource of D:\in and the item sub\a.xlsx give
                // D:\in\sub\a.xlsx.
                ExcelPath = FolderSource + "\\" + cbxFileList.SelectedItem.ToString();
                mivenorTxtStartLine.Value = 1.ToString();
                checkBoxImportFile.Checked = true;
                if (!IsShowByLogDetail)
                {
                    await HandleDataInteral();
                    IsUserChangeOption = true;

                }
            }
        }

        /// <summary>
        /// Unchecking moves the combo box back to its first file, which can trigger a file load
        /// through its handler, and then locks the combo box.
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
        /// Same reload rule as the header checkbox handler.
        /// </summary>
        private async void checkBoxAddSource_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsShowByLogDetail && !_flagLoadChangeFile)
            {
                await HandleDataInteral(false);
                IsUserChangeOption = true;
            }
        }

        /// <summary>
        /// Entry point for reloads started by the handlers. For close-form error codes it shows the
        /// message, hides the loading overlay and closes the parent form instead of rethrowing; any
        /// other ServiceException is rethrown.
        /// </summary>
        private async Task HandleDataInteral(bool IsFirstPreview = true)
        {
            try
            {
                await GetDataExcel(IsFirstPreview);

            }
            catch (ServiceException ex)
            {
                if (!string.IsNullOrEmpty(ex?.ErrorCode) && AppConstant.EXCEPTION_CLOSE_FORM_IMPORT.Contains(ex.ErrorCode))
                {
                    MessageUtil.ShowErrorMessage(ex?.GetMessage() ?? "");
                    this.ParentForm.HideLoading();
                    HandleCloseParentForm();
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// When called off the UI thread, the method invokes itself on the UI thread and returns.
        /// Only a FolderImportForm parent is closed; any other parent is left open.
        /// </summary>
        private void HandleCloseParentForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(HandleCloseParentForm));
                return;
            }

            if (this.ParentForm is FolderImportForm _ParentForm)
            {
                _ParentForm.CloseFormByChirldForm(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; most positions and texts come from the resource file. Event wiring is
        /// done here, except CheckBoxImportFile_CheckedChanged, which is attached at Load. The
        /// start line begins at "1" and checkBoxAddSource begins checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORPreviewExcelFolder));
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            panel7 = new Panel();
            panel11 = new Panel();
            panel14 = new Panel();
            checkBoxAddSource = new CheckBox();
            label4 = new Label();
            mivenorLabel2 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            mivenorLabel6 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            checkBoxImportFile = new CheckBox();
            mivenorTxtStartLine = new MIVENORTextBoxGroup();
            label3 = new Label();
            mivenorLabel1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbxSheetName = new ListBox();
            panel10 = new Panel();
            btnCancel = new Button();
            btnNext = new Button();
            panel9 = new Panel();
            linkLabel1 = new LinkLabel();
            panel8 = new Panel();
            label1 = new Label();
            panel6 = new Panel();
            panel5 = new Panel();
            panel2 = new Panel();
            mivenorFilePreviewTable = new MIVENORFilePreviewTable();
            panel3 = new Panel();
            checkBoxBaseFile = new CheckBox();
            label2 = new Label();
            panel13 = new Panel();
            panel12 = new Panel();
            panel4 = new Panel();
            cbxFileList = new ComboBox();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            panel7.SuspendLayout();
            panel11.SuspendLayout();
            panel14.SuspendLayout();
            panel10.SuspendLayout();
            panel9.SuspendLayout();
            panel8.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(panel2, 1, 1);
            tableLayoutPanel1.Controls.Add(panel3, 0, 0);
            tableLayoutPanel1.Controls.Add(panel4, 1, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(panel7);
            panel1.Controls.Add(panel6);
            panel1.Controls.Add(panel5);
            panel1.Name = "panel1";
            // 
            // panel7
            // 
            resources.ApplyResources(panel7, "panel7");
            panel7.Controls.Add(panel11);
            panel7.Controls.Add(panel10);
            panel7.Controls.Add(panel9);
            panel7.Controls.Add(panel8);
            panel7.Name = "panel7";
            // 
            // panel11
            // 
            resources.ApplyResources(panel11, "panel11");
            panel11.Controls.Add(panel14);
            panel11.Controls.Add(lbxSheetName);
            panel11.Name = "panel11";
            // 
            // panel14
            // 
            resources.ApplyResources(panel14, "panel14");
            panel14.Controls.Add(checkBoxAddSource);
            panel14.Controls.Add(label4);
            panel14.Controls.Add(mivenorLabel2);
            panel14.Controls.Add(mivenorLabel6);
            panel14.Controls.Add(checkBoxImportFile);
            panel14.Controls.Add(mivenorTxtStartLine);
            panel14.Controls.Add(label3);
            panel14.Controls.Add(mivenorLabel1);
            panel14.Name = "panel14";
            // 
            // checkBoxAddSource
            // 
            resources.ApplyResources(checkBoxAddSource, "checkBoxAddSource");
            checkBoxAddSource.Checked = true;
            checkBoxAddSource.CheckState = CheckState.Checked;
            checkBoxAddSource.Name = "checkBoxAddSource";
            checkBoxAddSource.UseVisualStyleBackColor = true;
            checkBoxAddSource.CheckedChanged += checkBoxAddSource_CheckedChanged;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // mivenorLabel2
            // 
            resources.ApplyResources(mivenorLabel2, "mivenorLabel2");
            mivenorLabel2.ColorBoder = Color.Empty;
            mivenorLabel2.Name = "mivenorLabel2";
            // 
            // mivenorLabel6
            // 
            resources.ApplyResources(mivenorLabel6, "mivenorLabel6");
            mivenorLabel6.ColorBoder = Color.Empty;
            mivenorLabel6.Name = "mivenorLabel6";
            // 
            // checkBoxImportFile
            // 
            resources.ApplyResources(checkBoxImportFile, "checkBoxImportFile");
            checkBoxImportFile.Name = "checkBoxImportFile";
            checkBoxImportFile.UseVisualStyleBackColor = true;
            // 
            // mivenorTxtStartLine
            // 
            resources.ApplyResources(mivenorTxtStartLine, "mivenorTxtStartLine");
            mivenorTxtStartLine.BorderColor = SystemColors.ControlDark;
            mivenorTxtStartLine.FontSizeGroupBox = 9F;
            mivenorTxtStartLine.GroupBoxName = "";
            mivenorTxtStartLine.IsTextBoxInImportForm = false;
            mivenorTxtStartLine.Name = "mivenorTxtStartLine";
            mivenorTxtStartLine.PlaceholderText = "";
            mivenorTxtStartLine.TypeOfTextbox = '\0';
            mivenorTxtStartLine.Value = "1";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // mivenorLabel1
            // 
            resources.ApplyResources(mivenorLabel1, "mivenorLabel1");
            mivenorLabel1.ColorBoder = Color.Empty;
            mivenorLabel1.Name = "mivenorLabel1";
            // 
            // lbxSheetName
            // 
            resources.ApplyResources(lbxSheetName, "lbxSheetName");
            lbxSheetName.BorderStyle = BorderStyle.FixedSingle;
            lbxSheetName.DrawMode = DrawMode.OwnerDrawFixed;
            lbxSheetName.FormattingEnabled = true;
            lbxSheetName.Name = "lbxSheetName";
            lbxSheetName.DrawItem += ListBox_DrawItems;
            lbxSheetName.SelectedIndexChanged += LbxSheetName_SelectedIndexChanged;
            // 
            // panel10
            // 
            resources.ApplyResources(panel10, "panel10");
            panel10.Controls.Add(btnCancel);
            panel10.Controls.Add(btnNext);
            panel10.Name = "panel10";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // btnNext
            // 
            resources.ApplyResources(btnNext, "btnNext");
            btnNext.BackColor = Color.FromArgb(76, 92, 129);
            btnNext.ForeColor = Color.White;
            btnNext.Name = "btnNext";
            btnNext.UseVisualStyleBackColor = false;
            btnNext.Click += BtnNext_Click;
            // 
            // panel9
            // 
            resources.ApplyResources(panel9, "panel9");
            panel9.Controls.Add(linkLabel1);
            panel9.Name = "panel9";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(linkLabel1, "linkLabel1");
            linkLabel1.Name = "linkLabel1";
            linkLabel1.TabStop = true;
            linkLabel1.LinkClicked += linkLabel1_LinkClicked;
            // 
            // panel8
            // 
            resources.ApplyResources(panel8, "panel8");
            panel8.Controls.Add(label1);
            panel8.Name = "panel8";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // panel6
            // 
            resources.ApplyResources(panel6, "panel6");
            panel6.Name = "panel6";
            // 
            // panel5
            // 
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(mivenorFilePreviewTable);
            panel2.Name = "panel2";
            // 
            // mivenorFilePreviewTable
            // 
            resources.ApplyResources(mivenorFilePreviewTable, "mivenorFilePreviewTable");
            mivenorFilePreviewTable.IsFirstLineHeader = true;
            mivenorFilePreviewTable.IsKeepSourceColumn = true;
            mivenorFilePreviewTable.Name = "mivenorFilePreviewTable";
            mivenorFilePreviewTable.OriginTypes = null;
            mivenorFilePreviewTable.StartLine = 1L;
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.Controls.Add(checkBoxBaseFile);
            panel3.Controls.Add(label2);
            panel3.Controls.Add(panel13);
            panel3.Controls.Add(panel12);
            panel3.Name = "panel3";
            // 
            // checkBoxBaseFile
            // 
            resources.ApplyResources(checkBoxBaseFile, "checkBoxBaseFile");
            checkBoxBaseFile.Name = "checkBoxBaseFile";
            checkBoxBaseFile.UseVisualStyleBackColor = true;
            checkBoxBaseFile.CheckedChanged += checkBoxBaseFile_CheckedChanged;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // panel13
            // 
            resources.ApplyResources(panel13, "panel13");
            panel13.Name = "panel13";
            // 
            // panel12
            // 
            resources.ApplyResources(panel12, "panel12");
            panel12.Name = "panel12";
            // 
            // panel4
            // 
            resources.ApplyResources(panel4, "panel4");
            panel4.Controls.Add(cbxFileList);
            panel4.Name = "panel4";
            // 
            // cbxFileList
            // 
            resources.ApplyResources(cbxFileList, "cbxFileList");
            cbxFileList.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxFileList.FormattingEnabled = true;
            cbxFileList.Name = "cbxFileList";
            cbxFileList.SelectedIndexChanged += cbxFileList_SelectedIndexChanged;
            // 
            // MIVENORPreviewExcelFolder
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(tableLayoutPanel1);
            Name = "MIVENORPreviewExcelFolder";
            Load += MIVENORPreviewExcel_Load;
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            panel11.ResumeLayout(false);
            panel11.PerformLayout();
            panel14.ResumeLayout(false);
            panel14.PerformLayout();
            panel10.ResumeLayout(false);
            panel9.ResumeLayout(false);
            panel8.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel4.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
