using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.UI.TalraRen.CustomControl.MIVENORFolowPanelCondition
{
    /// <summary>
    /// The conditional values of a computed field, in order: each row is a condition and the
    /// value (expression) the field takes when it holds. A new pair is typed in the two boxes
    /// under the list and added with the add button; rows can be edited in place, moved up and
    /// down (GoUp, GoDown) and deleted with the Delete key.
    /// </summary>
    public class MIVENORTableConditions : UserControl
    {
        private readonly DataGridView dgvConditions;
        private readonly TextBox txtCondition;
        private readonly TextBox txtValue;
        private readonly Button btnAdd;

        public MIVENORTableConditions()
        {
            dgvConditions = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.White,
            };
            dgvConditions.Columns.Add(nameof(Computed.Condition), nameof(Computed.Condition));
            dgvConditions.Columns.Add(nameof(Computed.Value), nameof(Computed.Value));
            dgvConditions.CellValueChanged += (s, e) => { if (e.RowIndex >= 0) IsEdited = true; };
            dgvConditions.UserDeletedRow += (s, e) => IsEdited = true;

            txtCondition = new TextBox { Dock = DockStyle.Fill };
            txtValue = new TextBox { Dock = DockStyle.Fill };
            btnAdd = new Button { Text = "+", Width = 32, Dock = DockStyle.Right };
            btnAdd.Click += (s, e) => AddInputRow();
            txtCondition.KeyDown += Input_KeyDown;
            txtValue.KeyDown += Input_KeyDown;

            var input = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 3, RowCount = 1, Height = txtCondition.PreferredHeight + 6 };
            input.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            input.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            input.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            input.Controls.Add(txtCondition, 0, 0);
            input.Controls.Add(txtValue, 1, 0);
            input.Controls.Add(btnAdd, 2, 0);

            Controls.Add(dgvConditions);
            Controls.Add(input);
        }

        /// <summary>The table the field is defined on.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Table TableParam { get; set; }

        /// <summary>True while a condition or value is typed in the boxes but not yet added.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsChangeCondition
        {
            get => txtCondition.Text.Trim().Length > 0 || txtValue.Text.Trim().Length > 0;
            set
            {
                if (!value)
                {
                    txtCondition.Clear();
                    txtValue.Clear();
                }
            }
        }

        /// <summary>True when a row of the list lacks its condition or its value.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsShowError
        {
            get => Rows().Any(r => string.IsNullOrWhiteSpace(r.Condition) || string.IsNullOrWhiteSpace(r.Value));
            set { }
        }

        /// <summary>True once a row was added, edited, moved or deleted.</summary>
        [Browsable(false)]
        public bool IsEdited { get; private set; }

        private IEnumerable<Computed> Rows()
        {
            foreach (DataGridViewRow row in dgvConditions.Rows)
            {
                yield return new Computed
                {
                    Condition = row.Cells[0].Value?.ToString() ?? string.Empty,
                    Value = row.Cells[1].Value?.ToString() ?? string.Empty,
                };
            }
        }

        /// <summary>Shows the conditions of a field being edited.</summary>
        public void SetConditionAndExpresstionValue(List<Computed> computeds)
        {
            dgvConditions.Rows.Clear();
            foreach (var computed in computeds ?? new List<Computed>())
            {
                dgvConditions.Rows.Add(computed.Condition, computed.Value);
            }
            IsEdited = false;
        }

        /// <summary>
        /// The conditions in order. With includeTyped the pair still typed in the boxes is added
        /// to the list first; without it that pair is dropped. Either way the boxes are cleared.
        /// </summary>
        public List<Computed> GetConditionAndExpresstionValue(bool includeTyped)
        {
            if (includeTyped && IsChangeCondition)
            {
                AddInputRow();
            }
            IsChangeCondition = false;
            return Rows().ToList();
        }

        private void AddInputRow()
        {
            if (!IsChangeCondition) return;
            int index = dgvConditions.Rows.Add(txtCondition.Text.Trim(), txtValue.Text.Trim());
            dgvConditions.ClearSelection();
            dgvConditions.Rows[index].Selected = true;
            txtCondition.Clear();
            txtValue.Clear();
            IsEdited = true;
        }

        private void Input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            e.SuppressKeyPress = true;
            AddInputRow();
        }

        public void GoUp() => Move(-1);

        public void GoDown() => Move(1);

        private void Move(int step)
        {
            if (dgvConditions.SelectedRows.Count == 0) return;
            var row = dgvConditions.SelectedRows[0];
            int index = row.Index;
            int target = index + step;
            if (target < 0 || target >= dgvConditions.Rows.Count) return;
            dgvConditions.Rows.RemoveAt(index);
            dgvConditions.Rows.Insert(target, row);
            dgvConditions.ClearSelection();
            dgvConditions.Rows[target].Selected = true;
            IsEdited = true;
        }

        /// <summary>Lays the list and the boxes out again after the form changed size.</summary>
        public void ResizeChilds()
        {
            PerformLayout();
            dgvConditions.AutoResizeRows();
        }
    }
}
