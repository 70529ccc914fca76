/*
 * Wraps a single-line TextBox inside a captioned GroupBox that acts as one input field, with a
 * custom border and callbacks raised on text changes and key presses. When the text is measured
 * wider than the box, the field switches to multiline with a horizontal scroll bar and grows by
 * one step of height; it shrinks back when the text fits again or focus leaves. TextChanged and
 * Enter post that resize work through BeginInvoke when a handle exists. The shared
 * isLayoutProcessing flag makes nested calls return early while heights are changing. A Ctrl+A
 * press marks the next text change as an import and snapshots the text first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarbeRa.UI.Utils;
using System.Drawing.Text;
using System.ComponentModel;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTextBoxGroup : UserControl
    {
        /// <summary>
        /// Callbacks are public delegate fields, not events, so callers assign or combine them
        /// directly. TextBox_TextChanged calls ShowPasswordClick and then TextChangeEvent after the
        /// scroll-bar step, and TextBox_KeyPress passes each key press on unchanged to
        /// OnTextBoxKeyPress.
        /// </summary>
        public delegate void ShowPassword();
        public ShowPassword ShowPasswordClick;
        /// <summary>
        /// This nested delegate type hides System.Windows.Forms.KeyPressEventArgs by name inside
        /// the class, which is why the handlers spell out the full WinForms type.
        /// </summary>
        public delegate void KeyPressEventArgs(object sender, System.Windows.Forms.KeyPressEventArgs e);
        public KeyPressEventArgs OnTextBoxKeyPress;
        public delegate void TextChange();
        public TextChange TextChangeEvent;
        public MIVENORTextBoxGroup()
        {
            InitializeComponent();
            // The Paint handler can only be attached after InitializeComponent, because
            // groupTextBox exists only from then on; it redraws the border on every repaint of the
            // group box.
            groupTextBox.Paint += GroupTextBox_Paint;
        }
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
        /// <summary>
        /// Maps straight to PasswordChar, so the character '\0' shows plain text and any other
        /// character masks the input.
        /// </summary>
        public char TypeOfTextbox
        {
            get { return textBox.PasswordChar; }
            set { textBox.PasswordChar = value; }
        }
        /// <summary>
        /// Created on the first get or set of PlaceholderText and reused after that, so only one
        /// placeholder is ever bound to textBox.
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
        /// Read only in the Load handler, so a change made after Load does not resize the caption
        /// font.
        /// </summary>
        public float FontSizeGroupBox { get; set; } = 9.0f;
        public bool IsTextBoxInImportForm { get; set; } = false;
        public bool Readonly
        {
            set { textBox.ReadOnly = value; }
        }
        public Color BorderColor { get; set; } = SystemColors.ControlDark;
        /// <summary>
        /// A hidden TextBox that is never added to Controls. It stores the text from the moment
        /// Ctrl+A is pressed, and the next text change resets its layout in place of the visible
        /// box.
        /// </summary>
        private readonly TextBox textBeforeChange = new TextBox();
        /// <summary>
        /// Inserts at the caret and moves the caret past the inserted text. For example, with text
        /// "abcd", caret 2 and value "XY", the text becomes "abXYcd" and the caret moves to 4.
        /// Setting Text raises TextChanged.
        /// </summary>
        public void SetValueBySelectionStart(string value, int decrease)
        {
            int originalSelectionStart = textBox.SelectionStart;
            textBox.Text = textBox.Text.Insert(originalSelectionStart, value);
            // Đặt lại giá trị của SelectionStart về vị trí cũ trước khi nối chuỗi,
            textBox.SelectionStart = originalSelectionStart + value.Length;
            //  hoặc có thể đặt SelectionStart về vị trí kết thúc của nội dung cũ + chuỗi mới
            textBox.Focus();
        }
        private void GroupTextBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Uses this control's ClientRectangle. Because the group box is docked to fill the
            // control from (0,0), the rectangle matches the group box's own area.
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
        private void MIVENORTextBoxGroup_Load(object sender, System.EventArgs e)
        {
            groupTextBox.Font = new Font(groupTextBox.Font.FontFamily, FontSizeGroupBox);
            base.Cursor = System.Windows.Forms.Cursors.IBeam;
            // Base.Controls holds only groupTextBox, so clicks on the frame or caption move focus
            // into textBox. textBox itself is not subscribed.
            foreach (Control control in base.Controls)
                control.Click += MIVENORTextBoxGroup_Click;
            // AutoSize must be off before Height is set, or the TextBox would keep its font-based
            // height. Here the designer height of 16 is passed through GetPixel.
            textBox.AutoSize = false;
            textBox.Height = FunctionUtils.GetPixel(textBox.Height, textBox);
        }
        private void MIVENORTextBoxGroup_Click(object sender, System.EventArgs e)
        {
            textBox.Focus();
        }
        /// <summary>
        /// True while the three heights are being changed. TextChanged, SetScrollBarTextBox and
        /// SetDefaultScrollBarTextBox all return at once while it is set, so a resize cannot start
        /// a second resize.
        /// </summary>
        private bool isLayoutProcessing = false;
        private void TextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (isLayoutProcessing)
            {
                return;
            }
            // The import flag is copied and cleared before the work is deferred. The posted action
            // then uses the value from the moment of this change, and the next change measures
            // normally.
            bool isImportModeAtThisMoment = IsTextBoxInImportForm;
            if (IsTextBoxInImportForm)
            {
                IsTextBoxInImportForm = false;
            }
            Action action = delegate
            {
                // Between posting and running, the control may have been disposed or lost its
                // handle. Those two exceptions are swallowed so the callbacks after the try still
                // run.
                try
                {
                    if (isImportModeAtThisMoment)
                    {
                        SetDefaultScrollBarTextBox(textBeforeChange);
                    }
                    else
                    {
                        SetScrollBarTextBox(textBox);
                    }
                }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is InvalidOperationException) { }

                ShowPasswordClick?.Invoke();
                TextChangeEvent?.Invoke();
            };
            // Once a handle exists, the work runs after the current message is handled. Before
            // that, for example when Value is set before the control is shown, it runs at once.
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
        private void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            OnTextBoxKeyPress?.Invoke(sender, e);
        }
        private void MIVENORTextBoxGroup_Leave(object sender, System.EventArgs e)
        {
            SetDefaultScrollBarTextBox(textBox);
        }
        /// <summary>
        /// Example: if the measured width is 350 and textBox.Width is 335, the box turns multiline
        /// with no wrapping. If ScrollBars is still None, all three heights grow by GetPixel(20, …)
        /// and ScrollBars becomes Horizontal. A later call in the same state returns at the
        /// Horizontal check, so the step is added only once. Text that fits goes to the reset path.
        /// </summary>
        void SetScrollBarTextBox(TextBox textBox, bool isResetScrollBar = false)
        {
            if (isLayoutProcessing)
            {
                return;
            }
            if (!isResetScrollBar)
            {
                using (Graphics g = textBox.CreateGraphics())
                {
                    // Nếu kích thước chữ lớn hơn chiều rộng của TextBox
                    if ((int)g.MeasureString(textBox.Text, textBox.Font).Width > textBox.Width)
                    {
                        // WinForms shows scroll bars on a TextBox only when Multiline is true, and
                        // WordWrap must be off for a horizontal bar to be useful.
                        textBox.Multiline = true;
                        textBox.WordWrap = false;
                        if (textBox.ScrollBars == ScrollBars.Horizontal)
                            return;
                        isLayoutProcessing = true;
                        textBox.Height += FunctionUtils.GetPixel(20, textBox);
                        groupTextBox.Height += FunctionUtils.GetPixel(20, groupTextBox);
                        this.Height += FunctionUtils.GetPixel(20, this);
                        isLayoutProcessing = false;
                        // Set after the flag is cleared. The Horizontal value is what marks the
                        // grown state for both the grow check and the shrink check.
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
        /// <summary>
        /// Multiline and WordWrap are reset on every call. The heights shrink by one step only when
        /// ScrollBars is not None, and ScrollBars is then set to None, which pairs each shrink with
        /// an earlier grow.
        /// </summary>
        void SetDefaultScrollBarTextBox(TextBox textBox)
        {
            if (isLayoutProcessing)
            {
                return;
            }
            textBox.Multiline = false;
            textBox.WordWrap = true;
            if (textBox.ScrollBars == ScrollBars.None)
                return;
            isLayoutProcessing = true;
            textBox.Height -= FunctionUtils.GetPixel(20, textBox);
            groupTextBox.Height -= FunctionUtils.GetPixel(20, groupTextBox);
            this.Height -= FunctionUtils.GetPixel(20, this);
            isLayoutProcessing = false;
            textBox.ScrollBars = ScrollBars.None;
        }
        /// <summary>
        /// Skipped while a Ctrl+A import is pending. Otherwise the resize is posted, and the caret
        /// then moves to the end with nothing selected.
        /// </summary>
        private void MIVENORTextBoxGroup_Enter(object sender, System.EventArgs e)
        {
            if (IsTextBoxInImportForm == true)
                return;
            BeginInvoke(new Action(() =>
            {
                try
                {
                    SetScrollBarTextBox(textBox);
                    textBox.SelectionStart = textBox.Text.Length;
                    textBox.SelectionLength = 0;
                }
                catch (Exception ac) when (ac is ObjectDisposedException || ac is InvalidOperationException) { }
            }));
        }
        /// <summary>
        /// Ctrl+A only records state here. The text change that follows, such as a paste over the
        /// whole selection, takes the import branch in TextBox_TextChanged.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                IsTextBoxInImportForm = true;
                textBeforeChange.Text = textBox.Text;
            }
        }
    }
}
