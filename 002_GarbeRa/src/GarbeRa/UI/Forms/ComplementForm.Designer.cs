namespace GarbeRa.UI.Forms;

partial class ComplementForm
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComplementForm));
        this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
        this.label8 = new System.Windows.Forms.Label();
        this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
        this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnConfirm = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.lblTableName = new System.Windows.Forms.Label();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.panelComplement = new System.Windows.Forms.Panel();
        this.panelSubtotal = new System.Windows.Forms.Panel();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.pnlFooter = new System.Windows.Forms.Panel();
        this.label3 = new System.Windows.Forms.Label();
        this.pnlHeader = new System.Windows.Forms.Panel();
        this.pnlContents = new System.Windows.Forms.Panel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.panel2 = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
        this.tableLayoutPanel1.SuspendLayout();
        this.pnlFooter.SuspendLayout();
        this.pnlHeader.SuspendLayout();
        this.pnlContents.SuspendLayout();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // mivenorFileSelect
        // 
        resources.ApplyResources(this.mivenorFileSelect, "mivenorFileSelect");
        this.mivenorFileSelect.ExportMode = false;
        this.mivenorFileSelect.ExtractMode = false;
        this.mivenorFileSelect.FilePath = "";
        this.mivenorFileSelect.FolderMode = false;
        this.mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.OPEN;
        this.mivenorFileSelect.Name = "mivenorFileSelect";
        this.mivenorFileSelect.ScriptMode = false;
        this.mivenorFileSelect.SourceMode = false;
        this.mivenorFileSelect.TypeFile = "";
        this.mivenorFileSelect.Load += new System.EventHandler(this.mivenorFileSelect_Load);
        // 
        // label8
        // 
        resources.ApplyResources(this.label8, "label8");
        this.label8.Name = "label8";
        // 
        // viewCalculateCondition
        // 
        this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(this.viewCalculateCondition, "viewCalculateCondition");
        this.viewCalculateCondition.Name = "viewCalculateCondition";
        this.viewCalculateCondition.TabStop = false;
        this.viewCalculateCondition.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
        this.viewCalculateCondition.MouseHover += new System.EventHandler(this.viewCalculateCondition_MouseHover);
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
        // tableLayoutPanel1
        // 
        resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
        this.tableLayoutPanel1.Controls.Add(this.panelComplement, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.panelSubtotal, 1, 0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        // 
        // panelComplement
        // 
        resources.ApplyResources(this.panelComplement, "panelComplement");
        this.panelComplement.Name = "panelComplement";
        this.panelComplement.SizeChanged += new System.EventHandler(this.panelComplement_SizeChanged);
        // 
        // panelSubtotal
        // 
        resources.ApplyResources(this.panelSubtotal, "panelSubtotal");
        this.panelSubtotal.Name = "panelSubtotal";
        // 
        // pnlFooter
        // 
        this.pnlFooter.Controls.Add(this.label3);
        this.pnlFooter.Controls.Add(this.btnCancel);
        this.pnlFooter.Controls.Add(this.label8);
        this.pnlFooter.Controls.Add(this.btnConfirm);
        this.pnlFooter.Controls.Add(this.viewCalculateCondition);
        this.pnlFooter.Controls.Add(this.mivenorTxtCondition);
        this.pnlFooter.Controls.Add(this.mivenorFileSelect);
        resources.ApplyResources(this.pnlFooter, "pnlFooter");
        this.pnlFooter.Name = "pnlFooter";
        // 
        // label3
        // 
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        // 
        // pnlHeader
        // 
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
        // ComplementForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "ComplementForm";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ComplementForm_FormClosing);
        this.Load += new System.EventHandler(this.ComplementForm_Load);
        this.SizeChanged += new System.EventHandler(this.ComplementForm_SizeChanged);
        ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
        this.tableLayoutPanel1.ResumeLayout(false);
        this.pnlFooter.ResumeLayout(false);
        this.pnlFooter.PerformLayout();
        this.pnlHeader.ResumeLayout(false);
        this.pnlHeader.PerformLayout();
        this.pnlContents.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label label1;
    private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox cbIsCalculateMinMaxAve;
    private System.Windows.Forms.CheckBox cbIsCalculatePercentOfCases;
    private System.Windows.Forms.CheckBox cbIsCalculateMedianMode;
    private System.Windows.Forms.CheckBox cbIsCalculateDevPercent;
    private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputDirection;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.PictureBox viewCalculateCondition;
    private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnConfirm;
    private System.Windows.Forms.LinkLabel lblHelp;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panelOther;
    private System.Windows.Forms.Panel panelComplement;
    private System.Windows.Forms.Panel panelSubtotal;
    private System.Windows.Forms.Label lblTableName;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Panel pnlFooter;
    private System.Windows.Forms.Panel pnlHeader;
    private System.Windows.Forms.Panel pnlContents;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label3;
}
