namespace GarbeRa.UI.Forms
{
    partial class DuplicatesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicatesForm));
            this.label1 = new System.Windows.Forms.Label();
            this.lblTableName = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelDuplicates = new System.Windows.Forms.Panel();
            this.panelSubtotal = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.cbAddGroup = new System.Windows.Forms.CheckBox();
            this.lblType = new System.Windows.Forms.Label();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.label8 = new System.Windows.Forms.Label();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.mivenorOutputType = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlContents = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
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
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelDuplicates, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelSubtotal, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelDuplicates
            // 
            resources.ApplyResources(this.panelDuplicates, "panelDuplicates");
            this.panelDuplicates.Name = "panelDuplicates";
            this.panelDuplicates.SizeChanged += new System.EventHandler(this.panelDuplicates_SizeChanged);
            // 
            // panelSubtotal
            // 
            resources.ApplyResources(this.panelSubtotal, "panelSubtotal");
            this.panelSubtotal.Name = "panelSubtotal";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.cbAddGroup);
            this.pnlFooter.Controls.Add(this.lblType);
            this.pnlFooter.Controls.Add(this.mivenorTxtCondition);
            this.pnlFooter.Controls.Add(this.label8);
            this.pnlFooter.Controls.Add(this.viewCalculateCondition);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnConfirm);
            this.pnlFooter.Controls.Add(this.mivenorFileSelect);
            this.pnlFooter.Controls.Add(this.mivenorOutputType);
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Name = "pnlFooter";
            // 
            // cbAddGroup
            // 
            resources.ApplyResources(this.cbAddGroup, "cbAddGroup");
            this.cbAddGroup.Name = "cbAddGroup";
            this.cbAddGroup.UseVisualStyleBackColor = true;
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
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
            this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.viewCalculateCondition, "viewCalculateCondition");
            this.viewCalculateCondition.Name = "viewCalculateCondition";
            this.viewCalculateCondition.TabStop = false;
            this.viewCalculateCondition.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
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
            // DuplicatesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DuplicatesForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DuplicatesForm_FormClosing);
            this.Load += new System.EventHandler(this.DuplicatesForm_Load);
            this.SizeChanged += new System.EventHandler(this.DuplicatesForm_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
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
        private System.Windows.Forms.Panel panelDuplicates;
        private System.Windows.Forms.Panel panelSubtotal;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlContents;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputType;
        private System.Windows.Forms.CheckBox cbAddGroup;
        private System.Windows.Forms.Label lblType;
    }
}
