/*
 * Walks the user through importing a whole folder of Excel, delimited-text or mail files into one
 * table, as a series of pages docked on the same form. The Shown handler either replays saved
 * command options, which rebuilds the preview and jumps straight to the field page, or builds a
 * preview for the first file of a folder chosen elsewhere. Each preview's Next callback feeds its
 * type, format, digit and name lists into one shared properties-field control. That control's Next
 * builds an import script, asks where to save the table, and runs the folder import while a
 * progress bar follows the service callbacks. The _isCloseByUser flag must be cleared before any
 * close made on purpose, or the closing handler asks the user to confirm.
 */
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
using TalraRen.CustomControl.MIVENORImportForm;

namespace GarbeRa.UI.Forms
{
    public partial class FolderImportForm : Form
    {
        /// <summary>
        /// Resolved once per form instance and used for three jobs: reading saved field settings,
        /// detecting the type of a picked file, and running the final folder import.
        /// </summary>
        private readonly IImportService _importServices = ServiceProvider.GetService<IImportService>();

        /// <summary>
        /// Read by ImportForm_FormClosing: while true, a close asks the user to confirm; every path
        /// that closes on purpose sets it to false first so no question appears.
        /// </summary>
        private bool _isCloseByUser = true;

        /// <summary>
        /// Only one of the three previews is used, chosen by ImportFileType; it is kept across Back
        /// and Next so the user's choices survive moving between pages.
        /// </summary>
        private MIVENORPreviewExcelFolder _previewExcel;

        private MIVENORPreviewTextFileFolder _previewTextfile;

        private MIVENORPreviewEmailFolder _previewEmailfile;

        /// <summary>
        /// Created lazily on the first Next from any preview and then reused, so later Next clicks
        /// only refresh it instead of rebuilding it.
        /// </summary>
        private MIVENORPropertiesField _propertiesField;

        /// <summary>
        /// Built with the form but added to Controls only by InitializeProgressBar, and shown once
        /// the import callback reports a percentage.
        /// </summary>
        private TextProgressBar textProgress = new TextProgressBar();

        /// <summary>
        /// Subfolder under the last project path that the save dialog opens in;
        /// SaveFileDialog_FileOk also rejects save paths outside it.
        /// </summary>
        private const string TABLE_FORDER_IN_PROJECT = "04_table";

        /// <summary>
        /// Subfolder under the last project path that ReturnSelectFile opens first when no earlier
        /// import path is remembered.
        /// </summary>
        private const string SOURCE_FORDER_IN_PROJECT = "03_source";

        /// <summary>
        /// Set to true when the form replays saved command options; BackClickPropertiesField sets
        /// it back to false once the user returns to a preview.
        /// </summary>
        public bool _isFirstPrevewByLog = false;

        /// <summary>
        /// When true, the Shown handler rebuilds FolderSource from DownLoadPathFolder and
        /// OnlineFolderPath before reading the first file.
        /// </summary>
        public bool IsOnlineImportFolder = false;

        public bool IsDownloadOnlineFolder = false;

        /// <summary>
        /// Compared against a lower-cased extension, so ".CSV" and ".Txt" also match.
        /// </summary>
        private static readonly string[] ALLOWED_TYPE_TEXT_FILE = new string[3] { ".txt", ".csv", ".tsv" };

        public string FolderSource { get; set; }

        /// <summary>
        /// Must hold at least one entry when CommandOptions.FolderSource is null, because the Shown
        /// handler reads element 0 without checking the count.
        /// </summary>
        public List<TableFolderInfo> FileinFolder { get; set; }

        /// <summary>
        /// Holds either "SUBFOLDER" or an empty string, and is copied unchanged into the script's
        /// SubFolder field.
        /// </summary>
        public string SubFolder { get; set; }

        /// <summary>
        /// Chooses the branch in every step; any value other than EXCEL or CSV takes the mail-file
        /// branch.
        /// </summary>
        public TypeOfFileImport ImportFileType { get; set; }

        /// <summary>
        /// A non-null FolderSource here makes the Shown handler replay these options instead of
        /// using FolderSource and FileinFolder.
        /// </summary>
        public CommandOptionsImportModel CommandOptions { get; set; } = new CommandOptionsImportModel();


        /// <summary>
        /// These online-import values are copied into the script by NextClickPropertiesField only
        /// after the user confirms a save path.
        /// </summary>
        public string OnlineFolderPath { get; set; }

        public string URLImportDriveFolder { get; set; }
        public string EmailOauthFolder { get; set; }
        public string TypeDriveFolder { get; set; }
        public string DownLoadPathFolder { get; set; }

        public delegate void CallbackDelegate(CallbackExecuteRes model);

        public FolderImportForm()
        {
            InitializeComponent();
            // The form opens maximized; ImportForm_SizeChanged may then match it to the owner's
            // window state.
            base.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Rebuilds the preview from saved options, applies the saved field settings to it, and
        /// then calls the matching Next handler so the user lands straight on the field page. A
        /// ServiceException is rethrown only when CloseFormWhenException does not close the form.
        /// </summary>
        private async Task ShowFormByLogDetail(CommandOptionsImportModel commandOptions)
        {
            try
            {
                base.Text = Languages.TitleExcelFolderImport_SheetSelect;
                // Relative folders are resolved against the directory that holds the last project.
                // For example "03_source\data" becomes <dir>\03_source\data, "data" becomes
                // <dir>\03_source\data, and "" becomes <dir>\03_source.
                if (!Path.IsPathRooted(commandOptions.FolderSource))
                {
                    if (commandOptions.FolderSource.StartsWith("03_source") || commandOptions.FolderSource.StartsWith("05_export"))
                    {
                        commandOptions.FolderSource = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), commandOptions.FolderSource);
                    }
                    else if (commandOptions.FolderSource.StartsWith("\\") || commandOptions.FolderSource == "")
                    {
                        // A leading backslash is appended by concatenation, because Path.Combine
                        // would treat "\data" as rooted and drop the project directory; so "\data"
                        // becomes <dir>\03_source\data.
                        commandOptions.FolderSource = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "03_source") + commandOptions.FolderSource;
                    }
                    else
                    {
                        commandOptions.FolderSource = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "03_source", commandOptions.FolderSource);
                    }
                }

