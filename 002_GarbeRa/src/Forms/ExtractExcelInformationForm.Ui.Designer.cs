namespace Forms
{
    partial class ExtractExcelInformationForm
    {
        /// <summary>
        /// Required designer variable 
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// 
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false</param>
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
        /// Required method for Designer support -
        /// do not modify the content of this method with the code editor.
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractExcelInformationForm));
            panel1 = new Panel();
            pnlBody = new Panel();
            dataGridView = new DataGridView();
            pnlExecute = new Panel();
            mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
            btnCancel = new Button();
            btnConfirm = new Button();
            pnlHeader = new Panel();
            mivenorFolderSelect = new GarbeRa.UI.TalraRen.MIVENORExtractExcelInformation.MIVENORFolderSelect();
            panel1.SuspendLayout();
            pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView).BeginInit();
            pnlExecute.SuspendLayout();
            pnlHeader.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(pnlBody);
            panel1.Controls.Add(pnlExecute);
            panel1.Controls.Add(pnlHeader);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // pnlBody
            // 
            pnlBody.Controls.Add(dataGridView);
            resources.ApplyResources(pnlBody, "pnlBody");
            pnlBody.Name = "pnlBody";
            // 
            // dataGridView
            // 
            resources.ApplyResources(dataGridView, "dataGridView");
            dataGridView.BackgroundColor = SystemColors.ControlLightLight;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.Name = "dataGridView";
            dataGridView.RowTemplate.Height = 25;
            // 
            // pnlExecute
            // 
            pnlExecute.Controls.Add(mivenorFileSelect);
            pnlExecute.Controls.Add(btnCancel);
            pnlExecute.Controls.Add(btnConfirm);
            resources.ApplyResources(pnlExecute, "pnlExecute");
            pnlExecute.Name = "pnlExecute";
            // 
            // mivenorFileSelect
            // 
            resources.ApplyResources(mivenorFileSelect, "mivenorFileSelect");
            mivenorFileSelect.ExportMode = false;
            mivenorFileSelect.FilePath = "";
            mivenorFileSelect.FolderMode = false;
            mivenorFileSelect.Mode = GarbeRa.UI.TalraRen.MIVENORFileSelect.SelectMode.SAVE;
            mivenorFileSelect.Name = "mivenorFileSelect";
            mivenorFileSelect.TypeFile = "";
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
            btnConfirm.BackColor = Color.FromArgb(76, 92, 129);
            btnConfirm.ForeColor = Color.White;
            btnConfirm.Name = "btnConfirm";
            btnConfirm.UseVisualStyleBackColor = false;
            btnConfirm.Click += BtnConfirm_Click;
            // 
            // pnlHeader
            // 
            pnlHeader.Controls.Add(mivenorFolderSelect);
            resources.ApplyResources(pnlHeader, "pnlHeader");
            pnlHeader.Name = "pnlHeader";
            // 
            // mivenorFolderSelect
            // 
            resources.ApplyResources(mivenorFolderSelect, "mivenorFolderSelect");
            mivenorFolderSelect.ExportMode = false;
            mivenorFolderSelect.FilePath = "";
            mivenorFolderSelect.Name = "mivenorFolderSelect";
            mivenorFolderSelect.Path = null;
            // 
            // ExtractExcelInformationForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel1);
            Name = "ExtractExcelInformationForm";
            FormClosing += ExtractExcelInformationForm_FormClosing;
            Load += ExtractExcelInformationForm_Load;
            SizeChanged += ExtractExcelInformationForm_SizeChanged;
            panel1.ResumeLayout(false);
            pnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridView).EndInit();
            pnlExecute.ResumeLayout(false);
            pnlHeader.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Panel panel1;
        private Panel pnlHeader;
        private GarbeRa.UI.TalraRen.MIVENORExtractExcelInformation.MIVENORFolderSelect mivenorFolderSelect;
        private Panel pnlExecute;
        private Panel pnlBody;
        private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
        private Button btnCancel;
        private Button btnConfirm;
        private DataGridView dataGridView;
    }
}
