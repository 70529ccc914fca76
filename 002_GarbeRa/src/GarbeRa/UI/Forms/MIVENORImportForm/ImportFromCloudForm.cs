/*
 * Lets the user open a cloud drive by URL and account, browse it, search and filter it, and pick
 * files or folders to import. Typing in the URL box cleans the text and refills the account
 * combobox. Load authenticates and shows the top listing, and double-click or breadcrumb clicks
 * show a folder's children. Next gathers the files to fetch and docks a download panel over the
 * form; that panel's Next opens one import dialog per file or folder and then closes the form. The
 * search box and filter button rebuild the shown list from _originalDriveFileInfo, while
 * _forceClose and _doClearCache decide whether closing asks for confirmation and clears the drive
 * cache.
 */
using System.Diagnostics.CodeAnalysis;
using TalraRen.CustomControl.MIVENORImportForm;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl.MIVENORImportForm;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms.MIVENORImportForm;

public partial class ImportFromCloudForm : Form
{
    private ITGDDriveService _driveService { get; set; }
    /// <summary>
    /// Bound to selectboxUser, so its indexes match the combobox's SelectedIndex;
    /// RenderSelectboxUser always puts the "Add new" entry (null Value) last.
    /// </summary>
    private List<OptionsCombobox> _selectboxUserCurrentData { get; set; }
    private const string SOURCE_FORDER_IN_PROJECT = "03_source";
    /// <summary>
    /// Folders from the last Next that contain at least one file; HandleNextClick opens one list
    /// import dialog per entry.
    /// </summary>
    private List<MIVENORDriveFileInfo> _folderList = new List<MIVENORDriveFileInfo>();
    private MIVENORDriveDownloadForm _MIVENORDriveDownloadForm;
    private OptionsCombobox _selectedUser;
    /// <summary>
    /// Unfiltered listing of the folder being shown; search and filter derive the visible list from
    /// it and never change it.
    /// </summary>
    private List<MIVENORDriveFileInfo> _originalDriveFileInfo { get; set; }
    /// <summary>
    /// Type labels chosen in the filter dialog; null means no type filter.
    /// </summary>
    private List<string> _currentFilter { get; set; }

    /// <summary>
    /// When true, FormClosing skips the confirmation prompt.
    /// </summary>
    private bool _forceClose = false;
    /// <summary>
    /// When true, and the download toggle is off, FormClosing clears the drive cache.
    /// </summary>
    private bool _doClearCache = false;

    public ImportFromCloudForm()
    {
        InitializeComponent();
        _driveService = ServiceProvider.GetService<ITGDDriveService>();
        tbUrl.TextChangeEvent += ValidateUrl;
        mivenorDriverView.OnDoubleClickRow +=
            this.MivenorDriverView_OnDoubleClickRow;
        mivenorDriverView.OnClickBreadcrumb +=
            this.MivenorDriverView_OnClickBreadcrumb;
        selectboxUser.GroupBoxName = Languages.Name_Combox_Driver;
        this.AddCloseWhenPressESC();
        this.BlockCloseOnLoading();
    }

    private async void MivenorDriverView_OnClickBreadcrumb(MIVENORDriveFileInfo file)
    {
       
       await this.GetChildrenFolderAndFile(file);
    }

    private async void MivenorDriverView_OnDoubleClickRow(MIVENORDriveFileInfo file)
    {
        await this.GetChildrenFolderAndFile(file);
    }

    /// <summary>
    /// Loads a folder's children with a 2-minute timeout, replaces the unfiltered listing, then
    /// clears search and filter so the new folder shows in full.
    /// </summary>
    private async Task GetChildrenFolderAndFile(MIVENORDriveFileInfo file){
         await this.TryWithLoadingUI(async cancellationToken =>
        {
            var driveFile = await _driveService.GetChildrenFolderAndFile(file, cancellationToken);
            this._originalDriveFileInfo = driveFile;
            mivenorDriverView.DriveFiles = _originalDriveFileInfo;
            this.ClearSearchAndFilter();
        }, 2);
    }

