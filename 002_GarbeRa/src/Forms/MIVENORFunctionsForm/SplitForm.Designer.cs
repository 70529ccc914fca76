namespace Forms.MIVENORFunctionsForm
{
    partial class SplitForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputDirection;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitForm));
            groupBoxOption = new System.Windows.Forms.GroupBox();
            lblExplain4 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbl4 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            txt4 = new System.Windows.Forms.TextBox();
            cbx2 = new System.Windows.Forms.ComboBox();
            cbx1 = new System.Windows.Forms.ComboBox();
            lblExplain3 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lblExplain2 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lblExplain1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbl3 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbl2 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            lbl1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            txt3 = new System.Windows.Forms.TextBox();
            txt2 = new System.Windows.Forms.TextBox();
            mivenorOutputDirection = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            btnCancel = new System.Windows.Forms.Button();
            btnConfirm = new System.Windows.Forms.Button();
            lblOther1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            groupBoxOption.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxOption
            // 
            resources.ApplyResources(groupBoxOption, "groupBoxOption");
            groupBoxOption.Controls.Add(lblExplain4);
            groupBoxOption.Controls.Add(lbl4);
            groupBoxOption.Controls.Add(txt4);
            groupBoxOption.Controls.Add(cbx2);
            groupBoxOption.Controls.Add(cbx1);
            groupBoxOption.Controls.Add(lblExplain3);
            groupBoxOption.Controls.Add(lblExplain2);
            groupBoxOption.Controls.Add(lblExplain1);
            groupBoxOption.Controls.Add(lbl3);
            groupBoxOption.Controls.Add(lbl2);
            groupBoxOption.Controls.Add(lbl1);
            groupBoxOption.Controls.Add(txt3);
            groupBoxOption.Controls.Add(txt2);
            groupBoxOption.Name = "groupBoxOption";
            groupBoxOption.TabStop = false;
            // 
            // lblExplain4
            // 
            resources.ApplyResources(lblExplain4, "lblExplain4");
            lblExplain4.ColorBoder = System.Drawing.Color.Empty;
            lblExplain4.Name = "lblExplain4";
            // 
            // lbl4
            // 
            resources.ApplyResources(lbl4, "lbl4");
            lbl4.ColorBoder = System.Drawing.Color.Empty;
            lbl4.Name = "lbl4";
            // 
            // txt4
            // 
            resources.ApplyResources(txt4, "txt4");
            txt4.Name = "txt4";
            // 
            // cbx2
            // 
            cbx2.FormattingEnabled = true;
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
            lblExplain3.ColorBoder = System.Drawing.Color.Empty;
            lblExplain3.Name = "lblExplain3";
            // 
            // lblExplain2
            // 
            resources.ApplyResources(lblExplain2, "lblExplain2");
            lblExplain2.ColorBoder = System.Drawing.Color.Empty;
            lblExplain2.Name = "lblExplain2";
            // 
            // lblExplain1
            // 
            resources.ApplyResources(lblExplain1, "lblExplain1");
            lblExplain1.ColorBoder = System.Drawing.Color.Empty;
            lblExplain1.Name = "lblExplain1";
            // 
            // lbl3
            // 
            resources.ApplyResources(lbl3, "lbl3");
            lbl3.ColorBoder = System.Drawing.Color.Empty;
            lbl3.Name = "lbl3";
            // 
            // lbl2
            // 
            resources.ApplyResources(lbl2, "lbl2");
            lbl2.ColorBoder = System.Drawing.Color.Empty;
            lbl2.Name = "lbl2";
            // 
            // lbl1
            // 
            resources.ApplyResources(lbl1, "lbl1");
            lbl1.ColorBoder = System.Drawing.Color.Empty;
            lbl1.Name = "lbl1";
            // 
            // txt3
            // 
            resources.ApplyResources(txt3, "txt3");
            txt3.Name = "txt3";
            // 
            // txt2
            // 
            resources.ApplyResources(txt2, "txt2");
            txt2.Name = "txt2";
            // 
            // mivenorOutputDirection
            // 
            resources.ApplyResources(mivenorOutputDirection, "mivenorOutputDirection");
            mivenorOutputDirection.Name = "mivenorOutputDirection";
            mivenorOutputDirection.OutputType_Click = null;
            mivenorOutputDirection.Type = GarbeRa.Services.Constants.OutputType.vertical;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = System.Drawing.Color.White;
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += btnConfirm_Click;
            // 
            // lblOther1
            // 
            resources.ApplyResources(lblOther1, "lblOther1");
            lblOther1.ColorBoder = System.Drawing.Color.Empty;
            lblOther1.Name = "lblOther1";
            // 
            // SplitForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(lblOther1);
            Controls.Add(mivenorOutputDirection);
            Controls.Add(btnCancel);
            Controls.Add(btnConfirm);
            Controls.Add(groupBoxOption);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "SplitForm";
            FormClosing += FunctionsType1Form_FormClosing;
            Load += FunctionsType1Form_Load;
            SizeChanged += FunctionsForm_SizeChanged;
            groupBoxOption.ResumeLayout(false);
            groupBoxOption.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.GroupBox groupBoxOption;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl2;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl3;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain2;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain3;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblOther1;
        private System.Windows.Forms.TextBox txt2;
        private System.Windows.Forms.TextBox txt3;
        private System.Windows.Forms.ComboBox cbx2;
        private System.Windows.Forms.ComboBox cbx1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblExplain4;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lbl4;
        private System.Windows.Forms.TextBox txt4;
    }
}
