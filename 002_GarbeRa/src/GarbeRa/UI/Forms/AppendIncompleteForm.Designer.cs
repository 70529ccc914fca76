namespace GarbeRa.UI.Forms
{
    partial class AppendIncompleteForm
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
            this.lblLabel1 = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.lblLabel2 = new System.Windows.Forms.Label();
            this.lstDetail = new System.Windows.Forms.ListBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLabel1
            // 
            this.lblLabel1.Location = new System.Drawing.Point(20, 15);
            this.lblLabel1.Name = "lblLabel1";
            this.lblLabel1.Size = new System.Drawing.Size(440, 20);
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(20, 40);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(440, 60);
            // 
            // lblLabel2
            // 
            this.lblLabel2.Location = new System.Drawing.Point(20, 110);
            this.lblLabel2.Name = "lblLabel2";
            this.lblLabel2.Size = new System.Drawing.Size(440, 20);
            // 
            // lstDetail
            // 
            this.lstDetail.HorizontalScrollbar = true;
            this.lstDetail.Location = new System.Drawing.Point(20, 135);
            this.lstDetail.Name = "lstDetail";
            this.lstDetail.Size = new System.Drawing.Size(440, 160);
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Location = new System.Drawing.Point(370, 305);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(90, 30);
            this.btnConfirm.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonOkText;
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // AppendIncompleteForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(480, 350);
            this.Controls.Add(this.lblLabel1);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.lblLabel2);
            this.Controls.Add(this.lstDetail);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppendIncompleteForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.AppendIncompleteForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblLabel1;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Label lblLabel2;
        private System.Windows.Forms.ListBox lstDetail;
        private System.Windows.Forms.Button btnConfirm;
    }
}
