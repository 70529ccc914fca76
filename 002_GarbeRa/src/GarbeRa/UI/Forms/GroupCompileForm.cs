using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Hosts the aggregation field list that SummaryForm puts into pnGroupCompile; the list keeps
    /// its selection after the dialog closes, and SummaryForm reads it on confirm.
    /// </summary>
    public partial class GroupCompileForm : Form
    {
        public GroupCompileForm()
        {
            InitializeComponent();
            this.Text = Languages.Summary__Aggregation_Field;
            this.AddCloseWhenPressESC();
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
