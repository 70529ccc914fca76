using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace Forms.MIVENORImportForm
{
    /// <summary>
    /// First step of a folder import: lists the files of the source folder that match the chosen
    /// kind (Excel, text/CSV or e-mail), with or without sub folders, and hands them to
    /// FolderImportForm. A folder downloaded from a cloud drive comes with its online settings.
    /// </summary>
    public partial class ListFilesImportForm : Form
    {
        private static readonly string[] EXCEL_TYPES = { ".xlsx", ".xls" };
        private static readonly string[] TEXT_TYPES = { ".txt", ".csv", ".tsv" };
        private static readonly string[] EMAIL_TYPES = { ".ost", ".pst", ".msg" };

        public string SourcePath { get; set; }
        public string OnlinePath { get; set; }
        public string DownLoadPath { get; set; }
        public bool IsOnline { get; set; }
        public string EmailOauth { get; set; }
        public string URLImportDrive { get; set; }
        public string TypeDrive { get; set; }
        public bool IsDownload { get; set; }

        /// <summary>
        /// True when the user left without importing.
        /// </summary>
        public bool IsCancelImport { get; private set; } = true;

        /// <summary>
        /// True when the user asked to pick another folder; the caller then opens the folder
        /// picker again.
        /// </summary>
        public bool ResetForm { get; private set; }

        /// <summary>
        /// The caller's folder picker, for choosing another source folder.
        /// </summary>
        public Action ChangeSourceEvent { get; set; }

        private List<TableFolderInfo> _files = new List<TableFolderInfo>();

        public ListFilesImportForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void ListFilesImportForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.Common_Import_Folder;
            rdExcel.Text = Languages.Common_Import_excel;
            rdText.Text = Languages.Common_Import_csv;
            rdEmail.Text = Languages.Common_Import_email;
            cbSubFolder.Text = Languages.Common_SubFolder;
            lblFolder.Text = Languages.Label_Folder + " " + SourcePath;
            // Changing the folder means the folder picker, which only a local import has.
            btnChangeFolder.Visible = ChangeSourceEvent != null;
            rdText.Checked = true;
            LoadFiles();
        }

        private TypeOfFileImport SelectedType => rdExcel.Checked ? TypeOfFileImport.EXCEL : rdText.Checked ? TypeOfFileImport.CSV : TypeOfFileImport.EMAIL;

        private void LoadFiles()
        {
            var allowed = rdExcel.Checked ? EXCEL_TYPES : rdText.Checked ? TEXT_TYPES : EMAIL_TYPES;
            _files = new List<TableFolderInfo>();
            if (!string.IsNullOrEmpty(SourcePath) && Directory.Exists(SourcePath))
            {
                var paths = Directory.GetFiles(SourcePath, "*", cbSubFolder.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                foreach (var path in paths.OrderBy(p => p))
                {
                    if (!allowed.Contains(Path.GetExtension(path).ToLower())) continue;
                    // The sub folder is kept relative to the source folder and ends with its
                    // separator, as FolderImportForm joins it straight onto the file name.
                    var folder = path.Substring(0, path.Length - Path.GetFileName(path).Length);
                    _files.Add(new TableFolderInfo
                    {
                        FileName = Path.GetFileName(path),
                        FileType = Path.GetExtension(path),
                        SubFolder = folder.Substring(SourcePath.TrimEnd('\\', '/').Length).TrimStart('\\', '/')
                    });
                }
            }
            dgvFiles.DataSource = _files.ToList();
            btnNext.Enabled = _files.Count > 0;
        }

        private void Option_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton radio && !radio.Checked) return;
            LoadFiles();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            var folderImportForm = new FolderImportForm
            {
                FolderSource = SourcePath,
                FileinFolder = _files,
                SubFolder = cbSubFolder.Checked ? "SUBFOLDER" : "",
                ImportFileType = SelectedType,
                IsOnlineImportFolder = IsOnline,
                IsDownloadOnlineFolder = IsDownload,
                OnlineFolderPath = OnlinePath,
                URLImportDriveFolder = URLImportDrive,
                EmailOauthFolder = EmailOauth,
                TypeDriveFolder = TypeDrive,
                DownLoadPathFolder = DownLoadPath
            };
            Hide();
            var result = folderImportForm.ShowDialog(Owner);
            IsCancelImport = result != DialogResult.OK;
            Close();
        }

        private void BtnChangeFolder_Click(object sender, EventArgs e)
        {
            ResetForm = true;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
