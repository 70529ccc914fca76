using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Tells the user that an append could not be completed (codes 040-002 and 040-004): the
    /// service's message and the items it named in ErrorParam.
    /// </summary>
    public partial class AppendIncompleteForm : Form
    {
        public ServiceException ServicesException { get; set; }

        public AppendIncompleteForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        private void AppendIncompleteForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.Common_AppendForm_Text;
            lblLabel1.Text = Languages.Common_AppendForm_Label1;
            lblLabel2.Text = Languages.Common_AppendForm_Label2;
            if (ServicesException != null)
            {
                txtMessage.Text = ServicesException.GetMessage();
                foreach (var item in ServicesException.ErrorParam ?? new List<string>())
                {
                    lstDetail.Items.Add(item);
                }
            }
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
