/*
 * Exports a folder of table data from the current project, or from one of its reference projects,
 * to CSV or XLSX files. On load the option comboboxes are filled and every subfolder of each table
 * folder is listed; when CommandOptions is set, its values are then copied into the controls. The
 * confirm handler validates the chosen folder and asks for confirmation when an output file for
 * some .hdf5 file already exists. It then builds a FolderExportModel from the controls and passes
 * it to IFolderExportService with the progress bar callback. SetHeightRowTable swaps the CSV and
 * Excel option panels and resizes the form, with _isExportCsv recording which panel is shown.
 */
using System.Windows.Forms;
using log4net;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms;

public partial class FolderExportForm : Form
{
    private readonly IProjectService _projectService = ServiceProvider.GetService<IProjectService>();

    /// <summary>
    /// Read only in the Load handler, so it must be assigned before the form is shown; when null
    /// the controls keep their defaults.
    /// </summary>
    public CommandOptionsFolderExportModel CommandOptions;
    /// <summary>
    /// Project subfolder names: the table folder is the source of the listed folders, while the
    /// source and export folders decide how GetHdf5ExportExists resolves a relative output path.
    /// </summary>
    private const string SOURCE_FORDER_IN_PROJECT = "03_source";
    private const string TABLE_FORDER_IN_PROJECT = "04_table";
    private const string EXPORT_FORDER_IN_PROJECT = "05_export";


    /// <summary>
    /// Stays true until an export succeeds; FormClosing shows the confirmation prompt only while it
    /// is true.
    /// </summary>
    private bool _isCloseByUser = true;
    /// <summary>
    /// Starts true because the constructor lays out the CSV panel; SetHeightRowTable checks it so
    /// that the ±162 resize happens only on a real switch, not on picking the same type again.
    /// </summary>
    private bool _isExportCsv = true;
    /// <summary>
    /// Keys are the "Project: relative\dir" display texts of reference-project folders and values
    /// their absolute paths; ValidateUserInput looks here first and otherwise resolves the text
    /// under the local table folder.
    /// </summary>
    private readonly Dictionary<string, string> _referenceFolderPaths = new Dictionary<string, string>();
    private UI.TalraRen.InitializeProgressBar progressBar = new UI.TalraRen.InitializeProgressBar();
    public FolderExportForm()
    {
        InitializeComponent();
        // Applies the initial CSV layout (row 1), which shrinks the form by 223 scaled pixels
        // before it is shown.
        SetingInit();
        this.AddCloseWhenPressESC();
    }

    /// <summary>デフォルトコンボボックス選択初期化</summary>
    public void SetingInit()
    {
        cmbOutputTypeExportFile.ChangeSelectedItemCommittedClick = new Action(OnChangeOutputType);

        // Row 1 does not touch _isExportCsv, which stays true so a later CSV selection does not
        // shrink the form a second time.
        this.SetHeightRowTable(1);
    }

