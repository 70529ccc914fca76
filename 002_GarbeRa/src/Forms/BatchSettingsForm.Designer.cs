#nullable disable
using System.Windows.Forms;

namespace Forms {
	partial class BatchSettingsForm {
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchSettingsForm));
			panel1 = new System.Windows.Forms.Panel();
			pnlBody = new System.Windows.Forms.Panel();
			pnlSettingsBatch = new System.Windows.Forms.Panel();
			btnSelectTable = new System.Windows.Forms.Button();
			panelRadioSecurity = new System.Windows.Forms.Panel();
			radioBtnLogedInOrNot = new System.Windows.Forms.RadioButton();
			radioBtnLogedIn = new System.Windows.Forms.RadioButton();
			panelUserInfo = new System.Windows.Forms.Panel();
			lblUserDescription = new System.Windows.Forms.Label();
			pbShowPassword = new System.Windows.Forms.PictureBox();
			lblPassword = new System.Windows.Forms.Label();
			lblUser = new System.Windows.Forms.Label();
			pbHidePassWord = new System.Windows.Forms.PictureBox();
			txtPassword = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			txtUserName = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			lblSecurity = new System.Windows.Forms.Label();
			mivenorTextBoxResultMessage = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			mivenorTextBoxEmailAdress = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			mivenorTextBoxNotificationTargetTable = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			mivenorTextBoxBatchName = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
			pnlBtnTrigger = new System.Windows.Forms.Panel();
			btnDeleteTrigger = new System.Windows.Forms.Button();
			btnAddTrigger = new System.Windows.Forms.Button();
			btnEditTrigger = new System.Windows.Forms.Button();
			triggerPnl = new System.Windows.Forms.Panel();
			lblTriggerSettings = new System.Windows.Forms.Label();
			listScriptPnl = new System.Windows.Forms.Panel();
			lblBatchName = new System.Windows.Forms.Label();
			lblScript = new System.Windows.Forms.Label();
			lblResultMessage = new System.Windows.Forms.Label();
			lblEmail = new System.Windows.Forms.Label();
			lblNotificationTargetTable = new System.Windows.Forms.Label();
			pnlFooter = new System.Windows.Forms.Panel();
			btnConfirm = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			pnlHeader = new System.Windows.Forms.Panel();
			lblProjectName = new System.Windows.Forms.Label();
			lblProject = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			pnlBody.SuspendLayout();
			pnlSettingsBatch.SuspendLayout();
			panelRadioSecurity.SuspendLayout();
			panelUserInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pbShowPassword).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbHidePassWord).BeginInit();
			pnlBtnTrigger.SuspendLayout();
			pnlFooter.SuspendLayout();
			pnlHeader.SuspendLayout();
			SuspendLayout();
			// 
			// panel1
			// 
			resources.ApplyResources(panel1, "panel1");
			panel1.Controls.Add(pnlBody);
			panel1.Controls.Add(pnlFooter);
			panel1.Controls.Add(pnlHeader);
			panel1.Name = "panel1";
			// 
			// pnlBody
			// 
			resources.ApplyResources(pnlBody, "pnlBody");
			pnlBody.Controls.Add(pnlSettingsBatch);
			pnlBody.Name = "pnlBody";
			// 
			// pnlSettingsBatch
			// 
			resources.ApplyResources(pnlSettingsBatch, "pnlSettingsBatch");
			pnlSettingsBatch.Controls.Add(btnSelectTable);
			pnlSettingsBatch.Controls.Add(panelRadioSecurity);
			pnlSettingsBatch.Controls.Add(panelUserInfo);
			pnlSettingsBatch.Controls.Add(lblSecurity);
			pnlSettingsBatch.Controls.Add(mivenorTextBoxResultMessage);
			pnlSettingsBatch.Controls.Add(mivenorTextBoxEmailAdress);
			pnlSettingsBatch.Controls.Add(mivenorTextBoxNotificationTargetTable);
			pnlSettingsBatch.Controls.Add(mivenorTextBoxBatchName);
			pnlSettingsBatch.Controls.Add(pnlBtnTrigger);
			pnlSettingsBatch.Controls.Add(triggerPnl);
			pnlSettingsBatch.Controls.Add(lblTriggerSettings);
			pnlSettingsBatch.Controls.Add(listScriptPnl);
			pnlSettingsBatch.Controls.Add(lblBatchName);
			pnlSettingsBatch.Controls.Add(lblScript);
			pnlSettingsBatch.Controls.Add(lblResultMessage);
			pnlSettingsBatch.Controls.Add(lblEmail);
			pnlSettingsBatch.Controls.Add(lblNotificationTargetTable);
			pnlSettingsBatch.Name = "pnlSettingsBatch";
			// 
			// btnSelectTable
			// 
			resources.ApplyResources(btnSelectTable, "btnSelectTable");
			btnSelectTable.Name = "btnSelectTable";
			btnSelectTable.UseVisualStyleBackColor = true;
			btnSelectTable.Click += BtnSelectTable_Click;
			// 
			// panelRadioSecurity
			// 
			resources.ApplyResources(panelRadioSecurity, "panelRadioSecurity");
			panelRadioSecurity.Controls.Add(radioBtnLogedInOrNot);
			panelRadioSecurity.Controls.Add(radioBtnLogedIn);
			panelRadioSecurity.Name = "panelRadioSecurity";
			// 
			// radioBtnLogedInOrNot
			// 
			resources.ApplyResources(radioBtnLogedInOrNot, "radioBtnLogedInOrNot");
			radioBtnLogedInOrNot.Name = "radioBtnLogedInOrNot";
			radioBtnLogedInOrNot.UseVisualStyleBackColor = true;
			radioBtnLogedInOrNot.CheckedChanged += RadioBtnSecurity_CheckedChanged;
			// 
			// radioBtnLogedIn
			// 
			resources.ApplyResources(radioBtnLogedIn, "radioBtnLogedIn");
			radioBtnLogedIn.Checked = true;
			radioBtnLogedIn.Name = "radioBtnLogedIn";
			radioBtnLogedIn.TabStop = true;
			radioBtnLogedIn.UseVisualStyleBackColor = true;
			radioBtnLogedIn.CheckedChanged += RadioBtnSecurity_CheckedChanged;
			// 
			// panelUserInfo
			// 
			resources.ApplyResources(panelUserInfo, "panelUserInfo");
			panelUserInfo.Controls.Add(lblUserDescription);
			panelUserInfo.Controls.Add(pbShowPassword);
			panelUserInfo.Controls.Add(lblPassword);
			panelUserInfo.Controls.Add(lblUser);
			panelUserInfo.Controls.Add(pbHidePassWord);
			panelUserInfo.Controls.Add(txtPassword);
			panelUserInfo.Controls.Add(txtUserName);
			panelUserInfo.Name = "panelUserInfo";
			// 
			// lblUserDescription
			// 
			resources.ApplyResources(lblUserDescription, "lblUserDescription");
			lblUserDescription.Name = "lblUserDescription";
			// 
			// pbShowPassword
			// 
			resources.ApplyResources(pbShowPassword, "pbShowPassword");
			pbShowPassword.Cursor = Cursors.Hand;
			pbShowPassword.Name = "pbShowPassword";
			pbShowPassword.TabStop = false;
			pbShowPassword.Click += PbShowPassword_Click;
			// 
			// lblPassword
			// 
			resources.ApplyResources(lblPassword, "lblPassword");
			lblPassword.Name = "lblPassword";
			// 
			// lblUser
			// 
			resources.ApplyResources(lblUser, "lblUser");
			lblUser.Name = "lblUser";
			// 
			// pbHidePassWord
			// 
			resources.ApplyResources(pbHidePassWord, "pbHidePassWord");
			pbHidePassWord.Cursor = Cursors.Hand;
			pbHidePassWord.Name = "pbHidePassWord";
			pbHidePassWord.TabStop = false;
			pbHidePassWord.Click += PbHidePassWord_Click;
			// 
			// txtPassword
			// 
			resources.ApplyResources(txtPassword, "txtPassword");
			txtPassword.BorderColor = System.Drawing.SystemColors.ControlDark;
			txtPassword.FontSizeGroupBox = 9F;
			txtPassword.GroupBoxName = "";
			txtPassword.IsTextBoxInImportForm = false;
			txtPassword.Name = "txtPassword";
			txtPassword.PlaceholderText = "";
			txtPassword.TypeOfTextbox = '\0';
			txtPassword.Value = "";
			// 
			// txtUserName
			// 
			resources.ApplyResources(txtUserName, "txtUserName");
			txtUserName.BorderColor = System.Drawing.SystemColors.ControlDark;
			txtUserName.FontSizeGroupBox = 9F;
			txtUserName.GroupBoxName = "";
			txtUserName.IsTextBoxInImportForm = false;
			txtUserName.Name = "txtUserName";
			txtUserName.PlaceholderText = "";
			txtUserName.TypeOfTextbox = '\0';
			txtUserName.Value = "";
			// 
			// lblSecurity
			// 
			resources.ApplyResources(lblSecurity, "lblSecurity");
			lblSecurity.Name = "lblSecurity";
			// 
			// mivenorTextBoxResultMessage
			// 
			resources.ApplyResources(mivenorTextBoxResultMessage, "mivenorTextBoxResultMessage");
			mivenorTextBoxResultMessage.BorderColor = System.Drawing.SystemColors.ControlDark;
			mivenorTextBoxResultMessage.FontSizeGroupBox = 9F;
			mivenorTextBoxResultMessage.GroupBoxName = "";
			mivenorTextBoxResultMessage.IsTextBoxInImportForm = false;
			mivenorTextBoxResultMessage.Name = "mivenorTextBoxResultMessage";
			mivenorTextBoxResultMessage.PlaceholderText = "";
			mivenorTextBoxResultMessage.TypeOfTextbox = '\0';
			mivenorTextBoxResultMessage.Value = "";
			// 
			// mivenorTextBoxEmailAdress
			// 
			resources.ApplyResources(mivenorTextBoxEmailAdress, "mivenorTextBoxEmailAdress");
			mivenorTextBoxEmailAdress.BorderColor = System.Drawing.SystemColors.ControlDark;
			mivenorTextBoxEmailAdress.FontSizeGroupBox = 9F;
			mivenorTextBoxEmailAdress.GroupBoxName = "";
			mivenorTextBoxEmailAdress.IsTextBoxInImportForm = false;
			mivenorTextBoxEmailAdress.Name = "mivenorTextBoxEmailAdress";
			mivenorTextBoxEmailAdress.PlaceholderText = "";
			mivenorTextBoxEmailAdress.TypeOfTextbox = '\0';
			mivenorTextBoxEmailAdress.Value = "";
			// 
			// mivenorTextBoxNotificationTargetTable
			// 
			resources.ApplyResources(mivenorTextBoxNotificationTargetTable, "mivenorTextBoxNotificationTargetTable");
			mivenorTextBoxNotificationTargetTable.BorderColor = System.Drawing.SystemColors.ControlDark;
			mivenorTextBoxNotificationTargetTable.FontSizeGroupBox = 9F;
			mivenorTextBoxNotificationTargetTable.GroupBoxName = "";
			mivenorTextBoxNotificationTargetTable.IsTextBoxInImportForm = false;
			mivenorTextBoxNotificationTargetTable.Name = "mivenorTextBoxNotificationTargetTable";
			mivenorTextBoxNotificationTargetTable.PlaceholderText = "";
			mivenorTextBoxNotificationTargetTable.TypeOfTextbox = '\0';
			mivenorTextBoxNotificationTargetTable.Value = "";
			// 
			// mivenorTextBoxBatchName
			// 
			resources.ApplyResources(mivenorTextBoxBatchName, "mivenorTextBoxBatchName");
			mivenorTextBoxBatchName.BorderColor = System.Drawing.SystemColors.ControlDark;
			mivenorTextBoxBatchName.FontSizeGroupBox = 9F;
			mivenorTextBoxBatchName.GroupBoxName = "";
			mivenorTextBoxBatchName.IsTextBoxInImportForm = false;
			mivenorTextBoxBatchName.Name = "mivenorTextBoxBatchName";
			mivenorTextBoxBatchName.PlaceholderText = "";
			mivenorTextBoxBatchName.TypeOfTextbox = '\0';
			mivenorTextBoxBatchName.Value = "";
			// 
			// pnlBtnTrigger
			// 
			resources.ApplyResources(pnlBtnTrigger, "pnlBtnTrigger");
			pnlBtnTrigger.Controls.Add(btnDeleteTrigger);
			pnlBtnTrigger.Controls.Add(btnAddTrigger);
			pnlBtnTrigger.Controls.Add(btnEditTrigger);
			pnlBtnTrigger.Name = "pnlBtnTrigger";
			// 
			// btnDeleteTrigger
			// 
			resources.ApplyResources(btnDeleteTrigger, "btnDeleteTrigger");
			btnDeleteTrigger.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
			btnDeleteTrigger.ForeColor = System.Drawing.Color.White;
			btnDeleteTrigger.Name = "btnDeleteTrigger";
			btnDeleteTrigger.UseVisualStyleBackColor = false;
			btnDeleteTrigger.Click += BtnDeleteTrigger_Click;
			// 
			// btnAddTrigger
			// 
			resources.ApplyResources(btnAddTrigger, "btnAddTrigger");
			btnAddTrigger.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
			btnAddTrigger.ForeColor = System.Drawing.Color.White;
			btnAddTrigger.Name = "btnAddTrigger";
			btnAddTrigger.UseVisualStyleBackColor = false;
			btnAddTrigger.Click += BtnAddTrigger_Click;
			// 
			// btnEditTrigger
			// 
			resources.ApplyResources(btnEditTrigger, "btnEditTrigger");
			btnEditTrigger.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
			btnEditTrigger.ForeColor = System.Drawing.Color.White;
			btnEditTrigger.Name = "btnEditTrigger";
			btnEditTrigger.UseVisualStyleBackColor = false;
			btnEditTrigger.Click += BtnEditTrigger_Click;
			// 
			// triggerPnl
			// 
			resources.ApplyResources(triggerPnl, "triggerPnl");
			triggerPnl.Name = "triggerPnl";
			// 
			// lblTriggerSettings
			// 
			resources.ApplyResources(lblTriggerSettings, "lblTriggerSettings");
			lblTriggerSettings.Name = "lblTriggerSettings";
			// 
			// listScriptPnl
			// 
			resources.ApplyResources(listScriptPnl, "listScriptPnl");
			listScriptPnl.Name = "listScriptPnl";
			// 
			// lblBatchName
			// 
			resources.ApplyResources(lblBatchName, "lblBatchName");
			lblBatchName.Name = "lblBatchName";
			// 
			// lblScript
			// 
			resources.ApplyResources(lblScript, "lblScript");
			lblScript.Name = "lblScript";
			// 
			// lblResultMessage
			// 
			resources.ApplyResources(lblResultMessage, "lblResultMessage");
			lblResultMessage.Name = "lblResultMessage";
			// 
			// lblEmail
			// 
			resources.ApplyResources(lblEmail, "lblEmail");
			lblEmail.Name = "lblEmail";
			// 
			// lblNotificationTargetTable
			// 
			resources.ApplyResources(lblNotificationTargetTable, "lblNotificationTargetTable");
			lblNotificationTargetTable.Name = "lblNotificationTargetTable";
			// 
			// pnlFooter
			// 
			resources.ApplyResources(pnlFooter, "pnlFooter");
			pnlFooter.Controls.Add(btnConfirm);
			pnlFooter.Controls.Add(btnCancel);
			pnlFooter.Name = "pnlFooter";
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
			// btnCancel
			// 
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.Name = "btnCancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += BtnCancel_Click;
			// 
			// pnlHeader
			// 
			resources.ApplyResources(pnlHeader, "pnlHeader");
			pnlHeader.Controls.Add(lblProjectName);
			pnlHeader.Controls.Add(lblProject);
			pnlHeader.Name = "pnlHeader";
			// 
			// lblProjectName
			// 
			resources.ApplyResources(lblProjectName, "lblProjectName");
			lblProjectName.Name = "lblProjectName";
			// 
			// lblProject
			// 
			resources.ApplyResources(lblProject, "lblProject");
			lblProject.Name = "lblProject";
			// 
			// BatchSettingsForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			Controls.Add(panel1);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Name = "BatchSettingsForm";
			FormClosing += BatchSettingsForm_FormClosing;
			Load += BatchSettingsForm_Load;
			panel1.ResumeLayout(false);
			pnlBody.ResumeLayout(false);
			pnlSettingsBatch.ResumeLayout(false);
			pnlSettingsBatch.PerformLayout();
			panelRadioSecurity.ResumeLayout(false);
			panelRadioSecurity.PerformLayout();
			panelUserInfo.ResumeLayout(false);
			panelUserInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)pbShowPassword).EndInit();
			((System.ComponentModel.ISupportInitialize)pbHidePassWord).EndInit();
			pnlBtnTrigger.ResumeLayout(false);
			pnlFooter.ResumeLayout(false);
			pnlHeader.ResumeLayout(false);
			pnlHeader.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.Panel pnlHeader;
		private System.Windows.Forms.Panel pnlBody;
		private System.Windows.Forms.Panel pnlFooter;
		private System.Windows.Forms.Label lblScript;
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlSettingsBatch;
		private System.Windows.Forms.Label lblResultMessage;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Label lblNotificationTargetTable;
		private System.Windows.Forms.Label lblProject;
		private System.Windows.Forms.Label lblProjectName;
		private System.Windows.Forms.Label lblBatchName;
		private System.Windows.Forms.Panel listScriptPnl;
		private System.Windows.Forms.Label lblTriggerSettings;
		private System.Windows.Forms.Panel triggerPnl;
		private System.Windows.Forms.Panel pnlBtnTrigger;
		private System.Windows.Forms.Button btnDeleteTrigger;
		private System.Windows.Forms.Button btnAddTrigger;
		private System.Windows.Forms.Button btnEditTrigger;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTextBoxBatchName;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTextBoxNotificationTargetTable;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTextBoxEmailAdress;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup mivenorTextBoxResultMessage;
		private System.Windows.Forms.Label lblSecurity;
		private System.Windows.Forms.Panel panelUserInfo;
		private System.Windows.Forms.PictureBox pbHidePassWord;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup txtUserName;
		private GarbeRa.UI.TalraRen.MIVENORTextBoxGroup txtPassword;
		private System.Windows.Forms.Panel panelRadioSecurity;
		private System.Windows.Forms.RadioButton radioBtnLogedInOrNot;
		private System.Windows.Forms.RadioButton radioBtnLogedIn;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.PictureBox pbShowPassword;
		private System.Windows.Forms.Label lblUserDescription;
		private System.Windows.Forms.Button btnSelectTable;
	}
}
