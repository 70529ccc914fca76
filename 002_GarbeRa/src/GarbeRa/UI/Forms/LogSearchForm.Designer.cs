namespace GarbeRa.UI.Forms
{
    partial class LogSearchForm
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
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.cbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.cbHalfwidth = new System.Windows.Forms.CheckBox();
            this.rdUp = new System.Windows.Forms.RadioButton();
            this.rdDown = new System.Windows.Forms.RadioButton();
            this.lblSearchOrderResult = new System.Windows.Forms.Label();
            this.lblOf = new System.Windows.Forms.Label();
            this.lblSearchTotalResult = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(15, 15);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(300, 23);
            // 
            // cbCaseSensitive
            // 
            this.cbCaseSensitive.AutoSize = true;
            this.cbCaseSensitive.Location = new System.Drawing.Point(15, 50);
            this.cbCaseSensitive.Name = "cbCaseSensitive";
            this.cbCaseSensitive.Text = "Aa";
            // 
            // cbHalfwidth
            // 
            this.cbHalfwidth.AutoSize = true;
            this.cbHalfwidth.Location = new System.Drawing.Point(80, 50);
            this.cbHalfwidth.Name = "cbHalfwidth";
            this.cbHalfwidth.Text = "ｱ/ア";
            // 
            // rdUp
            // 
            this.rdUp.AutoSize = true;
            this.rdUp.Checked = true;
            this.rdUp.Location = new System.Drawing.Point(160, 50);
            this.rdUp.Name = "rdUp";
            this.rdUp.Text = "▲";
            // 
            // rdDown
            // 
            this.rdDown.AutoSize = true;
            this.rdDown.Location = new System.Drawing.Point(210, 50);
            this.rdDown.Name = "rdDown";
            this.rdDown.Text = "▼";
            // 
            // lblSearchOrderResult
            // 
            this.lblSearchOrderResult.AutoSize = true;
            this.lblSearchOrderResult.Location = new System.Drawing.Point(15, 85);
            this.lblSearchOrderResult.Name = "lblSearchOrderResult";
            this.lblSearchOrderResult.Visible = false;
            // 
            // lblOf
            // 
            this.lblOf.AutoSize = true;
            this.lblOf.Location = new System.Drawing.Point(40, 85);
            this.lblOf.Name = "lblOf";
            this.lblOf.Text = " / ";
            this.lblOf.Visible = false;
            // 
            // lblSearchTotalResult
            // 
            this.lblSearchTotalResult.AutoSize = true;
            this.lblSearchTotalResult.Location = new System.Drawing.Point(60, 85);
            this.lblSearchTotalResult.Name = "lblSearchTotalResult";
            this.lblSearchTotalResult.Visible = false;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnSearch.ForeColor = System.Drawing.Color.White;
            this.btnSearch.Location = new System.Drawing.Point(330, 12);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(90, 30);
            this.btnSearch.Text = GarbeRa.UI.Properties.Languages.ContextMenuSearchLog;
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(330, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonCancelText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // LogSearchForm
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(435, 115);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.cbCaseSensitive);
            this.Controls.Add(this.cbHalfwidth);
            this.Controls.Add(this.rdUp);
            this.Controls.Add(this.rdDown);
            this.Controls.Add(this.lblSearchOrderResult);
            this.Controls.Add(this.lblOf);
            this.Controls.Add(this.lblSearchTotalResult);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogSearchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.CheckBox cbCaseSensitive;
        private System.Windows.Forms.CheckBox cbHalfwidth;
        private System.Windows.Forms.RadioButton rdUp;
        private System.Windows.Forms.RadioButton rdDown;
        private System.Windows.Forms.Label lblSearchOrderResult;
        private System.Windows.Forms.Label lblOf;
        private System.Windows.Forms.Label lblSearchTotalResult;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnCancel;
    }
}
