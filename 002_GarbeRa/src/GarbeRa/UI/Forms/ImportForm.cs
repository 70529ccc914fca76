/*
 * Runs a file-import wizard inside one maximized form. The source file comes from the open dialog,
 * from a download path for online imports, or ready-made in CommandOptions, and a preview control
 * for its detected type is docked into the form. A preview's next callback builds or refreshes the
 * one shared _propertiesField control and brings it forward, and its back callback brings the
 * preview forward again. _importFileType, set whenever a file is chosen, picks the branch in every
 * later step. The last step builds an ImportScriptModel, asks for a save path and runs the import
 * service, with CallbackExecute feeding the progress bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TalraRen.CustomControl.MIVENORImportForm;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Every step control is docked with Fill into this form's Controls and stays there after use.
    /// Moving between steps only changes which control is in front, so a preview kept in its field
    /// still holds the user's last settings when Back brings it forward.
    /// </summary>
    public class ImportForm : Form
    {
        /// <summary>
        /// The first-show paths and BackClickPropertiesField create this Excel preview only while
        /// it is null, so they reuse an existing instance and its settings. ReturnSelectFile always
        /// replaces it.
        /// </summary>
        private MIVENORPreviewExcel _previewExcel;
        private MIVENORPreviewTextFile _previewTextfile;
        /// <summary>
        /// The one field-settings step shared by every file type. Each NextClickPreview method
        /// builds it on first use. After that it is reused and refreshed from the preview only
        /// while the preview's IsUserChangeOption is true. ReturnSelectFile sets it back to null,
        /// so the next file gets a new one.
        /// </summary>
        private MIVENORPropertiesField _propertiesField;
        /// <summary>
        /// Both services are resolved from ServiceProvider by field initializers, which run before
        /// the constructor body and therefore before InitializeComponent.
        /// </summary>
        private readonly IImportService _importServices = ServiceProvider.GetService<IImportService>();
        private readonly IImportAdbService _importAdbServices = ServiceProvider.GetService<IImportAdbService>();
        /// <summary>
        /// Set from GetTypeOfFileImport in ImportForm_Shown, ShowFormByLogDetail and
        /// ReturnSelectFile. Every next, back and import step branches on it. Any value other than
        /// EXCEL, XML, EMAIL and ADB is handled as a delimited text file.
        /// </summary>
        private TypeOfFileImport _importFileType;
        /// <summary>
        /// Folder under the project path that becomes the save dialog's initial directory.
        /// SaveFileDialog_FileOk also requires the chosen folder's path to start with that
        /// directory.
        /// </summary>
        private const string TABLE_FORDER_IN_PROJECT = "04_table";
        /// <summary>
        /// Folder under the project where the open dialog starts when no earlier import path is
        /// stored. Relative source paths in CommandOptions are also resolved here, unless they
        /// start with 05_export.
        /// </summary>
        private const string SOURCE_FORDER_IN_PROJECT = "03_source";
        /// <summary>
        /// Set true in ImportForm_Shown when CommandOptions already names a source file.
        /// BackClickPropertiesField resets it to false once the user steps back to the preview.
        /// </summary>
        public bool _isFirstPrevewByLog = false;
        /// <summary>
        /// Starts true, so a close the user triggers asks for confirmation in
        /// ImportForm_FormClosing. Code that closes the form on its own sets it false first, so no
        /// question appears. This covers a cancelled dialog, a failed file open, a finished import
        /// and closing errors.
        /// </summary>
        private bool _isCloseByUser = true;
        private MIVENORPreviewXMLFile _previewXMLFile;
        private MIVENORPreviewADBFile _previewADBFile;
        private MIVENORPreviewEmailFile _previewEmailFile;

        private IContainer components = null;
        private OpenFileDialog openFileDialog;
        /// <summary>
        /// NextClickPropertiesField replaces this with a new SaveFileDialog each time it runs, and
        /// attaches SaveFileDialog_FileOk to that new instance.
        /// </summary>
        private SaveFileDialog saveFileDialog;
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Only builds the form and maximizes it. All file selection and preview loading waits for
        /// the Shown event wired in InitializeComponent.
        /// </summary>
        public ImportForm()
        {
            InitializeComponent();
            WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Prefilled path. It takes the source file, field definitions and parse options from
        /// commandOptions and builds the preview for the file's type. It then pushes the saved
        /// field types, formats, digits and names into that preview and calls the preview's next
        /// handler directly, so the user lands on the properties step. When called from
        /// ImportForm_Shown the parameter is the same object as CommandOptions. The path
        /// normalization below is therefore also seen by later steps that read
        /// CommandOptions.ImportFileSource.
        /// </summary>
        private async Task ShowFormByLogDetail(CommandOptionsImportModel commandOptions)
        {
            try
            {
                this.Text = Languages.TitleImportFormExcel;
                _importFileType = _importServices.GetTypeOfFileImport(commandOptions.ImportFileSource);

                // Removes one leading backslash unless the path starts with two, so a UNC path
                // survives. Example: \sub\a.csv becomes sub\a.csv, which the next step treats as
                // relative, while \\host\share\a.csv is left as it is.
                if (commandOptions.ImportFileSource.StartsWith("\\") && !commandOptions.ImportFileSource.StartsWith("\\\\"))
                {
                    commandOptions.ImportFileSource = commandOptions.ImportFileSource.Substring(1);
                }

                // Relative paths are resolved against the parent folder of LastProjectPath. Those
                // starting with 05_export (case-sensitive) go straight under it; all others go
                // under 03_source. Example: with LastProjectPath C:\w\proj, a.csv becomes
                // C:\w\03_source\a.csv and 05_export\b.csv becomes C:\w\05_export\b.csv.
                if (!Path.IsPathRooted(commandOptions.ImportFileSource))
                {
                    if (commandOptions.ImportFileSource.StartsWith("05_export"))
                    {
                        commandOptions.ImportFileSource = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), commandOptions.ImportFileSource);
                    }
                    else
                    {
                        commandOptions.ImportFileSource = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), SOURCE_FORDER_IN_PROJECT, commandOptions.ImportFileSource);
                    }
                }

                // A missing file raises a ServiceException with the resolved path as its
                // parameter. The catch at the end hands it to CloseFormWhenException, which shows
                // the message and then either closes the form or lets it be rethrown.
                if (!File.Exists(commandOptions.ImportFileSource))
                {
                    throw new ServiceException(new MIVENORResError()
                    {
                        Detail = "020020-052",
                        ErrorParam = new List<string>()
                        {
                            commandOptions.ImportFileSource
                        }
                    });
                }

                // The online-import settings are stored on the form's public members, so
                // NextClickPropertiesField can copy them into the import model later.
                IsOnlineImport = commandOptions.IsOnlineImport;
                OnlineImportPath = commandOptions.OnlinePath;
                URLImportDrive = commandOptions.URLImportDrive;
                EmailOauth = commandOptions.EmailOauth;
                TypeDrive = commandOptions.TypeDrive;
                DownLoadPath = commandOptions.DownLoadPath;

                // These four lists are index-aligned: entry i of each list describes the same
                // field, and every preview and the properties step read them that way.
                List<string> columnNames = new List<string>();
                List<string> types = new List<string>();
                List<string> formats = new List<string>();
                List<int> digits = new List<int>();
                // Maps a field's original name to its alias. GetListFieldInfor later reverses this
                // to recover the original name from the name shown in the grid.
                Dictionary<string, string> MappingColumnName = new Dictionary<string, string>();

                // For Access files the lists are built here. Every field adds one entry to each
                // list, IsSeparator is used as its format, and an alias is recorded only when
                // NameAlias is non-empty. Example: fields (id, empty alias) and (amt, Amount) give
                // columnNames [id, amt] and MappingColumnName {amt: Amount}. Other types get the
                // same five values from the import service's GetFieldInfor.
                if (_importFileType == TypeOfFileImport.ADB)
                {
                    for (int i = 0; i < commandOptions.Fields.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(commandOptions.Fields[i].NameAlias))
                        {
                            MappingColumnName[commandOptions.Fields[i].Name] = commandOptions.Fields[i].NameAlias;
                        }
                        columnNames.Add(commandOptions.Fields[i].Name);
                        types.Add(commandOptions.Fields[i].Type);
                        formats.Add(commandOptions.Fields[i].IsSeparator);
                        digits.Add(commandOptions.Fields[i].Decimal);
                    }
                }
                else
                {
                    (columnNames, MappingColumnName, types, formats, digits) = _importServices.GetFieldInfor(commandOptions.Fields);
                }

                // An existing Excel preview is reused untouched. A new one gets the saved sheet,
                // start line, header flag and an End of 100 in its model, awaits GetDataForm, and
                // only then receives the saved field types, formats, digits and names. Either way
                // the properties step opens at once.
                if (_importFileType == TypeOfFileImport.EXCEL)
                {
                    this.Text = Languages.TitleImportFormExcel;
                    if (_previewExcel == null)
                    {
                        _previewExcel = new MIVENORPreviewExcel
                        {
                            ExcelPath = commandOptions.ImportFileSource,
                            FileName = Path.GetFileNameWithoutExtension(commandOptions.ImportFileSource),
                            NextClickEvent = NextClickPreviewExcel,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };

                        this.Controls.Add(_previewExcel);

                        _previewExcel.Model = new ImportExcelReqModel()
                        {
                            SheetName = commandOptions.SheetName,
                            Start = commandOptions.ImportStartLine,
                            End = 100,
                            IsFisrtLineToHeader = commandOptions.IsStartLineToHeader,
                            FilePath = commandOptions.ImportFileSource,
                        };

                        await _previewExcel.GetDataForm();

                        _previewExcel.ListTypeField = types;
                        _previewExcel.ListFormatField = formats;
                        _previewExcel.AllChar = commandOptions.AllChar;
                        _previewExcel.FieldShow = columnNames;
                        _previewExcel.MappingColumnName = MappingColumnName;
                        _previewExcel.DecimalDigits = digits;
                    }

                    // Skips the preview screen: the properties step is built from the preview's
                    // state as set just above.
                    NextClickPreviewExcel();
                }
                else if (_importFileType == TypeOfFileImport.XML)
                {
                    // Unlike the Excel and email branches, this creates a new XML preview every
                    // time. _isShowByLogDetail is set before GetDataForm and LoadDataLogDetail are
                    // awaited, and the type and format lists are assigned only after both loads.
                    this.Text = Languages.TitleImportFormXML;
                    _previewXMLFile = new MIVENORPreviewXMLFile
                    {
                        XMLPath = commandOptions.ImportFileSource,
                        NextClickEvent = NextClickPreviewXmlFile,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill,
                    };
                    this.Controls.Add(_previewXMLFile);
                    _previewXMLFile.Model = new ImportXmlReqModel()
                    {
                        FilePath = commandOptions.ImportFileSource,
                        Encode = commandOptions.Encode
                    };
                    _previewXMLFile.AllChar = commandOptions.AllChar;
                    _previewXMLFile.FieldShow = columnNames;
                    _previewXMLFile.MappingColumnName = MappingColumnName;
                    _previewXMLFile.DecimalDigits = digits;
                    _previewXMLFile._isShowByLogDetail = true;


                    await _previewXMLFile.GetDataForm();
                    await _previewXMLFile.LoadDataLogDetail();

                    _previewXMLFile.ListTypeField = types;
                    _previewXMLFile.ListFormatField = formats;
                    NextClickPreviewXmlFile();
                }
                else if (_importFileType == TypeOfFileImport.EMAIL)
                {
                    // Email files reuse an existing preview as Excel does. A new one gets the
                    // start line and header flag in its model before GetDataForm is awaited.
                    this.Text = Languages.TitleImportFormExcel;
                    if (_previewEmailFile == null)
                    {
                        _previewEmailFile = new MIVENORPreviewEmailFile()
                        {
                            EmailPath = commandOptions.ImportFileSource,
                            FileName = Path.GetFileNameWithoutExtension(commandOptions.ImportFileSource),
                            NextClickEvent = NextClickPreviewEmailFile,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewEmailFile);
                        _previewEmailFile.Model = new ImportEmailReqModel()
                        {
                            FilePath = commandOptions.ImportFileSource,
                            Start = commandOptions.ImportStartLine,
                            IsFisrtLineToHeader = commandOptions.IsStartLineToHeader,
                        };
                        await _previewEmailFile.GetDataForm();
                        _previewEmailFile.ListTypeField = types;
                        _previewEmailFile.ListFormatField = formats;
                        _previewEmailFile.AllChar = commandOptions.AllChar;
                        _previewEmailFile.FieldShow = columnNames;
                        _previewEmailFile.MappingColumnName = MappingColumnName;
                        _previewEmailFile.DecimalDigits = digits;
                    }

                    NextClickPreviewEmailFile();
                }
                else if (_importFileType == TypeOfFileImport.ADB)
                {
                    // The Access file is opened with the saved password, or an empty one when none
                    // is stored. The form closes without asking if that fails and the password
                    // dialog is cancelled, or if a ServiceException occurs. On success the preview
                    // receives the table list and the password that worked. IsShowByLog is set
                    // true here and cleared again by BackClickPropertiesField.
                    this.Text = Languages.TitleImportFormAccess;

                    //Require password and open Access file
                    ResGetListTableADBModel resAdbFile = await this.GetListOfTableADBFile(commandOptions.ImportFileSource, commandOptions.Password ?? "");
                    if (!resAdbFile.Success)
                    {
                        _isCloseByUser = false;
                        this.Close();
                        return;
                    }

                    _previewADBFile = new MIVENORPreviewADBFile()
                    {
                        ADBPath = CommandOptions.ImportFileSource,
                        FileName = Path.GetFileName(commandOptions.ImportFileSource),
                        ListOfTables = resAdbFile.Tables,
                        PasswordFile = resAdbFile.Password,
                        CommandOptions = CommandOptions,
                        NextClickEvent = NextClickPreviewADBFile,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill,
                        IsShowByLog = true
                    };
                    this.Controls.Add(_previewADBFile);

                    await _previewADBFile.GetDataForm();

                    _previewADBFile.ListTypeField = types;
                    _previewADBFile.ListFormatField = formats;
                    _previewADBFile.AllChar = commandOptions.AllChar;
                    _previewADBFile.FieldShow = columnNames;
                    _previewADBFile.MappingColumnName = MappingColumnName;
                    _previewADBFile.DecimalDigits = digits;

                    NextClickPreviewADBFile();
                }
                else
                {
                    // Any other type is read as delimited text. The request carries the saved
                    // delimiter, encoding and quote character, the start line as Top, and a Head
                    // of 100. GetDataForm is called with false, while the dialog paths pass an
                    // empty request with true. The parse settings are also stored on the preview,
                    // where NextClickPropertiesField reads them back.
                    this.Text = Languages.TitleImportFormCsv;
                    _previewTextfile = new MIVENORPreviewTextFile
                    {
                        InputTextFilePath = commandOptions.ImportFileSource,
                        NextClickEvent = NextClickPreviewTextFile,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill
                    };
                    this.Controls.Add(_previewTextfile);
                    ImportTextFileReqModel req = new ImportTextFileReqModel()
                    {
                        FilePath = commandOptions.ImportFileSource,
                        Head = 100,
                        Top = commandOptions.ImportStartLine,
                        IsFisrtLineToHeader = commandOptions.IsStartLineToHeader,
                        Delimitedchar = commandOptions.Delimiter,
                        Encode = commandOptions.Encode,
                        Quotechar = commandOptions.QuotationsMark
                    };

                    await _previewTextfile.GetDataForm(req, false);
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

                    NextClickPreviewTextFile();
                }

                this.Show();
                AppSettingUtils.LastImportFilePath = openFileDialog.FileName;
            }
            catch (ServiceException ex)
            {
                // Errors whose code is in EXCEPTION_CLOSE_FORM_IMPORT close the form after the
                // message. Any other ServiceException is rethrown once its message has been shown.
                if (!CloseFormWhenException(ex))
                {
                    throw;
                }
            }
        }
        public delegate void CallbackDelegate(CallbackExecuteRes model);
        /// <summary>
        /// Entry point of the wizard, run once the form is first displayed. A non-null
        /// CommandOptions.ImportFileSource selects the prefilled path. Otherwise an online import
        /// takes its file from the download folder, and a normal import asks through the open
        /// dialog. Because the handler is async void, an exception rethrown from it surfaces on the
        /// UI synchronization context rather than at a caller.
        /// </summary>
        private async void ImportForm_Shown(object sender, EventArgs e)
        {
            InitializeProgressBar();
            if (CommandOptions.ImportFileSource != null)
            {
                _isFirstPrevewByLog = true;
                await ShowFormByLogDetail(CommandOptions);
            }
            else
            {

                if (IsOnlineImport)
                {
                    // Online import shows no dialog. The dialog's FileName is set to DownLoadPath
                    // joined with OnlineImportPath, and later steps read the path from there just
                    // as for a picked file.
                    this.openFileDialog.FileName = Path.Combine(DownLoadPath, OnlineImportPath);
                }
                else
                {
                    // The first dialog offers two filter entries; ReturnSelectFile builds a longer
                    // list.
                    openFileDialog.Filter = Languages._020005_001 + "|" +
                                            Languages._02005_004;

                    openFileDialog.FilterIndex = 1;
                    openFileDialog.Title = Languages._020005_002;

                    // Put last import folder
                    openFileDialog.InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT);
                    // A stored previous import path overrides the project's 03_source folder, so
                    // the dialog opens where the last file came from.
                    if (!string.IsNullOrEmpty(AppSettingUtils.LastImportFilePath))
                    {
                        openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(AppSettingUtils.LastImportFilePath);
                    }
                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                    {
                        // バツボタンや取消ボタンが押されたとき
                        _isCloseByUser = false;
                        this.Close();
                        return;
                    }
                }

                try // Handing Another program  from accessing a file's content
                {
                    // Opening for read with FileShare.ReadWrite and disposing at once is a probe:
                    // only whether the open succeeds matters. Any exception, such as a file held
                    // exclusively by another process or one that does not exist, shows the error
                    // with the file name. The form then closes without confirmation.
                    using (File.Open(openFileDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) ;
                }
                catch (Exception)
                {
                    MessageUtil.ShowErrorMessage(string.Format(Languages._020020_027, openFileDialog.FileName));
                    _isCloseByUser = false;
                    this.Close();
                    return;
                }


                try
                {
                    this.Text = Languages.TitleImportFormExcel;
                    // From here the chosen type decides which preview is built. The Excel preview
                    // loads data only when newly created, while the XML and email previews load
                    // each time this runs.
                    _importFileType = _importServices.GetTypeOfFileImport(openFileDialog.FileName);

                    if (_importFileType == TypeOfFileImport.EXCEL)
                    {
                        this.Text = Languages.TitleImportFormExcel;
                        if (_previewExcel == null)
                        {
                            var fileInfo = new FileInfo(openFileDialog.FileName);
                            _previewExcel = new MIVENORPreviewExcel
                            {
                                ExcelPath = fileInfo.FullName,
                                FileName = Path.GetFileName(fileInfo.FullName),
                                NextClickEvent = NextClickPreviewExcel,
                                CancelClickEvent = CloseForm,
                                Dock = DockStyle.Fill
                            };
                            this.Controls.Add(_previewExcel);
                            await _previewExcel.GetDataForm();
                        }
                    }
                    else if (_importFileType == TypeOfFileImport.XML)
                    {
                        this.Text = Languages.TitleImportFormXML;
                        if (_previewXMLFile == null)
                        {
                            _previewXMLFile = new MIVENORPreviewXMLFile
                            {
                                XMLPath = openFileDialog.FileName,
                                FileName = Path.GetFileName(openFileDialog.FileName),
                                NextClickEvent = NextClickPreviewXmlFile,
                                CancelClickEvent = CloseForm,
                                Dock = DockStyle.Fill
                            };
                        }
                        this.Controls.Add(_previewXMLFile);
                        await _previewXMLFile.GetDataForm();
                    }
                    else if (_importFileType == TypeOfFileImport.EMAIL)
                    {
                        this.Text = Languages.TitleImportFormXML;
                        if (_previewEmailFile == null)
                        {
                            _previewEmailFile = new MIVENORPreviewEmailFile
                            {
                                EmailPath = openFileDialog.FileName,
                                FileName = Path.GetFileName(openFileDialog.FileName),
                                NextClickEvent = NextClickPreviewEmailFile,
                                CancelClickEvent = CloseForm,
                                Dock = DockStyle.Fill
                            };
                        }

                        this.Controls.Add(_previewEmailFile);
                        await _previewEmailFile.GetDataForm();
                    }
                    else if (_importFileType == TypeOfFileImport.ADB)
                    {
                        this.Text = Languages.TitleImportFormAccess;

                        //Require password and open Access file
                        ResGetListTableADBModel resAdbFile = await this.GetListOfTableADBFile(openFileDialog.FileName);
                        if (!resAdbFile.Success)
                        {
                            _isCloseByUser = false;
                            this.Close();
                            return;
                        }
                        if (_previewADBFile == null)
                        {
                            var fileInfo = new FileInfo(openFileDialog.FileName);
                            _previewADBFile = new MIVENORPreviewADBFile()
                            {
                                Dock = DockStyle.Fill,
                                ADBPath = resAdbFile.FilePath,
                                FileName = Path.GetFileName(fileInfo.FullName),
                                PasswordFile = resAdbFile.Password,
                                NextClickEvent = NextClickPreviewADBFile,
                                CancelClickEvent = CloseForm,
                                ListOfTables = resAdbFile.Tables
                            };
                            this.Controls.Add(_previewADBFile);
                        }

                    }
                    else
                    {
                        this.Text = Languages.TitleImportFormCsv;
                        _previewTextfile = new MIVENORPreviewTextFile
                        {
                            InputTextFilePath = openFileDialog.FileName,
                            NextClickEvent = NextClickPreviewTextFile,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewTextfile);
                        ImportTextFileReqModel model = new ImportTextFileReqModel();
                        await _previewTextfile.GetDataForm(model, true);
                    }
                    // LastImportFilePath is stored only after the preview has loaded without a
                    // ServiceException, so a file that failed does not become the next dialog's
                    // starting folder.
                    this.Show();
                    AppSettingUtils.LastImportFilePath = openFileDialog.FileName;
                }
                catch (ServiceException ex)
                {
                    if (!CloseFormWhenException(ex))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Moves from the Excel preview to the properties step. With AllChar on, every type in the
        /// preview's lists is overwritten with str and every format with an empty string before the
        /// properties control is built. The Origin lists, new copies made here, therefore hold the
        /// overwritten values too. On later visits KeepTitle is always refreshed. Types, formats,
        /// digits, sheet, data and path are pushed only when the preview reports
        /// IsUserChangeOption.
        /// </summary>
        private void NextClickPreviewExcel()
        {
            this.Text = Languages.TitleImportSettingField;
            if (_propertiesField == null)
            {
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

                // FileFullPath and FileName prefer CommandOptions.ImportFileSource, and FileName
                // then drops the extension. Example: a dialog file C:\w\a.xlsx gives a.xlsx, while
                // the same prefilled path gives a. DataSourceTableView gets a DataTable.Copy, so
                // edits in the properties control do not change the preview's table.
                _propertiesField = new MIVENORPropertiesField
                {
                    Dock = DockStyle.Fill,
                    StartLine = _previewExcel.StartLine,
                    ListTypeField = _previewExcel.ListTypeField,
                    ListFormatField = _previewExcel.ListFormatField,
                    ListDecimalDigits = _previewExcel.DecimalDigits,
                    ListFormatFieldOrigin = new List<string>(_previewExcel.ListFormatField),
                    ListTypeFieldOrigin = new List<string>(_previewExcel.ListTypeField),
                    ListDecimalFieldOrigin = new List<int>(_previewExcel.DecimalDigits),
                    KeepTitle = _previewExcel.KeepTitle,
                    OriginTypes = _previewExcel.OriginTypes,
                    SheetName = _previewExcel.SelectedSheetName,
                    FileFullPath = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? openFileDialog.FileName : CommandOptions.ImportFileSource,
                    MappingColumnName = _previewExcel.MappingColumnName,
                    DataSourceTableView = _previewExcel?.DataTablePreview.Copy(),
                    InsertColumnIndex = _previewExcel.InsertColumnsIndex,
                    FieldShow = _previewExcel.FieldShow,
                    FileName = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? Path.GetFileName(openFileDialog.FileName) : Path.GetFileNameWithoutExtension(CommandOptions.ImportFileSource),
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    AllChar = _previewExcel.AllChar,
                    PathTable = openFileDialog.FileName
                };
                Controls.Add(_propertiesField);
            }
            else
            {
                _propertiesField.KeepTitle = _previewExcel.KeepTitle;
                if (_previewExcel.IsUserChangeOption)
                {
                    _propertiesField.OriginTypes = _previewExcel.OriginTypes;
                    _propertiesField.SheetName = _previewExcel.SelectedSheetName;
                    _propertiesField.ListTypeField = _previewExcel.ListTypeField;
                    _propertiesField.ListFormatField = _previewExcel.ListFormatField;
                    _propertiesField.ListDecimalDigits = _previewExcel.DecimalDigits;
                    _propertiesField.DataSourceTableView = _previewExcel?.DataTablePreview.Copy();
                    _propertiesField.PathTable = openFileDialog.FileName;
                }
            }
            _propertiesField.BringToFront();
            // loadDataFromPreview runs on every visit, after the control is brought to the front,
            // whether it was just built or reused.
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Text-file counterpart of NextClickPreviewExcel. It has no AllChar overwrite and no start
        /// line or keep-title values, and SheetName is empty. On a later visit the lists, preview
        /// data and path are refreshed only while IsUserChangeOption is true.
        /// </summary>
        private void NextClickPreviewTextFile()
        {
            this.Text = Languages.TitleImportSettingField;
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
                    FileName = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? Path.GetFileName(openFileDialog.FileName) : Path.GetFileNameWithoutExtension(CommandOptions.ImportFileSource),
                    SheetName = string.Empty,
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    PathTable = openFileDialog.FileName
                };
                Controls.Add(_propertiesField);
            }
            else
            {
                if (_previewTextfile.IsUserChangeOption)
                {
                    _propertiesField.ListTypeField = _previewTextfile.ListTypeField;
                    _propertiesField.ListFormatField = _previewTextfile.ListFormatField;
                    _propertiesField.ListDecimalDigits = _previewTextfile.DecimalDigits;
                    _propertiesField.DataSourceTableView = _previewTextfile?.DataTablePreview.Copy();
                    _propertiesField.PathTable = openFileDialog.FileName;
                }
            }
            _propertiesField.BringToFront();
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Back button of the properties step. It brings the preview for _importFileType to the
        /// front, creating one with the dialog file name only if the field is null.
        /// IsUserChangeOption is cleared each time, so going forward again without changes leaves
        /// the properties lists as they are. The properties control itself is kept, so its state
        /// survives the round trip.
        /// </summary>
        private void BackClickPropertiesField()
        {
            if (_importFileType == TypeOfFileImport.EXCEL)
            {
                this.Text = Languages.TitleImportFormExcel;
                if (_previewExcel == null)
                {
                    var fileInfo = new FileInfo(openFileDialog.FileName);
                    _previewExcel = new MIVENORPreviewExcel
                    {
                        ExcelPath = fileInfo.FullName,
                        FileName = Path.GetFileName(fileInfo.FullName),
                        NextClickEvent = NextClickPreviewExcel,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill
                    };
                    Controls.Add(_previewExcel);
                }
                _previewExcel.IsUserChangeOption = false;
                _previewExcel?.BringToFront();
            }
            else if (_importFileType == TypeOfFileImport.XML)
            {
                this.Text = Languages.TitleImportFormXML;
                if (_previewXMLFile == null)
                {
                    _previewXMLFile = new MIVENORPreviewXMLFile
                    {
                        XMLPath = openFileDialog.FileName,
                        FileName = Path.GetFileName(openFileDialog.FileName),
                        NextClickEvent = NextClickPreviewXmlFile,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill
                    };
                    Controls.Add(_previewXMLFile);
                }
                _previewXMLFile.IsUserChangeOption = false;
                _previewXMLFile?.BringToFront();
            }
            else if (_importFileType == TypeOfFileImport.EMAIL)
            {
                this.Text = Languages.TitleImportFormXML;
                if (_previewEmailFile == null)
                {
                    _previewEmailFile = new MIVENORPreviewEmailFile
                    {
                        EmailPath = openFileDialog.FileName,
                        FileName = Path.GetFileName(openFileDialog.FileName),
                        NextClickEvent = NextClickPreviewEmailFile,
                        CancelClickEvent = CloseForm,
                        Dock = DockStyle.Fill
                    };
                    Controls.Add(_previewEmailFile);
                }
                _previewEmailFile.IsUserChangeOption = false;
                _previewEmailFile?.BringToFront();
            }
            else if (_importFileType == TypeOfFileImport.ADB)
            {
                this.Text = Languages.TitleImportFormAccess;
                if (_previewADBFile == null)
                {
                    _previewADBFile = new MIVENORPreviewADBFile
                    {
                        ADBPath = openFileDialog.FileName,
                        NextClickEvent = NextClickPreviewADBFile
                    };
                    Controls.Add(_previewExcel);
                }
                _previewADBFile.IsUserChangeOption = false;
                // IsShowByLog, set true by ShowFormByLogDetail, is cleared on the way back.
                _previewADBFile.IsShowByLog = false;
                _previewADBFile?.BringToFront();
            }
            else
            {
                this.Text = Languages.TitleImportFormCsv;
                if (_previewTextfile == null)
                {
                    _previewTextfile = new MIVENORPreviewTextFile
                    {
                        InputTextFilePath = openFileDialog.FileName,
                        NextClickEvent = NextClickPreviewTextFile
                    };
                    Controls.Add(_previewExcel);
                }
                _previewTextfile.IsUserChangeOption = false;
                _previewTextfile?.BringToFront();
            }
            // Once the user has stepped back, the form no longer counts as a prefilled first
            // preview.
            _isFirstPrevewByLog = false;
        }

        /// <summary>
        /// Next button of the properties step. It collects the settings for _importFileType into an
        /// ImportScriptModel, checks header names, and asks for the target file through a fresh
        /// save dialog. On OK it runs the import service with CallbackExecute as the progress
        /// callback, then closes without confirmation. A cancelled save dialog re-enables the form
        /// and leaves it on the properties step. As an async void handler, its rethrown exceptions
        /// go to the UI synchronization context.
        /// </summary>
        private async void NextClickPropertiesField()
        {
            ImportScriptModel commandOptions = new ImportScriptModel();
            ITableService tableService = ServiceProvider.GetService<ITableService>();
            saveFileDialog = new SaveFileDialog
            {
                Title = Languages._020020_001,
                Filter = $"{Languages._020020_002} |{Languages._020020_003}",
                FilterIndex = 1,
                InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, TABLE_FORDER_IN_PROJECT)
            };
            // FileOk keeps the dialog open while the chosen name fails the checks in
            // SaveFileDialog_FileOk.
            saveFileDialog.FileOk += SaveFileDialog_FileOk;

            if (_importFileType == TypeOfFileImport.EXCEL)
            {
                // The source path prefers CommandOptions.ImportFileSource; the dialog file name is
                // used only when no prefilled source exists, and FileInfo turns it into a full
                // path.
                var fileInfo = new FileInfo(string.IsNullOrEmpty(openFileDialog.FileName) ? CommandOptions.ImportFileSource : openFileDialog.FileName);
                commandOptions.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? fileInfo.FullName : CommandOptions.ImportFileSource;
                commandOptions.SheetName = _propertiesField.SheetName;
                commandOptions.ListFieldInfor = GetListFieldInfor();
                commandOptions.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                // Start and IsFisrtLineToHeader come from the preview's request model. .Value on a
                // null IsFisrtLineToHeader throws InvalidOperationException, so the preview must
                // have filled it.
                commandOptions.StartLineNumber = (long)_previewExcel.Model.Start;
                commandOptions.KeepTitle = _previewExcel.Model.IsFisrtLineToHeader.Value;
                commandOptions.AllChar = _propertiesField.AllChar;
                commandOptions.AllHeaderColumn = _propertiesField.AllHeaderNames;
                commandOptions.IsMore65ChanracterFieldName = _previewExcel.IsMore65ChanracterFieldName;
            }
            else if (_importFileType == TypeOfFileImport.XML)
            {
                commandOptions.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? openFileDialog.FileName : CommandOptions.ImportFileSource;
                commandOptions.Encode = _previewXMLFile.FileEncode;
                commandOptions.ListFieldInfor = GetListFieldInfor();
                commandOptions.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                commandOptions.AllChar = _propertiesField.AllChar;
                commandOptions.AllHeaderColumn = _propertiesField.AllHeaderNames;
                // XML imports also carry the preview's encoding and column rules. No start line or
                // keep-title flag is set for them.
                commandOptions.list_rule_column = _previewXMLFile.list_rule_columns;
            }
            else if (_importFileType == TypeOfFileImport.EMAIL)
            {
                var fileInfo = new FileInfo(string.IsNullOrEmpty(openFileDialog.FileName) ? CommandOptions.ImportFileSource : openFileDialog.FileName);
                commandOptions.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? fileInfo.FullName : CommandOptions.ImportFileSource;
                commandOptions.ListFieldInfor = GetListFieldInfor();
                commandOptions.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                // Start.Value and IsFisrtLineToHeader.Value both need the email preview to have
                // set them; a null throws InvalidOperationException.
                commandOptions.StartLineNumber = _previewEmailFile.Model.Start.Value;
                commandOptions.KeepTitle = _previewEmailFile.Model.IsFisrtLineToHeader.Value;
                commandOptions.AllChar = _propertiesField.AllChar;
                commandOptions.AllHeaderColumn = _propertiesField.AllHeaderNames;
                commandOptions.IsMore65ChanracterFieldName = _previewEmailFile.IsMore65ChanracterFieldName;
            }
            else if (_importFileType == TypeOfFileImport.ADB)
            {
                // For Access, the start line and keep-title flag come from the properties control,
                // while the password and table name come from the Access preview.
                commandOptions.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? openFileDialog.FileName : CommandOptions.ImportFileSource;
                commandOptions.ListFieldInfor = GetListFieldInfor();
                commandOptions.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                commandOptions.AllChar = _propertiesField.AllChar;
                commandOptions.AllHeaderColumn = _propertiesField.AllHeaderNames;
                commandOptions.KeepTitle = _propertiesField.KeepTitle;
                commandOptions.Password = _previewADBFile.PasswordFile;
                commandOptions.TableName = _previewADBFile.TableName;
                commandOptions.StartLineNumber = _propertiesField.StartLine;
            }
            else
            {
                // Text imports take the delimiter, quote character, encoding, start line and
                // header flag from the text preview, which ShowFormByLogDetail also fills on the
                // prefilled path.
                commandOptions.ImportFilePath = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? openFileDialog.FileName : CommandOptions.ImportFileSource;
                commandOptions.Encode = _previewTextfile.FileEncode;
                commandOptions.Delimited = _previewTextfile.DelimiterCharater;
                commandOptions.StartLineNumber = _previewTextfile.StartLine;
                commandOptions.KeepTitle = _previewTextfile.IsFisrtLineToHeader;
                commandOptions.ListFieldInfor = GetListFieldInfor();
                commandOptions.IgnoreIndexField = _propertiesField.ListIndexIgnore;
                commandOptions.Quotechar = _previewTextfile.QuotationMark;
                commandOptions.AllChar = _propertiesField.AllChar;
                commandOptions.AllHeaderColumn = _propertiesField.AllHeaderNames;
                commandOptions.IsMore65ChanracterFieldName = _previewTextfile.IsMore65ChanracterFieldName;
            }

            try
            {
                // Header names are validated before the save dialog appears. A failing name raises
                // a ServiceException, handled in the catch below, so no dialog is shown.
                tableService.CheckInvalidFieldName(_propertiesField.HeaderNameImport, true);
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    commandOptions.SaveFilePath = saveFileDialog.FileName;
                    // The path length is checked again after the dialog; on failure the method
                    // returns without importing.
                    if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false)) return;
                    // The target file's base name goes through the same name check as the headers.
                    // Example: for C:\w\04_table\sales.ext the name checked is sales.
                    tableService.CheckInvalidFieldName(new List<string>()
                    {
                        Path.GetFileNameWithoutExtension(saveFileDialog.FileName)
                    }, false);
                    // With AllChar on, fields get their types and formats back from the Origin
                    // lists saved when the properties control was built, mapped through
                    // GetTypeInCommand. Both branches cover only the shorter of the two lengths.
                    // With 5 fields and 3 origin entries, fields 0 to 2 are updated; with 3 fields
                    // and 5 entries, also 0 to 2.
                    if (commandOptions.AllChar)
                    {
                        if (commandOptions.ListFieldInfor.Count <= _propertiesField.ListTypeFieldOrigin.Count)
                        {
                            for (int i = 0; i < commandOptions.ListFieldInfor.Count; i++)
                            {
                                commandOptions.ListFieldInfor[i].FieldType = GetTypeInCommand(_propertiesField.ListTypeFieldOrigin[i]);
                                commandOptions.ListFieldInfor[i].DisplayFormat = _propertiesField.ListFormatFieldOrigin[i];
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _propertiesField.ListTypeFieldOrigin.Count; i++)
                            {
                                commandOptions.ListFieldInfor[i].FieldType = GetTypeInCommand(_propertiesField.ListTypeFieldOrigin[i]);
                                commandOptions.ListFieldInfor[i].DisplayFormat = _propertiesField.ListFormatFieldOrigin[i];
                            }
                        }
                    }

                    // The online settings, filled by ShowFormByLogDetail or set on the form's
                    // public members, pass through unchanged.
                    commandOptions.IsImportOnline = IsOnlineImport;
                    commandOptions.URL = URLImportDrive;
                    commandOptions.Email = EmailOauth;
                    commandOptions.TypeImportDrive = TypeDrive;
                    commandOptions.PathDownloadOnline = OnlineImportPath;
                    commandOptions.PathDownloadSave = DownLoadPath;
                    commandOptions.IsDownloadOnline=IsDownload;
                    // The loading indicator stays up while the service runs, and progress arrives
                    // through CallbackExecute. The form closes without the confirmation question
                    // once the import returns.
                    this.ShowLoading(true);
                    await _importServices.ImportFile(commandOptions, _importFileType, CallbackExecute);
                    this.HideLoading();
                    _isCloseByUser = false;
                    this.Close();
                }
                else
                {
                    this.Enabled = true;
                }
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // These two codes end the method silently after hiding the loading indicator;
                // every other ServiceException shows its message.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                    return;
                }
                // A first message parameter that is a single space is replaced with the localized
                // name for a space character, so the message shows a word instead of an invisible
                // blank.
                if (ex.ErrorParam != null && ex.ErrorParam.Any() && ex.ErrorParam[0] == " ")
                {
                    ex.ErrorParam[0] = Languages.Common_CharacterSpace;
                }
                MessageUtil.ShowErrorMessage(ex.GetMessage());
                return;
            }
            catch(Exception ex)
            {
                if(ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }
        /// <summary>
        /// Maps a preview type name to the one-letter field type of the import model. datetime
        /// gives D, int64 gives N, float64 gives F, and any other text, str included, gives C. The
        /// comparison is exact and case-sensitive.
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
        /// Builds one FieldInfor per column of the properties table, in column order. It works on a
        /// DataTable.Copy, so nothing here changes the control's data. Type display text is matched
        /// against the first three OptionsTypeFormatField entries, giving C, N or F, and anything
        /// else becomes D. Only F fields get DecimalPointDigit, parsed with int.TryParse, so an
        /// empty or non-numeric cell gives 0.
        /// </summary>
        private List<FieldInfor> GetListFieldInfor()
        {
            List<FieldInfor> result = new List<FieldInfor>();
            DataTable dtSourceProperties = _propertiesField.DataSourcePropertiesField.Copy();
            for (int i = 0; i < dtSourceProperties.Columns.Count; i++)
            {
                // The properties table is read by fixed row index, one column per field: row 0
                // type, row 1 format, row 2 decimal digits, row 3 new name, row 4 the shown name.
                // Reordering those rows in MIVENORPropertiesField breaks this mapping.
                string fieldName = dtSourceProperties.Rows[4].Field<string>(i);
                // MappingColumnName maps an original name to its alias, so this reverse lookup
                // finds the original for the shown alias. Example: with {amt: Amount}, a shown
                // Amount becomes amt. Without a match, FirstOrDefault returns the default pair,
                // whose Key is null, and the shown name is kept.
                var kp = _propertiesField.MappingColumnName.FirstOrDefault(x => x.Value == fieldName);
                if (!string.IsNullOrEmpty(kp.Key))
                {
                    fieldName = kp.Key;
                }
                FieldInfor item = new FieldInfor();
                var type = dtSourceProperties.Rows[0].Field<string>(i);
                var format = dtSourceProperties.Rows[1].Field<string>(i);
                var digit = dtSourceProperties.Rows[2].Field<string>(i);
                var nameNew = dtSourceProperties.Rows[3].Field<string>(i);

                if (_importFileType == TypeOfFileImport.EXCEL)
                {
                    if (type == AppConstant.OptionsTypeFormatField[0].Display)
                    {
                        item.FieldType = "C";
                    }
                    else if (type == AppConstant.OptionsTypeFormatField[1].Display)
                    {
                        item.FieldType = "N";
                    }
                    else if (type == AppConstant.OptionsTypeFormatField[2].Display)
                    {
                        item.FieldType = "F";
                        int.TryParse(digit, out int decimalDigit);
                        item.DecimalPointDigit = decimalDigit;
                    }
                    else
                    {
                        item.FieldType = "D";
                    }
                }
                else
                {
                    if (type == AppConstant.OptionsTypeFormatField[0].Display)
                    {
                        item.FieldType = "C";
                    }
                    else if (type == AppConstant.OptionsTypeFormatField[1].Display)
                    {
                        item.FieldType = "N";
                    }
                    else if (type == AppConstant.OptionsTypeFormatField[2].Display)
                    {
                        item.FieldType = "F";
                        int.TryParse(digit, out int decimalDigit);
                        item.DecimalPointDigit = decimalDigit;
                    }
                    else
                    {
                        item.FieldType = "D";
                    }
                }
                // Format cells hold 1 or 0 for a flag, which become True or False. Any other text
                // is kept. A null cell, which Field<string> returns for DBNull, becomes an empty
                // string.
                if (format == "1")
                {
                    item.DisplayFormat = "True";
                }
                else if (format == "0")
                {
                    item.DisplayFormat = "False";
                }
                else
                {
                    item.DisplayFormat = format ?? string.Empty;
                }
                item.FieldName = fieldName;
                item.FieldNameNew = nameNew;
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Cancel callback of every step. It closes with _isCloseByUser unchanged, so the user is
        /// asked to confirm while it is still true.
        /// </summary>
        private void CloseForm()
        {
            this.Close();
        }
        /// <summary>
        /// Lets a child control close the form. The default isCloseByError of true clears
        /// _isCloseByUser, so no confirmation appears; passing false keeps the question.
        /// </summary>
        public void CloseFormByChirldForm(bool isCloseByError = true)
        {
            this._isCloseByUser = !isCloseByError;
            this.Close();
        }

        /// <summary>
        /// Clears every control and asks for a new file. This filter offers more choices than the
        /// one used on first show. A preview is built for the detected file type; any other type
        /// gets the text preview.
        /// </summary>
        public async void ReturnSelectFile()
        {
            // Controls.Clear removes every control, the progress bar included, and
            // _propertiesField is nulled so the next preview builds a new properties step. Unlike
            // the first show, every branch creates a new preview instance. Cancelling the dialog
            // closes the form without confirmation.
            try
            {
                this.Controls.Clear();
                _propertiesField = null;
                // The filter adds a third localized entry and a trailing *.* piece to the two
                // entries used on first show.
                openFileDialog.Filter =
                          $"{Languages._020005_001}|" +
                          $"{Languages._02005_004}|" +
                          $"{Languages._020005_003}|" +
                          $"*.*";
                openFileDialog.FilterIndex = 1;
                openFileDialog.Title = Languages._020005_002;

                // Put last import folder
                openFileDialog.InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT);
                if (!string.IsNullOrEmpty(AppSettingUtils.LastImportFilePath))
                {
                    openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(AppSettingUtils.LastImportFilePath);
                }

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.Text = Languages.TitleImportFormExcel;
                    _importFileType = _importServices.GetTypeOfFileImport(openFileDialog.FileName);

                    if (_importFileType == TypeOfFileImport.EXCEL)
                    {
                        this.Text = Languages.TitleImportFormExcel;
                        _previewExcel = new MIVENORPreviewExcel
                        {
                            ExcelPath = openFileDialog.FileName,
                            FileName = Path.GetFileName(openFileDialog.FileName),
                            NextClickEvent = NextClickPreviewExcel,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewExcel);
                        await _previewExcel.GetDataForm();

                    }
                    else if (_importFileType == TypeOfFileImport.XML)
                    {
                        this.Text = Languages.TitleImportFormXML;
                        _previewXMLFile = new MIVENORPreviewXMLFile
                        {
                            XMLPath = openFileDialog.FileName,
                            FileName = Path.GetFileName(openFileDialog.FileName),
                            NextClickEvent = NextClickPreviewXmlFile,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewXMLFile);
                        await _previewXMLFile.GetDataForm();
                    }
                    else if (_importFileType == TypeOfFileImport.EMAIL)
                    {
                        this.Text = Languages.TitleImportFormXML;
                        _previewEmailFile = new MIVENORPreviewEmailFile
                        {
                            EmailPath = openFileDialog.FileName,
                            FileName = Path.GetFileName(openFileDialog.FileName),
                            NextClickEvent = NextClickPreviewEmailFile,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewEmailFile);
                        await _previewEmailFile.GetDataForm();
                    }
                    else if (_importFileType == TypeOfFileImport.ADB)
                    {
                        this.Text = Languages.TitleImportFormAccess;
                        // Here the Access file is tried without a stored password. A failure or a
                        // cancelled password dialog closes the form without asking.
                        ResGetListTableADBModel resAdbFile = await this.GetListOfTableADBFile(openFileDialog.FileName);
                        if (!resAdbFile.Success)
                        {
                            _isCloseByUser = false;
                            this.Close();
                            return;
                        }
                        _previewADBFile = new MIVENORPreviewADBFile()
                        {
                            Dock = DockStyle.Fill,
                            ADBPath = resAdbFile.FilePath,
                            FileName = Path.GetFileName(openFileDialog.FileName),
                            PasswordFile = resAdbFile.Password,
                            NextClickEvent = NextClickPreviewADBFile,
                            CancelClickEvent = CloseForm,
                            ListOfTables = resAdbFile.Tables
                        };
                        this.Controls.Add(_previewADBFile);
                    }
                    else
                    {
                        this.Text = Languages.TitleImportFormCsv;
                        _previewTextfile = new MIVENORPreviewTextFile
                        {
                            InputTextFilePath = openFileDialog.FileName,
                            NextClickEvent = NextClickPreviewTextFile,
                            CancelClickEvent = CloseForm,
                            Dock = DockStyle.Fill
                        };
                        this.Controls.Add(_previewTextfile);

                        ImportTextFileReqModel model = new ImportTextFileReqModel();
                        await _previewTextfile.GetDataForm(model, true);
                    }
                    this.Show();
                    AppSettingUtils.LastImportFilePath = openFileDialog.FileName;
                }
                else
                {
                    // バツボタンや取消ボタンが押されたとき
                    _isCloseByUser = false;
                    this.Close();
                }
            }
            catch (ServiceException ex)
            {
                if (!CloseFormWhenException(ex))
                {
                    throw;
                }
            }
        }

        // Show message when closing
        private void ImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only UserClosing is examined. Close() called from this form's own code also arrives
            // with that reason, so _isCloseByUser is what tells the two apart. A user close asks
            // the question: No cancels the close, and Yes sets IsCancelImport. A close started by
            // the code disables the form while it goes away.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (this._isCloseByUser)
                {
                    if (MessageBox.Show(Languages._020020_125, "GARBERA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Prevent the form from closing when the user clicks "No"
                        e.Cancel = true;
                    }
                    else
                    {
                        IsCancelImport = true;
                    }
                }
                else
                {
                    this.Enabled = false;
                }
            }
        }

        /// <summary>
        /// IsOnlineImport chooses the download-path branch in ImportForm_Shown.
        /// NextClickPropertiesField copies it, like IsDownload, into the import model.
        /// </summary>
        public bool IsOnlineImport = false;
        public bool IsDownload = false;
        /// <summary>
        /// Online settings. ShowFormByLogDetail fills them from the command options, and
        /// NextClickPropertiesField passes them to the import model. DownLoadPath joined with
        /// OnlineImportPath is the file opened for an online import.
        /// </summary>
        public string OnlineImportPath { get; set; }

        public string DownLoadPath { get; set; } 

        public string URLImportDrive { get; set; }

        public string EmailOauth { get; set; }

        public string TypeDrive { get; set; }

        public delegate void MIVENOROnBtnSubmitSuccessEventHandler(object sender, EventArgs e);
        public event MIVENOROnBtnSubmitSuccessEventHandler OnBtnSubmitSuccess;

        /// <summary>
        /// Starts as an empty model, so ImportFileSource can be tested for null in
        /// ImportForm_Shown; a non-null source selects the prefilled path. Later steps prefer this
        /// source over the dialog file name.
        /// </summary>
        public CommandOptionsImportModel CommandOptions { get; set; } = new CommandOptionsImportModel();
        /// <summary>
        /// Set true only when the user confirms the closing question.
        /// </summary>
        public bool IsCancelImport = false;

        /// <summary>
        /// Runs when OK is pressed in the save dialog; setting e.Cancel keeps the dialog open for a
        /// new name. A failed path-length check cancels before the other checks run. The remaining
        /// checks are independent, so one name can show several messages. They reject a base name
        /// containing .., as in a.b..c.ext, and a file name longer than 69 characters including the
        /// extension. They also reject a folder whose path does not start with the dialog's
        /// InitialDirectory.
        /// </summary>
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            if (!FunctionUtils.ValidatePathLength(saveFileDialog.FileName, false))
            {
                e.Cancel = true;
                return;
            }
            string directoryPath = Path.GetDirectoryName(saveFileDialog.FileName);
            if (Path.GetFileNameWithoutExtension(saveFileDialog.FileName).Contains(".."))
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_020, "."));
                e.Cancel = true;
            }
            if (Path.GetFileName(saveFileDialog.FileName).Length > 69)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_021, Path.GetFileName(saveFileDialog.FileName)));
                e.Cancel = true;
            }
            if (!directoryPath.StartsWith(saveFileDialog.InitialDirectory))
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._02005_005, saveFileDialog.InitialDirectory));
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Created together with the form; InitializeProgressBar configures it and adds it to
        /// Controls.
        /// </summary>
        private readonly TextProgressBar textProgress = new TextProgressBar();
        /// <summary>
        /// Sets up a hidden percentage bar from 0 to 100, docked at the bottom and four pixels
        /// shorter than its initial height. It also registers the form with
        /// EventBusService.Instance under the name IsShowTextProgress, the public method below that
        /// shows or hides the bar.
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
            EventBusService.Instance.Register(this, nameof(IsShowTextProgress));
        }

        public void IsShowTextProgress(bool isShowTextProgress)
        {
            textProgress.Visible = isShowTextProgress;
        }

        /// <summary>
        /// Progress callback handed to ImportFile. Called off the UI thread, it re-enters itself
        /// through Invoke, which blocks until the UI thread has run it, then returns a completed
        /// task. On the UI thread, a non-null Percentage updates the value and text until the bar
        /// reaches 100, after which reports are ignored. Example: Percentage 40 shows 40 with text
        /// 40; after 100, a report of 10 changes nothing.
        /// </summary>
        private Task CallbackExecute(CallbackExecuteRes model)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(async () =>
                {
                    await CallbackExecute(model);
                }));
                return Task.CompletedTask;
            }
            if (model != null)
            {
                if (model.Percentage != null && textProgress.Value != 100)
                {
                    textProgress.Visible = true;
                    textProgress.Value = model.Percentage.GetValueOrDefault();
                    textProgress.CustomText = $"{textProgress.Value}";
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Whenever the size changes and the form has an owner, UIExtension.SetWindowState is
        /// applied with that owner.
        /// </summary>
        private void ImportForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                UIExtension.SetWindowState(this, this.Owner);
            }
        }

        /// <summary>
        /// XML counterpart of the Next handlers. Besides the shared lists, it gives the properties
        /// step the command XML, the file encoding and the preview's column rules. PathTable is the
        /// preview's XMLPath on first build and the dialog file name on refresh. Refreshes happen
        /// only while IsUserChangeOption is true.
        /// </summary>
        private void NextClickPreviewXmlFile()
        {
            this.Text = Languages.TitleImportSettingField;
            if (_propertiesField == null)
            {
                _propertiesField = new MIVENORPropertiesField
                {
                    Dock = DockStyle.Fill,
                    ListTypeField = _previewXMLFile.ListTypeField,
                    ListFormatField = _previewXMLFile.ListFormatField,
                    ListDecimalDigits = _previewXMLFile.DecimalDigits,
                    ListFormatFieldOrigin = new List<string>(_previewXMLFile.ListFormatField),
                    ListTypeFieldOrigin = new List<string>(_previewXMLFile.ListTypeField),
                    ListDecimalFieldOrigin = new List<int>(_previewXMLFile.DecimalDigits),
                    MappingColumnName = _previewXMLFile.MappingColumnName,
                    DataSourceTableView = _previewXMLFile?.DataTablePreview.Copy(),
                    InsertColumnIndex = _previewXMLFile.InsertColumnsIndex,
                    FieldShow = _previewXMLFile.FieldShow,
                    FileName = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? Path.GetFileName(openFileDialog.FileName) : Path.GetFileNameWithoutExtension(CommandOptions.ImportFileSource),
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    PathTable = _previewXMLFile.XMLPath,
                    SheetName = string.Empty,
                    AllChar = _previewXMLFile.AllChar,
                    Command = "XML",
                    FileEncode = _previewXMLFile.FileEncode,
                    ListRuleColumn = _previewXMLFile.list_rule_columns
                };
                Controls.Add(_propertiesField);
            }
            else
            {
                if (_previewXMLFile.IsUserChangeOption)
                {
                    _propertiesField.ListTypeField = _previewXMLFile.ListTypeField;
                    _propertiesField.ListFormatField = _previewXMLFile.ListFormatField;
                    _propertiesField.ListDecimalDigits = _previewXMLFile.DecimalDigits;
                    _propertiesField.DataSourceTableView = _previewXMLFile?.DataTablePreview.Copy();
                    _propertiesField.ListRuleColumn = _previewXMLFile.list_rule_columns;
                    _propertiesField.PathTable = openFileDialog.FileName;
                }
            }
            _propertiesField.BringToFront();
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Gets the table list of an Access file. The service is tried first with the given
        /// password; if its first returned value is true, those tables are used and Success is set.
        /// Otherwise the AuthenticateAdbFile dialog runs for the same path, and OK supplies the
        /// password and tables, with nulls replaced by an empty string and an empty list. A
        /// ServiceException shows its message and, like a cancelled dialog, returns Success false.
        /// </summary>
        private async Task<ResGetListTableADBModel> GetListOfTableADBFile(string path, string password = "")
        {
            ImportAdbReqModel requestModel = new ImportAdbReqModel()
            {
                FilePath = path,
                Password = password
            };

            ResGetListTableADBModel result = new ResGetListTableADBModel()
            {
                FilePath = path,
                Password = password
            };

            try
            {
                // The result starts with the given path and password, so a failure still returns
                // them alongside Success false.
                this.ShowLoading(false);
                (bool hasFileADBWithPassword, List<string> listTables) = await _importAdbServices.GetListOfTablesADB(requestModel);
                this.HideLoading();
                if (hasFileADBWithPassword)
                {
                    result.Success = true;
                    result.Tables = listTables;
                    return result;
                }
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                MessageUtil.ShowErrorMessage(ex.GetMessage());
                return result;
            }

            // The password dialog works on the path argument.
            using (var authenticateAdbFile = new AuthenticateAdbFile
            {
                pathFile = path
            })
            {
                // Only DialogResult.OK continues; any other result leaves Success false, and the
                // callers then close the form.
                if (authenticateAdbFile.ShowDialog(this) != DialogResult.OK)
                {
                    return result;
                }
                else
                {
                    result.Password = authenticateAdbFile.password ?? "";
                    result.Tables = authenticateAdbFile.tables ?? new List<string>();
                }
            }
            result.Success = true;
            return result;
        }

        /// <summary>
        /// Email counterpart of NextClickPreviewExcel, without the AllChar overwrite. On first
        /// build it also passes StartLine and OriginTypes. On later visits KeepTitle is always
        /// refreshed, and the rest only while IsUserChangeOption is true.
        /// </summary>
        private void NextClickPreviewEmailFile()
        {
            this.Text = Languages.TitleImportSettingField;
            if (_propertiesField == null)
            {
                _propertiesField = new MIVENORPropertiesField
                {
                    Dock = DockStyle.Fill,
                    StartLine = _previewEmailFile.StartLine,
                    ListTypeField = _previewEmailFile.ListTypeField,
                    ListFormatField = _previewEmailFile.ListFormatField,
                    ListDecimalDigits = _previewEmailFile.DecimalDigits,
                    ListFormatFieldOrigin = new List<string>(_previewEmailFile.ListFormatField),
                    ListTypeFieldOrigin = new List<string>(_previewEmailFile.ListTypeField),
                    ListDecimalFieldOrigin = new List<int>(_previewEmailFile.DecimalDigits),
                    OriginTypes = _previewEmailFile.OriginTypes,
                    MappingColumnName = _previewEmailFile.MappingColumnName,
                    DataSourceTableView = _previewEmailFile?.DataTablePreview.Copy(),
                    InsertColumnIndex = _previewEmailFile.InsertColumnsIndex,
                    FieldShow = _previewEmailFile.FieldShow,
                    FileName = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? Path.GetFileName(openFileDialog.FileName) : Path.GetFileNameWithoutExtension(CommandOptions.ImportFileSource),
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    PathTable = openFileDialog.FileName,
                    SheetName = string.Empty
                };
                Controls.Add(_propertiesField);
            }
            else
            {
                _propertiesField.KeepTitle = _previewEmailFile.KeepTitle;
                if (_previewEmailFile.IsUserChangeOption)
                {
                    _propertiesField.ListTypeField = _previewEmailFile.ListTypeField;
                    _propertiesField.ListFormatField = _previewEmailFile.ListFormatField;
                    _propertiesField.ListDecimalDigits = _previewEmailFile.DecimalDigits;
                    _propertiesField.DataSourceTableView = _previewEmailFile?.DataTablePreview.Copy();
                    _propertiesField.PathTable = openFileDialog.FileName;
                }
            }
            _propertiesField.BringToFront();
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Access counterpart. The table name fills SheetName, and IsADB marks the properties step
        /// as an Access import. A refresh, done only while IsUserChangeOption is true, resets every
        /// value set at creation except the Origin lists, FileName and callbacks. That includes
        /// MappingColumnName, which the other Next handlers do not refresh.
        /// </summary>
        private void NextClickPreviewADBFile()
        {
            this.Text = Languages.TitleImportSettingField;

            if (_propertiesField == null)
            {
                _propertiesField = new MIVENORPropertiesField
                {
                    Dock = DockStyle.Fill,
                    ListTypeField = _previewADBFile.ListTypeField,
                    ListFormatField = _previewADBFile.ListFormatField,
                    ListDecimalDigits = _previewADBFile.DecimalDigits,
                    ListFormatFieldOrigin = new List<string>(_previewADBFile.ListFormatField),
                    ListTypeFieldOrigin = new List<string>(_previewADBFile.ListTypeField),
                    ListDecimalFieldOrigin = new List<int>(_previewADBFile.DecimalDigits),
                    MappingColumnName = _previewADBFile.MappingColumnName,
                    DataSourceTableView = _previewADBFile?.DataTablePreview.Copy(),
                    FileName = string.IsNullOrEmpty(CommandOptions.ImportFileSource) ? Path.GetFileName(openFileDialog.FileName) : Path.GetFileNameWithoutExtension(CommandOptions.ImportFileSource),
                    IsADB = true,
                    SheetName = _previewADBFile.TableName,
                    KeepTitle = _previewADBFile.KeepTitle,
                    StartLine = _previewADBFile.StartLine,
                    BackClickEvent = BackClickPropertiesField,
                    NextClickEvent = NextClickPropertiesField,
                    CancelClickEvent = CloseForm,
                    PathTable = openFileDialog.FileName,
                    AllChar = _previewADBFile.AllChar,
                    FieldShow = _previewADBFile.FieldShow
                };
                Controls.Add(_propertiesField);
            }
            else
            {
                if (_previewADBFile.IsUserChangeOption)
                {
                    _propertiesField.ListTypeField = _previewADBFile.ListTypeField;
                    _propertiesField.ListFormatField = _previewADBFile.ListFormatField;
                    _propertiesField.ListDecimalDigits = _previewADBFile.DecimalDigits;
                    _propertiesField.MappingColumnName = _previewADBFile.MappingColumnName;
                    _propertiesField.DataSourceTableView = _previewADBFile?.DataTablePreview.Copy();
                    _propertiesField.PathTable = openFileDialog.FileName;
                    _propertiesField.SheetName = _previewADBFile.TableName;
                    _propertiesField.IsADB = true;
                    _propertiesField.KeepTitle = _previewADBFile.KeepTitle;
                    _propertiesField.StartLine = _previewADBFile.StartLine;
                    _propertiesField.AllChar = _previewADBFile.AllChar;
                    _propertiesField.FieldShow = _previewADBFile.FieldShow;
                }
            }

            _propertiesField.BringToFront();
            _propertiesField.loadDataFromPreview();
        }

        /// <summary>
        /// Shared handler for ServiceExceptions raised while a file is chosen, and it always shows
        /// the message first. When the error code appears in EXCEPTION_CLOSE_FORM_IMPORT, the form
        /// closes without confirmation and true is returned. Otherwise false tells the caller to
        /// rethrow.
        /// </summary>
        private bool CloseFormWhenException(ServiceException servicesException)
        {
            MessageUtil.ShowErrorMessage(servicesException.GetMessage());

            if (!string.IsNullOrEmpty(servicesException?.ErrorCode) 
                && AppConstant.EXCEPTION_CLOSE_FORM_IMPORT.Contains(servicesException.ErrorCode)
            )
            {
                _isCloseByUser = false;
                this.Close();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Standard designer disposal: disposes the components container when disposing is true,
        /// then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It creates the dialogs, applies the form's resources, and wires
        /// FormClosing, Shown and SizeChanged; ImportForm_Shown is where the wizard actually
        /// starts.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportForm));
            openFileDialog = new OpenFileDialog();
            saveFileDialog = new SaveFileDialog();
            backgroundWorker = new BackgroundWorker();
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.White;
            Name = "ImportForm";
            FormClosing += ImportForm_FormClosing;
            Shown += ImportForm_Shown;
            SizeChanged += ImportForm_SizeChanged;
            ResumeLayout(false);
        }

    }
}
