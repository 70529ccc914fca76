using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// The grey hint of an empty text box (TextBox.PlaceholderText of newer .NET, which .NET
    /// Framework lacks): a label laid over the box while the box is empty and not focused.
    /// </summary>
    internal sealed class TextBoxPlaceholder
    {
        private readonly TextBox _textBox;
        private readonly Label _label;

        public TextBoxPlaceholder(TextBox textBox)
        {
            _textBox = textBox;
            _label = new Label
            {
                AutoSize = false,
                ForeColor = SystemColors.GrayText,
                Cursor = Cursors.IBeam,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = Padding.Empty,
                Margin = Padding.Empty,
                Visible = false,
            };
            _label.Click += (s, e) => _textBox.Focus();
            EventHandler update = (s, e) => Update();
            _textBox.TextChanged += update;
            _textBox.GotFocus += update;
            _textBox.LostFocus += update;
            _textBox.ParentChanged += update;
            _textBox.LocationChanged += update;
            _textBox.SizeChanged += update;
            _textBox.VisibleChanged += update;
            _textBox.FontChanged += update;
        }

        public string Text
        {
            get => _label.Text;
            set
            {
                _label.Text = value ?? string.Empty;
                Update();
            }
        }

        private void Update()
        {
            var parent = _textBox.Parent;
            if (parent == null) return;
            if (_label.Parent != parent)
            {
                _label.Parent?.Controls.Remove(_label);
                parent.Controls.Add(_label);
            }
            _label.Font = _textBox.Font;
            _label.BackColor = _textBox.BackColor;
            _label.Bounds = _textBox.Bounds;
            bool show = _label.Text.Length > 0 && _textBox.Visible && _textBox.TextLength == 0 && !_textBox.Focused;
            _label.Visible = show;
            if (show) _label.BringToFront();
        }
    }
}
