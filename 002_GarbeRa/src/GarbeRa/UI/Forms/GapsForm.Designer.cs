namespace GarbeRa.UI.Forms
{
    partial class GapsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GapsForm));
            this.label2 = new System.Windows.Forms.Label();
            this.lblTableName = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableSubtotalPnl = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbxType = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.txtLimit = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.lblLimit = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.label8 = new System.Windows.Forms.Label();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.mivenorOutputType = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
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
            this.tableLayoutPanel1.Controls.Add(this.tableSubtotalPnl, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableSubtotalPnl
            // 
            resources.ApplyResources(this.tableSubtotalPnl, "tableSubtotalPnl");
            this.tableSubtotalPnl.Name = "tableSubtotalPnl";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblTableName);
            this.panel1.Controls.Add(this.lblHelp);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbxType);
            this.panel2.Controls.Add(this.txtLimit);
            this.panel2.Controls.Add(this.lblLimit);
            this.panel2.Controls.Add(this.lblType);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // cbxType
            // 
            resources.ApplyResources(this.cbxType, "cbxType");
            this.cbxType.ChangeSelectedItemClick = null;
            this.cbxType.ChangeSelectedItemCommittedClick = null;
            this.cbxType.FontSizeComboBox = 9F;
            this.cbxType.FontSizeGroupBox = 9F;
            this.cbxType.GroupBoxName = "";
            this.cbxType.IsUseImage = false;
            this.cbxType.ItemHeightComboBox = 18;
            this.cbxType.Name = "cbxType";
            this.cbxType.SelectedIndex = -1;
            // 
            // txtLimit
            // 
            this.txtLimit.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.txtLimit.FontSizeGroupBox = 9F;
            this.txtLimit.GroupBoxName = "";
            this.txtLimit.IsTextBoxInImportForm = false;
            resources.ApplyResources(this.txtLimit, "txtLimit");
            this.txtLimit.Name = "txtLimit";
            this.txtLimit.PlaceholderText = "";
            this.txtLimit.TypeOfTextbox = '\0';
            this.txtLimit.Value = "";
            this.txtLimit.VisibleChanged += new System.EventHandler(this.txtLimit_change);
            // 
            // lblLimit
            // 
            resources.ApplyResources(this.lblLimit, "lblLimit");
            this.lblLimit.Name = "lblLimit";
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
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
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // mivenorTxtCondition
            // 
            this.mivenorTxtCondition.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtCondition.FontSizeGroupBox = 9F;
            this.mivenorTxtCondition.GroupBoxName = "";
            this.mivenorTxtCondition.IsTextBoxInImportForm = false;
            resources.ApplyResources(this.mivenorTxtCondition, "mivenorTxtCondition");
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
            // panel3
            // 
            this.panel3.Controls.Add(this.mivenorOutputType);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.mivenorFileSelect);
            this.panel3.Controls.Add(this.btnConfirm);
            this.panel3.Controls.Add(this.viewCalculateCondition);
            this.panel3.Controls.Add(this.mivenorTxtCondition);
            this.panel3.Controls.Add(this.label8);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // GapsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "GapsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GapsForm_FormClosing);
            this.Load += new System.EventHandler(this.GapsForm_Load);
            this.SizeChanged += new System.EventHandler(this.GapsForm_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblLimit;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Panel tableSubtotalPnl;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup txtLimit;
        private GarbeRa.UI.TalraRen.MIVENORCombobox cbxType;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputType;
        private System.Windows.Forms.Panel panel3;
    }
}
