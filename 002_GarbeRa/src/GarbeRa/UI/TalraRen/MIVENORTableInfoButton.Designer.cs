namespace GarbeRa.UI.TalraRen
{
    partial class MIVENORTableInfoButton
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtTableName = new System.Windows.Forms.Label();
            this.btnFieldSelect = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.mivenorTableInfo = new GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mivenorTableInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtTableName);
            this.panel1.Controls.Add(this.btnFieldSelect);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(301, 25);
            this.panel1.TabIndex = 0;
            // 
            // txtTableName
            // 
            this.txtTableName.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtTableName.Location = new System.Drawing.Point(0, 0);
            this.txtTableName.Name = "txtTableName";
            this.txtTableName.Size = new System.Drawing.Size(131, 25);
            this.txtTableName.TabIndex = 2;
            this.txtTableName.Text = "label1";
            this.txtTableName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnFieldSelect
            // 
            this.btnFieldSelect.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFieldSelect.Location = new System.Drawing.Point(193, 0);
            this.btnFieldSelect.Name = "btnFieldSelect";
            this.btnFieldSelect.Size = new System.Drawing.Size(108, 25);
            this.btnFieldSelect.TabIndex = 3;
            this.btnFieldSelect.Text = "button1";
            this.btnFieldSelect.UseVisualStyleBackColor = true;
            this.btnFieldSelect.Click += new System.EventHandler(this.BtnFieldSelect_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.mivenorTableInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(301, 265);
            this.panel2.TabIndex = 1;
            // 
            // mivenorTableInfo
            // 
            this.mivenorTableInfo.AllowUserToAddRows = false;
            this.mivenorTableInfo.AllowUserToDeleteRows = false;
            this.mivenorTableInfo.AllowUserToResizeRows = false;
            this.mivenorTableInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.mivenorTableInfo.BackgroundColor = System.Drawing.Color.White;
            this.mivenorTableInfo.CheckboxVisible = false;
            this.mivenorTableInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mivenorTableInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mivenorTableInfo.ColumnHeadersHeight = 25;
            this.mivenorTableInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mivenorTableInfo.DefaultCellStyle = dataGridViewCellStyle2;
            this.mivenorTableInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mivenorTableInfo.EnableHeadersVisualStyles = false;
            this.mivenorTableInfo.Functions = false;
            this.mivenorTableInfo.HasCheckbox = true;
            this.mivenorTableInfo.HasSort = false;
            this.mivenorTableInfo.IsSortFormUsed = false;
            this.mivenorTableInfo.IsUseAgeForm = false;
            this.mivenorTableInfo.Location = new System.Drawing.Point(0, 0);
            this.mivenorTableInfo.Name = "mivenorTableInfo";
            this.mivenorTableInfo.ReadOnly = true;
            this.mivenorTableInfo.RowHeadersVisible = false;
            this.mivenorTableInfo.RowTemplate.Height = 25;
            this.mivenorTableInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mivenorTableInfo.Size = new System.Drawing.Size(301, 265);
            this.mivenorTableInfo.TabIndex = 0;
            this.mivenorTableInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MivenorTableInfo_KeyDown);
            // 
            // MIVENORTableInfoButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MIVENORTableInfoButton";
            this.Size = new System.Drawing.Size(301, 290);
            this.Load += new System.EventHandler(this.MIVENORTableInfoButton_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mivenorTableInfo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label txtTableName;
        private System.Windows.Forms.Button btnFieldSelect;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo mivenorTableInfo;
    }
}
