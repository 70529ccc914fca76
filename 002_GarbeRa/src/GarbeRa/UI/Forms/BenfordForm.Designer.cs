namespace GarbeRa.UI.Forms
{
    partial class BenfordForm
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BenfordForm));
            this.label2 = new System.Windows.Forms.Label();
            this.lblTableName = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableSubtotalPnl = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbBound = new System.Windows.Forms.CheckBox();
            this.cbxDigits = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.lblType = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.label8 = new System.Windows.Forms.Label();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.mivenorOutputType = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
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
            this.panel2.Controls.Add(this.cbBound);
            this.panel2.Controls.Add(this.cbxDigits);
            this.panel2.Controls.Add(this.lblType);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // cbBound
            // 
            resources.ApplyResources(this.cbBound, "cbBound");
            this.cbBound.Name = "cbBound";
            this.cbBound.UseVisualStyleBackColor = true;
            this.cbBound.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            this.cbBound.Click += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // cbxDigits
            // 
            resources.ApplyResources(this.cbxDigits, "cbxDigits");
            this.cbxDigits.ChangeSelectedItemClick = null;
            this.cbxDigits.ChangeSelectedItemCommittedClick = null;
            this.cbxDigits.FontSizeComboBox = 9F;
            this.cbxDigits.FontSizeGroupBox = 9F;
            this.cbxDigits.GroupBoxName = "";
            this.cbxDigits.IsUseImage = false;
            this.cbxDigits.ItemHeightComboBox = 18;
            this.cbxDigits.Name = "cbxDigits";
            this.cbxDigits.SelectedIndex = -1;
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.mivenorTxtCondition);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.viewCalculateCondition);
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnConfirm);
            this.panel3.Controls.Add(this.mivenorFileSelect);
            this.panel3.Controls.Add(this.mivenorOutputType);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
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
            resources.ApplyResources(this.viewCalculateCondition, "viewCalculateCondition");
            this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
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
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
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
            // BenfordForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "BenfordForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BenfordForm_FormClosing);
            this.Load += new System.EventHandler(this.BenfordForm_Load);
            this.SizeChanged += new System.EventHandler(this.BenfordForm_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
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
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Panel tableSubtotalPnl;
        private TalraRen.MIVENORCombobox cbxDigits;
        private System.Windows.Forms.CheckBox cbBound;
        private System.Windows.Forms.Panel panel3;
        private TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private TalraRen.MIVENORFileSelect mivenorFileSelect;
        private TalraRen.CustomControl.MIVENOROutputType mivenorOutputType;
    }
}
