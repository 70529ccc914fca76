namespace GarbeRa.UI.Forms
{
    partial class ExportForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportForm));
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.txtSheetName = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.lblTableName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbHelp = new System.Windows.Forms.LinkLabel();
            this.panelExport = new System.Windows.Forms.Panel();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.iconExpressionBuilder = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbOutputTypeExportFile = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.cmbOutputCharacterQuotes = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.cmbTypeBreakLine = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flLayoutEmptyRecord = new System.Windows.Forms.FlowLayoutPanel();
            this.lbExportStatus = new System.Windows.Forms.Label();
            this.cbZerosRecord = new System.Windows.Forms.CheckBox();
            this.warningLbl = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.isFormatBtn = new GarbeRa.UI.TalraRen.MIVENORToggleButton();
            this.lblFormat = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.iconExpressionBuilder)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flLayoutEmptyRecord.SuspendLayout();
            this.SuspendLayout();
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
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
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
            // txtSheetName
            // 
            resources.ApplyResources(this.txtSheetName, "txtSheetName");
            this.txtSheetName.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtSheetName.FontSizeGroupBox = 9F;
            this.txtSheetName.GroupBoxName = "Worksheet name";
            this.txtSheetName.IsTextBoxInImportForm = false;
            this.txtSheetName.Name = "txtSheetName";
            this.txtSheetName.PlaceholderText = "";
            this.txtSheetName.TypeOfTextbox = '\0';
            this.txtSheetName.Value = "";
            // 
            // lblTableName
            // 
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.Name = "lblTableName";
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
            // panelExport
            // 
            resources.ApplyResources(this.panelExport, "panelExport");
            this.panelExport.Name = "panelExport";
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
            // iconExpressionBuilder
            // 
            resources.ApplyResources(this.iconExpressionBuilder, "iconExpressionBuilder");
            this.iconExpressionBuilder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iconExpressionBuilder.Name = "iconExpressionBuilder";
            this.iconExpressionBuilder.TabStop = false;
            this.iconExpressionBuilder.Click += new System.EventHandler(this.ShowCalculateForm);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbOutputTypeExportFile
            // 
            resources.ApplyResources(this.cmbOutputTypeExportFile, "cmbOutputTypeExportFile");
            this.cmbOutputTypeExportFile.ChangeSelectedItemClick = null;
            this.cmbOutputTypeExportFile.ChangeSelectedItemCommittedClick = null;
            this.cmbOutputTypeExportFile.FontSizeComboBox = 9F;
            this.cmbOutputTypeExportFile.FontSizeGroupBox = 9F;
            this.cmbOutputTypeExportFile.GroupBoxName = "Export format";
            this.cmbOutputTypeExportFile.IsUseImage = false;
            this.cmbOutputTypeExportFile.ItemHeightComboBox = 18;
            this.cmbOutputTypeExportFile.Name = "cmbOutputTypeExportFile";
            this.cmbOutputTypeExportFile.SelectedIndex = -1;
            // 
            // cmbOutputCharacterQuotes
            // 
            resources.ApplyResources(this.cmbOutputCharacterQuotes, "cmbOutputCharacterQuotes");
            this.cmbOutputCharacterQuotes.ChangeSelectedItemClick = null;
            this.cmbOutputCharacterQuotes.ChangeSelectedItemCommittedClick = null;
            this.cmbOutputCharacterQuotes.FontSizeComboBox = 9F;
            this.cmbOutputCharacterQuotes.FontSizeGroupBox = 9F;
            this.cmbOutputCharacterQuotes.GroupBoxName = "Character quotes";
            this.cmbOutputCharacterQuotes.IsUseImage = false;
            this.cmbOutputCharacterQuotes.ItemHeightComboBox = 18;
            this.cmbOutputCharacterQuotes.Name = "cmbOutputCharacterQuotes";
            this.cmbOutputCharacterQuotes.SelectedIndex = -1;
            // 
            // cmbTypeBreakLine
            // 
            resources.ApplyResources(this.cmbTypeBreakLine, "cmbTypeBreakLine");
            this.cmbTypeBreakLine.ChangeSelectedItemClick = null;
            this.cmbTypeBreakLine.ChangeSelectedItemCommittedClick = null;
            this.cmbTypeBreakLine.FontSizeComboBox = 9F;
            this.cmbTypeBreakLine.FontSizeGroupBox = 9F;
            this.cmbTypeBreakLine.GroupBoxName = "Type Break Line";
            this.cmbTypeBreakLine.IsUseImage = false;
            this.cmbTypeBreakLine.ItemHeightComboBox = 18;
            this.cmbTypeBreakLine.Name = "cmbTypeBreakLine";
            this.cmbTypeBreakLine.SelectedIndex = -1;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelExport, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.flLayoutEmptyRecord);
            this.panel1.Controls.Add(this.warningLbl);
            this.panel1.Controls.Add(this.isFormatBtn);
            this.panel1.Controls.Add(this.cmbOutputCharacterQuotes);
            this.panel1.Controls.Add(this.lblFormat);
            this.panel1.Controls.Add(this.cmbOutputTypeExportFile);
            this.panel1.Controls.Add(this.cmbTypeBreakLine);
            this.panel1.Controls.Add(this.txtSheetName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // flLayoutEmptyRecord
            // 
            resources.ApplyResources(this.flLayoutEmptyRecord, "flLayoutEmptyRecord");
            this.flLayoutEmptyRecord.Controls.Add(this.lbExportStatus);
            this.flLayoutEmptyRecord.Controls.Add(this.cbZerosRecord);
            this.flLayoutEmptyRecord.Name = "flLayoutEmptyRecord";
            // 
            // lbExportStatus
            // 
            resources.ApplyResources(this.lbExportStatus, "lbExportStatus");
            this.lbExportStatus.Name = "lbExportStatus";
            // 
            // cbZerosRecord
            // 
            resources.ApplyResources(this.cbZerosRecord, "cbZerosRecord");
            this.cbZerosRecord.Name = "cbZerosRecord";
            this.cbZerosRecord.UseVisualStyleBackColor = true;
            // 
            // warningLbl
            // 
            resources.ApplyResources(this.warningLbl, "warningLbl");
            this.warningLbl.ColorBoder = System.Drawing.Color.Empty;
            this.warningLbl.ForeColor = System.Drawing.Color.Green;
            this.warningLbl.Name = "warningLbl";
            // 
            // isFormatBtn
            // 
            resources.ApplyResources(this.isFormatBtn, "isFormatBtn");
            this.isFormatBtn.Name = "isFormatBtn";
            this.isFormatBtn.OffBackColor = System.Drawing.Color.Gray;
            this.isFormatBtn.OffToggleColor = System.Drawing.Color.Gainsboro;
            this.isFormatBtn.OnBackColor = System.Drawing.Color.MediumSlateBlue;
            this.isFormatBtn.OnToggleColor = System.Drawing.Color.WhiteSmoke;
            this.isFormatBtn.UseVisualStyleBackColor = true;
            // 
            // lblFormat
            // 
            resources.ApplyResources(this.lblFormat, "lblFormat");
            this.lblFormat.Name = "lblFormat";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // ExportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.mivenorTxtCondition);
            this.Controls.Add(this.iconExpressionBuilder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbHelp);
            this.Controls.Add(this.lblTableName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mivenorFileSelect);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ExportForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportForm_FormClosing);
            this.Load += new System.EventHandler(this.ExportForm_Load);
            this.SizeChanged += new System.EventHandler(this.ExportForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.iconExpressionBuilder)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flLayoutEmptyRecord.ResumeLayout(false);
            this.flLayoutEmptyRecord.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel lbHelp;
        private System.Windows.Forms.Panel panelExport;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.PictureBox iconExpressionBuilder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private GarbeRa.UI.TalraRen.MIVENORCombobox cmbOutputTypeExportFile;
        private GarbeRa.UI.TalraRen.MIVENORCombobox cmbOutputCharacterQuotes;
        private GarbeRa.UI.TalraRen.MIVENORCombobox cmbTypeBreakLine;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup txtSheetName;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblFormat;
        private GarbeRa.UI.TalraRen.MIVENORToggleButton isFormatBtn;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel warningLbl;
        private System.Windows.Forms.CheckBox cbZerosRecord;
        private System.Windows.Forms.Label lbExportStatus;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.FlowLayoutPanel flLayoutEmptyRecord;
        private System.Windows.Forms.Panel panel2;
    }
}