    private async void FolderExportForm_Load(object sender, EventArgs e)
    {
        this.progressBar.SetProgressBar(this);
        // Load options of the output ComboBoxes
        this.AddOpptionOutputTypeExportFile();
        this.mivenorFileSelect.ExportMode = true;
        this.mivenorFileSelect.FolderMode = true;
        this.mivenorFolderName.DataSource = await this.ConvertFolderToOptionsCombobox();
        // With at least one folder, the output path is prefilled with the relative table path that
        // Common.ParseAndResolveTableNameAsync returns for the selected folder.
        if (this.mivenorFolderName.ItemsComboBox.Count > 0)
        {
            var (tableName, relativeTablePath, category) = await Common.ParseAndResolveTableNameAsync(this.mivenorFolderName.SelectedItemValue, false);
            this.mivenorFileSelect.FilePath = relativeTablePath;
        }

        // From here on, a committed folder change recomputes the output path in the same way.
        mivenorFolderName.ChangeSelectedItemCommittedClick =
            new Action(OnChangeNameFolder);

        #region command folder export
        if (this.CommandOptions != null)
        {
            this.mivenorFolderName.SelectedItemValue = this.CommandOptions.FolderExport ?? "";
            // Mapping: ExportType "XLSX" gives index 1, anything else index 0; a null Qualifier
            // gives index 2, otherwise GetIndexQuates decides; TypeBreakLine "LF" gives index 1,
            // anything else index 0.
            this.cmbOutputTypeExportFile.SelectedIndex = this.CommandOptions.ExportType == "XLSX" ? 1 : 0;
            this.cmbOutputCharacterQuotes.SelectedIndex = this.CommandOptions.Qualifier == null ? 2 : GetIndexQuates(this.CommandOptions.Qualifier);
            this.cmbTypeBreakLine.SelectedIndex = this.CommandOptions.TypeBreakLine == "LF" ? 1 : 0;
            this.mivenorFileSelect.FilePath = this.CommandOptions.PathOutputExport == null ? "" : this.CommandOptions.PathOutputExport;
            // For a CSV export this value is cleared again by the OnChangeOutputType call below,
            // so IsFormat survives only for XLSX.
            this.isFormatBtn.Checked = this.CommandOptions.IsFormat;
            this.cbZerosRecord.Checked = this.CommandOptions.IsEmptyRecord;
            // IsSeparate takes priority over IsCompileAll, and when neither is set cbSingleFiles
            // is chosen; the three radio buttons share groupBox1, so only one stays checked.
            if (this.CommandOptions.IsSeparate)
            {
                this.cbSeparatefiles.Checked = true;
            }
            else if (this.CommandOptions.IsCompileAll)
            {
                this.radioSingleFile.Checked = true;
            }
            else
            {
                this.cbSingleFiles.Checked = true;
            }
            // Applies the panel layout for the chosen type and, for CSV, resets the format toggle.
            this.OnChangeOutputType();
        }
        #endregion
    }

    /// <summary>
    /// Local folders are listed as paths relative to the project table folder; reference folders
    /// get a "ProjectName: " prefix. Example: a reference MivenorPath of C:\ref\p.x gives the table
    /// folder C:\ref\04_table, and its subfolder a\b is shown as "Ref: a\b" and mapped to
    /// C:\ref\04_table\a\b. Value and Display are the same string.
    /// </summary>
    private async Task<List<OptionsCombobox>> ConvertFolderToOptionsCombobox()
    {
        var tablesPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, TABLE_FORDER_IN_PROJECT);
        var allFolders = GetAllFolders(tablesPath);
        var referenceProjects = await _projectService.GetAllReferenceProject();
        foreach (ReferenceProject referenceProject in referenceProjects)
        {
            var tableRefPath = Path.Combine(Path.GetDirectoryName(referenceProject.MivenorPath), TABLE_FORDER_IN_PROJECT);
            allFolders.AddRange((GetAllFolders(tableRefPath, referenceProject.ProjectName)));
            foreach (var relativeDir in GetAllFolders(tableRefPath))
            {
                // Setting by indexer means a repeated key keeps the last path rather than
                // throwing.
                this._referenceFolderPaths[$"{referenceProject.ProjectName}: {relativeDir}"] = Path.Combine(tableRefPath, relativeDir);
            }
        }

        var displayList = new List<OptionsCombobox>();
        foreach (var item in allFolders)
        {
            displayList.Add(new OptionsCombobox
            {
                Value = item,
                Display = item,
            });
        }

