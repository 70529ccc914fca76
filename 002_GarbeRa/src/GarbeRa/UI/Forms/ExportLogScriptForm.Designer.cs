namespace GarbeRa.UI.Forms
{
    partial class ExportLogScriptForm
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportLogScriptForm));
            btnCancel = new Button();
            btnConfirm = new Button();
            toolTip = new ToolTip(components);
            pnlFooter = new Panel();
            pnlContainer = new Panel();
            pnlBody = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            lbl_t_cmt = new Label();
            lbl_i_cmt = new Label();
            lbl_h_cmt = new Label();
            lbl_n_cmt = new Label();
            lbl_o_cmt = new Label();
            lbl_p_cmt = new Label();
            lblPreview = new Label();
            lblCommand = new Label();
            lblScript = new Label();
            panelCommand = new Panel();
            lblContentCmd = new TextBox();
            panelContentPreview = new Panel();
            lblContentPreview = new RichTextBox();
            txt_h_cmt = new TextBox();
            txt_n_cmt = new TextBox();
            txt_i_cmt = new TextBox();
            txt_p_cmt = new TextBox();
            txt_o_cmt = new TextBox();
            txt_t_cmt = new TextBox();
            pnlSavePathScript = new Panel();
            mivenorFileSelect1 = new TalraRen.MIVENORFileSelect();
            cbxScript = new ComboBox();
            pnlFooter.SuspendLayout();
            pnlContainer.SuspendLayout();
            pnlBody.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panelCommand.SuspendLayout();
            panelContentPreview.SuspendLayout();
            pnlSavePathScript.SuspendLayout();
            SuspendLayout();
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
            // pnlFooter
            // 
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Controls.Add(btnConfirm);
            resources.ApplyResources(pnlFooter, "pnlFooter");
            pnlFooter.Name = "pnlFooter";
            // 
            // pnlContainer
            // 
            pnlContainer.Controls.Add(pnlBody);
            pnlContainer.Controls.Add(pnlFooter);
            resources.ApplyResources(pnlContainer, "pnlContainer");
            pnlContainer.Name = "pnlContainer";
            // 
            // pnlBody
            // 
            pnlBody.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(pnlBody, "pnlBody");
            pnlBody.Name = "pnlBody";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = Color.White;
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(lbl_t_cmt, 0, 7);
            tableLayoutPanel1.Controls.Add(lbl_i_cmt, 0, 4);
            tableLayoutPanel1.Controls.Add(lbl_h_cmt, 0, 2);
            tableLayoutPanel1.Controls.Add(lbl_n_cmt, 0, 3);
            tableLayoutPanel1.Controls.Add(lbl_o_cmt, 0, 6);
            tableLayoutPanel1.Controls.Add(lbl_p_cmt, 0, 5);
            tableLayoutPanel1.Controls.Add(lblPreview, 0, 8);
            tableLayoutPanel1.Controls.Add(lblCommand, 0, 0);
            tableLayoutPanel1.Controls.Add(lblScript, 0, 1);
            tableLayoutPanel1.Controls.Add(panelCommand, 1, 0);
            tableLayoutPanel1.Controls.Add(panelContentPreview, 1, 8);
            tableLayoutPanel1.Controls.Add(txt_h_cmt, 1, 2);
            tableLayoutPanel1.Controls.Add(txt_n_cmt, 1, 3);
            tableLayoutPanel1.Controls.Add(txt_i_cmt, 1, 4);
            tableLayoutPanel1.Controls.Add(txt_p_cmt, 1, 5);
            tableLayoutPanel1.Controls.Add(txt_o_cmt, 1, 6);
            tableLayoutPanel1.Controls.Add(txt_t_cmt, 1, 7);
            tableLayoutPanel1.Controls.Add(pnlSavePathScript, 1, 1);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lbl_t_cmt
            // 
            lbl_t_cmt.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lbl_t_cmt, "lbl_t_cmt");
            lbl_t_cmt.Name = "lbl_t_cmt";
            // 
            // lbl_i_cmt
            // 
            lbl_i_cmt.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lbl_i_cmt, "lbl_i_cmt");
            lbl_i_cmt.Name = "lbl_i_cmt";
            // 
            // lbl_h_cmt
            // 
            lbl_h_cmt.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lbl_h_cmt, "lbl_h_cmt");
            lbl_h_cmt.Name = "lbl_h_cmt";
            // 
            // lbl_n_cmt
            // 
            lbl_n_cmt.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lbl_n_cmt, "lbl_n_cmt");
            lbl_n_cmt.Name = "lbl_n_cmt";
            // 
            // lbl_o_cmt
            // 
            lbl_o_cmt.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lbl_o_cmt, "lbl_o_cmt");
            lbl_o_cmt.Name = "lbl_o_cmt";
            // 
            // lbl_p_cmt
            // 
            lbl_p_cmt.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lbl_p_cmt, "lbl_p_cmt");
            lbl_p_cmt.Name = "lbl_p_cmt";
            // 
            // lblPreview
            // 
            lblPreview.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lblPreview, "lblPreview");
            lblPreview.Name = "lblPreview";
            // 
            // lblCommand
            // 
            lblCommand.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lblCommand, "lblCommand");
            lblCommand.Name = "lblCommand";
            // 
            // lblScript
            // 
            lblScript.BackColor = Color.FromArgb(238, 238, 238);
            resources.ApplyResources(lblScript, "lblScript");
            lblScript.Name = "lblScript";
            // 
            // panelCommand
            // 
            resources.ApplyResources(panelCommand, "panelCommand");
            panelCommand.BorderStyle = BorderStyle.FixedSingle;
            panelCommand.Controls.Add(lblContentCmd);
            panelCommand.Name = "panelCommand";
            // 
            // lblContentCmd
            // 
            lblContentCmd.BackColor = Color.White;
            lblContentCmd.BorderStyle = BorderStyle.None;
            resources.ApplyResources(lblContentCmd, "lblContentCmd");
            lblContentCmd.Name = "lblContentCmd";
            lblContentCmd.ReadOnly = true;
            // 
            // panelContentPreview
            // 
            resources.ApplyResources(panelContentPreview, "panelContentPreview");
            panelContentPreview.BorderStyle = BorderStyle.FixedSingle;
            panelContentPreview.Controls.Add(lblContentPreview);
            panelContentPreview.Name = "panelContentPreview";
            // 
            // lblContentPreview
            // 
            lblContentPreview.BackColor = Color.White;
            lblContentPreview.BorderStyle = BorderStyle.None;
            resources.ApplyResources(lblContentPreview, "lblContentPreview");
            lblContentPreview.ForeColor = Color.Green;
            lblContentPreview.Name = "lblContentPreview";
            lblContentPreview.ReadOnly = true;
            // 
            // txt_h_cmt
            // 
            resources.ApplyResources(txt_h_cmt, "txt_h_cmt");
            txt_h_cmt.Name = "txt_h_cmt";
            // 
            // txt_n_cmt
            // 
            resources.ApplyResources(txt_n_cmt, "txt_n_cmt");
            txt_n_cmt.Name = "txt_n_cmt";
            // 
            // txt_i_cmt
            // 
            resources.ApplyResources(txt_i_cmt, "txt_i_cmt");
            txt_i_cmt.Name = "txt_i_cmt";
            // 
            // txt_p_cmt
            // 
            resources.ApplyResources(txt_p_cmt, "txt_p_cmt");
            txt_p_cmt.Name = "txt_p_cmt";
            // 
            // txt_o_cmt
            // 
            resources.ApplyResources(txt_o_cmt, "txt_o_cmt");
            txt_o_cmt.Name = "txt_o_cmt";
            // 
            // txt_t_cmt
            // 
            resources.ApplyResources(txt_t_cmt, "txt_t_cmt");
            txt_t_cmt.Name = "txt_t_cmt";
            // 
            // pnlSavePathScript
            // 
            pnlSavePathScript.Controls.Add(mivenorFileSelect1);
            pnlSavePathScript.Controls.Add(cbxScript);
            resources.ApplyResources(pnlSavePathScript, "pnlSavePathScript");
            pnlSavePathScript.Name = "pnlSavePathScript";
            // 
            // mivenorFileSelect1
            // 
            mivenorFileSelect1.ExportMode = false;
            mivenorFileSelect1.ExtractMode = false;
            mivenorFileSelect1.FilePath = "";
            mivenorFileSelect1.FolderMode = false;
            resources.ApplyResources(mivenorFileSelect1, "mivenorFileSelect1");
            mivenorFileSelect1.Mode = TalraRen.MIVENORFileSelect.SelectMode.OPEN;
            mivenorFileSelect1.Name = "mivenorFileSelect1";
            mivenorFileSelect1.ScriptMode = false;
            mivenorFileSelect1.TypeFile = "";
            // 
            // cbxScript
            // 
            cbxScript.BackColor = Color.White;
            cbxScript.DrawMode = DrawMode.OwnerDrawFixed;
            cbxScript.DropDownHeight = 170;
            cbxScript.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(cbxScript, "cbxScript");
            cbxScript.Name = "cbxScript";
            // 
            // ExportLogScriptForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(pnlContainer);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "ExportLogScriptForm";
            FormClosing += ExportLogScriptForm_FormClosing;
            Load += ExportLogScriptForm_Load;
            SizeChanged += ExportLogScriptForm_SizeChanged;
            pnlFooter.ResumeLayout(false);
            pnlContainer.ResumeLayout(false);
            pnlBody.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelCommand.ResumeLayout(false);
            panelCommand.PerformLayout();
            panelContentPreview.ResumeLayout(false);
            pnlSavePathScript.ResumeLayout(false);
            ResumeLayout(false);
        }

        private Button btnCancel;
        private Button btnConfirm;
        private ToolTip toolTip;
        private Panel pnlFooter;
        private Panel pnlContainer;
        private Panel pnlBody;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lbl_t_cmt;
        private Label lbl_i_cmt;
        private Label lbl_h_cmt;
        private Label lbl_n_cmt;
        private Label lbl_o_cmt;
        private Label lbl_p_cmt;
        private Label lblPreview;
        private Label lblCommand;
        private Label lblScript;
        private Panel panelCommand;
        private TextBox lblContentCmd;
        private Panel panelContentPreview;
        private RichTextBox lblContentPreview;
        private TextBox txt_h_cmt;
        private TextBox txt_n_cmt;
        private TextBox txt_i_cmt;
        private TextBox txt_p_cmt;
        private TextBox txt_o_cmt;
        private TextBox txt_t_cmt;
        private Panel pnlSavePathScript;
        private ComboBox cbxScript;
        private TalraRen.MIVENORFileSelect mivenorFileSelect1;
    }
}
