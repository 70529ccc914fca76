/*
 * Shows a dialog of check boxes, one "all" row followed by four fixed codes, and keeps their
 * checked state between uses through FilterState. When the form loads, one row panel per entry is
 * built inside pnlFieldFilter, with each box restored from CheckedMap. CheckBox_Click keeps the
 * "all" box consistent with the others. BtnOk_Click writes every box back into CheckedMap, fills
 * ColumnIndexList with the checked codes and closes with OK. A caller that reuses the same
 * FilterState object across dialogs gets the last confirmed state back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.UI.Utils;

namespace Forms
{
    /// <summary>
    /// Form hiển thị filter theo kiểu dữ liệu
    /// </summary>
    public class FieldFilterForm : Form
    {
        // ==========================================================
        // Filter state
        // ==========================================================
        public class FieldFilterState
        {
            /// <summary>
            /// Keys are check box names, which are the "all" text or a code; a key that is absent
            /// is treated as checked.
            /// </summary>
            public Dictionary<string, bool> CheckedMap { get; set; } = new Dictionary<string, bool>();
        }

        // ==========================================================
        // Controls
        // ==========================================================
        private IContainer components;
        private Panel panel3;
        private Panel panel1;
        private Button btnOk;
        private Button cancel;
        private Panel pnlFieldFilter;

        // ==========================================================
        // Properties
        // ==========================================================

        /// <summary>
        /// Update field filter
        /// </summary>
        public List<GarbeRa.Services.Models.TableColumnInfo> FieldFilter { get; set; }

        /// <summary>
        /// Text title of all field
        /// </summary>
        private string AllFilter { get; set; }

        /// <summary>
        /// After OK this holds only the checked codes and never the "all" entry, and it is cleared
        /// and refilled on each OK.
        /// </summary>
        public List<string> ColumnIndexList { get; set; } = new List<string>();

        /// <summary>
        /// Check state to keep last state
        /// </summary>
        public FieldFilterState FilterState { get; set; } = new FieldFilterState();

        // ==========================================================
        // Ctor
        // ==========================================================
        /// <summary>
        /// FieldFilterForm constructor
        /// </summary>
        public FieldFilterForm()
        {
            InitializeComponent();
            // This is set before Load runs because row building and both click handlers match
            // boxes against this text by name.
            AllFilter = GarbeRa.UI.Properties.Languages.Filter_AllFilter;
            UIExtension.AddCloseWhenPressESC(this);
        }

        // ==========================================================
        // Build filter check boxes
        // ==========================================================
        private void FieldFilterForm_Load(object sender, EventArgs e)
        {
            int top = 10;
            string[] typeNames = new string[] { AllFilter, "C", "N", "D", "F" };
            Font font = new Font("Segoe UI", 10f);
            Color normalBg = Color.White;
            Color hoverBg = Color.FromArgb(245, 248, 252);

            foreach (string typeData in typeNames)
            {
                // A missing key defaults to checked, so an empty map shows every box checked,
                // while a map holding {"N": false} leaves only N unchecked.
                bool isChecked = !FilterState.CheckedMap.ContainsKey(typeData) || FilterState.CheckedMap[typeData];

                var chk = new CheckBox
                {
                    AutoSize = true,
                    Text = typeData,
                    Font = font,
                    BackColor = Color.Transparent,
                    Name = typeData,
                    Checked = isChecked
                };

                // Adds 8 pixels to the check box height to make room for the 4-pixel top and
                // bottom padding of the row.
                int rowHeight = chk.PreferredSize.Height + 8;

                // The width leaves an 8-pixel margin on each side, and rows are stacked downward
                // from top.
                var itemPanel = new Panel
                {
                    Width = pnlFieldFilter.ClientSize.Width - 16,
                    Height = rowHeight,
                    Location = new Point(8, top),
                    BackColor = normalBg,
                    Padding = new Padding(8, 4, 8, 4),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                };

                // Dòng "All" in đậm, nền riêng
                if (typeData == AllFilter)
                {
                    chk.Font = new Font(font, FontStyle.Bold);
                    itemPanel.BackColor = Color.FromArgb(235, 240, 255);
                }

                itemPanel.Controls.Add(chk);
                chk.Dock = DockStyle.Fill;

                itemPanel.MouseEnter += (_, __) => { itemPanel.BackColor = hoverBg; };
                itemPanel.MouseLeave += (_, __) =>
                {
                    // On leave this restores the same per-row colour that was chosen above, so the
                    // "all" row keeps its own background.
                    itemPanel.BackColor = typeData == AllFilter ? Color.FromArgb(235, 240, 255) : normalBg;
                };

                // Click is used rather than CheckedChanged, so the handler's own Checked
                // assignments to other boxes do not call it again.
                chk.Click += CheckBox_Click;

                pnlFieldFilter.Controls.Add(itemPanel);
                // Leaves a 6-pixel gap before the next row.
                top += itemPanel.Height + 6;
            }
        }

        private void CheckBox_Click(object sender, EventArgs e)
        {
            if (sender is not CheckBox clicked) return;

            // Boxes are found through their row panels because each one sits inside its own panel,
            // not directly in pnlFieldFilter.
            var allChecks = pnlFieldFilter.Controls.OfType<Panel>()
                .SelectMany(p => p.Controls.OfType<CheckBox>())
                .ToList();

            var allCheck = allChecks.FirstOrDefault(x => x.Name == AllFilter);

            // "All" -> áp dụng cho tất cả
            if (clicked.Name == AllFilter)
            {
                bool state = clicked.Checked;
                foreach (var chk in allChecks)
                {
                    if (chk.Name != AllFilter)
                        chk.Checked = state;
                }
                return;
            }

            // Unchecking any single code also clears "all".
            if (!clicked.Checked && allCheck is not null)
            {
                allCheck.Checked = false;
                return;
            }

            if (allCheck is not null)
            {
                // When a code is checked, "all" is set again only if every code box is now
                // checked.
                allCheck.Checked = allChecks
                    .Where(x => x.Name != AllFilter)
                    .All(x => x.Checked);
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Reset selected indexes
            if (ColumnIndexList == null)
                ColumnIndexList = new List<string>();
            else
                ColumnIndexList.Clear();

            var checks = pnlFieldFilter.Controls.OfType<Panel>()
                .SelectMany(p => p.Controls.OfType<CheckBox>())
                .ToList();

            foreach (var chk in checks)
            {
                // The "all" box is stored too, so its state is restored the next time the rows are
                // built.
                FilterState.CheckedMap[chk.Name] = chk.Checked;
            }

            foreach (var name in checks
                .Where(cb => cb.Name != AllFilter && cb.Checked)
                .Select(cb => cb.Name)
                .ToList())
            {
                ColumnIndexList.Add(name);
            }

            // DialogResult is set before Close so that FilterForm_FormClosing skips the
            // confirmation.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FilterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) { return; }
            // Any close without an OK result that is reported as UserClosing, including the Cancel
            // button, asks for confirmation, and answering No keeps the form open.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (MessageUtil.ShowConfirmMessage(GarbeRa.UI.Properties.Languages._999_999_999, "GARBERA") == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the form's resources, and the Load and FormClosing handlers
        /// are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FieldFilterForm));
            panel3 = new Panel();
            panel1 = new Panel();
            btnOk = new Button();
            cancel = new Button();
            pnlFieldFilter = new Panel();
            panel3.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.Controls.Add(panel1);
            panel3.Controls.Add(pnlFieldFilter);
            panel3.Name = "panel3";
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(btnOk);
            panel1.Controls.Add(cancel);
            panel1.Name = "panel1";
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.BackColor = Color.FromArgb(76, 92, 129);
            btnOk.ForeColor = Color.White;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += BtnOk_Click;
            // 
            // cancel
            // 
            resources.ApplyResources(cancel, "cancel");
            cancel.Name = "cancel";
            cancel.UseVisualStyleBackColor = true;
            cancel.Click += Cancel_Click;
            // 
            // pnlFieldFilter
            // 
            resources.ApplyResources(pnlFieldFilter, "pnlFieldFilter");
            pnlFieldFilter.Name = "pnlFieldFilter";
            // 
            // FieldFilterForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel3);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FieldFilterForm";
            Load += FieldFilterForm_Load;
            panel3.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            FormClosing += FilterForm_FormClosing;
        }
    }
}
