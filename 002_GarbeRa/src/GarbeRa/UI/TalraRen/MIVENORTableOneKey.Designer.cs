using System.Windows.Forms;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen
{
    partial class MIVENORTableOneKey
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORTableOneKey));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            panel1 = new System.Windows.Forms.Panel();
            pnlSearchFilter = new System.Windows.Forms.Panel();
            pnlSearchBox = new System.Windows.Forms.Panel();
            pnlSearchTextBox = new System.Windows.Forms.Panel();
            inputSearchField = new System.Windows.Forms.TextBox();
            pBSearch = new System.Windows.Forms.Button();
            pnlFilterBox = new System.Windows.Forms.Panel();
            btnFilterType = new System.Windows.Forms.Button();
            txtTableName = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            mivenorTableInfo = new CustomControl.MIVENORTableInfoOneKey();
            panel1.SuspendLayout();
            pnlSearchFilter.SuspendLayout();
            pnlSearchBox.SuspendLayout();
            pnlSearchTextBox.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mivenorTableInfo).BeginInit();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Controls.Add(pnlSearchFilter);
            panel1.Controls.Add(txtTableName);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(301, 25);
            panel1.TabIndex = 0;
            //
            // pnlSearchFilter
            //
            pnlSearchFilter.Controls.Add(pnlSearchBox);
            pnlSearchFilter.Controls.Add(pnlFilterBox);
            pnlSearchFilter.Dock = System.Windows.Forms.DockStyle.Right;
            pnlSearchFilter.Location = new System.Drawing.Point(61, 0);
            pnlSearchFilter.Name = "pnlSearchFilter";
            pnlSearchFilter.Size = new System.Drawing.Size(240, 25);
            pnlSearchFilter.TabIndex = 3;
            pnlSearchFilter.Visible = false;
            //
            // pnlSearchBox
            //
            pnlSearchBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlSearchBox.Controls.Add(pnlSearchTextBox);
            pnlSearchBox.Controls.Add(pBSearch);
            pnlSearchBox.Dock = System.Windows.Forms.DockStyle.Right;
            pnlSearchBox.Location = new System.Drawing.Point(6, 0);
            pnlSearchBox.Name = "pnlSearchBox";
            pnlSearchBox.Size = new System.Drawing.Size(207, 25);
            pnlSearchBox.TabIndex = 3;
            pnlSearchBox.Visible = false;
            //
            // pnlSearchTextBox
            //
            pnlSearchTextBox.Controls.Add(inputSearchField);
            pnlSearchTextBox.Location = new System.Drawing.Point(-1, -1);
            pnlSearchTextBox.Name = "pnlSearchTextBox";
            pnlSearchTextBox.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            pnlSearchTextBox.Size = new System.Drawing.Size(179, 27);
            pnlSearchTextBox.TabIndex = 5;
            //
            // inputSearchField
            //
            inputSearchField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            inputSearchField.Dock = System.Windows.Forms.DockStyle.Fill;
            inputSearchField.Location = new System.Drawing.Point(3, 5);
            inputSearchField.Name = "inputSearchField";
            inputSearchField.Size = new System.Drawing.Size(173, 16);
            inputSearchField.TabIndex = 1;
            inputSearchField.TextChanged += InputSearchField_TextChanged;
            //
            // pBSearch
            //
            pBSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            pBSearch.BackgroundImage = (System.Drawing.Image)resources.GetObject("pBSearch.BackgroundImage");
            pBSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            pBSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            pBSearch.Enabled = false;
            pBSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            pBSearch.Location = new System.Drawing.Point(176, -4);
            pBSearch.Name = "pBSearch";
            pBSearch.Padding = new System.Windows.Forms.Padding(5);
            pBSearch.Size = new System.Drawing.Size(33, 31);
            pBSearch.TabIndex = 4;
            pBSearch.UseVisualStyleBackColor = true;
            pBSearch.Visible = false;
            //
            // pnlFilterBox
            //
            pnlFilterBox.Controls.Add(btnFilterType);
            pnlFilterBox.Dock = System.Windows.Forms.DockStyle.Right;
            pnlFilterBox.Location = new System.Drawing.Point(213, 0);
            pnlFilterBox.Name = "pnlFilterBox";
            pnlFilterBox.Size = new System.Drawing.Size(30, 27);
            pnlFilterBox.Visible = false;
            //
            // btnFilterType
            //
            btnFilterType.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnFilterType.BackgroundImage");
            btnFilterType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnFilterType.Cursor = System.Windows.Forms.Cursors.Hand;
            btnFilterType.Dock = System.Windows.Forms.DockStyle.Right;
            btnFilterType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            btnFilterType.Name = "btnFilterType";
            btnFilterType.Size = new System.Drawing.Size(27, 29);
            btnFilterType.TabIndex = 0;
            btnFilterType.UseVisualStyleBackColor = true;
            btnFilterType.Click += BtnFilterType_Click;
            //
            // txtTableName
            //
            txtTableName.Dock = System.Windows.Forms.DockStyle.Left;
            txtTableName.Location = new System.Drawing.Point(0, 0);
            txtTableName.Name = "txtTableName";
            txtTableName.Size = new System.Drawing.Size(131, 25);
            txtTableName.TabIndex = 2;
            txtTableName.Text = "label1";
            txtTableName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // panel2
            //
            panel2.Controls.Add(mivenorTableInfo);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 25);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(301, 265);
            panel2.TabIndex = 1;
            //
            // mivenorTableInfo
            //
            mivenorTableInfo.AllowUserToAddRows = false;
            mivenorTableInfo.AllowUserToDeleteRows = false;
            mivenorTableInfo.AllowUserToResizeRows = false;
            mivenorTableInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            mivenorTableInfo.BackgroundColor = System.Drawing.Color.White;
            mivenorTableInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            mivenorTableInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            mivenorTableInfo.ColumnHeadersHeight = 25;
            mivenorTableInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            mivenorTableInfo.DefaultCellStyle = dataGridViewCellStyle2;
            mivenorTableInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            mivenorTableInfo.EnableHeadersVisualStyles = false;
            mivenorTableInfo.Location = new System.Drawing.Point(0, 0);
            mivenorTableInfo.Name = "mivenorTableInfo";
            mivenorTableInfo.ReadOnly = true;
            mivenorTableInfo.RowHeadersVisible = false;
            mivenorTableInfo.RowTemplate.Height = 25;
            mivenorTableInfo.SelectedIndex = -1;
            mivenorTableInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            mivenorTableInfo.Size = new System.Drawing.Size(301, 265);
            mivenorTableInfo.TabIndex = 0;
            //
            // MIVENORTableOneKey
            //
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Name = "MIVENORTableOneKey";
            Size = new System.Drawing.Size(301, 290);
            Load += MIVENORTableOneKey_Load;
            panel1.ResumeLayout(false);
            pnlSearchFilter.ResumeLayout(false);
            pnlSearchBox.ResumeLayout(false);
            pnlSearchTextBox.ResumeLayout(false);
            pnlSearchTextBox.PerformLayout();
            panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mivenorTableInfo).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private Panel panel2;
        private System.Windows.Forms.Label txtTableName;
        private CustomControl.MIVENORTableInfoOneKey mivenorTableInfo;
        private Panel pnlSearchFilter;
        private Panel pnlSearchBox;
        private Panel pnlSearchTextBox;
        private TextBox inputSearchField;
        private Button pBSearch;
        private Panel pnlFilterBox;
        private Button btnFilterType;
    }
}
