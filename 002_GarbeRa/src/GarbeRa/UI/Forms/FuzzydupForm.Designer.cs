using System.ComponentModel;
using System.Windows.Forms;

namespace GarbeRa.UI.Forms
{
    partial class FuzzydupForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuzzydupForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlContents = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelSubtotal = new System.Windows.Forms.Panel();
            this.panelFuzzydup = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtResultSize = new System.Windows.Forms.TextBox();
            this.txtDiffp = new System.Windows.Forms.TextBox();
            this.cbIncludeExactDuplicates = new System.Windows.Forms.CheckBox();
            this.cbResultSize = new System.Windows.Forms.CheckBox();
            this.cbPercentOfDiff = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtLevdistance = new System.Windows.Forms.TextBox();
            this.lblLimit = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblTableName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.pnlContents.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlContents);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // pnlContents
            // 
            this.pnlContents.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.pnlContents, "pnlContents");
            this.pnlContents.Name = "pnlContents";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelSubtotal, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelFuzzydup, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelSubtotal
            // 
            resources.ApplyResources(this.panelSubtotal, "panelSubtotal");
            this.panelSubtotal.Name = "panelSubtotal";
            // 
            // panelFuzzydup
            // 
            resources.ApplyResources(this.panelFuzzydup, "panelFuzzydup");
            this.panelFuzzydup.Name = "panelFuzzydup";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.txtResultSize);
            this.groupBox1.Controls.Add(this.txtDiffp);
            this.groupBox1.Controls.Add(this.cbIncludeExactDuplicates);
            this.groupBox1.Controls.Add(this.cbResultSize);
            this.groupBox1.Controls.Add(this.cbPercentOfDiff);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtResultSize
            // 
            resources.ApplyResources(this.txtResultSize, "txtResultSize");
            this.txtResultSize.Name = "txtResultSize";
            // 
            // txtDiffp
            // 
            resources.ApplyResources(this.txtDiffp, "txtDiffp");
            this.txtDiffp.Name = "txtDiffp";
            // 
            // cbIncludeExactDuplicates
            // 
            resources.ApplyResources(this.cbIncludeExactDuplicates, "cbIncludeExactDuplicates");
            this.cbIncludeExactDuplicates.Name = "cbIncludeExactDuplicates";
            this.cbIncludeExactDuplicates.UseVisualStyleBackColor = true;
            // 
            // cbResultSize
            // 
            resources.ApplyResources(this.cbResultSize, "cbResultSize");
            this.cbResultSize.Name = "cbResultSize";
            this.cbResultSize.UseVisualStyleBackColor = true;
            // 
            // cbPercentOfDiff
            // 
            resources.ApplyResources(this.cbPercentOfDiff, "cbPercentOfDiff");
            this.cbPercentOfDiff.Name = "cbPercentOfDiff";
            this.cbPercentOfDiff.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtLevdistance);
            this.panel3.Controls.Add(this.lblLimit);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // txtLevdistance
            // 
            resources.ApplyResources(this.txtLevdistance, "txtLevdistance");
            this.txtLevdistance.Name = "txtLevdistance";
            // 
            // lblLimit
            // 
            resources.ApplyResources(this.lblLimit, "lblLimit");
            this.lblLimit.Name = "lblLimit";
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.panel3);
            this.pnlHeader.Controls.Add(this.lblTableName);
            this.pnlHeader.Controls.Add(this.label1);
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.Name = "pnlHeader";
            // 
            // lblTableName
            // 
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.Name = "lblTableName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.groupBox1);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.label8);
            this.pnlFooter.Controls.Add(this.btnConfirm);
            this.pnlFooter.Controls.Add(this.viewCalculateCondition);
            this.pnlFooter.Controls.Add(this.mivenorTxtCondition);
            this.pnlFooter.Controls.Add(this.mivenorFileSelect);
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Name = "pnlFooter";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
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
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pnlHeader);
            this.panel1.Controls.Add(this.pnlFooter);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // FuzzydupForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FuzzydupForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FuzzydupForm_FormClosing);
            this.Load += new System.EventHandler(this.FuzzydupForm_Load);
            this.SizeChanged += new System.EventHandler(this.FuzzydupForm_SizeChanged);
            this.panel2.ResumeLayout(false);
            this.pnlContents.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CheckBox cbIsCalculateMinMaxAve;

        private CheckBox cbIsCalculatePercentOfCases;

        private CheckBox cbIsCalculateMedianMode;

        private CheckBox cbIsCalculateDevPercent;

        private LinkLabel lblHelp;
        private Panel panelOther;
        private Panel panel2;
        private Panel pnlContents;
        private GroupBox groupBox1;
        private TextBox txtResultSize;
        private ToolTip toolTip;
        private TextBox txtDiffp;
        private CheckBox cbIncludeExactDuplicates;
        private CheckBox cbResultSize;
        private CheckBox cbPercentOfDiff;
        private Panel panel3;
        private Label lblLimit;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panelFuzzydup;
        private Panel panelSubtotal;
        private Label lblTableName;
        private Label label1;
        private Label label3;
        private Panel pnlFooter;
        private Button btnCancel;
        private Label label8;
        private Button btnConfirm;
        private PictureBox viewCalculateCondition;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private Panel panel1;
        private TextBox txtLevdistance;
        internal Panel pnlHeader;
    }
}
