namespace TalraRen.CustomControl.MIVENORImportForm
{
    partial class MIVENORPreviewTextFileFolder
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORPreviewTextFileFolder));
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelSource = new System.Windows.Forms.Label();
            this.checkBoxAddSource = new System.Windows.Forms.CheckBox();
            this.mivenorLabelSource = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.mivenorCbxEncodeCharacter = new GarbeRa.UI.TalraRen.MIVENORCustomComboBox();
            this.mivenorTxtDelimiterCharacter = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.label3 = new System.Windows.Forms.Label();
            this.rtbQuotationMark = new System.Windows.Forms.RichTextBox();
            this.rtbDelimiterCharacter = new System.Windows.Forms.RichTextBox();
            this.mivenorCbxDelimiterCharacter = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.mivenorCbxQuotationMark = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.mivenorTxtStartLine = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.checkBoxImportFile = new System.Windows.Forms.CheckBox();
            this.mivenorTxtQuotationMark = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.mivenorLabel1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.mivenorCbxLineBreakDelete = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.mivenorLabel6 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.mivenorTableCsvFileData = new MIVENORFilePreviewTable();
            this.cbxFileList = new System.Windows.Forms.ComboBox();
            this.panelHeaderWrap = new System.Windows.Forms.Panel();
            this.checkBoxBaseFile = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LeftPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.panelHeaderWrap.SuspendLayout();
            this.SuspendLayout();
            // 
            // LeftPanel
            // 
            this.LeftPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.LeftPanel.Controls.Add(this.panel3);
            this.LeftPanel.Controls.Add(this.panel2);
            this.LeftPanel.Controls.Add(this.panel1);
            resources.ApplyResources(this.LeftPanel, "LeftPanel");
            this.LeftPanel.Name = "LeftPanel";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.labelSource);
            this.panel3.Controls.Add(this.checkBoxAddSource);
            this.panel3.Controls.Add(this.mivenorLabelSource);
            this.panel3.Controls.Add(this.mivenorCbxEncodeCharacter);
            this.panel3.Controls.Add(this.mivenorTxtDelimiterCharacter);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.rtbQuotationMark);
            this.panel3.Controls.Add(this.rtbDelimiterCharacter);
            this.panel3.Controls.Add(this.mivenorCbxDelimiterCharacter);
            this.panel3.Controls.Add(this.mivenorCbxQuotationMark);
            this.panel3.Controls.Add(this.mivenorTxtStartLine);
            this.panel3.Controls.Add(this.checkBoxImportFile);
            this.panel3.Controls.Add(this.mivenorTxtQuotationMark);
            this.panel3.Controls.Add(this.mivenorLabel1);
            this.panel3.Controls.Add(this.mivenorCbxLineBreakDelete);
            this.panel3.Controls.Add(this.mivenorLabel6);
            this.panel3.Name = "panel3";
            // 
            // labelSource
            // 
            resources.ApplyResources(this.labelSource, "labelSource");
            this.labelSource.Name = "labelSource";
            // 
            // checkBoxAddSource
            // 
            this.checkBoxAddSource.Checked = true;
            this.checkBoxAddSource.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxAddSource, "checkBoxAddSource");
            this.checkBoxAddSource.Name = "checkBoxAddSource";
            this.checkBoxAddSource.UseVisualStyleBackColor = true;
            this.checkBoxAddSource.CheckedChanged += new System.EventHandler(this.checkBoxAddSource_CheckedChanged);
            // 
            // mivenorLabelSource
            // 
            this.mivenorLabelSource.ColorBoder = System.Drawing.Color.Empty;
            resources.ApplyResources(this.mivenorLabelSource, "mivenorLabelSource");
            this.mivenorLabelSource.Name = "mivenorLabelSource";
            // 
            // mivenorCbxEncodeCharacter
            // 
            this.mivenorCbxEncodeCharacter.ChangeSelectedItemClick = null;
            this.mivenorCbxEncodeCharacter.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxEncodeCharacter.GroupBoxName = "groupBox1";
            resources.ApplyResources(this.mivenorCbxEncodeCharacter, "mivenorCbxEncodeCharacter");
            this.mivenorCbxEncodeCharacter.Name = "mivenorCbxEncodeCharacter";
            this.mivenorCbxEncodeCharacter.SelectedIndex = -1;
            // 
            // mivenorTxtDelimiterCharacter
            // 
            this.mivenorTxtDelimiterCharacter.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtDelimiterCharacter.FontSizeGroupBox = 9F;
            this.mivenorTxtDelimiterCharacter.GroupBoxName = "";
            this.mivenorTxtDelimiterCharacter.IsTextBoxInImportForm = false;
            resources.ApplyResources(this.mivenorTxtDelimiterCharacter, "mivenorTxtDelimiterCharacter");
            this.mivenorTxtDelimiterCharacter.Name = "mivenorTxtDelimiterCharacter";
            this.mivenorTxtDelimiterCharacter.PlaceholderText = "";
            this.mivenorTxtDelimiterCharacter.TypeOfTextbox = '\0';
            this.mivenorTxtDelimiterCharacter.Value = "";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // rtbQuotationMark
            // 
            this.rtbQuotationMark.BackColor = System.Drawing.Color.White;
            this.rtbQuotationMark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.rtbQuotationMark, "rtbQuotationMark");
            this.rtbQuotationMark.Name = "rtbQuotationMark";
            this.rtbQuotationMark.ReadOnly = true;
            // 
            // rtbDelimiterCharacter
            // 
            this.rtbDelimiterCharacter.BackColor = System.Drawing.Color.White;
            this.rtbDelimiterCharacter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.rtbDelimiterCharacter, "rtbDelimiterCharacter");
            this.rtbDelimiterCharacter.Name = "rtbDelimiterCharacter";
            this.rtbDelimiterCharacter.ReadOnly = true;
            // 
            // mivenorCbxDelimiterCharacter
            // 
            this.mivenorCbxDelimiterCharacter.ChangeSelectedItemClick = null;
            this.mivenorCbxDelimiterCharacter.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxDelimiterCharacter.FontSizeComboBox = 9F;
            this.mivenorCbxDelimiterCharacter.FontSizeGroupBox = 9F;
            this.mivenorCbxDelimiterCharacter.GroupBoxName = "区切り文字";
            this.mivenorCbxDelimiterCharacter.IsUseImage = false;
            this.mivenorCbxDelimiterCharacter.ItemHeightComboBox = 18;
            resources.ApplyResources(this.mivenorCbxDelimiterCharacter, "mivenorCbxDelimiterCharacter");
            this.mivenorCbxDelimiterCharacter.Name = "mivenorCbxDelimiterCharacter";
            this.mivenorCbxDelimiterCharacter.SelectedIndex = -1;
            // 
            // mivenorCbxQuotationMark
            // 
            this.mivenorCbxQuotationMark.ChangeSelectedItemClick = null;
            this.mivenorCbxQuotationMark.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxQuotationMark.FontSizeComboBox = 9F;
            this.mivenorCbxQuotationMark.FontSizeGroupBox = 9F;
            this.mivenorCbxQuotationMark.GroupBoxName = "文字の引用符 ";
            this.mivenorCbxQuotationMark.IsUseImage = false;
            this.mivenorCbxQuotationMark.ItemHeightComboBox = 18;
            resources.ApplyResources(this.mivenorCbxQuotationMark, "mivenorCbxQuotationMark");
            this.mivenorCbxQuotationMark.Name = "mivenorCbxQuotationMark";
            this.mivenorCbxQuotationMark.SelectedIndex = -1;
            // 
            // mivenorTxtStartLine
            // 
            this.mivenorTxtStartLine.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtStartLine.FontSizeGroupBox = 9F;
            this.mivenorTxtStartLine.GroupBoxName = "";
            this.mivenorTxtStartLine.IsTextBoxInImportForm = false;
            resources.ApplyResources(this.mivenorTxtStartLine, "mivenorTxtStartLine");
            this.mivenorTxtStartLine.Name = "mivenorTxtStartLine";
            this.mivenorTxtStartLine.PlaceholderText = "";
            this.mivenorTxtStartLine.TypeOfTextbox = '\0';
            this.mivenorTxtStartLine.Value = "1";
            // 
            // checkBoxImportFile
            // 
            resources.ApplyResources(this.checkBoxImportFile, "checkBoxImportFile");
            this.checkBoxImportFile.Name = "checkBoxImportFile";
            this.checkBoxImportFile.UseVisualStyleBackColor = true;
            // 
            // mivenorTxtQuotationMark
            // 
            this.mivenorTxtQuotationMark.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtQuotationMark.FontSizeGroupBox = 9F;
            this.mivenorTxtQuotationMark.GroupBoxName = "";
            this.mivenorTxtQuotationMark.IsTextBoxInImportForm = false;
            resources.ApplyResources(this.mivenorTxtQuotationMark, "mivenorTxtQuotationMark");
            this.mivenorTxtQuotationMark.Name = "mivenorTxtQuotationMark";
            this.mivenorTxtQuotationMark.PlaceholderText = "";
            this.mivenorTxtQuotationMark.TypeOfTextbox = '\0';
            this.mivenorTxtQuotationMark.Value = "";
            // 
            // mivenorLabel1
            // 
            resources.ApplyResources(this.mivenorLabel1, "mivenorLabel1");
            this.mivenorLabel1.ColorBoder = System.Drawing.Color.Empty;
            this.mivenorLabel1.Name = "mivenorLabel1";
            // 
            // mivenorCbxLineBreakDelete
            // 
            this.mivenorCbxLineBreakDelete.ChangeSelectedItemClick = null;
            this.mivenorCbxLineBreakDelete.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxLineBreakDelete.FontSizeComboBox = 9F;
            this.mivenorCbxLineBreakDelete.FontSizeGroupBox = 9F;
            this.mivenorCbxLineBreakDelete.GroupBoxName = "改行の削除";
            this.mivenorCbxLineBreakDelete.IsUseImage = false;
            this.mivenorCbxLineBreakDelete.ItemHeightComboBox = 18;
            resources.ApplyResources(this.mivenorCbxLineBreakDelete, "mivenorCbxLineBreakDelete");
            this.mivenorCbxLineBreakDelete.Name = "mivenorCbxLineBreakDelete";
            this.mivenorCbxLineBreakDelete.SelectedIndex = -1;
            // 
            // mivenorLabel6
            // 
            resources.ApplyResources(this.mivenorLabel6, "mivenorLabel6");
            this.mivenorLabel6.ColorBoder = System.Drawing.Color.Empty;
            this.mivenorLabel6.Name = "mivenorLabel6";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnNext);
            this.panel2.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnNext.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // linkLabel2
            // 
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.LinkColor = System.Drawing.Color.Blue;
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.TabStop = true;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.LeftPanel, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.mivenorTableCsvFileData, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.cbxFileList, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.panelHeaderWrap, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // mivenorTableCsvFileData
            // 
            resources.ApplyResources(this.mivenorTableCsvFileData, "mivenorTableCsvFileData");
            this.mivenorTableCsvFileData.IsFirstLineHeader = true;
            this.mivenorTableCsvFileData.IsKeepSourceColumn = true;
            this.mivenorTableCsvFileData.Name = "mivenorTableCsvFileData";
            this.mivenorTableCsvFileData.OriginTypes = null;
            this.mivenorTableCsvFileData.StartLine = 1L;
            // 
            // cbxFileList
            // 
            resources.ApplyResources(this.cbxFileList, "cbxFileList");
            this.cbxFileList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFileList.FormattingEnabled = true;
            this.cbxFileList.Name = "cbxFileList";
            this.cbxFileList.SelectedIndexChanged += new System.EventHandler(this.cbxFileList_SelectedIndexChanged);
            // 
            // panelHeaderWrap
            // 
            this.panelHeaderWrap.Controls.Add(this.checkBoxBaseFile);
            this.panelHeaderWrap.Controls.Add(this.label1);
            resources.ApplyResources(this.panelHeaderWrap, "panelHeaderWrap");
            this.panelHeaderWrap.Name = "panelHeaderWrap";
            // 
            // checkBoxBaseFile
            // 
            resources.ApplyResources(this.checkBoxBaseFile, "checkBoxBaseFile");
            this.checkBoxBaseFile.Name = "checkBoxBaseFile";
            this.checkBoxBaseFile.CheckedChanged += new System.EventHandler(this.checkBoxBaseFile_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // MIVENORPreviewTextFileFolder
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "MIVENORPreviewTextFileFolder";
            this.Load += new System.EventHandler(this.MIVENORPreviewTextFileFolder_Load);
            this.LeftPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.panelHeaderWrap.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel LeftPanel;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtQuotationMark;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.CheckBox checkBoxImportFile;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel6;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxLineBreakDelete;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxQuotationMark;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxDelimiterCharacter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private MIVENORFilePreviewTable mivenorTableCsvFileData;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtStartLine;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtDelimiterCharacter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RichTextBox rtbQuotationMark;
        private System.Windows.Forms.RichTextBox rtbDelimiterCharacter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbxFileList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelHeaderWrap;
        private System.Windows.Forms.CheckBox checkBoxBaseFile;
        private GarbeRa.UI.TalraRen.MIVENORCustomComboBox mivenorCbxEncodeCharacter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel2;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.CheckBox checkBoxAddSource;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabelSource;
    }
}
