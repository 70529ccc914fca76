namespace GarbeRa.UI.Forms
{
    partial class SummaryForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryForm));
            this.label1 = new System.Windows.Forms.Label();
            this.lblTableName = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelSummaryGroup = new System.Windows.Forms.Panel();
            this.panelSummary = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdSummaryRecord = new System.Windows.Forms.RadioButton();
            this.rdSummaryField = new System.Windows.Forms.RadioButton();
            this.lbSummaryField = new System.Windows.Forms.Label();
            this.labelKeyField = new System.Windows.Forms.Label();
            this.panelSubtotalGroup = new System.Windows.Forms.Panel();
            this.panelSubtotal = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdSubtotalSelect = new System.Windows.Forms.RadioButton();
            this.rdSubtotalNotSelect = new System.Windows.Forms.RadioButton();
            this.lbSubtotalField = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelOtherGroup = new System.Windows.Forms.Panel();
            this.panelOther = new System.Windows.Forms.Panel();
            this.panelRecordOutput = new System.Windows.Forms.Panel();
            this.rdAllRecord = new System.Windows.Forms.RadioButton();
            this.rdRecordFirst = new System.Windows.Forms.RadioButton();
            this.lbRecordOutput = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rdOtherSelect = new System.Windows.Forms.RadioButton();
            this.rdOtherNotSelect = new System.Windows.Forms.RadioButton();
            this.lbOtherField = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.panelGroupCompile = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pnReferenceNumber = new System.Windows.Forms.Panel();
            this.pnAggregateField = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.mivenorOutputDirection = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.comboBoxOption = new System.Windows.Forms.ComboBox();
            this.lbGroupCompile = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbIsCalculatePercentOfCases = new System.Windows.Forms.CheckBox();
            this.cbIsCalculateMedianMode = new System.Windows.Forms.CheckBox();
            this.cbIsCalculateDevPercent = new System.Windows.Forms.CheckBox();
            this.cbIsCalculateMinMaxAve = new System.Windows.Forms.CheckBox();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlContents = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioNotAdd = new System.Windows.Forms.RadioButton();
            this.radioAdd = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelSummaryGroup.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelSubtotalGroup.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelOtherGroup.SuspendLayout();
            this.panelRecordOutput.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.panelGroupCompile.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlContents.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblTableName
            // 
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.Name = "lblTableName";
            // 
            // lblHelp
            // 
            resources.ApplyResources(this.lblHelp, "lblHelp");
            this.lblHelp.LinkColor = System.Drawing.Color.Blue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.TabStop = true;
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblHelp_LinkClicked);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelSummaryGroup, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelSubtotalGroup, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelOtherGroup, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelSummaryGroup
            // 
            this.panelSummaryGroup.Controls.Add(this.panelSummary);
            this.panelSummaryGroup.Controls.Add(this.panel3);
            resources.ApplyResources(this.panelSummaryGroup, "panelSummaryGroup");
            this.panelSummaryGroup.Name = "panelSummaryGroup";
            this.panelSummaryGroup.SizeChanged += new System.EventHandler(this.panelSummary_SizeChanged);
            // 
            // panelSummary
            // 
            resources.ApplyResources(this.panelSummary, "panelSummary");
            this.panelSummary.Name = "panelSummary";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdSummaryRecord);
            this.panel3.Controls.Add(this.rdSummaryField);
            this.panel3.Controls.Add(this.lbSummaryField);
            this.panel3.Controls.Add(this.labelKeyField);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // rdSummaryRecord
            // 
            resources.ApplyResources(this.rdSummaryRecord, "rdSummaryRecord");
            this.rdSummaryRecord.Name = "rdSummaryRecord";
            this.rdSummaryRecord.UseVisualStyleBackColor = true;
            this.rdSummaryRecord.CheckedChanged += new System.EventHandler(this.RadioButtonSummary_CheckedChanged);
            // 
            // rdSummaryField
            // 
            resources.ApplyResources(this.rdSummaryField, "rdSummaryField");
            this.rdSummaryField.Checked = true;
            this.rdSummaryField.Name = "rdSummaryField";
            this.rdSummaryField.TabStop = true;
            this.rdSummaryField.UseVisualStyleBackColor = true;
            this.rdSummaryField.CheckedChanged += new System.EventHandler(this.RadioButtonSummary_CheckedChanged);
            // 
            // lbSummaryField
            // 
            resources.ApplyResources(this.lbSummaryField, "lbSummaryField");
            this.lbSummaryField.Name = "lbSummaryField";
            // 
            // labelKeyField
            // 
            resources.ApplyResources(this.labelKeyField, "labelKeyField");
            this.labelKeyField.Name = "labelKeyField";
            // 
            // panelSubtotalGroup
            // 
            this.panelSubtotalGroup.Controls.Add(this.panelSubtotal);
            this.panelSubtotalGroup.Controls.Add(this.panel4);
            resources.ApplyResources(this.panelSubtotalGroup, "panelSubtotalGroup");
            this.panelSubtotalGroup.Name = "panelSubtotalGroup";
            // 
            // panelSubtotal
            // 
            resources.ApplyResources(this.panelSubtotal, "panelSubtotal");
            this.panelSubtotal.Name = "panelSubtotal";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdSubtotalSelect);
            this.panel4.Controls.Add(this.rdSubtotalNotSelect);
            this.panel4.Controls.Add(this.lbSubtotalField);
            this.panel4.Controls.Add(this.label4);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // rdSubtotalSelect
            // 
            resources.ApplyResources(this.rdSubtotalSelect, "rdSubtotalSelect");
            this.rdSubtotalSelect.Name = "rdSubtotalSelect";
            this.rdSubtotalSelect.UseVisualStyleBackColor = true;
            this.rdSubtotalSelect.CheckedChanged += new System.EventHandler(this.RadioButtonSubtotal_CheckedChanged);
            // 
            // rdSubtotalNotSelect
            // 
            resources.ApplyResources(this.rdSubtotalNotSelect, "rdSubtotalNotSelect");
            this.rdSubtotalNotSelect.Checked = true;
            this.rdSubtotalNotSelect.Name = "rdSubtotalNotSelect";
            this.rdSubtotalNotSelect.TabStop = true;
            this.rdSubtotalNotSelect.UseVisualStyleBackColor = true;
            this.rdSubtotalNotSelect.CheckedChanged += new System.EventHandler(this.RadioButtonSubtotal_CheckedChanged);
            // 
            // lbSubtotalField
            // 
            resources.ApplyResources(this.lbSubtotalField, "lbSubtotalField");
            this.lbSubtotalField.Name = "lbSubtotalField";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // panelOtherGroup
            // 
            this.panelOtherGroup.Controls.Add(this.panelOther);
            this.panelOtherGroup.Controls.Add(this.panelRecordOutput);
            this.panelOtherGroup.Controls.Add(this.panel5);
            resources.ApplyResources(this.panelOtherGroup, "panelOtherGroup");
            this.panelOtherGroup.Name = "panelOtherGroup";
            // 
            // panelOther
            // 
            resources.ApplyResources(this.panelOther, "panelOther");
            this.panelOther.Name = "panelOther";
            // 
            // panelRecordOutput
            // 
            this.panelRecordOutput.Controls.Add(this.rdAllRecord);
            this.panelRecordOutput.Controls.Add(this.rdRecordFirst);
            this.panelRecordOutput.Controls.Add(this.lbRecordOutput);
            this.panelRecordOutput.Controls.Add(this.label7);
            resources.ApplyResources(this.panelRecordOutput, "panelRecordOutput");
            this.panelRecordOutput.Name = "panelRecordOutput";
            // 
            // rdAllRecord
            // 
            resources.ApplyResources(this.rdAllRecord, "rdAllRecord");
            this.rdAllRecord.Name = "rdAllRecord";
            this.rdAllRecord.UseVisualStyleBackColor = true;
            // 
            // rdRecordFirst
            // 
            resources.ApplyResources(this.rdRecordFirst, "rdRecordFirst");
            this.rdRecordFirst.Checked = true;
            this.rdRecordFirst.Name = "rdRecordFirst";
            this.rdRecordFirst.TabStop = true;
            this.rdRecordFirst.UseVisualStyleBackColor = true;
            // 
            // lbRecordOutput
            // 
            resources.ApplyResources(this.lbRecordOutput, "lbRecordOutput");
            this.lbRecordOutput.Name = "lbRecordOutput";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rdOtherSelect);
            this.panel5.Controls.Add(this.rdOtherNotSelect);
            this.panel5.Controls.Add(this.lbOtherField);
            this.panel5.Controls.Add(this.label5);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // rdOtherSelect
            // 
            resources.ApplyResources(this.rdOtherSelect, "rdOtherSelect");
            this.rdOtherSelect.Name = "rdOtherSelect";
            this.rdOtherSelect.UseVisualStyleBackColor = true;
            this.rdOtherSelect.CheckedChanged += new System.EventHandler(this.RadioButtonOther_CheckedChanged);
            // 
            // rdOtherNotSelect
            // 
            resources.ApplyResources(this.rdOtherNotSelect, "rdOtherNotSelect");
            this.rdOtherNotSelect.Checked = true;
            this.rdOtherNotSelect.Name = "rdOtherNotSelect";
            this.rdOtherNotSelect.TabStop = true;
            this.rdOtherNotSelect.UseVisualStyleBackColor = true;
            this.rdOtherNotSelect.CheckedChanged += new System.EventHandler(this.RadioButtonOther_CheckedChanged);
            // 
            // lbOtherField
            // 
            resources.ApplyResources(this.lbOtherField, "lbOtherField");
            this.lbOtherField.Name = "lbOtherField";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.Transparent;
            this.pnlFooter.Controls.Add(this.panelGroupCompile);
            this.pnlFooter.Controls.Add(this.panel7);
            this.pnlFooter.Controls.Add(this.panel6);
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Name = "pnlFooter";
            // 
            // panelGroupCompile
            // 
            this.panelGroupCompile.BackColor = System.Drawing.Color.Transparent;
            this.panelGroupCompile.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panelGroupCompile, "panelGroupCompile");
            this.panelGroupCompile.Name = "panelGroupCompile";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.pnReferenceNumber, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.pnAggregateField, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // pnReferenceNumber
            // 
            this.pnReferenceNumber.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnReferenceNumber, "pnReferenceNumber");
            this.pnReferenceNumber.Name = "pnReferenceNumber";
            // 
            // pnAggregateField
            // 
            this.pnAggregateField.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnAggregateField, "pnAggregateField");
            this.pnAggregateField.Name = "pnAggregateField";
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.BackColor = System.Drawing.Color.Transparent;
            this.panel7.Controls.Add(this.mivenorOutputDirection);
            this.panel7.Controls.Add(this.viewCalculateCondition);
            this.panel7.Controls.Add(this.label8);
            this.panel7.Controls.Add(this.mivenorTxtCondition);
            this.panel7.Controls.Add(this.btnConfirm);
            this.panel7.Controls.Add(this.mivenorFileSelect);
            this.panel7.Controls.Add(this.btnCancel);
            this.panel7.Name = "panel7";
            // 
            // mivenorOutputDirection
            // 
            resources.ApplyResources(this.mivenorOutputDirection, "mivenorOutputDirection");
            this.mivenorOutputDirection.Name = "mivenorOutputDirection";
            this.mivenorOutputDirection.OutputType_Click = null;
            this.mivenorOutputDirection.Type = GarbeRa.Services.Constants.OutputType.SCREEN;
            // 
            // viewCalculateCondition
            // 
            this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.viewCalculateCondition, "viewCalculateCondition");
            this.viewCalculateCondition.Name = "viewCalculateCondition";
            this.viewCalculateCondition.TabStop = false;
            this.viewCalculateCondition.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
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
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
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
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.comboBoxOption);
            this.panel8.Controls.Add(this.lbGroupCompile);
            this.panel8.Name = "panel8";
            // 
            // comboBoxOption
            // 
            this.comboBoxOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOption.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxOption, "comboBoxOption");
            this.comboBoxOption.Name = "comboBoxOption";
            // 
            // lbGroupCompile
            // 
            resources.ApplyResources(this.lbGroupCompile, "lbGroupCompile");
            this.lbGroupCompile.BackColor = System.Drawing.Color.Transparent;
            this.lbGroupCompile.Name = "lbGroupCompile";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.cbIsCalculatePercentOfCases);
            this.groupBox1.Controls.Add(this.cbIsCalculateMedianMode);
            this.groupBox1.Controls.Add(this.cbIsCalculateDevPercent);
            this.groupBox1.Controls.Add(this.cbIsCalculateMinMaxAve);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbIsCalculatePercentOfCases
            // 
            resources.ApplyResources(this.cbIsCalculatePercentOfCases, "cbIsCalculatePercentOfCases");
            this.cbIsCalculatePercentOfCases.Name = "cbIsCalculatePercentOfCases";
            this.cbIsCalculatePercentOfCases.UseVisualStyleBackColor = true;
            // 
            // cbIsCalculateMedianMode
            // 
            resources.ApplyResources(this.cbIsCalculateMedianMode, "cbIsCalculateMedianMode");
            this.cbIsCalculateMedianMode.Name = "cbIsCalculateMedianMode";
            this.cbIsCalculateMedianMode.UseVisualStyleBackColor = true;
            // 
            // cbIsCalculateDevPercent
            // 
            resources.ApplyResources(this.cbIsCalculateDevPercent, "cbIsCalculateDevPercent");
            this.cbIsCalculateDevPercent.Name = "cbIsCalculateDevPercent";
            this.cbIsCalculateDevPercent.UseVisualStyleBackColor = true;
            // 
            // cbIsCalculateMinMaxAve
            // 
            resources.ApplyResources(this.cbIsCalculateMinMaxAve, "cbIsCalculateMinMaxAve");
            this.cbIsCalculateMinMaxAve.Name = "cbIsCalculateMinMaxAve";
            this.cbIsCalculateMinMaxAve.UseVisualStyleBackColor = true;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblHelp);
            this.pnlHeader.Controls.Add(this.lblTableName);
            this.pnlHeader.Controls.Add(this.label1);
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.Name = "pnlHeader";
            // 
            // pnlContents
            // 
            this.pnlContents.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.pnlContents, "pnlContents");
            this.pnlContents.Name = "pnlContents";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pnlHeader);
            this.panel1.Controls.Add(this.pnlFooter);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlContents);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // radioNotAdd
            // 
            resources.ApplyResources(this.radioNotAdd, "radioNotAdd");
            this.radioNotAdd.Name = "radioNotAdd";
            // 
            // radioAdd
            // 
            resources.ApplyResources(this.radioAdd, "radioAdd");
            this.radioAdd.Name = "radioAdd";
            // 
            // SummaryForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SummaryForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SummaryForm_FormClosing);
            this.Load += new System.EventHandler(this.SummaryForm_Load);
            this.SizeChanged += new System.EventHandler(this.SummaryForm_SizeChanged);
            this.Resize += new System.EventHandler(this.FormAggregateField_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelSummaryGroup.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelSubtotalGroup.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelOtherGroup.ResumeLayout(false);
            this.panelRecordOutput.ResumeLayout(false);
            this.panelRecordOutput.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.panelGroupCompile.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlContents.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelOtherGroup;
        private System.Windows.Forms.Panel panelSummaryGroup;
        private System.Windows.Forms.Panel panelSubtotalGroup;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlContents;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lbOtherField;
        private System.Windows.Forms.Label labelKeyField;
        private System.Windows.Forms.Label lbSummaryField;
        private System.Windows.Forms.RadioButton radioKeyDefault;
        private System.Windows.Forms.RadioButton radioKeyDefaultChecked;
        private System.Windows.Forms.RadioButton rdSummaryRecord;
        private System.Windows.Forms.RadioButton rdSummaryField;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdSubtotalSelect;
        private System.Windows.Forms.RadioButton rdSubtotalNotSelect;
        private System.Windows.Forms.Label lbSubtotalField;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panelRecordOutput;
        private System.Windows.Forms.RadioButton rdAllRecord;
        private System.Windows.Forms.RadioButton rdRecordFirst;
        private System.Windows.Forms.Label lbRecordOutput;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdOtherSelect;
        private System.Windows.Forms.RadioButton rdOtherNotSelect;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelSummary;
        private System.Windows.Forms.Panel panelSubtotal;
        private System.Windows.Forms.Panel panelOther;
        private System.Windows.Forms.RadioButton radioNotAdd;
        private System.Windows.Forms.RadioButton radioAdd;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panelGroupCompile;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel pnReferenceNumber;
        private System.Windows.Forms.Panel pnAggregateField;
        private System.Windows.Forms.Panel panel7;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputDirection;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private System.Windows.Forms.Label label8;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbGroupCompile;
        private System.Windows.Forms.ComboBox comboBoxOption;
        private System.Windows.Forms.CheckBox cbIsCalculatePercentOfCases;
        private System.Windows.Forms.CheckBox cbIsCalculateMedianMode;
        private System.Windows.Forms.CheckBox cbIsCalculateDevPercent;
        private System.Windows.Forms.CheckBox cbIsCalculateMinMaxAve;
        private System.Windows.Forms.Panel panel8;
    }
}
