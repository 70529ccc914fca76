/*
 * Fills the grid with preview rows for the Excel files in the chosen source folder, then checks
 * the output path and runs the extraction with progress reporting. LoadFilePath runs on form load
 * and again through ReLoadFilePath whenever the folder selector reports a new path.
 * BtnConfirm_Click calls ValidateUserInput, then GetExtractPath, then the extraction service, and
 * turns service error codes into messages. After a success, and when the source folder is missing,
 * it sets _isCloseByUser to false before Close so the closing prompt is skipped. The SizeChanged
 * handler recomputes column widths using the same proportions and the ResizeFormMaximum flag that
 * LoadFilePath reads.
 */
using GarbeRa.Services.Models;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;
using static GarbeRa.UI.Utils.UIExtension;

namespace Forms
{
    public partial class ExtractExcelInformationForm
    {
        /// <summary>
        /// The method is async void, so callers such as ReLoadFilePath return before the grid is
        /// filled. An exception rethrown from the catch goes to the UI synchronization context, not
        /// to the caller.
        /// </summary>
        private async void LoadFilePath()
        {
            try
            {
                var _scriptService = ServiceProvider.GetService<IScriptService>();

                // The binding is cleared before _fileList is emptied and replaced, so the grid
                // never shows the list while it is being rebuilt.
                dataGridView.DataSource = null;
                DoubleBuffered = true;

                _fileList.Clear();

                this.ShowLoading(false);

                // When the folder is missing, an error is shown and the form closes without the
                // user's confirmation prompt, because _isCloseByUser is set to false first.
                if (!Directory.Exists(this.SourcePath))
                {
                    MessageUtil.ShowErrorMessage(string.Format(Languages._020020_231, this.SourcePath));
                    this._isCloseByUser = false;
                    this.Close();
                    return;
                }
                _fileList = await _scriptService.GetDataExtractExcelInfo(this.SourcePath);

                dataGridView.DataSource = _fileList;
                // Headers are set by column index, so they follow the order of the bound model's
                // properties, and at least six columns must exist.
                dataGridView.Columns[0].HeaderText = Languages.Common_FileName;
                dataGridView.Columns[1].HeaderText = Languages.Common_Status;
                dataGridView.Columns[2].HeaderText = Languages.Common_SheetName;
                dataGridView.Columns[3].HeaderText = Languages.Common_AppendForm_Header;
                dataGridView.Columns[4].HeaderText = Languages.Common_PathFileRelative;
                dataGridView.Columns[5].HeaderText = Languages.Common_PathFileAbsolute;

                // Auto-sizing is switched off so that the explicit widths set below are kept
                // rather than recomputed by the grid.
                dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                if (_fileList is not null)
                {
                    // The fractions add up to the whole width (2+1+1+1+3+4 twelfths). A 1200-pixel
                    // grid gives 200, 100, 100, 100, 300 and 400, and integer division can leave a
                    // few pixels unused.
                    dataGridView.Columns[0].Width = dataGridView.Width / 6;
                    dataGridView.Columns[1].Width = dataGridView.Width / 12;
                    dataGridView.Columns[2].Width = dataGridView.Width / 12;
                    dataGridView.Columns[3].Width = dataGridView.Width / 12;
                    dataGridView.Columns[4].Width = dataGridView.Width / 4;
                    dataGridView.Columns[5].Width = dataGridView.Width / 3;
                    // The SizeChanged handler toggles ResizeFormMaximum; when it is set, column 0
                    // loses a further GetPixel(2) of width.
                    if (ResizeFormMaximum)
                    {
                        dataGridView.Columns[0].Width = dataGridView.Columns[0].Width - FunctionUtils.GetPixel(2, this);
                    }
                    // When not every row fits in view, columns 0, 4 and 5 are narrowed by scaled
                    // amounts to leave room beside the rows for vertical scrolling.
                    if (dataGridView.DisplayedRowCount(false) < dataGridView.RowCount)
                    {
                        dataGridView.Columns[0].Width = dataGridView.Columns[0].Width - FunctionUtils.GetPixel(5, this);
                        dataGridView.Columns[4].Width = dataGridView.Columns[4].Width - FunctionUtils.GetPixel(6, this);
                        dataGridView.Columns[5].Width = dataGridView.Columns[5].Width - FunctionUtils.GetPixel(6, this);
                    }
                }

                // Starting to new design dataGridView 
                dataGridView.EnableHeadersVisualStyles = false;
                dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                dataGridView.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(76, 92, 129);
                dataGridView.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 0);
                dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                dataGridView.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this);
                dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
                dataGridView.RowHeadersVisible = false;
                // Setting the selection colours to the normal colours hides the selection, and
                // ReadOnly blocks editing, so the grid works as a display-only list.
                dataGridView.DefaultCellStyle.SelectionBackColor = dataGridView.DefaultCellStyle.BackColor;
                dataGridView.DefaultCellStyle.SelectionForeColor = dataGridView.DefaultCellStyle.ForeColor;
                dataGridView.ReadOnly = true;

