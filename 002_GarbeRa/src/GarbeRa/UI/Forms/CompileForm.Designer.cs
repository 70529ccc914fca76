namespace GarbeRa.UI.Forms
{
    partial class CompileForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompileForm));
            this.viewCalculateCondition = new System.Windows.Forms.PictureBox();
            this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.lblTextCondition = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlBtn = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlpbcondition = new System.Windows.Forms.Panel();
            this.pnlCondition = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pnlContents = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAggregationTable = new System.Windows.Forms.Panel();
            this.pnlLinkedTable = new System.Windows.Forms.Panel();
            this.lblPrimaryTableName = new System.Windows.Forms.Label();
            this.lblAggregationTblName = new System.Windows.Forms.Label();
            this.mivenorLinkedcbx = new GarbeRa.UI.TalraRen.MIVENORJoinCombobox();
            this.lblLinkedTblName = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.pnlBtn.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlpbcondition.SuspendLayout();
            this.pnlCondition.SuspendLayout();
            this.panel6.SuspendLayout();
            this.pnlContents.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.panel8.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewCalculateCondition
            // 
            this.viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.viewCalculateCondition, "viewCalculateCondition");
            this.viewCalculateCondition.Name = "viewCalculateCondition";
            this.viewCalculateCondition.TabStop = false;
            this.viewCalculateCondition.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
            this.viewCalculateCondition.MouseHover += new System.EventHandler(this.viewCalculateCondition_MouseHover);
            // 
            // mivenorTxtCondition
            // 
            resources.ApplyResources(this.mivenorTxtCondition, "mivenorTxtCondition");
            this.mivenorTxtCondition.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtCondition.FontSizeGroupBox = 9F;
            this.mivenorTxtCondition.GroupBoxName = "";
            this.mivenorTxtCondition.IsTextBoxInImportForm = false;
            this.mivenorTxtCondition.Name = "mivenorTxtCondition";
            this.mivenorTxtCondition.PlaceholderText = "";
            this.mivenorTxtCondition.TypeOfTextbox = '\0';
            this.mivenorTxtCondition.Value = "";
            // 
            // lblTextCondition
            // 
            resources.ApplyResources(this.lblTextCondition, "lblTextCondition");
            this.lblTextCondition.Name = "lblTextCondition";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnConfirm
            // 
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(this.mivenorFileSelect, "mivenorFileSelect");
            this.mivenorFileSelect.ExportMode = false;
            this.mivenorFileSelect.ExtractMode = false;
            this.mivenorFileSelect.FilePath = "";
            this.mivenorFileSelect.FolderMode = false;
            this.mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            this.mivenorFileSelect.Name = "mivenorFileSelect";
            this.mivenorFileSelect.ScriptMode = false;
            this.mivenorFileSelect.SourceMode = false;
            this.mivenorFileSelect.TypeFile = "";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.pnlBtn);
            this.pnlFooter.Controls.Add(this.panel3);
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Name = "pnlFooter";
            // 
            // pnlBtn
            // 
            this.pnlBtn.Controls.Add(this.mivenorFileSelect);
            this.pnlBtn.Controls.Add(this.btnCancel);
            this.pnlBtn.Controls.Add(this.btnConfirm);
            resources.ApplyResources(this.pnlBtn, "pnlBtn");
            this.pnlBtn.Name = "pnlBtn";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pnlpbcondition);
            this.panel3.Controls.Add(this.pnlCondition);
            this.panel3.Controls.Add(this.panel6);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // pnlpbcondition
            // 
            this.pnlpbcondition.Controls.Add(this.viewCalculateCondition);
            resources.ApplyResources(this.pnlpbcondition, "pnlpbcondition");
            this.pnlpbcondition.Name = "pnlpbcondition";
            // 
            // pnlCondition
            // 
            this.pnlCondition.Controls.Add(this.lblTextCondition);
            resources.ApplyResources(this.pnlCondition, "pnlCondition");
            this.pnlCondition.Name = "pnlCondition";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.mivenorTxtCondition);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // pnlContents
            // 
            this.pnlContents.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.pnlContents, "pnlContents");
            this.pnlContents.Name = "pnlContents";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pnlAggregationTable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlLinkedTable, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnlAggregationTable
            // 
            resources.ApplyResources(this.pnlAggregationTable, "pnlAggregationTable");
            this.pnlAggregationTable.Name = "pnlAggregationTable";
            // 
            // pnlLinkedTable
            // 
            resources.ApplyResources(this.pnlLinkedTable, "pnlLinkedTable");
            this.pnlLinkedTable.Name = "pnlLinkedTable";
            // 
            // lblPrimaryTableName
            // 
            resources.ApplyResources(this.lblPrimaryTableName, "lblPrimaryTableName");
            this.lblPrimaryTableName.Name = "lblPrimaryTableName";
            // 
            // lblAggregationTblName
            // 
            resources.ApplyResources(this.lblAggregationTblName, "lblAggregationTblName");
            this.lblAggregationTblName.Name = "lblAggregationTblName";
            // 
            // mivenorLinkedcbx
            // 
            resources.ApplyResources(this.mivenorLinkedcbx, "mivenorLinkedcbx");
            this.mivenorLinkedcbx.BackColor = System.Drawing.Color.White;
            this.mivenorLinkedcbx.DataSource = null;
            this.mivenorLinkedcbx.DisplayMember = "";
            this.mivenorLinkedcbx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.mivenorLinkedcbx.DroppedDown = false;
            this.mivenorLinkedcbx.FormattingEnabled = true;
            this.mivenorLinkedcbx.ItemHeight = 22;
            this.mivenorLinkedcbx.Name = "mivenorLinkedcbx";
            this.mivenorLinkedcbx.SelectedIndex = -1;
            this.mivenorLinkedcbx.SelectedItem = null;
            this.mivenorLinkedcbx.SelectedText = "";
            this.mivenorLinkedcbx.SelectedValue = null;
            this.mivenorLinkedcbx.SelectionLength = 0;
            this.mivenorLinkedcbx.SelectionStart = 0;
            this.mivenorLinkedcbx.ValueMember = "";
            // 
            // lblLinkedTblName
            // 
            resources.ApplyResources(this.lblLinkedTblName, "lblLinkedTblName");
            this.lblLinkedTblName.Name = "lblLinkedTblName";
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.panel8);
            this.pnlHeader.Controls.Add(this.panel4);
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.Name = "pnlHeader";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.lblLinkedTblName, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.mivenorLinkedcbx, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblPrimaryTableName, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblAggregationTblName, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.pnlHeader);
            this.panel1.Controls.Add(this.pnlFooter);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlContents);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // CompileForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "CompileForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CompileForm_FormClosing);
            this.Load += new System.EventHandler(this.CompileForm_Load);
            this.Shown += new System.EventHandler(this.CompileForm_Shown);
            this.SizeChanged += new System.EventHandler(this.CompileForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.viewCalculateCondition)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.pnlBtn.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlpbcondition.ResumeLayout(false);
            this.pnlCondition.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.pnlContents.ResumeLayout(false);
            this.pnlContents.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.Label lblTextCondition;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlBtn;
        private System.Windows.Forms.Panel pnlContents;
        private System.Windows.Forms.Label lblLinkedTblName;
        private System.Windows.Forms.Label lblPrimaryTableName;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel pnlpbcondition;
        private System.Windows.Forms.Panel pnlCondition;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private GarbeRa.UI.TalraRen.MIVENORJoinCombobox mivenorLinkedcbx;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlAggregationTable;
        private System.Windows.Forms.Panel pnlLinkedTable;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lblAggregationTblName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
