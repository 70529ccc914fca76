namespace GarbeRa.UI.Forms
{
    partial class CalculateForm
    {
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculateForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            panelOperation = new System.Windows.Forms.Panel();
            button4 = new System.Windows.Forms.Button();
            button15 = new System.Windows.Forms.Button();
            button14 = new System.Windows.Forms.Button();
            button12 = new System.Windows.Forms.Button();
            button11 = new System.Windows.Forms.Button();
            button10 = new System.Windows.Forms.Button();
            btnNot = new System.Windows.Forms.Button();
            button8 = new System.Windows.Forms.Button();
            button7 = new System.Windows.Forms.Button();
            button6 = new System.Windows.Forms.Button();
            button5 = new System.Windows.Forms.Button();
            button3 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            button1 = new System.Windows.Forms.Button();
            btnPlus = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            btnOk = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            panelFunction = new System.Windows.Forms.Panel();
            mivenorTableFunctions = new GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo();
            btnCertification = new System.Windows.Forms.Button();
            label8 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            mivenorTxtBoxSearch = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            label2 = new System.Windows.Forms.Label();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panelRight = new System.Windows.Forms.Panel();
            panelLeft = new System.Windows.Forms.Panel();
            SearchFieldPanel = new System.Windows.Forms.Panel();
            pictureBoxSearch = new System.Windows.Forms.PictureBox();
            mivenorTextBoxSearchField = new System.Windows.Forms.TextBox();
            btnFilterForm = new System.Windows.Forms.Button();
            txtCal = new System.Windows.Forms.TextBox();
            mivenorTableFields = new GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo();
            btnDoubleQuote = new System.Windows.Forms.Button();
            btnBacktick = new System.Windows.Forms.Button();
            panelOperation.SuspendLayout();
            panelFunction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mivenorTableFunctions).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            panelRight.SuspendLayout();
            panelLeft.SuspendLayout();
            SearchFieldPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxSearch).BeginInit();
            ((System.ComponentModel.ISupportInitialize)mivenorTableFields).BeginInit();
            SuspendLayout();
            // 
            // panelOperation
            // 
            resources.ApplyResources(panelOperation, "panelOperation");
            panelOperation.Controls.Add(btnBacktick);
            panelOperation.Controls.Add(btnDoubleQuote);
            panelOperation.Controls.Add(button4);
            panelOperation.Controls.Add(button15);
            panelOperation.Controls.Add(button14);
            panelOperation.Controls.Add(button12);
            panelOperation.Controls.Add(button11);
            panelOperation.Controls.Add(button10);
            panelOperation.Controls.Add(btnNot);
            panelOperation.Controls.Add(button8);
            panelOperation.Controls.Add(button7);
            panelOperation.Controls.Add(button6);
            panelOperation.Controls.Add(button5);
            panelOperation.Controls.Add(button3);
            panelOperation.Controls.Add(button2);
            panelOperation.Controls.Add(button1);
            panelOperation.Controls.Add(btnPlus);
            panelOperation.Name = "panelOperation";
            // 
            // btnDoubleQuote
            // 
            resources.ApplyResources(btnDoubleQuote, "btnDoubleQuote");
            btnDoubleQuote.Name = "btnDoubleQuote";
            btnDoubleQuote.UseVisualStyleBackColor = true;
            // 
            // btnBacktick
            // 
            resources.ApplyResources(btnBacktick, "btnBacktick");
            btnBacktick.Name = "btnBacktick";
            btnBacktick.Tag = "s";
            btnBacktick.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            resources.ApplyResources(button4, "button4");
            button4.Name = "button4";
            button4.UseVisualStyleBackColor = true;
            // 
            // button15
            // 
            resources.ApplyResources(button15, "button15");
            button15.Name = "button15";
            button15.UseVisualStyleBackColor = true;
            // 
            // button14
            // 
            resources.ApplyResources(button14, "button14");
            button14.Name = "button14";
            button14.UseVisualStyleBackColor = true;
            // 
            // button12
            // 
            resources.ApplyResources(button12, "button12");
            button12.Name = "button12";
            button12.UseVisualStyleBackColor = true;
            // 
            // button11
            // 
            resources.ApplyResources(button11, "button11");
            button11.Name = "button11";
            button11.UseVisualStyleBackColor = true;
            // 
            // button10
            // 
            resources.ApplyResources(button10, "button10");
            button10.Name = "button10";
            button10.UseVisualStyleBackColor = true;
            // 
            // btnNot
            // 
            resources.ApplyResources(btnNot, "btnNot");
            btnNot.Name = "btnNot";
            btnNot.UseVisualStyleBackColor = true;
            // 
            // button8
            // 
            resources.ApplyResources(button8, "button8");
            button8.Name = "button8";
            button8.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            resources.ApplyResources(button7, "button7");
            button7.Name = "button7";
            button7.UseVisualStyleBackColor = true;
            // 
            // button6
            // 
            resources.ApplyResources(button6, "button6");
            button6.Name = "button6";
            button6.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            resources.ApplyResources(button5, "button5");
            button5.Name = "button5";
            button5.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            resources.ApplyResources(button3, "button3");
            button3.Name = "button3";
            button3.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            resources.ApplyResources(button2, "button2");
            button2.Name = "button2";
            button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            resources.ApplyResources(button1, "button1");
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            // 
            // btnPlus
            // 
            resources.ApplyResources(btnPlus, "btnPlus");
            btnPlus.Name = "btnPlus";
            btnPlus.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(BtnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnOk.ForeColor = System.Drawing.Color.White;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += new System.EventHandler(BtnOk_Click);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // panelFunction
            // 
            resources.ApplyResources(panelFunction, "panelFunction");
            panelFunction.Controls.Add(mivenorTableFunctions);
            panelFunction.Name = "panelFunction";
            // 
            // mivenorTableFunctions
            // 
            mivenorTableFunctions.AllowUserToAddRows = false;
            mivenorTableFunctions.AllowUserToDeleteRows = false;
            mivenorTableFunctions.AllowUserToResizeRows = false;
            resources.ApplyResources(mivenorTableFunctions, "mivenorTableFunctions");
            mivenorTableFunctions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            mivenorTableFunctions.BackgroundColor = System.Drawing.Color.White;
            mivenorTableFunctions.CheckboxVisible = false;
            mivenorTableFunctions.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            mivenorTableFunctions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            mivenorTableFunctions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            mivenorTableFunctions.DefaultCellStyle = dataGridViewCellStyle2;
            mivenorTableFunctions.EnableHeadersVisualStyles = false;
            mivenorTableFunctions.Functions = false;
            mivenorTableFunctions.HasCheckbox = false;
            mivenorTableFunctions.HasSort = false;
            mivenorTableFunctions.HasTemplate = false;
            mivenorTableFunctions.IsSortFormUsed = false;
            mivenorTableFunctions.IsUseAgeForm = false;
            mivenorTableFunctions.Name = "mivenorTableFunctions";
            mivenorTableFunctions.ReadOnly = true;
            mivenorTableFunctions.RowHeadersVisible = false;
            mivenorTableFunctions.RowTemplate.Height = 25;
            mivenorTableFunctions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            mivenorTableFunctions.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(mivenorTableFunctions_CellDoubleClick);
            // 
            // btnCertification
            // 
            resources.ApplyResources(btnCertification, "btnCertification");
            btnCertification.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            btnCertification.ForeColor = System.Drawing.Color.White;
            btnCertification.Name = "btnCertification";
            btnCertification.UseVisualStyleBackColor = false;
            btnCertification.Click += new System.EventHandler(BtnCertification);
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.Name = "label10";
            // 
            // mivenorTxtBoxSearch
            // 
            resources.ApplyResources(mivenorTxtBoxSearch, "mivenorTxtBoxSearch");
            mivenorTxtBoxSearch.BorderColor = System.Drawing.SystemColors.ControlDark;
            mivenorTxtBoxSearch.FontSizeGroupBox = 9F;
            mivenorTxtBoxSearch.GroupBoxName = "";
            mivenorTxtBoxSearch.IsTextBoxInImportForm = false;
            mivenorTxtBoxSearch.Name = "mivenorTxtBoxSearch";
            mivenorTxtBoxSearch.PlaceholderText = "";
            mivenorTxtBoxSearch.Tag = "";
            mivenorTxtBoxSearch.TypeOfTextbox = '\0';
            mivenorTxtBoxSearch.Value = "";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(panelRight, 1, 0);
            tableLayoutPanel1.Controls.Add(panelLeft, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelRight
            // 
            panelRight.Controls.Add(label10);
            panelRight.Controls.Add(mivenorTxtBoxSearch);
            panelRight.Controls.Add(panelFunction);
            resources.ApplyResources(panelRight, "panelRight");
            panelRight.Name = "panelRight";
            // 
            // panelLeft
            // 
            panelLeft.Controls.Add(SearchFieldPanel);
            panelLeft.Controls.Add(btnFilterForm);
            panelLeft.Controls.Add(txtCal);
            panelLeft.Controls.Add(btnCancel);
            panelLeft.Controls.Add(label1);
            panelLeft.Controls.Add(panelOperation);
            panelLeft.Controls.Add(btnOk);
            panelLeft.Controls.Add(label2);
            panelLeft.Controls.Add(label8);
            panelLeft.Controls.Add(mivenorTableFields);
            panelLeft.Controls.Add(btnCertification);
            resources.ApplyResources(panelLeft, "panelLeft");
            panelLeft.Name = "panelLeft";
            // 
            // SearchFieldPanel
            // 
            SearchFieldPanel.Controls.Add(pictureBoxSearch);
            SearchFieldPanel.Controls.Add(mivenorTextBoxSearchField);
            resources.ApplyResources(SearchFieldPanel, "SearchFieldPanel");
            SearchFieldPanel.Name = "SearchFieldPanel";
            SearchFieldPanel.Paint += new System.Windows.Forms.PaintEventHandler(SearchFieldPanel_Paint);
            // 
            // pictureBoxSearch
            // 
            resources.ApplyResources(pictureBoxSearch, "pictureBoxSearch");
            pictureBoxSearch.BackColor = System.Drawing.SystemColors.ControlLight;
            pictureBoxSearch.Name = "pictureBoxSearch";
            pictureBoxSearch.TabStop = false;
            // 
            // mivenorTextBoxSearchField
            // 
            resources.ApplyResources(mivenorTextBoxSearchField, "mivenorTextBoxSearchField");
            mivenorTextBoxSearchField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            mivenorTextBoxSearchField.Name = "mivenorTextBoxSearchField";
            mivenorTextBoxSearchField.Tag = "";
            mivenorTextBoxSearchField.TextChanged += new System.EventHandler(mivenorTextBoxSearchField_TextChanged);
            // 
            // btnFilterForm
            // 
            resources.ApplyResources(btnFilterForm, "btnFilterForm");
            btnFilterForm.Name = "btnFilterForm";
            btnFilterForm.UseVisualStyleBackColor = true;
            btnFilterForm.Click += new System.EventHandler(btnFilterForm_Click);
            // 
            // txtCal
            // 
            resources.ApplyResources(txtCal, "txtCal");
            txtCal.Name = "txtCal";
            txtCal.KeyDown += new System.Windows.Forms.KeyEventHandler(txtCal_KeyDown);
            // 
            // mivenorTableFields
            // 
            mivenorTableFields.AllowUserToAddRows = false;
            mivenorTableFields.AllowUserToDeleteRows = false;
            mivenorTableFields.AllowUserToResizeRows = false;
            resources.ApplyResources(mivenorTableFields, "mivenorTableFields");
            mivenorTableFields.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            mivenorTableFields.BackgroundColor = System.Drawing.Color.White;
            mivenorTableFields.CheckboxVisible = false;
            mivenorTableFields.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(76, 92, 129);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            mivenorTableFields.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            mivenorTableFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            mivenorTableFields.DefaultCellStyle = dataGridViewCellStyle4;
            mivenorTableFields.EnableHeadersVisualStyles = false;
            mivenorTableFields.Functions = false;
            mivenorTableFields.HasCheckbox = false;
            mivenorTableFields.HasSort = false;
            mivenorTableFields.HasTemplate = false;
            mivenorTableFields.IsSortFormUsed = false;
            mivenorTableFields.IsUseAgeForm = false;
            mivenorTableFields.Name = "mivenorTableFields";
            mivenorTableFields.ReadOnly = true;
            mivenorTableFields.RowHeadersVisible = false;
            mivenorTableFields.RowTemplate.Height = 25;
            mivenorTableFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            mivenorTableFields.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(MivenorTableFields_ColumnHeaderMouseClick);
            // 
            // CalculateForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "CalculateForm";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(CalculateForm_FormClosing);
            Load += new System.EventHandler(CalculateForm_Load);
            SizeChanged += new System.EventHandler(CalculateForm_SizeChanged);
            panelOperation.ResumeLayout(false);
            panelFunction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mivenorTableFunctions).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            panelRight.ResumeLayout(false);
            panelRight.PerformLayout();
            panelLeft.ResumeLayout(false);
            panelLeft.PerformLayout();
            SearchFieldPanel.ResumeLayout(false);
            SearchFieldPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxSearch).EndInit();
            ((System.ComponentModel.ISupportInitialize)mivenorTableFields).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelOperation;
        private System.Windows.Forms.Panel panelFunction;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnPlus;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnCertification;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label10;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtBoxSearch;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label2;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo mivenorTableFunctions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelLeft;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORTableInfo mivenorTableFields;
        private System.Windows.Forms.TextBox txtCal;
        private System.Windows.Forms.Button btnNot;
        private System.Windows.Forms.PictureBox pictureBoxSearch;
        private System.Windows.Forms.PictureBox pictureBoxFilter;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Button btnFilterForm;
        private System.Windows.Forms.TextBox mivenorTextBoxSearchField;
        private System.Windows.Forms.Panel SearchFieldPanel;
        private System.Windows.Forms.Button btnDoubleQuote;
        private System.Windows.Forms.Button btnBacktick;
    }
}
