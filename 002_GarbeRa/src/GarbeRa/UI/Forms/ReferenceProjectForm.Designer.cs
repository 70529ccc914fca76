namespace GarbeRa.UI.Forms
{
    partial class ReferenceProjectForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferenceProjectForm));
            this.panelBody = new System.Windows.Forms.Panel();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mivenorTxtPath = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.mivenorTxtNameReference = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.lbNameReference = new System.Windows.Forms.Label();
            this.panelBody.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.panelFooter);
            this.panelBody.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panelBody, "panelBody");
            this.panelBody.Name = "panelBody";
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.btnConfirm);
            this.panelFooter.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panelFooter, "panelFooter");
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFooter_Paint);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.mivenorTxtPath, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.mivenorTxtNameReference, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowser, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbNameReference, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // mivenorTxtPath
            // 
            resources.ApplyResources(this.mivenorTxtPath, "mivenorTxtPath");
            this.mivenorTxtPath.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtPath.FontSizeGroupBox = 9F;
            this.mivenorTxtPath.GroupBoxName = "";
            this.mivenorTxtPath.IsTextBoxInImportForm = false;
            this.mivenorTxtPath.Name = "mivenorTxtPath";
            this.mivenorTxtPath.PlaceholderText = "";
            this.mivenorTxtPath.TypeOfTextbox = '\0';
            this.mivenorTxtPath.Value = "";
            // 
            // mivenorTxtNameReference
            // 
            resources.ApplyResources(this.mivenorTxtNameReference, "mivenorTxtNameReference");
            this.mivenorTxtNameReference.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtNameReference.FontSizeGroupBox = 9F;
            this.mivenorTxtNameReference.GroupBoxName = "";
            this.mivenorTxtNameReference.IsTextBoxInImportForm = false;
            this.mivenorTxtNameReference.Name = "mivenorTxtNameReference";
            this.mivenorTxtNameReference.PlaceholderText = "";
            this.mivenorTxtNameReference.TypeOfTextbox = '\0';
            this.mivenorTxtNameReference.Value = "";
            // 
            // btnBrowser
            // 
            resources.ApplyResources(this.btnBrowser, "btnBrowser");
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // lbNameReference
            // 
            resources.ApplyResources(this.lbNameReference, "lbNameReference");
            this.lbNameReference.Name = "lbNameReference";
            // 
            // ReferenceProjectForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelBody);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ReferenceProjectForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProjectReferenceForm_FormClosing);
            this.Load += new System.EventHandler(this.ReferenceProjectForm_Load);
            this.panelBody.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panelBody;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbNameReference;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtNameReference;
        private System.Windows.Forms.Button btnBrowser;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtPath;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelFooter;
    }
}
