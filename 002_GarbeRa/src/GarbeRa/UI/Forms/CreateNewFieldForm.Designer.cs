using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;

namespace GarbeRa.UI.Forms;

partial class CreateNewFieldForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private MIVENORCombobox mivenorCbxDataType;
    private MIVENORCombobox mivenorCbxFormat;
    private Label label3;
    private Button btnCancel;
    private Button btnConfirm;
    private MIVENORLabel mivenorLabel1;
    private LinkLabel lblTableName;
    private PictureBox btnConditionInitValue;
    private MIVENORTextBoxGroup txtInitValue;
    private MIVENORTextBoxGroup mivenorTxtFieldName;
    private PictureBox btnDown;
    private PictureBox btnUp;
    private LinkLabel linkLabel2;
    private Panel panel1;
    private Panel panel3;
    private ToolTip toolTip;
    private Button btnDelete;
    private MIVENORCombobox cbxFloatTypeDigit;
    private GarbeRa.UI.TalraRen.CustomControl.MIVENORFolowPanelCondition.MIVENORTableConditions mivenorTblConditions;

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
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(CreateNewFieldForm));
        mivenorCbxDataType = new GarbeRa.UI.TalraRen.MIVENORCombobox();
        mivenorCbxFormat = new GarbeRa.UI.TalraRen.MIVENORCombobox();
        label3 = new System.Windows.Forms.Label();
        btnCancel = new System.Windows.Forms.Button();
        btnConfirm = new System.Windows.Forms.Button();
        mivenorLabel1 = new GarbeRa.UI.TalraRen.CustomControl.MIVENORLabel();
        lblTableName = new System.Windows.Forms.LinkLabel();
        btnConditionInitValue = new System.Windows.Forms.PictureBox();
        txtInitValue = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
        mivenorTxtFieldName = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroup();
        btnDown = new System.Windows.Forms.PictureBox();
        btnUp = new System.Windows.Forms.PictureBox();
        linkLabel2 = new System.Windows.Forms.LinkLabel();
        panel1 = new System.Windows.Forms.Panel();
        cbxFloatTypeDigit = new GarbeRa.UI.TalraRen.MIVENORCombobox();
        mivenorTblConditions = new GarbeRa.UI.TalraRen.CustomControl.MIVENORFolowPanelCondition.MIVENORTableConditions();
        panel3 = new System.Windows.Forms.Panel();
        btnDelete = new System.Windows.Forms.Button();
        toolTip = new System.Windows.Forms.ToolTip(components);
        ((System.ComponentModel.ISupportInitialize)btnConditionInitValue).BeginInit();
        ((System.ComponentModel.ISupportInitialize)btnDown).BeginInit();
        ((System.ComponentModel.ISupportInitialize)btnUp).BeginInit();
        panel1.SuspendLayout();
        panel3.SuspendLayout();
        SuspendLayout();
        // 
        // mivenorCbxDataType
        // 
        mivenorCbxDataType.ChangeSelectedItemClick = null;
        mivenorCbxDataType.ChangeSelectedItemCommittedClick = null;
        mivenorCbxDataType.FontSizeComboBox = 9F;
        mivenorCbxDataType.FontSizeGroupBox = 9F;
        mivenorCbxDataType.GroupBoxName = "Data Type";
        mivenorCbxDataType.IsUseImage = false;
        mivenorCbxDataType.ItemHeightComboBox = 18;
        resources.ApplyResources(mivenorCbxDataType, "mivenorCbxDataType");
        mivenorCbxDataType.Name = "mivenorCbxDataType";
        mivenorCbxDataType.SelectedIndex = -1;
        // 
        // mivenorCbxFormat
        // 
        mivenorCbxFormat.ChangeSelectedItemClick = null;
        mivenorCbxFormat.ChangeSelectedItemCommittedClick = null;
        mivenorCbxFormat.FontSizeComboBox = 9F;
        mivenorCbxFormat.FontSizeGroupBox = 9F;
        mivenorCbxFormat.GroupBoxName = "Formatting";
        mivenorCbxFormat.IsUseImage = false;
        mivenorCbxFormat.ItemHeightComboBox = 18;
        resources.ApplyResources(mivenorCbxFormat, "mivenorCbxFormat");
        mivenorCbxFormat.Name = "mivenorCbxFormat";
        mivenorCbxFormat.SelectedIndex = -1;
        // 
        // label3
        // 
        resources.ApplyResources(label3, "label3");
        label3.Name = "label3";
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
        // mivenorLabel1
        // 
        resources.ApplyResources(mivenorLabel1, "mivenorLabel1");
        mivenorLabel1.ColorBoder = System.Drawing.Color.Empty;
        mivenorLabel1.Name = "mivenorLabel1";
        // 
        // lblTableName
        // 
        resources.ApplyResources(lblTableName, "lblTableName");
        lblTableName.LinkColor = System.Drawing.Color.Black;
        lblTableName.Name = "lblTableName";
        lblTableName.TabStop = true;
        // 
        // btnConditionInitValue
        // 
        resources.ApplyResources(btnConditionInitValue, "btnConditionInitValue");
        btnConditionInitValue.Cursor = System.Windows.Forms.Cursors.Hand;
        btnConditionInitValue.Name = "btnConditionInitValue";
        btnConditionInitValue.TabStop = false;
        btnConditionInitValue.Click += BtnConditionInitValue_Click;
        btnConditionInitValue.MouseHover += BtnConditionInitValue_MouseHover;
        // 
        // txtInitValue
        // 
        resources.ApplyResources(txtInitValue, "txtInitValue");
        txtInitValue.BorderColor = System.Drawing.SystemColors.ControlDark;
        txtInitValue.FontSizeGroupBox = 9F;
        txtInitValue.GroupBoxName = "初期値";
        txtInitValue.IsTextBoxInImportForm = false;
        txtInitValue.Name = "txtInitValue";
        txtInitValue.PlaceholderText = "";
        txtInitValue.TypeOfTextbox = GarbeRa.UI.Utils.AppConstant.TypeTextBox.String;
        txtInitValue.Value = "";
        // 
        // mivenorTxtFieldName
        // 
        mivenorTxtFieldName.BorderColor = System.Drawing.SystemColors.ControlDark;
        mivenorTxtFieldName.FontSizeGroupBox = 9F;
        mivenorTxtFieldName.GroupBoxName = "フィールド名";
        mivenorTxtFieldName.IsTextBoxInImportForm = false;
        resources.ApplyResources(mivenorTxtFieldName, "mivenorTxtFieldName");
        mivenorTxtFieldName.Name = "mivenorTxtFieldName";
        mivenorTxtFieldName.PlaceholderText = "";
        mivenorTxtFieldName.TypeOfTextbox = GarbeRa.UI.Utils.AppConstant.TypeTextBox.String;
        mivenorTxtFieldName.Value = "";
        // 
        // btnDown
        // 
        btnDown.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnDown, "btnDown");
        btnDown.Name = "btnDown";
        btnDown.TabStop = false;
        btnDown.Click += BtnDown_Click;
        // 
        // btnUp
        // 
        btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
        resources.ApplyResources(btnUp, "btnUp");
        btnUp.Name = "btnUp";
        btnUp.TabStop = false;
        btnUp.Click += BtnUp_Click;
        // 
        // linkLabel2
        // 
        resources.ApplyResources(linkLabel2, "linkLabel2");
        linkLabel2.LinkColor = System.Drawing.Color.Blue;
        linkLabel2.Name = "linkLabel2";
        linkLabel2.TabStop = true;
        linkLabel2.LinkClicked += linkLabel2_LinkClicked;
        // 
        // panel1
        // 
        resources.ApplyResources(panel1, "panel1");
        panel1.Controls.Add(cbxFloatTypeDigit);
        panel1.Controls.Add(mivenorTblConditions);
        panel1.Controls.Add(btnUp);
        panel1.Controls.Add(lblTableName);
        panel1.Controls.Add(btnDown);
        panel1.Controls.Add(linkLabel2);
        panel1.Controls.Add(label3);
        panel1.Controls.Add(mivenorLabel1);
        panel1.Controls.Add(mivenorTxtFieldName);
        panel1.Controls.Add(mivenorCbxDataType);
        panel1.Controls.Add(btnConditionInitValue);
        panel1.Controls.Add(txtInitValue);
        panel1.Controls.Add(mivenorCbxFormat);
        panel1.Name = "panel1";
        // 
        // cbxFloatTypeDigit
        // 
        cbxFloatTypeDigit.ChangeSelectedItemClick = null;
        cbxFloatTypeDigit.ChangeSelectedItemCommittedClick = null;
        cbxFloatTypeDigit.FontSizeComboBox = 9F;
        cbxFloatTypeDigit.FontSizeGroupBox = 9F;
        cbxFloatTypeDigit.GroupBoxName = "小数点以下の桁数";
        cbxFloatTypeDigit.IsUseImage = false;
        cbxFloatTypeDigit.ItemHeightComboBox = 18;
        resources.ApplyResources(cbxFloatTypeDigit, "cbxFloatTypeDigit");
        cbxFloatTypeDigit.Name = "cbxFloatTypeDigit";
        cbxFloatTypeDigit.SelectedIndex = -1;
        // 
        // mivenorTblConditions
        // 
        resources.ApplyResources(mivenorTblConditions, "mivenorTblConditions");
        mivenorTblConditions.IsChangeCondition = false;
        mivenorTblConditions.IsShowError = false;
        mivenorTblConditions.Name = "mivenorTblConditions";
        mivenorTblConditions.TableParam = null;
        // 
        // panel3
        // 
        panel3.Controls.Add(btnDelete);
        panel3.Controls.Add(panel1);
        panel3.Controls.Add(btnConfirm);
        panel3.Controls.Add(btnCancel);
        resources.ApplyResources(panel3, "panel3");
        panel3.Name = "panel3";
        // 
        // btnDelete
        // 
        resources.ApplyResources(btnDelete, "btnDelete");
        btnDelete.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        btnDelete.ForeColor = System.Drawing.Color.White;
        btnDelete.Name = "btnDelete";
        btnDelete.UseVisualStyleBackColor = false;
        btnDelete.Click += BtnDelete_Click;
        // 
        // CreateNewFieldForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        BackColor = System.Drawing.Color.White;
        Controls.Add(panel3);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        Name = "CreateNewFieldForm";
        FormClosing += CreateNewFieldForm_FormClosing;
        Load += CreateNewFieldForm_Load;
        Shown += CreateNewFieldForm_Shown;
        SizeChanged += CreateNewFieldForm_SizeChanged;
        Resize += CreateNewFieldForm_Resize;
        ((System.ComponentModel.ISupportInitialize)btnConditionInitValue).EndInit();
        ((System.ComponentModel.ISupportInitialize)btnDown).EndInit();
        ((System.ComponentModel.ISupportInitialize)btnUp).EndInit();
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        panel3.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
}
