namespace GarbeRa.UI.Forms
{
    partial class StatisticDataForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatisticDataForm));
            this.mivenorOutputType = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.label8 = new System.Windows.Forms.Label();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTableName = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableSubtotalPnl = new System.Windows.Forms.Panel();
            this.tableFieldGroupByPnl = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtBaseDate = new System.Windows.Forms.TextBox();
            this.mivenorTextInterval = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.baseDate = new System.Windows.Forms.DateTimePicker();
            this.aboutTimeLbl = new System.Windows.Forms.Label();
            this.dateReferenceLbl = new System.Windows.Forms.Label();
            this.fieldDateTarget = new System.Windows.Forms.ComboBox();
            this.targetCheckLbl = new System.Windows.Forms.Label();
            this.mivenorStatisticType = new GarbeRa.UI.TalraRen.CustomControl.MIVENORStatisticType();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mivenorOutputType
            // 
            resources.ApplyResources(this.mivenorOutputType, "mivenorOutputType");
            this.mivenorOutputType.Name = "mivenorOutputType";
            this.mivenorOutputType.OutputType_Click = null;
            this.mivenorOutputType.Type = GarbeRa.Services.Constants.OutputType.SCREEN;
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
            this.tableLayoutPanel1.Controls.Add(this.tableFieldGroupByPnl, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.SizeChanged += new System.EventHandler(this.StatisticDataForm_SizeChanged);
            // 
            // tableSubtotalPnl
            // 
            resources.ApplyResources(this.tableSubtotalPnl, "tableSubtotalPnl");
            this.tableSubtotalPnl.Name = "tableSubtotalPnl";
            // 
            // tableFieldGroupByPnl
            // 
            resources.ApplyResources(this.tableFieldGroupByPnl, "tableFieldGroupByPnl");
            this.tableFieldGroupByPnl.Name = "tableFieldGroupByPnl";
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
            this.panel2.Controls.Add(this.txtBaseDate);
            this.panel2.Controls.Add(this.mivenorTextInterval);
            this.panel2.Controls.Add(this.baseDate);
            this.panel2.Controls.Add(this.aboutTimeLbl);
            this.panel2.Controls.Add(this.dateReferenceLbl);
            this.panel2.Controls.Add(this.fieldDateTarget);
            this.panel2.Controls.Add(this.targetCheckLbl);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // txtBaseDate
            // 
            resources.ApplyResources(this.txtBaseDate, "txtBaseDate");
            this.txtBaseDate.Name = "txtBaseDate";
            // 
            // mivenorTextInterval
            // 
            this.mivenorTextInterval.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTextInterval.FontSizeGroupBox = 9F;
            this.mivenorTextInterval.GroupBoxName = "";
            this.mivenorTextInterval.IsTextBoxInImportForm = false;
            resources.ApplyResources(this.mivenorTextInterval, "mivenorTextInterval");
            this.mivenorTextInterval.Name = "mivenorTextInterval";
            this.mivenorTextInterval.PlaceholderText = "";
            this.mivenorTextInterval.TypeOfTextbox = '\0';
            this.mivenorTextInterval.Value = "";
            // 
            // baseDate
            // 
            resources.ApplyResources(this.baseDate, "baseDate");
            this.baseDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.baseDate.Name = "baseDate";
            // 
            // aboutTimeLbl
            // 
            resources.ApplyResources(this.aboutTimeLbl, "aboutTimeLbl");
            this.aboutTimeLbl.Name = "aboutTimeLbl";
            // 
            // dateReferenceLbl
            // 
            resources.ApplyResources(this.dateReferenceLbl, "dateReferenceLbl");
            this.dateReferenceLbl.Name = "dateReferenceLbl";
            // 
            // fieldDateTarget
            // 
            this.fieldDateTarget.FormattingEnabled = true;
            resources.ApplyResources(this.fieldDateTarget, "fieldDateTarget");
            this.fieldDateTarget.Name = "fieldDateTarget";
            // 
            // targetCheckLbl
            // 
            resources.ApplyResources(this.targetCheckLbl, "targetCheckLbl");
            this.targetCheckLbl.Name = "targetCheckLbl";
            // 
            // mivenorStatisticType
            // 
            resources.ApplyResources(this.mivenorStatisticType, "mivenorStatisticType");
            this.mivenorStatisticType.Name = "mivenorStatisticType";
            this.mivenorStatisticType.StatisticType_Click = null;
            this.mivenorStatisticType.Type = GarbeRa.Services.Constants.StatisticType.INCLUDE;
            // 
            // StatisticDataForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mivenorStatisticType);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.mivenorTxtCondition);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.viewCalculateCondition);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.mivenorFileSelect);
            this.Controls.Add(this.mivenorOutputType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "StatisticDataForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StatisticDataForm_FormClosing);
            this.Load += new System.EventHandler(this.StatisticDataForm_Load);
            this.SizeChanged += new System.EventHandler(this.StatisticDataForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputType;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DateTimePicker baseDate;
        private System.Windows.Forms.Label aboutTimeLbl;
        private System.Windows.Forms.Label dateReferenceLbl;
        private System.Windows.Forms.Label targetCheckLbl;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORStatisticType mivenorStatisticType;
        private System.Windows.Forms.Panel tableSubtotalPnl;
        private System.Windows.Forms.Panel tableFieldGroupByPnl;
        private System.Windows.Forms.ComboBox fieldDateTarget;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTextInterval;
        private System.Windows.Forms.TextBox txtBaseDate;
    }
}
