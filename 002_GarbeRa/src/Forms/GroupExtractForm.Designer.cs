namespace Forms
{
    partial class GroupExtractForm
    {
        /// <summary>
        /// 設計工具に必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を入力し、その他の場合は false を入力します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナーサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupExtractForm));
            this.pnlBody = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupKeyPnl = new System.Windows.Forms.Panel();
            this.extractFieldsPnl = new System.Windows.Forms.Panel();
            this.mivenorTableInfoButton1 = new GarbeRa.UI.TalraRen.MIVENORTableInfoButton();
            this.pnlScreen = new System.Windows.Forms.Panel();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbOriginTableName = new System.Windows.Forms.CheckBox();
            this.txtTableOutput = new System.Windows.Forms.TextBox();
            this.lblTableOuput = new System.Windows.Forms.Label();
            this.txtCreateFolder = new System.Windows.Forms.TextBox();
            this.createFolderField = new System.Windows.Forms.RadioButton();
            this.notCreateFolderField = new System.Windows.Forms.RadioButton();
            this.lblCreateFolder = new System.Windows.Forms.Label();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.iconExpressionBuilder = new System.Windows.Forms.PictureBox();
            this.lblCondition = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.txtRecordCountValue = new System.Windows.Forms.TextBox();
            this.recordCountValueLbl = new System.Windows.Forms.Label();
            this.groupKeyLbl = new System.Windows.Forms.Label();
            this.cbxGroupKey = new System.Windows.Forms.ComboBox();
            this.nameLbl = new System.Windows.Forms.Label();
            this.tableNameLbl = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlBody.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlScreen.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconExpressionBuilder)).BeginInit();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Controls.Add(this.tableLayoutPanel1);
            this.pnlBody.Name = "pnlBody";
            this.toolTip.SetToolTip(this.pnlBody, resources.GetString("pnlBody.ToolTip"));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupKeyPnl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.extractFieldsPnl, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.toolTip.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
            // 
            // groupKeyPnl
            // 
            resources.ApplyResources(this.groupKeyPnl, "groupKeyPnl");
            this.groupKeyPnl.Name = "groupKeyPnl";
            this.toolTip.SetToolTip(this.groupKeyPnl, resources.GetString("groupKeyPnl.ToolTip"));
            // 
            // extractFieldsPnl
            // 
            resources.ApplyResources(this.extractFieldsPnl, "extractFieldsPnl");
            this.extractFieldsPnl.Name = "extractFieldsPnl";
            this.toolTip.SetToolTip(this.extractFieldsPnl, resources.GetString("extractFieldsPnl.ToolTip"));
            // 
            // mivenorTableInfoButton1
            // 
            resources.ApplyResources(this.mivenorTableInfoButton1, "mivenorTableInfoButton1");
            this.mivenorTableInfoButton1.Columnlist = null;
            this.mivenorTableInfoButton1.FeatureForm = null;
            this.mivenorTableInfoButton1.IsChangeBackColor = false;
            this.mivenorTableInfoButton1.IsUseAgeForm = false;
            this.mivenorTableInfoButton1.LabelName = null;
            this.mivenorTableInfoButton1.Name = "mivenorTableInfoButton1";
            this.mivenorTableInfoButton1.TableName = null;
            this.toolTip.SetToolTip(this.mivenorTableInfoButton1, resources.GetString("mivenorTableInfoButton1.ToolTip"));
            // 
            // pnlScreen
            // 
            resources.ApplyResources(this.pnlScreen, "pnlScreen");
            this.pnlScreen.Controls.Add(this.pnlBody);
            this.pnlScreen.Controls.Add(this.mivenorTableInfoButton1);
            this.pnlScreen.Controls.Add(this.pnlButton);
            this.pnlScreen.Controls.Add(this.pnlTitle);
            this.pnlScreen.Name = "pnlScreen";
            this.toolTip.SetToolTip(this.pnlScreen, resources.GetString("pnlScreen.ToolTip"));
            // 
            // pnlButton
            // 
            resources.ApplyResources(this.pnlButton, "pnlButton");
            this.pnlButton.Controls.Add(this.panel1);
            this.pnlButton.Controls.Add(this.txtTableOutput);
            this.pnlButton.Controls.Add(this.lblTableOuput);
            this.pnlButton.Controls.Add(this.txtCreateFolder);
            this.pnlButton.Controls.Add(this.createFolderField);
            this.pnlButton.Controls.Add(this.notCreateFolderField);
            this.pnlButton.Controls.Add(this.lblCreateFolder);
            this.pnlButton.Controls.Add(this.mivenorTxtCondition);
            this.pnlButton.Controls.Add(this.iconExpressionBuilder);
            this.pnlButton.Controls.Add(this.lblCondition);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Controls.Add(this.btnConfirm);
            this.pnlButton.Name = "pnlButton";
            this.toolTip.SetToolTip(this.pnlButton, resources.GetString("pnlButton.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.cbOriginTableName);
            this.panel1.Name = "panel1";
            this.toolTip.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // cbOriginTableName
            // 
            resources.ApplyResources(this.cbOriginTableName, "cbOriginTableName");
            this.cbOriginTableName.Name = "cbOriginTableName";
            this.toolTip.SetToolTip(this.cbOriginTableName, resources.GetString("cbOriginTableName.ToolTip"));
            this.cbOriginTableName.UseVisualStyleBackColor = true;
            this.cbOriginTableName.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // txtTableOutput
            // 
            resources.ApplyResources(this.txtTableOutput, "txtTableOutput");
            this.txtTableOutput.Name = "txtTableOutput";
            this.toolTip.SetToolTip(this.txtTableOutput, resources.GetString("txtTableOutput.ToolTip"));
            // 
            // lblTableOuput
            // 
            resources.ApplyResources(this.lblTableOuput, "lblTableOuput");
            this.lblTableOuput.Name = "lblTableOuput";
            this.toolTip.SetToolTip(this.lblTableOuput, resources.GetString("lblTableOuput.ToolTip"));
            // 
            // txtCreateFolder
            // 
            resources.ApplyResources(this.txtCreateFolder, "txtCreateFolder");
            this.txtCreateFolder.Name = "txtCreateFolder";
            this.toolTip.SetToolTip(this.txtCreateFolder, resources.GetString("txtCreateFolder.ToolTip"));
            // 
            // createFolderField
            // 
            resources.ApplyResources(this.createFolderField, "createFolderField");
            this.createFolderField.Checked = true;
            this.createFolderField.Name = "createFolderField";
            this.createFolderField.TabStop = true;
            this.toolTip.SetToolTip(this.createFolderField, resources.GetString("createFolderField.ToolTip"));
            this.createFolderField.UseVisualStyleBackColor = true;
            this.createFolderField.CheckedChanged += new System.EventHandler(this.RadioButtonCreateFolder_CheckedChanged);
            // 
            // notCreateFolderField
            // 
            resources.ApplyResources(this.notCreateFolderField, "notCreateFolderField");
            this.notCreateFolderField.Name = "notCreateFolderField";
            this.toolTip.SetToolTip(this.notCreateFolderField, resources.GetString("notCreateFolderField.ToolTip"));
            this.notCreateFolderField.UseVisualStyleBackColor = true;
            this.notCreateFolderField.CheckedChanged += new System.EventHandler(this.RadioButtonCreateFolder_CheckedChanged);
            // 
            // lblCreateFolder
            // 
            resources.ApplyResources(this.lblCreateFolder, "lblCreateFolder");
            this.lblCreateFolder.Name = "lblCreateFolder";
            this.toolTip.SetToolTip(this.lblCreateFolder, resources.GetString("lblCreateFolder.ToolTip"));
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
            this.toolTip.SetToolTip(this.mivenorTxtCondition, resources.GetString("mivenorTxtCondition.ToolTip"));
            this.mivenorTxtCondition.TypeOfTextbox = GarbeRa.UI.Utils.AppConstant.TypeTextBox.String;
            this.mivenorTxtCondition.Value = "";
            // 
            // iconExpressionBuilder
            // 
            resources.ApplyResources(this.iconExpressionBuilder, "iconExpressionBuilder");
            this.iconExpressionBuilder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iconExpressionBuilder.Name = "iconExpressionBuilder";
            this.iconExpressionBuilder.TabStop = false;
            this.toolTip.SetToolTip(this.iconExpressionBuilder, resources.GetString("iconExpressionBuilder.ToolTip"));
            this.iconExpressionBuilder.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
            // 
            // lblCondition
            // 
            resources.ApplyResources(this.lblCondition, "lblCondition");
            this.lblCondition.Name = "lblCondition";
            this.toolTip.SetToolTip(this.lblCondition, resources.GetString("lblCondition.ToolTip"));
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.toolTip.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.toolTip.SetToolTip(this.btnConfirm, resources.GetString("btnConfirm.ToolTip"));
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // pnlTitle
            // 
            resources.ApplyResources(this.pnlTitle, "pnlTitle");
            this.pnlTitle.Controls.Add(this.txtRecordCountValue);
            this.pnlTitle.Controls.Add(this.recordCountValueLbl);
            this.pnlTitle.Controls.Add(this.groupKeyLbl);
            this.pnlTitle.Controls.Add(this.cbxGroupKey);
            this.pnlTitle.Controls.Add(this.nameLbl);
            this.pnlTitle.Controls.Add(this.tableNameLbl);
            this.pnlTitle.Controls.Add(this.lblHelp);
            this.pnlTitle.Name = "pnlTitle";
            this.toolTip.SetToolTip(this.pnlTitle, resources.GetString("pnlTitle.ToolTip"));
            // 
            // txtRecordCountValue
            // 
            resources.ApplyResources(this.txtRecordCountValue, "txtRecordCountValue");
            this.txtRecordCountValue.Name = "txtRecordCountValue";
            this.txtRecordCountValue.TabStop = false;
            this.toolTip.SetToolTip(this.txtRecordCountValue, resources.GetString("txtRecordCountValue.ToolTip"));
            // 
            // recordCountValueLbl
            // 
            resources.ApplyResources(this.recordCountValueLbl, "recordCountValueLbl");
            this.recordCountValueLbl.Name = "recordCountValueLbl";
            this.toolTip.SetToolTip(this.recordCountValueLbl, resources.GetString("recordCountValueLbl.ToolTip"));
            // 
            // groupKeyLbl
            // 
            resources.ApplyResources(this.groupKeyLbl, "groupKeyLbl");
            this.groupKeyLbl.Name = "groupKeyLbl";
            this.toolTip.SetToolTip(this.groupKeyLbl, resources.GetString("groupKeyLbl.ToolTip"));
            // 
            // cbxGroupKey
            // 
            resources.ApplyResources(this.cbxGroupKey, "cbxGroupKey");
            this.cbxGroupKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGroupKey.FormattingEnabled = true;
            this.cbxGroupKey.Name = "cbxGroupKey";
            this.cbxGroupKey.TabStop = false;
            this.toolTip.SetToolTip(this.cbxGroupKey, resources.GetString("cbxGroupKey.ToolTip"));
            this.cbxGroupKey.SelectedIndexChanged += new System.EventHandler(this.CbxGroupKey_SelectedIndexChanged);
            // 
            // nameLbl
            // 
            resources.ApplyResources(this.nameLbl, "nameLbl");
            this.nameLbl.Name = "nameLbl";
            this.toolTip.SetToolTip(this.nameLbl, resources.GetString("nameLbl.ToolTip"));
            // 
            // tableNameLbl
            // 
            resources.ApplyResources(this.tableNameLbl, "tableNameLbl");
            this.tableNameLbl.Name = "tableNameLbl";
            this.toolTip.SetToolTip(this.tableNameLbl, resources.GetString("tableNameLbl.ToolTip"));
            // 
            // lblHelp
            // 
            resources.ApplyResources(this.lblHelp, "lblHelp");
            this.lblHelp.LinkColor = System.Drawing.Color.Blue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.TabStop = true;
            this.toolTip.SetToolTip(this.lblHelp, resources.GetString("lblHelp.ToolTip"));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlScreen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "GroupExtractForm";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GroupExtractForm_FormClosing);
            this.Load += new System.EventHandler(this.GroupExtractForm_Load);
            this.pnlBody.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlScreen.ResumeLayout(false);
            this.pnlScreen.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.pnlButton.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iconExpressionBuilder)).EndInit();
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.TextBox txtSeedOrCutoffValue;
        private System.Windows.Forms.Button calculateBtn;
        private GarbeRa.UI.TalraRen.MIVENORTableInfoButton mivenorTableInfoButton1;
        private System.Windows.Forms.Panel pnlScreen;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox txtRecordCountValue;
        private System.Windows.Forms.Label recordCountValueLbl;
        private System.Windows.Forms.Label groupKeyLbl;
        private System.Windows.Forms.ComboBox cbxGroupKey;
        private System.Windows.Forms.Label nameLbl;
        private System.Windows.Forms.Label tableNameLbl;
        private System.Windows.Forms.RadioButton createFolderField;
        private System.Windows.Forms.RadioButton notCreateFolderField;
        private System.Windows.Forms.Label lblCreateFolder;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.PictureBox iconExpressionBuilder;
        private System.Windows.Forms.Label lblCondition;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel groupKeyPnl;
        private System.Windows.Forms.Panel extractFieldsPnl;
        private System.Windows.Forms.TextBox txtCreateFolder;
        private System.Windows.Forms.Label lblTableOuput;
        private System.Windows.Forms.TextBox txtTableOutput;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbOriginTableName;
    }
}