    private void ValidateUrl()
    {
        // remove invisible character(s) that mess up URL input.
        string v = tbUrl.Value.Split(new[] { '\r', '\n' })[0];
        int i = v.Length;
        while (i > 0 && (char.IsWhiteSpace(v[i - 1]) || char.IsControl(v[i - 1]) || char.GetUnicodeCategory(v[i - 1]) == System.Globalization.UnicodeCategory.Format)) i--;
        tbUrl.Value = v.Substring(0, i);

        // A valid URL fills the combobox with cached accounts; any other text leaves only "Add
        // new". The account lookup blocks the UI thread until it finishes.
        if (_driveService.ValidateUrl(tbUrl.Value) == true)
        {
            var results = _driveService.GetComboboxDriveUsers().GetAwaiter().GetResult();
            this.RenderSelectboxUser(results.Select(user => new OptionsCombobox
            {
                Display = user.Name + " : " + user.Email,
                Value = user.Email,
            }));
        }
        else
        {
            this.RenderSelectboxUser(new List<OptionsCombobox>());
        }
    }

    private void RenderSelectboxUser(IEnumerable<OptionsCombobox> users)
    {
        // Copies the users and appends "Add new", then selects index 0; e.g. two users give [u1,
        // u2, Add new] with u1 selected, and no users leave "Add new" selected.
        _selectboxUserCurrentData = users.ToList();
        _selectboxUserCurrentData.Add(new OptionsCombobox
        {
            Display = "Add new",
            Value = null,
        });

        selectboxUser.DataSource = _selectboxUserCurrentData;
        selectboxUser.SelectedIndex = 0;
        selectboxUser.Refresh();
    }

    private async void BtnLoadClick(object sender, EventArgs e)
    {
        if (string.IsNullOrWhiteSpace(tbUrl.Value))
        {
            MessageUtil.ShowErrorMessage(Languages.Drive_LinkIsEmpty);
            return;
        }
        if (!_driveService.ValidateUrl(tbUrl.Value))
        {
            MessageUtil.ShowErrorMessage(string.Format(Languages.Drive_UrlNotSupport, MIVENORDriveService.AVAILABLE_SERVICE_STR));
            return;
        }

        // Value is the selected account's email, or null when "Add new" is chosen, which makes the
        // service authenticate a new account.
        var selectedUserIndex = selectboxUser.SelectedIndex;
        var selectedUser = _selectboxUserCurrentData[selectedUserIndex].Value;


        await this.TryWithLoadingUI(async cancellationToken =>
        {
            //reset
            mivenorDriverView.Reset();
            mivenorDriverView.DriveFiles = new List<MIVENORDriveFileInfo>();

            _originalDriveFileInfo = new List<MIVENORDriveFileInfo>();

            this.ClearSearchAndFilter();

            var driveFile = await _driveService.Auth(tbUrl.Value, selectedUser, cancellationToken);
            mivenorDriverView.DriveFiles = driveFile;
            _originalDriveFileInfo = mivenorDriverView.DriveFiles;
        }, 3);

        // Re-reads the account list so an account added during Auth appears in the combobox.
        this.ValidateUrl();

        // Only "Add new" remains, so no account can be selected and _selectedUser keeps its
        // previous value.
        if (selectboxUser.ItemsComboBox.Count < 2) return;

        // "Add new" was used, so the entry just before "Add new" (Count - 2) is selected; e.g.
        // [u1, u2, Add new] selects u2.
        if (string.IsNullOrWhiteSpace(selectedUser))
        {
            // Select new email was added
            selectboxUser.SelectedIndex = selectboxUser.ItemsComboBox.Count - 2;
        }
        else
        {
            // set selected user from cache
            selectboxUser.SelectedItemValue = selectedUser;
        }
        selectedUserIndex = selectboxUser.SelectedIndex;
        _selectedUser = _selectboxUserCurrentData[selectedUserIndex];
    }

