/*
 * Shows a dialog of checkboxes, one per entry of the given list plus an extra "all" entry, and
 * returns the user's selection in ChosenFilter. The constructor inserts the localized "all" label
 * at the front of the list. Load stacks one checkbox per entry, each in its own panel, and
 * CheckBox_Click keeps the "all" box consistent with the others. Checkboxes are found again by
 * their Name, which is the entry text. OK copies the checked names into ChosenFilter, and any
 * other close by the user asks for confirmation first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms.MIVENORImportForm
{
    public partial class MIVENORFilterForm : Form
    {
        /// <summary>
        /// Holds the same list object passed to the constructor, so the inserted "all" label also
        /// appears in the caller's list.
        /// </summary>
        private List<string> _originalChosen { get; set; }
        public List<string> ChosenFilter { get; set; }

        private string AllFilter { get; set; }
        public MIVENORFilterForm(List<string> allChoose, List<string> choosenFilter = null)
        {
            InitializeComponent();
            AllFilter = Languages.Filter_AllFilter;
            _originalChosen = allChoose;

            if (!allChoose.Contains(this.AllFilter))
            {
                _originalChosen.Insert(0, this.AllFilter);
            }

            // Without a prior selection, every entry including the "all" label starts checked.
            ChosenFilter = choosenFilter ?? _originalChosen;
        }

        private void MIVENORFilterForm_Load(object sender, EventArgs e)
        {
            int y = 10;
            Font normalFont = new Font("Segoe UI", 10f);
            Color normalBg = Color.White;
            Color hoverBg = Color.FromArgb(245, 248, 252); // nền hover

            foreach (string typedata in _originalChosen)
            {
                // A prior selection that lacks the "all" label leaves that box unchecked, even if
                // every other entry is present.
                bool isChecked = ChosenFilter.Contains(typedata);

                // CheckBox
                CheckBox checkBox = new CheckBox()
                {
                    AutoSize = true,
                    Text = typedata,
                    Font = normalFont,
                    BackColor = Color.Transparent,
                    Name = typedata,
                    Checked = isChecked
                };

                // Panel item
                int itemHeight = checkBox.PreferredSize.Height + 8;
                Panel itemPanel = new Panel()
                {
                    Width = pnlFilter.ClientSize.Width - 16,
                    Height = itemHeight,
                    Location = new Point(8, y),
                    BackColor = normalBg,
                    Padding = new Padding(8, 4, 8, 4),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                };

                // Nếu là Tất cả thì in đậm + nền khác
                if (typedata == AllFilter)
                {
                    checkBox.Font = new Font(normalFont, FontStyle.Bold);
                    itemPanel.BackColor = Color.FromArgb(235, 240, 255);
                }

                itemPanel.Controls.Add(checkBox);
                checkBox.Dock = DockStyle.Fill;

                // Hover effect
                itemPanel.MouseEnter += (_, __) => itemPanel.BackColor = hoverBg;
                itemPanel.MouseLeave += (_, __) => itemPanel.BackColor = (typedata == AllFilter) ? Color.FromArgb(235, 240, 255) : normalBg;

                checkBox.Click += CheckBox_Click;

                // Add panel vào form
                pnlFilter.Controls.Add(itemPanel);

                // Each row starts 6 pixels below the previous one. For a checkbox 20 pixels tall a
                // row is 28 high, so rows start at 10, 44 and 78.
                y += itemPanel.Height + 6;
            }
        }

        private void CheckBox_Click(object sender, EventArgs e)
        {
            if (!(sender is CheckBox changedCheckBox)) return;

            var allCheckBoxes = pnlFilter.Controls.OfType<Panel>()
                .SelectMany(p => p.Controls.OfType<CheckBox>())
                .ToList();

            var allFilter = allCheckBoxes.FirstOrDefault(x => x.Name == this.AllFilter);

            // Toggling "all" sets every other box to match. Unchecking another box clears "all",
            // and checking one sets "all" only when every other box is now checked.
            if (changedCheckBox.Name == this.AllFilter)
            {
                bool isChecked = changedCheckBox.Checked;
                foreach (var cb in allCheckBoxes)
                    if (cb.Name != this.AllFilter) cb.Checked = isChecked;
            }
            else
            {
                if (!changedCheckBox.Checked && allFilter != null)
                {
                    allFilter.Checked = false;
                }
                else if (allFilter != null)
                {
                    bool allChecked = allCheckBoxes.Where(x => x.Name != this.AllFilter).All(x => x.Checked);
                    allFilter.Checked = allChecked;
                }
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            var allCheckBoxes = pnlFilter.Controls.OfType<Panel>()
                .SelectMany(p => p.Controls.OfType<CheckBox>())
                .ToList();

            // When "all" is checked the result is the full list, which includes the "all" label
            // itself. Otherwise it is just the checked entry names, which may be empty.
            var checkedBoxes = allCheckBoxes.Where(cb => cb.Checked).ToList();

            // Nếu Tất cả -> lấy full
            if (checkedBoxes.Any(cb => cb.Name == this.AllFilter))
                ChosenFilter = this._originalChosen;
            else
                ChosenFilter = checkedBoxes.Where(cb => cb.Name != this.AllFilter)
                                           .Select(cb => cb.Name)
                                           .ToList();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void MIVENORFilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close without an OK result reaches this check, including the Cancel button. Only
            // a UserClosing close asks for confirmation, and answering No keeps the dialog open.
            if (this.DialogResult == DialogResult.OK) return;

            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No)
                    e.Cancel = true;
            }
        }
    }
}
