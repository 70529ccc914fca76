namespace GarbeRa.UI.Forms
{
    partial class DeviationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviationForm));
            this.label1 = new System.Windows.Forms.Label();
            this.lblTableName = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelSummaryGroup = new System.Windows.Forms.Panel();
            this.panelDeviation = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdSummaryRecord = new System.Windows.Forms.RadioButton();
            this.rdSummaryField = new System.Windows.Forms.RadioButton();
            this.lbSummaryField = new System.Windows.Forms.Label();
            this.labelKeyField = new System.Windows.Forms.Label();
            this.panelSubtotalGroup = new System.Windows.Forms.Panel();
            this.panelCalculate = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbSubtotalField = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelOtherGroup = new System.Windows.Forms.Panel();
            this.panelOther = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rdOtherSelect = new System.Windows.Forms.RadioButton();
            this.rdOtherNotSelect = new System.Windows.Forms.RadioButton();
            this.lbOtherField = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.mivenorOutputDirection = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            this.label3 = new System.Windows.Forms.Label();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.rbFilterOut = new System.Windows.Forms.RadioButton();
            this.rbDontEx = new System.Windows.Forms.RadioButton();
            this.lbDealing = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.rbSmirnoff = new System.Windows.Forms.RadioButton();
            this.rbInterQuartile = new System.Windows.Forms.RadioButton();
            this.panel8 = new System.Windows.Forms.Panel();
            this.rbNo = new System.Windows.Forms.RadioButton();
            this.rbYes = new System.Windows.Forms.RadioButton();
            this.iconHintLogarit = new System.Windows.Forms.PictureBox();
            this.iconHintIQR = new System.Windows.Forms.PictureBox();
            this.lbCalculateExcluded = new System.Windows.Forms.Label();
            this.lbTransformation = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlContents = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelShowHintDeviation = new System.Windows.Forms.Panel();
            this.radioNotAdd = new System.Windows.Forms.RadioButton();
            this.radioAdd = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelSummaryGroup.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelSubtotalGroup.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelOtherGroup.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.panel6.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconHintLogarit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconHintIQR)).BeginInit();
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
            this.tableLayoutPanel1.TabStop = true;
            // 
            // panelSummaryGroup
            // 
            this.panelSummaryGroup.Controls.Add(this.panelDeviation);
            this.panelSummaryGroup.Controls.Add(this.panel3);
            resources.ApplyResources(this.panelSummaryGroup, "panelSummaryGroup");
            this.panelSummaryGroup.Name = "panelSummaryGroup";
            this.panelSummaryGroup.SizeChanged += new System.EventHandler(this.panelDeviation_SizeChanged);
            // 
            // panelDeviation
            // 
            resources.ApplyResources(this.panelDeviation, "panelDeviation");
            this.panelDeviation.Name = "panelDeviation";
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
            this.rdSummaryRecord.CheckedChanged += new System.EventHandler(this.RadioButtonDeviation_CheckedChanged);
            // 
            // rdSummaryField
            // 
            resources.ApplyResources(this.rdSummaryField, "rdSummaryField");
            this.rdSummaryField.Checked = true;
            this.rdSummaryField.Name = "rdSummaryField";
            this.rdSummaryField.TabStop = true;
            this.rdSummaryField.UseVisualStyleBackColor = true;
            this.rdSummaryField.CheckedChanged += new System.EventHandler(this.RadioButtonDeviation_CheckedChanged);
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
            this.panelSubtotalGroup.Controls.Add(this.panelCalculate);
            this.panelSubtotalGroup.Controls.Add(this.panel4);
            resources.ApplyResources(this.panelSubtotalGroup, "panelSubtotalGroup");
            this.panelSubtotalGroup.Name = "panelSubtotalGroup";
            // 
            // panelCalculate
            // 
            resources.ApplyResources(this.panelCalculate, "panelCalculate");
            this.panelCalculate.Name = "panelCalculate";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lbSubtotalField);
            this.panel4.Controls.Add(this.label4);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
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
            this.panelOtherGroup.Controls.Add(this.panel5);
            resources.ApplyResources(this.panelOtherGroup, "panelOtherGroup");
            this.panelOtherGroup.Name = "panelOtherGroup";
            // 
            // panelOther
            // 
            resources.ApplyResources(this.panelOther, "panelOther");
            this.panelOther.Name = "panelOther";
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
            this.pnlFooter.Controls.Add(this.panel7);
            this.pnlFooter.Controls.Add(this.panel6);
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Name = "pnlFooter";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.Transparent;
            this.panel7.Controls.Add(this.mivenorOutputDirection);
            this.panel7.Controls.Add(this.label3);
            this.panel7.Controls.Add(this.viewCalculateCondition);
            this.panel7.Controls.Add(this.label8);
            this.panel7.Controls.Add(this.mivenorTxtCondition);
            this.panel7.Controls.Add(this.btnConfirm);
            this.panel7.Controls.Add(this.mivenorFileSelect);
            this.panel7.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // mivenorOutputDirection
            // 
            resources.ApplyResources(this.mivenorOutputDirection, "mivenorOutputDirection");
            this.mivenorOutputDirection.Name = "mivenorOutputDirection";
            this.mivenorOutputDirection.OutputType_Click = null;
            this.mivenorOutputDirection.Type = GarbeRa.Services.Constants.OutputType.SCREEN;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.panel11);
            this.panel6.Controls.Add(this.lbDealing);
            this.panel6.Controls.Add(this.panel10);
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Controls.Add(this.iconHintLogarit);
            this.panel6.Controls.Add(this.iconHintIQR);
            this.panel6.Controls.Add(this.lbCalculateExcluded);
            this.panel6.Controls.Add(this.lbTransformation);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // panel11
            // 
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Controls.Add(this.rbFilterOut);
            this.panel11.Controls.Add(this.rbDontEx);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // rbFilterOut
            // 
            resources.ApplyResources(this.rbFilterOut, "rbFilterOut");
            this.rbFilterOut.Checked = true;
            this.rbFilterOut.Name = "rbFilterOut";
            this.rbFilterOut.TabStop = true;
            this.rbFilterOut.UseVisualStyleBackColor = true;
            // 
            // rbDontEx
            // 
            resources.ApplyResources(this.rbDontEx, "rbDontEx");
            this.rbDontEx.Name = "rbDontEx";
            this.rbDontEx.UseVisualStyleBackColor = true;
            this.rbDontEx.CheckedChanged += new System.EventHandler(this.rbDontEx_CheckedChanged);
            // 
            // lbDealing
            // 
            resources.ApplyResources(this.lbDealing, "lbDealing");
            this.lbDealing.Name = "lbDealing";
            // 
            // panel10
            // 
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.rbSmirnoff);
            this.panel10.Controls.Add(this.rbInterQuartile);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // rbSmirnoff
            // 
            resources.ApplyResources(this.rbSmirnoff, "rbSmirnoff");
            this.rbSmirnoff.Name = "rbSmirnoff";
            this.rbSmirnoff.UseVisualStyleBackColor = true;
            // 
            // rbInterQuartile
            // 
            resources.ApplyResources(this.rbInterQuartile, "rbInterQuartile");
            this.rbInterQuartile.Checked = true;
            this.rbInterQuartile.Name = "rbInterQuartile";
            this.rbInterQuartile.TabStop = true;
            this.rbInterQuartile.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.rbNo);
            this.panel8.Controls.Add(this.rbYes);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // rbNo
            // 
            resources.ApplyResources(this.rbNo, "rbNo");
            this.rbNo.Name = "rbNo";
            this.rbNo.UseVisualStyleBackColor = true;
            // 
            // rbYes
            // 
            resources.ApplyResources(this.rbYes, "rbYes");
            this.rbYes.Checked = true;
            this.rbYes.Name = "rbYes";
            this.rbYes.TabStop = true;
            this.rbYes.UseVisualStyleBackColor = true;
            // 
            // iconHintLogarit
            // 
            this.iconHintLogarit.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.iconHintLogarit, "iconHintLogarit");
            this.iconHintLogarit.Name = "iconHintLogarit";
            this.iconHintLogarit.TabStop = false;
            this.iconHintLogarit.MouseLeave += new System.EventHandler(this.mouseOutIconHint);
            // 
            // iconHintIQR
            // 
            this.iconHintIQR.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.iconHintIQR, "iconHintIQR");
            this.iconHintIQR.Name = "iconHintIQR";
            this.iconHintIQR.TabStop = false;
            this.iconHintIQR.MouseLeave += new System.EventHandler(this.mouseOutIconHint);
            // 
            // lbCalculateExcluded
            // 
            resources.ApplyResources(this.lbCalculateExcluded, "lbCalculateExcluded");
            this.lbCalculateExcluded.Name = "lbCalculateExcluded";
            // 
            // lbTransformation
            // 
            resources.ApplyResources(this.lbTransformation, "lbTransformation");
            this.lbTransformation.Name = "lbTransformation";
            this.lbTransformation.Click += new System.EventHandler(this.lbTransformation_Click);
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
            this.panel1.Controls.Add(this.panelShowHintDeviation);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlContents);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelShowHintDeviation
            // 
            this.panelShowHintDeviation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(102)))), ((int)(((byte)(112)))));
            this.panelShowHintDeviation.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelShowHintDeviation, "panelShowHintDeviation");
            this.panelShowHintDeviation.Name = "panelShowHintDeviation";
            this.panelShowHintDeviation.Visible = false;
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
            // DeviationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DeviationForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviationForm_FormClosing);
            this.Load += new System.EventHandler(this.DeviationForm_Load);
            this.SizeChanged += new System.EventHandler(this.DeviationForm_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelSummaryGroup.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelSubtotalGroup.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelOtherGroup.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconHintLogarit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconHintIQR)).EndInit();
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
        private System.Windows.Forms.Label lbSubtotalField;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rdOtherSelect;
        private System.Windows.Forms.RadioButton rdOtherNotSelect;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelSummary;
        private System.Windows.Forms.Panel panelSubtotal;
        private System.Windows.Forms.Panel panelOther;
        private System.Windows.Forms.RadioButton radioNotAdd;
        private System.Windows.Forms.RadioButton radioAdd;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel pnReferenceNumber;
        private System.Windows.Forms.Panel pnAggregateField;
        private System.Windows.Forms.Panel panel7;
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
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.RadioButton rbSmirnoff;
        private System.Windows.Forms.RadioButton rbInterQuartile;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.RadioButton rbNo;
        private System.Windows.Forms.RadioButton rbYes;
        private System.Windows.Forms.Label lbCalculateExcluded;
        private System.Windows.Forms.Label lbTransformation;
        private System.Windows.Forms.Panel panelDeviation;
        private System.Windows.Forms.Panel panelCalculate;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbFilterOut;
        private System.Windows.Forms.RadioButton rbDontEx;
        private System.Windows.Forms.Label lbDealing;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputDirection;
        private System.Windows.Forms.PictureBox iconHintLogarit;
        private System.Windows.Forms.PictureBox iconHintIQR;
        private System.Windows.Forms.Panel panelShowHintDeviation;
    }
}
