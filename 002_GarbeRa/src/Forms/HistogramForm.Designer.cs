namespace Forms
{
	partial class HistogramForm
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlBody = new System.Windows.Forms.Panel();
			this.pnlIntervalNumber = new System.Windows.Forms.Panel();
			this.mivenorTextMaximum = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber();
			this.mivenorTextMinimum = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber();
			this.mivenorTextCustomInterval = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			this.mivenorTextEqualInterval = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber();
			this.lblIntervalUnit = new System.Windows.Forms.Label();
			this.lblMinimum = new System.Windows.Forms.Label();
			this.lblMaximum = new System.Windows.Forms.Label();
			this.rbEqual = new System.Windows.Forms.RadioButton();
			this.rbCustom = new System.Windows.Forms.RadioButton();
			this.pnlHistogramField = new System.Windows.Forms.Panel();
			this.pnlFooter = new System.Windows.Forms.Panel();
			this.mivenorOutputDestinationType = new GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputDestinationType();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.mivenorFileSelect = new GarbeRa.UI.TalraRen.MIVENORFileSelect();
			this.btnCancel = new System.Windows.Forms.Button();
			this.mivenorTxtCondition = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblCondition = new System.Windows.Forms.Label();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.nameLbl = new System.Windows.Forms.Label();
			this.tableNameLbl = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.pnlBody.SuspendLayout();
			this.pnlIntervalNumber.SuspendLayout();
			this.pnlFooter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.pnlHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pnlBody);
			this.panel1.Controls.Add(this.pnlFooter);
			this.panel1.Controls.Add(this.pnlHeader);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// pnlBody
			// 
			this.pnlBody.Controls.Add(this.pnlIntervalNumber);
			this.pnlBody.Controls.Add(this.pnlHistogramField);
			resources.ApplyResources(this.pnlBody, "pnlBody");
			this.pnlBody.Name = "pnlBody";
			// 
			// pnlIntervalNumber
			// 
			resources.ApplyResources(this.pnlIntervalNumber, "pnlIntervalNumber");
			this.pnlIntervalNumber.Controls.Add(this.mivenorTextMaximum);
			this.pnlIntervalNumber.Controls.Add(this.mivenorTextMinimum);
			this.pnlIntervalNumber.Controls.Add(this.mivenorTextCustomInterval);
			this.pnlIntervalNumber.Controls.Add(this.mivenorTextEqualInterval);
			this.pnlIntervalNumber.Controls.Add(this.lblIntervalUnit);
			this.pnlIntervalNumber.Controls.Add(this.lblMinimum);
			this.pnlIntervalNumber.Controls.Add(this.lblMaximum);
			this.pnlIntervalNumber.Controls.Add(this.rbEqual);
			this.pnlIntervalNumber.Controls.Add(this.rbCustom);
			this.pnlIntervalNumber.Name = "pnlIntervalNumber";
			// 
			// mivenorTextMaximum
			// 
			this.mivenorTextMaximum.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.mivenorTextMaximum.FontSizeGroupBox = 9F;
			this.mivenorTextMaximum.GroupBoxName = "";
			this.mivenorTextMaximum.IsOnlyNumber = false;
			this.mivenorTextMaximum.IsTextBoxInImportForm = false;
			resources.ApplyResources(this.mivenorTextMaximum, "mivenorTextMaximum");
			this.mivenorTextMaximum.Name = "mivenorTextMaximum";
			this.mivenorTextMaximum.PlaceholderText = "";
			this.mivenorTextMaximum.TypeOfTextbox = '\0';
			this.mivenorTextMaximum.Value = "";
			// 
			// mivenorTextMinimum
			// 
			this.mivenorTextMinimum.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.mivenorTextMinimum.FontSizeGroupBox = 9F;
			this.mivenorTextMinimum.GroupBoxName = "";
			this.mivenorTextMinimum.IsOnlyNumber = false;
			this.mivenorTextMinimum.IsTextBoxInImportForm = false;
			resources.ApplyResources(this.mivenorTextMinimum, "mivenorTextMinimum");
			this.mivenorTextMinimum.Name = "mivenorTextMinimum";
			this.mivenorTextMinimum.PlaceholderText = "";
			this.mivenorTextMinimum.TypeOfTextbox = '\0';
			this.mivenorTextMinimum.Value = "";
			// 
			// mivenorTextCustomInterval
			// 
			this.mivenorTextCustomInterval.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.mivenorTextCustomInterval.FontSizeGroupBox = 9F;
			this.mivenorTextCustomInterval.GroupBoxName = "";
			this.mivenorTextCustomInterval.IsTextBoxInImportForm = false;
			resources.ApplyResources(this.mivenorTextCustomInterval, "mivenorTextCustomInterval");
			this.mivenorTextCustomInterval.Name = "mivenorTextCustomInterval";
			this.mivenorTextCustomInterval.PlaceholderText = "";
			this.mivenorTextCustomInterval.TypeOfTextbox = '\0';
			this.mivenorTextCustomInterval.Value = "";
			// 
			// mivenorTextEqualInterval
			// 
			this.mivenorTextEqualInterval.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.mivenorTextEqualInterval.FontSizeGroupBox = 9F;
			this.mivenorTextEqualInterval.GroupBoxName = "";
			this.mivenorTextEqualInterval.IsOnlyNumber = false;
			this.mivenorTextEqualInterval.IsTextBoxInImportForm = false;
			resources.ApplyResources(this.mivenorTextEqualInterval, "mivenorTextEqualInterval");
			this.mivenorTextEqualInterval.Name = "mivenorTextEqualInterval";
			this.mivenorTextEqualInterval.PlaceholderText = "";
			this.mivenorTextEqualInterval.TypeOfTextbox = '\0';
			this.mivenorTextEqualInterval.Value = "10";
			// 
			// lblIntervalUnit
			// 
			resources.ApplyResources(this.lblIntervalUnit, "lblIntervalUnit");
			this.lblIntervalUnit.Name = "lblIntervalUnit";
			// 
			// lblMinimum
			// 
			resources.ApplyResources(this.lblMinimum, "lblMinimum");
			this.lblMinimum.Name = "lblMinimum";
			// 
			// lblMaximum
			// 
			resources.ApplyResources(this.lblMaximum, "lblMaximum");
			this.lblMaximum.Name = "lblMaximum";
			// 
			// rbEqual
			// 
			resources.ApplyResources(this.rbEqual, "rbEqual");
			this.rbEqual.Checked = true;
			this.rbEqual.Name = "rbEqual";
			this.rbEqual.TabStop = true;
			this.rbEqual.UseVisualStyleBackColor = true;
			this.rbEqual.CheckedChanged += new System.EventHandler(this.RbEqual_CheckedChanged);
			// 
			// rbCustom
			// 
			resources.ApplyResources(this.rbCustom, "rbCustom");
			this.rbCustom.Name = "rbCustom";
			this.rbCustom.UseVisualStyleBackColor = true;
			// 
			// pnlHistogramField
			// 
			resources.ApplyResources(this.pnlHistogramField, "pnlHistogramField");
			this.pnlHistogramField.Name = "pnlHistogramField";
			// 
			// pnlFooter
			// 
			this.pnlFooter.Controls.Add(this.mivenorOutputDestinationType);
			this.pnlFooter.Controls.Add(this.btnConfirm);
			this.pnlFooter.Controls.Add(this.mivenorFileSelect);
			this.pnlFooter.Controls.Add(this.btnCancel);
			this.pnlFooter.Controls.Add(this.mivenorTxtCondition);
			this.pnlFooter.Controls.Add(this.pictureBox1);
			this.pnlFooter.Controls.Add(this.lblCondition);
			resources.ApplyResources(this.pnlFooter, "pnlFooter");
			this.pnlFooter.Name = "pnlFooter";
			// 
			// mivenorOutputDestinationType
			// 
			resources.ApplyResources(this.mivenorOutputDestinationType, "mivenorOutputDestinationType");
			this.mivenorOutputDestinationType.Name = "mivenorOutputDestinationType";
			this.mivenorOutputDestinationType.OutputDestinationType_Click = null;
			this.mivenorOutputDestinationType.Type = GarbeRa.Services.Constants.OutputType.SCREEN;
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
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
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
			// pictureBox1
			// 
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.ViewCalculateCondition_Click);
			// 
			// lblCondition
			// 
			resources.ApplyResources(this.lblCondition, "lblCondition");
			this.lblCondition.Name = "lblCondition";
			// 
			// pnlHeader
			// 
			this.pnlHeader.Controls.Add(this.nameLbl);
			this.pnlHeader.Controls.Add(this.tableNameLbl);
			resources.ApplyResources(this.pnlHeader, "pnlHeader");
			this.pnlHeader.Name = "pnlHeader";
			// 
			// nameLbl
			// 
			resources.ApplyResources(this.nameLbl, "nameLbl");
			this.nameLbl.Name = "nameLbl";
			// 
			// tableNameLbl
			// 
			resources.ApplyResources(this.tableNameLbl, "tableNameLbl");
			this.tableNameLbl.Name = "tableNameLbl";
			// 
			// HistogramForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "HistogramForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HistogramForm_FormClosing);
			this.Load += new System.EventHandler(this.HistogramForm_Load);
			this.panel1.ResumeLayout(false);
			this.pnlBody.ResumeLayout(false);
			this.pnlIntervalNumber.ResumeLayout(false);
			this.pnlIntervalNumber.PerformLayout();
			this.pnlFooter.ResumeLayout(false);
			this.pnlFooter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.pnlHeader.ResumeLayout(false);
			this.pnlHeader.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Panel pnlBody;
		private System.Windows.Forms.Panel pnlFooter;
		private System.Windows.Forms.Label nameLbl;
		private System.Windows.Forms.Label tableNameLbl;
		private System.Windows.Forms.Label lblIntervalUnit;
		private System.Windows.Forms.Label lblMinimum;
		private System.Windows.Forms.Label lblMaximum;
		private System.Windows.Forms.RadioButton rbEqual;
		private System.Windows.Forms.RadioButton rbCustom;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblCondition;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTxtCondition;
		private System.Windows.Forms.Button btnConfirm;
		private GarbeRa.UI.TalraRen.MIVENORFileSelect mivenorFileSelect;
		private System.Windows.Forms.Button btnCancel;
		private GarbeRa.UI.TalraRen.CustomControl.MIVENOROutputDestinationType mivenorOutputDestinationType;
		private System.Windows.Forms.Panel pnlHistogramField;
		private System.Windows.Forms.Panel pnlIntervalNumber;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTextEqualInterval;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTextCustomInterval;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTextMaximum;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTextMinimum;
	}
}
