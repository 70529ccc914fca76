using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Shows one release message of the home menu's message list. The caller fills VersionRow
    /// before showing the form; the title is the Japanese or English one, as the language is.
    /// </summary>
    public partial class MessageDetailForm : Form
    {
        public VersionListModel VersionRow { get; set; } = new VersionListModel();

        public MessageDetailForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void MessageDetailForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.DefaultForm_VersionMessage_Title;
            lblTitle.Text = AppSettingUtils.Language == "ja" ? VersionRow.TitleJaVer : VersionRow.TitleEngVer;
            lblVersion.Text = VersionRow.VersionNumber;
            lblDate.Text = Languages.DefaultForm_VersionMessage_NotificationDate + " "
                + VersionRow.VersionReleaseDate?.ToString(System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern);
            txtReleaseNote.Text = VersionRow.VersionReleaseNote;
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
