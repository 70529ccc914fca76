using System.Drawing;
using System.Windows.Forms;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class SampleForm
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnConfirm;
        private MIVENORFileSelect mivenorFileSelect;
        private Label label2;
        private Label lblTableName;
        private LinkLabel lblHelp;
        private ToolTip toolTip;
        private Label kindsLbl;
        private Label selectionMethodLbl;
        private Label sampleTargetLbl;
        private GroupBox groupBox1;
        private Label param1Lbl;
        private Label param3Lbl;
        private Label param2Lbl;
        private Panel cutOffpnl;
        private Button calculateBtn;
        private ComboBox cbxSampleType;
        private ComboBox cbxTargetField;
        private ComboBox cbxSelectMethod;
        private TextBox txtSampleSize;
        private TextBox txtSeed;
        private TextBox txtPopulation;
        private Panel pnlScreen;
        private Panel pnlBody;
        private MIVENORTableInfoButton mivenorTableInfoButton1;
        private Panel pnlButton;
        private Panel pnlTitle;
        private Button btnSampleSizeDetermination;
        private Label param4Lbl;
        private TextBox txtSeedOrCutoffValue;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleForm));
            this.btnCancel = new Button();
            this.btnConfirm = new Button();
            this.mivenorFileSelect = new MIVENORFileSelect();
            this.label2 = new Label();
            this.lblTableName = new Label();
            this.lblHelp = new LinkLabel();
            this.toolTip = new ToolTip(this.components);
            this.cbxSelectMethod = new ComboBox();
            this.selectionMethodLbl = new Label();
            this.cbxTargetField = new ComboBox();
            this.sampleTargetLbl = new Label();
            this.cbxSampleType = new ComboBox();
            this.kindsLbl = new Label();
            this.groupBox1 = new GroupBox();
            this.txtSeedOrCutoffValue = new TextBox();
            this.param4Lbl = new Label();
            this.cutOffpnl = new Panel();
            this.calculateBtn = new Button();
            this.param3Lbl = new Label();
            this.txtPopulation = new TextBox();
            this.txtSeed = new TextBox();
            this.param2Lbl = new Label();
            this.txtSampleSize = new TextBox();
            this.param1Lbl = new Label();
            this.pnlScreen = new Panel();
            this.pnlBody = new Panel();
            this.mivenorTableInfoButton1 = new MIVENORTableInfoButton();
            this.pnlButton = new Panel();
            this.pnlTitle = new Panel();
            this.btnSampleSizeDetermination = new Button();
            this.groupBox1.SuspendLayout();
            this.cutOffpnl.SuspendLayout();
            this.pnlScreen.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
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
            this.btnConfirm.BackColor = Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(this.mivenorFileSelect, "mivenorFileSelect");
            this.mivenorFileSelect.ExportMode = false;
            this.mivenorFileSelect.FilePath = "";
            this.mivenorFileSelect.Mode = MIVENORFileSelect.SelectMode.SAVE;
            this.mivenorFileSelect.Name = "mivenorFileSelect";
            this.mivenorFileSelect.TypeFile = "";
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
            this.lblHelp.LinkColor = Color.Blue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.TabStop = true;
            this.lblHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LblHelp_LinkClicked);
            // 
            // cbxSelectMethod
            // 
            resources.ApplyResources(this.cbxSelectMethod, "cbxSelectMethod");
            this.cbxSelectMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSelectMethod.FormattingEnabled = true;
            this.cbxSelectMethod.Name = "cbxSelectMethod";
            this.cbxSelectMethod.TabStop = false;
            this.cbxSelectMethod.SelectedIndexChanged += new System.EventHandler(this.SelectMethodCbx_SelectedIndexChanged);
            // 
            // selectionMethodLbl
            // 
            resources.ApplyResources(this.selectionMethodLbl, "selectionMethodLbl");
            this.selectionMethodLbl.Name = "selectionMethodLbl";
            // 
            // cbxTargetField
            // 
            resources.ApplyResources(this.cbxTargetField, "cbxTargetField");
            this.cbxTargetField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxTargetField.FormattingEnabled = true;
            this.cbxTargetField.Name = "cbxTargetField";
            this.cbxTargetField.TabStop = false;
            // 
            // sampleTargetLbl
            // 
            resources.ApplyResources(this.sampleTargetLbl, "sampleTargetLbl");
            this.sampleTargetLbl.Name = "sampleTargetLbl";
            // 
            // cbxSampleType
            // 
            resources.ApplyResources(this.cbxSampleType, "cbxSampleType");
            this.cbxSampleType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSampleType.FormattingEnabled = true;
            this.cbxSampleType.Name = "cbxSampleType";
            this.cbxSampleType.TabStop = false;
            this.cbxSampleType.SelectedIndexChanged += new System.EventHandler(this.FieldKindsCbx_SelectedIndexChanged);
            // 
            // kindsLbl
            // 
            resources.ApplyResources(this.kindsLbl, "kindsLbl");
            this.kindsLbl.Name = "kindsLbl";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtSeedOrCutoffValue);
            this.groupBox1.Controls.Add(this.param4Lbl);
            this.groupBox1.Controls.Add(this.cutOffpnl);
            this.groupBox1.Controls.Add(this.txtSeed);
            this.groupBox1.Controls.Add(this.param2Lbl);
            this.groupBox1.Controls.Add(this.txtSampleSize);
            this.groupBox1.Controls.Add(this.param1Lbl);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtSeedOrCutoffValue
            // 
            resources.ApplyResources(this.txtSeedOrCutoffValue, "txtSeedOrCutoffValue");
            this.txtSeedOrCutoffValue.Name = "txtSeedOrCutoffValue";
            this.txtSeedOrCutoffValue.TabStop = false;
            this.txtSeedOrCutoffValue.KeyPress += new KeyPressEventHandler(FunctionUtils.TextNumber_KeyPress);
            // 
            // param4Lbl
            // 
            resources.ApplyResources(this.param4Lbl, "param4Lbl");
            this.param4Lbl.Name = "param4Lbl";
            // 
            // cutOffpnl
            // 
            resources.ApplyResources(this.cutOffpnl, "cutOffpnl");
            this.cutOffpnl.Controls.Add(this.calculateBtn);
            this.cutOffpnl.Controls.Add(this.param3Lbl);
            this.cutOffpnl.Controls.Add(this.txtPopulation);
            this.cutOffpnl.Name = "cutOffpnl";
            // 
            // calculateBtn
            // 
            resources.ApplyResources(this.calculateBtn, "calculateBtn");
            this.calculateBtn.Name = "calculateBtn";
            this.calculateBtn.UseVisualStyleBackColor = true;
            this.calculateBtn.Click += new System.EventHandler(this.CalculateBtn_Click);
            // 
            // param3Lbl
            // 
            resources.ApplyResources(this.param3Lbl, "param3Lbl");
            this.param3Lbl.Name = "param3Lbl";
            // 
            // txtPopulation
            // 
            resources.ApplyResources(this.txtPopulation, "txtPopulation");
            this.txtPopulation.Name = "txtPopulation";
            this.txtPopulation.TabStop = false;
            this.txtPopulation.KeyPress += new KeyPressEventHandler(FunctionUtils.TextNumber_KeyPress);
            // 
            // txtSeed
            // 
            resources.ApplyResources(this.txtSeed, "txtSeed");
            this.txtSeed.Name = "txtSeed";
            this.txtSeed.TabStop = false;
            this.txtSeed.KeyPress += new KeyPressEventHandler(FunctionUtils.TextNumber_KeyPress);
            // 
            // param2Lbl
            // 
            resources.ApplyResources(this.param2Lbl, "param2Lbl");
            this.param2Lbl.Name = "param2Lbl";
            // 
            // txtSampleSize
            // 
            resources.ApplyResources(this.txtSampleSize, "txtSampleSize");
            this.txtSampleSize.Name = "txtSampleSize";
            this.txtSampleSize.TabStop = false;
            this.txtSampleSize.KeyPress += new KeyPressEventHandler(FunctionUtils.TextNumber_KeyPress);
            // 
            // param1Lbl
            // 
            resources.ApplyResources(this.param1Lbl, "param1Lbl");
            this.param1Lbl.Name = "param1Lbl";
            // 
            // pnlScreen
            // 
            this.pnlScreen.Controls.Add(this.pnlBody);
            this.pnlScreen.Controls.Add(this.mivenorTableInfoButton1);
            this.pnlScreen.Controls.Add(this.pnlButton);
            this.pnlScreen.Controls.Add(this.pnlTitle);
            resources.ApplyResources(this.pnlScreen, "pnlScreen");
            this.pnlScreen.Name = "pnlScreen";
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Name = "pnlBody";
            // 
            // mivenorTableInfoButton1
            // 
            resources.ApplyResources(this.mivenorTableInfoButton1, "mivenorTableInfoButton1");
            this.mivenorTableInfoButton1.Columnlist = null;
            this.mivenorTableInfoButton1.FeatureForm = null;
            this.mivenorTableInfoButton1.IsUseAgeForm = false;
            this.mivenorTableInfoButton1.LabelName = null;
            this.mivenorTableInfoButton1.Name = "mivenorTableInfoButton1";
            this.mivenorTableInfoButton1.TableName = null;
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.mivenorFileSelect);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Controls.Add(this.btnConfirm);
            resources.ApplyResources(this.pnlButton, "pnlButton");
            this.pnlButton.Name = "pnlButton";
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.btnSampleSizeDetermination);
            this.pnlTitle.Controls.Add(this.selectionMethodLbl);
            this.pnlTitle.Controls.Add(this.cbxSelectMethod);
            this.pnlTitle.Controls.Add(this.sampleTargetLbl);
            this.pnlTitle.Controls.Add(this.lblHelp);
            this.pnlTitle.Controls.Add(this.lblTableName);
            this.pnlTitle.Controls.Add(this.cbxTargetField);
            this.pnlTitle.Controls.Add(this.label2);
            this.pnlTitle.Controls.Add(this.kindsLbl);
            this.pnlTitle.Controls.Add(this.cbxSampleType);
            resources.ApplyResources(this.pnlTitle, "pnlTitle");
            this.pnlTitle.Name = "pnlTitle";
            // 
            // btnSampleSizeDetermination
            // 
            resources.ApplyResources(this.btnSampleSizeDetermination, "btnSampleSizeDetermination");
            this.btnSampleSizeDetermination.Name = "btnSampleSizeDetermination";
            this.btnSampleSizeDetermination.UseVisualStyleBackColor = true;
            this.btnSampleSizeDetermination.Click += new System.EventHandler(this.BtnSampleSizeDetermination_Click);
            // 
            // SampleForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlScreen);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "SampleForm";
            this.FormClosing += new FormClosingEventHandler(this.SampleForm_FormClosing);
            this.Load += new System.EventHandler(this.SampleForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.cutOffpnl.ResumeLayout(false);
            this.cutOffpnl.PerformLayout();
            this.pnlScreen.ResumeLayout(false);
            this.pnlScreen.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