        return displayList;
    }

    /// <summary>
    /// Walks all depths; a missing path yields an empty list. Example: path T with directory T\a\b
    /// gives "a\b", or "P: a\b" when the project name is P.
    /// </summary>
    private static List<string> GetAllFolders(string path, string referenceProjectName = null)
    {
        return Directory.Exists(path)
                  ? Directory.GetDirectories(path, "*", SearchOption.AllDirectories)
                      .Select(dir =>
                      {
                          var relativeDir = Path.GetRelativePath(path, dir);
                          return referenceProjectName == null ? relativeDir : $"{referenceProjectName}: {relativeDir}";
                      })
                      .ToList()
                  : new List<string>();

    }

    /// <summary>
    /// 出力タイプ変更時の処理
    /// </summary>
    private void OnChangeOutputType()
    {
        // Index 0 selects the CSV layout and turns formatting off; index 1 selects the Excel
        // layout; any other index changes nothing.
        if (this.cmbOutputTypeExportFile.SelectedIndex == 0)
        {
            this.SetHeightRowTable(2);
            this.isFormatBtn.Checked = false;
        }
        else if (this.cmbOutputTypeExportFile.SelectedIndex == 1)
        {
            this.SetHeightRowTable(3);
        }
    }

    /// <summary>
    /// Double quote gives 0, single quote gives 1, and any other mark also falls back to 0.
    /// </summary>
    private static int GetIndexQuates(string mark)
    {
        var index = 0;
        switch (mark)
        {
            case "\"":
                index = 0;
                break;
            case "'":
                index = 1;
                break;
        }

        return index;
    }

    /// <summary>
    /// Fails when no folder is listed or none is selected, then when the resolved folder does not
    /// exist; the second message is formatted with the folder text and the table folder name.
    /// </summary>
    private (bool, string) ValidateUserInput()
    {
        if (this.mivenorFolderName.ItemsComboBox.Count == 0 || this.mivenorFolderName.SelectedItemValue == null)
        {
            return new(false, Languages._999_888_1012);
        }
        else if (!Directory.Exists(this._referenceFolderPaths.TryGetValue(this.mivenorFolderName.Text, out var referenceFolderPath)
                                       ? referenceFolderPath
                                       : Path.Combine(AppSettingUtils.LastProjectInfo.Path, TABLE_FORDER_IN_PROJECT,
                                                this.mivenorFolderName.Text)))
        {
            return new(false, string.Format(Languages._999_888_1011, this.mivenorFolderName.Text, TABLE_FORDER_IN_PROJECT));
        }
        return new(true, string.Empty);
    }

    private async void BtnConfirm_Click(object sender, EventArgs e)
    {
        try
        {
            (bool result, string errorMessage) = this.ValidateUserInput();
            if (!result)
            {
                MessageUtil.ShowErrorMessage(errorMessage);
                return;
            }

            // Every early exit after this point calls HideLoading.
            this.ShowLoading(true);

            IFolderExportService service = ServiceProvider.GetService<IFolderExportService>();
            // Check HDF5 file exists
            if (GetHdf5ExportExists(Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), TABLE_FORDER_IN_PROJECT, this.mivenorFolderName.Text)))
            {
                var dResultH5 = MessageUtil.ShowConfirmMessage(
                                                               string.Format(
                                                                             Languages.ResourceManager.GetString(
                                                                                 "020020-228")),
                                                               "GARBERA");
                if (dResultH5 != DialogResult.Yes)
                {
                    this.HideLoading();
                    return;
                }
            }

            // The enum casts take SelectedIndex directly, so item order in the AppConstant lists
            // must match the enum values. Text and SelectedItemValue agree because Value and
            // Display are equal.
            var args = new FolderExportModel()
            {
                FolderPath = this.mivenorFolderName.SelectedItemValue,
                OutputFilePath = this.mivenorFileSelect.FilePath,
                OutputFileType = (OutputFileType)this.cmbOutputTypeExportFile.SelectedIndex,
                OptionFolderExportQuotationMark = (OptionExportQuotationMark)this.cmbOutputCharacterQuotes.SelectedIndex,
                TypeBreakLine = (OptionTypeBreakLine)this.cmbTypeBreakLine.SelectedIndex,
                IsFormatting = this.isFormatBtn.Checked,
                IsCompile = this.cbSingleFiles.Checked,
                IsCompileAll = this.radioSingleFile.Checked,
                IsEmptyRecord = this.cbZerosRecord.Checked,
            };

            // On a non-null result the buttons are disabled and _isCloseByUser is cleared so
            // FormClosing closes without prompting; on null the form stays open.
            var result1 = await service.ExecuteFolderExport(args, this.progressBar.CallbackExecute);
            if (result1 != null)
            {
                this.btnConfirm.Enabled = false;
                this.btnCancel.Enabled = false;
                this._isCloseByUser = false;
                this.Close();
            }
        }
        catch (ServiceException exception)
        {
            this.HideLoading();
            // The error code "999999999999" ends the handler with no message; any other code is
            // shown either as a form validation or as a message box.
            if (exception.ErrorCode != "999999999999")
            {
                if (exception.IsForValidate())
                {
                    exception.ShowFormValidate();
                }
                else
                {
                    MessageUtil.ShowErrorMessage(exception.GetMessage());
                }

                return;
            }
            // do nothing
        }
        catch (Exception exception)
        {
            // An exception whose inner exception comes from System.Net.Sockets is swallowed; any
            // other hides the loading state and is rethrown.
            if (exception.InnerException?.Source == "System.Net.Sockets")
            {
                // do nothing
            }
            else
            {
                this.HideLoading();
                throw;
            }
        }
    }

    /// <summary>
    /// Returns true as soon as one .hdf5 file under rootFolder maps to an existing output file; an
    /// empty output path returns false. A relative path starting with 05_export or 03_source is
    /// placed under the project directory, and any other relative path under its 05_export folder.
    /// Example: project dir P, output "out", file P\04_table\s\a.hdf5 maps to
    /// P\05_export\out\s\a.csv, or to P\05_export\out\s\s.xlsx for XLSX with cbSingleFiles.
    /// </summary>
    private bool GetHdf5ExportExists(string rootFolder)
    {
        if (!string.IsNullOrEmpty(this.mivenorFileSelect.FilePath))
        {
            var selectedPath = RemoveLeadingSlashes(this.mivenorFileSelect.FilePath);
            if (!Path.IsPathRooted(selectedPath))
            {
                var dir = selectedPath.Split(Path.DirectorySeparatorChar, StringSplitOptions.RemoveEmptyEntries);
                if (dir[0] != EXPORT_FORDER_IN_PROJECT && dir[0] != SOURCE_FORDER_IN_PROJECT)
                {
                    selectedPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), EXPORT_FORDER_IN_PROJECT,
                                                selectedPath);
                }
                else
                {
                    selectedPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath),
                                                selectedPath);
                }
            }
            foreach (var item in Directory.GetFiles(rootFolder, "*.hdf5",
                                                    SearchOption.AllDirectories))
            {
                string outputPath = item.Replace(Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), TABLE_FORDER_IN_PROJECT), selectedPath);
                outputPath = Path.ChangeExtension(outputPath, this.cmbOutputTypeExportFile.SelectedIndex == 0 ? ".csv" : ".xlsx");
                if (this.cmbOutputTypeExportFile.SelectedIndex == 1 && this.cbSingleFiles.Checked)
                {
                    var parentFolder = Path.GetDirectoryName(outputPath);
                    var folderName = new DirectoryInfo(parentFolder).Name;
                    // For a combined XLSX file, the output is named after its parent folder.
                    outputPath = Path.Combine(parentFolder, folderName + Path.GetExtension(outputPath));
                }

                if (File.Exists(outputPath))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Strips both slash kinds: "//a/b" becomes "a/b", and a string made only of slashes becomes
    /// empty.
    /// </summary>
    private static string RemoveLeadingSlashes(string path)
    {
        int i = 0;
        while (i < path.Length && (path[i] == '\\' || path[i] == '/'))
        {
            i++;
        }

        return path.Substring(i);
    }


    private void BtnCancel_Click(object sender, EventArgs e)
    {
        // Close raises FormClosing with CloseReason.UserClosing, so Cancel also shows the
        // confirmation prompt.
        this.Close();
    }

    private void FolderExportForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Closes for other reasons, such as shutdown, skip the prompt entirely.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            if (this._isCloseByUser)
            {
                var result = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA");
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // After a successful export the form is disabled instead of prompting.
                this.Enabled = false;
            }
        }
    }

    private void FolderExportForm_SizeChanged(object sender, EventArgs e)
    {
        if (this.Owner != null)
        {
            this.SetWindowState(this.Owner);
        }
    }

    /// <summary>
    /// Items are added in list order, which is the index order the enum casts in BtnConfirm_Click
    /// depend on.
    /// </summary>
    private void AddOpptionOutputTypeExportFile()
    {
        for (int i = 0; i < AppConstant.OptionsTypeExportFile.Count; i++)
        {
            this.cmbOutputTypeExportFile.ItemsComboBox.Add(AppConstant.OptionsTypeExportFile[i].Display);
        }

        this.cmbOutputTypeExportFile.SelectedIndex = 0;

        for (int i = 0; i < AppConstant.OptionsTypeExportQualifier.Count; i++)
        {
            this.cmbOutputCharacterQuotes.ItemsComboBox.Add(AppConstant.OptionsTypeExportQualifier[i].Display);
        }

        this.cmbOutputCharacterQuotes.SelectedIndex = 0;

        for (int i = 0; i < AppConstant.OptionsTypeBreakLine.Count; i++)
        {
            this.cmbTypeBreakLine.ItemsComboBox.Add(AppConstant.OptionsTypeBreakLine[i].Display);
        }

        this.cmbTypeBreakLine.SelectedIndex = 0;
    }

    /// <summary>
    /// 高さ・ControlTableの行数リサイズ
    /// </summary>
    /// <param name="indexRow">インデックスの行の</param>
    public void SetHeightRowTable(int indexRow)
    {
        if (indexRow == 1)
        {
            this.exportExcelPnl.Visible = false;
            this.exportCsvPnl.Visible = true;
            this.exportCsvPnl.Location = new Point(this.exportCsvPnl.Location.X, 0);
            var top = this.exportCsvPnl.Bottom + 5;
            this.flLayoutEmptyRecord.Location = new Point(this.flLayoutEmptyRecord.Location.X, top);
            this.Height -= FunctionUtils.GetPixel(223, this, true, null, true);
            this.bodyPnl.Height -= FunctionUtils.GetPixel(223, this, true, null, true);
            this.bodyPnl.Dock = DockStyle.Fill;
            return;
        }
        // Switches to CSV only when the Excel layout is showing. If GetPixel returns 200, the
        // height drops by 200 and Top rises by 100, so the form stays centred on the same point.
        if (indexRow == 2 && !this._isExportCsv)
        {
            this.exportExcelPnl.Visible = false;
            this.exportCsvPnl.Visible = true;
            this.exportCsvPnl.Location = new Point(this.exportCsvPnl.Location.X, 0);
            int topLayout = this.exportCsvPnl.Bottom + 5;
            this.flLayoutEmptyRecord.Location = new Point(this.flLayoutEmptyRecord.Location.X, topLayout);
            var resize = FunctionUtils.GetPixel(162, this, true, null, true);
            this.Height -= resize;
            this.Top += resize / 2;
            this.bodyPnl.Height -= FunctionUtils.GetPixel(162, this, true, null, true);
            this.bodyPnl.Dock = DockStyle.Fill;
            this._isExportCsv = true;
            return;
        }
        // The reverse of the CSV branch: it grows the form by the same scaled amount and moves it
        // up by half of it.
        if (indexRow == 3 && this._isExportCsv)
        {
            this.exportCsvPnl.Visible = false;
            this.exportExcelPnl.Visible = true;
            int topData = this.exportExcelPnl.Bottom + 5;
            this.flLayoutEmptyRecord.Location = new Point(this.flLayoutEmptyRecord.Location.X, topData);

            var resize = FunctionUtils.GetPixel(162, this, true, null, true);
            this.Height += resize;
            this.Top -= resize / 2;
            this.bodyPnl.Height += FunctionUtils.GetPixel(162, this, true, null, true);
            this.bodyPnl.Dock = DockStyle.Fill;
            this._isExportCsv = false;
        }
    }

    /// <summary>
    /// Mirrors the output-path prefill in Load; any exception is swallowed because this async void
    /// handler has no caller to receive it.
    /// </summary>
    private async void OnChangeNameFolder()
    {
        try
        {
            if (this.mivenorFolderName.ItemsComboBox.Count > 0)
            {
                var (tableName, relativeTablePath, category) = await Common.ParseAndResolveTableNameAsync(this.mivenorFolderName.SelectedItemValue, false);
                this.mivenorFileSelect.FilePath = relativeTablePath;
            }
        }
        catch
        {
            /* do nothing */
        }
    }
}
