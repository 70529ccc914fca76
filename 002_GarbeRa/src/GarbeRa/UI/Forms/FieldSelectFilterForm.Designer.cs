namespace GarbeRa.UI.Forms
{
    partial class FieldSelectFilterForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldSelectFilterForm));
            lblListColumn = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            pnlTableOpening = new System.Windows.Forms.Panel();
            cbxTableOpening = new System.Windows.Forms.ComboBox();
            lblTableOpening = new System.Windows.Forms.Label();
            lVSelectType = new System.Windows.Forms.ListView();
            mivenorTableInfoButtonFilter = new TalraRen.MIVENORTableInfoButtonFilter();
            lblColumnType = new System.Windows.Forms.Label();
            btnConfirm = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            pnlTableOpening.SuspendLayout();
            SuspendLayout();
            // 
            // lblListColumn
            // 
            resources.ApplyResources(lblListColumn, "lblListColumn");
            lblListColumn.Name = "lblListColumn";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 2, 0);
            tableLayoutPanel1.Controls.Add(mivenorTableInfoButtonFilter, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.Controls.Add(pnlTableOpening, 0, 1);
            tableLayoutPanel2.Controls.Add(lVSelectType, 0, 0);
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // pnlTableOpening
            // 
            pnlTableOpening.Controls.Add(cbxTableOpening);
            pnlTableOpening.Controls.Add(lblTableOpening);
            resources.ApplyResources(pnlTableOpening, "pnlTableOpening");
            pnlTableOpening.Name = "pnlTableOpening";
            // 
            // cbxTableOpening
            // 
            cbxTableOpening.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxTableOpening.FormattingEnabled = true;
            resources.ApplyResources(cbxTableOpening, "cbxTableOpening");
            cbxTableOpening.Name = "cbxTableOpening";
            cbxTableOpening.SelectedIndexChanged += CbxTableOpening_SelectedIndexChanged;
            // 
            // lblTableOpening
            // 
            resources.ApplyResources(lblTableOpening, "lblTableOpening");
            lblTableOpening.Name = "lblTableOpening";
            // 
            // lVSelectType
            // 
            resources.ApplyResources(lVSelectType, "lVSelectType");
            lVSelectType.Items.AddRange(new System.Windows.Forms.ListViewItem[] { (System.Windows.Forms.ListViewItem)resources.GetObject("lVSelectType.Items"), (System.Windows.Forms.ListViewItem)resources.GetObject("lVSelectType.Items1"), (System.Windows.Forms.ListViewItem)resources.GetObject("lVSelectType.Items2"), (System.Windows.Forms.ListViewItem)resources.GetObject("lVSelectType.Items3"), (System.Windows.Forms.ListViewItem)resources.GetObject("lVSelectType.Items4") });
            lVSelectType.MultiSelect = false;
            lVSelectType.Name = "lVSelectType";
            lVSelectType.UseCompatibleStateImageBehavior = false;
            lVSelectType.View = System.Windows.Forms.View.List;
            lVSelectType.SelectedIndexChanged += LsVSelectType_SelectedIndexChanged;
            // 
            // mivenorTableInfoButtonFilter
            // 
            resources.ApplyResources(mivenorTableInfoButtonFilter, "mivenorTableInfoButtonFilter");
            mivenorTableInfoButtonFilter.IsFilterAllType = true;
            mivenorTableInfoButtonFilter.Name = "mivenorTableInfoButtonFilter";
            // 
            // lblColumnType
            // 
            resources.ApplyResources(lblColumnType, "lblColumnType");
            lblColumnType.Name = "lblColumnType";
            // 
            // btnConfirm
            // 
            btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // FieldSelectFilterForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(btnConfirm);
            Controls.Add(btnCancel);
            Controls.Add(lblColumnType);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(lblListColumn);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "FieldSelectFilterForm";
            FormClosing += FieldSelectFilterForm_FormClosing;
            Load += FieldSelectFilterForm_Load;
            SizeChanged += FieldSelectFilterForm_SizeChanged;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            pnlTableOpening.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Label lblListColumn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblColumnType;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel pnlTableOpening;
        private System.Windows.Forms.ComboBox cbxTableOpening;
        private System.Windows.Forms.Label lblTableOpening;
        private System.Windows.Forms.ListView lVSelectType;
        private TalraRen.MIVENORTableInfoButtonFilter mivenorTableInfoButtonFilter;
    }
}
