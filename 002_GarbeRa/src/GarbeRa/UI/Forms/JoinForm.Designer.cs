namespace GarbeRa.UI.Forms
{
    partial class JoinForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JoinForm));
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.lblTextCondition = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.pnlPrimaryTable = new System.Windows.Forms.Panel();
            this.pnlSecondaryTable = new System.Windows.Forms.Panel();
            this.pnlPrimaryTableOutput = new System.Windows.Forms.Panel();
            this.pnlSecondaryTableOutput = new System.Windows.Forms.Panel();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlContents = new System.Windows.Forms.Panel();
            this.cbRemoveSpace = new System.Windows.Forms.CheckBox();
            this.lblSecondTblName = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.lblPrimaryTableName = new System.Windows.Forms.Label();
            this.mivenorCbxJoinType = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlFuzzyOption = new System.Windows.Forms.Panel();
            this.pnlNGram = new System.Windows.Forms.Panel();
            this.txtNGram = new System.Windows.Forms.TextBox();
            this.lblNGram = new System.Windows.Forms.Label();
            this.pnlInitSubkey = new System.Windows.Forms.Panel();
            this.chBxInitialSubkey = new System.Windows.Forms.CheckBox();
            this.lblInitialSubkey = new System.Windows.Forms.Label();
            this.lblPercentNote = new System.Windows.Forms.Label();
            this.txtPercentOrDistance = new System.Windows.Forms.TextBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.cbxFuzzyJoinPattern = new System.Windows.Forms.ComboBox();
            this.lblFuzzyJoinPattern = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.mivenorJoincbx = new GarbeRa.UI.TalraRen.MIVENORJoinCombobox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.lblPrimaryTblName = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlContents.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFuzzyOption.SuspendLayout();
            this.pnlNGram.SuspendLayout();
            this.pnlInitSubkey.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewCalculateCondition
            // 
            resources.ApplyResources(this.viewCalculateCondition, "viewCalculateCondition");
            this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
            this.viewCalculateCondition.Name = "viewCalculateCondition";
            this.viewCalculateCondition.TabStop = false;
            this.toolTip2.SetToolTip(this.viewCalculateCondition, resources.GetString("viewCalculateCondition.ToolTip"));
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
            this.toolTip2.SetToolTip(this.mivenorTxtCondition, resources.GetString("mivenorTxtCondition.ToolTip"));
            this.mivenorTxtCondition.TypeOfTextbox = '\0';
            this.mivenorTxtCondition.Value = "";
            // 
            // lblTextCondition
            // 
            resources.ApplyResources(this.lblTextCondition, "lblTextCondition");
            this.lblTextCondition.Name = "lblTextCondition";
            this.toolTip2.SetToolTip(this.lblTextCondition, resources.GetString("lblTextCondition.ToolTip"));
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.toolTip2.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.toolTip2.SetToolTip(this.btnConfirm, resources.GetString("btnConfirm.ToolTip"));
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(this.mivenorFileSelect, "mivenorFileSelect");
            this.mivenorFileSelect.ExportMode = false;
            this.mivenorFileSelect.FilePath = "";
            this.mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            this.mivenorFileSelect.Name = "mivenorFileSelect";
            this.toolTip2.SetToolTip(this.mivenorFileSelect, resources.GetString("mivenorFileSelect.ToolTip"));
            this.mivenorFileSelect.TypeFile = "";
            // 
            // pnlPrimaryTable
            // 
            resources.ApplyResources(this.pnlPrimaryTable, "pnlPrimaryTable");
            this.pnlPrimaryTable.Name = "pnlPrimaryTable";
            this.toolTip2.SetToolTip(this.pnlPrimaryTable, resources.GetString("pnlPrimaryTable.ToolTip"));
            // 
            // pnlSecondaryTable
            // 
            resources.ApplyResources(this.pnlSecondaryTable, "pnlSecondaryTable");
            this.pnlSecondaryTable.Name = "pnlSecondaryTable";
            this.toolTip2.SetToolTip(this.pnlSecondaryTable, resources.GetString("pnlSecondaryTable.ToolTip"));
            // 
            // pnlPrimaryTableOutput
            // 
            resources.ApplyResources(this.pnlPrimaryTableOutput, "pnlPrimaryTableOutput");
            this.pnlPrimaryTableOutput.Name = "pnlPrimaryTableOutput";
            this.toolTip2.SetToolTip(this.pnlPrimaryTableOutput, resources.GetString("pnlPrimaryTableOutput.ToolTip"));
            // 
            // pnlSecondaryTableOutput
            // 
            resources.ApplyResources(this.pnlSecondaryTableOutput, "pnlSecondaryTableOutput");
            this.pnlSecondaryTableOutput.Name = "pnlSecondaryTableOutput";
            this.toolTip2.SetToolTip(this.pnlSecondaryTableOutput, resources.GetString("pnlSecondaryTableOutput.ToolTip"));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.cbRemoveSpace, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlPrimaryTable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlSecondaryTable, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlPrimaryTableOutput, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlSecondaryTableOutput, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.toolTip2.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
            // 
            // pnlFooter
            // 
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Controls.Add(this.mivenorTxtCondition);
            this.pnlFooter.Controls.Add(this.mivenorFileSelect);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnConfirm);
            this.pnlFooter.Controls.Add(this.panel3);
            this.pnlFooter.Name = "pnlFooter";
            this.toolTip2.SetToolTip(this.pnlFooter, resources.GetString("pnlFooter.ToolTip"));
            // 
            // pnlContents
            // 
            resources.ApplyResources(this.pnlContents, "pnlContents");
            this.pnlContents.Controls.Add(this.tableLayoutPanel1);
            this.pnlContents.Name = "pnlContents";
            this.toolTip2.SetToolTip(this.pnlContents, resources.GetString("pnlContents.ToolTip"));
            // 
            // lblSecondTblName
            // 
            resources.ApplyResources(this.lblSecondTblName, "lblSecondTblName");
            this.lblSecondTblName.Name = "lblSecondTblName";
            this.toolTip2.SetToolTip(this.lblSecondTblName, resources.GetString("lblSecondTblName.ToolTip"));
            // 
            // cbRemoveSpace
            // 
            resources.ApplyResources(this.cbRemoveSpace, "cbRemoveSpace");
            this.cbRemoveSpace.Checked = true;
            this.cbRemoveSpace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRemoveSpace.Name = "cbRemoveSpace";
            this.cbRemoveSpace.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblTextCondition);
            this.panel3.Controls.Add(this.viewCalculateCondition);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // lblHelp
            // 
            resources.ApplyResources(this.lblHelp, "lblHelp");
            this.lblHelp.LinkColor = System.Drawing.Color.Blue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.TabStop = true;
            this.toolTip2.SetToolTip(this.lblHelp, resources.GetString("lblHelp.ToolTip"));
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHelp_LinkClicked);
            // 
            // lblPrimaryTableName
            // 
            resources.ApplyResources(this.lblPrimaryTableName, "lblPrimaryTableName");
            this.lblPrimaryTableName.Name = "lblPrimaryTableName";
            this.toolTip2.SetToolTip(this.lblPrimaryTableName, resources.GetString("lblPrimaryTableName.ToolTip"));
            // 
            // mivenorCbxJoinType
            // 
            resources.ApplyResources(this.mivenorCbxJoinType, "mivenorCbxJoinType");
            this.mivenorCbxJoinType.ChangeSelectedItemClick = null;
            this.mivenorCbxJoinType.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxJoinType.FontSizeComboBox = 10F;
            this.mivenorCbxJoinType.FontSizeGroupBox = 9F;
            this.mivenorCbxJoinType.GroupBoxName = "Join Type";
            this.mivenorCbxJoinType.IsUseImage = true;
            this.mivenorCbxJoinType.ItemHeightComboBox = 25;
            this.mivenorCbxJoinType.ItemsComboBox.AddRange(new object[] {
            resources.GetString("mivenorCbxJoinType.ItemsComboBox"),
            resources.GetString("mivenorCbxJoinType.ItemsComboBox1"),
            resources.GetString("mivenorCbxJoinType.ItemsComboBox2"),
            resources.GetString("mivenorCbxJoinType.ItemsComboBox3"),
            resources.GetString("mivenorCbxJoinType.ItemsComboBox4"),
            resources.GetString("mivenorCbxJoinType.ItemsComboBox5")});
            this.mivenorCbxJoinType.Name = "mivenorCbxJoinType";
            this.mivenorCbxJoinType.SelectedIndex = 0;
            this.toolTip2.SetToolTip(this.mivenorCbxJoinType, resources.GetString("mivenorCbxJoinType.ToolTip"));
            // 
            // pnlHeader
            // 
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.Controls.Add(this.pnlFuzzyOption);
            this.pnlHeader.Controls.Add(this.mivenorCbxJoinType);
            this.pnlHeader.Controls.Add(this.lblHelp);
            this.pnlHeader.Name = "pnlHeader";
            this.toolTip2.SetToolTip(this.pnlHeader, resources.GetString("pnlHeader.ToolTip"));
            // 
            // pnlFuzzyOption
            // 
            resources.ApplyResources(this.pnlFuzzyOption, "pnlFuzzyOption");
            this.pnlFuzzyOption.Controls.Add(this.pnlNGram);
            this.pnlFuzzyOption.Controls.Add(this.pnlInitSubkey);
            this.pnlFuzzyOption.Controls.Add(this.lblPercentNote);
            this.pnlFuzzyOption.Controls.Add(this.txtPercentOrDistance);
            this.pnlFuzzyOption.Controls.Add(this.lblPercent);
            this.pnlFuzzyOption.Controls.Add(this.cbxFuzzyJoinPattern);
            this.pnlFuzzyOption.Controls.Add(this.lblFuzzyJoinPattern);
            this.pnlFuzzyOption.Name = "pnlFuzzyOption";
            this.toolTip2.SetToolTip(this.pnlFuzzyOption, resources.GetString("pnlFuzzyOption.ToolTip"));
            // 
            // pnlNGram
            // 
            resources.ApplyResources(this.pnlNGram, "pnlNGram");
            this.pnlNGram.Controls.Add(this.txtNGram);
            this.pnlNGram.Controls.Add(this.lblNGram);
            this.pnlNGram.Name = "pnlNGram";
            this.toolTip2.SetToolTip(this.pnlNGram, resources.GetString("pnlNGram.ToolTip"));
            // 
            // txtNGram
            // 
            resources.ApplyResources(this.txtNGram, "txtNGram");
            this.txtNGram.Name = "txtNGram";
            this.toolTip2.SetToolTip(this.txtNGram, resources.GetString("txtNGram.ToolTip"));
            this.txtNGram.KeyPress += new System.Windows.Forms.KeyPressEventHandler(GarbeRa.UI.Utils.FunctionUtils.TextNumber_KeyPress);
            // 
            // lblNGram
            // 
            resources.ApplyResources(this.lblNGram, "lblNGram");
            this.lblNGram.Name = "lblNGram";
            this.toolTip2.SetToolTip(this.lblNGram, resources.GetString("lblNGram.ToolTip"));
            // 
            // pnlInitSubkey
            // 
            resources.ApplyResources(this.pnlInitSubkey, "pnlInitSubkey");
            this.pnlInitSubkey.Controls.Add(this.chBxInitialSubkey);
            this.pnlInitSubkey.Controls.Add(this.lblInitialSubkey);
            this.pnlInitSubkey.Name = "pnlInitSubkey";
            this.toolTip2.SetToolTip(this.pnlInitSubkey, resources.GetString("pnlInitSubkey.ToolTip"));
            // 
            // chBxInitialSubkey
            // 
            resources.ApplyResources(this.chBxInitialSubkey, "chBxInitialSubkey");
            this.chBxInitialSubkey.Name = "chBxInitialSubkey";
            this.toolTip2.SetToolTip(this.chBxInitialSubkey, resources.GetString("chBxInitialSubkey.ToolTip"));
            this.chBxInitialSubkey.UseVisualStyleBackColor = true;
            // 
            // lblInitialSubkey
            // 
            resources.ApplyResources(this.lblInitialSubkey, "lblInitialSubkey");
            this.lblInitialSubkey.Name = "lblInitialSubkey";
            this.toolTip2.SetToolTip(this.lblInitialSubkey, resources.GetString("lblInitialSubkey.ToolTip"));
            // 
            // lblPercentNote
            // 
            resources.ApplyResources(this.lblPercentNote, "lblPercentNote");
            this.lblPercentNote.Name = "lblPercentNote";
            this.toolTip2.SetToolTip(this.lblPercentNote, resources.GetString("lblPercentNote.ToolTip"));
            // 
            // txtPercentOrDistance
            // 
            resources.ApplyResources(this.txtPercentOrDistance, "txtPercentOrDistance");
            this.txtPercentOrDistance.Name = "txtPercentOrDistance";
            this.toolTip2.SetToolTip(this.txtPercentOrDistance, resources.GetString("txtPercentOrDistance.ToolTip"));
            this.txtPercentOrDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(GarbeRa.UI.Utils.FunctionUtils.TextNumber_KeyPress);
            // 
            // lblPercent
            // 
            resources.ApplyResources(this.lblPercent, "lblPercent");
            this.lblPercent.Name = "lblPercent";
            this.toolTip2.SetToolTip(this.lblPercent, resources.GetString("lblPercent.ToolTip"));
            // 
            // cbxFuzzyJoinPattern
            // 
            resources.ApplyResources(this.cbxFuzzyJoinPattern, "cbxFuzzyJoinPattern");
            this.cbxFuzzyJoinPattern.FormattingEnabled = true;
            this.cbxFuzzyJoinPattern.Name = "cbxFuzzyJoinPattern";
            this.toolTip2.SetToolTip(this.cbxFuzzyJoinPattern, resources.GetString("cbxFuzzyJoinPattern.ToolTip"));
            this.cbxFuzzyJoinPattern.SelectedIndexChanged += new System.EventHandler(this.CbxFuzzyJoinPattern_SelectedIndexChanged);
            this.cbxFuzzyJoinPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblFuzzyJoinPattern
            // 
            resources.ApplyResources(this.lblFuzzyJoinPattern, "lblFuzzyJoinPattern");
            this.lblFuzzyJoinPattern.Name = "lblFuzzyJoinPattern";
            this.toolTip2.SetToolTip(this.lblFuzzyJoinPattern, resources.GetString("lblFuzzyJoinPattern.ToolTip"));
            // 
            // panel8
            // 
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Controls.Add(this.mivenorJoincbx);
            this.panel8.Controls.Add(this.panel12);
            this.panel8.Controls.Add(this.panel11);
            this.panel8.Controls.Add(this.panel10);
            this.panel8.Controls.Add(this.panel9);
            this.panel8.Name = "panel8";
            this.toolTip2.SetToolTip(this.panel8, resources.GetString("panel8.ToolTip"));
            // 
            // mivenorJoincbx
            // 
            resources.ApplyResources(this.mivenorJoincbx, "mivenorJoincbx");
            this.mivenorJoincbx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.mivenorJoincbx.FormattingEnabled = true;
            this.mivenorJoincbx.Name = "mivenorJoincbx";
            this.toolTip2.SetToolTip(this.mivenorJoincbx, resources.GetString("mivenorJoincbx.ToolTip"));
            // 
            // panel12
            // 
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Controls.Add(this.lblSecondTblName);
            this.panel12.Name = "panel12";
            this.toolTip2.SetToolTip(this.panel12, resources.GetString("panel12.ToolTip"));
            // 
            // panel11
            // 
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Controls.Add(this.lblPrimaryTableName);
            this.panel11.Name = "panel11";
            this.toolTip2.SetToolTip(this.panel11, resources.GetString("panel11.ToolTip"));
            // 
            // panel10
            // 
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Controls.Add(this.lblPrimaryTblName);
            this.panel10.Name = "panel10";
            this.toolTip2.SetToolTip(this.panel10, resources.GetString("panel10.ToolTip"));
            // 
            // lblPrimaryTblName
            // 
            resources.ApplyResources(this.lblPrimaryTblName, "lblPrimaryTblName");
            this.lblPrimaryTblName.Name = "lblPrimaryTblName";
            this.toolTip2.SetToolTip(this.lblPrimaryTblName, resources.GetString("lblPrimaryTblName.ToolTip"));
            // 
            // panel9
            // 
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            this.toolTip2.SetToolTip(this.panel9, resources.GetString("panel9.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pnlHeader);
            this.panel1.Controls.Add(this.pnlFooter);
            this.panel1.Name = "panel1";
            this.toolTip2.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.pnlContents);
            this.panel2.Controls.Add(this.panel8);
            this.panel2.Name = "panel2";
            this.toolTip2.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // JoinForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "JoinForm";
            this.toolTip2.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JoinForm_FormClosing);
            this.Load += new System.EventHandler(this.JoinForm_Load);
            this.Shown += new System.EventHandler(this.JoinForm_Shown);
            this.SizeChanged += new System.EventHandler(this.JoinForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlContents.ResumeLayout(false);
            this.pnlContents.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlFuzzyOption.ResumeLayout(false);
            this.pnlFuzzyOption.PerformLayout();
            this.pnlNGram.ResumeLayout(false);
            this.pnlNGram.PerformLayout();
            this.pnlInitSubkey.ResumeLayout(false);
            this.pnlInitSubkey.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Label lblTextCondition;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Panel pnlPrimaryTable;
        private System.Windows.Forms.Panel pnlSecondaryTable;
        private System.Windows.Forms.Panel pnlPrimaryTableOutput;
        private System.Windows.Forms.Panel pnlSecondaryTableOutput;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlContents;
        private System.Windows.Forms.Label lblSecondTblName;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.Label lblPrimaryTableName;
        private GarbeRa.UI.TalraRen.MIVENORCombobox mivenorCbxJoinType;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblPrimaryTblName;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private GarbeRa.UI.TalraRen.MIVENORJoinCombobox mivenorJoincbx;
        private System.Windows.Forms.Panel pnlFuzzyOption;
        private System.Windows.Forms.Label lblFuzzyJoinPattern;
        private System.Windows.Forms.ComboBox cbxFuzzyJoinPattern;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.TextBox txtPercentOrDistance;
        private System.Windows.Forms.Label lblPercentNote;
        private System.Windows.Forms.Label lblNGram;
        private System.Windows.Forms.TextBox txtNGram;
        private System.Windows.Forms.Label lblInitialSubkey;
        private System.Windows.Forms.CheckBox chBxInitialSubkey;
        private System.Windows.Forms.Panel pnlInitSubkey;
        private System.Windows.Forms.Panel pnlNGram;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox cbRemoveSpace;
    }
}
