using GarbeRa.UI.Properties;

namespace Forms.MIVENORFunctionsForm
{
    /// <summary>
    /// Yes / No / Cancel question. The answer is the dialog result: Yes and No close with that
    /// result, Cancel (or closing the window) with Cancel.
    /// </summary>
    public partial class ConfirmAddConditionsForm : Form
    {
        public string Message { get; set; } = string.Empty;

        public ConfirmAddConditionsForm()
        {
            InitializeComponent();
        }

        private void ConfirmAddConditionsForm_Load(object sender, EventArgs e)
        {
            lblMessage.Text = Message;
        }

        private void BtnYes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void BtnNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
