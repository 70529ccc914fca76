using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace TalraRen.CustomControl.MIVENORSampling
{
    /// <summary>
    /// The misstatements of a monetary-unit sample evaluation: pairs of the recorded amount of
    /// an item and its misstatement. A pair is typed in the two boxes and added with the add
    /// button; the grid lists the pairs, and Delete removes the selected ones.
    /// </summary>
    public class MIVENORFallacyArea : UserControl
    {
        private readonly TextBox txtRecordAmount;
        private readonly TextBox txtFallacy;
        private readonly Button btnAddCondition;
        private readonly DataGridView dgvItems;
        private Dictionary<int, FallacyItemModel> _items = new Dictionary<int, FallacyItemModel>();

        public MIVENORFallacyArea()
        {
            var lblRecordAmount = new Label { Text = Languages.Lbl_RecordedAmountOfItem, AutoSize = true, Anchor = AnchorStyles.Left };
            var lblFallacy = new Label { Text = Languages.Lbl_Fallacy, AutoSize = true, Anchor = AnchorStyles.Left };
            txtRecordAmount = new TextBox { Dock = DockStyle.Fill };
            txtFallacy = new TextBox { Dock = DockStyle.Fill };
            btnAddCondition = new Button { Text = "+", Width = 32, Anchor = AnchorStyles.Left };
            btnAddCondition.Click += BtnAddCondition_Click;

            var inputs = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 5, RowCount = 1, AutoSize = true };
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            inputs.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            inputs.Controls.Add(lblRecordAmount, 0, 0);
            inputs.Controls.Add(txtRecordAmount, 1, 0);
            inputs.Controls.Add(lblFallacy, 2, 0);
            inputs.Controls.Add(txtFallacy, 3, 0);
            inputs.Controls.Add(btnAddCondition, 4, 0);

            dgvItems = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White,
            };
            dgvItems.Columns.Add("RecordAmntItem", Languages.Lbl_RecordedAmountOfItem);
            dgvItems.Columns.Add("FallacyItem", Languages.Lbl_Fallacy);
            dgvItems.KeyDown += DgvItems_KeyDown;

            // The Fill grid is added before the Top inputs. Docking then places the inputs first,
            // and the grid takes only the space left. In the other order the grid would lie under
            // the inputs.
            Controls.Add(dgvItems);
            Controls.Add(inputs);
        }

        /// <summary>The pairs entered, keyed by their order of entry.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<int, FallacyItemModel> ListFallacyItems
        {
            get => _items;
            set
            {
                // The caller's dictionary is kept, not copied, and the add button adds to it in
                // place. Delete replaces it with a new dictionary.
                _items = value ?? new Dictionary<int, FallacyItemModel>();
                ReloadGrid();
            }
        }

        /// <summary>
        /// Adds the pair in the boxes, if any was typed. The recorded amount and the misstatement
        /// must both be numbers.
        /// </summary>
        public void BtnAddCondition_Click(object sender, EventArgs e)
        {
            string record = txtRecordAmount.Text.Trim();
            string fallacy = txtFallacy.Text.Trim();
            // Two empty boxes are ignored without a message. A misstatement typed with no recorded
            // amount fails on the recorded amount first.
            if (record.Length == 0 && fallacy.Length == 0)
            {
                return;
            }
            // The invariant culture makes "1,234.5" valid and "1.234,5" invalid whatever the UI
            // culture is. The trimmed text is stored, not the parsed number.
            if (!decimal.TryParse(record, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
            {
                MessageUtil.ShowErrorMessage(Languages.Sampling_RecordedAmountOfItemInvalid);
                txtRecordAmount.Focus();
                return;
            }
            if (fallacy.Length == 0)
            {
                MessageUtil.ShowErrorMessage(Languages.Sampling_FallacyRequired);
                txtFallacy.Focus();
                return;
            }
            if (!decimal.TryParse(fallacy, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
            {
                MessageUtil.ShowErrorMessage(Languages.Sampling_ErroneousAmountInvalid);
                txtFallacy.Focus();
                return;
            }

            // Max + 1 rather than Count keeps keys unique even when a dictionary set from outside
            // has gaps. For example, keys 0, 1 and 4 give 5.
            int key = _items.Count == 0 ? 0 : _items.Keys.Max() + 1;
            _items.Add(key, new FallacyItemModel { RecordAmntItem = record, FallacyItem = fallacy });
            txtRecordAmount.Clear();
            txtFallacy.Clear();
            ReloadGrid();
        }

        private void DgvItems_KeyDown(object sender, KeyEventArgs e)
        {
            // The grid is read-only and does not delete rows itself, so Delete works only through
            // this handler.
            if (e.KeyCode != Keys.Delete || dgvItems.SelectedRows.Count == 0) return;
            foreach (DataGridViewRow row in dgvItems.SelectedRows)
            {
                // The Tag holds the dictionary key that ReloadGrid put there. The grid rows are
                // not touched until ReloadGrid runs.
                _items.Remove((int)row.Tag);
            }
            // The keys are renumbered so they keep following the order of entry.
            _items = _items.OrderBy(x => x.Key).Select((x, i) => new { i, x.Value }).ToDictionary(x => x.i, x => x.Value);
            // For example, deleting key 1 of 0, 1 and 2 leaves 0 and 1, with the old 2 now at 1.
            ReloadGrid();
        }

        private void ReloadGrid()
        {
            // The rows are rebuilt from the dictionary in key order, so each row's Tag always
            // matches a current key.
            dgvItems.Rows.Clear();
            foreach (var item in _items.OrderBy(x => x.Key))
            {
                int index = dgvItems.Rows.Add(item.Value.RecordAmntItem, item.Value.FallacyItem);
                dgvItems.Rows[index].Tag = item.Key;
            }
        }
    }
}
