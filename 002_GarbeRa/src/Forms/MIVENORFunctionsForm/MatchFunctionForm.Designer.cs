namespace Forms.MIVENORFunctionsForm
{
    partial class MatchFunctionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatchFunctionForm));
            groupBoxOption = new GroupBox();
            cbx3 = new GarbeRa.UI.TalraRen.MIVENORCheckedComboBoxNoPadding();
            cbx2 = new ComboBox();
            cbx1 = new ComboBox();
            lblExplain3 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lblExplain2 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lblExplain1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbl3 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbl2 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbl1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            btnCancel = new Button();
            btnConfirm = new Button();
            lblOther = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            groupBoxOption.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxOption
            // 
            resources.ApplyResources(groupBoxOption, "groupBoxOption");
            groupBoxOption.Controls.Add(cbx3);
            groupBoxOption.Controls.Add(cbx2);
            groupBoxOption.Controls.Add(cbx1);
            groupBoxOption.Controls.Add(lblExplain3);
            groupBoxOption.Controls.Add(lblExplain2);
            groupBoxOption.Controls.Add(lblExplain1);
            groupBoxOption.Controls.Add(lbl3);
            groupBoxOption.Controls.Add(lbl2);
            groupBoxOption.Controls.Add(lbl1);
            groupBoxOption.Name = "groupBoxOption";
            groupBoxOption.TabStop = false;
            // 
            // cbx3
            // 
            cbx3.ListIndexSelected = (List<int>)resources.GetObject("cbx3.ListIndexSelected");
            resources.ApplyResources(cbx3, "cbx3");
            cbx3.Name = "cbx3";
            // 
            // cbx2
            // 
            cbx2.FormattingEnabled = true;
            cbx2.Items.AddRange(new object[] { resources.GetString("cbx2.Items"), resources.GetString("cbx2.Items1") });
            resources.ApplyResources(cbx2, "cbx2");
            cbx2.Name = "cbx2";
            // 
            // cbx1
            // 
            cbx1.FormattingEnabled = true;
            resources.ApplyResources(cbx1, "cbx1");
            cbx1.Name = "cbx1";
            // 
            // lblExplain3
            // 
            resources.ApplyResources(lblExplain3, "lblExplain3");
            lblExplain3.ColorBoder = Color.Empty;
            lblExplain3.Name = "lblExplain3";
            // 
            // lblExplain2
            // 
            resources.ApplyResources(lblExplain2, "lblExplain2");
            lblExplain2.ColorBoder = Color.Empty;
            lblExplain2.Name = "lblExplain2";
            // 
            // lblExplain1
            // 
            resources.ApplyResources(lblExplain1, "lblExplain1");
            lblExplain1.ColorBoder = Color.Empty;
            lblExplain1.Name = "lblExplain1";
            // 
            // lbl3
            // 
            resources.ApplyResources(lbl3, "lbl3");
            lbl3.ColorBoder = Color.Empty;
            lbl3.Name = "lbl3";
            // 
            // lbl2
            // 
            resources.ApplyResources(lbl2, "lbl2");
            lbl2.ColorBoder = Color.Empty;
            lbl2.Name = "lbl2";
            // 
            // lbl1
            // 
            resources.ApplyResources(lbl1, "lbl1");
            lbl1.ColorBoder = Color.Empty;
            lbl1.Name = "lbl1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.BackColor = Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = Color.White;
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // lblOther
            // 
            resources.ApplyResources(lblOther, "lblOther");
            lblOther.ColorBoder = Color.Empty;
            lblOther.Name = "lblOther";
            // 
            // MatchFunctionForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lblOther);
            Controls.Add(btnCancel);
            Controls.Add(btnConfirm);
            Controls.Add(groupBoxOption);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "MatchFunctionForm";
            FormClosing += MatchFunctionForm_FormClosing;
            Load += MatchFunctionForm_Load;
            SizeChanged += MatchFunctionForm_SizeChanged;
            groupBoxOption.ResumeLayout(false);
            groupBoxOption.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private GroupBox groupBoxOption;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain3;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain2;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl3;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl2;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl1;
        private Button btnCancel;
        private Button btnConfirm;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblOther;
        private ComboBox cbx1;
        private ComboBox cbx2;
        private GarbeRa.UI.TalraRen.MIVENORCheckedComboBoxNoPadding cbx3;
    }
}
