/*
 * Wraps a MIVENORTableInfo grid bound to Columnlist, with a label and a field-select button, so
 * the user can pick sort fields and read them back. Callers fill Columnlist, and set LabelName,
 * TableName and CommandOptions as needed, before Load binds the grid. Selections arrive from the
 * FieldSelectForm dialog, from LoadFieldSortField and LoadFieldSequenceField driven by
 * CommandOptions, and from Ctrl+A. The first two paths pass through SelectFields, which maps field
 * names back to Columnlist indexes. GetSelectedColumn reads the grid's SelectedIndex to build
 * bracketed names with their sort direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Forms;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace TalraRen;

public class MIVENORTableInfoSort : UserControl
{
    #region Fields Banner1

    private IContainer components = null;
    private Button btnFieldSelect;
    private Panel panel2;
    private MIVENORTableInfo mivenorTableInfo;
    private Panel panel1;
    private Label txtTableName;

    #endregion

    #region properties Banner1

    /// <summary>
    /// Name of table used in header form.
    /// </summary>
    public string TableName { get; set; }

    /// <summary>
    /// Shown in the header label on Load and passed to the dialog as JoinTableType.
    /// </summary>
    public string LabelName { get; set; }

    /// <summary>
    /// Column indexes 2 and 3 depend on the column layout of MIVENORTableInfo; the setter turns
    /// off auto-size so that the width set here is kept.
    /// </summary>
    public int ColumnFirstWidth
    {
        get => mivenorTableInfo.Columns[2].Width;

        set
        {
            mivenorTableInfo.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            mivenorTableInfo.Columns[2].Width = value;
        }
    }

    /// <summary>
    /// Uses column index 3 in the same way as ColumnFirstWidth. Auto-size is turned off so the
    /// grid's AllCells auto-sizing does not recompute the width.
    /// </summary>
    public int ColumnSecondWidth
    {
        get => mivenorTableInfo.Columns[3].Width;

        set
        {
            mivenorTableInfo.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            mivenorTableInfo.Columns[3].Width = value;
        }
    }

    /// <summary>
    /// Passed unchanged to FieldSelectForm each time the button is clicked.
    /// </summary>
    public string FeatureForm { get; set; } = Languages.Common_SelectedField_FeaturesSort;

    #endregion

    /// <summary>
    /// Becomes the grid's DataSource on Load. Every index from SelectedIndex is used as a position
    /// in this list, so it must not be reordered after binding.
    /// </summary>
    public List<TableColumnInfoHasSort> Columnlist = new List<TableColumnInfoHasSort>();
    public List<TableColumnInfo> SelectColumns = new List<TableColumnInfo>();
    /// <summary>
    /// When null, SelectFields falls back to SelectFieldEvent. Both Load methods read it without a
    /// null check, so it must be set before calling them.
    /// </summary>
    public CommandOptionsSortModel CommandOptions;

    #region Constructor Banner1

    public MIVENORTableInfoSort()
    {
        InitializeComponent();
        mivenorTableInfo.RowTemplate.Height = FunctionUtils.GetPixel(25, mivenorTableInfo);
        mivenorTableInfo.ColumnHeadersHeight = FunctionUtils.GetPixel(25, mivenorTableInfo);
    }

    #endregion

    #region function Banner1

    /// <summary>
    /// Returns the grid's own list rather than a copy.
    /// </summary>
    public List<int> GetSelectedIndex()
    {
        return mivenorTableInfo.SelectedIndex;
    }

    /// <summary>
    /// Entries follow SelectedIndex order. For example, if SelectedIndex is [2] and
    /// Columnlist[2].FieldName is Price, the result holds one entry named [Price] with that entry's
    /// isDescending and DataType.
    /// </summary>
    public List<TableColumnInfoHasSort> GetSelectedColumn()
    {
        List<TableColumnInfoHasSort> columns = new List<TableColumnInfoHasSort>();
        for (int i = 0; i < mivenorTableInfo.SelectedIndex.Count; i++)
        {
            TableColumnInfoHasSort column = new TableColumnInfoHasSort()
            {
                isDescending =  Columnlist[mivenorTableInfo.SelectedIndex[i]].isDescending,
                FieldName = "[" + Columnlist[mivenorTableInfo.SelectedIndex[i]].FieldName + "]",
                DataType = Columnlist[mivenorTableInfo.SelectedIndex[i]].DataType
            };
            columns.Add(column);
        }

        return columns;
    }

    /// <summary>
    /// Loads the field sort field.
    /// </summary>
    public void LoadFieldSortField()
    {
        List<TableColumnInfo> columns = new List<TableColumnInfo>();
        // When AllFieldsSort is set, every Columnlist entry is selected in list order. Otherwise
        // the names come from SortFields, and a null SortFields changes nothing.
        if (CommandOptions.AllFieldsSort)
        {
            List<TableColumnInfo> tableColumns = new List<TableColumnInfo>();
            for (int i = 0; i < Columnlist.Count; i++)
            {
                TableColumnInfo column = new TableColumnInfo()
                {
                    FieldName = Columnlist[i].FieldName,
                    DataType = Columnlist[i].DataType,
                };
                tableColumns.Add(column);
            }

            SelectFields(tableColumns);
        }
        else
        {
            if (CommandOptions.SortFields != null)
            {
                foreach (var field in CommandOptions.SortFields)
                {
                    TableColumnInfo column = new TableColumnInfo()
                    {
                        FieldName = field
                    };
                    columns.Add(column);
                }

                SelectFields(columns);
            }
        }
    }
    
    /// <summary>
    /// Loads the field Sequence field.
    /// </summary>
    public void LoadFieldSequenceField()
    {
        List<TableColumnInfo> columns = new List<TableColumnInfo>();
        // Mirrors LoadFieldSortField but also copies Format, and takes its names from FieldCheck
        // when AllFieldsSequence is false.
        if (CommandOptions.AllFieldsSequence)
        {
            List<TableColumnInfo> tableColumns = new List<TableColumnInfo>();
            for (int i = 0; i < Columnlist.Count; i++)
            {
                TableColumnInfo column = new TableColumnInfo()
                {
                    FieldName = Columnlist[i].FieldName,
                    DataType = Columnlist[i].DataType,
                    Format = Columnlist[i].Format
                };
                tableColumns.Add(column);
            }

            SelectFields(tableColumns);
        }
        else
        {
            if (CommandOptions.FieldCheck != null)
            {
                foreach (var field in CommandOptions.FieldCheck)
                {
                    TableColumnInfo column = new TableColumnInfo()
                    {
                        FieldName = field
                    };
                    columns.Add(column);
                }

                SelectFields(columns);
            }
        }
    }
    #endregion

    #region Pull Event Banner1

    private void MIVENORTableInfoSort_Load(object sender, EventArgs e)
    {
        // The binding happens only here, so Columnlist must be filled before the control is first
        // shown.
        this.mivenorTableInfo.DataSource = Columnlist;
        this.txtTableName.Text = LabelName;
        this.btnFieldSelect.Text = Languages.Common_FieldSelect;
    }

    private void btnFieldSelect_Click(object sender, EventArgs e)
    {
        List<TableColumnInfo> selectedFields = new List<TableColumnInfo>();
        List<TableColumnInfo> fields = new List<TableColumnInfo>();
        TableColumnInfo column;
        // The dialog receives the selected fields in SelectedIndex order and the unselected ones
        // in Columnlist order.
        for (int i = 0; i < mivenorTableInfo.SelectedIndex.Count; i++)
        {
            column = new TableColumnInfo()
            {
                FieldName = Columnlist[mivenorTableInfo.SelectedIndex[i]].FieldName,
                DataType = Columnlist[mivenorTableInfo.SelectedIndex[i]].DataType,
                Format = Columnlist[mivenorTableInfo.SelectedIndex[i]].Format
            };
            selectedFields.Add(column);
        }

        for (int i = 0; i < Columnlist.Count; i++)
        {
            if (!mivenorTableInfo.SelectedIndex.Contains(i))
            {
                column = new TableColumnInfo()
                {
                    FieldName = Columnlist[i].FieldName,
                    DataType = Columnlist[i].DataType,
                    Format = Columnlist[i].Format
                };
                fields.Add(column);
            }
        }

        var fieldSelctFrom = new FieldSelectForm()
        {
            TableName = TableName,
            Fields = fields,
            SelectedFields = selectedFields,
            FeatureForm = FeatureForm,
            JoinTableType = LabelName
        };

        // The modal dialog hands its chosen list back through SelectFieldEvent to SelectFields.
        fieldSelctFrom.SelectFieldEvent += SelectFields;
        fieldSelctFrom.ShowDialog(this);
    }

    private void SelectFields(List<TableColumnInfo> selectedFields)
    {
        List<int> indexField = new List<int>();
        foreach (var model in selectedFields)
        {
            // Brackets are stripped so a name such as [Price] from GetSelectedColumn matches
            // Price. A name with no match gives -1, which is still added to indexField.
            var fieldindex = Columnlist.FindIndex(s => s.FieldName.Equals(model.FieldName.Replace("[", "").Replace("]", "")));
            indexField.Add(fieldindex);
        }
        if (CommandOptions != null)
        {
            mivenorTableInfo.AddCheckboxDescend(indexField, CommandOptions.AscOrDesc);
        }
        else
        {
            mivenorTableInfo.SelectFieldEvent(indexField);
        }

        // Only counts are compared. For example, 3 selected out of 3 columns gives true.
        bool isFieldSelAll = selectedFields.Count == Columnlist.Count;
        mivenorTableInfo.CheckTrue(isFieldSelAll);
    }
    
    private void mivenorTableInfo_KeyDown(object sender, KeyEventArgs e)
    {
        // Ctrl+A passes true to CheckUncheckbox on the grid.
        if (e.Control && e.KeyCode == Keys.A)
        {
            mivenorTableInfo.CheckUncheckbox(true);
        }
    }
    #endregion

    #region Designer Banner1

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

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        this.btnFieldSelect = new System.Windows.Forms.Button();
        this.panel2 = new System.Windows.Forms.Panel();
        this.mivenorTableInfo = new MIVENORTableInfo();
        this.panel1 = new System.Windows.Forms.Panel();
        this.txtTableName = new System.Windows.Forms.Label();
        this.panel2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mivenorTableInfo)).BeginInit();
        this.panel1.SuspendLayout();
        this.SuspendLayout();

        this.btnFieldSelect.Dock = System.Windows.Forms.DockStyle.Right;
        this.btnFieldSelect.Location = new System.Drawing.Point(193, 0);
        this.btnFieldSelect.Name = "btnFieldSelect";
        this.btnFieldSelect.Size = new System.Drawing.Size(108, 25);
        this.btnFieldSelect.TabIndex = 3;
        this.btnFieldSelect.Text = "button1";
        this.btnFieldSelect.UseVisualStyleBackColor = true;
        this.btnFieldSelect.Click += new System.EventHandler(this.btnFieldSelect_Click);

        this.panel2.Controls.Add(this.mivenorTableInfo);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel2.Location = new System.Drawing.Point(0, 25);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(301, 265);
        this.panel2.TabIndex = 3;

        this.mivenorTableInfo.AllowUserToAddRows = false;
        this.mivenorTableInfo.AllowUserToDeleteRows = false;
        this.mivenorTableInfo.AllowUserToResizeRows = false;
        this.mivenorTableInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        this.mivenorTableInfo.BackgroundColor = System.Drawing.Color.White;
        this.mivenorTableInfo.CheckboxVisible = false;
        this.mivenorTableInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(76, 92, 129);
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.mivenorTableInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.mivenorTableInfo.ColumnHeadersHeight = 25;
        this.mivenorTableInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(232, 234, 239);
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.mivenorTableInfo.DefaultCellStyle = dataGridViewCellStyle2;
        this.mivenorTableInfo.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mivenorTableInfo.EnableHeadersVisualStyles = false;
        this.mivenorTableInfo.Functions = false;
        this.mivenorTableInfo.HasCheckbox = true;
        this.mivenorTableInfo.HasSort = true;
        this.mivenorTableInfo.IsSortFormUsed = true;
        this.mivenorTableInfo.Location = new System.Drawing.Point(0, 0);
        this.mivenorTableInfo.Name = "mivenorTableInfo";
        this.mivenorTableInfo.ReadOnly = true;
        this.mivenorTableInfo.RowHeadersVisible = false;
        this.mivenorTableInfo.RowTemplate.Height = 25;
        this.mivenorTableInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.mivenorTableInfo.Size = new System.Drawing.Size(301, 265);
        this.mivenorTableInfo.TabIndex = 0;
        this.mivenorTableInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mivenorTableInfo_KeyDown);

        this.panel1.Controls.Add(this.txtTableName);
        this.panel1.Controls.Add(this.btnFieldSelect);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(301, 25);
        this.panel1.TabIndex = 2;

        this.txtTableName.Dock = System.Windows.Forms.DockStyle.Left;
        this.txtTableName.Location = new System.Drawing.Point(0, 0);
        this.txtTableName.Name = "txtTableName";
        this.txtTableName.Size = new System.Drawing.Size(151, 25);
        this.txtTableName.TabIndex = 2;
        this.txtTableName.Text = "label1";
        this.txtTableName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel1);
        this.Name = "MIVENORTableInfoSort";
        this.Size = new System.Drawing.Size(301, 290);
        this.Load += new System.EventHandler(this.MIVENORTableInfoSort_Load);
        this.panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mivenorTableInfo)).EndInit();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    #endregion
}
