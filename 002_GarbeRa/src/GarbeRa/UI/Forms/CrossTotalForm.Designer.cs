namespace GarbeRa.UI.Forms
{
    partial class CrossTotalForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrossTotalForm));
            this.label1 = new System.Windows.Forms.Label();
            this.mivenorCbxField = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTableName = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelRecordOutput = new System.Windows.Forms.Panel();
            this.radioAllRecordButton = new System.Windows.Forms.RadioButton();
            this.radioFirstRecordButton = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.radioExportStringButton = new System.Windows.Forms.RadioButton();
            this.radioSubtotalButton = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelTableCrossTab = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdCrossTabRecord = new System.Windows.Forms.RadioButton();
            this.rdCrossTabField = new System.Windows.Forms.RadioButton();
            this.lbVerticalField = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel5 = new System.Windows.Forms.Panel();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.label8 = new System.Windows.Forms.Label();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.ckCount = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.mivenorOutputType = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelRecordOutput.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // mivenorCbxField
            // 
            resources.ApplyResources(this.mivenorCbxField, "mivenorCbxField");
            this.mivenorCbxField.ChangeSelectedItemClick = null;
            this.mivenorCbxField.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxField.FontSizeComboBox = 9F;
            this.mivenorCbxField.FontSizeGroupBox = 9F;
            this.mivenorCbxField.GroupBoxName = "";
            this.mivenorCbxField.IsUseImage = false;
            this.mivenorCbxField.ItemHeightComboBox = 18;
            this.mivenorCbxField.ItemsComboBox.AddRange(new object[] {
            resources.GetString("mivenorCbxField.ItemsComboBox"),
            resources.GetString("mivenorCbxField.ItemsComboBox1"),
            resources.GetString("mivenorCbxField.ItemsComboBox2")});
            this.mivenorCbxField.Name = "mivenorCbxField";
            this.mivenorCbxField.SelectedIndex = 0;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHelp_LinkClicked);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panelRecordOutput, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.panel7, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.mivenorCbxField);
            this.panel3.Controls.Add(this.label1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panelRecordOutput
            // 
            this.panelRecordOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRecordOutput.Controls.Add(this.radioAllRecordButton);
            this.panelRecordOutput.Controls.Add(this.radioFirstRecordButton);
            this.panelRecordOutput.Controls.Add(this.label4);
            resources.ApplyResources(this.panelRecordOutput, "panelRecordOutput");
            this.panelRecordOutput.Name = "panelRecordOutput";
            // 
            // radioAllRecordButton
            // 
            resources.ApplyResources(this.radioAllRecordButton, "radioAllRecordButton");
            this.radioAllRecordButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radioAllRecordButton.Name = "radioAllRecordButton";
            this.radioAllRecordButton.TabStop = true;
            this.radioAllRecordButton.UseVisualStyleBackColor = true;
            // 
            // radioFirstRecordButton
            // 
            resources.ApplyResources(this.radioFirstRecordButton, "radioFirstRecordButton");
            this.radioFirstRecordButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radioFirstRecordButton.Name = "radioFirstRecordButton";
            this.radioFirstRecordButton.TabStop = true;
            this.radioFirstRecordButton.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // panel7
            // 
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Controls.Add(this.radioExportStringButton);
            this.panel7.Controls.Add(this.radioSubtotalButton);
            this.panel7.Controls.Add(this.label3);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // radioExportStringButton
            // 
            resources.ApplyResources(this.radioExportStringButton, "radioExportStringButton");
            this.radioExportStringButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radioExportStringButton.Name = "radioExportStringButton";
            this.radioExportStringButton.TabStop = true;
            this.radioExportStringButton.UseVisualStyleBackColor = true;
            // 
            // radioSubtotalButton
            // 
            resources.ApplyResources(this.radioSubtotalButton, "radioSubtotalButton");
            this.radioSubtotalButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radioSubtotalButton.Name = "radioSubtotalButton";
            this.radioSubtotalButton.TabStop = true;
            this.radioSubtotalButton.UseVisualStyleBackColor = true;
            this.radioSubtotalButton.CheckedChanged += new System.EventHandler(this.RadioSubtotalButton_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelTableCrossTab);
            this.panel1.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelTableCrossTab
            // 
            resources.ApplyResources(this.panelTableCrossTab, "panelTableCrossTab");
            this.panelTableCrossTab.Name = "panelTableCrossTab";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdCrossTabRecord);
            this.panel4.Controls.Add(this.rdCrossTabField);
            this.panel4.Controls.Add(this.lbVerticalField);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // rdCrossTabRecord
            // 
            resources.ApplyResources(this.rdCrossTabRecord, "rdCrossTabRecord");
            this.rdCrossTabRecord.Name = "rdCrossTabRecord";
            this.rdCrossTabRecord.UseVisualStyleBackColor = true;
            this.rdCrossTabRecord.CheckedChanged += new System.EventHandler(this.RadioButtonVertical_CheckedChanged);
            // 
            // rdCrossTabField
            // 
            this.rdCrossTabField.Checked = true;
            resources.ApplyResources(this.rdCrossTabField, "rdCrossTabField");
            this.rdCrossTabField.Name = "rdCrossTabField";
            this.rdCrossTabField.TabStop = true;
            this.rdCrossTabField.UseVisualStyleBackColor = true;
            this.rdCrossTabField.CheckedChanged += new System.EventHandler(this.RadioButtonVertical_CheckedChanged);
            // 
            // lbVerticalField
            // 
            resources.ApplyResources(this.lbVerticalField, "lbVerticalField");
            this.lbVerticalField.Name = "lbVerticalField";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.mivenorTxtCondition);
            this.panel5.Controls.Add(this.label8);
            this.panel5.Controls.Add(this.viewCalculateCondition);
            this.panel5.Controls.Add(this.ckCount);
            this.panel5.Controls.Add(this.btnCancel);
            this.panel5.Controls.Add(this.btnConfirm);
            this.panel5.Controls.Add(this.mivenorFileSelect);
            this.panel5.Controls.Add(this.mivenorOutputType);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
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
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // viewCalculateCondition
            // 
            resources.ApplyResources(this.viewCalculateCondition, "viewCalculateCondition");
            this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
            this.viewCalculateCondition.Name = "viewCalculateCondition";
            this.viewCalculateCondition.TabStop = false;
            this.viewCalculateCondition.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
            this.viewCalculateCondition.MouseHover += new System.EventHandler(this.viewCalculateCondition_MouseHover);
            // 
            // ckCount
            // 
            resources.ApplyResources(this.ckCount, "ckCount");
            this.ckCount.Name = "ckCount";
            this.ckCount.UseVisualStyleBackColor = true;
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
            // mivenorOutputType
            // 
            resources.ApplyResources(this.mivenorOutputType, "mivenorOutputType");
            this.mivenorOutputType.Name = "mivenorOutputType";
            this.mivenorOutputType.OutputType_Click = null;
            this.mivenorOutputType.Type = GarbeRa.Services.Constants.OutputType.SCREEN;
            // 
            // CrossTotalForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.lblTableName);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CrossTotalForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CrossTotalForm_FormClosing);
            this.Load += new System.EventHandler(this.CrossTotalForm_Load);
            this.SizeChanged += new System.EventHandler(this.CrossTotalForm_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelRecordOutput.ResumeLayout(false);
            this.panelRecordOutput.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxField;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel4;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Panel panel5;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private System.Windows.Forms.CheckBox ckCount;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputType;
        private System.Windows.Forms.Panel panelRecordOutput;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.RadioButton radioAllRecordButton;
        private System.Windows.Forms.RadioButton radioFirstRecordButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioExportStringButton;
        private System.Windows.Forms.RadioButton radioSubtotalButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelTableCrossTab;
        private System.Windows.Forms.RadioButton rdCrossTabRecord;
        private System.Windows.Forms.RadioButton rdCrossTabField;
        private System.Windows.Forms.Label lbVerticalField;
    }
}