    private async void BtnNextClick(object sender, EventArgs e)
    {
        // Stays true unless the folder expansion runs to its end, so a ServiceException or
        // timeout, which TryWithLoadingUI swallows, stops Next here.
        var isCancelled = false;
        if (mivenorDriverView.SelectedDriveFiles.Count == 0)
        {
            MessageUtil.ShowErrorMessage(Languages.Drive_UserMustChoseAtleastOneItem);
            return;
        }
        // Counts the distinct IsFolder values; mixing files and folders gives 2, e.g. {true, true,
        // false} gives {true, false}, and is rejected.
        int isFolder = mivenorDriverView.SelectedDriveFiles.Select(m => m.IsFolder).Distinct().Count();
        if (isFolder == 2)
        {
            MessageUtil.ShowErrorMessage(Languages.Drive_ChosenBothFileFolder);
            return;
        }
       
        
        var willDownloadItems = new List<MIVENORDriveFileInfo>();
        var selectedItem = mivenorDriverView.SelectedDriveFiles;
        // Folders are expanded into all their files in parallel; a folder with no files adds
        // nothing and is left out of _folderList.
        if (selectedItem[0].IsFolder)
        {
            isCancelled = true;
            await this.TryWithLoadingUI(async cancelationToken =>
            {
                _folderList.Clear();
                 await Task.WhenAll(selectedItem.Select(async (item) =>
                {
                    var fileInFolder = await _driveService.GetAllChildFileInFolder(item, cancelationToken);
                    if (fileInFolder.Count > 0) {
                        willDownloadItems.AddRange(fileInFolder);
                        _folderList.Add(item);
                    }
                }));
                isCancelled = false;
            }, 2);

            if (isCancelled) return;
        }
        else
        {
            // Selected files are cloned, so the download list does not share objects with the
            // view.
            willDownloadItems.AddRange(selectedItem.Select(m => m.Clone()));
        }

        if (willDownloadItems.Count > 0)
        {
            // With the toggle on the user picks a folder, starting at the last project's source
            // subfolder; with it off, files go to the service's temp folder.
            string outputDownloadFolder = string.Empty;
            if (toggleDownload.Checked)
            {
                var fbd = new FolderBrowserDialog
                {
                    SelectedPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT)
                };
                DialogResult result = fbd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    outputDownloadFolder = fbd.SelectedPath;
                }
                else
                {
                    MessageUtil.ShowInforMessage(Languages.Drive_UserCanceled);
                    return;
                }
            }
            else
            {
                outputDownloadFolder = MIVENORDriveService.DRIVE_TEMP_FOLDER;
            }

            UIExtension.IsFormProcessing = true;
            // The download panel is docked over the whole form; its Back and Next callbacks are
            // wired before it is shown.
            _MIVENORDriveDownloadForm = new MIVENORDriveDownloadForm(willDownloadItems, outputDownloadFolder);
            SetupDriveDownloadFormEvents(outputDownloadFolder);