                // Starting to change row's height
                if (dataGridView.Rows.Count > 0)
                {
                    // One height is worked out from the first row through GetPixel and applied to
                    // every row. The Rows.Count check keeps Rows[0] from throwing on an empty
                    // list.
                    int rowHeight = FunctionUtils.GetPixel(dataGridView.Rows[0].Height, this);
                    foreach (DataGridViewRow row in dataGridView.Rows)
                    {
                        row.Height = rowHeight;
                    }
                }

                this.HideLoading();
            }
            catch (ServiceException ex)
            {
                // Service errors are only shown as a message and are not rethrown.
                this.HideLoading();
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception ex)
            {

                // Every exception hides the loading indicator. One whose inner source is
                // System.Net.Sockets is shown as a message; any other exception is rethrown.
                this.HideLoading();
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    throw;
                }
                MessageUtil.ShowErrorMessage(ex.InnerException.Message);
            }
        }

        private void ReLoadFilePath(string path)
        {
            // A null path becomes empty. Directory.Exists returns false for an empty string, so an
            // empty selection ends in the missing-folder message and the form closes.
            this.SourcePath = path ?? string.Empty;
            LoadFilePath();
        }

        /// <summary>
        /// Returns a relative path string from a full path based on a base path
        /// provided.
        /// </summary>
        /// <param name="fromPath">The path to convert. Can be either a file or a directory</param>
        /// <param name="toPath">The base path which path is calculated from</param>
        /// <returns>
        /// path relative to the base path
        /// If paths cannot be made relative (different volumes) returns the full toPath
        /// </returns>
        private static string GetRelativePath(string fromPath, string toPath)
        {
            // Null or empty fromPath returns empty before Path.GetFullPath, which would throw on
            // such input.
            if (fromPath == "" || fromPath == null)
            {
                return string.Empty;
            }
            // The result leads from fromPath to toPath, and a fromPath without a trailing
            // separator counts as a file. For example, from C:\a\b to C:\a\c\d.txt gives c\d.txt,
            // while from C:\a\b\ it gives ..\c\d.txt.
            Uri fromUri = new Uri(Path.GetFullPath(fromPath));
            Uri toUri = new Uri(Path.GetFullPath(toPath));

            if (fromUri.Scheme != toUri.Scheme) { return toPath; } // path can't be made relative.

            // MakeRelativeUri returns an escaped URI string, so escapes such as %20 are turned
            // back into their characters.
            string relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());

            if (toUri.Scheme.Equals("file", StringComparison.OrdinalIgnoreCase))
            {
                // URIs use forward slashes, so for file paths they are replaced with the platform
                // separator, turning ../c/d.txt into ..\c\d.txt on Windows.
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }

        /// <summary>
        /// Returns a validity flag and a message; the first check that fails decides the message,
        /// and a valid path returns an empty message.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath))
            {
                return (false, Languages._999_999_989);
            }

            // A path ending in '/' has no file name part and is rejected with its own message.
            if (mivenorFileSelect.FilePath.EndsWith("/"))
            {
                return (false, Languages._020020_488);
            }

            return (true, string.Empty);
        }

        /// <summary>
        /// Event for button confirm
        /// </summary>
        /// <param name="sender">control</param>
        /// <param name="e">event</param>
        /// <returns>Task</returns>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                (bool isValid, string errorMesage) = ValidateUserInput();
                if (!isValid)
                {
                    MessageUtil.ShowErrorMessage(errorMesage);
                    return;
                }
                // The loading indicator is shown only after validation, so the early return above
                // needs no HideLoading.
                this.ShowLoading(true);

                // GetExtractPath also runs the table-name check on the file name, so an invalid
                // name can throw here and end in a catch block. An existing target file needs the
                // user's Yes, and any other answer stops with loading hidden.
                if (File.Exists(GetExtractPath(mivenorFileSelect.FilePath)))
                    if (MessageUtil.ShowConfirmMessage(string.Format(Languages.ResourceManager.GetString("020020-228")), "GARBERA") != DialogResult.Yes)
                    {
                        this.HideLoading();
                        return;
                    }

                IExtractExcelInformationService excelService = ServiceProvider.GetService<IExtractExcelInformationService>();

                // The service receives the raw selector path, not the path resolved by
                // GetExtractPath.
                var commandExtract = new ExtractExcelInformationModel()
                {
                    FolderPath = mivenorFolderSelect.FilePath,
                    OutputFilePath = mivenorFileSelect.FilePath,
                };
                // Progress is reported through progressBar.CallbackExecute. A null result counts
                // as not done: loading is hidden and the form stays open.
                var excelGenerateData = await excelService.ExecuteExtractExcelInformation(commandExtract, progressBar.CallbackExecute);

                if (excelGenerateData is not null)
                {
                    // The buttons are disabled, and _isCloseByUser is cleared so that FormClosing
                    // disables the form instead of asking for confirmation.
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;

                    _isCloseByUser = false;
                    this.Close();
                }
                else
                {
                    this.HideLoading();
                }
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // These two codes end with only the indicator hidden. The order of the checks
                // matters: IsForValidate is tested before the three codes below, so a
                // validation-type exception with one of those codes shows the validation form.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                    return;
                }
                else if (ex.ErrorCode == "045005-005")
                {
                    MessageUtil.ShowErrorMessage(Languages._045005_005);
                }
                else if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else if (ex.ErrorCode == "020020-019")
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_019);
                }
                else if (ex.ErrorCode == "020020-026")
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_026);
                }
                else if (ex.ErrorCode == "020020-238")
                {
                    MessageUtil.ShowErrorMessage(Languages._020020_238);
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch (Exception ex)
            {
                // An exception not traced to System.Net.Sockets hides the loading indicator and is
                // rethrown to the UI context.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        /// <summary>
        /// A name without a backslash is placed in the project's 03_source folder and gets .xlsx
        /// added if its file name lacks it; for example, "report" becomes
        /// &lt;project&gt;\03_source\report.xlsx. A path that contains a backslash is kept as it
        /// is. Both cases then go through the table service's name check.
        /// </summary>
        private static string GetExtractPath(string savePath)
        {
            // Change Extract Datasource path from base of home directory to base of project
            string defaultExtractPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXTRACT_FORDER_IN_PROJECT);
            if (!savePath.Contains('\\'))
            {
                // Any doubled backslash in the default folder is replaced by ":\" before the name
                // is joined to it.
                savePath = Path.Combine(defaultExtractPath.Replace("\\\\", ":\\"), savePath);
                // The test is Contains, not an extension match, so a name like "a.xlsx.bak" gets
                // no extension added.
                if (!(Path.GetFileName(savePath).Contains(".xlsx")))
                {
                    savePath += ".xlsx";
                }
            }
            var tableService = ServiceProvider.GetService<ITableService>();
            tableService.CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(savePath) }, false);

            return savePath;
        }

        /// <summary>
        /// Event Size Change
        /// Thay đổi độ rộng column hiển thị khi phóng to / thu nhỏ màn hình
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExtractExcelInformationForm_SizeChanged(object sender, EventArgs e)
        {
            // Minimized states skip the width recalculation.
            if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Normal)
            {
                if (_fileList is not null)
                {
                    // The flag is toggled on each size change that qualifies, and LoadFilePath
                    // reads the same flag to decide on the extra narrowing of column 0.
                    ResizeFormMaximum = !ResizeFormMaximum;
                    // The column count guards the index access while no data source has been bound
                    // yet.
                    if (dataGridView.Columns.Count > 0)
                    {
                        dataGridView.Columns[0].Width = dataGridView.Width / 6;
                        dataGridView.Columns[1].Width = dataGridView.Width / 12;
                        dataGridView.Columns[2].Width = dataGridView.Width / 12;
                        dataGridView.Columns[3].Width = dataGridView.Width / 12;
                        dataGridView.Columns[4].Width = dataGridView.Width / 4;
                        dataGridView.Columns[5].Width = dataGridView.Width / 3;
                        if (ResizeFormMaximum)
                        {
                            dataGridView.Columns[0].Width = dataGridView.Columns[0].Width - FunctionUtils.GetPixel(2, this);
                        }
                        if (dataGridView.DisplayedRowCount(false) < dataGridView.RowCount)
                        {
                            dataGridView.Columns[0].Width = dataGridView.Columns[0].Width - FunctionUtils.GetPixel(5, this);
                            dataGridView.Columns[4].Width = dataGridView.Columns[4].Width - FunctionUtils.GetPixel(6, this);
                            dataGridView.Columns[5].Width = dataGridView.Columns[5].Width - FunctionUtils.GetPixel(6, this);
                        }
                    }

                }
            }
            // An owner form, if there is one, is passed to SetWindowState after every size change,
            // whether or not the widths were recomputed.
            if (this.Owner is not null)
            {
                this.SetWindowState(this.Owner);
            }
        }
    }
}
