using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Shows the version of the running program.
    /// </summary>
    public partial class VersionInfoForm : Form
    {
        public VersionInfoForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void VersionInfoForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.Common_Version_Title;
            // The version the licence check recorded, else the one built into the program.
            var version = string.IsNullOrEmpty(AppSettingUtils.AppVersion) ? Application.ProductVersion : AppSettingUtils.AppVersion;
            lblVersion.Text = Languages.Common_Version_Info + " " + version;
            lblDetail.Text = Languages.Common_Version_Detail;
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