            this.Controls.Add(_MIVENORDriveDownloadForm);
            _MIVENORDriveDownloadForm.Dock = DockStyle.Fill;
            _MIVENORDriveDownloadForm.BringToFront();
        }
        else
        {
            // Reached when every selected folder had no files.
            MessageUtil.ShowWarningMessage(Languages.Driver_FolderHasNoValidFile);
            return;
        }
    }

    /// <summary>
    /// Runs an action with a token that cancels after the given minutes while the loading overlay
    /// is up. A ServiceException is shown as an error message; other exceptions propagate. The
    /// overlay is hidden in every case.
    /// </summary>
    private async Task TryWithLoadingUI(Func<CancellationToken, Task> asyncAction, float actionTimeOutMinutes = 15)
    {
        using var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromMinutes(actionTimeOutMinutes));
        try
        {
            this.ShowLoading(cancellationTokenSource);
            var ScriptParsedCmd = new ParsedCmd();
            // The action starts when invoked, and its running task is passed to the service
            // wrapper.
            await _driveService.TryWrapForScriptActionAsync(asyncAction.Invoke(cancellationTokenSource.Token), ScriptParsedCmd);
        }
        catch (ServiceException ex)
        {
            this.HideLoading();
            MessageUtil.ShowErrorMessage(ex.Message);
        }
        finally
        {
            this.HideLoading();
        }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // Cache clearing is requested while _forceClose stays false, so the user is still asked to
        // confirm.
        this._doClearCache = true;
        this._forceClose = false;
        this.Close();
    }

    private void ImportFromCloudForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only user-initiated closes without _forceClose ask for confirmation; answering No
        // cancels the close.
        if (!_forceClose && e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
        }
        // The cache is cleared only when clearing was requested, the close goes ahead and the
        // toggle is off, i.e. the files went to the temp folder.
        if (_doClearCache && !e.Cancel && !toggleDownload.Checked)
        {
            this.ShowLoading(false);
            _driveService.ClearCacheFolderAndFile();
            this.HideLoading();
        }
    }


    private void SetupDriveDownloadFormEvents(string outputDownloadFolder)
    {
        _MIVENORDriveDownloadForm.BackClickEvent = () =>
        {
            HandleBackClick();
        };

        _MIVENORDriveDownloadForm.NextClickEvent =
            () =>
            {
                HandleNextClick(outputDownloadFolder);
            };
    }

    /// <summary>
    /// Removes and disposes the download panel, then restores the drive view and puts the search
    /// bar back in front of it.
    /// </summary>
    private void
        HandleBackClick()
    {
        this.Controls.Remove(_MIVENORDriveDownloadForm);
        _MIVENORDriveDownloadForm.Dispose();

        mivenorDriverView.Dock = DockStyle.Fill;
        mivenorDriverView.BringToFront();
        pnlSearchFilter.BringToFront();
    }

    private void HandleNextClick(string outputDownloadFolder)
    {
        var isFolder = mivenorDriverView.SelectedDriveFiles.Any(x => x.IsFolder);
        // Off during the import dialogs, so the close inside ShowImportForm leaves the cache
        // alone.
        _doClearCache = false;
        //File
        if (!isFolder)
        {
            // One import dialog per selected file, stopping at the first the user cancels.
            foreach (var file in mivenorDriverView.SelectedDriveFiles)
            {
                var isCancelled = ShowImportForm(file, outputDownloadFolder);
                if (isCancelled)
                {
                    break;
                }
            }
        }
        //Folder
        else
        {
            // One list import dialog per folder in _folderList, stopping at the first cancelled.
            foreach (var file in this._folderList)
            {
                var isCancelled = ShowListFileImportForm(file, outputDownloadFolder);
                if (isCancelled)
                {
                    break;
                }
            }
        }
        // Final close without a prompt; the cache is cleared when the toggle is off.
        _forceClose = true;
        _doClearCache = true;
        this.Close();
    }

    private bool ShowImportForm(MIVENORDriveFileInfo file, string outputDownloadFolder)
    {
        // The online path joins the file's path and name with backslashes; the account is taken
        // from _selectedUser, set by the last successful Load.
        ImportForm importForm = new ImportForm
        {
            OnlineImportPath = Path.Combine(file.Path, file.Name).Replace("/", "\\"),
            DownLoadPath = outputDownloadFolder,
            IsOnlineImport = true,
            EmailOauth = _selectedUser.Value,
            URLImportDrive = tbUrl.Value,
            TypeDrive = file.DriveType.ToString(),
            IsDownload = toggleDownload.Checked,
        };

        // Closes this form without a prompt before the modal import dialog opens.
        _forceClose = true;
        this.Close();

        importForm.ShowDialog();
        return importForm.IsCancelImport;
    }

    private bool ShowListFileImportForm(MIVENORDriveFileInfo folder, string outputDownloadFolder)
    {
        
        // A folder maps to output\path\name and anything else to output\path; e.g. "D:\out", path
        // "a/b", name "c" gives "D:\out\a\b\c". The result is also saved as the last import
        // folder.
        string localPath = folder.IsFolder ? 
            Path.Combine(outputDownloadFolder, folder.Path, folder.Name).Replace("/", "\\")
            : Path.Combine(outputDownloadFolder, folder.Path);
        AppSettingUtils.LastImportFolderPath = localPath;
        var listFilesImportForm = new global::Forms.MIVENORImportForm.ListFilesImportForm
        {
            SourcePath = localPath,
            OnlinePath = folder.IsFolder ? 
                Path.Combine(folder.Path, folder.Name).Replace("/", "\\"):
                Path.Combine(folder.Path)
                ,
            DownLoadPath = outputDownloadFolder,
            IsOnline = true,
            EmailOauth = _selectedUser.Value,
            URLImportDrive = tbUrl.Value,
            TypeDrive = _driveService.GetCurrentDriveServiceName(),
            IsDownload = toggleDownload.Checked,
        };
        
        // Owned by this form's Owner, not by this form.
        listFilesImportForm.ShowDialog(Owner);
        return listFilesImportForm.IsCancelImport;
    }

    private void mivenorTextBoxSearchField_TextChanged(object sender, EventArgs e)
    {
        if (_originalDriveFileInfo != null && _originalDriveFileInfo.Count > 0)
        {
            var selected = mivenorDriverView.SelectedDriveFiles;

            // Keeps names containing the search text, case-insensitive, then applies the type
            // filter when one is set.
            List<MIVENORDriveFileInfo> searchResults =
                _originalDriveFileInfo.Where(m => m.Name.Contains(mivenorTextBoxSearchField.Text, StringComparison.OrdinalIgnoreCase)).ToList();
            if (_currentFilter != null)
            {
                // The filter list holds the display label used by MIVENORFilterForm, and folders get
                // Languages.Folder_Label there, so a folder's Type is mapped to that label before
                // comparing.
                searchResults = searchResults.Where(file => _currentFilter.Contains(
                    file.Type?.Equals("Folder", StringComparison.OrdinalIgnoreCase) == true ? Languages.Folder_Label : file.Type,
                    StringComparer.OrdinalIgnoreCase)).ToList();
            }
            // Selected items are put first and DistinctBy keeps the first copy of each Id, so
            // selections stay visible and selected even when they do not match.
            searchResults.InsertRange(0, selected);
            searchResults = searchResults.DistinctBy(m => m.Id).ToList();
            mivenorDriverView.DriveFiles = searchResults;
            mivenorDriverView.SetSelectedItem(selected);
        }
    }

    private void btnFilterForm_Click(object sender, EventArgs e)
    {

        if (_originalDriveFileInfo != null && _originalDriveFileInfo.Count > 0)
        {

            // Collects the distinct non-empty types, with folders shown as Folder_Label, to offer
            // as filter choices; the current filter is passed in as well.
            List<string> typeFile =
                _originalDriveFileInfo.Select(file =>
                    {
                        var result = file.Type?.Equals("Folder", StringComparison.OrdinalIgnoreCase) == true
                                    ? Languages.Folder_Label
                                    : file.Type;
                        return result;
                    })
                    .Where(type => !string.IsNullOrEmpty(type))
                    .Distinct()
                    .ToList();


            MIVENORFilterForm miveNorFilterForm = new MIVENORFilterForm(typeFile, _currentFilter);
            miveNorFilterForm.ShowDialog();
            if (miveNorFilterForm.DialogResult == DialogResult.OK)
            {
                // On OK the chosen filter is stored and the search is rerun to apply it.
                _currentFilter = miveNorFilterForm.ChosenFilter;
                mivenorTextBoxSearchField_TextChanged(sender, e);
            }
        }
    }

    private void ClearSearchAndFilter()
    {
        // The filter is cleared first because emptying the text fires TextChanged, which then
        // rebuilds the view without a filter; if the text is already empty, no rebuild happens.
        _currentFilter = null;
        mivenorTextBoxSearchField.Text = string.Empty;
    }
}
