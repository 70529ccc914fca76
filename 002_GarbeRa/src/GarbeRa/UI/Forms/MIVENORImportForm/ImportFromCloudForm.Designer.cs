namespace GarbeRa.UI.Forms.MIVENORImportForm
{
    partial class ImportFromCloudForm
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportFromCloudForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DriveItemSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DriveItemId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DriveItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DriveItemSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DriveItemType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DriveItemPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toggleLabelDownload = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
            this.toggleDownload = new GarbeRa.UI.TalraRen.MIVENORToggleButton();
            this.btnLoad = new System.Windows.Forms.Button();
            this.aaa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlForm1 = new System.Windows.Forms.Panel();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlSearchFilter = new System.Windows.Forms.Panel();
            this.pnlSearchBox = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.mivenorTextBoxSearchField = new System.Windows.Forms.TextBox();
            this.btnFilterForm = new System.Windows.Forms.Button();
            this.mivenorDriverView = new GarbeRa.UI.TalraRen.CustomControl.MIVENORImportForm.MIVENORDriverView();
            this.pnlPaddingLeftBody = new System.Windows.Forms.Panel();
            this.pnlPaddingBody = new System.Windows.Forms.Panel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlUrlHeader = new System.Windows.Forms.Panel();
            this.pnlUserAccount = new System.Windows.Forms.Panel();
            this.selectboxUser = new GarbeRa.UI.TalraRen.MIVENORCombobox();
            this.pnlUrl = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tbUrl = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
            this.pnlBtnLoad = new System.Windows.Forms.Panel();
            this.pnlPaddingHeader = new System.Windows.Forms.Panel();
            this.pnlPadding = new System.Windows.Forms.Panel();
            this.pnlForm1.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlSearchFilter.SuspendLayout();
            this.pnlSearchBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlUrlHeader.SuspendLayout();
            this.pnlUserAccount.SuspendLayout();
            this.pnlUrl.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlBtnLoad.SuspendLayout();
            this.SuspendLayout();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // 
            // DriveItemSelected
            // 
            resources.ApplyResources(this.DriveItemSelected, "DriveItemSelected");
            this.DriveItemSelected.Name = "DriveItemSelected";
            this.DriveItemSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // DriveItemId
            // 
            resources.ApplyResources(this.DriveItemId, "DriveItemId");
            this.DriveItemId.Name = "DriveItemId";
            // 
            // DriveItemName
            // 
            resources.ApplyResources(this.DriveItemName, "DriveItemName");
            this.DriveItemName.Name = "DriveItemName";
            // 
            // DriveItemSize
            // 
            resources.ApplyResources(this.DriveItemSize, "DriveItemSize");
            this.DriveItemSize.Name = "DriveItemSize";
            // 
            // DriveItemType
            // 
            resources.ApplyResources(this.DriveItemType, "DriveItemType");
            this.DriveItemType.Name = "DriveItemType";
            // 
            // DriveItemPath
            // 
            resources.ApplyResources(this.DriveItemPath, "DriveItemPath");
            this.DriveItemPath.Name = "DriveItemPath";
            // 
            // toggleLabelDownload
            // 
            resources.ApplyResources(this.toggleLabelDownload, "toggleLabelDownload");
            this.toggleLabelDownload.ColorBoder = System.Drawing.Color.Empty;
            this.toggleLabelDownload.Name = "toggleLabelDownload";
            // 
            // toggleDownload
            // 
            resources.ApplyResources(this.toggleDownload, "toggleDownload");
            this.toggleDownload.Checked = true;
            this.toggleDownload.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toggleDownload.Name = "toggleDownload";
            this.toggleDownload.OffBackColor = System.Drawing.Color.Gray;
            this.toggleDownload.OffToggleColor = System.Drawing.Color.Gainsboro;
            this.toggleDownload.OnBackColor = System.Drawing.Color.MediumSlateBlue;
            this.toggleDownload.OnToggleColor = System.Drawing.Color.WhiteSmoke;
            this.toggleDownload.UseVisualStyleBackColor = true;
            // 
            // btnLoad
            // 
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.BtnLoadClick);
            // 
            // aaa
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.aaa.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.aaa, "aaa");
            this.aaa.Name = "aaa";
            this.aaa.ReadOnly = true;
            // 
            // pnlForm1
            // 
            this.pnlForm1.Controls.Add(this.pnlBody);
            this.pnlForm1.Controls.Add(this.pnlPaddingLeftBody);
            this.pnlForm1.Controls.Add(this.pnlPaddingBody);
            this.pnlForm1.Controls.Add(this.pnlFooter);
            this.pnlForm1.Controls.Add(this.pnlHeader);
            resources.ApplyResources(this.pnlForm1, "pnlForm1");
            this.pnlForm1.Name = "pnlForm1";
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.pnlSearchFilter);
            this.pnlBody.Controls.Add(this.mivenorDriverView);
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Name = "pnlBody";
            // 
            // pnlSearchFilter
            // 
            resources.ApplyResources(this.pnlSearchFilter, "pnlSearchFilter");
            this.pnlSearchFilter.BackColor = System.Drawing.Color.White;
            this.pnlSearchFilter.Controls.Add(this.pnlSearchBox);
            this.pnlSearchFilter.Controls.Add(this.btnFilterForm);
            this.pnlSearchFilter.Name = "pnlSearchFilter";
            // 
            // pnlSearchBox
            // 
            this.pnlSearchBox.BackColor = System.Drawing.Color.White;
            this.pnlSearchBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSearchBox.Controls.Add(this.pictureBox1);
            this.pnlSearchBox.Controls.Add(this.mivenorTextBoxSearchField);
            resources.ApplyResources(this.pnlSearchBox, "pnlSearchBox");
            this.pnlSearchBox.Name = "pnlSearchBox";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // mivenorTextBoxSearchField
            // 
            resources.ApplyResources(this.mivenorTextBoxSearchField, "mivenorTextBoxSearchField");
            this.mivenorTextBoxSearchField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mivenorTextBoxSearchField.Name = "mivenorTextBoxSearchField";
            this.mivenorTextBoxSearchField.Tag = "";
            this.mivenorTextBoxSearchField.TextChanged += new System.EventHandler(this.mivenorTextBoxSearchField_TextChanged);
            // 
            // btnFilterForm
            // 
            resources.ApplyResources(this.btnFilterForm, "btnFilterForm");
            this.btnFilterForm.Name = "btnFilterForm";
            this.btnFilterForm.UseVisualStyleBackColor = true;
            this.btnFilterForm.Click += new System.EventHandler(this.btnFilterForm_Click);
            // 
            // mivenorDriverView
            // 
            resources.ApplyResources(this.mivenorDriverView, "mivenorDriverView");
            this.mivenorDriverView.Name = "mivenorDriverView";
            // 
            // pnlPaddingLeftBody
            // 
            this.pnlPaddingLeftBody.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pnlPaddingLeftBody, "pnlPaddingLeftBody");
            this.pnlPaddingLeftBody.Name = "pnlPaddingLeftBody";
            // 
            // pnlPaddingBody
            // 
            this.pnlPaddingBody.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pnlPaddingBody, "pnlPaddingBody");
            this.pnlPaddingBody.Name = "pnlPaddingBody";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.White;
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnNext);
            this.pnlFooter.Controls.Add(this.toggleLabelDownload);
            this.pnlFooter.Controls.Add(this.toggleDownload);
            resources.ApplyResources(this.pnlFooter, "pnlFooter");
            this.pnlFooter.Name = "pnlFooter";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(92)))), ((int)(((byte)(129)))));
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.BtnNextClick);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.pnlUrlHeader);
            this.pnlHeader.Controls.Add(this.pnlPaddingHeader);
            this.pnlHeader.Controls.Add(this.pnlPadding);
            resources.ApplyResources(this.pnlHeader, "pnlHeader");
            this.pnlHeader.Name = "pnlHeader";
            // 
            // pnlUrlHeader
            // 
            this.pnlUrlHeader.Controls.Add(this.pnlUserAccount);
            this.pnlUrlHeader.Controls.Add(this.pnlUrl);
            resources.ApplyResources(this.pnlUrlHeader, "pnlUrlHeader");
            this.pnlUrlHeader.Name = "pnlUrlHeader";
            // 
            // pnlUserAccount
            // 
            this.pnlUserAccount.Controls.Add(this.selectboxUser);
            resources.ApplyResources(this.pnlUserAccount, "pnlUserAccount");
            this.pnlUserAccount.Name = "pnlUserAccount";
            // 
            // selectboxUser
            // 
            this.selectboxUser.AllowDrop = true;
            resources.ApplyResources(this.selectboxUser, "selectboxUser");
            this.selectboxUser.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.selectboxUser.BackColor = System.Drawing.Color.White;
            this.selectboxUser.ChangeSelectedItemClick = null;
            this.selectboxUser.ChangeSelectedItemCommittedClick = null;
            this.selectboxUser.FontSizeComboBox = 9F;
            this.selectboxUser.FontSizeGroupBox = 9F;
            this.selectboxUser.GroupBoxName = "UserAccount";
            this.selectboxUser.IsUseImage = false;
            this.selectboxUser.ItemHeightComboBox = 18;
            this.selectboxUser.Name = "selectboxUser";
            this.selectboxUser.SelectedIndex = -1;
            // 
            // pnlUrl
            // 
            this.pnlUrl.BackColor = System.Drawing.Color.White;
            this.pnlUrl.Controls.Add(this.panel3);
            this.pnlUrl.Controls.Add(this.pnlBtnLoad);
            resources.ApplyResources(this.pnlUrl, "pnlUrl");
            this.pnlUrl.Name = "pnlUrl";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tbUrl);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tbUrl
            // 
            this.tbUrl.BorderColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.tbUrl, "tbUrl");
            this.tbUrl.FontSizeGroupBox = 9F;
            this.tbUrl.GroupBoxName = "URL";
            this.tbUrl.IsTextBoxInImportForm = false;
            this.tbUrl.Name = "tbUrl";
            this.tbUrl.PlaceholderText = "";
            this.tbUrl.TypeOfTextbox = '\0';
            this.tbUrl.Value = "";
            this.tbUrl.MultiLine = false;
            // 
            // pnlBtnLoad
            // 
            this.pnlBtnLoad.Controls.Add(this.btnLoad);
            resources.ApplyResources(this.pnlBtnLoad, "pnlBtnLoad");
            this.pnlBtnLoad.Name = "pnlBtnLoad";
            // 
            // pnlPaddingHeader
            // 
            this.pnlPaddingHeader.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pnlPaddingHeader, "pnlPaddingHeader");
            this.pnlPaddingHeader.Name = "pnlPaddingHeader";
            // 
            // pnlPadding
            // 
            this.pnlPadding.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pnlPadding, "pnlPadding");
            this.pnlPadding.Name = "pnlPadding";
            // 
            // ImportFromCloudForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlForm1);
            this.Name = "ImportFromCloudForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportFromCloudForm_FormClosing);
            this.pnlForm1.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.pnlSearchFilter.ResumeLayout(false);
            this.pnlSearchBox.ResumeLayout(false);
            this.pnlSearchBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.pnlUrlHeader.ResumeLayout(false);
            this.pnlUserAccount.ResumeLayout(false);
            this.pnlUserAccount.PerformLayout();
            this.pnlUrl.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlBtnLoad.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private global::System.Windows.Forms.Button btnLoad;
        private GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel toggleLabelDownload;
        private GarbeRa.UI.TalraRen.MIVENORToggleButton toggleDownload;
        private System.Windows.Forms.DataGridViewTextBoxColumn aaa;
        private System.Windows.Forms.DataGridViewCheckBoxColumn DriveItemSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn DriveItemId;
        private System.Windows.Forms.DataGridViewTextBoxColumn DriveItemName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DriveItemSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn DriveItemType;
        private System.Windows.Forms.DataGridViewTextBoxColumn DriveItemPath;
        private System.Windows.Forms.Panel pnlForm1;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlPadding;
        private System.Windows.Forms.Panel pnlUrlHeader;
        private System.Windows.Forms.Panel pnlUrl;
        private System.Windows.Forms.Panel pnlPaddingHeader;
        private System.Windows.Forms.Panel pnlUserAccount;
        private System.Windows.Forms.Panel pnlPaddingBody;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlPaddingLeftBody;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlBtnLoad;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private TalraRen.CustomControl.MIVENORImportForm.MIVENORDriverView mivenorDriverView;
        private UI.TalraRen.MIVENORTextBoxGroup tbUrl;
        private UI.TalraRen.MIVENORCombobox selectboxUser;
        private System.Windows.Forms.Panel pnlSearchFilter;
        private System.Windows.Forms.Panel pnlSearchBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox mivenorTextBoxSearchField;
        private System.Windows.Forms.Button btnFilterForm;
    }
}
