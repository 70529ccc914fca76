using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// A combo box whose list has check boxes, so several items can be picked. Like
    /// MIVENORCustomComboBox it shows a group box with the picked text and opens its list below
    /// (on its form) on a click; a click outside closes it.
    /// </summary>
    public class MIVENORCheckedComboBox : UserControl
    {
        private readonly GroupBox groupBox;
        private readonly Label lblText;
        private readonly Button btnDrop;
        private readonly CheckedListBox checkedListBox;
        private ClickOutsideDetector _clickDetector;
        private List<OptionsCombobox> _dataSource = new List<OptionsCombobox>();
        /// <summary>True while the checks are set from code, so no change event is raised.</summary>
        private bool _suppressEvents;

        /// <summary>Raised when the user checks or unchecks an item.</summary>
        public event EventHandler SelectedIndicesChanged;

        public MIVENORCheckedComboBox()
        {
            groupBox = new GroupBox { Dock = DockStyle.Top, Height = 46, TabStop = false };
            lblText = new Label
            {
                AutoEllipsis = true,
                Cursor = Cursors.Hand,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
            };
            btnDrop = new Button
            {
                Dock = DockStyle.Right,
                Width = 24,
                Text = "▼",
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand,
                TabStop = false,
            };
            btnDrop.FlatAppearance.BorderSize = 0;
            groupBox.Controls.Add(lblText);
            groupBox.Controls.Add(btnDrop);
            checkedListBox = new CheckedListBox
            {
                CheckOnClick = true,
                Dock = DockStyle.Fill,
                IntegralHeight = false,
                Visible = false,
            };
            Controls.Add(checkedListBox);
            Controls.Add(groupBox);
            Height = groupBox.Height;
            ApplyPadding();

            lblText.Click += (s, e) => ToggleList();
            btnDrop.Click += (s, e) => ToggleList();
            checkedListBox.ItemCheck += CheckedListBox_ItemCheck;
        }

        /// <summary>Inner padding of the group box around the picked text.</summary>
        protected virtual Padding InnerPadding => new Padding(3, 3, 3, 3);

        private void ApplyPadding()
        {
            groupBox.Padding = InnerPadding;
        }

        [Category("MIVENOR")]
        public string GroupBoxName
        {
            get => groupBox.Text;
            set => groupBox.Text = value;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OptionsCombobox> DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value ?? new List<OptionsCombobox>();
                _suppressEvents = true;
                try
                {
                    checkedListBox.Items.Clear();
                    foreach (var item in _dataSource)
                    {
                        checkedListBox.Items.Add(item.Display ?? item.Value ?? string.Empty, false);
                    }
                }
                finally
                {
                    _suppressEvents = false;
                }
                SetTextLabel();
            }
        }

        /// <summary>The indices of the checked items, in list order.</summary>
        public List<int> ListIndexSelected
        {
            get => checkedListBox.CheckedIndices.Cast<int>().ToList();
            set
            {
                _suppressEvents = true;
                try
                {
                    for (int i = 0; i < checkedListBox.Items.Count; i++)
                    {
                        checkedListBox.SetItemChecked(i, value != null && value.Contains(i));
                    }
                }
                finally
                {
                    _suppressEvents = false;
                }
                SetTextLabel();
            }
        }

        /// <summary>The checked items of the data source, in list order.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OptionsCombobox> CheckedItems => ListIndexSelected.Where(i => i < _dataSource.Count).Select(i => _dataSource[i]).ToList();

        /// <summary>The values of the checked items joined by commas, not cut to the box width.</summary>
        public string GetFullText()
        {
            return string.Join(",", CheckedItems.Select(x => x.Value));
        }

        private void CheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_suppressEvents) return;
            // ItemCheck comes before the check state changes: the rest runs once it has.
            BeginInvoke((Action)(() =>
            {
                SetTextLabel();
                SelectedIndicesChanged?.Invoke(this, EventArgs.Empty);
            }));
        }

        private void ToggleList()
        {
            if (!Enabled) return;
            _clickDetector?.Dispose();
            _clickDetector = null;
            if (!checkedListBox.Visible)
            {
                // The list opens on the form itself, under the box (above it when there is more room
                // there), so a parent smaller than the list, such as a group box, does not cut it off.
                Form form = FindForm();
                checkedListBox.Dock = DockStyle.None;
                form.Controls.Add(checkedListBox);
                Rectangle box = form.RectangleToClient(RectangleToScreen(ClientRectangle));
                int below = form.ClientSize.Height - box.Bottom;
                int height = Math.Min(FunctionUtils.GetPixel(150, this), Math.Max(below, box.Top));
                checkedListBox.SetBounds(box.Left, below >= height ? box.Bottom : box.Top - height, box.Width, height);
                checkedListBox.Visible = true;
                checkedListBox.BringToFront();
                _clickDetector = new ClickOutsideDetector(CloseList, this, checkedListBox);
            }
            else
            {
                CloseList();
            }
        }

        private void CloseList()
        {
            checkedListBox.Visible = false;
            Height = groupBox.Height;
            _clickDetector?.Dispose();
            _clickDetector = null;
            SetTextLabel();
        }

        private void SetTextLabel()
        {
            lblText.Text = string.Join(", ", CheckedItems.Select(x => x.Display));
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (!Enabled && checkedListBox.Visible) CloseList();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _clickDetector?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The same checked combo box with no inner padding, for tight layouts.
    /// </summary>
    public class MIVENORCheckedComboBoxNoPadding : MIVENORCheckedComboBox
    {
        protected override Padding InnerPadding => new Padding(0);
    }
}
