using GarbeRa.Services.Constants;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;

namespace Forms
{
    partial class StratifyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StratifyForm));
            panel1 = new Panel();
            pnlBody = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            pnlStratifyField = new Panel();
            pnlSubtotalField = new Panel();
            pnlFooter = new Panel();
            mivenorOutputDestinationType = new MIVENOROutputDestinationType();
            btnConfirm = new Button();
            mivenorFileSelect = new MIVENORFileSelect();
            btnCancel = new Button();
            mivenorTxtCondition = new MIVENORTextBoxGroup();
            pictureBox1 = new PictureBox();
            lblCondition = new Label();
            pnlHeader = new Panel();
            pnlIntervalNumber = new Panel();
            cbxOption = new CheckBox();
            lblOption = new Label();
            mivenorTextMaximum = new MIVENORTextBoxGroupNumber();
            mivenorTextMinimum = new MIVENORTextBoxGroupNumber();
            mivenorTextCustomInterval = new MIVENORTextBoxGroup();
            mivenorTextEqualInterval = new MIVENORTextBoxGroupNumber();
            lblIntervalUnit = new Label();
            lblMinimum = new Label();
            lblMaximum = new Label();
            rbEqual = new RadioButton();
            rbCustom = new RadioButton();
            nameLbl = new Label();
            tableNameLbl = new Label();
            panel1.SuspendLayout();
            pnlBody.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            pnlHeader.SuspendLayout();
            pnlIntervalNumber.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(pnlBody);
            panel1.Controls.Add(pnlFooter);
            panel1.Controls.Add(pnlHeader);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // pnlBody
            // 
            pnlBody.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(pnlBody, "pnlBody");
            pnlBody.Name = "pnlBody";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(pnlStratifyField, 0, 0);
            tableLayoutPanel1.Controls.Add(pnlSubtotalField, 1, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnlStratifyField
            // 
            resources.ApplyResources(pnlStratifyField, "pnlStratifyField");
            pnlStratifyField.Name = "pnlStratifyField";
            // 
            // pnlSubtotalField
            // 
            resources.ApplyResources(pnlSubtotalField, "pnlSubtotalField");
            pnlSubtotalField.Name = "pnlSubtotalField";
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(mivenorOutputDestinationType);
            pnlFooter.Controls.Add(btnConfirm);
            pnlFooter.Controls.Add(mivenorFileSelect);
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Controls.Add(mivenorTxtCondition);
            pnlFooter.Controls.Add(pictureBox1);
            pnlFooter.Controls.Add(lblCondition);
            resources.ApplyResources(pnlFooter, "pnlFooter");
            pnlFooter.Name = "pnlFooter";
            // 
            // mivenorOutputDestinationType
            // 
            resources.ApplyResources(mivenorOutputDestinationType, "mivenorOutputDestinationType");
            mivenorOutputDestinationType.Name = "mivenorOutputDestinationType";
            mivenorOutputDestinationType.OutputDestinationType_Click = null;
            mivenorOutputDestinationType.Type = OutputType.SCREEN;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.BackColor = Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = Color.White;
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(mivenorFileSelect, "mivenorFileSelect");
            mivenorFileSelect.ExportMode = false;
            mivenorFileSelect.ExtractMode = false;
            mivenorFileSelect.FilePath = "";
            mivenorFileSelect.FolderMode = false;
            mivenorFileSelect.Mode = MIVENORFileSelect.SelectMode.SAVE;
            mivenorFileSelect.Name = "mivenorFileSelect";
            mivenorFileSelect.ScriptMode = false;
            mivenorFileSelect.SourceMode = false;
            mivenorFileSelect.TypeFile = "";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // mivenorTxtCondition
            // 
            resources.ApplyResources(mivenorTxtCondition, "mivenorTxtCondition");
            mivenorTxtCondition.BorderColor = SystemColors.ControlDark;
            mivenorTxtCondition.FontSizeGroupBox = 9F;
            mivenorTxtCondition.GroupBoxName = "";
            mivenorTxtCondition.IsTextBoxInImportForm = false;
            mivenorTxtCondition.Name = "mivenorTxtCondition";
            mivenorTxtCondition.PlaceholderText = "";
            mivenorTxtCondition.TypeOfTextbox = '\0';
            mivenorTxtCondition.Value = "";
            // 
            // pictureBox1
            // 
            pictureBox1.Cursor = Cursors.Hand;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            pictureBox1.Click += ViewCalculateCondition_Click;
            // 
            // lblCondition
            // 
            resources.ApplyResources(lblCondition, "lblCondition");
            lblCondition.Name = "lblCondition";
            // 
            // pnlHeader
            // 
            pnlHeader.Controls.Add(pnlIntervalNumber);
            pnlHeader.Controls.Add(nameLbl);
            pnlHeader.Controls.Add(tableNameLbl);
            resources.ApplyResources(pnlHeader, "pnlHeader");
            pnlHeader.Name = "pnlHeader";
            // 
            // pnlIntervalNumber
            // 
            pnlIntervalNumber.Controls.Add(cbxOption);
            pnlIntervalNumber.Controls.Add(lblOption);
            pnlIntervalNumber.Controls.Add(mivenorTextMaximum);
            pnlIntervalNumber.Controls.Add(mivenorTextMinimum);
            pnlIntervalNumber.Controls.Add(mivenorTextCustomInterval);
            pnlIntervalNumber.Controls.Add(mivenorTextEqualInterval);
            pnlIntervalNumber.Controls.Add(lblIntervalUnit);
            pnlIntervalNumber.Controls.Add(lblMinimum);
            pnlIntervalNumber.Controls.Add(lblMaximum);
            pnlIntervalNumber.Controls.Add(rbEqual);
            pnlIntervalNumber.Controls.Add(rbCustom);
            resources.ApplyResources(pnlIntervalNumber, "pnlIntervalNumber");
            pnlIntervalNumber.Name = "pnlIntervalNumber";
            // 
            // cbxOption
            // 
            resources.ApplyResources(cbxOption, "cbxOption");
            cbxOption.Name = "cbxOption";
            cbxOption.UseVisualStyleBackColor = true;
            // 
            // lblOption
            // 
            resources.ApplyResources(lblOption, "lblOption");
            lblOption.Name = "lblOption";
            // 
            // mivenorTextMaximum
            // 
            mivenorTextMaximum.BorderColor = SystemColors.ControlDark;
            mivenorTextMaximum.FontSizeGroupBox = 9F;
            mivenorTextMaximum.GroupBoxName = "";
            mivenorTextMaximum.IsOnlyNumber = false;
            mivenorTextMaximum.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTextMaximum, "mivenorTextMaximum");
            mivenorTextMaximum.Name = "mivenorTextMaximum";
            mivenorTextMaximum.PlaceholderText = "";
            mivenorTextMaximum.TypeOfTextbox = '\0';
            mivenorTextMaximum.Value = "";
            // 
            // mivenorTextMinimum
            // 
            mivenorTextMinimum.BorderColor = SystemColors.ControlDark;
            mivenorTextMinimum.FontSizeGroupBox = 9F;
            mivenorTextMinimum.GroupBoxName = "";
            mivenorTextMinimum.IsOnlyNumber = false;
            mivenorTextMinimum.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTextMinimum, "mivenorTextMinimum");
            mivenorTextMinimum.Name = "mivenorTextMinimum";
            mivenorTextMinimum.PlaceholderText = "";
            mivenorTextMinimum.TypeOfTextbox = '\0';
            mivenorTextMinimum.Value = "";
            // 
            // mivenorTextCustomInterval
            // 
            mivenorTextCustomInterval.BorderColor = SystemColors.ControlDark;
            mivenorTextCustomInterval.FontSizeGroupBox = 9F;
            mivenorTextCustomInterval.GroupBoxName = "";
            mivenorTextCustomInterval.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTextCustomInterval, "mivenorTextCustomInterval");
            mivenorTextCustomInterval.Name = "mivenorTextCustomInterval";
            mivenorTextCustomInterval.PlaceholderText = "";
            mivenorTextCustomInterval.TypeOfTextbox = '\0';
            mivenorTextCustomInterval.Value = "";
            // 
            // mivenorTextEqualInterval
            // 
            mivenorTextEqualInterval.BorderColor = SystemColors.ControlDark;
            mivenorTextEqualInterval.FontSizeGroupBox = 9F;
            mivenorTextEqualInterval.GroupBoxName = "";
            mivenorTextEqualInterval.IsOnlyNumber = false;
            mivenorTextEqualInterval.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTextEqualInterval, "mivenorTextEqualInterval");
            mivenorTextEqualInterval.Name = "mivenorTextEqualInterval";
            mivenorTextEqualInterval.PlaceholderText = "";
            mivenorTextEqualInterval.TypeOfTextbox = '\0';
            mivenorTextEqualInterval.Value = "10";
            // 
            // lblIntervalUnit
            // 
            resources.ApplyResources(lblIntervalUnit, "lblIntervalUnit");
            lblIntervalUnit.Name = "lblIntervalUnit";
            // 
            // lblMinimum
            // 
            resources.ApplyResources(lblMinimum, "lblMinimum");
            lblMinimum.Name = "lblMinimum";
            // 
            // lblMaximum
            // 
            resources.ApplyResources(lblMaximum, "lblMaximum");
            lblMaximum.Name = "lblMaximum";
            // 
            // rbEqual
            // 
            resources.ApplyResources(rbEqual, "rbEqual");
            rbEqual.Checked = true;
            rbEqual.Name = "rbEqual";
            rbEqual.TabStop = true;
            rbEqual.UseVisualStyleBackColor = true;
            rbEqual.CheckedChanged += RbEqual_CheckedChanged;
            // 
            // rbCustom
            // 
            resources.ApplyResources(rbCustom, "rbCustom");
            rbCustom.Name = "rbCustom";
            rbCustom.UseVisualStyleBackColor = true;
            // 
            // nameLbl
            // 
            resources.ApplyResources(nameLbl, "nameLbl");
            nameLbl.Name = "nameLbl";
            // 
            // tableNameLbl
            // 
            resources.ApplyResources(tableNameLbl, "tableNameLbl");
            tableNameLbl.Name = "tableNameLbl";
            // 
            // StratifyForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "StratifyForm";
            FormClosing += StratifyForm_FormClosing;
            Load += StratifyForm_Load;
            panel1.ResumeLayout(false);
            pnlBody.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            pnlIntervalNumber.ResumeLayout(false);
            pnlIntervalNumber.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Panel panel1;
        private Panel pnlHeader;
        private Panel pnlBody;
        private Panel pnlFooter;
        private Label nameLbl;
        private Label tableNameLbl;
        private Label lblIntervalUnit;
        private Label lblMinimum;
        private Label lblMaximum;
        private RadioButton rbEqual;
        private RadioButton rbCustom;
        private PictureBox pictureBox1;
        private Label lblCondition;
        private MIVENORTextBoxGroup mivenorTxtCondition;
        private Button btnConfirm;
        private MIVENORFileSelect mivenorFileSelect;
        private Button btnCancel;
        private MIVENOROutputDestinationType mivenorOutputDestinationType;
        private Panel pnlIntervalNumber;
        private MIVENORTextBoxGroupNumber mivenorTextEqualInterval;
        private MIVENORTextBoxGroup mivenorTextCustomInterval;
        private MIVENORTextBoxGroupNumber mivenorTextMaximum;
        private MIVENORTextBoxGroupNumber mivenorTextMinimum;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel pnlStratifyField;
        private Panel pnlSubtotalField;
        private Label lblOption;
        private CheckBox cbxOption;
    }
}
