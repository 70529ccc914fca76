/*
 * Lists a table's columns in a checkbox grid under a header label with a field-select button, and
 * lets the field selection be set from stored options or from a modal picker. The grid is bound to
 * Columnlist on Load, and every selection path ends in SelectFields, which turns field names into
 * row indexes in that list. GetSelectedColumn hands the current selection back with each name
 * wrapped in square brackets, and SelectFields strips those brackets, so its output can be passed
 * straight back in. Grid selection changes are relayed through SelectedChange, but only after Load
 * has subscribed to the grid.
 */
namespace GarbeRa.UI.TalraRen
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using GarbeRa.Services.Models;
    using GarbeRa.Services.Models.API;
    using GarbeRa.UI.Forms;
    using GarbeRa.UI.Properties;
    using GarbeRa.UI.TalraRen.CustomControl;
    using GarbeRa.UI.Utils;

    public class MIVENORTableCompile : UserControl
    {
        public string TableName { get; set; }

        public string LabelName { get; set; }

        public bool LinkerTable = false;

        /// <summary>
        /// Must be set before LoadPKey, LoadSKey or LoadPFieldOutput is called, since each of them
        /// reads it without a null check.
        /// </summary>
        public CommandOptionsCompileModel CommandOptions;

        private IContainer components;
        private Label lblTableName;
        private Button btnSelectField;
        private Panel panel1;
        private MIVENORTableInfo mivenorTableCompileInfo;
        private Panel panel2;

        /// <summary>
        /// Works on grid column 1, not 0. The setter turns off that column's own auto-size first
        /// because the grid sizes all columns to their cells, which would otherwise override the
        /// assigned width.
        /// </summary>
        public int ColumnFirstWidth
        {
            get
            {
                return this.mivenorTableCompileInfo.Columns[1].Width;
            }

            set
            {
                this.mivenorTableCompileInfo.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.mivenorTableCompileInfo.Columns[1].Width = value;
            }
        }

        public int ColumnSecondWidth
        {
            get
            {
                return this.mivenorTableCompileInfo.Columns[2].Width;
            }

            set
            {
                this.mivenorTableCompileInfo.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.mivenorTableCompileInfo.Columns[2].Width = value;
            }
        }

        /// <summary>
        /// The rows shown in the grid. Selected indexes from the grid are positions in this list,
        /// so its order must match the bound rows.
        /// </summary>
        public List<TableColumnInfo> Columnlist = new List<TableColumnInfo>();
        public event System.Action SelectedChange;

        /// <summary>
        /// The grid only exists after InitializeComponent, so the 25-pixel row and header heights
        /// set there are replaced here with values from FunctionUtils.GetPixel.
        /// </summary>
        public MIVENORTableCompile()
        {
            this.InitializeComponent();
            this.mivenorTableCompileInfo.RowTemplate.Height = FunctionUtils.GetPixel(25, this.mivenorTableCompileInfo, true, null, true);
            this.mivenorTableCompileInfo.ColumnHeadersHeight = FunctionUtils.GetPixel(25, this.mivenorTableCompileInfo, true, null, true);
        }

        /// <summary>
        /// Reads fields by grid selection order, not list order, and wraps each name in brackets,
        /// e.g. Name becomes [Name]. Data type and format are copied across.
        /// </summary>
        public List<TableColumnInfo> GetSelectedColumn()
        {
            var listselected = new List<TableColumnInfo>();
            for (var i = 0; i < this.mivenorTableCompileInfo.SelectedIndex.Count; i++)
            {
                listselected.Add(new TableColumnInfo { FieldName = "[" + this.Columnlist[this.mivenorTableCompileInfo.SelectedIndex[i]].FieldName + "]", DataType = this.Columnlist[this.mivenorTableCompileInfo.SelectedIndex[i]].DataType, Format = this.Columnlist[this.mivenorTableCompileInfo.SelectedIndex[i]].Format});
            }

            return listselected;
        }

        /// <summary>
        /// An explicit list of key names wins over the AllPkey flag. If the list is null and the
        /// flag is false, the selection is left unchanged. LoadSKey and LoadPFieldOutput follow the
        /// same pattern with their own options.
        /// </summary>
        public void LoadPKey()
        {
            List<TableColumnInfo> models = new List<TableColumnInfo>();
            if (this.CommandOptions.Pkey is not null)
            {
                foreach (string pkey in this.CommandOptions.Pkey)
                {
                    TableColumnInfo fieldmodel = new TableColumnInfo()
                    {
                        FieldName = pkey,
                    };
                    models.Add(fieldmodel);
                }

                this.SelectFields(models);
            }
            else if (this.CommandOptions.AllPkey)
            {
                this.SelectFields(this.Columnlist);
            }
        }

        public void LoadSKey()
        {
            List<TableColumnInfo> models = new List<TableColumnInfo>();
            if (this.CommandOptions.Skey is not null)
            {
                foreach (string pkey in this.CommandOptions.Skey)
                {
                    TableColumnInfo fieldmodel = new TableColumnInfo()
                    {
                        FieldName = pkey,
                    };
                    models.Add(fieldmodel);
                }

                this.SelectFields(models);
            }
            else if (this.CommandOptions.AllSkey)
            {
                this.SelectFields(this.Columnlist);
            }
        }

        public void LoadPFieldOutput()
        {
            List<TableColumnInfo> models = new List<TableColumnInfo>();
            if (this.CommandOptions.Poutput is not null)
            {
                foreach (string pkey in this.CommandOptions.Poutput)
                {
                    TableColumnInfo fieldmodel = new TableColumnInfo()
                    {
                        FieldName = pkey,
                    };
                    models.Add(fieldmodel);
                }

                this.SelectFields(models);
            }
            else if (this.CommandOptions.AllPoutput)
            {
                this.SelectFields(this.Columnlist);
            }
        }

        /// <summary>
        /// ToList makes Columnlist a new list, so later changes to the list the caller assigned no
        /// longer reach the grid's data source.
        /// </summary>
        private void MIVENORTableJoin_Load(object sender, System.EventArgs e)
        {
            this.Columnlist = this.Columnlist.ToList();
            this.mivenorTableCompileInfo.DataSource = this.Columnlist;
            this.lblTableName.Text = this.LabelName;
            this.btnSelectField.Text = Languages.Common_FieldSelect;
            // Subscribed here rather than in the constructor, so selections made before Load do
            // not raise SelectedChange.
            this.mivenorTableCompileInfo.SelectionChanged += this.mivenorTableCompileInfo_SelectionChanged;
        }

        /// <summary>
        /// Splits Columnlist into the selected fields (in selection order) and the rest (in list
        /// order) for the picker.
        /// </summary>
        private void btnSelectField_Click(object sender, System.EventArgs e)
        {
            List<TableColumnInfo> selectedfields = new List<TableColumnInfo>();
            for (int i = 0; i < this.mivenorTableCompileInfo.SelectedIndex.Count; i++)
            {
                selectedfields.Add(this.Columnlist[this.mivenorTableCompileInfo.SelectedIndex[i]]);
            }

            List<TableColumnInfo> fields = new List<TableColumnInfo>();
            for (int i = 0; i < this.Columnlist.Count; i++)
            {
                if (!this.mivenorTableCompileInfo.SelectedIndex.Contains(i))
                {
                    fields.Add(this.Columnlist[i]);
                }
            }

            var fieldSelect = new FieldSelectForm
                                     {
                                         TableName = this.TableName,
                                         Fields = fields,
                                         SelectedFields = selectedfields,
                                         FeatureForm = Languages.Compile_language,
                                         JoinTableType = this.LabelName,
                                     };
            // The picker reports its result through SelectFields, so its choice replaces the grid
            // selection the same way the stored options do.
            fieldSelect.SelectFieldEvent += this.SelectFields;
            fieldSelect.ShowDialog(this);
        }

        /// <summary>
        /// Names are matched exactly after removing every bracket. A name with no matching column
        /// gives index -1, and that index is still passed to the grid.
        /// </summary>
        private void SelectFields(List<TableColumnInfo> selectedFields)
        {
            List<int> selectedIndex = new List<int>();
            foreach (TableColumnInfo model in selectedFields)
            {
                int index = this.Columnlist.FindIndex(s => s.FieldName.Equals(model.FieldName.Replace("[","").Replace("]", "")));
                selectedIndex.Add(index);
            }

            this.mivenorTableCompileInfo.SelectFieldEvent(selectedIndex);
            // The count is compared, not the names, so e.g. 3 names against 3 columns marks the
            // header checked even if one name had no match.
            bool isCheck = selectedFields.Count == this.Columnlist.Count; // true if all selected else false
            this.mivenorTableCompileInfo.CheckTrue(isCheck);
        }

        private void mivenorTableCompileInfo_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A toggles the checkboxes of all rows
            if (e.Control && e.KeyCode == Keys.A)
            {
                this.mivenorTableCompileInfo.CheckUncheckbox(true);
            }
        }

        private void mivenorTableCompileInfo_SelectionChanged(object sender, System.EventArgs e)
        {
            this.SelectedChange?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.lblTableName = new Label();
            this.btnSelectField = new Button();
            this.panel1 = new Panel();
            this.mivenorTableCompileInfo = new MIVENORTableInfo();
            this.panel2 = new Panel();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.mivenorTableCompileInfo).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();

            // lblTableName
            this.lblTableName.Dock = DockStyle.Fill;
            this.lblTableName.Location = new Point(0, 0);
            this.lblTableName.Name = "lblTableName";
            this.lblTableName.Size = new Size(379, 29);
            this.lblTableName.TabIndex = 0;
            this.lblTableName.Text = "label1";
            this.lblTableName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTableName.UseMnemonic = false;

            // btnSelectField
            this.btnSelectField.Dock = DockStyle.Right;
            this.btnSelectField.Location = new Point(379, 0);
            this.btnSelectField.Name = "btnSelectField";
            this.btnSelectField.Size = new Size(108, 29);
            this.btnSelectField.TabIndex = 1;
            this.btnSelectField.Text = "button1";
            this.btnSelectField.UseVisualStyleBackColor = true;
            this.btnSelectField.Click += new System.EventHandler(this.btnSelectField_Click);

            // panel1
            this.panel1.Controls.Add(this.lblTableName);
            this.panel1.Controls.Add(this.btnSelectField);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(487, 29);
            this.panel1.TabIndex = 2;

            // mivenorTableCompileInfo
            this.mivenorTableCompileInfo.AllowUserToResizeRows = false;
            this.mivenorTableCompileInfo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.mivenorTableCompileInfo.BackgroundColor = Color.White;
            this.mivenorTableCompileInfo.CheckboxVisible = false;
            this.mivenorTableCompileInfo.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            headerCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            headerCellStyle.ForeColor = Color.White;
            headerCellStyle.SelectionBackColor = Color.FromArgb(76, 92, 129);
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.mivenorTableCompileInfo.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.mivenorTableCompileInfo.ColumnHeadersHeight = 25;
            this.mivenorTableCompileInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
            defaultCellStyle.SelectionForeColor = Color.Black;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.mivenorTableCompileInfo.DefaultCellStyle = defaultCellStyle;
            this.mivenorTableCompileInfo.Dock = DockStyle.Fill;
            this.mivenorTableCompileInfo.EnableHeadersVisualStyles = false;
            this.mivenorTableCompileInfo.Functions = false;
            this.mivenorTableCompileInfo.HasCheckbox = true;
            this.mivenorTableCompileInfo.HasSort = false;
            this.mivenorTableCompileInfo.IsSortFormUsed = false;
            this.mivenorTableCompileInfo.IsUseAgeForm = false;
            this.mivenorTableCompileInfo.Location = new Point(0, 0);
            this.mivenorTableCompileInfo.Name = "mivenorTableCompileInfo";
            this.mivenorTableCompileInfo.ReadOnly = true;
            this.mivenorTableCompileInfo.RowHeadersVisible = false;
            this.mivenorTableCompileInfo.RowTemplate.Height = 25;
            this.mivenorTableCompileInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.mivenorTableCompileInfo.Size = new Size(487, 216);
            this.mivenorTableCompileInfo.TabIndex = 3;
            this.mivenorTableCompileInfo.KeyDown += new KeyEventHandler(this.mivenorTableCompileInfo_KeyDown);

            // panel2
            this.panel2.Controls.Add(this.mivenorTableCompileInfo);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(487, 216);
            this.panel2.TabIndex = 4;

            // MIVENORTableCompile
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MIVENORTableCompile";
            this.Size = new Size(487, 245);
            this.Load += new System.EventHandler(this.MIVENORTableJoin_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.mivenorTableCompileInfo).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
