namespace Forms
{
    partial class VerifyForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerifyForm));
            panel1 = new System.Windows.Forms.Panel();
            panel3 = new System.Windows.Forms.Panel();
            ErrorLimitsLbl = new System.Windows.Forms.Label();
            errorLimitTxt = new System.Windows.Forms.TextBox();
            mivenorOutputType = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType();
            btnCancel = new System.Windows.Forms.Button();
            btnConfirm = new System.Windows.Forms.Button();
            tableInfoPnl = new System.Windows.Forms.Panel();
            mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            panel2 = new System.Windows.Forms.Panel();
            TableNameLbl = new System.Windows.Forms.Label();
            nameTableLbl = new System.Windows.Forms.Label();
            mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            viewCalculateCondition = new System.Windows.Forms.PictureBox();
            ConditionLbl = new System.Windows.Forms.Label();
            toolTip = new System.Windows.Forms.ToolTip(components);
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)viewCalculateCondition).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(mivenorOutputType);
            panel1.Controls.Add(btnCancel);
            panel1.Controls.Add(btnConfirm);
            panel1.Controls.Add(tableInfoPnl);
            panel1.Controls.Add(mivenorFileSelect);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(mivenorTxtCondition);
            panel1.Controls.Add(viewCalculateCondition);
            panel1.Controls.Add(ConditionLbl);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // panel3
            // 
            panel3.Controls.Add(ErrorLimitsLbl);
            panel3.Controls.Add(errorLimitTxt);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            // 
            // ErrorLimitsLbl
            // 
            resources.ApplyResources(ErrorLimitsLbl, "ErrorLimitsLbl");
            ErrorLimitsLbl.Name = "ErrorLimitsLbl";
            // 
            // errorLimitTxt
            // 
            resources.ApplyResources(errorLimitTxt, "errorLimitTxt");
            errorLimitTxt.Name = "errorLimitTxt";
            errorLimitTxt.KeyPress += errorLimitTxt_KeyPress;
            // 
            // mivenorOutputType
            // 
            resources.ApplyResources(mivenorOutputType, "mivenorOutputType");
            mivenorOutputType.Name = "mivenorOutputType";
            mivenorOutputType.OutputType_Click = null;
            mivenorOutputType.Type = GarbeRa.Services.Constants.OutputType.SCREEN;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // btnConfirm
            // 
            resources.ApplyResources(btnConfirm, "btnConfirm");
            btnConfirm.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = System.Drawing.Color.White;
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // tableInfoPnl
            // 
            resources.ApplyResources(tableInfoPnl, "tableInfoPnl");
            tableInfoPnl.Name = "tableInfoPnl";
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(mivenorFileSelect, "mivenorFileSelect");
            mivenorFileSelect.ExportMode = false;
            mivenorFileSelect.ExtractMode = false;
            mivenorFileSelect.FilePath = "";
            mivenorFileSelect.FolderMode = false;
            mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.OPEN;
            mivenorFileSelect.Name = "mivenorFileSelect";
            mivenorFileSelect.ScriptMode = false;
            mivenorFileSelect.SourceMode = false;
            mivenorFileSelect.TypeFile = "";
            // 
            // panel2
            // 
            panel2.Controls.Add(TableNameLbl);
            panel2.Controls.Add(nameTableLbl);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // TableNameLbl
            // 
            resources.ApplyResources(TableNameLbl, "TableNameLbl");
            TableNameLbl.Name = "TableNameLbl";
            // 
            // nameTableLbl
            // 
            resources.ApplyResources(nameTableLbl, "nameTableLbl");
            nameTableLbl.Name = "nameTableLbl";
            // 
            // mivenorTxtCondition
            // 
            resources.ApplyResources(mivenorTxtCondition, "mivenorTxtCondition");
            mivenorTxtCondition.BackColor = System.Drawing.Color.White;
            mivenorTxtCondition.BorderColor = System.Drawing.SystemColors.ControlDark;
            mivenorTxtCondition.FontSizeGroupBox = 9F;
            mivenorTxtCondition.GroupBoxName = "";
            mivenorTxtCondition.IsTextBoxInImportForm = false;
            mivenorTxtCondition.Name = "mivenorTxtCondition";
            mivenorTxtCondition.PlaceholderText = "";
            mivenorTxtCondition.TypeOfTextbox = '\0';
            mivenorTxtCondition.Value = "";
            // 
            // viewCalculateCondition
            // 
            resources.ApplyResources(viewCalculateCondition, "viewCalculateCondition");
            viewCalculateCondition.Cursor = System.Windows.Forms.Cursors.Hand;
            viewCalculateCondition.Name = "viewCalculateCondition";
            viewCalculateCondition.TabStop = false;
            viewCalculateCondition.Click += ViewCalculateCondition_Click;
            viewCalculateCondition.MouseHover += ViewCalculateCondition_MouseHover;
            // 
            // ConditionLbl
            // 
            resources.ApplyResources(ConditionLbl, "ConditionLbl");
            ConditionLbl.Name = "ConditionLbl";
            // 
            // VerifyForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "VerifyForm";
            FormClosing += VerifyForm_FormClosing;
            Load += VerifyForm_Load;
            SizeChanged += VerifyForm_SizeChanged;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)viewCalculateCondition).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel tableInfoPnl;
        private System.Windows.Forms.Label nameTableLbl;
        private System.Windows.Forms.Label TableNameLbl;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnConfirm;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox errorLimitTxt;
        private System.Windows.Forms.PictureBox viewCalculateCondition;
        private System.Windows.Forms.Label ConditionLbl;
        private System.Windows.Forms.Label ErrorLimitsLbl;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputType mivenorOutputType;
        private System.Windows.Forms.Panel panel3;
    }
}
