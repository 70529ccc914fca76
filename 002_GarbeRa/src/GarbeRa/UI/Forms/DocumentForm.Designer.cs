namespace GarbeRa.UI.Forms
{
    partial class DocumentForm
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
            this.lblScript = new System.Windows.Forms.Label();
            this.mivenorScriptSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.lblOutput = new System.Windows.Forms.Label();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblScript
            // 
            this.lblScript.Location = new System.Drawing.Point(20, 20);
            this.lblScript.Name = "lblScript";
            this.lblScript.Size = new System.Drawing.Size(120, 20);
            this.lblScript.Text = GarbeRa.UI.Properties.Languages.Common_ScriptName;
            // 
            // mivenorScriptSelect
            // 
            this.mivenorScriptSelect.ExportMode = false;
            this.mivenorScriptSelect.ExtractMode = false;
            this.mivenorScriptSelect.FilePath = "";
            this.mivenorScriptSelect.FolderMode = false;
            this.mivenorScriptSelect.Location = new System.Drawing.Point(150, 12);
            this.mivenorScriptSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.OPEN;
            this.mivenorScriptSelect.Name = "mivenorScriptSelect";
            this.mivenorScriptSelect.ScriptMode = true;
            this.mivenorScriptSelect.Size = new System.Drawing.Size(420, 40);
            this.mivenorScriptSelect.SourceMode = false;
            this.mivenorScriptSelect.TypeFile = "";
            // 
            // lblOutput
            // 
            this.lblOutput.Location = new System.Drawing.Point(20, 70);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(120, 20);
            this.lblOutput.Text = GarbeRa.UI.Properties.Languages.Save_location;
            // 
            // mivenorFileSelect
            // 
            this.mivenorFileSelect.ExportMode = true;
            this.mivenorFileSelect.ExtractMode = false;
            this.mivenorFileSelect.FilePath = "";
            this.mivenorFileSelect.FolderMode = false;
            this.mivenorFileSelect.Location = new System.Drawing.Point(150, 62);
            this.mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            this.mivenorFileSelect.Name = "mivenorFileSelect";
            this.mivenorFileSelect.ScriptMode = false;
            this.mivenorFileSelect.Size = new System.Drawing.Size(420, 40);
            this.mivenorFileSelect.SourceMode = false;
            this.mivenorFileSelect.TypeFile = "";
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Location = new System.Drawing.Point(380, 120);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(90, 30);
            this.btnConfirm.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonOkText;
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(480, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.Text = GarbeRa.UI.Properties.Languages.MessageBox_ButtonCancelText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // DocumentForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(590, 165);
            this.Controls.Add(this.lblScript);
            this.Controls.Add(this.mivenorScriptSelect);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.mivenorFileSelect);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocumentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DocumentForm_FormClosing);
            this.Load += new System.EventHandler(this.DocumentForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblScript;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorScriptSelect;
        private System.Windows.Forms.Label lblOutput;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
    }
}
