namespace GarbeRa.UI.Forms
{
    partial class FormulaErrorForm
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
            this.lblLineTitle = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblFileTitle = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.lblMessageTitle = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.lblFormulaTitle = new System.Windows.Forms.Label();
            this.rtbFormula = new System.Windows.Forms.RichTextBox();
            this.lblHint = new System.Windows.Forms.Label();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLineTitle
            // 
            this.lblLineTitle.Location = new System.Drawing.Point(20, 15);
            this.lblLineTitle.Name = "lblLineTitle";
            this.lblLineTitle.Size = new System.Drawing.Size(100, 20);
            // 
            // lblLine
            // 
            this.lblLine.Location = new System.Drawing.Point(130, 15);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(430, 20);
            // 
            // lblFileTitle
            // 
            this.lblFileTitle.Location = new System.Drawing.Point(20, 40);
            this.lblFileTitle.Name = "lblFileTitle";
            this.lblFileTitle.Size = new System.Drawing.Size(100, 20);
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(130, 40);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(430, 20);
            // 
            // lblMessageTitle
            // 
            this.lblMessageTitle.Location = new System.Drawing.Point(20, 65);
            this.lblMessageTitle.Name = "lblMessageTitle";
            this.lblMessageTitle.Size = new System.Drawing.Size(100, 20);
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(130, 65);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(430, 60);
            // 
            // lblFormulaTitle
            // 
            this.lblFormulaTitle.Location = new System.Drawing.Point(20, 135);
            this.lblFormulaTitle.Name = "lblFormulaTitle";
            this.lblFormulaTitle.Size = new System.Drawing.Size(100, 20);
            // 
            // rtbFormula
            // 
            this.rtbFormula.Location = new System.Drawing.Point(130, 135);
            this.rtbFormula.Name = "rtbFormula";
            this.rtbFormula.ReadOnly = true;
            this.rtbFormula.Size = new System.Drawing.Size(430, 80);
            // 
            // lblHint
            // 
            this.lblHint.Location = new System.Drawing.Point(20, 225);
            this.lblHint.Name = "lblHint";
            this.lblHint.Size = new System.Drawing.Size(540, 60);
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Location = new System.Drawing.Point(470, 295);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(90, 30);
            this.btnConfirm.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonOkText;
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // FormulaErrorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(580, 340);
            this.Controls.Add(this.lblLineTitle);
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.lblFileTitle);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lblMessageTitle);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.lblFormulaTitle);
            this.Controls.Add(this.rtbFormula);
            this.Controls.Add(this.lblHint);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormulaErrorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormulaErrorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblLineTitle;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblFileTitle;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblMessageTitle;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.Label lblFormulaTitle;
        private System.Windows.Forms.RichTextBox rtbFormula;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.Button btnConfirm;
    }
}
