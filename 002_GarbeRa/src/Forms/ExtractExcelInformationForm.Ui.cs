/*
 * Declares the extract form's shared state and its load, closing and cancel handlers. Load
 * connects the folder selector's Path callback to ReLoadFilePath, gives the selector SourcePath,
 * sets the file selector's modes and starts LoadFilePath. Closing asks for confirmation only while
 * _isCloseByUser is true.
 */
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.MIVENORExtractExcelInformation;
using GarbeRa.UI.Utils;

namespace Forms
{
    /// <summary>
    /// Ui for form <see cref="ExtractExcelInformationForm"/>
    /// </summary>
    public partial class ExtractExcelInformationForm : Form
    {
        public bool ResetForm;

        /// <summary>
        /// Path chọn trước đó
        /// </summary>
        public string SourcePath { get; set; } = string.Empty;

        public Action? ChangeSourceEvent { get; set; }
        public CommandOptionsExtractExcelInfoModel? CommandOptions;

        /// <summary>
        /// This flag stays true until code closes the form after a success or a missing folder;
        /// after that, FormClosing skips the confirmation prompt.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Bare output names are placed in this folder under the last project's path by
        /// GetExtractPath.
        /// </summary>
        private const string EXTRACT_FORDER_IN_PROJECT = "03_source";
        private List<ExcelDetailPreviewModel> _fileList = new();
        private InitializeProgressBar progressBar = new();
        public bool ResizeFormMaximum;

        /// <summary>
        /// Method khởi tạo
        /// </summary>

        public ExtractExcelInformationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event Load Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void ExtractExcelInformationForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            mivenorFolderSelect.Path += ReLoadFilePath;
            mivenorFolderSelect.FilePath = SourcePath;
            mivenorFileSelect.ExportMode = true;
            mivenorFileSelect.ExtractMode = true;
            mivenorFileSelect.SourceMode = true;
            // LoadFilePath is not awaited, so CommandOptions.FilePath is applied while the preview
            // may still be loading.
            LoadFilePath();
            if (CommandOptions is not null)
            {
                mivenorFileSelect.FilePath = CommandOptions.FilePath;
            }
        }

        private void ExtractExcelInformationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A Close() call from code also reports UserClosing, so _isCloseByUser is what
            // separates a user's close from a close made by code.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    // Only a No answer cancels the close; any other result lets the form close.
                    if (MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    // A close made by code disables the form while it finishes closing.
                    this.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Event khi hủy
        /// </summary>
        /// <param name="sender">control</param>
        /// <param name="e">eventargs</param>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
