using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Shows the document preview that IDocumentService.GetDataPreviewDocument returned for the
    /// script line under the cursor: its title lines above its body lines.
    /// </summary>
    public partial class PreviewDocumentForm : Form
    {
        public PreviewDocumentResModel _dataPreview = new PreviewDocumentResModel();

        public PreviewDocumentForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void PreviewDocumentForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.TabPage_Document;
            txtTitle.Text = string.Join(Environment.NewLine, _dataPreview?.Title ?? new List<string>());
            txtBody.Text = string.Join(Environment.NewLine, _dataPreview?.Body ?? new List<string>());
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
