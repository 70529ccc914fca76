namespace GarbeRa.UI.Forms
{
    partial class SampleSizeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCanculate;
        private System.Windows.Forms.Button btnApplication;
        private System.Windows.Forms.Label lblKinds;
        private System.Windows.Forms.Label lblKindValue;
        private System.Windows.Forms.LinkLabel lblHelp;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label param1Lbl;
        private System.Windows.Forms.Label param3Lbl;
        private System.Windows.Forms.Label param2Lbl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button calculateBtn;
        private System.Windows.Forms.Label param4Lbl;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblResult3;
        private System.Windows.Forms.Label lblResult2;
        private System.Windows.Forms.Label lblResult1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label txtResultSampleSize;
        private System.Windows.Forms.Label txtResultIntervalValue;
        private System.Windows.Forms.Label txtResultAllowError;
        private System.Windows.Forms.TextBox txtDegreeOfReliability;
        private System.Windows.Forms.TextBox txtPopulation;
        private System.Windows.Forms.TextBox txtAllowableErrorAmount;
        private System.Windows.Forms.TextBox txtExpectedErrorAmount;
        private System.Windows.Forms.Label lblPercent2;
        private System.Windows.Forms.Label lblPercent1;
        private System.Windows.Forms.Label lblPercent3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Panel pblButton;
        private System.Windows.Forms.Panel pnlCalculate;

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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleSizeForm));
            btnCanculate = new System.Windows.Forms.Button();
            btnApplication = new System.Windows.Forms.Button();
            lblKinds = new System.Windows.Forms.Label();
            lblKindValue = new System.Windows.Forms.Label();
            lblHelp = new System.Windows.Forms.LinkLabel();
            toolTip = new System.Windows.Forms.ToolTip(components);
            groupBox1 = new System.Windows.Forms.GroupBox();
            lblPercent3 = new System.Windows.Forms.Label();
            lblPercent2 = new System.Windows.Forms.Label();
            lblPercent1 = new System.Windows.Forms.Label();
            txtExpectedErrorAmount = new System.Windows.Forms.TextBox();
            param4Lbl = new System.Windows.Forms.Label();
            calculateBtn = new System.Windows.Forms.Button();
            param3Lbl = new System.Windows.Forms.Label();
            txtPopulation = new System.Windows.Forms.TextBox();
            txtAllowableErrorAmount = new System.Windows.Forms.TextBox();
            param2Lbl = new System.Windows.Forms.Label();
            txtDegreeOfReliability = new System.Windows.Forms.TextBox();
            param1Lbl = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            groupBox2 = new System.Windows.Forms.GroupBox();
            txtResultSampleSize = new System.Windows.Forms.Label();
            txtResultIntervalValue = new System.Windows.Forms.Label();
            txtResultAllowError = new System.Windows.Forms.Label();
            lblResult3 = new System.Windows.Forms.Label();
            lblResult2 = new System.Windows.Forms.Label();
            lblResult1 = new System.Windows.Forms.Label();
            btnCancel = new System.Windows.Forms.Button();
            panel2 = new System.Windows.Forms.Panel();
            pnlCalculate = new System.Windows.Forms.Panel();
            pblButton = new System.Windows.Forms.Panel();
            pnlTitle = new System.Windows.Forms.Panel();
            groupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox2.SuspendLayout();
            panel2.SuspendLayout();
            pnlCalculate.SuspendLayout();
            pblButton.SuspendLayout();
            pnlTitle.SuspendLayout();
            SuspendLayout();
            // 
            // btnCanculate
            // 
            resources.ApplyResources(btnCanculate, "btnCanculate");
            btnCanculate.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnCanculate.ForeColor = System.Drawing.Color.White;
            btnCanculate.Name = "btnCanculate";
            btnCanculate.UseVisualStyleBackColor = false;
            btnCanculate.Click += BtnCanculate_Click;
            // 
            // btnApplication
            // 
            resources.ApplyResources(btnApplication, "btnApplication");
            btnApplication.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnApplication.ForeColor = System.Drawing.Color.White;
            btnApplication.Name = "btnApplication";
            btnApplication.UseVisualStyleBackColor = false;
            btnApplication.Click += BtnApplication_Click;
            // 
            // lblKinds
            // 
            resources.ApplyResources(lblKinds, "lblKinds");
            lblKinds.Name = "lblKinds";
            // 
            // lblKindValue
            // 
            resources.ApplyResources(lblKindValue, "lblKindValue");
            lblKindValue.Name = "lblKindValue";
            // 
            // lblHelp
            // 
            resources.ApplyResources(lblHelp, "lblHelp");
            lblHelp.LinkColor = System.Drawing.Color.Blue;
            lblHelp.Name = "lblHelp";
            lblHelp.TabStop = true;
            lblHelp.LinkClicked += LblHelp_LinkClicked;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(lblPercent3);
            groupBox1.Controls.Add(lblPercent2);
            groupBox1.Controls.Add(lblPercent1);
            groupBox1.Controls.Add(txtExpectedErrorAmount);
            groupBox1.Controls.Add(param4Lbl);
            groupBox1.Controls.Add(calculateBtn);
            groupBox1.Controls.Add(param3Lbl);
            groupBox1.Controls.Add(txtPopulation);
            groupBox1.Controls.Add(txtAllowableErrorAmount);
            groupBox1.Controls.Add(param2Lbl);
            groupBox1.Controls.Add(txtDegreeOfReliability);
            groupBox1.Controls.Add(param1Lbl);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // lblPercent3
            // 
            resources.ApplyResources(lblPercent3, "lblPercent3");
            lblPercent3.Name = "lblPercent3";
            // 
            // lblPercent2
            // 
            resources.ApplyResources(lblPercent2, "lblPercent2");
            lblPercent2.Name = "lblPercent2";
            // 
            // lblPercent1
            // 
            resources.ApplyResources(lblPercent1, "lblPercent1");
            lblPercent1.Name = "lblPercent1";
            // 
            // txtExpectedErrorAmount
            // 
            resources.ApplyResources(txtExpectedErrorAmount, "txtExpectedErrorAmount");
            txtExpectedErrorAmount.Name = "txtExpectedErrorAmount";
            txtExpectedErrorAmount.KeyPress += Utils.FunctionUtils.TextNumber_KeyPress;
            // 
            // param4Lbl
            // 
            resources.ApplyResources(param4Lbl, "param4Lbl");
            param4Lbl.Name = "param4Lbl";
            // 
            // calculateBtn
            // 
            resources.ApplyResources(calculateBtn, "calculateBtn");
            calculateBtn.Name = "calculateBtn";
            calculateBtn.UseVisualStyleBackColor = true;
            calculateBtn.Click += CalculateBtn_Click;
            // 
            // param3Lbl
            // 
            resources.ApplyResources(param3Lbl, "param3Lbl");
            param3Lbl.Name = "param3Lbl";
            // 
            // txtPopulation
            // 
            resources.ApplyResources(txtPopulation, "txtPopulation");
            txtPopulation.Name = "txtPopulation";
            txtPopulation.KeyPress += Utils.FunctionUtils.TextNumber_KeyPress;
            // 
            // txtAllowableErrorAmount
            // 
            resources.ApplyResources(txtAllowableErrorAmount, "txtAllowableErrorAmount");
            txtAllowableErrorAmount.Name = "txtAllowableErrorAmount";
            txtAllowableErrorAmount.KeyPress += Utils.FunctionUtils.TextNumber_KeyPress;
            // 
            // param2Lbl
            // 
            resources.ApplyResources(param2Lbl, "param2Lbl");
            param2Lbl.Name = "param2Lbl";
            // 
            // txtDegreeOfReliability
            // 
            resources.ApplyResources(txtDegreeOfReliability, "txtDegreeOfReliability");
            txtDegreeOfReliability.Name = "txtDegreeOfReliability";
            txtDegreeOfReliability.KeyPress += Utils.FunctionUtils.TextNumber_KeyPress;
            // 
            // param1Lbl
            // 
            resources.ApplyResources(param1Lbl, "param1Lbl");
            param1Lbl.Name = "param1Lbl";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(groupBox2, 0, 0);
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(txtResultSampleSize);
            groupBox2.Controls.Add(txtResultIntervalValue);
            groupBox2.Controls.Add(txtResultAllowError);
            groupBox2.Controls.Add(lblResult3);
            groupBox2.Controls.Add(lblResult2);
            groupBox2.Controls.Add(lblResult1);
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // txtResultSampleSize
            // 
            resources.ApplyResources(txtResultSampleSize, "txtResultSampleSize");
            txtResultSampleSize.Name = "txtResultSampleSize";
            // 
            // txtResultIntervalValue
            // 
            resources.ApplyResources(txtResultIntervalValue, "txtResultIntervalValue");
            txtResultIntervalValue.Name = "txtResultIntervalValue";
            // 
            // txtResultAllowError
            // 
            resources.ApplyResources(txtResultAllowError, "txtResultAllowError");
            txtResultAllowError.Name = "txtResultAllowError";
            // 
            // lblResult3
            // 
            resources.ApplyResources(lblResult3, "lblResult3");
            lblResult3.Name = "lblResult3";
            // 
            // lblResult2
            // 
            resources.ApplyResources(lblResult2, "lblResult2");
            lblResult2.Name = "lblResult2";
            // 
            // lblResult1
            // 
            resources.ApplyResources(lblResult1, "lblResult1");
            lblResult1.Name = "lblResult1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(pnlCalculate);
            panel2.Controls.Add(pblButton);
            panel2.Controls.Add(pnlTitle);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // pnlCalculate
            // 
            pnlCalculate.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(pnlCalculate, "pnlCalculate");
            pnlCalculate.Name = "pnlCalculate";
            // 
            // pblButton
            // 
            pblButton.Controls.Add(btnCancel);
            pblButton.Controls.Add(btnApplication);
            pblButton.Controls.Add(btnCanculate);
            resources.ApplyResources(pblButton, "pblButton");
            pblButton.Name = "pblButton";
            // 
            // pnlTitle
            // 
            pnlTitle.Controls.Add(lblKindValue);
            pnlTitle.Controls.Add(lblKinds);
            pnlTitle.Controls.Add(lblHelp);
            resources.ApplyResources(pnlTitle, "pnlTitle");
            pnlTitle.Name = "pnlTitle";
            // 
            // SampleSizeForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panel2);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "SampleSizeForm";
            FormClosing += SampleSizeForm_FormClosing;
            Load += SampleSizeForm_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            panel2.ResumeLayout(false);
            pnlCalculate.ResumeLayout(false);
            pblButton.ResumeLayout(false);
            pnlTitle.ResumeLayout(false);
            pnlTitle.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
