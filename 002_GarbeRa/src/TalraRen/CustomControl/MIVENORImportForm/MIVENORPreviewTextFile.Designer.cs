using System.Drawing;
using System.Windows.Forms;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    partial class MIVENORPreviewTextFile
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORPreviewTextFile));
            LeftPanel = new Panel();
            panel3 = new Panel();
            mivenorCbxEncodeCharacter = new GarbeRa.UI.TalraRen.MIVENORCustomComboBox();
            mivenorTxtDelimiterCharacter = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            label3 = new Label();
            rtbQuotationMark = new RichTextBox();
            rtbDelimiterCharacter = new RichTextBox();
            mivenorCbxDelimiterCharacter = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            mivenorCbxQuotationMark = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            mivenorTxtStartLine = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            checkBoxImportFile = new CheckBox();
            mivenorTxtQuotationMark = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            mivenorLabel1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            mivenorCbxLineBreakDelete = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            mivenorLabel6 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            panel2 = new Panel();
            btnNext = new Button();
            btnCancel = new Button();
            panel1 = new Panel();
            linkLabel2 = new LinkLabel();
            lbFileName = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            tableLayoutPanel = new TableLayoutPanel();
            mivenorLabelNameFile = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            mivenorTableCsvFileData = new MIVENORFilePreviewTable();
            LeftPanel.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // LeftPanel
            // 
            LeftPanel.BackColor = SystemColors.ButtonHighlight;
            LeftPanel.Controls.Add(panel3);
            LeftPanel.Controls.Add(panel2);
            LeftPanel.Controls.Add(panel1);
            resources.ApplyResources(LeftPanel, "LeftPanel");
            LeftPanel.Name = "LeftPanel";
            // 
            // panel3
            // 
            resources.ApplyResources(panel3, "panel3");
            panel3.Controls.Add(mivenorCbxEncodeCharacter);
            panel3.Controls.Add(mivenorTxtDelimiterCharacter);
            panel3.Controls.Add(label3);
            panel3.Controls.Add(rtbQuotationMark);
            panel3.Controls.Add(rtbDelimiterCharacter);
            panel3.Controls.Add(mivenorCbxDelimiterCharacter);
            panel3.Controls.Add(mivenorCbxQuotationMark);
            panel3.Controls.Add(mivenorTxtStartLine);
            panel3.Controls.Add(checkBoxImportFile);
            panel3.Controls.Add(mivenorTxtQuotationMark);
            panel3.Controls.Add(mivenorLabel1);
            panel3.Controls.Add(mivenorCbxLineBreakDelete);
            panel3.Controls.Add(mivenorLabel6);
            panel3.Name = "panel3";
            // 
            // mivenorCbxEncodeCharacter
            // 
            mivenorCbxEncodeCharacter.ChangeSelectedItemClick = null;
            mivenorCbxEncodeCharacter.ChangeSelectedItemCommittedClick = null;
            mivenorCbxEncodeCharacter.GroupBoxName = "groupBox1";
            resources.ApplyResources(mivenorCbxEncodeCharacter, "mivenorCbxEncodeCharacter");
            mivenorCbxEncodeCharacter.Name = "mivenorCbxEncodeCharacter";
            mivenorCbxEncodeCharacter.SelectedIndex = -1;
            // 
            // mivenorTxtDelimiterCharacter
            // 
            mivenorTxtDelimiterCharacter.BorderColor = SystemColors.ControlDark;
            mivenorTxtDelimiterCharacter.FontSizeGroupBox = 9F;
            mivenorTxtDelimiterCharacter.GroupBoxName = "";
            mivenorTxtDelimiterCharacter.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTxtDelimiterCharacter, "mivenorTxtDelimiterCharacter");
            mivenorTxtDelimiterCharacter.Name = "mivenorTxtDelimiterCharacter";
            mivenorTxtDelimiterCharacter.PlaceholderText = "";
            mivenorTxtDelimiterCharacter.TypeOfTextbox = '\0';
            mivenorTxtDelimiterCharacter.Value = "";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // rtbQuotationMark
            // 
            rtbQuotationMark.BackColor = Color.White;
            rtbQuotationMark.BorderStyle = BorderStyle.None;
            resources.ApplyResources(rtbQuotationMark, "rtbQuotationMark");
            rtbQuotationMark.Name = "rtbQuotationMark";
            rtbQuotationMark.ReadOnly = true;
            // 
            // rtbDelimiterCharacter
            // 
            rtbDelimiterCharacter.BackColor = Color.White;
            rtbDelimiterCharacter.BorderStyle = BorderStyle.None;
            resources.ApplyResources(rtbDelimiterCharacter, "rtbDelimiterCharacter");
            rtbDelimiterCharacter.Name = "rtbDelimiterCharacter";
            rtbDelimiterCharacter.ReadOnly = true;
            // 
            // mivenorCbxDelimiterCharacter
            // 
            mivenorCbxDelimiterCharacter.ChangeSelectedItemClick = null;
            mivenorCbxDelimiterCharacter.ChangeSelectedItemCommittedClick = null;
            mivenorCbxDelimiterCharacter.FontSizeComboBox = 9F;
            mivenorCbxDelimiterCharacter.FontSizeGroupBox = 9F;
            mivenorCbxDelimiterCharacter.GroupBoxName = "区切り文字";
            mivenorCbxDelimiterCharacter.IsUseImage = false;
            mivenorCbxDelimiterCharacter.ItemHeightComboBox = 18;
            resources.ApplyResources(mivenorCbxDelimiterCharacter, "mivenorCbxDelimiterCharacter");
            mivenorCbxDelimiterCharacter.Name = "mivenorCbxDelimiterCharacter";
            mivenorCbxDelimiterCharacter.SelectedIndex = -1;
            // 
            // mivenorCbxQuotationMark
            // 
            mivenorCbxQuotationMark.ChangeSelectedItemClick = null;
            mivenorCbxQuotationMark.ChangeSelectedItemCommittedClick = null;
            mivenorCbxQuotationMark.FontSizeComboBox = 9F;
            mivenorCbxQuotationMark.FontSizeGroupBox = 9F;
            mivenorCbxQuotationMark.GroupBoxName = "文字の引用符 ";
            mivenorCbxQuotationMark.IsUseImage = false;
            mivenorCbxQuotationMark.ItemHeightComboBox = 18;
            resources.ApplyResources(mivenorCbxQuotationMark, "mivenorCbxQuotationMark");
            mivenorCbxQuotationMark.Name = "mivenorCbxQuotationMark";
            mivenorCbxQuotationMark.SelectedIndex = -1;
            // 
            // mivenorTxtStartLine
            // 
            mivenorTxtStartLine.BorderColor = SystemColors.ControlDark;
            mivenorTxtStartLine.FontSizeGroupBox = 9F;
            mivenorTxtStartLine.GroupBoxName = "";
            mivenorTxtStartLine.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTxtStartLine, "mivenorTxtStartLine");
            mivenorTxtStartLine.Name = "mivenorTxtStartLine";
            mivenorTxtStartLine.PlaceholderText = "";
            mivenorTxtStartLine.TypeOfTextbox = '\0';
            mivenorTxtStartLine.Value = "1";
            // 
            // checkBoxImportFile
            // 
            resources.ApplyResources(checkBoxImportFile, "checkBoxImportFile");
            checkBoxImportFile.Name = "checkBoxImportFile";
            checkBoxImportFile.UseVisualStyleBackColor = true;
            // 
            // mivenorTxtQuotationMark
            // 
            mivenorTxtQuotationMark.BorderColor = SystemColors.ControlDark;
            mivenorTxtQuotationMark.FontSizeGroupBox = 9F;
            mivenorTxtQuotationMark.GroupBoxName = "";
            mivenorTxtQuotationMark.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTxtQuotationMark, "mivenorTxtQuotationMark");
            mivenorTxtQuotationMark.Name = "mivenorTxtQuotationMark";
            mivenorTxtQuotationMark.PlaceholderText = "";
            mivenorTxtQuotationMark.TypeOfTextbox = '\0';
            mivenorTxtQuotationMark.Value = "";
            // 
            // mivenorLabel1
            // 
            resources.ApplyResources(mivenorLabel1, "mivenorLabel1");
            mivenorLabel1.ColorBoder = Color.Empty;
            mivenorLabel1.Name = "mivenorLabel1";
            // 
            // mivenorCbxLineBreakDelete
            // 
            mivenorCbxLineBreakDelete.ChangeSelectedItemClick = null;
            mivenorCbxLineBreakDelete.ChangeSelectedItemCommittedClick = null;
            mivenorCbxLineBreakDelete.FontSizeComboBox = 9F;
            mivenorCbxLineBreakDelete.FontSizeGroupBox = 9F;
            mivenorCbxLineBreakDelete.GroupBoxName = "改行の削除";
            mivenorCbxLineBreakDelete.IsUseImage = false;
            mivenorCbxLineBreakDelete.ItemHeightComboBox = 18;
            resources.ApplyResources(mivenorCbxLineBreakDelete, "mivenorCbxLineBreakDelete");
            mivenorCbxLineBreakDelete.Name = "mivenorCbxLineBreakDelete";
            mivenorCbxLineBreakDelete.SelectedIndex = -1;
            // 
            // mivenorLabel6
            // 
            resources.ApplyResources(mivenorLabel6, "mivenorLabel6");
            mivenorLabel6.ColorBoder = Color.Empty;
            mivenorLabel6.Name = "mivenorLabel6";
            // 
            // panel2
            // 
            panel2.Controls.Add(btnNext);
            panel2.Controls.Add(btnCancel);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // btnNext
            // 
            btnNext.BackColor = Color.FromArgb(76, 92, 129);
            btnNext.ForeColor = Color.White;
            resources.ApplyResources(btnNext, "btnNext");
            btnNext.Name = "btnNext";
            btnNext.UseVisualStyleBackColor = false;
            btnNext.Click += BtnNext_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(linkLabel2);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // linkLabel2
            // 
            resources.ApplyResources(linkLabel2, "linkLabel2");
            linkLabel2.LinkColor = Color.Blue;
            linkLabel2.Name = "linkLabel2";
            linkLabel2.TabStop = true;
            linkLabel2.LinkClicked += linkLabel2_LinkClicked;
            // 
            // lbFileName
            // 
            resources.ApplyResources(lbFileName, "lbFileName");
            lbFileName.ColorBoder = Color.Empty;
            lbFileName.Name = "lbFileName";
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.BackColor = Color.White;
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(LeftPanel, 0, 1);
            tableLayoutPanel.Controls.Add(mivenorLabelNameFile, 1, 0);
            tableLayoutPanel.Controls.Add(lbFileName, 0, 0);
            tableLayoutPanel.Controls.Add(mivenorTableCsvFileData, 1, 1);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // mivenorLabelNameFile
            // 
            mivenorLabelNameFile.ColorBoder = Color.Empty;
            resources.ApplyResources(mivenorLabelNameFile, "mivenorLabelNameFile");
            mivenorLabelNameFile.Name = "mivenorLabelNameFile";
            // 
            // mivenorTableCsvFileData
            // 
            resources.ApplyResources(mivenorTableCsvFileData, "mivenorTableCsvFileData");
            mivenorTableCsvFileData.IsFirstLineHeader = true;
            mivenorTableCsvFileData.Name = "mivenorTableCsvFileData";
            mivenorTableCsvFileData.StartLine = 1L;
            // 
            // MIVENORPreviewTextFile
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            Name = "MIVENORPreviewTextFile";
            Load += MIVENORPreviewTextFile_Load;
            LeftPanel.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private Panel LeftPanel;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtQuotationMark;
        private LinkLabel linkLabel2;
        private CheckBox checkBoxImportFile;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel6;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxLineBreakDelete;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxQuotationMark;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxDelimiterCharacter;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabelNameFile;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbFileName;
        private TableLayoutPanel tableLayoutPanel;
        private MIVENORFilePreviewTable mivenorTableCsvFileData;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtStartLine;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtDelimiterCharacter;
        private Button btnCancel;
        private Button btnNext;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private RichTextBox rtbQuotationMark;
        private RichTextBox rtbDelimiterCharacter;
        private Label label3;
        private GarbeRa.UI.TalraRen.MIVENORCustomComboBox mivenorCbxEncodeCharacter;
    }
}
