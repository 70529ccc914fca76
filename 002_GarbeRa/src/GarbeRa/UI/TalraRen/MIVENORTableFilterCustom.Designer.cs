namespace GarbeRa.UI.TalraRen
{
    partial class MIVENORTableFilterCustom
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Panel pnlSearchFilter;
        private System.Windows.Forms.Panel pnlSearchBox;
        private System.Windows.Forms.Panel pnlSearchTextBox;
        private System.Windows.Forms.TextBox inputSearchField;
        private System.Windows.Forms.Button pBSearch;
        private System.Windows.Forms.Panel pnlFilterBox;
        private System.Windows.Forms.Button btnFilterType;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _debouncer?.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORTableFilterCustom));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlSearchFilter = new System.Windows.Forms.Panel();
            this.pnlSearchBox = new System.Windows.Forms.Panel();
            this.pnlSearchTextBox = new System.Windows.Forms.Panel();
            this.inputSearchField = new System.Windows.Forms.TextBox();
            this.pBSearch = new System.Windows.Forms.Button();
            this.pnlFilterBox = new System.Windows.Forms.Panel();
            this.btnFilterType = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlSearchFilter.SuspendLayout();
            this.pnlSearchBox.SuspendLayout();
            this.pnlSearchTextBox.SuspendLayout();
            this.pnlFilterBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSearchFilter
            // 
            this.pnlSearchFilter.Controls.Add(this.pnlSearchBox);
            this.pnlSearchFilter.Controls.Add(this.pnlFilterBox);
            this.pnlSearchFilter.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSearchFilter.Location = new System.Drawing.Point(61, 0);
            this.pnlSearchFilter.Name = "pnlSearchFilter";
            this.pnlSearchFilter.Size = new System.Drawing.Size(240, 25);
            this.pnlSearchFilter.TabIndex = 3;
            // 
            // pnlSearchBox
            // 
            this.pnlSearchBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSearchBox.Controls.Add(this.pnlSearchTextBox);
            this.pnlSearchBox.Controls.Add(this.pBSearch);
            this.pnlSearchBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSearchBox.Location = new System.Drawing.Point(6, 0);
            this.pnlSearchBox.Name = "pnlSearchBox";
            this.pnlSearchBox.Size = new System.Drawing.Size(207, 25);
            this.pnlSearchBox.TabIndex = 3;
            // 
            // pnlSearchTextBox
            // 
            this.pnlSearchTextBox.Controls.Add(this.inputSearchField);
            this.pnlSearchTextBox.Location = new System.Drawing.Point(-1, -1);
            this.pnlSearchTextBox.Name = "pnlSearchTextBox";
            this.pnlSearchTextBox.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pnlSearchTextBox.Size = new System.Drawing.Size(179, 27);
            this.pnlSearchTextBox.TabIndex = 5;
            // 
            // inputSearchField
            // 
            this.inputSearchField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.inputSearchField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputSearchField.Location = new System.Drawing.Point(3, 5);
            this.inputSearchField.Name = "inputSearchField";
            this.inputSearchField.Size = new System.Drawing.Size(173, 16);
            this.inputSearchField.TabIndex = 1;
            // 
            // pBSearch
            // 
            this.pBSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.pBSearch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pBSearch.BackgroundImage")));
            this.pBSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pBSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pBSearch.Enabled = false;
            this.pBSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pBSearch.Location = new System.Drawing.Point(176, -4);
            this.pBSearch.Name = "pBSearch";
            this.pBSearch.Padding = new System.Windows.Forms.Padding(5);
            this.pBSearch.Size = new System.Drawing.Size(33, 31);
            this.pBSearch.TabIndex = 4;
            this.pBSearch.UseVisualStyleBackColor = true;
            // 
            // pnlFilterBox
            // 
            this.pnlFilterBox.Controls.Add(this.btnFilterType);
            this.pnlFilterBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlFilterBox.Location = new System.Drawing.Point(213, 0);
            this.pnlFilterBox.Name = "pnlFilterBox";
            this.pnlFilterBox.Size = new System.Drawing.Size(30, 27);
            // 
            // btnFilterType
            // 
            this.btnFilterType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFilterType.BackgroundImage")));
            this.btnFilterType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFilterType.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFilterType.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFilterType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFilterType.Name = "btnFilterType";
            this.btnFilterType.Size = new System.Drawing.Size(27, 29);
            this.btnFilterType.TabIndex = 0;
            this.btnFilterType.UseVisualStyleBackColor = true;
            this.btnFilterType.Click += new System.EventHandler(this.btnFilterType_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.pnlHeader);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dataGridView);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            dataGridViewCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 25;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.ShowCellErrors = false;
            this.dataGridView.ShowRowErrors = false;
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellDoubleClick);
            this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.pnlSearchFilter);
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.Name = "pnlHeader";
            // 
            // MIVENORTableFilterCustom
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "MIVENORTableFilterCustom";
            this.Load += new System.EventHandler(this.MIVENORFilterField_Load);
            this.pnlSearchFilter.ResumeLayout(false);
            this.pnlSearchBox.ResumeLayout(false);
            this.pnlSearchTextBox.ResumeLayout(false);
            this.pnlSearchTextBox.PerformLayout();
            this.pnlFilterBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
