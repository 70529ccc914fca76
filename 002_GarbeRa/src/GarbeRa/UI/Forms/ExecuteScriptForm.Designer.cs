namespace GarbeRa.UI.Forms
{
    partial class ExecuteScriptForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecuteScriptForm));
            this.lblDoScript = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lblScriptName = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.textProgress = new GarbeRa.UI.TalraRen.TextProgressBar();
            this.mivenorLabelRunning = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.mivenorLabelNumberOfLine = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lblCommandExecute = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lblRunningScriptName = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lblNumberOfLines = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tpnlCommandInfo = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel3.SuspendLayout();
            this.tpnlCommandInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDoScript
            // 
            resources.ApplyResources(this.lblDoScript, "lblDoScript");
            this.lblDoScript.ColorBoder = System.Drawing.Color.Empty;
            this.lblDoScript.Name = "lblDoScript";
            // 
            // lblScriptName
            // 
            this.lblScriptName.ColorBoder = System.Drawing.Color.Empty;
            resources.ApplyResources(this.lblScriptName, "lblScriptName");
            this.lblScriptName.ForeColor = System.Drawing.Color.Red;
            this.lblScriptName.Name = "lblScriptName";
            // 
            // textProgress
            // 
            this.textProgress.CustomText = "";
            resources.ApplyResources(this.textProgress, "textProgress");
            this.textProgress.Name = "textProgress";
            this.textProgress.ProgressColor = System.Drawing.Color.FromArgb(118, 199, 192);
            this.textProgress.TextColor = System.Drawing.Color.Black;
            this.textProgress.TextFont = new System.Drawing.Font("Times New Roman", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.textProgress.VisualMode = GarbeRa.UI.TalraRen.ProgressBarDisplayMode.CurrProgress;
            // 
            // mivenorLabelRunning
            // 
            resources.ApplyResources(this.mivenorLabelRunning, "mivenorLabelRunning");
            this.mivenorLabelRunning.ColorBoder = System.Drawing.Color.Empty;
            this.mivenorLabelRunning.Name = "mivenorLabelRunning";
            // 
            // mivenorLabelNumberOfLine
            // 
            resources.ApplyResources(this.mivenorLabelNumberOfLine, "mivenorLabelNumberOfLine");
            this.mivenorLabelNumberOfLine.ColorBoder = System.Drawing.Color.Empty;
            this.mivenorLabelNumberOfLine.Name = "mivenorLabelNumberOfLine";
            // 
            // lblCommandExecute
            // 
            this.lblCommandExecute.ColorBoder = System.Drawing.Color.Empty;
            this.tpnlCommandInfo.SetColumnSpan(this.lblCommandExecute, 2);
            resources.ApplyResources(this.lblCommandExecute, "lblCommandExecute");
            this.lblCommandExecute.Name = "lblCommandExecute";
            // 
            // lblRunningScriptName
            // 
            resources.ApplyResources(this.lblRunningScriptName, "lblRunningScriptName");
            this.lblRunningScriptName.ColorBoder = System.Drawing.Color.Empty;
            this.lblRunningScriptName.ForeColor = System.Drawing.Color.Red;
            this.lblRunningScriptName.Name = "lblRunningScriptName";
            // 
            // lblNumberOfLines
            // 
            resources.ApplyResources(this.lblNumberOfLines, "lblNumberOfLines");
            this.lblNumberOfLines.ColorBoder = System.Drawing.Color.Empty;
            this.lblNumberOfLines.ForeColor = System.Drawing.Color.Red;
            this.lblNumberOfLines.Name = "lblNumberOfLines";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.lblDoScript, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblScriptName, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tpnlCommandInfo
            // 
            resources.ApplyResources(this.tpnlCommandInfo, "tpnlCommandInfo");
            this.tpnlCommandInfo.Controls.Add(this.lblNumberOfLines, 1, 1);
            this.tpnlCommandInfo.Controls.Add(this.mivenorLabelNumberOfLine, 0, 1);
            this.tpnlCommandInfo.Controls.Add(this.lblRunningScriptName, 1, 0);
            this.tpnlCommandInfo.Controls.Add(this.mivenorLabelRunning, 0, 0);
            this.tpnlCommandInfo.Controls.Add(this.lblCommandExecute, 0, 2);
            this.tpnlCommandInfo.Name = "tpnlCommandInfo";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ExecuteScriptForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tpnlCommandInfo);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.textProgress);
            this.Name = "ExecuteScriptForm";
            this.Load += new System.EventHandler(this.ExecuteScriptForm_Load);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tpnlCommandInfo.ResumeLayout(false);
            this.tpnlCommandInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblDoScript;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblScriptName;
        private GarbeRa.UI.TalraRen.TextProgressBar textProgress;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabelRunning;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabelNumberOfLine;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblCommandExecute;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblRunningScriptName;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel lblNumberOfLines;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tpnlCommandInfo;
        private System.Windows.Forms.Button btnCancel;
    }
}
