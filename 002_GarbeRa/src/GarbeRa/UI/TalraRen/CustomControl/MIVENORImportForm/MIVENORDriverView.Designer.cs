namespace GarbeRa.UI.TalraRen.CustomControl.MIVENORImportForm
{
    partial class MIVENORDriverView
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

        private void InitializeComponent()
        {
            pnlForm = new System.Windows.Forms.Panel();
            pnlViewList = new System.Windows.Forms.Panel();
            dgvView = new System.Windows.Forms.DataGridView();
            pnlBreakcum = new System.Windows.Forms.Panel();
            fpnlBreadcrumb = new System.Windows.Forms.FlowLayoutPanel();
            pnlForm.SuspendLayout();
            pnlViewList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvView).BeginInit();
            pnlBreakcum.SuspendLayout();
            SuspendLayout();
            // 
            // pnlForm
            // 
            pnlForm.Controls.Add(pnlViewList);
            pnlForm.Controls.Add(pnlBreakcum);
            pnlForm.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlForm.Location = new System.Drawing.Point(0, 0);
            pnlForm.Name = "pnlForm";
            pnlForm.Size = new System.Drawing.Size(851, 432);
            pnlForm.TabIndex = 0;
            // 
            // pnlViewList
            // 
            pnlViewList.Controls.Add(dgvView);
            pnlViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlViewList.Location = new System.Drawing.Point(0, 48);
            pnlViewList.Name = "pnlViewList";
            pnlViewList.Size = new System.Drawing.Size(851, 384);
            pnlViewList.TabIndex = 1;
            // 
            // dgvView
            // 
            dgvView.BackgroundColor = System.Drawing.Color.White;
            dgvView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvView.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvView.Location = new System.Drawing.Point(0, 0);
            dgvView.Name = "dgvView";
            dgvView.RowTemplate.Height = 25;
            dgvView.Size = new System.Drawing.Size(851, 384);
            dgvView.TabIndex = 0;
            // 
            // pnlBreakcum
            // 
            pnlBreakcum.Controls.Add(fpnlBreadcrumb);
            pnlBreakcum.Dock = System.Windows.Forms.DockStyle.Top;
            pnlBreakcum.Location = new System.Drawing.Point(0, 0);
            pnlBreakcum.Name = "pnlBreakcum";
            pnlBreakcum.Size = new System.Drawing.Size(851, 48);
            pnlBreakcum.TabIndex = 0;
            // 
            // fpnlBreadcrumb
            // 
            fpnlBreadcrumb.AutoScroll = true;
            fpnlBreadcrumb.BackColor = System.Drawing.Color.White;
            fpnlBreadcrumb.Dock = System.Windows.Forms.DockStyle.Fill;
            fpnlBreadcrumb.Location = new System.Drawing.Point(0, 0);
            fpnlBreadcrumb.Name = "fpnlBreadcrumb";
            fpnlBreadcrumb.Size = new System.Drawing.Size(851, 48);
            fpnlBreadcrumb.TabIndex = 0;
            fpnlBreadcrumb.WrapContents = false;
            // 
            // MIVENORDriverView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(pnlForm);
            Name = "MIVENORDriverView";
            Size = new System.Drawing.Size(851, 432);
            Load += MIVENORDriverView_Load;
            pnlForm.ResumeLayout(false);
            pnlViewList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvView).EndInit();
            pnlBreakcum.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlForm;
        private System.Windows.Forms.Panel pnlViewList;
        private System.Windows.Forms.Panel pnlBreakcum;
        private System.Windows.Forms.FlowLayoutPanel fpnlBreadcrumb;
        private System.Windows.Forms.DataGridView dgvView;
    }
}