                // A saved base file must still exist directly under the resolved folder, or the
                // replay stops before any scan.
                if (!string.IsNullOrEmpty(commandOptions.BaseFile) && !File.Exists(commandOptions.FolderSource + "\\" + commandOptions.BaseFile))
                {
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "020020-052",
                        ErrorParam = new List<string> { commandOptions.ImportFileSource }
                    });
                }

                List<TableFolderInfo> filesInFolder = new List<TableFolderInfo>();
                string[] filesPath;
                // Any failure while listing or classifying files, such as a missing folder or a
                // denied directory, is replaced by a single ServiceException and the original
                // exception is dropped.
                try
                {
                    if (commandOptions.SubFolder)
                    {
                        // With SubFolder set the scan goes through every nested directory;
                        // otherwise it lists only the top level.
                        filesPath = Directory.GetFiles(commandOptions.FolderSource, "*", SearchOption.AllDirectories);
                    }
                    else
                    {
                        filesPath = Directory.GetFiles(commandOptions.FolderSource);
                    }

                    foreach (string path in filesPath)
                    {
                        // SubFolder keeps the path relative to the source, with a trailing
                        // backslash. For example, with source C:\s, the file C:\s\a\b.xlsx gives
                        // "a\" and C:\s\b.xlsx gives "".
                        TableFolderInfo fileImportInFolder = new TableFolderInfo
                        {
                            FileName = Path.GetFileName(path),
                            FileType = Path.GetExtension(path),
                            SubFolder = path.Replace(Path.GetFileName(path), string.Empty).Replace(commandOptions.FolderSource + "\\", string.Empty)
                        };

                        //Folder Excel
                        if (ImportFileType == TypeOfFileImport.EXCEL)
                        {
                            // Only .xlsx and .xls files are kept for an Excel import, compared in
                            // lower case.
                            if (fileImportInFolder.FileType.ToLower() == ".xlsx" || fileImportInFolder.FileType.ToLower() == ".xls")
                            {
                                filesInFolder.Add(fileImportInFolder);
                            }
                        }
                        else if (ImportFileType == TypeOfFileImport.CSV)
                        {
                            if (ALLOWED_TYPE_TEXT_FILE.Contains(fileImportInFolder.FileType.ToLower()))
                            {
                                filesInFolder.Add(fileImportInFolder);
                            }
                        }
                        else
                        {
                            // Any type that is neither Excel nor CSV keeps only .ost, .pst and
                            // .msg files.
                            if (fileImportInFolder.FileType.ToLower() == ".ost" || fileImportInFolder.FileType.ToLower() == ".pst" || fileImportInFolder.FileType.ToLower() == ".msg")
                            {
                                filesInFolder.Add(fileImportInFolder);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "020020-059"
                    });
                }
                // These values are stored on the form so NextClickPropertiesField can put them
                // into the script later; the replay does not read them itself.
                IsOnlineImportFolder = commandOptions.IsOnlineImport;
                OnlineFolderPath = commandOptions.OnlinePath;
                URLImportDriveFolder = commandOptions.URLImportDrive;
                EmailOauthFolder = commandOptions.EmailOauth;
                TypeDriveFolder = commandOptions.TypeDrive;
                DownLoadPathFolder = commandOptions.DownLoadPath;
                // The returned lists are given to the preview as they are, and are then changed in
                // place by the Insert calls below.
                var (columnNames, MappingColumnName, types, formats, digits) = _importServices.GetFieldInfor(commandOptions.Fields);

                if (ImportFileType == TypeOfFileImport.EXCEL)
                {
                    SubFolder = commandOptions.SubFolder ? "SUBFOLDER" : "";
                    base.Text = Languages.TitleExcelFolderImport_SheetSelect;
                    // The Excel preview is built only once, so a second replay on the same form
                    // skips straight to the field page.
                    if (_previewExcel == null)
                    {
                        string fileName = commandOptions.BaseFile;
                        // Without a saved base file, the first matching file is previewed,
                        // prefixed with its subfolder. An empty folder closes the form without a
                        // prompt and then throws, so the catch below shows the error.
                        if (string.IsNullOrEmpty(commandOptions.BaseFile))
                        {
                            if (filesInFolder.Count == 0)
                            {
                                // The flag is cleared before Close so the closing handler neither
                                // asks nor cancels; the throw that follows still runs.
                                _isCloseByUser = false;
                                Close();
                                throw new ServiceException(new MIVENORResError
                                {
                                    Detail = "020021-238",
                                    ErrorParam = new List<string> { commandOptions.FolderSource }
                                });
                            }
                            fileName = filesInFolder[0].FileName;
                            if (!string.IsNullOrEmpty(filesInFolder[0].SubFolder))
                            {
                                fileName = Path.Combine(filesInFolder[0].SubFolder, fileName);
                            }
                        }
                        _previewExcel = new MIVENORPreviewExcelFolder()
                        {
                            ExcelPath = commandOptions.FolderSource + "\\" + fileName,
                            FolderSource = commandOptions.FolderSource,
                            FilesInFolder = filesInFolder,
                            NextClickEvent = NextClickPreviewExcel,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill,
                            IsShowByLogDetail = true,
                        };
                        base.Controls.Add(_previewExcel);
                        // The base-file checkbox is ticked only when the saved options named a
                        // base file.
                        _previewExcel.ChangeCheckBoxBaseFile(!string.IsNullOrEmpty(commandOptions.BaseFile));
                        // End is fixed at 100 whatever the saved options say; the other values
                        // come from the saved options.
                        _previewExcel.Model = new ImportExcelReqModel
                        {
                            SheetName = commandOptions.SheetName,
                            Start = commandOptions.ImportStartLine,
                            End = 100,
                            IsFisrtLineToHeader = commandOptions.IsStartLineToHeader,
                            FilePath = commandOptions.FolderSource + "\\" + fileName,
                            IsKeepSourceColumn = commandOptions.IsKeepSourceColumn,
                        };
                        _previewExcel.ChoseFileName = fileName;

                        // The data is loaded before the saved lists are assigned below, so the
                        // saved types and formats are the values that remain on the preview.
                        await _previewExcel.GetDataForm();

                        _previewExcel.ListTypeField = types;
                        _previewExcel.ListFormatField = formats;
                        _previewExcel.AllChar = commandOptions.AllChar;
                        _previewExcel.FieldShow = columnNames;
                        _previewExcel.InsertColumnsIndex = commandOptions.InsertFieldsIndex;
                        _previewExcel.MappingColumnName = MappingColumnName;
                        _previewExcel.DecimalDigits = digits;
                        // Keeping the source column puts two leading columns in the Excel field
                        // list, file name and sheet name. Each gets type "str", an empty format
                        // and 0 digits at the same index, so every list stays aligned with
                        // FieldShow.
                        if (commandOptions.IsKeepSourceColumn)
                        {
                            _previewExcel.FieldShow.Insert(0, AppSettingUtils.Language == "ja" ? "ソースファイル名" : "SOURCE_FILE");
                            _previewExcel.FieldShow.Insert(1, AppSettingUtils.Language == "ja" ? "シート名" : "SHEET_NAME");
                            _previewExcel.ListTypeField.Insert(0, "str");
                            _previewExcel.ListFormatField.Insert(0, "");
                            _previewExcel.DecimalDigits.Insert(0, 0);
                            _previewExcel.ListTypeField.Insert(1, "str");
                            _previewExcel.ListFormatField.Insert(1, "");
                            _previewExcel.DecimalDigits.Insert(1, 0);
                        }
                    }
                    // Moves straight on to the field page with the saved settings applied.
                    NextClickPreviewExcel();
                }
                else if (ImportFileType == TypeOfFileImport.CSV)
                {
                    base.Text = Languages.TitleTextFileFolderImport_Settingfile;
                    SubFolder = commandOptions.SubFolder ? "SUBFOLDER" : "";
                    // Unlike the Excel and mail branches, the text preview is created on every
                    // replay without a null check.
                    _previewTextfile = new MIVENORPreviewTextFileFolder
                    {
                        FolderSource = commandOptions.FolderSource,
                        FilesInFolder = filesInFolder,
                        NextClickEvent = NextClickPreviewTextFile,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill
                    };
                    string fileName = commandOptions.BaseFile;
                    if (string.IsNullOrEmpty(commandOptions.BaseFile))
                    {
                        if (filesInFolder.Count == 0)
                        {
                            _isCloseByUser = false;
                            Close();
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020021-238",
                                ErrorParam = new List<string> { commandOptions.FolderSource }
                            });
                        }
                        fileName = filesInFolder[0].FileName;
                        if (!string.IsNullOrEmpty(filesInFolder[0].SubFolder))
                        {
                            fileName = filesInFolder[0].SubFolder + "\\" + fileName;
                        }
                    }
                    base.Controls.Add(_previewTextfile);
                    _previewTextfile.ChangeCheckBoxBaseFile(!string.IsNullOrEmpty(commandOptions.BaseFile));
                    _previewTextfile.ChoseFileName = fileName;
                    // Head is 100 and Top is the saved start line; the folder and project paths
                    // are passed along with the file path.
                    ImportTextFileReqModel importTextFileReqModel = new ImportTextFileReqModel
                    {
                        FilePath = commandOptions.FolderSource + "\\" + fileName,
                        Head = 100,
                        Top = commandOptions.ImportStartLine,
                        IsFisrtLineToHeader = commandOptions.IsStartLineToHeader,
                        Delimitedchar = commandOptions.Delimiter,
                        Encode = commandOptions.Encode,
                        Quotechar = commandOptions.QuotationsMark,
                        IsKeepSourceColumn = commandOptions.IsKeepSourceColumn,
                        FolderPath = commandOptions.FolderSource,
                        ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                    };
                    // The second argument is false here, while the fresh-import paths in the Shown
                    // handler and ReturnSelectFile pass true.
                    await _previewTextfile.GetDataForm(importTextFileReqModel, false);

                    _previewTextfile.ListTypeField = types;
                    _previewTextfile.ListFormatField = formats;
                    _previewTextfile.AllChar = commandOptions.AllChar;
                    _previewTextfile.DelimiterCharater = commandOptions.Delimiter;
                    _previewTextfile.FileEncode = commandOptions.Encode;
                    _previewTextfile.QuotationMark = commandOptions.QuotationsMark;
                    _previewTextfile.IsFisrtLineToHeader = commandOptions.IsStartLineToHeader;
                    _previewTextfile.InsertColumnsIndex = commandOptions.InsertFieldsIndex;
                    _previewTextfile.FieldShow = columnNames;
                    _previewTextfile.MappingColumnName = MappingColumnName;
                    _previewTextfile.DecimalDigits = digits;
                    _previewTextfile.IsKeepSourceColumn = commandOptions.IsKeepSourceColumn;
                    // Text imports gain only one leading column, the source file name, with
                    // matching entries in the type, format and digit lists.
                    if (commandOptions.IsKeepSourceColumn)
                    {
                        _previewTextfile.FieldShow.Insert(0, AppSettingUtils.Language == "ja" ? "ソースファイル名" : "SOURCE_FILE");
                        _previewTextfile.ListTypeField.Insert(0, "str");
                        _previewTextfile.ListFormatField.Insert(0, "");
                        _previewTextfile.DecimalDigits.Insert(0, 0);
                    }
                    NextClickPreviewTextFile();
                }
                else
                {
                    SubFolder = commandOptions.SubFolder ? "SUBFOLDER" : "";
                    base.Text = Languages.TitleTextFileFolderImport_Settingfile;
                    if (_previewEmailfile == null)
                    {
                        string fileName = commandOptions.BaseFile;
                        if (string.IsNullOrEmpty(commandOptions.BaseFile))
                        {
                            if (filesInFolder.Count == 0)
                            {
                                _isCloseByUser = false;
                                Close();
                                throw new ServiceException(new MIVENORResError
                                {
                                    Detail = "020021-238",
                                    ErrorParam = new List<string> { commandOptions.FolderSource }
                                });
                            }
                            fileName = filesInFolder[0].FileName;
                            if (!string.IsNullOrEmpty(filesInFolder[0].SubFolder))
                            {
                                fileName = filesInFolder[0].SubFolder + "\\" + fileName;
                            }
                        }
                        _previewEmailfile = new MIVENORPreviewEmailFolder()
                        {
                            EmailPath = commandOptions.FolderSource + "\\" + fileName,
                            FolderSource = commandOptions.FolderSource,
                            FilesInFolder = filesInFolder,
                            NextClickEvent = NextClickPreviewEmail,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill,
                            IsShowByLogDetail = true,
                        };
                        base.Controls.Add(_previewEmailfile);
                        _previewEmailfile.ChangeCheckBoxBaseFile(!string.IsNullOrEmpty(commandOptions.BaseFile));
                        // The saved start line is cast to long for the mail request model.
                        _previewEmailfile.Model = new ImportEmailReqModel
                        {
                            Start = (long)commandOptions.ImportStartLine,
                            IsFisrtLineToHeader = commandOptions.IsStartLineToHeader,
                            FilePath = commandOptions.FolderSource + "\\" + fileName,
                            IsKeepSourceColumn = commandOptions.IsKeepSourceColumn,
                        };
                        _previewEmailfile.ChoseFileName = fileName;

                        await _previewEmailfile.GetDataForm();

                        _previewEmailfile.ListTypeField = types;

                        _previewEmailfile.ListFormatField = formats;
                        _previewEmailfile.AllChar = commandOptions.AllChar;
                        _previewEmailfile.FieldShow = columnNames;
                        _previewEmailfile.InsertColumnsIndex = commandOptions.InsertFieldsIndex;
                        _previewEmailfile.MappingColumnName = MappingColumnName;
                        _previewEmailfile.DecimalDigits = digits;
                        // Mail imports, like text imports, add only the source-file-name column
                        // when the source column is kept.
                        if (commandOptions.IsKeepSourceColumn)
                        {
                            _previewEmailfile.FieldShow.Insert(0, AppSettingUtils.Language == "ja" ? "ソースファイル名" : "SOURCE_FILE");
                            _previewEmailfile.ListTypeField.Insert(0, "str");
                            _previewEmailfile.ListFormatField.Insert(0, "");
                            _previewEmailfile.DecimalDigits.Insert(0, 0);
                        }
                    }
                    NextClickPreviewEmail();
                }

                Show();
                AppSettingUtils.LastImportFilePath = openFileDialog.FileName;
            }
            catch (ServiceException servicesException)
            {
                // The message is always shown; the exception is rethrown only when its code is not
                // one that closes the form.
                if (!CloseFormWhenException(servicesException))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs once when the form first appears. As an async void handler, any exception other
        /// than ServiceException escapes to the UI thread's exception handling.
        /// </summary>
        private async void ImportForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // The progress bar is set up and registered on the event bus before either branch,
                // so the replay path also gets progress reporting.
                InitializeProgressBar();
                if (CommandOptions.FolderSource != null)
                {
                    _isFirstPrevewByLog = true;
                    await ShowFormByLogDetail(CommandOptions);
                }
                else
                {
                    string path = string.Empty;
                    if (IsOnlineImportFolder)
                    {
                        // For an online import the files live in the download location, so
                        // FolderSource is replaced with DownLoadPathFolder combined with
                        // OnlineFolderPath.
                        FolderSource = Path.Combine(DownLoadPathFolder, OnlineFolderPath);
                    }
                    // Built by concatenation, which relies on SubFolder being empty or ending in a
                    // backslash. For example "C:\s" + "\" + "a\" + "x.csv" gives C:\s\a\x.csv.
                    path = FolderSource + "\\" + FileinFolder[0].SubFolder + FileinFolder[0].FileName;
                    base.Text = Languages.TitleExcelFolderImport_SheetSelect;

                    if (ImportFileType == TypeOfFileImport.EXCEL)
                    {
                        if (_previewExcel == null)
                        {
                            _previewExcel = new MIVENORPreviewExcelFolder()
                            {
                                ExcelPath = path,
                                FolderSource = FolderSource,
                                FilesInFolder = FileinFolder,
                                NextClickEvent = NextClickPreviewExcel,
                                CancelClickEvent = CloseForm,
                                Dock = DockStyle.Fill,
                            };
                            base.Controls.Add(_previewExcel);
                            // A fresh folder import starts with the base-file checkbox cleared.
                            _previewExcel.ChangeCheckBoxBaseFile(false);
                            await _previewExcel.GetDataForm();
                        }
                    }
                    else if (ImportFileType == TypeOfFileImport.CSV)
                    {
                        base.Text = Languages.TitleTextFileFolderImport_Settingfile;
                        _previewTextfile = new MIVENORPreviewTextFileFolder
                        {
                            InputTextFilePath = path,
                            FolderSource = FolderSource,
                            FilesInFolder = FileinFolder,
                            NextClickEvent = NextClickPreviewTextFile,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        base.Controls.Add(_previewTextfile);
                        // An empty request model is passed with true, unlike the filled model and
                        // false used on replay.
                        ImportTextFileReqModel importTextFileReqModel = new ImportTextFileReqModel();
                        _previewTextfile.ChangeCheckBoxBaseFile(false);
                        await _previewTextfile.GetDataForm(importTextFileReqModel, true);
                    }
                    else
                    {
                        base.Text = Languages.TitleTextFileFolderImport_Settingfile;
                        _previewEmailfile = new MIVENORPreviewEmailFolder()
                        {
                            EmailPath = path,
                            FolderSource = FolderSource,
                            FilesInFolder = FileinFolder,
                            NextClickEvent = NextClickPreviewEmail,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill,
                        };
                        base.Controls.Add(_previewEmailfile);
                        _previewEmailfile.ChangeCheckBoxBaseFile(false);
                        await _previewEmailfile.GetDataForm();
                    }
                    // The maximize and minimize boxes are turned on only on this fresh-import
                    // path.
                    base.MaximizeBox = true;
                    base.MinimizeBox = true;
                    Show();
                }
            }
            catch (ServiceException servicesException)
            {
                if (!CloseFormWhenException(servicesException))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves from the Excel preview to the field page. On the first visit it builds the page
        /// from the preview's lists; on later visits it refreshes the page only if the user changed
        /// preview options.
        /// </summary>
        private void NextClickPreviewExcel()
        {
            this.Text = Languages.TitleFolferImport_FieldSetting;
            if (_propertiesField == null)
            {
                // All-character mode rewrites every type to "str" and every format to empty before
                // the Origin snapshots below are taken, so those snapshots hold the rewritten
                // values.
                if (_previewExcel.AllChar)
                {
                    for (int i = 0; i < _previewExcel.ListTypeField.Count; i++)
                    {
                        _previewExcel.ListTypeField[i] = "str";
                    }
                    for (int i = 0; i < _previewExcel.ListFormatField.Count; i++)
                    {
                        _previewExcel.ListFormatField[i] = string.Empty;
                    }
                }
                // The current lists are handed over as the same List objects, so edits on the
                // field page are visible through the preview. The Origin lists are new copies made
                // at this moment, and the preview table is copied with DataTable.Copy.
                _propertiesField = new MIVENORPropertiesField
                {
                    Dock = DockStyle.Fill,
                    ListTypeField = _previewExcel.ListTypeField,
                    ListFormatField = _previewExcel.ListFormatField,
                    ListDecimalDigits = _previewExcel.DecimalDigits,
                    ListFormatFieldOrigin = new List<string>(_previewExcel.ListFormatField),
                    ListTypeFieldOrigin = new List<string>(_previewExcel.ListTypeField),
                    ListDecimalFieldOrigin = new List<int>(_previewExcel.DecimalDigits),
                    MappingColumnName = _previewExcel.MappingColumnName,
                    DataSourceTableView = _previewExcel?.DataTablePreview.Copy(),
                    InsertColumnIndex = _previewExcel.InsertColumnsIndex,
                    FieldShow = _previewExcel.FieldShow,
                    FileName = _previewExcel.ChoseFileName,
                    SheetName = _previewExcel.SelectedSheetName,
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    AllChar = _previewExcel.AllChar,
                    PathTable = openFileDialog.FileName,
                };
                base.Controls.Add(_propertiesField);
            }
            else if (_previewExcel.IsUserChangeOption)
            {
                _propertiesField.SheetName = _previewExcel.SelectedSheetName;
                _propertiesField.ListTypeField = _previewExcel.ListTypeField;
                _propertiesField.ListFormatField = _previewExcel.ListFormatField;
                _propertiesField.ListDecimalDigits = _previewExcel.DecimalDigits;
                _propertiesField.DataSourceTableView = _previewExcel?.DataTablePreview.Copy();
                _propertiesField.PathTable = openFileDialog.FileName;
            }
            // The file name is refreshed on every visit because the user may pick a different file
            // even without changing options.
            _propertiesField.FileName = _previewExcel.ChoseFileName;
            // All pages are docked to fill the form, so bringing one to the front is what shows
            // it.
            _propertiesField.BringToFront();
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Text counterpart of NextClickPreviewExcel; it does not rewrite types for all-character
        /// mode and always sends an empty sheet name.
        /// </summary>
        private void NextClickPreviewTextFile()
        {
            this.Text = Languages.TitleFolferImport_FieldSetting;
            if (_propertiesField == null)
            {
                _propertiesField = new MIVENORPropertiesField
                {
                    Dock = DockStyle.Fill,
                    ListTypeField = _previewTextfile.ListTypeField,
                    ListFormatField = _previewTextfile.ListFormatField,
                    ListDecimalDigits = _previewTextfile.DecimalDigits,
                    ListFormatFieldOrigin = new List<string>(_previewTextfile.ListFormatField),
                    ListTypeFieldOrigin = new List<string>(_previewTextfile.ListTypeField),
                    ListDecimalFieldOrigin = new List<int>(_previewTextfile.DecimalDigits),
                    MappingColumnName = _previewTextfile.MappingColumnName,
                    DataSourceTableView = _previewTextfile?.DataTablePreview.Copy(),
                    InsertColumnIndex = _previewTextfile.InsertColumnsIndex,
                    FieldShow = _previewTextfile.FieldShow,
                    AllChar = _previewTextfile.AllChar,
                    FileName = _previewTextfile.ChoseFileName,
                    SheetName = string.Empty,
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    PathTable = openFileDialog.FileName,
                };
                base.Controls.Add(_propertiesField);
            }
            else if (_previewTextfile.IsUserChangeOption)
            {
                _propertiesField.ListTypeField = _previewTextfile.ListTypeField;
                _propertiesField.ListFormatField = _previewTextfile.ListFormatField;
                _propertiesField.ListDecimalDigits = _previewTextfile.DecimalDigits;
                _propertiesField.DataSourceTableView = _previewTextfile?.DataTablePreview.Copy();
                _propertiesField.PathTable = openFileDialog.FileName;
            }
            _propertiesField.FileName = _previewTextfile.ChoseFileName;
            _propertiesField.BringToFront();
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Mail counterpart of NextClickPreviewExcel, including the all-character rewrite; it keeps
        /// the text-file title and sends an empty sheet name.
        /// </summary>
        private void NextClickPreviewEmail()
        {
            this.Text = Languages.TitleTextFileFolderImport_Settingfile;
            if (_propertiesField == null)
            {
                if (_previewEmailfile.AllChar)
                {
                    for (int i = 0; i < _previewEmailfile.ListTypeField.Count; i++)
                    {
                        _previewEmailfile.ListTypeField[i] = "str";
                    }
                    for (int i = 0; i < _previewEmailfile.ListFormatField.Count; i++)
                    {
                        _previewEmailfile.ListFormatField[i] = string.Empty;
                    }
                }
                _propertiesField = new MIVENORPropertiesField
                {
                    Dock = DockStyle.Fill,
                    ListTypeField = _previewEmailfile.ListTypeField,
                    ListFormatField = _previewEmailfile.ListFormatField,
                    ListDecimalDigits = _previewEmailfile.DecimalDigits,
                    ListFormatFieldOrigin = new List<string>(_previewEmailfile.ListFormatField),
                    ListTypeFieldOrigin = new List<string>(_previewEmailfile.ListTypeField),
                    ListDecimalFieldOrigin = new List<int>(_previewEmailfile.DecimalDigits),
                    MappingColumnName = _previewEmailfile.MappingColumnName,
                    DataSourceTableView = _previewEmailfile?.DataTablePreview.Copy(),
                    InsertColumnIndex = _previewEmailfile.InsertColumnsIndex,
                    FieldShow = _previewEmailfile.FieldShow,
                    SheetName = string.Empty,
                    FileName = _previewEmailfile.ChoseFileName,
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    AllChar = _previewEmailfile.AllChar,
                    PathTable = openFileDialog.FileName,
                };
                base.Controls.Add(_propertiesField);
            }
            else if (_previewEmailfile.IsUserChangeOption)
            {
                _propertiesField.ListTypeField = _previewEmailfile.ListTypeField;
                _propertiesField.ListFormatField = _previewEmailfile.ListFormatField;
                _propertiesField.ListDecimalDigits = _previewEmailfile.DecimalDigits;
                _propertiesField.DataSourceTableView = _previewEmailfile?.DataTablePreview.Copy();
                _propertiesField.PathTable = openFileDialog.FileName;
            }
            _propertiesField.FileName = _previewEmailfile.ChoseFileName;
            _propertiesField.BringToFront();
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Returns from the field page to the preview of the current type, creating one from the
        /// open-dialog path if none exists. It resets IsUserChangeOption so the next Next refreshes
        /// the field page only after a new change.
        /// </summary>
        private void BackClickPropertiesField()
        {
            if (ImportFileType == TypeOfFileImport.EXCEL)
            {
                this.Text = Languages.TitleExcelFolderImport_SheetSelect;
                if (_previewExcel == null)
                {
                    _previewExcel = new MIVENORPreviewExcelFolder
                    {
                        ExcelPath = openFileDialog.FileName,
                        NextClickEvent = NextClickPreviewExcel,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill
                    };
                    base.Controls.Add(_previewExcel);
                }
                _previewExcel.IsUserChangeOption = false;
                _previewExcel?.BringToFront();
            }
            else if (ImportFileType == TypeOfFileImport.CSV)
            {
                this.Text = Languages.TitleTextFileFolderImport_Settingfile;
                if (_previewTextfile == null)
                {
                    _previewTextfile = new MIVENORPreviewTextFileFolder
                    {
                        InputTextFilePath = openFileDialog.FileName,
                        NextClickEvent = NextClickPreviewTextFile,
                    };
                    base.Controls.Add(_previewExcel);
                }
                _previewTextfile.IsUserChangeOption = false;
                _previewTextfile?.BringToFront();
            }
            else
            {
                this.Text = Languages.TitleTextFileFolderImport_Settingfile;
                if (_previewEmailfile == null)
                {
                    _previewEmailfile = new MIVENORPreviewEmailFolder()
                    {
                        EmailPath = openFileDialog.FileName,
                        NextClickEvent = NextClickPreviewEmail,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill
                    };
                    base.Controls.Add(_previewEmailfile);
                }
                _previewEmailfile.IsUserChangeOption = false;
                _previewEmailfile?.BringToFront();
            }
            // Leaving the field page ends replay mode.
            _isFirstPrevewByLog = false;
        }

        /// <summary>
        /// Builds the import script from the active preview and the field page, checks the field
        /// names, asks for a save path, and runs the folder import. As async void, any exception it
        /// rethrows escapes to the UI thread.
        /// </summary>
        private async void NextClickPropertiesField()
        {
            ImportScriptModel config = new ImportScriptModel();
            ITableService _tableServices = ServiceProvider.GetService<ITableService>();
            // A new save dialog replaces the designer's instance on every click, and
            // SaveFileDialog_FileOk is attached to that new instance.
            saveFileDialog = new SaveFileDialog
            {
                Title = Languages._020020_001,
                Filter = Languages._020020_002 + " |" + Languages._020020_003,
                FilterIndex = 1,
                InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, TABLE_FORDER_IN_PROJECT)
            };
            saveFileDialog.FileOk += SaveFileDialog_FileOk;
            if (ImportFileType == TypeOfFileImport.EXCEL)
            {
                // The base file is written to the script only while the preview's base-file option
                // is enabled; otherwise it is an empty string.
                config.BaseFile = _previewExcel.IsBaseFileEnabled ? _previewExcel.ChoseFileName : "";
                // A non-empty ImportFileSource from the command options takes priority over the
                // preview's folder.
                config.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource)
                    ? _previewExcel.FolderSource
                    : CommandOptions.ImportFileSource;
                config.SheetName = _propertiesField.SheetName;
                config.ListFieldInfor = GetListFieldInfor();
                config.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                // Model.Start and the other nullable values are read with .Value, which throws if
                // the preview left them unset.
                config.StartLineNumber = (long)_previewExcel.Model.Start.Value;
                config.KeepTitle = _previewExcel.Model.IsFisrtLineToHeader.Value;
                config.AllChar = _propertiesField.AllChar;
                config.AllHeaderColumn = _propertiesField.AllHeaderNames;
                config.IsMore65ChanracterFieldName = _previewExcel.IsMore65ChanracterFieldName;
                config.SubFolder = SubFolder;
                config.KeepSourceColumn = _previewExcel.Model.IsKeepSourceColumn.Value;
            }
            else if (ImportFileType == TypeOfFileImport.CSV)
            {
                config.BaseFile = _previewTextfile.IsBaseFileEnabled ? _previewTextfile.ChoseFileName : "";
                config.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource)
                    ? _previewTextfile.FolderSource
                    : CommandOptions.ImportFileSource;
                config.Encode = _previewTextfile.FileEncode;
                config.Delimited = _previewTextfile.DelimiterCharater;
                config.StartLineNumber = _previewTextfile.StartLine;
                config.KeepTitle = _previewTextfile.IsFisrtLineToHeader;
                config.ListFieldInfor = GetListFieldInfor();
                config.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                config.Quotechar = _previewTextfile.QuotationMark;
                config.AllChar = _propertiesField.AllChar;
                config.AllHeaderColumn = _propertiesField.AllHeaderNames;
                config.IsMore65ChanracterFieldName = _previewTextfile.IsMore65ChanracterFieldName;
                config.SubFolder = SubFolder;
                config.KeepSourceColumn = _previewTextfile.IsKeepSourceColumn;
            }
            else
            {
                config.BaseFile = _previewEmailfile.IsBaseFileEnabled ? _previewEmailfile.ChoseFileName : "";
                config.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource)
                    ? _previewEmailfile.FolderSource
                    : CommandOptions.ImportFileSource;
                config.ListFieldInfor = GetListFieldInfor();
                config.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                // The mail start line is cast to int here, while the Excel branch casts to long.
                config.StartLineNumber = (int)_previewEmailfile.Model.Start.Value;
                config.KeepTitle = _previewEmailfile.Model.IsFisrtLineToHeader.Value;
                config.AllChar = _propertiesField.AllChar;
                config.AllHeaderColumn = _propertiesField.AllHeaderNames;
                config.IsMore65ChanracterFieldName = _previewEmailfile.IsMore65ChanracterFieldName;
                config.SubFolder = SubFolder;
                config.KeepSourceColumn = _previewEmailfile.Model.IsKeepSourceColumn.Value;
            }

            try
            {
                // Field names are checked before the save dialog opens, so an invalid name ends in
                // the catch below without asking for a path.
                _tableServices.CheckInvalidFieldName(_propertiesField.HeaderNameImport, true);
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    config.SaveFilePath = saveFileDialog.FileName;
                    // A path that fails the length check ends the method quietly; the form stays
                    // on the field page.
                    if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false))
                    {
                        return;
                    }
                    // The table's file name, without extension, must also pass the field-name
                    // check.
                    _tableServices.CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(saveFileDialog.FileName) }, false);
                    // In all-character mode, types and formats come back from the Origin
                    // snapshots. The loop runs over the shorter of the two lists; for example, 5
                    // script fields and 3 originals update only fields 0 to 2.
                    if (config.AllChar)
                    {
                        if (config.ListFieldInfor.Count <= _propertiesField.ListTypeFieldOrigin.Count)
                        {
                            for (int i = 0; i < config.ListFieldInfor.Count; i++)
                            {
                                config.ListFieldInfor[i].FieldType = GetTypeInCommand(_propertiesField.ListTypeFieldOrigin[i]);
                                config.ListFieldInfor[i].DisplayFormat = _propertiesField.ListFormatFieldOrigin[i];
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _propertiesField.ListTypeFieldOrigin.Count; i++)
                            {
                                config.ListFieldInfor[i].FieldType = GetTypeInCommand(_propertiesField.ListTypeFieldOrigin[i]);
                                config.ListFieldInfor[i].DisplayFormat = _propertiesField.ListFormatFieldOrigin[i];
                            }
                        }
                    }
                    config.IsImportOnline = IsOnlineImportFolder;
                    config.URL = URLImportDriveFolder;
                    config.Email = EmailOauthFolder;
                    config.TypeImportDrive = TypeDriveFolder;
                    config.PathDownloadOnline = OnlineFolderPath;
                    config.PathDownloadSave = DownLoadPathFolder;
                    config.IsDownloadOnline = IsDownloadOnlineFolder;
                    // The loading overlay covers the import, while CallbackExecute moves the
                    // progress bar.
                    this.ShowLoading(true);
                    await _importServices.ImportFolder(config, ImportFileType, CallbackExecute);
                    this.HideLoading();
                    // On success the form closes without a confirmation and reports OK through
                    // DialogResult.
                    _isCloseByUser = false;
                    base.DialogResult = DialogResult.OK;
                    Close();
                    return;
                }
                // Reached when the user cancels the save dialog; the form stays on the field page
                // and is enabled.
                this.Enabled = true;
            }
            catch (ServiceException servicesException)
            {
                this.HideLoading();
                // Errors with code "999999999999" or "020020-045" are not shown. For the other
                // codes, a first parameter of a single space is replaced by the localized word for
                // space so the message stays readable.
                if (!(servicesException.ErrorCode == "999999999999") && servicesException.ErrorCode != "020020-045")
                {
                    if (servicesException.ErrorParam != null && servicesException.ErrorParam.Any() && servicesException.ErrorParam[0] == " ")
                    {
                        servicesException.ErrorParam[0] = Languages.Common_CharacterSpace;
                    }
                    MessageUtil.ShowErrorMessage(servicesException.GetMessage());
                }
            }
            catch (Exception e)
            {
                // Exceptions whose inner source is System.Net.Sockets are swallowed here; all
                // others hide the loading overlay and are rethrown.
                if (e.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        /// <summary>
        /// Turns a field type name into a one-letter script type: "datetime" gives "D", "int64"
        /// gives "N", "float64" gives "F", and any other value, null included, gives "C".
        /// </summary>
        private string GetTypeInCommand(string type)
        {
            if (type == "datetime")
            {
                return "D";
            }
            else if (type == "int64")
            {
                return "N";
            }
            else if (type == "float64")
            {
                return "F";
            }
            return "C";
        }

        /// <summary>
        /// Reads the field page's grid, one column per field. Rows 0 to 4 hold type, display
        /// format, decimal digits, the new name and the shown name, and each column becomes one
        /// FieldInfor in column order.
        /// </summary>
        private List<FieldInfor> GetListFieldInfor()
        {
            List<FieldInfor> list = new List<FieldInfor>();
            var LIST_TYPE_FIELD_CSV = AppConstant.OptionsTypeFormatField;
            // A copy is read, so nothing here changes the grid's live data source.
            DataTable propertyFeildCopy = _propertiesField.DataSourcePropertiesField.Copy();
            for (int i = 0; i < propertyFeildCopy.Columns.Count; i++)
            {

                string format = propertyFeildCopy.Rows[4].Field<string>(i);
                // The shown name is mapped back to its source key by value. For example, with
                // mapping col_a to "Column A", the text "Column A" gives FieldName col_a; with no
                // match the default entry has a null key and the shown text is kept.
                var field = _propertiesField.MappingColumnName.FirstOrDefault(x => x.Value == format);
                if (!String.IsNullOrEmpty(field.Key))
                {
                    format = field.Key;
                }
                FieldInfor fieldInfo = new FieldInfor();
                string fieldType = propertyFeildCopy.Rows[0].Field<string>(i);
                string displayFormat = propertyFeildCopy.Rows[1].Field<string>(i);
                string decimalPointDigit = propertyFeildCopy.Rows[2].Field<string>(i);
                string backUpName = propertyFeildCopy.Rows[3].Field<string>(i);
                // Types are matched against the display text of the first three type options: [0]
                // gives "C", [1] gives "N", [2] gives "F", and anything else gives "D". Excel and
                // the other file types use the same mapping.
                if (ImportFileType == TypeOfFileImport.EXCEL)
                {
                    if (fieldType == LIST_TYPE_FIELD_CSV[0].Display)
                    {
                        fieldInfo.FieldType = "C";
                    }
                    else if (fieldType == LIST_TYPE_FIELD_CSV[1].Display)
                    {
                        fieldInfo.FieldType = "N";
                    }
                    else if (fieldType == LIST_TYPE_FIELD_CSV[2].Display)
                    {
                        fieldInfo.FieldType = "F";
                        // Digits are kept only for the float type; text that is not a number gives
                        // 0.
                        fieldInfo.DecimalPointDigit = int.TryParse(decimalPointDigit, out var foo) ? foo : 0;
                    }
                    else
                    {
                        fieldInfo.FieldType = "D";
                    }
                }
                else
                {
                    if (fieldType == LIST_TYPE_FIELD_CSV[0].Display)
                    {
                        fieldInfo.FieldType = "C";
                    }
                    else if (fieldType == LIST_TYPE_FIELD_CSV[1].Display)
                    {
                        fieldInfo.FieldType = "N";
                    }
                    else if (fieldType == LIST_TYPE_FIELD_CSV[2].Display)
                    {
                        fieldInfo.FieldType = "F";
                        fieldInfo.DecimalPointDigit = int.TryParse(decimalPointDigit, out var foo) ? foo : 0;
                    }
                    else
                    {
                        fieldInfo.FieldType = "D";
                    }
                }


                // "1" and "0" become "True" and "False", null becomes an empty string, and any
                // other format text passes through unchanged.
                if (displayFormat == "1")
                {
                    fieldInfo.DisplayFormat = "True";
                }
                else if (displayFormat == "0")
                {
                    fieldInfo.DisplayFormat = "False";
                }
                else
                {
                    fieldInfo.DisplayFormat = displayFormat ?? string.Empty;
                }
                fieldInfo.FieldName = format;
                fieldInfo.FieldNameNew = backUpName;
                list.Add(fieldInfo);
            }
            return list;
        }

        /// <summary>
        /// Leaves _isCloseByUser unchanged, so a cancel on any page asks for confirmation while the
        /// flag is still true.
        /// </summary>
        private void CloseForm() => Close();

        /// <summary>
        /// With the default of true the form closes without asking; passing false keeps the
        /// confirmation.
        /// </summary>
        public void CloseFormByChirldForm(bool isCloseByError = true)
        {
            _isCloseByUser = !isCloseByError;
            Close();
        }

        [SuppressMessage("", "CA1416")]
        public async void ReturnSelectFile()
        {
            try
            {
                this.Controls.Clear();
                openFileDialog.Filter = $"{Languages._020005_001}|{Languages._02005_004}|{Languages._020005_003}|*.*";
                openFileDialog.FilterIndex = 1;
                openFileDialog.Title = Languages._020005_002;
                // The dialog starts in the project's source folder, unless an earlier import path
                // is remembered, in which case it starts in that file's directory.
                openFileDialog.InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT);
                if (!string.IsNullOrEmpty(AppSettingUtils.LastImportFilePath))
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(AppSettingUtils.LastImportFilePath);
                }
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Text = Languages.TitleImportFormExcel;
                    // The import type is detected by the service from the chosen file name and
                    // drives every later branch.
                    ImportFileType = _importServices.GetTypeOfFileImport(openFileDialog.FileName);

                    if (ImportFileType == TypeOfFileImport.EXCEL)
                    {
                        this.Text = Languages.TitleImportFormExcel;
                        _previewExcel = new MIVENORPreviewExcelFolder
                        {
                            ExcelPath = openFileDialog.FileName,
                            NextClickEvent = NextClickPreviewExcel,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewExcel);
                        await _previewExcel.GetDataForm();
                    }
                    else if (ImportFileType == TypeOfFileImport.CSV)
                    {
                        this.Text = Languages.TitleImportFormCsv;
                        _previewTextfile = new MIVENORPreviewTextFileFolder
                        {
                            InputTextFilePath = openFileDialog.FileName,
                            NextClickEvent = NextClickPreviewTextFile,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewTextfile);
                        ImportTextFileReqModel obj = new ImportTextFileReqModel();
                        await _previewTextfile.GetDataForm(obj, true);
                    }
                    else
                    {
                        this.Text = Languages.TitleImportFormEmail;
                        _previewEmailfile = new MIVENORPreviewEmailFolder()
                        {
                            EmailPath = openFileDialog.FileName,
                            NextClickEvent = NextClickPreviewEmail,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewEmailfile);
                        await _previewEmailfile.GetDataForm();
                    }
                    Show();
                    // The chosen file is remembered so the next dialog opens in the same
                    // directory.
                    AppSettingUtils.LastImportFilePath = openFileDialog.FileName;
                }
                else
                {
                    // Cancelling the file dialog closes the form without a confirmation.
                    _isCloseByUser = false;
                    Close();
                }
            }
            catch (ServiceException servicesException)
            {
                if (!CloseFormWhenException(servicesException))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Close() called from code also arrives with CloseReason.UserClosing, which is why the
        /// flag decides between asking and closing. When the flag is true and the user answers No,
        /// the close is cancelled.
        /// </summary>
        private void ImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    if (MessageBox.Show(Languages._020020_125, "GARBERA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // A close made on purpose disables the form while it goes away.
                    base.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Checks the chosen save path while the dialog is still open; each failed check shows its
        /// own message and keeps the dialog open. More than one check can fail, and then each
        /// message is shown.
        /// </summary>
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            string directoryPath = Path.GetDirectoryName(saveFileDialog.FileName);
            // A name with two dots in a row, such as "my..table", is rejected.
            if (Path.GetFileNameWithoutExtension(saveFileDialog.FileName).Contains(".."))
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_020, "."));
                e.Cancel = true;
            }

            // The name with its extension may be at most 69 characters long; a 70-character name
            // is rejected.
            if (Path.GetFileName(saveFileDialog.FileName).Length > 69)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_021, Path.GetFileName(saveFileDialog.FileName)));
                e.Cancel = true;
            }


            // The target directory must begin with the dialog's initial directory, the project's
            // table folder, compared as a string prefix.
            if (!directoryPath.StartsWith(saveFileDialog.InitialDirectory))
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._02005_005, saveFileDialog.InitialDirectory));
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Sets up a hidden bar running from 0 to 100 that shows percentages, is docked at the
        /// bottom and is 4 pixels shorter than its default height. It registers the form on the
        /// event bus under "IsShowTextProgress".
        /// </summary>
        private void InitializeProgressBar()
        {
            textProgress.VisualMode = ProgressBarDisplayMode.Percentage;

            textProgress.CustomText = "";

            textProgress.Value = 0;
            textProgress.Minimum = 0;
            textProgress.Maximum = 100;
            textProgress.Dock = DockStyle.Bottom;
            textProgress.Width = this.ClientSize.Width;
            textProgress.Height = textProgress.Height - 4;
            textProgress.Visible = false;
            this.Controls.Add(textProgress);
            EventBusService.Instance.Register(this, "IsShowTextProgress");
        }

        /// <summary>
        /// Lets other code show or hide the bar by event-bus name.
        /// </summary>
        public void IsShowTextProgress(bool isShowTextProgress)
        {
            textProgress.Visible = isShowTextProgress;
        }

        /// <summary>
        /// Progress callback for ImportFolder. Off the UI thread it re-enters itself through Invoke
        /// and returns at once. Once the bar reaches 100, later reports are ignored; for example, a
        /// report of 40 shows the bar with the text "40".
        /// </summary>
        private Task CallbackExecute(CallbackExecuteRes model)
        {
            if (base.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(async () =>
                {
                    await this.CallbackExecute(model);
                }));
                return Task.CompletedTask;
            }
            if (model != null)
            {
                if (model.Percentage.HasValue && textProgress.Value != 100)
                {
                    textProgress.Visible = true;
                    textProgress.Value = model.Percentage!.Value;
                    textProgress.CustomText = $"{textProgress.Value}";
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Keeps this form's window state in step with its owner's whenever the size changes, and
        /// does nothing when no owner is set.
        /// </summary>
        private void ImportForm_SizeChanged(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }

        /// <summary>
        /// Always shows the exception's message first. It closes the form without a confirmation
        /// and returns true only when ErrorCode is in AppConstant.EXCEPTION_CLOSE_FORM_IMPORT; an
        /// empty or unlisted code returns false, so the caller rethrows.
        /// </summary>
        private bool CloseFormWhenException(ServiceException servicesException)
        {
            MessageUtil.ShowErrorMessage(servicesException.GetMessage());
            if (!string.IsNullOrEmpty(servicesException?.ErrorCode))
            {
                if (AppConstant.EXCEPTION_CLOSE_FORM_IMPORT.Contains(servicesException.ErrorCode))
                {
                    _isCloseByUser = false;
                    Close();
                    return true;
                }
            }
            return false;
        }
    }
}
