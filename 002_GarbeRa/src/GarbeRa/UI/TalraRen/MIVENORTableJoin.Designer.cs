namespace GarbeRa.UI.TalraRen
{
    partial class MIVENORTableJoin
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblTableName = new System.Windows.Forms.Label();
            this.btnSelectField = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mivenorTableJoinInfo = new GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mivenorTableJoinInfo)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTableName
            // 
            this.lblTableName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTableName.Location = new System.Drawing.Point(0, 0);
            this.lblTableName.Name = "lblTableName";
            this.lblTableName.Size = new System.Drawing.Size(379, 29);
            this.lblTableName.TabIndex = 0;
            this.lblTableName.Text = "label1";
            this.lblTableName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTableName.UseMnemonic = false;
            // 
            // btnSelectField
            // 
            this.btnSelectField.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSelectField.Location = new System.Drawing.Point(379, 0);
            this.btnSelectField.Name = "btnSelectField";
            this.btnSelectField.Size = new System.Drawing.Size(108, 29);
            this.btnSelectField.TabIndex = 1;
            this.btnSelectField.Text = "button1";
            this.btnSelectField.UseVisualStyleBackColor = true;
            this.btnSelectField.Click += new System.EventHandler(this.btnSelectField_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblTableName);
            this.panel1.Controls.Add(this.btnSelectField);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(487, 29);
            this.panel1.TabIndex = 2;
            // 
            // mivenorTableJoinInfo
            // 
            this.mivenorTableJoinInfo.AllowUserToResizeRows = false;
            this.mivenorTableJoinInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.mivenorTableJoinInfo.BackgroundColor = System.Drawing.Color.White;
            this.mivenorTableJoinInfo.CheckboxVisible = false;
            this.mivenorTableJoinInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mivenorTableJoinInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mivenorTableJoinInfo.ColumnHeadersHeight = 25;
            this.mivenorTableJoinInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mivenorTableJoinInfo.DefaultCellStyle = dataGridViewCellStyle2;
            this.mivenorTableJoinInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mivenorTableJoinInfo.EnableHeadersVisualStyles = false;
            this.mivenorTableJoinInfo.Functions = false;
            this.mivenorTableJoinInfo.HasCheckbox = true;
            this.mivenorTableJoinInfo.HasSort = false;
            this.mivenorTableJoinInfo.IsSortFormUsed = false;
            this.mivenorTableJoinInfo.Location = new System.Drawing.Point(0, 0);
            this.mivenorTableJoinInfo.Name = "mivenorTableJoinInfo";
            this.mivenorTableJoinInfo.ReadOnly = true;
            this.mivenorTableJoinInfo.RowHeadersVisible = false;
            this.mivenorTableJoinInfo.RowTemplate.Height = 25;
            this.mivenorTableJoinInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mivenorTableJoinInfo.Size = new System.Drawing.Size(487, 216);
            this.mivenorTableJoinInfo.TabIndex = 3;
            this.mivenorTableJoinInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mivenorTableJoinInfo_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.mivenorTableJoinInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(487, 216);
            this.panel2.TabIndex = 4;
            // 
            // MIVENORTableJoin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MIVENORTableJoin";
            this.Size = new System.Drawing.Size(487, 245);
            this.Load += new System.EventHandler(this.MIVENORTableJoin_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mivenorTableJoinInfo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblTableName;
        private System.Windows.Forms.Button btnSelectField;
        private System.Windows.Forms.Panel panel1;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo mivenorTableJoinInfo;
        private System.Windows.Forms.Panel panel2;
    }
}
