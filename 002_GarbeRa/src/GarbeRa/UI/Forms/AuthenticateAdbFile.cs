using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Asks for the password of an Access file that could not be opened without one. Confirm
    /// lists the file's tables with the password through IImportAdbService; when that works the
    /// dialog closes with OK and hands back the password and the tables.
    /// </summary>
    public partial class AuthenticateAdbFile : Form
    {
        private readonly IImportAdbService _importAdbService = ServiceProvider.GetService<IImportAdbService>();

        public string pathFile { get; set; }
        public string password { get; private set; }
        public List<string> tables { get; private set; }

        public AuthenticateAdbFile()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void AuthenticateAdbFile_Load(object sender, EventArgs e)
        {
            this.Text = Path.GetFileName(pathFile);
            lblMessage.Text = Languages.ADB_File_has_password;
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageUtil.ShowErrorMessage(Languages.ADB_Message_Required_Password);
                return;
            }
            btnConfirm.Enabled = false;
            try
            {
                var (status, tableNames) = await _importAdbService.GetListOfTablesADB(new ImportAdbReqModel
                {
                    FilePath = pathFile,
                    Password = txtPassword.Text
                });
                if (!status)
                {
                    // The file still does not open: the password is wrong.
                    MessageUtil.ShowErrorMessage(Languages.ADB_Message_Required_Password);
                    return;
                }
                password = txtPassword.Text;
                tables = tableNames;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (ServiceException ex)
            {
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            finally
            {
                btnConfirm.Enabled = true;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
