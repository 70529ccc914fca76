namespace GarbeRa.UI.Forms.TDGImportForm
{
    partial class MIVENORSpecifyTargetFieldForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cbAll = new System.Windows.Forms.CheckBox();
            this.clbFields = new System.Windows.Forms.CheckedListBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbAll
            // 
            this.cbAll.AutoSize = true;
            this.cbAll.Location = new System.Drawing.Point(12, 10);
            this.cbAll.Name = "cbAll";
            this.cbAll.Text = GarbeRa.UI.Properties.Languages.Common_SelectedItemAll;
            this.cbAll.CheckedChanged += new System.EventHandler(this.CbAll_CheckedChanged);
            // 
            // clbFields
            // 
            this.clbFields.CheckOnClick = true;
            this.clbFields.Location = new System.Drawing.Point(12, 35);
            this.clbFields.Name = "clbFields";
            this.clbFields.Size = new System.Drawing.Size(400, 330);
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Location = new System.Drawing.Point(222, 375);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(90, 30);
            this.btnConfirm.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonOkText;
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(322, 375);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonCancelText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // MIVENORSpecifyTargetFieldForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(426, 418);
            this.Controls.Add(this.cbAll);
            this.Controls.Add(this.clbFields);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MIVENORSpecifyTargetFieldForm";
            this.Load += new System.EventHandler(this.MIVENORSpecifyTargetFieldForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox cbAll;
        private System.Windows.Forms.CheckedListBox clbFields;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
    }
}
