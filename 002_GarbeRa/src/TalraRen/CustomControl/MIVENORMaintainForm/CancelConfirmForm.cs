/*
 * Modal dialog that asks whether to stop or keep going. The caller shows it and reads
 * DialogResult: Yes means stop and No means continue. Every position and size is written in
 * unscaled units for a 480×200 client area and converted through a DpiScaler that lives only while
 * the constructor runs. The fonts come from the caller, and this class never disposes them.
 */
using GarbeRa.UI.Properties;

namespace TalraRen.CustomControl.MIVENORMaintainForm {

    /// <summary>
    /// 中断確認ダイアログ（Esc は継続）。
    /// </summary>
    internal sealed class CancelConfirmForm : Form {

        /// <summary>中断するか継続するかの確認を表示する。</summary>
        /// <param name="baseFont">本文フォント。</param>
        /// <param name="titleFont">本文より一回り大きいタイトルフォント。</param>
        public CancelConfirmForm(Font baseFont, Font titleFont) {
            SuspendLayout();
            // Automatic scaling is off because every size and position below already passes
            // through s.
            AutoScaleMode = AutoScaleMode.None;
            using DpiScaler s = new DpiScaler(this);

            Text = Languages.MatchMaintenance_ConfirmCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            BackColor = Color.White;
            Font = baseFont;
            ClientSize = s.Sz(480, 200);

            const int ClientMargin = 24;
            const int TextLeft = 68;
            const int TextWidth = 388;
            PictureBox picture = new PictureBox {
                Location = s.Pt(ClientMargin, 22),
                Size = s.Sz(32, 32),
                Image = SystemIcons.Warning.ToBitmap(),
                SizeMode = PictureBoxSizeMode.Zoom
            };
            Controls.Add(picture);
            Theme.AddLabel(s, this, Languages.MatchMaintenance_ConfirmTitle, TextLeft, 22, TextWidth, 26, titleFont, Theme.Text, ContentAlignment.MiddleLeft);
            Label message = new Label {
                Location = s.Pt(TextLeft, 52), Size = s.Sz(TextWidth, 76), Font = baseFont, ForeColor = Theme.NoteText, UseMnemonic = false,
                Text = Languages.MatchMaintenance_ConfirmMessage
            };
            Controls.Add(message);

            // The footer starts at y 136 and is 64 high, so it ends exactly at the bottom of the
            // 200-high client area, with a rule along its top edge.
            Panel footer = new Panel { Location = s.Pt(0, 136), Size = s.Sz(480, 64), BackColor = Theme.FooterBg };
            Theme.AddLine(s, footer, 0, 0, 480);
            Button keepButton = Theme.MakeButton(s, Languages.MatchMaintenance_ButtonContinue, true, baseFont);
            keepButton.Location = s.Pt(344, 12);
            // Continue maps to No and stop maps to Yes, so a caller that tests for Yes aborts only
            // on an explicit stop.
            keepButton.DialogResult = DialogResult.No;
            Button leaveButton = Theme.MakeButton(s, Languages.MatchMaintenance_ButtonStop, false, baseFont);
            leaveButton.Location = s.Pt(222, 12);
            leaveButton.DialogResult = DialogResult.Yes;
            footer.Controls.Add(leaveButton);
            footer.Controls.Add(keepButton);
            Controls.Add(footer);
            // Enter and Esc both resolve to the continue button, so no key press alone can choose
            // to stop.
            AcceptButton = keepButton;
            CancelButton = keepButton;
            ResumeLayout(false);
        }
    }
}
