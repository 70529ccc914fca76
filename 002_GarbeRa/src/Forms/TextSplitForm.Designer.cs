namespace Forms
{
    partial class TextSplitForm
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

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextSplitForm));
            panel1 = new System.Windows.Forms.Panel();
            pnlBody = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            pnlTextSplitField = new System.Windows.Forms.Panel();
            pnlTextSplitOtherField = new System.Windows.Forms.Panel();
            pnlFooter = new System.Windows.Forms.Panel();
            btnConfirm = new System.Windows.Forms.Button();
            mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            btnCancel = new System.Windows.Forms.Button();
            mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            lblCondition = new System.Windows.Forms.Label();
            pnlHeader = new System.Windows.Forms.Panel();
            pnlIntervalNumber = new System.Windows.Forms.Panel();
            inputDelimiter = new System.Windows.Forms.TextBox();
            lblDelimiter = new System.Windows.Forms.Label();
            nameLbl = new System.Windows.Forms.Label();
            tableNameLbl = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            pnlBody.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            pnlHeader.SuspendLayout();
            pnlIntervalNumber.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(pnlBody);
            panel1.Controls.Add(pnlFooter);
            panel1.Controls.Add(pnlHeader);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // pnlBody
            // 
            pnlBody.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(pnlBody, "pnlBody");
            pnlBody.Name = "pnlBody";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(pnlTextSplitField, 0, 0);
            tableLayoutPanel1.Controls.Add(pnlTextSplitOtherField, 1, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnlTextSplitField
            // 
            resources.ApplyResources(pnlTextSplitField, "pnlTextSplitField");
            pnlTextSplitField.Name = "pnlTextSplitField";
            // 
            // pnlTextSplitOtherField
            // 
            resources.ApplyResources(pnlTextSplitOtherField, "pnlTextSplitOtherField");
            pnlTextSplitOtherField.Name = "pnlTextSplitOtherField";
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(btnConfirm);
            pnlFooter.Controls.Add(mivenorFileSelect);
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Controls.Add(mivenorTxtCondition);
            pnlFooter.Controls.Add(pictureBox1);
            pnlFooter.Controls.Add(lblCondition);
            resources.ApplyResources(pnlFooter, "pnlFooter");
            pnlFooter.Name = "pnlFooter";
            // 
            // btnConfirm
            // 
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = System.Drawing.Color.White;
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(mivenorFileSelect, "mivenorFileSelect");
            mivenorFileSelect.ExportMode = false;
            mivenorFileSelect.ExtractMode = false;
            mivenorFileSelect.FilePath = "";
            mivenorFileSelect.FolderMode = false;
            mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            mivenorFileSelect.Name = "mivenorFileSelect";
            mivenorFileSelect.ScriptMode = false;
            mivenorFileSelect.SourceMode = false;
            mivenorFileSelect.TypeFile = "";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // mivenorTxtCondition
            // 
            resources.ApplyResources(mivenorTxtCondition, "mivenorTxtCondition");
            mivenorTxtCondition.BorderColor = System.Drawing.SystemColors.ControlDark;
            mivenorTxtCondition.FontSizeGroupBox = 9F;
            mivenorTxtCondition.GroupBoxName = "";
            mivenorTxtCondition.IsTextBoxInImportForm = false;
            mivenorTxtCondition.Name = "mivenorTxtCondition";
            mivenorTxtCondition.PlaceholderText = "";
            mivenorTxtCondition.TypeOfTextbox = '\0';
            mivenorTxtCondition.Value = "";
            // 
            // pictureBox1
            // 
            pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            pictureBox1.Click += ViewCalculateCondition_Click;
            // 
            // lblCondition
            // 
            resources.ApplyResources(lblCondition, "lblCondition");
            lblCondition.Name = "lblCondition";
            // 
            // pnlHeader
            // 
            pnlHeader.Controls.Add(pnlIntervalNumber);
            pnlHeader.Controls.Add(nameLbl);
            pnlHeader.Controls.Add(tableNameLbl);
            resources.ApplyResources(pnlHeader, "pnlHeader");
            pnlHeader.Name = "pnlHeader";
            // 
            // pnlIntervalNumber
            // 
            pnlIntervalNumber.Controls.Add(inputDelimiter);
            pnlIntervalNumber.Controls.Add(lblDelimiter);
            resources.ApplyResources(pnlIntervalNumber, "pnlIntervalNumber");
            pnlIntervalNumber.Name = "pnlIntervalNumber";
            // 
            // inputDelimiter
            // 
            resources.ApplyResources(inputDelimiter, "inputDelimiter");
            inputDelimiter.Name = "inputDelimiter";
            // 
            // lblDelimiter
            // 
            resources.ApplyResources(lblDelimiter, "lblDelimiter");
            lblDelimiter.Name = "lblDelimiter";
            // 
            // nameLbl
            // 
            resources.ApplyResources(nameLbl, "nameLbl");
            nameLbl.Name = "nameLbl";
            // 
            // tableNameLbl
            // 
            resources.ApplyResources(tableNameLbl, "tableNameLbl");
            tableNameLbl.Name = "tableNameLbl";
            // 
            // TextSplitForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "TextSplitForm";
            FormClosing += TextSplitForm_FormClosing;
            Load += TextSplitForm_Load;
            panel1.ResumeLayout(false);
            pnlBody.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            pnlIntervalNumber.ResumeLayout(false);
            pnlIntervalNumber.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Label nameLbl;
        private System.Windows.Forms.Label tableNameLbl;
        private System.Windows.Forms.Label lblDelimiter;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblCondition;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlIntervalNumber;
        private System.Windows.Forms.TextBox inputDelimiter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlTextSplitField;
        private System.Windows.Forms.Panel pnlTextSplitOtherField;
    }
}
