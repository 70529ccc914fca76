/*
 * Provides a numeric-input version of the captioned text field. Its KeyPress handler rejects
 * characters before they reach the TextBox: only digits when IsOnlyNumber is set, or otherwise
 * digits with one decimal point and a leading minus sign. Resizing works as in
 * MIVENORTextBoxGroup, but here TextChanged and Enter resize at once rather than through
 * BeginInvoke, and no re-entry flag guards the height changes. A Ctrl+A press sets
 * IsTextBoxInImportForm and snapshots the text, and the next text change resets the hidden
 * snapshot box rather than measuring the visible one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTextBoxGroupNumber : UserControl
    {
        /// <summary>
        /// Public delegate fields that callers assign directly. ShowPasswordClick and
        /// TextChangeEvent fire after each text change, and OnTextBoxKeyPress fires after the
        /// character filter runs.
        /// </summary>
        public delegate void ShowPassword();
        public ShowPassword ShowPasswordClick;
        public delegate void KeyPressEventArgs(object sender, System.Windows.Forms.KeyPressEventArgs e);
        public KeyPressEventArgs OnTextBoxKeyPress;
        public delegate void TextChange();
        public TextChange TextChangeEvent;
        /// <summary>
        /// Selects the key filter: digits only when true, or digits, '.' and '-' under the rules in
        /// TextBox_KeyPress when false.
        /// </summary>
        public bool IsOnlyNumber { get; set; }
        public int MaxLength
        {
            set
            {
                this.textBox.MaxLength = value;
            }
        }
        public bool MultiLine
        {
            set
            {
                textBox.Multiline = value;
            }
        }
        public bool IsTextBoxShortcutsEnabled
        {
            set
            {
                textBox.ShortcutsEnabled = value;
            }
        }
        public char TypeOfTextbox
        {
            get { return textBox.PasswordChar; }
            set { textBox.PasswordChar = value; }
        }
        /// <summary>
        /// Created lazily on first access and kept, so only one placeholder is bound to textBox.
        /// </summary>
        private TextBoxPlaceholder _placeholder;
        public string PlaceholderText
        {
            get { return (_placeholder ??= new TextBoxPlaceholder(textBox)).Text; }
            set { (_placeholder ??= new TextBoxPlaceholder(textBox)).Text = value; }
        }
        public string GroupBoxName
        {
            get { return (string)groupTextBox.Text; }
            set { groupTextBox.Text = value; }
        }
        public string Value
        {
            get { return (string)textBox.Text; }
            set { textBox.Text = value; }
        }
        /// <summary>
        /// Applied only in the Load handler, so changes after Load do not affect the caption.
        /// </summary>
        public float FontSizeGroupBox { get; set; } = 9.0f;
        public bool IsTextBoxInImportForm { get; set; } = false;
        public bool Readonly
        {
            set { textBox.ReadOnly = value; }
        }
        public System.Drawing.Color BorderColor { get; set; } = System.Drawing.SystemColors.ControlDark;
        /// <summary>
        /// Never shown. It holds the text captured on Ctrl+A for the import branch of
        /// TextBox_TextChanged.
        /// </summary>
        private readonly TextBox textBeforeChange = new TextBox();
        public MIVENORTextBoxGroupNumber()
        {
            InitializeComponent();
            groupTextBox.Paint += GroupTextBox_Paint;
        }

        /// <summary>
        /// For example, with text "10", caret 1 and value "5", the text becomes "150" and the caret
        /// moves to 2. Assigning Text raises TextChanged, but KeyPress filtering is not applied to
        /// the inserted value.
        /// </summary>
        public void SetValueBySelectionStart(string value, int decrease)
        {
            // Lưu lại giá trị của SelectionStart trước khi nối chuỗi
            int originalSelectionStart = textBox.SelectionStart;

            // Thêm giá trị vào TextBox
            textBox.Text = textBox.Text.Insert(originalSelectionStart, value);

            // Đặt lại giá trị của SelectionStart về vị trí cũ trước khi nối chuỗi,
            textBox.SelectionStart = originalSelectionStart + value.Length;
            //  hoặc có thể đặt SelectionStart về vị trí kết thúc của nội dung cũ + chuỗi mới
            textBox.Focus();
        }
        private void GroupTextBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws over this control's client area, which the group box fills because it is
            // docked to fill.
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void MIVENORTextBoxGroupNumber_Load(object sender, System.EventArgs e)
        {
            groupTextBox.Font = new System.Drawing.Font(groupTextBox.Font.FontFamily, FontSizeGroupBox);
            base.Cursor = System.Windows.Forms.Cursors.IBeam;
            // Only groupTextBox is a direct child, so clicks on the frame move focus into textBox.
            foreach (Control control in base.Controls)
                control.Click += MIVENORTextBoxGroupNumber_Click;
            textBox.AutoSize = false;
            // AutoSize is turned off first so that the converted height is kept.
            textBox.Height = FunctionUtils.GetPixel(textBox.Height, textBox);
            
        }
        private void MIVENORTextBoxGroupNumber_Click(object sender, System.EventArgs e)
        {
            textBox.Focus();
        }
        /// <summary>
        /// Runs synchronously inside the TextBox's own event. The import flag is cleared before the
        /// reset, so only the first change after Ctrl+A takes this branch.
        /// </summary>
        private void TextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (IsTextBoxInImportForm)
            {
                IsTextBoxInImportForm = false;
                SetDefaultScrollBarTextBox(textBeforeChange);
            }
            else
            {
                SetScrollBarTextBox(textBox);
            }
            ShowPasswordClick?.Invoke();
            TextChangeEvent?.Invoke();
        }
        private void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        { 
            // Control characters such as Backspace are always allowed through. With IsOnlyNumber
            // false, "12.5" rejects a second '.', and "-3" can be typed only by starting in an
            // empty box.
            if (IsOnlyNumber)
            {
                // Cho phép chỉ nhập số
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                    e.Handled = true; // Hủy bỏ sự kiện nhập vào nếu ký tự không phải chữ số và không phải ký tự điều khiển
            }
            else
            {
                // Cho phép chỉ nhập số, dấu chấm và dấu gạch ngang
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '-')
                    e.Handled = true;

                // Đảm bảo chỉ nhập một dấu chấm
                if (e.KeyChar == '.' && ((TextBox)sender).Text.Contains('.'))
                    e.Handled = true;

                // Together with the caret check below, this accepts a minus sign only when the box
                // is empty and the caret is at 0.
                if (e.KeyChar == '-' && ((TextBox)sender).Text.Length > 0)
                    e.Handled = true;
                if (e.KeyChar == '-' && ((TextBox)sender).SelectionStart != 0)
                    e.Handled = true;

            }
            // Called after filtering, so the subscriber sees e.Handled already set and can still
            // change it.
            OnTextBoxKeyPress?.Invoke(sender, e);
        }
        private void MIVENORTextBoxGroupNumber_Leave(object sender, System.EventArgs e)
        {
            SetDefaultScrollBarTextBox(textBox);
        }
        /// <summary>
        /// Uses the same grow and shrink pairing as MIVENORTextBoxGroup. One step is added only
        /// while ScrollBars is not Horizontal and removed only while it is not None.
        /// </summary>
        void SetScrollBarTextBox(TextBox textBox, bool isResetScrollBar = false)
        {
            // Same measure, grow and reset steps as the other control, but without the
            // isLayoutProcessing guard.
            if (!isResetScrollBar)
            {
                using (Graphics g = textBox.CreateGraphics())
                {
                    // Nếu kích thước chữ lớn hơn chiều rộng của TextBox
                    if ((int)g.MeasureString(textBox.Text, textBox.Font).Width > textBox.Width)
                    {
                        textBox.Multiline = true;
                        textBox.WordWrap = false;
                        if (textBox.ScrollBars == ScrollBars.Horizontal)
                            return;
                        textBox.Height += FunctionUtils.GetPixel(20, textBox);
                        groupTextBox.Height += FunctionUtils.GetPixel(20, groupTextBox);
                        this.Height += FunctionUtils.GetPixel(20, this);
                        textBox.ScrollBars = ScrollBars.Horizontal;
                    }
                    else
                    { // Reset text box to default size and enable WordWrap
                        SetDefaultScrollBarTextBox(textBox);
                    }
                }
            }
            else
            {
                SetDefaultScrollBarTextBox(textBox);
            }
        }
        void SetDefaultScrollBarTextBox(TextBox textBox)
        {
            textBox.Multiline = false;
            textBox.WordWrap = true;
            // Shrinks only from the grown state, and each grow sets ScrollBars to Horizontal.
            // ScrollBars is then set to None in every case.
            if (textBox.ScrollBars != ScrollBars.None)
            {
                textBox.Height -= FunctionUtils.GetPixel(20, textBox);
                groupTextBox.Height -= FunctionUtils.GetPixel(20, groupTextBox);
                this.Height -= FunctionUtils.GetPixel(20, this);
            }
            textBox.ScrollBars = ScrollBars.None;
        }
        private void MIVENORTextBoxGroupNumber_Enter(object sender, System.EventArgs e)
        {
            // Resizes immediately on focus and leaves the caret where it is.
            if (IsTextBoxInImportForm == false)
                SetScrollBarTextBox(textBox);
        }
        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Records the text that comes before a select-all. The import branch of
            // TextBox_TextChanged uses this flag.
            if (e.Control && e.KeyCode == Keys.A)
            {
                IsTextBoxInImportForm = true;
                textBeforeChange.Text = textBox.Text;
            }
        }
    }
}
