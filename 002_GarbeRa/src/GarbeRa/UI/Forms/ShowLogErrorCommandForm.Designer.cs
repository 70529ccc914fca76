using System.Drawing;

namespace GarbeRa.UI.Forms
{
    partial class ShowLogErrorCommandForm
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

        #region Windows Form 

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowLogErrorCommandForm));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnWrapper = new System.Windows.Forms.Panel();
            this.pnContent = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnTextError = new System.Windows.Forms.Panel();
            this.lblTextError = new System.Windows.Forms.Label();
            this.pnWrapper.SuspendLayout();
            this.pnContent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnTextError.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnWrapper
            // 
            this.pnWrapper.Controls.Add(this.pnContent);
            resources.ApplyResources(this.pnWrapper, "pnWrapper");
            this.pnWrapper.Name = "pnWrapper";
            // 
            // pnContent
            // 
            this.pnContent.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.pnContent, "pnContent");
            this.pnContent.Name = "pnContent";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Controls.Add(this.pnTextError, 0, 0);
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnTextError
            // 
            resources.ApplyResources(this.pnTextError, "pnTextError");
            this.pnTextError.Controls.Add(this.lblTextError);
            this.pnTextError.Name = "pnTextError";
            // 
            // lblTextError
            // 
            resources.ApplyResources(this.lblTextError, "lblTextError");
            this.lblTextError.Name = "lblTextError";
            // 
            // ShowLogErrorCommandForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnWrapper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ShowLogErrorCommandForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MIVENORShowErrorLogCommand_FormClosing);
            this.Load += new System.EventHandler(this.MIVENORShowErrorLogCommand_Load);
            this.pnWrapper.ResumeLayout(false);
            this.pnContent.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnTextError.ResumeLayout(false);
            this.ResumeLayout(false);

        }                                
        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnWrapper;
        private System.Windows.Forms.Panel pnContent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnTextError;
        private System.Windows.Forms.Label lblTextError;
    }
}
