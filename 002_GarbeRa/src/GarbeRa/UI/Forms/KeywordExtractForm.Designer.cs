namespace GarbeRa.UI.Forms;

partial class KeywordExtractForm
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
        this.components = new System.ComponentModel.Container();
        this.pnlHeader = new System.Windows.Forms.Panel();
        this.label1 = new System.Windows.Forms.Label();
        this.lblTableName = new System.Windows.Forms.Label();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.panelKeyField = new System.Windows.Forms.Panel();
        this.panelOther = new System.Windows.Forms.Panel();
        this.pnlFooter = new System.Windows.Forms.Panel();
        this.rdKeywordText = new System.Windows.Forms.RadioButton();
        this.txtKeyword = new System.Windows.Forms.TextBox();
        this.rdKeywordField = new System.Windows.Forms.RadioButton();
        this.cbxKeywordField = new System.Windows.Forms.ComboBox();
        this.cbCaseSensitive = new System.Windows.Forms.CheckBox();
        this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
        this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
        this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
        this.btnConfirm = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
        this.pnlHeader.SuspendLayout();
        this.tableLayoutPanel1.SuspendLayout();
        this.pnlFooter.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlHeader
        // 
        this.pnlHeader.Controls.Add(this.lblTableName);
        this.pnlHeader.Controls.Add(this.label1);
        this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
        this.pnlHeader.Height = 36;
        this.pnlHeader.Name = "pnlHeader";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 10);
        this.label1.Name = "label1";
        this.label1.Text = "";
        // 
        // lblTableName
        // 
        this.lblTableName.Location = new System.Drawing.Point(120, 10);
        this.lblTableName.Size = new System.Drawing.Size(600, 20);
        this.lblTableName.Name = "lblTableName";
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel1.Controls.Add(this.panelKeyField, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.panelOther, 1, 0);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        // 
        // panelKeyField
        // 
        this.panelKeyField.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelKeyField.Name = "panelKeyField";
        // 
        // panelOther
        // 
        this.panelOther.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelOther.Name = "panelOther";
        // 
        // pnlFooter
        // 
        this.pnlFooter.Controls.Add(this.rdKeywordText);
        this.pnlFooter.Controls.Add(this.txtKeyword);
        this.pnlFooter.Controls.Add(this.rdKeywordField);
        this.pnlFooter.Controls.Add(this.cbxKeywordField);
        this.pnlFooter.Controls.Add(this.cbCaseSensitive);
        this.pnlFooter.Controls.Add(this.mivenorTxtCondition);
        this.pnlFooter.Controls.Add(this.viewCalculateCondition);
        this.pnlFooter.Controls.Add(this.mivenorFileSelect);
        this.pnlFooter.Controls.Add(this.btnConfirm);
        this.pnlFooter.Controls.Add(this.btnCancel);
        this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlFooter.Size = new System.Drawing.Size(884, 200);
        this.pnlFooter.Name = "pnlFooter";
        // 
        // rdKeywordText
        // 
        this.rdKeywordText.AutoSize = true;
        this.rdKeywordText.Location = new System.Drawing.Point(12, 12);
        this.rdKeywordText.Name = "rdKeywordText";
        this.rdKeywordText.Text = "Text";
        this.rdKeywordText.CheckedChanged += new System.EventHandler(this.RdKeyword_CheckedChanged);
        // 
        // txtKeyword
        // 
        this.txtKeyword.Location = new System.Drawing.Point(120, 10);
        this.txtKeyword.Name = "txtKeyword";
        this.txtKeyword.Size = new System.Drawing.Size(300, 23);
        // 
        // rdKeywordField
        // 
        this.rdKeywordField.AutoSize = true;
        this.rdKeywordField.Location = new System.Drawing.Point(12, 44);
        this.rdKeywordField.Name = "rdKeywordField";
        this.rdKeywordField.CheckedChanged += new System.EventHandler(this.RdKeyword_CheckedChanged);
        // 
        // cbxKeywordField
        // 
        this.cbxKeywordField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbxKeywordField.Location = new System.Drawing.Point(120, 42);
        this.cbxKeywordField.Name = "cbxKeywordField";
        this.cbxKeywordField.Size = new System.Drawing.Size(300, 23);
        // 
        // cbCaseSensitive
        // 
        this.cbCaseSensitive.AutoSize = true;
        this.cbCaseSensitive.Location = new System.Drawing.Point(440, 12);
        this.cbCaseSensitive.Name = "cbCaseSensitive";
        this.cbCaseSensitive.Text = "Case sensitive";
        // 
        // mivenorTxtCondition
        // 
        this.mivenorTxtCondition.BorderColor = System.Drawing.SystemColors.ControlDark;
        this.mivenorTxtCondition.FontSizeGroupBox = 9F;
        this.mivenorTxtCondition.GroupBoxName = "";
        this.mivenorTxtCondition.IsTextBoxInImportForm = false;
        this.mivenorTxtCondition.Location = new System.Drawing.Point(12, 76);
        this.mivenorTxtCondition.Name = "mivenorTxtCondition";
        this.mivenorTxtCondition.PlaceholderText = "";
        this.mivenorTxtCondition.Size = new System.Drawing.Size(560, 50);
        this.mivenorTxtCondition.TypeOfTextbox = '\0';
        this.mivenorTxtCondition.Value = "";
        // 
        // viewCalculateCondition
        // 
        this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
        this.viewCalculateCondition.Location = new System.Drawing.Point(580, 90);
        this.viewCalculateCondition.Name = "viewCalculateCondition";
        this.viewCalculateCondition.Size = new System.Drawing.Size(24, 24);
        this.viewCalculateCondition.TabStop = false;
        this.viewCalculateCondition.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
        this.viewCalculateCondition.MouseHover += new System.EventHandler(this.viewCalculateCondition_MouseHover);
        // 
        // mivenorFileSelect
        // 
        this.mivenorFileSelect.ExportMode = false;
        this.mivenorFileSelect.ExtractMode = false;
        this.mivenorFileSelect.FilePath = "";
        this.mivenorFileSelect.FolderMode = false;
        this.mivenorFileSelect.Location = new System.Drawing.Point(12, 132);
        this.mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.OPEN;
        this.mivenorFileSelect.Name = "mivenorFileSelect";
        this.mivenorFileSelect.ScriptMode = false;
        this.mivenorFileSelect.Size = new System.Drawing.Size(560, 63);
        this.mivenorFileSelect.SourceMode = false;
        this.mivenorFileSelect.TypeFile = "";
        // 
        // btnConfirm
        // 
        this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        this.btnConfirm.ForeColor = System.Drawing.Color.White;
        this.btnConfirm.Location = new System.Drawing.Point(680, 160);
        this.btnConfirm.Name = "btnConfirm";
        this.btnConfirm.Size = new System.Drawing.Size(90, 30);
        this.btnConfirm.Text = Properties.Languages.MessageBox_ButtonOkText;
        this.btnConfirm.UseVisualStyleBackColor = false;
        this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.btnCancel.Location = new System.Drawing.Point(780, 160);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(90, 30);
        this.btnCancel.Text = Properties.Languages.MessageBox_ButtonCancelText;
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
        // 
        // KeywordExtractForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(884, 600);
        this.Controls.Add(this.tableLayoutPanel1);
        this.Controls.Add(this.pnlHeader);
        this.Controls.Add(this.pnlFooter);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "KeywordExtractForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.KeywordExtractForm_FormClosing);
        this.Load += new System.EventHandler(this.KeywordExtractForm_Load);
        this.SizeChanged += new System.EventHandler(this.KeywordExtractForm_SizeChanged);
        ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
        this.pnlHeader.ResumeLayout(false);
        this.pnlHeader.PerformLayout();
        this.tableLayoutPanel1.ResumeLayout(false);
        this.pnlFooter.ResumeLayout(false);
        this.pnlFooter.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Panel pnlHeader;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label lblTableName;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panelKeyField;
    private System.Windows.Forms.Panel panelOther;
    private System.Windows.Forms.Panel pnlFooter;
    private System.Windows.Forms.RadioButton rdKeywordText;
    private System.Windows.Forms.TextBox txtKeyword;
    private System.Windows.Forms.RadioButton rdKeywordField;
    private System.Windows.Forms.ComboBox cbxKeywordField;
    private System.Windows.Forms.CheckBox cbCaseSensitive;
    private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
    private System.Windows.Forms.PictureBox viewCalculateCondition;
    private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
    private System.Windows.Forms.Button btnConfirm;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.ToolTip toolTip;
}
