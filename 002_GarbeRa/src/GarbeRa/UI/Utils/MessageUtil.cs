/*
 * Wraps MessageBox.Show with a title from Properties.Languages and an icon for each kind of
 * message. Each box is shown inside a BoldMessageBox scope that is disposed after the box closes.
 * ShowConfirmMessage is the only one that offers Yes and No and returns the choice; the others
 * show only OK.
 */
using System.Windows.Forms;
using GarbeRa.Services.Utils;

namespace GarbeRa.UI.Utils
{
    public class MessageUtil
    {
        public static void ShowErrorMessage(string message)
        {
            using (new BoldMessageBox(onlyButtonOk: true))
            {
                // Always show the message box draw on top.
                using (var frm = new Form { TopMost = true })
                {
                    // The temporary form is never displayed; it only serves as owner of the box
                    // and is disposed as soon as the box returns.
                    MessageBox.Show(frm, message, Properties.Languages.Common_MessageError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public static void ShowSuccessMessage(string message)
        {
            using (new BoldMessageBox(onlyButtonOk: true))
            {
                MessageBox.Show(message, Properties.Languages.Common_MessageSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Returns Yes or No. The title defaults to "GARBERA" rather than a localised resource.
        /// </summary>
        public static DialogResult ShowConfirmMessage(string message, string title = "GARBERA")
        {
            // onlyButtonOk is false here because this box has two buttons.
            using (new BoldMessageBox(onlyButtonOk: false))
            {
                // The result is returned from inside the using block, so the scope is disposed
                // after the user answers.
                return MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }

        public static void ShowWarningMessage(string message)
        {
            using (new BoldMessageBox(onlyButtonOk: true))
            {
                MessageBox.Show(message, Properties.Languages.Common_MessageWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public static void ShowInforMessage(string message)
        {
            using (new BoldMessageBox(onlyButtonOk : true))
            {
                MessageBox.Show(message, Properties.Languages.Common_MessageInfomation, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
