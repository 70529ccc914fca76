namespace GarbeRa.UI.Forms
{
    partial class TemplateImportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblPath = new System.Windows.Forms.Label();
            this.lblSheet = new System.Windows.Forms.Label();
            this.cbxSheet = new System.Windows.Forms.ComboBox();
            this.numStartLine = new System.Windows.Forms.NumericUpDown();
            this.cbKeepTitle = new System.Windows.Forms.CheckBox();
            this.cbAllText = new System.Windows.Forms.CheckBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelColumns = new System.Windows.Forms.Panel();
            this.lblPreview = new System.Windows.Forms.Label();
            this.dgvPreview = new System.Windows.Forms.DataGridView();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.rdCreateTable = new System.Windows.Forms.RadioButton();
            this.rdNotCreateTable = new System.Windows.Forms.RadioButton();
            this.txtTableName = new System.Windows.Forms.TextBox();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numStartLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblPath);
            this.pnlHeader.Controls.Add(this.lblSheet);
            this.pnlHeader.Controls.Add(this.cbxSheet);
            this.pnlHeader.Controls.Add(this.numStartLine);
            this.pnlHeader.Controls.Add(this.cbKeepTitle);
            this.pnlHeader.Controls.Add(this.cbAllText);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Height = 75;
            this.pnlHeader.Name = "pnlHeader";
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new System.Drawing.Point(12, 10);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(860, 20);
            // 
            // lblSheet
            // 
            this.lblSheet.Location = new System.Drawing.Point(12, 43);
            this.lblSheet.Name = "lblSheet";
            this.lblSheet.Size = new System.Drawing.Size(100, 20);
            // 
            // cbxSheet
            // 
            this.cbxSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSheet.Location = new System.Drawing.Point(120, 40);
            this.cbxSheet.Name = "cbxSheet";
            this.cbxSheet.Size = new System.Drawing.Size(220, 23);
            this.cbxSheet.SelectedIndexChanged += new System.EventHandler(this.CbxSheet_SelectedIndexChanged);
            // 
            // numStartLine
            // 
            this.numStartLine.Location = new System.Drawing.Point(360, 40);
            this.numStartLine.Maximum = new decimal(new int[] { 1048576, 0, 0, 0 });
            this.numStartLine.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numStartLine.Name = "numStartLine";
            this.numStartLine.Size = new System.Drawing.Size(90, 23);
            this.numStartLine.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // cbKeepTitle
            // 
            this.cbKeepTitle.AutoSize = true;
            this.cbKeepTitle.Location = new System.Drawing.Point(470, 42);
            this.cbKeepTitle.Name = "cbKeepTitle";
            this.cbKeepTitle.Text = "KEEPTITLE";
            // 
            // cbAllText
            // 
            this.cbAllText.AutoSize = true;
            this.cbAllText.Location = new System.Drawing.Point(590, 42);
            this.cbAllText.Name = "cbAllText";
            this.cbAllText.Text = "ALLTEXT";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.panelColumns);
            this.splitContainer.Panel2.Controls.Add(this.dgvPreview);
            this.splitContainer.Panel2.Controls.Add(this.lblPreview);
            this.splitContainer.SplitterDistance = 380;
            // 
            // panelColumns
            // 
            this.panelColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelColumns.Name = "panelColumns";
            // 
            // lblPreview
            // 
            this.lblPreview.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPreview.Height = 20;
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Text = GarbeRa.UI.Properties.Languages.Columns_Preview_Template_Import;
            // 
            // dgvPreview
            // 
            this.dgvPreview.AllowUserToAddRows = false;
            this.dgvPreview.AllowUserToDeleteRows = false;
            this.dgvPreview.BackgroundColor = System.Drawing.Color.White;
            this.dgvPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPreview.Name = "dgvPreview";
            this.dgvPreview.ReadOnly = true;
            this.dgvPreview.RowHeadersVisible = false;
            // 
            // pnlFooter
            // 
            // the footer at its docked width first, so the right-anchored buttons keep their places
            this.pnlFooter.Size = new System.Drawing.Size(884, 120);
            this.pnlFooter.Controls.Add(this.rdCreateTable);
            this.pnlFooter.Controls.Add(this.rdNotCreateTable);
            this.pnlFooter.Controls.Add(this.txtTableName);
            this.pnlFooter.Controls.Add(this.mivenorFileSelect);
            this.pnlFooter.Controls.Add(this.btnConfirm);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Height = 120;
            this.pnlFooter.Name = "pnlFooter";
            // 
            // rdCreateTable
            // 
            this.rdCreateTable.AutoSize = true;
            this.rdCreateTable.Location = new System.Drawing.Point(12, 12);
            this.rdCreateTable.Name = "rdCreateTable";
            this.rdCreateTable.CheckedChanged += new System.EventHandler(this.RdCreateTable_CheckedChanged);
            // 
            // rdNotCreateTable
            // 
            this.rdNotCreateTable.AutoSize = true;
            this.rdNotCreateTable.Location = new System.Drawing.Point(140, 12);
            this.rdNotCreateTable.Name = "rdNotCreateTable";
            // 
            // txtTableName
            // 
            this.txtTableName.Location = new System.Drawing.Point(280, 10);
            this.txtTableName.Name = "txtTableName";
            this.txtTableName.Size = new System.Drawing.Size(290, 23);
            // 
            // mivenorFileSelect
            // 
            this.mivenorFileSelect.ExportMode = false;
            this.mivenorFileSelect.ExtractMode = false;
            this.mivenorFileSelect.FilePath = "";
            this.mivenorFileSelect.FolderMode = false;
            this.mivenorFileSelect.Location = new System.Drawing.Point(12, 45);
            this.mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            this.mivenorFileSelect.Name = "mivenorFileSelect";
            this.mivenorFileSelect.ScriptMode = false;
            this.mivenorFileSelect.Size = new System.Drawing.Size(560, 50);
            this.mivenorFileSelect.SourceMode = false;
            this.mivenorFileSelect.TypeFile = "";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Location = new System.Drawing.Point(680, 80);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(90, 30);
            this.btnConfirm.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonOkText;
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(780, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonCancelText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // TemplateImportForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(884, 600);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlFooter);
            this.Name = "TemplateImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TemplateImportForm_FormClosing);
            this.Load += new System.EventHandler(this.TemplateImportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numStartLine)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPreview)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Label lblSheet;
        private System.Windows.Forms.ComboBox cbxSheet;
        private System.Windows.Forms.NumericUpDown numStartLine;
        private System.Windows.Forms.CheckBox cbKeepTitle;
        private System.Windows.Forms.CheckBox cbAllText;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Panel panelColumns;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.DataGridView dgvPreview;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.RadioButton rdCreateTable;
        private System.Windows.Forms.RadioButton rdNotCreateTable;
        private System.Windows.Forms.TextBox txtTableName;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
    }
}
