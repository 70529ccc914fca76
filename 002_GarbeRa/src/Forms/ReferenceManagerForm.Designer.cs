namespace Forms
{
    partial class ReferenceManagerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferenceManagerForm));
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnDeleteReference = new System.Windows.Forms.Button();
            this.btnAddReference = new System.Windows.Forms.Button();
            this.btnEditReference = new System.Windows.Forms.Button();
            this.referencePnl = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlBody.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Controls.Add(this.pnlContent);
            this.pnlBody.Name = "pnlBody";
            // 
            // pnlContent
            // 
            resources.ApplyResources(this.pnlContent, "pnlContent");
            this.pnlContent.Controls.Add(this.panel3);
            this.pnlContent.Controls.Add(this.referencePnl);
            this.pnlContent.Controls.Add(this.label1);
            this.pnlContent.Name = "pnlContent";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.btnDeleteReference);
            this.panel3.Controls.Add(this.btnAddReference);
            this.panel3.Controls.Add(this.btnEditReference);
            this.panel3.Name = "panel3";
            // 
            // btnDeleteReference
            // 
            this.btnDeleteReference.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            resources.ApplyResources(this.btnDeleteReference, "btnDeleteReference");
            this.btnDeleteReference.ForeColor = System.Drawing.Color.White;
            this.btnDeleteReference.Name = "btnDeleteReference";
            this.btnDeleteReference.UseVisualStyleBackColor = false;
            this.btnDeleteReference.Click += new System.EventHandler(this.BtnDeleteReference_Click);
            // 
            // btnAddReference
            // 
            this.btnAddReference.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnAddReference.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnAddReference, "btnAddReference");
            this.btnAddReference.Name = "btnAddReference";
            this.btnAddReference.UseVisualStyleBackColor = false;
            this.btnAddReference.Click += new System.EventHandler(this.BtnAddReference_Click);
            // 
            // btnEditReference
            // 
            this.btnEditReference.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            resources.ApplyResources(this.btnEditReference, "btnEditReference");
            this.btnEditReference.ForeColor = System.Drawing.Color.White;
            this.btnEditReference.Name = "btnEditReference";
            this.btnEditReference.UseVisualStyleBackColor = false;
            this.btnEditReference.Click += new System.EventHandler(this.BtnEditReference_Click);
            // 
            // referencePnl
            // 
            resources.ApplyResources(this.referencePnl, "referencePnl");
            this.referencePnl.Name = "referencePnl";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ReferenceManagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlBody);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ReferenceManagerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReferenceManagerForm_FormClosing);
            this.Load += new System.EventHandler(this.ReferenceManagerForm_Load);
            this.pnlBody.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Label nameLbl;
        private System.Windows.Forms.Label tableNameLbl;
        private System.Windows.Forms.Label lblIntervalUnit;
        private System.Windows.Forms.Label lblMaximum;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Panel pnlIntervalNumber;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTextEqualInterval;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTextCustomInterval;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTextMaximum;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTextBoxGroupNumber6;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnDeleteReference;
        private System.Windows.Forms.Button btnAddReference;
        private System.Windows.Forms.Button btnEditReference;
        private System.Windows.Forms.Panel referencePnl;
        private System.Windows.Forms.Label label1;
    }
}
