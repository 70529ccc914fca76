namespace GarbeRa.UI.TalraRen.CustomControl
{
    partial class MIVENORCmdResultPreview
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORCmdResultPreview));
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.customPanel2 = new GarbeRa.UI.TalraRen.CustomControl.CustomPanel();
            this.lblTableName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.customPanel1 = new GarbeRa.UI.TalraRen.CustomControl.CustomPanel();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.lblCommand = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.customPanel2.SuspendLayout();
            this.customPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.EnableHeadersVisualStyles = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 25;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellDoubleClick);
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DataGridView_CellPainting);
            this.dataGridView.Scroll += new System.Windows.Forms.ScrollEventHandler(this.DataGridView_Scroll);
            this.dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataGridView_MouseClick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.customPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.customPanel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCommand, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // customPanel2
            // 
            this.customPanel2.Controls.Add(this.lblTableName);
            resources.ApplyResources(this.customPanel2, "customPanel2");
            this.customPanel2.Name = "customPanel2";
            // 
            // lblTableName
            // 
            this.lblTableName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblTableName, "lblTableName");
            this.lblTableName.ForeColor = System.Drawing.Color.Black;
            this.lblTableName.Name = "lblTableName";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Name = "label4";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Name = "label1";
            // 
            // customPanel1
            // 
            this.customPanel1.Controls.Add(this.lblDateTime);
            resources.ApplyResources(this.customPanel1, "customPanel1");
            this.customPanel1.Name = "customPanel1";
            // 
            // lblDateTime
            // 
            this.lblDateTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDateTime, "lblDateTime");
            this.lblDateTime.ForeColor = System.Drawing.Color.Black;
            this.lblDateTime.Name = "lblDateTime";
            // 
            // lblCommand
            // 
            this.lblCommand.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblCommand, "lblCommand");
            this.lblCommand.ForeColor = System.Drawing.Color.Blue;
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.Click += new System.EventHandler(this.LblCommand_Click);
            this.lblCommand.MouseLeave += new System.EventHandler(this.LblCommand_MouseLeave);
            this.lblCommand.MouseHover += new System.EventHandler(this.LblCommand_MouseHover);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.dataGridView, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // MIVENORCmdResultPreview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "MIVENORCmdResultPreview";
            this.Load += new System.EventHandler(this.MIVENORCmdResultPreview_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.customPanel2.ResumeLayout(false);
            this.customPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private GarbeRa.UI.TalraRen.CustomControl.CustomPanel customPanel2;
        private GarbeRa.UI.TalraRen.CustomControl.CustomPanel customPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.Label lblDateTime;
        private System.Windows.Forms.Label lblCommand;
    }
}
