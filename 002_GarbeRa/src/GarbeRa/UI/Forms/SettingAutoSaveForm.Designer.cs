namespace GarbeRa.UI.Forms
{
    partial class SettingAutoSaveForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingAutoSaveForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageLogScript = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkLogScript = new System.Windows.Forms.CheckBox();
            this.tabPageTable = new System.Windows.Forms.TabPage();
            this.mivenorCbxDisplayBlankDate = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.lblBlankDate = new System.Windows.Forms.Label();
            this.mivenorCbxBitPrecision = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.lbBitPrecision = new System.Windows.Forms.Label();
            this.mivenorLabelChunkSize = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.mivenorTextBoxChunkTable = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber();
            this.pnlFooter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageLogScript.SuspendLayout();
            this.tabPageTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.toolTip.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.toolTip.SetToolTip(this.btnConfirm, resources.GetString("btnConfirm.ToolTip"));
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // pnlFooter
            // 
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnConfirm);
            this.pnlFooter.Name = "pnlFooter";
            this.toolTip.SetToolTip(this.pnlFooter, resources.GetString("pnlFooter.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.pnlFooter);
            this.panel1.Name = "panel1";
            this.toolTip.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPageLogScript);
            this.tabControl1.Controls.Add(this.tabPageTable);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.toolTip.SetToolTip(this.tabControl1, resources.GetString("tabControl1.ToolTip"));
            // 
            // tabPageLogScript
            // 
            resources.ApplyResources(this.tabPageLogScript, "tabPageLogScript");
            this.tabPageLogScript.Controls.Add(this.label2);
            this.tabPageLogScript.Controls.Add(this.label1);
            this.tabPageLogScript.Controls.Add(this.checkLogScript);
            this.tabPageLogScript.Name = "tabPageLogScript";
            this.toolTip.SetToolTip(this.tabPageLogScript, resources.GetString("tabPageLogScript.ToolTip"));
            this.tabPageLogScript.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // checkLogScript
            // 
            resources.ApplyResources(this.checkLogScript, "checkLogScript");
            this.checkLogScript.Name = "checkLogScript";
            this.toolTip.SetToolTip(this.checkLogScript, resources.GetString("checkLogScript.ToolTip"));
            this.checkLogScript.UseVisualStyleBackColor = true;
            // 
            // tabPageTable
            // 
            resources.ApplyResources(this.tabPageTable, "tabPageTable");
            this.tabPageTable.Controls.Add(this.mivenorCbxDisplayBlankDate);
            this.tabPageTable.Controls.Add(this.lblBlankDate);
            this.tabPageTable.Controls.Add(this.mivenorCbxBitPrecision);
            this.tabPageTable.Controls.Add(this.lbBitPrecision);
            this.tabPageTable.Controls.Add(this.mivenorLabelChunkSize);
            this.tabPageTable.Controls.Add(this.mivenorTextBoxChunkTable);
            this.tabPageTable.Name = "tabPageTable";
            this.toolTip.SetToolTip(this.tabPageTable, resources.GetString("tabPageTable.ToolTip"));
            this.tabPageTable.UseVisualStyleBackColor = true;
            // 
            // mivenorCbxDisplayBlankDate
            // 
            resources.ApplyResources(this.mivenorCbxDisplayBlankDate, "mivenorCbxDisplayBlankDate");
            this.mivenorCbxDisplayBlankDate.ChangeSelectedItemClick = null;
            this.mivenorCbxDisplayBlankDate.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxDisplayBlankDate.FontSizeComboBox = 9F;
            this.mivenorCbxDisplayBlankDate.FontSizeGroupBox = 9F;
            this.mivenorCbxDisplayBlankDate.GroupBoxName = "";
            this.mivenorCbxDisplayBlankDate.IsUseImage = false;
            this.mivenorCbxDisplayBlankDate.ItemHeightComboBox = 18;
            this.mivenorCbxDisplayBlankDate.Name = "mivenorCbxDisplayBlankDate";
            this.mivenorCbxDisplayBlankDate.SelectedIndex = -1;
            this.toolTip.SetToolTip(this.mivenorCbxDisplayBlankDate, resources.GetString("mivenorCbxDisplayBlankDate.ToolTip"));
            // 
            // lblBlankDate
            // 
            resources.ApplyResources(this.lblBlankDate, "lblBlankDate");
            this.lblBlankDate.Name = "lblBlankDate";
            this.toolTip.SetToolTip(this.lblBlankDate, resources.GetString("lblBlankDate.ToolTip"));
            // 
            // mivenorCbxBitPrecision
            // 
            resources.ApplyResources(this.mivenorCbxBitPrecision, "mivenorCbxBitPrecision");
            this.mivenorCbxBitPrecision.ChangeSelectedItemClick = null;
            this.mivenorCbxBitPrecision.ChangeSelectedItemCommittedClick = null;
            this.mivenorCbxBitPrecision.FontSizeComboBox = 9F;
            this.mivenorCbxBitPrecision.FontSizeGroupBox = 9F;
            this.mivenorCbxBitPrecision.GroupBoxName = "";
            this.mivenorCbxBitPrecision.IsUseImage = false;
            this.mivenorCbxBitPrecision.ItemHeightComboBox = 18;
            this.mivenorCbxBitPrecision.Name = "mivenorCbxBitPrecision";
            this.mivenorCbxBitPrecision.SelectedIndex = -1;
            this.toolTip.SetToolTip(this.mivenorCbxBitPrecision, resources.GetString("mivenorCbxBitPrecision.ToolTip"));
            // 
            // lbBitPrecision
            // 
            resources.ApplyResources(this.lbBitPrecision, "lbBitPrecision");
            this.lbBitPrecision.Name = "lbBitPrecision";
            this.toolTip.SetToolTip(this.lbBitPrecision, resources.GetString("lbBitPrecision.ToolTip"));
            // 
            // mivenorLabelChunkSize
            // 
            resources.ApplyResources(this.mivenorLabelChunkSize, "mivenorLabelChunkSize");
            this.mivenorLabelChunkSize.ColorBoder = System.Drawing.Color.Empty;
            this.mivenorLabelChunkSize.Name = "mivenorLabelChunkSize";
            this.toolTip.SetToolTip(this.mivenorLabelChunkSize, resources.GetString("mivenorLabelChunkSize.ToolTip"));
            // 
            // mivenorTextBoxChunkTable
            // 
            resources.ApplyResources(this.mivenorTextBoxChunkTable, "mivenorTextBoxChunkTable");
            this.mivenorTextBoxChunkTable.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTextBoxChunkTable.FontSizeGroupBox = 9F;
            this.mivenorTextBoxChunkTable.GroupBoxName = "";
            this.mivenorTextBoxChunkTable.IsOnlyNumber = true;
            this.mivenorTextBoxChunkTable.IsTextBoxInImportForm = false;
            this.mivenorTextBoxChunkTable.Name = "mivenorTextBoxChunkTable";
            this.mivenorTextBoxChunkTable.PlaceholderText = "";
            this.toolTip.SetToolTip(this.mivenorTextBoxChunkTable, resources.GetString("mivenorTextBoxChunkTable.ToolTip"));
            this.mivenorTextBoxChunkTable.TypeOfTextbox = '\0';
            this.mivenorTextBoxChunkTable.Value = "";
            // 
            // SettingAutoSaveForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SettingAutoSaveForm";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingAutoSave_FormClosing);
            this.Load += new System.EventHandler(this.SettingAutoSave_Load);
            this.pnlFooter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageLogScript.ResumeLayout(false);
            this.tabPageLogScript.PerformLayout();
            this.tabPageTable.ResumeLayout(false);
            this.tabPageTable.PerformLayout();
            this.ResumeLayout(false);

        }                                
        #endregion

         private System.Windows.Forms.Button btnCancel;
         private System.Windows.Forms.Button btnConfirm;
         private System.Windows.Forms.ToolTip toolTip;
         private System.Windows.Forms.Panel pnlFooter;
         private System.Windows.Forms.Panel panel1;
         private System.Windows.Forms.TabControl tabControl1;
         private System.Windows.Forms.TabPage tabPageLogScript;
         private System.Windows.Forms.CheckBox checkLogScript;
         private System.Windows.Forms.Label label2;
         private System.Windows.Forms.Label label1;
         private System.Windows.Forms.TabPage tabPageTable;
         private UI.TalraRen.CustomControl.MIVENORLabel mivenorLabelChunkSize;
         private UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTextBoxChunkTable;
         private System.Windows.Forms.Label lbBitPrecision;
         private UI.TalraRen.MIVENORCombobox mivenorCbxBitPrecision;
         private UI.TalraRen.MIVENORCombobox mivenorCbxDisplayBlankDate;
         private System.Windows.Forms.Label lblBlankDate;
    }
}
