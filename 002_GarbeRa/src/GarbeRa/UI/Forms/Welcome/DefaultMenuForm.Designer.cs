namespace GarbeRa.UI.Forms.Welcome
{
    partial class DefaultMenuForm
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
            this.pnlMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCreateProject = new System.Windows.Forms.Button();
            this.btnOpenProject = new System.Windows.Forms.Button();
            this.lblRecentProject = new System.Windows.Forms.Label();
            this.linkRecentProject = new System.Windows.Forms.LinkLabel();
            this.tableUserInfo = new GarbeRa.UI.TalraRen.CustomControl.MIVENORDefaultMenu.MIVENORTableUserInfo();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMenu
            // 
            this.pnlMenu.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            this.pnlMenu.Controls.Add(this.btnCreateProject);
            this.pnlMenu.Controls.Add(this.btnOpenProject);
            this.pnlMenu.Controls.Add(this.lblRecentProject);
            this.pnlMenu.Controls.Add(this.linkRecentProject);
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMenu.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Padding = new System.Windows.Forms.Padding(12);
            this.pnlMenu.Size = new System.Drawing.Size(260, 760);
            this.pnlMenu.WrapContents = false;
            // 
            // btnCreateProject
            // 
            this.btnCreateProject.BackColor = System.Drawing.Color.White;
            this.btnCreateProject.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.btnCreateProject.Name = "btnCreateProject";
            this.btnCreateProject.Size = new System.Drawing.Size(236, 40);
            this.btnCreateProject.TabIndex = 0;
            this.btnCreateProject.UseVisualStyleBackColor = false;
            this.btnCreateProject.Click += new System.EventHandler(this.BtnCreateProject_Click);
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.BackColor = System.Drawing.Color.White;
            this.btnOpenProject.Margin = new System.Windows.Forms.Padding(0, 0, 0, 24);
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.Size = new System.Drawing.Size(236, 40);
            this.btnOpenProject.TabIndex = 1;
            this.btnOpenProject.UseVisualStyleBackColor = false;
            this.btnOpenProject.Click += new System.EventHandler(this.BtnOpenProject_Click);
            // 
            // lblRecentProject
            // 
            this.lblRecentProject.AutoSize = true;
            this.lblRecentProject.ForeColor = System.Drawing.Color.White;
            this.lblRecentProject.Margin = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.lblRecentProject.Name = "lblRecentProject";
            // 
            // linkRecentProject
            // 
            this.linkRecentProject.AutoSize = true;
            this.linkRecentProject.LinkColor = System.Drawing.Color.White;
            this.linkRecentProject.Name = "linkRecentProject";
            this.linkRecentProject.TabIndex = 2;
            this.linkRecentProject.TabStop = true;
            this.linkRecentProject.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkRecentProject_LinkClicked);
            // 
            // tableUserInfo
            // 
            this.tableUserInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableUserInfo.Name = "tableUserInfo";
            // 
            // DefaultMenuForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1280, 760);
            this.Controls.Add(this.tableUserInfo);
            this.Controls.Add(this.pnlMenu);
            this.Name = "DefaultMenuForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GARBERA";
            this.Load += new System.EventHandler(this.DefaultMenuForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DefaultMenuForm_FormClosed);
            this.pnlMenu.ResumeLayout(false);
            this.pnlMenu.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlMenu;
        private System.Windows.Forms.Button btnCreateProject;
        private System.Windows.Forms.Button btnOpenProject;
        private System.Windows.Forms.Label lblRecentProject;
        private System.Windows.Forms.LinkLabel linkRecentProject;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORDefaultMenu.MIVENORTableUserInfo tableUserInfo;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
