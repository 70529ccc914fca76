namespace GarbeRa.UI.Forms
{
    partial class GroupSumForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer? components = null;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupSumForm));
            mivenorFileSelect = new TalraRen.MIVENORFileSelect();
            label8 = new System.Windows.Forms.Label();
            viewCalculateCondition = new System.Windows.Forms.PictureBox();
            mivenorTxtCondition = new TalraRen.MIVENORTextBoxGroup();
            btnCancel = new System.Windows.Forms.Button();
            btnConfirm = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            lblTableName = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panelSynthetic = new System.Windows.Forms.Panel();
            panelTemporary = new System.Windows.Forms.Panel();
            panelOther = new System.Windows.Forms.Panel();
            toolTip = new System.Windows.Forms.ToolTip(components);
            pnlFooter = new System.Windows.Forms.Panel();
            lbSpecifyString = new System.Windows.Forms.Label();
            lbSpecifySearch = new System.Windows.Forms.Label();
            lbSpecifiesSubtotal = new System.Windows.Forms.Label();
            cbSpecifyField = new System.Windows.Forms.ComboBox();
            txtSpecifyString = new System.Windows.Forms.TextBox();
            lbTargetString = new System.Windows.Forms.Label();
            lbTargetField = new System.Windows.Forms.Label();
            rdSpecify = new System.Windows.Forms.RadioButton();
            rdDoNotSpecify = new System.Windows.Forms.RadioButton();
            lbBreakPoints = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            pnlHeader = new System.Windows.Forms.Panel();
            pnlContents = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)viewCalculateCondition).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            pnlFooter.SuspendLayout();
            pnlHeader.SuspendLayout();
            pnlContents.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(mivenorFileSelect, "mivenorFileSelect");
            mivenorFileSelect.ExportMode = false;
            mivenorFileSelect.ExtractMode = false;
            mivenorFileSelect.FilePath = "";
            mivenorFileSelect.FolderMode = false;
            mivenorFileSelect.Mode = TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            mivenorFileSelect.Name = "mivenorFileSelect";
            mivenorFileSelect.ScriptMode = false;
            toolTip.SetToolTip(mivenorFileSelect, resources.GetString("mivenorFileSelect.ToolTip"));
            mivenorFileSelect.TypeFile = "";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            toolTip.SetToolTip(label8, resources.GetString("label8.ToolTip"));
            // 
            // viewCalculateCondition
            // 
            resources.ApplyResources(viewCalculateCondition, "viewCalculateCondition");
            viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
            viewCalculateCondition.Name = "viewCalculateCondition";
            viewCalculateCondition.TabStop = false;
            toolTip.SetToolTip(viewCalculateCondition, resources.GetString("viewCalculateCondition.ToolTip"));
            viewCalculateCondition.Click += ViewCalculateCondition_Click;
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
            toolTip.SetToolTip(mivenorTxtCondition, resources.GetString("mivenorTxtCondition.ToolTip"));
            mivenorTxtCondition.TypeOfTextbox = '\0';
            mivenorTxtCondition.Value = "";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            toolTip.SetToolTip(btnCancel, resources.GetString("btnCancel.ToolTip"));
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = System.Drawing.Color.White;
            btnConfirm.Name = "btnConfirm";
            toolTip.SetToolTip(btnConfirm, resources.GetString("btnConfirm.ToolTip"));
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            toolTip.SetToolTip(label1, resources.GetString("label1.ToolTip"));
            // 
            // lblTableName
            // 
            resources.ApplyResources(lblTableName, "lblTableName");
            lblTableName.Name = "lblTableName";
            toolTip.SetToolTip(lblTableName, resources.GetString("lblTableName.ToolTip"));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panelSynthetic, 0, 0);
            tableLayoutPanel1.Controls.Add(panelTemporary, 1, 0);
            tableLayoutPanel1.Controls.Add(panelOther, 2, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            toolTip.SetToolTip(tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
            // 
            // panelSynthetic
            // 
            resources.ApplyResources(panelSynthetic, "panelSynthetic");
            panelSynthetic.Name = "panelSynthetic";
            toolTip.SetToolTip(panelSynthetic, resources.GetString("panelSynthetic.ToolTip"));
            panelSynthetic.SizeChanged += GroupSum_SizeChanged;
            // 
            // panelTemporary
            // 
            resources.ApplyResources(panelTemporary, "panelTemporary");
            panelTemporary.Name = "panelTemporary";
            toolTip.SetToolTip(panelTemporary, resources.GetString("panelTemporary.ToolTip"));
            // 
            // panelOther
            // 
            resources.ApplyResources(panelOther, "panelOther");
            panelOther.Name = "panelOther";
            toolTip.SetToolTip(panelOther, resources.GetString("panelOther.ToolTip"));
            // 
            // pnlFooter
            // 
            resources.ApplyResources(pnlFooter, "pnlFooter");
            pnlFooter.Controls.Add(lbSpecifyString);
            pnlFooter.Controls.Add(lbSpecifySearch);
            pnlFooter.Controls.Add(lbSpecifiesSubtotal);
            pnlFooter.Controls.Add(cbSpecifyField);
            pnlFooter.Controls.Add(txtSpecifyString);
            pnlFooter.Controls.Add(lbTargetString);
            pnlFooter.Controls.Add(lbTargetField);
            pnlFooter.Controls.Add(rdSpecify);
            pnlFooter.Controls.Add(rdDoNotSpecify);
            pnlFooter.Controls.Add(lbBreakPoints);
            pnlFooter.Controls.Add(label2);
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Controls.Add(label8);
            pnlFooter.Controls.Add(btnConfirm);
            pnlFooter.Controls.Add(viewCalculateCondition);
            pnlFooter.Controls.Add(mivenorTxtCondition);
            pnlFooter.Controls.Add(mivenorFileSelect);
            pnlFooter.Name = "pnlFooter";
            toolTip.SetToolTip(pnlFooter, resources.GetString("pnlFooter.ToolTip"));
            // 
            // lbSpecifyString
            // 
            resources.ApplyResources(lbSpecifyString, "lbSpecifyString");
            lbSpecifyString.Name = "lbSpecifyString";
            toolTip.SetToolTip(lbSpecifyString, resources.GetString("lbSpecifyString.ToolTip"));
            // 
            // lbSpecifySearch
            // 
            resources.ApplyResources(lbSpecifySearch, "lbSpecifySearch");
            lbSpecifySearch.Name = "lbSpecifySearch";
            toolTip.SetToolTip(lbSpecifySearch, resources.GetString("lbSpecifySearch.ToolTip"));
            // 
            // lbSpecifiesSubtotal
            // 
            resources.ApplyResources(lbSpecifiesSubtotal, "lbSpecifiesSubtotal");
            lbSpecifiesSubtotal.Name = "lbSpecifiesSubtotal";
            toolTip.SetToolTip(lbSpecifiesSubtotal, resources.GetString("lbSpecifiesSubtotal.ToolTip"));
            // 
            // cbSpecifyField
            // 
            resources.ApplyResources(cbSpecifyField, "cbSpecifyField");
            cbSpecifyField.FormattingEnabled = true;
            cbSpecifyField.Name = "cbSpecifyField";
            toolTip.SetToolTip(cbSpecifyField, resources.GetString("cbSpecifyField.ToolTip"));
            // 
            // txtSpecifyString
            // 
            resources.ApplyResources(txtSpecifyString, "txtSpecifyString");
            txtSpecifyString.Name = "txtSpecifyString";
            toolTip.SetToolTip(txtSpecifyString, resources.GetString("txtSpecifyString.ToolTip"));
            // 
            // lbTargetString
            // 
            resources.ApplyResources(lbTargetString, "lbTargetString");
            lbTargetString.Name = "lbTargetString";
            toolTip.SetToolTip(lbTargetString, resources.GetString("lbTargetString.ToolTip"));
            // 
            // lbTargetField
            // 
            resources.ApplyResources(lbTargetField, "lbTargetField");
            lbTargetField.Name = "lbTargetField";
            toolTip.SetToolTip(lbTargetField, resources.GetString("lbTargetField.ToolTip"));
            // 
            // rdSpecify
            // 
            resources.ApplyResources(rdSpecify, "rdSpecify");
            rdSpecify.Name = "rdSpecify";
            rdSpecify.TabStop = true;
            toolTip.SetToolTip(rdSpecify, resources.GetString("rdSpecify.ToolTip"));
            rdSpecify.UseVisualStyleBackColor = true;
            // 
            // rdDoNotSpecify
            // 
            resources.ApplyResources(rdDoNotSpecify, "rdDoNotSpecify");
            rdDoNotSpecify.Name = "rdDoNotSpecify";
            rdDoNotSpecify.TabStop = true;
            toolTip.SetToolTip(rdDoNotSpecify, resources.GetString("rdDoNotSpecify.ToolTip"));
            rdDoNotSpecify.UseVisualStyleBackColor = true;
            // 
            // lbBreakPoints
            // 
            resources.ApplyResources(lbBreakPoints, "lbBreakPoints");
            lbBreakPoints.Name = "lbBreakPoints";
            toolTip.SetToolTip(lbBreakPoints, resources.GetString("lbBreakPoints.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            toolTip.SetToolTip(label2, resources.GetString("label2.ToolTip"));
            // 
            // pnlHeader
            // 
            resources.ApplyResources(pnlHeader, "pnlHeader");
            pnlHeader.Controls.Add(lblTableName);
            pnlHeader.Controls.Add(label1);
            pnlHeader.Name = "pnlHeader";
            toolTip.SetToolTip(pnlHeader, resources.GetString("pnlHeader.ToolTip"));
            // 
            // pnlContents
            // 
            resources.ApplyResources(pnlContents, "pnlContents");
            pnlContents.Controls.Add(tableLayoutPanel1);
            pnlContents.Name = "pnlContents";
            toolTip.SetToolTip(pnlContents, resources.GetString("pnlContents.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(pnlHeader);
            panel1.Controls.Add(pnlFooter);
            panel1.Name = "panel1";
            toolTip.SetToolTip(panel1, resources.GetString("panel1.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(pnlContents);
            panel2.Name = "panel2";
            toolTip.SetToolTip(panel2, resources.GetString("panel2.ToolTip"));
            // 
            // GroupSumForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "GroupSumForm";
            toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            FormClosing += GroupSumForm_FormClosing;
            Load += GroupSumForm_Load;
            ((System.ComponentModel.ISupportInitialize)viewCalculateCondition).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            pnlContents.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelOther;
        private System.Windows.Forms.Panel panelSynthetic;
        private System.Windows.Forms.Panel panelTemporary;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlContents;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdSpecify;
        private System.Windows.Forms.RadioButton rdDoNotSpecify;
        private System.Windows.Forms.Label lbBreakPoints;
        private System.Windows.Forms.Label lbTargetField;
        private System.Windows.Forms.TextBox txtSpecifyString;
        private System.Windows.Forms.Label lbTargetString;
        private System.Windows.Forms.Label lbSpecifyString;
        private System.Windows.Forms.Label lbSpecifySearch;
        private System.Windows.Forms.Label lbSpecifiesSubtotal;
        private System.Windows.Forms.ComboBox cbSpecifyField;
    }
}
