using GarbeRa.UI;

namespace Forms
{
    partial class VStackForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VStackForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFixedField = new System.Windows.Forms.Panel();
            this.pnlStackField = new System.Windows.Forms.Panel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxExcludeBlanks = new System.Windows.Forms.CheckBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.btnCancel = new System.Windows.Forms.Button();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblCondition = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.nameLbl = new System.Windows.Forms.Label();
            this.tableNameLbl = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.pnlBody);
            this.panel1.Controls.Add(this.pnlFooter);
            this.panel1.Controls.Add(this.pnlHeader);
            this.panel1.Name = "panel1";
            // 
            // pnlBody
            // 
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Controls.Add(this.tableLayoutPanel1);
            this.pnlBody.Name = "pnlBody";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pnlFixedField, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlStackField, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnlFixedField
            // 
            resources.ApplyResources(this.pnlFixedField, "pnlFixedField");
            this.pnlFixedField.Name = "pnlFixedField";
            // 
            // pnlStackField
            // 
            resources.ApplyResources(this.pnlStackField, "pnlStackField");
            this.pnlStackField.Name = "pnlStackField";
            // 
            // pnlFooter
            // 
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Controls.Add(this.panel2);
            this.pnlFooter.Controls.Add(this.btnConfirm);
            this.pnlFooter.Controls.Add(this.mivenorFileSelect);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.mivenorTxtCondition);
            this.pnlFooter.Controls.Add(this.pictureBox1);
            this.pnlFooter.Controls.Add(this.lblCondition);
            this.pnlFooter.Name = "pnlFooter";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.cbxExcludeBlanks);
            this.panel2.Name = "panel2";
            // 
            // cbxExcludeBlanks
            // 
            resources.ApplyResources(this.cbxExcludeBlanks, "cbxExcludeBlanks");
            this.cbxExcludeBlanks.Name = "cbxExcludeBlanks";
            this.cbxExcludeBlanks.UseVisualStyleBackColor = true;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(this.mivenorFileSelect, "mivenorFileSelect");
            this.mivenorFileSelect.ExportMode = false;
            this.mivenorFileSelect.ExtractMode = false;
            this.mivenorFileSelect.FilePath = "";
            this.mivenorFileSelect.FolderMode = false;
            this.mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            this.mivenorFileSelect.Name = "mivenorFileSelect";
            this.mivenorFileSelect.ScriptMode = false;
            this.mivenorFileSelect.SourceMode = false;
            this.mivenorFileSelect.TypeFile = "";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // mivenorTxtCondition
            // 
            resources.ApplyResources(this.mivenorTxtCondition, "mivenorTxtCondition");
            this.mivenorTxtCondition.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtCondition.FontSizeGroupBox = 9F;
            this.mivenorTxtCondition.GroupBoxName = "";
            this.mivenorTxtCondition.IsTextBoxInImportForm = false;
            this.mivenorTxtCondition.Name = "mivenorTxtCondition";
            this.mivenorTxtCondition.PlaceholderText = "";
            this.mivenorTxtCondition.TypeOfTextbox = '\0';
            this.mivenorTxtCondition.Value = "";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
            // 
            // lblCondition
            // 
            resources.ApplyResources(this.lblCondition, "lblCondition");
            this.lblCondition.Name = "lblCondition";
            // 
            // pnlHeader
            // 
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.Controls.Add(this.nameLbl);
            this.pnlHeader.Controls.Add(this.tableNameLbl);
            this.pnlHeader.Name = "pnlHeader";
            // 
            // nameLbl
            // 
            resources.ApplyResources(this.nameLbl, "nameLbl");
            this.nameLbl.Name = "nameLbl";
            // 
            // tableNameLbl
            // 
            resources.ApplyResources(this.tableNameLbl, "tableNameLbl");
            this.tableNameLbl.Name = "tableNameLbl";
            // 
            // VStackForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "VStackForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VStackForm_FormClosing);
            this.Load += new System.EventHandler(this.VStackForm_Load);
            this.panel1.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Label nameLbl;
        private System.Windows.Forms.Label tableNameLbl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblCondition;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlFixedField;
        private System.Windows.Forms.Panel pnlStackField;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox cbxExcludeBlanks;
    }
}
