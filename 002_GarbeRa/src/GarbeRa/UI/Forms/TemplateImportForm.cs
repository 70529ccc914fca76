using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Template import: reads the template file through ITemplateImportService.GetDataTemplateFile
    /// (its sheets, its columns and a preview of their data), lets the user set the sheet, start
    /// line, title and output options, and runs the import through ExecuteTemplateImport.
    /// </summary>
    public partial class TemplateImportForm : Form
    {
        /// <summary>
        /// Matched after ToLower, so ".XLSX" passes too; a file with no extension gives "" and is
        /// rejected.
        /// </summary>
        private static readonly string[] EXCEL_EXTENSIONS = { ".xlsx", ".xlsm", ".xls" };
        private readonly ITemplateImportService _templateImportService = ServiceProvider.GetService<ITemplateImportService>();
        private TemplateImportResModel _templateData;
        /// <summary>
        /// Close() called from this form's own code also reports CloseReason.UserClosing, so this
        /// flag is cleared before every self-close to skip the confirm prompt in FormClosing.
        /// BtnCancel leaves it set, so Cancel still asks.
        /// </summary>
        private bool _isCloseByUser = true;
        private InitializeProgressBar progressBar = new InitializeProgressBar();
        /// <summary>
        /// Replaced in Load once the template columns are known; this first instance is never added
        /// to the panel.
        /// </summary>
        private MIVENORTableTemplateImport _miveNorTableTemplate = new MIVENORTableTemplateImport();

        /// <summary>
        /// The template file the user picked.
        /// </summary>
        public string fileTemplatePath { get; set; }

        /// <summary>
        /// Options of a logged TEMPLATE IMPORT command, used to fill the form again.
        /// </summary>
        public CommandOptionsTemplateImportModel? CommandOptions { get; set; }

        public TemplateImportForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Runs as async void, so anything thrown outside the try reaches the UI thread's handler.
        /// Every failure before the table is built shows a message and closes the form without the
        /// prompt.
        /// </summary>
        private async void TemplateImportForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.TemplateImport_language;
            this.progressBar.SetProgressBar(this);
            rdCreateTable.Text = Languages.Radio_Create;
            rdNotCreateTable.Text = Languages.Radio_NotCreate;
            lblSheet.Text = Languages.Common_SheetName;
            // A path set by the caller wins over the one in logged options.
            if (CommandOptions != null && string.IsNullOrEmpty(fileTemplatePath))
            {
                fileTemplatePath = CommandOptions.TemplatePath;
            }
            lblPath.Text = Languages.Label_Path_Template + " " + fileTemplatePath;

            string message = null;
            // Existence is checked before the extension, so a missing file with a wrong extension
            // reports "not exists".
            if (string.IsNullOrEmpty(fileTemplatePath) || !File.Exists(fileTemplatePath))
            {
                message = Languages.Warning_Message_Template_File_Not_Exists;
            }
            else if (!EXCEL_EXTENSIONS.Contains(Path.GetExtension(fileTemplatePath).ToLower()))
            {
                message = Languages.Warning_Message_Template_File_Invalid_Format;
            }
            if (message != null)
            {
                MessageUtil.ShowErrorMessage(message);
                _isCloseByUser = false;
                Close();
                return;
            }

            try
            {
                _templateData = await _templateImportService.GetDataTemplateFile(new TemplateFileModel { FilePath = fileTemplatePath });
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
                _isCloseByUser = false;
                Close();
                return;
            }
            // A template with null data or no columns has nothing to map, so the form closes.
            if (_templateData?.Columns == null || _templateData.Columns.Count == 0)
            {
                MessageUtil.ShowErrorMessage(Languages.Template_Empty_Data);
                _isCloseByUser = false;
                Close();
                return;
            }

            _miveNorTableTemplate = new MIVENORTableTemplateImport
            {
                Dock = DockStyle.Fill,
                Columnlist = _templateData.Columns.Select((column, i) => new TableColumnInfoTemplate
                {
                    ColumnName = column,
                    FieldName = column,
                    Index = i,
                    BeEmpty = true
                }).ToList(),
                HeaderList = new List<string> { Languages.Columns_Name_Template_Import, Languages.Columns_Template_Empty }
            };
            panelColumns.Controls.Add(_miveNorTableTemplate);

            // _templateData is already set here, so a preview raised by the binding sees real
            // data.
            cbxSheet.DataSource = _templateData.Sheets ?? new List<string>();
            rdCreateTable.Checked = true;
            if (CommandOptions != null)
            {
                cbxSheet.SelectedItem = CommandOptions.SheetName;
                // StartLine is logged as text. It is applied only if it parses and lies within the
                // control's range, because assigning a value outside Minimum..Maximum throws
                // ArgumentOutOfRangeException; otherwise the current value stays.
                if (long.TryParse(CommandOptions.StartLine, out var startLine) && startLine >= numStartLine.Minimum && startLine <= numStartLine.Maximum)
                {
                    numStartLine.Value = startLine;
                }
                cbKeepTitle.Checked = CommandOptions.KeepTitle;
                cbAllText.Checked = CommandOptions.IsAllText;
                rdCreateTable.Checked = CommandOptions.IsYes;
                rdNotCreateTable.Checked = !CommandOptions.IsYes;
                txtTableName.Text = CommandOptions.TableInput;
                var output = CommandOptions.OuputPath ?? string.Empty;
                // The logged output is the full path built at save time, for example
                // "C:\p\04_table\sub\out.hdf5". Cutting through "04_table" plus one separator
                // (index + 8 + 1) gives "sub\out.hdf5". Without the folder name the value is kept
                // whole, and a rooted one then fails validation.
                int index = output.IndexOf("04_table");
                mivenorFileSelect.FilePath = index == -1 ? output : output.Substring(index + "04_table".Length + 1);
            }
            ShowPreview();
        }

        /// <summary>
        /// Shows the preview rows of the selected sheet under the template's columns.
        /// </summary>
        private void ShowPreview()
        {
            var table = new System.Data.DataTable();
            foreach (var column in _templateData?.Columns ?? new List<string>())
            {
                table.Columns.Add(column, typeof(string));
            }
            var sheetIndex = cbxSheet.SelectedIndex;
            // Body is indexed by the combo position, so Body[i] must hold the rows of Sheets[i]. A
            // sheet with no matching entry shows only headers.
            if (_templateData?.Body != null && sheetIndex >= 0 && sheetIndex < _templateData.Body.Count)
            {
                foreach (var row in _templateData.Body[sheetIndex])
                {
                    // Cells beyond the column count are dropped. Shorter rows leave their last
                    // cells DBNull.
                    table.Rows.Add(row.Take(table.Columns.Count).Cast<object>().ToArray());
                }
            }
            dgvPreview.DataSource = table;
        }

        private void CbxSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowPreview();
        }

        private void RdCreateTable_CheckedChanged(object sender, EventArgs e)
        {
            txtTableName.Enabled = rdCreateTable.Checked;
        }

        /// <summary>
        /// Returns (valid, message). The output must be relative because it is combined under the
        /// project's 04_table folder. A table name is required only when creating a table.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages.Output_Template_Empty);
            }
            if (Path.IsPathRooted(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages.Template_import_not_relative_path);
            }
            if (rdCreateTable.Checked && string.IsNullOrEmpty(txtTableName.Text.Trim()))
            {
                return (false, Languages.Output_Template_Empty);
            }
            return (true, string.Empty);
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateUserInput().Item1)
                {
                    // Validation runs again only to fetch the message; nothing changes between the
                    // two calls.
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }
                this.ShowLoading();
                // Only the file name is tested, so a folder named "x.hdf5" does not count.
                // "sub\out" becomes "sub\out.hdf5". The test is case-sensitive, so "out.HDF5" gets
                // ".hdf5" appended.
                var outputPath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath.Trim() : mivenorFileSelect.FilePath.Trim() + ".hdf5";
                var columns = _miveNorTableTemplate.Columnlist;
                var model = new TemplateImportModel
                {
                    TemplatePath = fileTemplatePath,
                    SheetName = cbxSheet.Text,
                    StartLine = (long)numStartLine.Value,
                    KeepTitle = cbKeepTitle.Checked,
                    IsAllText = cbAllText.Checked,
                    IsYes = rdCreateTable.Checked,
                    IsNo = rdNotCreateTable.Checked,
                    TableInput = txtTableName.Text.Trim(),
                    OutputImportPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table", outputPath),
                    TemplateImportFields = columns.Cast<TableColumnInfo>().ToList(),
                    TemplateFormat = new TemplateFileModel
                    {
                        FilePath = fileTemplatePath,
                        Columns = columns.Select(c => new ColumnTemplate { ColumnName = c.ColumnName, BeEmpty = c.BeEmpty }).ToList()
                    }
                };
                var response = await _templateImportService.ExecuteTemplateImport(model, this.progressBar.CallbackExecute);
                // With no DataToTable the form stays open for another try. Otherwise the buttons
                // are disabled and the form closes without the prompt.
                if (response.DataToTable != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    _isCloseByUser = false;
                    Close();
                }
                else
                {
                    this.HideLoading();
                }
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // These two codes end silently once loading is hidden; no message is shown.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045") return;
                if (ex.IsForValidate()) { ex.ShowFormValidate(); return; }
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception ex)
            {
                this.HideLoading();
                // A socket-level inner exception is shown as a message. Anything else is rethrown
                // after loading is hidden, so the overlay does not stay up.
                if (ex.InnerException?.Source == "System.Net.Sockets") { MessageUtil.ShowErrorMessage(ex.InnerException.Message); return; }
                throw;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TemplateImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks only for user closes the form did not start itself; answering No cancels the
            // close.
            if (e.CloseReason == CloseReason.UserClosing && _isCloseByUser)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
        }
    }
}
