using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    /// <summary>
    /// Shows a script or formula validation error: the line and file it came from, the message,
    /// and the formula with the faulty part marked (ErrorIndex, SelectionLength), followed by the
    /// hint that fits the kind of error.
    /// </summary>
    public partial class FormulaErrorForm : Form
    {
        private readonly ServiceException _serviceException;

        public FormulaErrorForm(ServiceException serviceException)
        {
            InitializeComponent();
            _serviceException = serviceException;
            this.AddCloseWhenPressESC();
        }

        private void FormulaErrorForm_Load(object sender, EventArgs e)
        {
            this.Text = Languages.MessageError_Error;
            lblLineTitle.Text = Languages.MessageError_Line;
            lblFileTitle.Text = Languages.MessageError_File;
            lblMessageTitle.Text = Languages.MessageError_Message;
            lblFormulaTitle.Text = Languages.Common_Formula;

            lblLine.Text = _serviceException.ErrorLine.ToString();
            lblFile.Text = _serviceException.FileName ?? string.Empty;
            txtMessage.Text = _serviceException.GetMessage();

            var formula = _serviceException.Formula ?? string.Empty;
            rtbFormula.Text = formula;
            if (_serviceException.ErrorIndex >= 0 && _serviceException.ErrorIndex < formula.Length)
            {
                rtbFormula.Select(_serviceException.ErrorIndex, Math.Min(Math.Max(_serviceException.SelectionLength, 1), formula.Length - _serviceException.ErrorIndex));
                rtbFormula.SelectionColor = Color.Red;
                rtbFormula.SelectionBackColor = Color.MistyRose;
                rtbFormula.Select(0, 0);
            }

            // The hint: an unknown first word is an invalid command, an unknown later word an
            // incorrect keyword.
            if (!string.IsNullOrEmpty(_serviceException.InvalidKeyword))
            {
                var firstWord = formula.Trim().Split(' ').FirstOrDefault() ?? string.Empty;
                lblHint.Text = (firstWord.Equals(_serviceException.InvalidKeyword, StringComparison.OrdinalIgnoreCase)
                    ? Languages.MessageError_Invalid_Command
                    : Languages.MessageError_Incorrect_Keyword) + " " + _serviceException.InvalidKeyword;
            }
            else if (!string.IsNullOrEmpty(_serviceException.MissingKeyword))
            {
                lblHint.Text = Languages.MessageError_Missing_Keyword + " " + _serviceException.MissingKeyword;
            }
            else if (_serviceException.IsIncorrectStructure)
            {
                lblHint.Text = Languages.MessageError_IncorrectStructure;
            }
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
