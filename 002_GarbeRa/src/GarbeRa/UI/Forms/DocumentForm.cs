using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Document: builds the document of a project script (a script of the 01_script folder) into
    /// an output file, through IDocumentService.
    /// </summary>
    public partial class DocumentForm : Form
    {
        private const string SCRIPT_FORDER_IN_PROJECT = "01_script";
        private bool _isCloseByUser = true;
        private InitializeProgressBar progressBar = new InitializeProgressBar();

        /// <summary>
        /// Options of a logged DOCUMENT command, used to fill the form again.
        /// </summary>
        public CommandOptionsDocumentModel? CommandOptions { get; set; }

        public DocumentForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void DocumentForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.Document_language;
            this.progressBar.SetProgressBar(this);
            if (CommandOptions != null)
            {
                // Missing option values become empty strings, so the later Trim calls do not hit
                // null.
                mivenorScriptSelect.FilePath = CommandOptions.ScriptName ?? string.Empty;
                mivenorFileSelect.FilePath = CommandOptions.PathDocument ?? string.Empty;
            }
        }

        private (bool, string) ValidateUserInput()
        {
            var scriptName = mivenorScriptSelect.FilePath.Trim();
            if (string.IsNullOrEmpty(scriptName))
            {
                return (false, Languages.Document_Validate_Empty_Document);
            }
            // A relative name resolves under the last project's 01_script folder. It passes if the
            // file exists with or without ".scp": "main" is accepted when either 01_script/main or
            // 01_script/main.scp exists.
            var scriptPath = Path.IsPathRooted(scriptName) ? scriptName : Path.Combine(AppSettingUtils.LastProjectInfo.Path, SCRIPT_FORDER_IN_PROJECT, scriptName);
            if (!File.Exists(scriptPath) && !File.Exists(scriptPath + ".scp"))
            {
                return (false, Languages.Document_Invalid_File);
            }
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989);
            }
            return (true, string.Empty);
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }
                this.ShowLoading();
                var documentService = ServiceProvider.GetService<IDocumentService>();
                // The service gets the trimmed name as typed, not the path resolved during
                // validation.
                await documentService.Execute(new DocumentModel
                {
                    ScriptName = mivenorScriptSelect.FilePath.Trim(),
                    OutputPath = mivenorFileSelect.FilePath.Trim()
                }, this.progressBar.CallbackExecute);
                this.HideLoading();
                // The buttons are disabled and _isCloseByUser is cleared, so this Close skips the
                // confirmation prompt.
                btnConfirm.Enabled = false;
                btnCancel.Enabled = false;
                _isCloseByUser = false;
                Close();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // Errors with these two codes end without a message once the loading indicator is
                // hidden.
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045") return;
                if (ex.IsForValidate()) { ex.ShowFormValidate(); return; }
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception ex)
            {
                this.HideLoading();
                // Socket failures show the inner message. Any other exception is rethrown after
                // the loading indicator is hidden.
                if (ex.InnerException?.Source == "System.Net.Sockets") { MessageUtil.ShowErrorMessage(ex.InnerException.Message); return; }
                throw;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DocumentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes ask for confirmation, including Cancel and ESC. Answering
            // No keeps the form open.
            if (e.CloseReason == CloseReason.UserClosing && _isCloseByUser)
            {
                e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
            }
        }
    }
}
