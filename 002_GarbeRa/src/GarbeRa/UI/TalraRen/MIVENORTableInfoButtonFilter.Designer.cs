namespace GarbeRa.UI.TalraRen
{
    partial class MIVENORTableInfoButtonFilter
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORTableInfoButtonFilter));
            pnlForm = new System.Windows.Forms.Panel();
            pnlBody = new System.Windows.Forms.Panel();
            mivenorTableInfoButton = new MIVENORTableInfoButton();
            pnlHeader = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            pictureBoxSearch = new System.Windows.Forms.PictureBox();
            panel2 = new System.Windows.Forms.Panel();
            textBoxSearch = new System.Windows.Forms.TextBox();
            pnlForm.SuspendLayout();
            pnlBody.SuspendLayout();
            pnlHeader.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxSearch).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // pnlForm
            // 
            pnlForm.Controls.Add(pnlBody);
            pnlForm.Controls.Add(pnlHeader);
            pnlForm.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlForm.Location = new System.Drawing.Point(0, 0);
            pnlForm.Name = "pnlForm";
            pnlForm.Size = new System.Drawing.Size(428, 290);
            pnlForm.TabIndex = 0;
            // 
            // pnlBody
            // 
            pnlBody.Controls.Add(mivenorTableInfoButton);
            pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlBody.Location = new System.Drawing.Point(0, 32);
            pnlBody.Name = "pnlBody";
            pnlBody.Size = new System.Drawing.Size(428, 258);
            pnlBody.TabIndex = 1;
            // 
            // mivenorTableInfoButton
            // 
            mivenorTableInfoButton.AutoSize = true;
            mivenorTableInfoButton.Columnlist = null;
            mivenorTableInfoButton.Dock = System.Windows.Forms.DockStyle.Fill;
            mivenorTableInfoButton.FeatureForm = "FilterAccessibility";
            mivenorTableInfoButton.IsChangeBackColor = false;
            mivenorTableInfoButton.IsUseAgeForm = false;
            mivenorTableInfoButton.LabelName = null;
            mivenorTableInfoButton.Location = new System.Drawing.Point(0, 0);
            mivenorTableInfoButton.Name = "mivenorTableInfoButton";
            mivenorTableInfoButton.Size = new System.Drawing.Size(428, 258);
            mivenorTableInfoButton.TabIndex = 0;
            mivenorTableInfoButton.TableName = null;
            // 
            // pnlHeader
            // 
            pnlHeader.Controls.Add(panel1);
            pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            pnlHeader.Location = new System.Drawing.Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            pnlHeader.Size = new System.Drawing.Size(428, 32);
            pnlHeader.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Controls.Add(pictureBoxSearch);
            panel1.Controls.Add(panel2);
            panel1.Dock = System.Windows.Forms.DockStyle.Right;
            panel1.Location = new System.Drawing.Point(202, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(226, 27);
            panel1.TabIndex = 1;
            // 
            // pictureBoxSearch
            // 
            pictureBoxSearch.BackColor = System.Drawing.SystemColors.ControlLight;
            pictureBoxSearch.BackgroundImage = (System.Drawing.Image)resources.GetObject("pictureBoxSearch.BackgroundImage");
            pictureBoxSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            pictureBoxSearch.Dock = System.Windows.Forms.DockStyle.Right;
            pictureBoxSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            pictureBoxSearch.Location = new System.Drawing.Point(199, 0);
            pictureBoxSearch.Margin = new System.Windows.Forms.Padding(0);
            pictureBoxSearch.Name = "pictureBoxSearch";
            pictureBoxSearch.Size = new System.Drawing.Size(25, 25);
            pictureBoxSearch.TabIndex = 1;
            pictureBoxSearch.TabStop = false;
            // 
            // panel2
            // 
            panel2.Controls.Add(textBoxSearch);
            panel2.Location = new System.Drawing.Point(3, 3);
            panel2.Name = "panel2";
            panel2.Padding = new System.Windows.Forms.Padding(2);
            panel2.Size = new System.Drawing.Size(193, 22);
            panel2.TabIndex = 2;
            // 
            // textBoxSearch
            // 
            textBoxSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            textBoxSearch.Location = new System.Drawing.Point(2, 2);
            textBoxSearch.Margin = new System.Windows.Forms.Padding(0);
            textBoxSearch.Name = "textBoxSearch";
            textBoxSearch.Size = new System.Drawing.Size(189, 16);
            textBoxSearch.TabIndex = 0;
            // 
            // MIVENORTableInfoButtonFilter
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(pnlForm);
            Name = "MIVENORTableInfoButtonFilter";
            Size = new System.Drawing.Size(428, 290);
            Load += new System.EventHandler(MIVENORTableInfoButtonFilter_Load);
            pnlForm.ResumeLayout(false);
            pnlBody.ResumeLayout(false);
            pnlBody.PerformLayout();
            pnlHeader.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBoxSearch).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlForm;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.TextBox textBoxSearch;
        private MIVENORTableInfoButton mivenorTableInfoButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBoxSearch;
    }
}
