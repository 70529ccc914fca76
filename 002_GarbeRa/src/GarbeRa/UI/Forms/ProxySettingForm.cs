using CredentialManagement;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Asks for the proxy user and password when the proxy answers 407. Credentials that pass
    /// APIUtils.AuthenProxy are kept in the credential store under the target "GarbeRa", where
    /// APIUtils.CheckUseProxy reads them.
    /// </summary>
    public partial class ProxySettingForm : Form
    {
        private const string CREDENTIAL_TARGET = "GarbeRa";

        /// <summary>
        /// True once the user closed the dialog by confirming credentials that passed; false when
        /// the dialog was dismissed. The caller of IUIService.ShowProxySettingForm reads false as
        /// "dismissed".
        /// </summary>
        public bool IsCloseByUser { get; private set; }

        public ProxySettingForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            btnConfirm.Enabled = false;
            try
            {
                if (await APIUtils.AuthenProxy(txtUserName.Text, txtPassword.Text))
                {
                    new Credential
                    {
                        Target = CREDENTIAL_TARGET,
                        Username = txtUserName.Text,
                        Password = txtPassword.Text,
                        PersistanceType = PersistanceType.LocalComputer
                    }.Save();
                    IsCloseByUser = true;
                    Close();
                    return;
                }
                MessageUtil.ShowErrorMessage(Languages.Message_Internet_Error);
            }
            finally
            {
                btnConfirm.Enabled = true;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
