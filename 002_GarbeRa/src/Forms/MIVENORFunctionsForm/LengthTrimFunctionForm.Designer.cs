namespace Forms.MIVENORFunctionsForm
{
    partial class LengthTrimFunctionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LengthTrimFunctionForm));
            this.groupBoxOption = new System.Windows.Forms.GroupBox();
            this.cbx2 = new System.Windows.Forms.ComboBox();
            this.cbx1 = new System.Windows.Forms.ComboBox();
            this.lblExplain2 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lblExplain1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lbl2 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lbl1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.lblOther = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.groupBoxOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxOption
            // 
            resources.ApplyResources(this.groupBoxOption, "groupBoxOption");
            this.groupBoxOption.Controls.Add(this.cbx2);
            this.groupBoxOption.Controls.Add(this.cbx1);
            this.groupBoxOption.Controls.Add(this.lblExplain2);
            this.groupBoxOption.Controls.Add(this.lblExplain1);
            this.groupBoxOption.Controls.Add(this.lbl2);
            this.groupBoxOption.Controls.Add(this.lbl1);
            this.groupBoxOption.Name = "groupBoxOption";
            this.groupBoxOption.TabStop = false;
            // 
            // cbx2
            // 
            this.cbx2.FormattingEnabled = true;
            this.cbx2.Items.AddRange(new object[] {
            resources.GetString("cbx2.Items"),
            resources.GetString("cbx2.Items1"),
            resources.GetString("cbx2.Items2")});
            resources.ApplyResources(this.cbx2, "cbx2");
            this.cbx2.Name = "cbx2";
            // 
            // cbx1
            // 
            this.cbx1.FormattingEnabled = true;
            this.cbx1.Items.AddRange(new object[] {
            resources.GetString("cbx1.Items"),
            resources.GetString("cbx1.Items1")});
            resources.ApplyResources(this.cbx1, "cbx1");
            this.cbx1.Name = "cbx1";
            // 
            // lblExplain2
            // 
            resources.ApplyResources(this.lblExplain2, "lblExplain2");
            this.lblExplain2.ColorBoder = System.Drawing.Color.Empty;
            this.lblExplain2.Name = "lblExplain2";
            // 
            // lblExplain1
            // 
            resources.ApplyResources(this.lblExplain1, "lblExplain1");
            this.lblExplain1.ColorBoder = System.Drawing.Color.Empty;
            this.lblExplain1.Name = "lblExplain1";
            // 
            // lbl2
            // 
            resources.ApplyResources(this.lbl2, "lbl2");
            this.lbl2.ColorBoder = System.Drawing.Color.Empty;
            this.lbl2.Name = "lbl2";
            // 
            // lbl1
            // 
            resources.ApplyResources(this.lbl1, "lbl1");
            this.lbl1.ColorBoder = System.Drawing.Color.Empty;
            this.lbl1.Name = "lbl1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // lblOther
            // 
            resources.ApplyResources(this.lblOther, "lblOther");
            this.lblOther.ColorBoder = System.Drawing.Color.Empty;
            this.lblOther.Name = "lblOther";
            // 
            // LengthTrimFunctionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblOther);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.groupBoxOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LengthTrimFunctionForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindFunctionForm_FormClosing);
            this.Load += new System.EventHandler(this.LengthFunctionForm_Load);
            this.SizeChanged += new System.EventHandler(this.FindFunctionForm_SizeChanged);
            this.groupBoxOption.ResumeLayout(false);
            this.groupBoxOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBoxOption;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain2;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl2;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblOther;
        private System.Windows.Forms.ComboBox cbx2;
        private System.Windows.Forms.ComboBox cbx1;
    }
}
