namespace GarbeRa.UI.Forms
{
    partial class SampleEvaluationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleEvaluationForm));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblTargetField = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.lblTableName = new System.Windows.Forms.Label();
            this.lblTableNameValue = new System.Windows.Forms.Label();
            this.lblSampleType = new System.Windows.Forms.Label();
            this.cbxSampleType = new System.Windows.Forms.ComboBox();
            this.cbxTargetField = new System.Windows.Forms.ComboBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlFallacyArea = new System.Windows.Forms.Panel();
            this.txtNumberOfError = new System.Windows.Forms.TextBox();
            this.lblNumberOfError = new System.Windows.Forms.Label();
            this.mivenorFallacyArea = new global::TalraRen.CustomControl.MIVENORSampling.MIVENORFallacyArea();
            this.calculateBtn = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblPercent = new System.Windows.Forms.Label();
            this.txtDegreeOfReliability = new System.Windows.Forms.TextBox();
            this.txtSampleSize = new System.Windows.Forms.TextBox();
            this.lblSampleSize = new System.Windows.Forms.Label();
            this.lblDegreeOfReliability = new System.Windows.Forms.Label();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlFallacyArea.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lblTargetField);
            this.panel5.Controls.Add(this.lblHelp);
            this.panel5.Controls.Add(this.lblTableName);
            this.panel5.Controls.Add(this.lblTableNameValue);
            this.panel5.Controls.Add(this.lblSampleType);
            this.panel5.Controls.Add(this.cbxSampleType);
            this.panel5.Controls.Add(this.cbxTargetField);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // lblTargetField
            // 
            resources.ApplyResources(this.lblTargetField, "lblTargetField");
            this.lblTargetField.Name = "lblTargetField";
            // 
            // lblHelp
            // 
            resources.ApplyResources(this.lblHelp, "lblHelp");
            this.lblHelp.LinkColor = System.Drawing.Color.Blue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.TabStop = true;
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblHelp_LinkClicked);
            // 
            // lblTableName
            // 
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.Name = "lblTableName";
            // 
            // lblTableNameValue
            // 
            resources.ApplyResources(this.lblTableNameValue, "lblTableNameValue");
            this.lblTableNameValue.Name = "lblTableNameValue";
            // 
            // lblSampleType
            // 
            resources.ApplyResources(this.lblSampleType, "lblSampleType");
            this.lblSampleType.Name = "lblSampleType";
            // 
            // cbxSampleType
            // 
            resources.ApplyResources(this.cbxSampleType, "cbxSampleType");
            this.cbxSampleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSampleType.FormattingEnabled = true;
            this.cbxSampleType.Name = "cbxSampleType";
            this.cbxSampleType.SelectedIndexChanged += new System.EventHandler(this.FieldKindsCbx_SelectedIndexChanged);
            // 
            // cbxTargetField
            // 
            resources.ApplyResources(this.cbxTargetField, "cbxTargetField");
            this.cbxTargetField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetField.FormattingEnabled = true;
            this.cbxTargetField.Name = "cbxTargetField";
            this.cbxTargetField.TabStop = false;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnCancel);
            this.panel6.Controls.Add(this.btnConfirm);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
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
            // panel4
            // 
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.pnlFallacyArea);
            this.groupBox1.Controls.Add(this.calculateBtn);
            this.groupBox1.Controls.Add(this.panel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pnlFallacyArea
            // 
            this.pnlFallacyArea.BackColor = System.Drawing.Color.White;
            this.pnlFallacyArea.Controls.Add(this.txtNumberOfError);
            this.pnlFallacyArea.Controls.Add(this.lblNumberOfError);
            this.pnlFallacyArea.Controls.Add(this.mivenorFallacyArea);
            resources.ApplyResources(this.pnlFallacyArea, "pnlFallacyArea");
            this.pnlFallacyArea.Name = "pnlFallacyArea";
            // 
            // txtNumberOfError
            // 
            resources.ApplyResources(this.txtNumberOfError, "txtNumberOfError");
            this.txtNumberOfError.Name = "txtNumberOfError";
            this.txtNumberOfError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(GarbeRa.UI.Utils.FunctionUtils.TextNumber_KeyPress);
            // 
            // lblNumberOfError
            // 
            resources.ApplyResources(this.lblNumberOfError, "lblNumberOfError");
            this.lblNumberOfError.BackColor = System.Drawing.Color.White;
            this.lblNumberOfError.Name = "lblNumberOfError";
            // 
            // mivenorFallacyArea
            // 
            this.mivenorFallacyArea.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.mivenorFallacyArea, "mivenorFallacyArea");
            this.mivenorFallacyArea.ListFallacyItems = ((System.Collections.Generic.Dictionary<int, GarbeRa.Services.Models.API.FallacyItemModel>)(resources.GetObject("mivenorFallacyArea.ListFallacyItems")));
            this.mivenorFallacyArea.Name = "mivenorFallacyArea";
            // 
            // calculateBtn
            // 
            resources.ApplyResources(this.calculateBtn, "calculateBtn");
            this.calculateBtn.Name = "calculateBtn";
            this.calculateBtn.UseVisualStyleBackColor = true;
            this.calculateBtn.Click += new System.EventHandler(this.CalculateBtn_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.lblPercent);
            this.panel2.Controls.Add(this.txtDegreeOfReliability);
            this.panel2.Controls.Add(this.txtSampleSize);
            this.panel2.Controls.Add(this.lblSampleSize);
            this.panel2.Controls.Add(this.lblDegreeOfReliability);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // lblPercent
            // 
            resources.ApplyResources(this.lblPercent, "lblPercent");
            this.lblPercent.Name = "lblPercent";
            // 
            // txtDegreeOfReliability
            // 
            resources.ApplyResources(this.txtDegreeOfReliability, "txtDegreeOfReliability");
            this.txtDegreeOfReliability.Name = "txtDegreeOfReliability";
            this.txtDegreeOfReliability.KeyPress += new System.Windows.Forms.KeyPressEventHandler(GarbeRa.UI.Utils.FunctionUtils.TextNumber_KeyPress);
            // 
            // txtSampleSize
            // 
            resources.ApplyResources(this.txtSampleSize, "txtSampleSize");
            this.txtSampleSize.Name = "txtSampleSize";
            this.txtSampleSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(GarbeRa.UI.Utils.FunctionUtils.TextNumber_KeyPress);
            // 
            // lblSampleSize
            // 
            resources.ApplyResources(this.lblSampleSize, "lblSampleSize");
            this.lblSampleSize.Name = "lblSampleSize";
            // 
            // lblDegreeOfReliability
            // 
            resources.ApplyResources(this.lblDegreeOfReliability, "lblDegreeOfReliability");
            this.lblDegreeOfReliability.Name = "lblDegreeOfReliability";
            // 
            // SampleEvaluationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SampleEvaluationForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SampleForm_FormClosing);
            this.Load += new System.EventHandler(this.SampleEvaluationForm_Load);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.pnlFallacyArea.ResumeLayout(false);
            this.pnlFallacyArea.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblTargetField;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.Label lblTableNameValue;
        private System.Windows.Forms.Label lblSampleType;
        private System.Windows.Forms.ComboBox cbxSampleType;
        private System.Windows.Forms.ComboBox cbxTargetField;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel pnlFallacyArea;
        private System.Windows.Forms.TextBox txtNumberOfError;
        private System.Windows.Forms.Label lblNumberOfError;
        private System.Windows.Forms.Button calculateBtn;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txtDegreeOfReliability;
        private System.Windows.Forms.TextBox txtSampleSize;
        private System.Windows.Forms.Label lblSampleSize;
        private System.Windows.Forms.Label lblDegreeOfReliability;
        private global::TalraRen.CustomControl.MIVENORSampling.MIVENORFallacyArea mivenorFallacyArea;
        private System.Windows.Forms.Label lblPercent;
    }
}
