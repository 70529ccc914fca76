/*
 * Shows the columns of one join input table as a checkbox grid and keeps the checked rows in step
 * with lists of fields. The Load handler binds Columnlist to the grid, and every selection is a
 * set of row indices into that list. The Load… methods read preset key or output field names from
 * a join or fuzzy-join options object and pass them to SelectFields. The field-selection dialog
 * opened by the button also reports its result through SelectFields. SelectFields strips square
 * brackets from names, so names in the bracketed form built by GetSelectedColumn can be passed
 * back in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using static GarbeRa.UI.Forms.FieldSelectForm;

namespace GarbeRa.UI.TalraRen
{
    public partial class MIVENORTableJoin : UserControl
    {
        /// <summary>
        /// Not shown on screen; it is only passed to the field-selection dialog as its table name.
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// Text for the header label, also passed to the dialog as its JoinTableType.
        /// </summary>
        public string LabelName { get; set; }
        /// <summary>
        /// Reads and writes the grid column at index 1, so that column must exist by the time this
        /// property is used.
        /// </summary>
        public int ColumnFirstWidth
        {
            get { return mivenorTableJoinInfo.Columns[1].Width; }
            set
            {
                // The designer sets AutoSizeColumnsMode to AllCells, and an auto-sized column
                // ignores a width set by code, so auto-sizing is switched off for this column
                // before the width is set.
                mivenorTableJoinInfo.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                mivenorTableJoinInfo.Columns[1].Width = value;
            }
        }
        /// <summary>
        /// Same as ColumnFirstWidth, but for the grid column at index 2.
        /// </summary>
        public int ColumnSecondWidth
        {
            get { return mivenorTableJoinInfo.Columns[2].Width; }
            set
            {
                mivenorTableJoinInfo.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                mivenorTableJoinInfo.Columns[2].Width = value;
            }
        }
        /// <summary>
        /// Rows of the grid, in order; every selected index anywhere in this control is a position
        /// in this list.
        /// </summary>
        public List<TableColumnInfo> Columnlist = new List<TableColumnInfo>();
        public List<TableColumnInfo> SelectColumns = new List<TableColumnInfo>();
        // 배치 작업 옵션
        public CommandOptionsJoinModel CommandOptions;
        // 배치 작업 옵션
        public CommandOptionsFuzzyJoinModel CommandOptionsFuzzyJoin;


        /// <summary>
        /// The designer's 25-unit row and header heights are replaced with the values GetPixel
        /// returns for this grid.
        /// </summary>
        public MIVENORTableJoin()
        {
            InitializeComponent();
            this.mivenorTableJoinInfo.RowTemplate.Height = Utils.FunctionUtils.GetPixel(25, this.mivenorTableJoinInfo, true, null, true);
            this.mivenorTableJoinInfo.ColumnHeadersHeight = Utils.FunctionUtils.GetPixel(25, this.mivenorTableJoinInfo, true, null, true);
        }

        /// <summary>
        /// Builds new items rather than returning the list entries, wrapping each name in brackets,
        /// so "Amount" comes back as "[Amount]" with the same DataType and Format.
        /// </summary>
        public List<TableColumnInfo> GetSelectedColumn()
        {
            List<TableColumnInfo> selectedFields = new();

            // Items come out in the order of SelectedIndex, not in column order.
            for (int i = 0; i < mivenorTableJoinInfo.SelectedIndex.Count; i++)
            {
                selectedFields.Add(
                           new()
                           {
                               FieldName = "[" + Columnlist[mivenorTableJoinInfo.SelectedIndex[i]].FieldName + "]",
                               DataType = Columnlist[mivenorTableJoinInfo.SelectedIndex[i]].DataType,
                               Format = Columnlist[mivenorTableJoinInfo.SelectedIndex[i]].Format
                           }
                        );
            }

            return selectedFields;

        }

        #region  LoadBatch PKey
        /// <summary>
        /// CommandOptions is read without a null check, so it must be assigned before this is
        /// called. An explicit Pkey list takes priority over AllPkey; if Pkey is null and AllPkey
        /// is false, the selection is left as it is.
        /// </summary>
        public void LoadPKey()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptions.Pkey != null)
            {
                foreach (string columnName in CommandOptions.Pkey)
                {
                    TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                    selectedFields.Add(tableInfo);
                }

                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllPkey)
            {
                SelectFields(Columnlist);
            }
        }
        #endregion

        #region LoadBatch SKey
        /// <summary>
        /// Same rule as LoadPKey, using Skey and AllSkey.
        /// </summary>
        public void LoadSKey()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptions.Skey != null)
            {
                foreach (string columnName in CommandOptions.Skey)
                {
                    TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                    selectedFields.Add(tableInfo);
                }

                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllSkey)
            {
                SelectFields(Columnlist);
            }
        }
        #endregion

        #region Load P Field Output
        /// <summary>
        /// Same rule as LoadPKey, using Poutput and AllPoutput.
        /// </summary>
        public void LoadPFieldOutput()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptions.Poutput != null)
            {
                foreach (string columnName in CommandOptions.Poutput)
                {
                    TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                    selectedFields.Add(tableInfo);
                }

                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllPoutput)
            {
                SelectFields(Columnlist);
            }

        }
        #endregion

        #region Load S Field Output
        /// <summary>
        /// Same rule as LoadPKey, using Soutput and AllSoutput.
        /// </summary>
        public void LoadSFieldOutput()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptions.Soutput != null)
            {
                foreach (string columnName in CommandOptions.Soutput)
                {
                    TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                    selectedFields.Add(tableInfo);
                }

                SelectFields(selectedFields);
            }
            else if (CommandOptions.AllSoutput)
            {
                SelectFields(Columnlist);
            }

        }
        #endregion

        #region BATCH. 교차 Key.
        /// <summary>
        /// Unlike LoadPKey, this does nothing when the options object is null, and the All flag is
        /// checked first, so AllPkey wins even when a Pkey list is present. Pkey itself is read
        /// without a null check.
        /// </summary>
        public void LoadPKeyFZ()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptionsFuzzyJoin != null)
            {

                if (CommandOptionsFuzzyJoin.AllPkey)
                {
                    SelectFields(Columnlist);
                }
                else
                {
                    foreach (string columnName in CommandOptionsFuzzyJoin.Pkey)
                    {
                        TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                        selectedFields.Add(tableInfo);
                    }

                    SelectFields(selectedFields);

                }
            }
        }
        #endregion

        #region BATCH. 교차 Field Output
        /// <summary>
        /// Follows the LoadPKeyFZ rule, using AllPoutput and Poutput.
        /// </summary>
        public void LoadPFieldOutputFZ()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptionsFuzzyJoin != null)
            {

                if (CommandOptionsFuzzyJoin.AllPoutput)
                {
                    SelectFields(Columnlist);
                }
                else
                {
                    foreach (string columnName in CommandOptionsFuzzyJoin.Poutput)
                    {
                        TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                        selectedFields.Add(tableInfo);
                    }

                    SelectFields(selectedFields);
                }
            }
        }
        #endregion

        #region BATCH. 교차 Key.
        /// <summary>
        /// Follows the LoadPKeyFZ rule, using AllSkey and Skey.
        /// </summary>
        public void LoadSKeyFZ()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptionsFuzzyJoin != null)
            {

                if (CommandOptionsFuzzyJoin.AllSkey)
                {
                    SelectFields(Columnlist);
                }
                else
                {
                    foreach (string columnName in CommandOptionsFuzzyJoin.Skey)
                    {
                        TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                        selectedFields.Add(tableInfo);
                    }
                    SelectFields(selectedFields);
                }


            }
        }
        #endregion

        #region BATCH. 교차 Field Output
        /// <summary>
        /// Follows the LoadPKeyFZ rule, using AllSoutput and Soutput.
        /// </summary>
        public void LoadSFieldOutputFZ()
        {
            List<TableColumnInfo> selectedFields = new();

            if (CommandOptionsFuzzyJoin != null)
            {
                if (CommandOptionsFuzzyJoin.AllSoutput)
                {
                    SelectFields(Columnlist);
                }
                else
                {

                    foreach (string columnName in CommandOptionsFuzzyJoin.Soutput)
                    {
                        TableColumnInfo tableInfo = new TableColumnInfo() { FieldName = columnName };
                        selectedFields.Add(tableInfo);
                    }

                    SelectFields(selectedFields);
                }

            }
        }
        #endregion

        private void MIVENORTableJoin_Load(object sender, EventArgs e)
        {
            // ToList makes a new list, so the grid is bound to a copy, and a list the caller
            // assigned before Load is no longer the one this control holds.
            this.Columnlist = Columnlist.ToList();
            mivenorTableJoinInfo.DataSource = Columnlist;

            lblTableName.Text = LabelName;
            // The button caption comes from the localized resources, which replaces the designer's
            // placeholder text.
            btnSelectField.Text = GarbeRa.UI.Properties.Languages.Common_FieldSelect;
        }

        /// <summary>
        /// Splits Columnlist into checked and unchecked items by row index and opens the dialog
        /// with both. For example, with columns A, B and C and only row 1 checked, the dialog gets
        /// B as selected and A and C as the remaining fields.
        /// </summary>
        private void btnSelectField_Click(object sender, EventArgs e)
        {
            List<TableColumnInfo> selectedFields = new();

            for (int i = 0; i < mivenorTableJoinInfo.SelectedIndex.Count; i++)
            {
                // The list entries themselves are passed here, without brackets, unlike in
                // GetSelectedColumn.
                selectedFields.Add(
                           Columnlist[mivenorTableJoinInfo.SelectedIndex[i]]
                        );
            }

            List<TableColumnInfo> unSelectedFields = new();
            for (int i = 0; i < Columnlist.Count; i++)
            {
                if (!mivenorTableJoinInfo.SelectedIndex.Contains(i))
                {
                    unSelectedFields.Add(Columnlist[i]);
                }
            }

            UI.Forms.FieldSelectForm f = new()
            {
                TableName = TableName,
                Fields = unSelectedFields,
                SelectedFields = selectedFields,
                FeatureForm = GarbeRa.UI.Properties.Languages.Common_SelectedField_FeaturesJoin,
                JoinTableType = LabelName
            };

            // Each click creates a new dialog whose result is applied back to this grid through
            // SelectFields; ShowDialog blocks until the dialog closes.
            f.SelectFieldEvent += SelectFields;
            f.ShowDialog(this);
        }

        /// <summary>
        /// Turns field names into row indices and hands them to the grid. Brackets are removed
        /// before comparing, so "[Amount]" and "Amount" both match a column named Amount with an
        /// exact, case-sensitive Equals.
        /// </summary>
        private void SelectFields(List<TableColumnInfo> selectedFields)
        {
            List<int> list = new();

            foreach (var model in selectedFields)
            {
                // FindIndex returns -1 when no column has the name, and that value is added to the
                // list as it is.
                int index = Columnlist.FindIndex(s => s.FieldName.Equals(model.FieldName.Replace("[", "").Replace("]", "")));
                list.Add(index);
            }


            mivenorTableJoinInfo.SelectFieldEvent(list);
            // Compares only counts: 3 names against 3 columns gives true, whatever the names are.
            bool isAll = selectedFields.Count == Columnlist.Count;
            mivenorTableJoinInfo.CheckTrue(isAll);
        }
        private void mivenorTableJoinInfo_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A on the grid calls CheckUncheckbox with true.
            if (e.Control && e.KeyCode == Keys.A)
            {
                mivenorTableJoinInfo.CheckUncheckbox(true);
            }
        }
    }
}
