namespace GarbeRa.UI.Forms
{
    partial class MaintainTableForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaintainTableForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnEditNewField = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAddField = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFileName = new System.Windows.Forms.Label();
            this.mivenorMaintainTable = new GarbeRa.UI.TalraRen.CustomControl.MIVENORMaintainTable(false);
            this.tableLayoutPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mivenorMaintainTable)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.panel3, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.label12, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.label13, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.label14, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.label15, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.mivenorMaintainTable, 1, 1);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnEditNewField);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.btnAddField);
            this.panel3.Controls.Add(this.linkLabel2);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // btnEditNewField
            // 
            resources.ApplyResources(this.btnEditNewField, "btnEditNewField");
            this.btnEditNewField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnEditNewField.ForeColor = System.Drawing.Color.White;
            this.btnEditNewField.Name = "btnEditNewField";
            this.btnEditNewField.UseVisualStyleBackColor = false;
            this.btnEditNewField.Click += new System.EventHandler(this.BtnEditNewField_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnSave);
            this.panel4.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnAddField
            // 
            resources.ApplyResources(this.btnAddField, "btnAddField");
            this.btnAddField.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnAddField.ForeColor = System.Drawing.Color.White;
            this.btnAddField.Name = "btnAddField";
            this.btnAddField.UseVisualStyleBackColor = false;
            this.btnAddField.Click += new System.EventHandler(this.BtnAddField_Click);
            // 
            // linkLabel2
            // 
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.TabStop = true;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.lblFileName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // mivenorMaintainTable
            // 
            this.mivenorMaintainTable.AllowDrop = true;
            this.mivenorMaintainTable.AllowUserToAddRows = false;
            this.mivenorMaintainTable.AllowUserToDeleteRows = false;
            this.mivenorMaintainTable.AllowUserToOrderColumns = true;
            this.mivenorMaintainTable.AllowUserToResizeRows = false;
            this.mivenorMaintainTable.BackgroundColor = System.Drawing.Color.White;
            this.mivenorMaintainTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mivenorMaintainTable.CellValueChange = null;
            this.mivenorMaintainTable.ChangeDataType = null;
            this.mivenorMaintainTable.ClickAddNewFieldEvent = null;
            this.mivenorMaintainTable.ClickCellColumnIndex = 0;
            this.mivenorMaintainTable.ClickDeleteFieldEvent = null;
            this.mivenorMaintainTable.ClickEditNewFieldEvent = null;
            this.mivenorMaintainTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mivenorMaintainTable.ColumnHeadersVisible = false;
            this.mivenorMaintainTable.DataSourcePropertiesField = null;
            resources.ApplyResources(this.mivenorMaintainTable, "mivenorMaintainTable");
            this.mivenorMaintainTable.DragAndDropEvent = null;
            this.mivenorMaintainTable.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mivenorMaintainTable.HiddenColumnIndexs = null;
            this.mivenorMaintainTable.IsDefineColumnChanged = false;
            this.mivenorMaintainTable.IsInforColumnChanged = false;
            this.mivenorMaintainTable.IsUseImportForm = true;
            this.mivenorMaintainTable.ListFormatField = ((System.Collections.Generic.List<string>)(resources.GetObject("mivenorMaintainTable.ListFormatField")));
            this.mivenorMaintainTable.ListTypeField = ((System.Collections.Generic.List<string>)(resources.GetObject("mivenorMaintainTable.ListTypeField")));
            this.mivenorMaintainTable.ListDecimalDigits = ((System.Collections.Generic.List<int>)(resources.GetObject("mivenorMaintainTable.ListDecimalDigits")));
            this.mivenorMaintainTable.Name = "mivenorMaintainTable";
            this.mivenorMaintainTable.OriginSchemas = ((System.Collections.Generic.List<GarbeRa.Services.Database.Models.Schema>)(resources.GetObject("mivenorMaintainTable.OriginSchemas")));
            this.mivenorMaintainTable.PathTable = "";
            this.mivenorMaintainTable.RowHeadersVisible = false;
            this.tableLayoutPanel.SetRowSpan(this.mivenorMaintainTable, 5);
            this.mivenorMaintainTable.RowTemplate.Height = 25;
            this.mivenorMaintainTable.TableId = 0;
            this.mivenorMaintainTable.TargetSchemas = ((System.Collections.Generic.List<GarbeRa.Services.Database.Models.Schema>)(resources.GetObject("mivenorMaintainTable.TargetSchemas")));
            this.mivenorMaintainTable.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.mivenorMaintainTable_CellFormatting);
            // 
            // MaintainTableForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "MaintainTableForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainTainTableForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainTainTableForm_Shown);
            this.SizeChanged += new System.EventHandler(this.MaintainTableForm_SizeChanged);
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mivenorMaintainTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAddField;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Button btnEditNewField;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORMaintainTable mivenorMaintainTable;
    }
}
