namespace TalraRen.CustomControl.MIVENORImportForm
{
    partial class MIVENORPreviewExcel
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コードはデザイナーによって生成されます

        /// <summary> 
        /// デザイナーのサポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORPreviewExcel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.mivenorLabel6 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.checkBoxImportFile = new System.Windows.Forms.CheckBox();
            this.mivenorTxtStartLine = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.label3 = new System.Windows.Forms.Label();
            this.mivenorLabel1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.lbxSheetName = new System.Windows.Forms.ListBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.panel9 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.mivenorFilePreviewTable = new MIVENORFilePreviewTable();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblFileName = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel7);
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.panel5);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Controls.Add(this.panel11);
            this.panel7.Controls.Add(this.panel10);
            this.panel7.Controls.Add(this.panel9);
            this.panel7.Controls.Add(this.panel8);
            this.panel7.Name = "panel7";
            // 
            // panel11
            // 
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Controls.Add(this.panel14);
            this.panel11.Controls.Add(this.lbxSheetName);
            this.panel11.Name = "panel11";
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.mivenorLabel6);
            this.panel14.Controls.Add(this.checkBoxImportFile);
            this.panel14.Controls.Add(this.mivenorTxtStartLine);
            this.panel14.Controls.Add(this.label3);
            this.panel14.Controls.Add(this.mivenorLabel1);
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.Name = "panel14";
            // 
            // mivenorLabel6
            // 
            this.mivenorLabel6.ColorBoder = System.Drawing.Color.Empty;
            resources.ApplyResources(this.mivenorLabel6, "mivenorLabel6");
            this.mivenorLabel6.Name = "mivenorLabel6";
            // 
            // checkBoxImportFile
            // 
            resources.ApplyResources(this.checkBoxImportFile, "checkBoxImportFile");
            this.checkBoxImportFile.Name = "checkBoxImportFile";
            this.checkBoxImportFile.UseVisualStyleBackColor = true;
            // 
            // mivenorTxtStartLine
            // 
            this.mivenorTxtStartLine.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.mivenorTxtStartLine.FontSizeGroupBox = 9F;
            this.mivenorTxtStartLine.GroupBoxName = "";
            this.mivenorTxtStartLine.IsTextBoxInImportForm = true;
            resources.ApplyResources(this.mivenorTxtStartLine, "mivenorTxtStartLine");
            this.mivenorTxtStartLine.Name = "mivenorTxtStartLine";
            this.mivenorTxtStartLine.PlaceholderText = "";
            this.mivenorTxtStartLine.TypeOfTextbox = '\0';
            this.mivenorTxtStartLine.Value = "1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // mivenorLabel1
            // 
            this.mivenorLabel1.ColorBoder = System.Drawing.Color.Empty;
            resources.ApplyResources(this.mivenorLabel1, "mivenorLabel1");
            this.mivenorLabel1.Name = "mivenorLabel1";
            // 
            // lbxSheetName
            // 
            this.lbxSheetName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbxSheetName, "lbxSheetName");
            this.lbxSheetName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbxSheetName.FormattingEnabled = true;
            this.lbxSheetName.Name = "lbxSheetName";
            this.lbxSheetName.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ListBox_DrawItems);
            this.lbxSheetName.SelectedIndexChanged += new System.EventHandler(this.LbxSheetName_SelectedIndexChanged);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.btnCancel);
            this.panel10.Controls.Add(this.btnNext);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.linkLabel1);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label1);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel6
            // 
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.mivenorFilePreviewTable);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // mivenorFilePreviewTable
            // 
            resources.ApplyResources(this.mivenorFilePreviewTable, "mivenorFilePreviewTable");
            this.mivenorFilePreviewTable.Name = "mivenorFilePreviewTable";
            this.mivenorFilePreviewTable.StartLine = ((long)(1));
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.panel13);
            this.panel3.Controls.Add(this.panel12);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel13
            // 
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Name = "panel13";
            // 
            // panel12
            // 
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Name = "panel12";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblFileName);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // MIVENORPreviewExcel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MIVENORPreviewExcel";
            this.Load += new System.EventHandler(this.MIVENORPreviewExcel_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Label label2;
        private MIVENORFilePreviewTable mivenorFilePreviewTable;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel14;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel6;
        private System.Windows.Forms.CheckBox checkBoxImportFile;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtStartLine;
        private System.Windows.Forms.Label label3;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel mivenorLabel1;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lbxSheetName;
    }
}
