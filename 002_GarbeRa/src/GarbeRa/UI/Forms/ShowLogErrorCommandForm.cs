/*
 * Shows a command's error text in a label inside a single table cell with a grey border. The
 * caller sets _txtStatusDetail before the form loads; Load copies it into the label and adds a
 * context menu whose Copy item puts the label text on the clipboard. Closing by the user asks for
 * confirmation first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using GarbeRa.Services.Exceptions;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class ShowLogErrorCommandForm : Form
    {
        private readonly ContextMenuStrip _contextMenuCommand = new ContextMenuStrip();
        /// <summary>
        /// This is read only once, in Load, so changing it after the form has loaded does not
        /// update the label.
        /// </summary>
        public string _txtStatusDetail = string.Empty;

        public ShowLogErrorCommandForm()
        {
            InitializeComponent();
            // The border is drawn by this handler rather than by a cell border style.
            tableLayoutPanel1.CellPaint += TableLayoutPanel_CellPaint;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        /// <summary>
        /// This never changes, so every user close goes through the confirmation prompt.
        /// </summary>
        private readonly bool _isCloseByUser = true; //Dispose from user is true
        private void MIVENORShowErrorLogCommand_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = (MessageUtil.ShowConfirmMessage(Properties.Languages._999_999_999, "GARBERA") == System.Windows.Forms.DialogResult.No);
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        private void MIVENORShowErrorLogCommand_Load(object sender, EventArgs e)
        {
            // Load runs once for each form instance, so the menu ends up with exactly one Copy
            // item.
            _contextMenuCommand.Items.Add(Languages.Common_Copy, null, HandleCopy);

            lblTextError.Text = _txtStatusDetail;
            lblTextError.ContextMenuStrip = _contextMenuCommand;
        }

        private void HandleCopy(object sender, EventArgs e)
        {
            System.Windows.Forms.Clipboard.SetDataObject(lblTextError.Text);
        }
        private void TableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(160, 160, 160)))
            {
                Rectangle bounds = e.CellBounds;
                // Draw top
                e.Graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
                // Draw bottom
                e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                // Draw left
                e.Graphics.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
                // Draw right
                e.Graphics.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            }
        }
    }
}
