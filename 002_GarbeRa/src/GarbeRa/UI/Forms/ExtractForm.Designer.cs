namespace GarbeRa.UI.Forms
{
    partial class ExtractForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractForm));
            this.label1 = new System.Windows.Forms.Label();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.iconExpressionBuilder = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbHelp = new System.Windows.Forms.LinkLabel();
            this.lblTableName = new System.Windows.Forms.Label();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.panelExtract = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.iconExpressionBuilder)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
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
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // iconExpressionBuilder
            // 
            resources.ApplyResources(this.iconExpressionBuilder, "iconExpressionBuilder");
            this.iconExpressionBuilder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iconExpressionBuilder.Name = "iconExpressionBuilder";
            this.iconExpressionBuilder.TabStop = false;
            this.iconExpressionBuilder.Click += new System.EventHandler(this.ShowCalculateForm);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lbHelp
            // 
            resources.ApplyResources(this.lbHelp, "lbHelp");
            this.lbHelp.LinkColor = System.Drawing.Color.Blue;
            this.lbHelp.Name = "lbHelp";
            this.lbHelp.TabStop = true;
            this.lbHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblHelp_LinkClicked);
            // 
            // lblTableName
            // 
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.Name = "lblTableName";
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
            // panelExtract
            // 
            resources.ApplyResources(this.panelExtract, "panelExtract");
            this.panelExtract.Name = "panelExtract";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panelExtract);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.btnConfirm);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.mivenorTxtCondition);
            this.panel3.Controls.Add(this.iconExpressionBuilder);
            this.panel3.Controls.Add(this.mivenorFileSelect);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbHelp);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // ExtractForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTableName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ExtractForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExtractForm_FormClosing);
            this.Load += new System.EventHandler(this.ExtractForm_Load);
            this.SizeChanged += new System.EventHandler(this.ExtractForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.iconExpressionBuilder)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.PictureBox iconExpressionBuilder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel lbHelp;
        private System.Windows.Forms.Label lblTableName;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Panel panelExtract;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
    }
}
