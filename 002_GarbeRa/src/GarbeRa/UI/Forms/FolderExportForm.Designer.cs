namespace GarbeRa.UI.Forms;

partial class FolderExportForm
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderExportForm));
        this.label5 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.cmbOutputTypeExportFile = new GarbeRa.UI.TalraRen.MIVENORCombobox();
        this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnConfirm = new System.Windows.Forms.Button();
        this.label4 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.radioSingleFile = new System.Windows.Forms.RadioButton();
        this.label9 = new System.Windows.Forms.Label();
        this.cbSingleFiles = new System.Windows.Forms.RadioButton();
        this.cbSeparatefiles = new System.Windows.Forms.RadioButton();
        this.label8 = new System.Windows.Forms.Label();
        this.label7 = new System.Windows.Forms.Label();
        this.warningLbl = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
        this.isFormatBtn = new GarbeRa.UI.TalraRen.MIVENORToggleButton();
        this.lblFormat = new System.Windows.Forms.Label();
        this.mivenorFolderName = new GarbeRa.UI.TalraRen.MIVENORCombobox();
        this.formPnl = new System.Windows.Forms.Panel();
        this.bodyPnl = new System.Windows.Forms.Panel();
        this.flLayoutEmptyRecord = new System.Windows.Forms.FlowLayoutPanel();
        this.lbExportStatus = new System.Windows.Forms.Label();
        this.cbZerosRecord = new System.Windows.Forms.CheckBox();
        this.exportCsvPnl = new System.Windows.Forms.Panel();
        this.cmbTypeBreakLine = new GarbeRa.UI.TalraRen.MIVENORCombobox();
        this.lbTypeBreakLine = new System.Windows.Forms.Label();
        this.cmbOutputCharacterQuotes = new GarbeRa.UI.TalraRen.MIVENORCombobox();
        this.label6 = new System.Windows.Forms.Label();
        this.exportExcelPnl = new System.Windows.Forms.Panel();
        this.bottomPnl = new System.Windows.Forms.Panel();
        this.headerPnl = new System.Windows.Forms.Panel();
        this.groupBox1.SuspendLayout();
        this.formPnl.SuspendLayout();
        this.bodyPnl.SuspendLayout();
        this.flLayoutEmptyRecord.SuspendLayout();
        this.exportCsvPnl.SuspendLayout();
        this.exportExcelPnl.SuspendLayout();
        this.bottomPnl.SuspendLayout();
        this.headerPnl.SuspendLayout();
        this.SuspendLayout();
        // 
        // label5
        // 
        resources.ApplyResources(this.label5, "label5");
        this.label5.Name = "label5";
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        // 
        // cmbOutputTypeExportFile
        // 
        this.cmbOutputTypeExportFile.ChangeSelectedItemClick = null;
        this.cmbOutputTypeExportFile.ChangeSelectedItemCommittedClick = null;
        this.cmbOutputTypeExportFile.FontSizeComboBox = 9F;
        this.cmbOutputTypeExportFile.FontSizeGroupBox = 9F;
        this.cmbOutputTypeExportFile.GroupBoxName = "";
        this.cmbOutputTypeExportFile.IsUseImage = false;
        this.cmbOutputTypeExportFile.ItemHeightComboBox = 18;
        resources.ApplyResources(this.cmbOutputTypeExportFile, "cmbOutputTypeExportFile");
        this.cmbOutputTypeExportFile.Name = "cmbOutputTypeExportFile";
        this.cmbOutputTypeExportFile.SelectedIndex = -1;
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
        // btnConfirm
        // 
        resources.ApplyResources(this.btnConfirm, "btnConfirm");
        this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        this.btnConfirm.ForeColor = System.Drawing.Color.White;
        this.btnConfirm.Name = "btnConfirm";
        this.btnConfirm.UseVisualStyleBackColor = false;
        this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
        // 
        // label4
        // 
        resources.ApplyResources(this.label4, "label4");
        this.label4.Name = "label4";
        // 
        // label2
        // 
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        // 
        // groupBox1
        // 
        resources.ApplyResources(this.groupBox1, "groupBox1");
        this.groupBox1.BackColor = System.Drawing.Color.White;
        this.groupBox1.Controls.Add(this.radioSingleFile);
        this.groupBox1.Controls.Add(this.label9);
        this.groupBox1.Controls.Add(this.cbSingleFiles);
        this.groupBox1.Controls.Add(this.cbSeparatefiles);
        this.groupBox1.Controls.Add(this.label8);
        this.groupBox1.Controls.Add(this.label7);
        this.groupBox1.Controls.Add(this.warningLbl);
        this.groupBox1.Controls.Add(this.isFormatBtn);
        this.groupBox1.Controls.Add(this.lblFormat);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.TabStop = false;
        // 
        // radioSingleFile
        // 
        resources.ApplyResources(this.radioSingleFile, "radioSingleFile");
        this.radioSingleFile.Name = "radioSingleFile";
        this.radioSingleFile.TabStop = true;
        this.radioSingleFile.UseVisualStyleBackColor = true;
        // 
        // label9
        // 
        resources.ApplyResources(this.label9, "label9");
        this.label9.Name = "label9";
        // 
        // cbSingleFiles
        // 
        resources.ApplyResources(this.cbSingleFiles, "cbSingleFiles");
        this.cbSingleFiles.Name = "cbSingleFiles";
        this.cbSingleFiles.UseVisualStyleBackColor = true;
        // 
        // cbSeparatefiles
        // 
        resources.ApplyResources(this.cbSeparatefiles, "cbSeparatefiles");
        this.cbSeparatefiles.Checked = true;
        this.cbSeparatefiles.Name = "cbSeparatefiles";
        this.cbSeparatefiles.TabStop = true;
        this.cbSeparatefiles.UseVisualStyleBackColor = true;
        // 
        // label8
        // 
        resources.ApplyResources(this.label8, "label8");
        this.label8.Name = "label8";
        // 
        // label7
        // 
        resources.ApplyResources(this.label7, "label7");
        this.label7.Name = "label7";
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
        // mivenorFolderName
        // 
        this.mivenorFolderName.ChangeSelectedItemClick = null;
        this.mivenorFolderName.ChangeSelectedItemCommittedClick = null;
        this.mivenorFolderName.FontSizeComboBox = 9F;
        this.mivenorFolderName.FontSizeGroupBox = 9F;
        this.mivenorFolderName.GroupBoxName = "";
        this.mivenorFolderName.IsUseImage = false;
        this.mivenorFolderName.ItemHeightComboBox = 18;
        resources.ApplyResources(this.mivenorFolderName, "mivenorFolderName");
        this.mivenorFolderName.Name = "mivenorFolderName";
        this.mivenorFolderName.SelectedIndex = -1;
        // 
        // formPnl
        // 
        resources.ApplyResources(this.formPnl, "formPnl");
        this.formPnl.Controls.Add(this.bodyPnl);
        this.formPnl.Controls.Add(this.bottomPnl);
        this.formPnl.Controls.Add(this.headerPnl);
        this.formPnl.Name = "formPnl";
        // 
        // bodyPnl
        // 
        resources.ApplyResources(this.bodyPnl, "bodyPnl");
        this.bodyPnl.Controls.Add(this.flLayoutEmptyRecord);
        this.bodyPnl.Controls.Add(this.exportCsvPnl);
        this.bodyPnl.Controls.Add(this.exportExcelPnl);
        this.bodyPnl.Name = "bodyPnl";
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
        // exportCsvPnl
        // 
        resources.ApplyResources(this.exportCsvPnl, "exportCsvPnl");
        this.exportCsvPnl.Controls.Add(this.cmbTypeBreakLine);
        this.exportCsvPnl.Controls.Add(this.lbTypeBreakLine);
        this.exportCsvPnl.Controls.Add(this.cmbOutputCharacterQuotes);
        this.exportCsvPnl.Controls.Add(this.label6);
        this.exportCsvPnl.Name = "exportCsvPnl";
        // 
        // cmbTypeBreakLine
        // 
        this.cmbTypeBreakLine.ChangeSelectedItemClick = null;
        this.cmbTypeBreakLine.ChangeSelectedItemCommittedClick = null;
        this.cmbTypeBreakLine.FontSizeComboBox = 9F;
        this.cmbTypeBreakLine.FontSizeGroupBox = 9F;
        this.cmbTypeBreakLine.GroupBoxName = "";
        this.cmbTypeBreakLine.IsUseImage = false;
        this.cmbTypeBreakLine.ItemHeightComboBox = 18;
        resources.ApplyResources(this.cmbTypeBreakLine, "cmbTypeBreakLine");
        this.cmbTypeBreakLine.Name = "cmbTypeBreakLine";
        this.cmbTypeBreakLine.SelectedIndex = -1;
        // 
        // lbTypeBreakLine
        // 
        resources.ApplyResources(this.lbTypeBreakLine, "lbTypeBreakLine");
        this.lbTypeBreakLine.Name = "lbTypeBreakLine";
        // 
        // cmbOutputCharacterQuotes
        // 
        this.cmbOutputCharacterQuotes.ChangeSelectedItemClick = null;
        this.cmbOutputCharacterQuotes.ChangeSelectedItemCommittedClick = null;
        this.cmbOutputCharacterQuotes.FontSizeComboBox = 9F;
        this.cmbOutputCharacterQuotes.FontSizeGroupBox = 9F;
        this.cmbOutputCharacterQuotes.GroupBoxName = "";
        this.cmbOutputCharacterQuotes.IsUseImage = false;
        this.cmbOutputCharacterQuotes.ItemHeightComboBox = 18;
        resources.ApplyResources(this.cmbOutputCharacterQuotes, "cmbOutputCharacterQuotes");
        this.cmbOutputCharacterQuotes.Name = "cmbOutputCharacterQuotes";
        this.cmbOutputCharacterQuotes.SelectedIndex = -1;
        // 
        // label6
        // 
        resources.ApplyResources(this.label6, "label6");
        this.label6.Name = "label6";
        // 
        // exportExcelPnl
        // 
        resources.ApplyResources(this.exportExcelPnl, "exportExcelPnl");
        this.exportExcelPnl.Controls.Add(this.groupBox1);
        this.exportExcelPnl.Controls.Add(this.label4);
        this.exportExcelPnl.Name = "exportExcelPnl";
        // 
        // bottomPnl
        // 
        this.bottomPnl.Controls.Add(this.mivenorFileSelect);
        this.bottomPnl.Controls.Add(this.btnCancel);
        this.bottomPnl.Controls.Add(this.btnConfirm);
        resources.ApplyResources(this.bottomPnl, "bottomPnl");
        this.bottomPnl.Name = "bottomPnl";
        // 
        // headerPnl
        // 
        this.headerPnl.Controls.Add(this.label1);
        this.headerPnl.Controls.Add(this.label2);
        this.headerPnl.Controls.Add(this.mivenorFolderName);
        this.headerPnl.Controls.Add(this.cmbOutputTypeExportFile);
        resources.ApplyResources(this.headerPnl, "headerPnl");
        this.headerPnl.Name = "headerPnl";
        // 
        // FolderExportForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.formPnl);
        this.Controls.Add(this.label5);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FolderExportForm";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FolderExportForm_FormClosing);
        this.Load += new System.EventHandler(this.FolderExportForm_Load);
        this.SizeChanged += new System.EventHandler(this.FolderExportForm_SizeChanged);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.formPnl.ResumeLayout(false);
        this.formPnl.PerformLayout();
        this.bodyPnl.ResumeLayout(false);
        this.bodyPnl.PerformLayout();
        this.flLayoutEmptyRecord.ResumeLayout(false);
        this.flLayoutEmptyRecord.PerformLayout();
        this.exportCsvPnl.ResumeLayout(false);
        this.exportCsvPnl.PerformLayout();
        this.exportExcelPnl.ResumeLayout(false);
        this.exportExcelPnl.PerformLayout();
        this.bottomPnl.ResumeLayout(false);
        this.headerPnl.ResumeLayout(false);
        this.headerPnl.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label1;
    private GarbeRa.UI.TalraRen.MIVENORCombobox cmbOutputTypeExportFile;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.RadioButton cbSingleFiles;
    private System.Windows.Forms.RadioButton cbSeparatefiles;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label7;
    private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel warningLbl;
    private GarbeRa.UI.TalraRen.MIVENORToggleButton isFormatBtn;
    private System.Windows.Forms.Label lblFormat;
    private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
    private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorFolderName;
    private System.Windows.Forms.Panel formPnl;
    private System.Windows.Forms.Panel headerPnl;
    private System.Windows.Forms.Panel exportExcelPnl;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnConfirm;
    private System.Windows.Forms.Panel bottomPnl;
    private System.Windows.Forms.Panel bodyPnl;
    private System.Windows.Forms.Panel panel1;
    private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCombobox1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.FlowLayoutPanel flLayoutEmptyRecord;
    private System.Windows.Forms.Label lbExportStatus;
    private System.Windows.Forms.CheckBox cbZerosRecord;
    private System.Windows.Forms.Panel exportCsvPnl;
    private GarbeRa.UI.TalraRen.MIVENORCombobox cmbOutputCharacterQuotes;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.RadioButton radioSingleFile;
    private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCombobox2;
    private System.Windows.Forms.Label lbTypeBreakLine;
    private GarbeRa.UI.TalraRen.MIVENORCombobox cmbTypeBreakLine;
}
