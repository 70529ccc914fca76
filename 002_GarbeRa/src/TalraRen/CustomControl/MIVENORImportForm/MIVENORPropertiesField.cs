/*
 * Shows the properties of an import file's columns in a grid and lets the user choose which of
 * them to import before going on to the next step. The host sets the lists, paths and FileName,
 * then assigns DataSourceTableView, which hands them to the inner MIVENORMaintainTable, keeps a
 * copy of the data and lines the side labels up with the first four grid rows. Grid column 0 is
 * not a data column, so grid column i always maps to data index i - 1. Column selection either
 * hides grid columns or, when Command is "XML", builds a list of XML nodes, asks IImportXmlService
 * for a new preview and rebinds the grid. Back, Cancel and Next are passed on through the Action
 * properties.
 */
using System.Data;
using System.Diagnostics;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services;
using GarbeRa.UI.Forms.TDGImportForm;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace TalraRen.CustomControl.MIVENORImportForm
{
    public class MIVENORPropertiesField : UserControl
    {
        /// <summary>
        /// Resolved once in the constructor and used only when a column selection is made with
        /// Command "XML".
        /// </summary>
        private readonly IImportXmlService _previewXmlServices;

        /// <summary>
        /// Read only in Load to choose the caption beside the sheet name, so it must be set before
        /// the control loads.
        /// </summary>
        public bool IsADB = false;
        public Action BackClickEvent { get; set; } = null!;
        public Action CancelClickEvent { get; set; } = null!;
        public Action NextClickEvent { get; set; } = null!;
        public List<string> ListTypeField { get; set; } = null!;
        public List<string> ListFormatField { get; set; } = null!;
        /// <summary>
        /// One entry per data column. The FieldShow setter inserts defaults here for hidden columns
        /// and then copies the list into ListTypeField.
        /// </summary>
        public List<string> ListTypeFieldOrigin { get; set; } = null!;
        public List<int> ListDecimalDigits { get; set; } = null!;
        public List<string> ListFormatFieldOrigin { get; set; } = null!;
        public List<int> ListDecimalFieldOrigin { get; set; } = null!;
        public string PathTable { get; set; } = null!;
        public List<string> AllHeaderNames => mivenorMainTainTable.AllColumnNames;
        public List<string> HeaderNameImport => mivenorMainTainTable.ColumnNamesImport;

        /// <summary>
        /// The setter rebuilds the type, format and decimal lists only when the origin lists hold
        /// fewer entries than there are data columns (Columns.Count - 1). Otherwise it just passes
        /// the value to the table.
        /// </summary>
        public List<string> FieldShow
        {
            get
            {
                return mivenorMainTainTable.FieldShow;
            }
            set
            {
                mivenorMainTainTable.FieldShow = value;
                if (ListTypeFieldOrigin.Count < mivenorMainTainTable.Columns.Count - 1)
                {
                    // Collects the data index (grid index - 1) of each hidden grid column. Columns
                    // are enumerated in index order, so the indices come out ascending. A hidden
                    // grid column 0 would give -1 and make Insert throw.
                    List<int> list = new();
                    foreach (DataGridViewColumn column in mivenorMainTainTable.Columns)
                    {
                        if (!column.Visible)
                        {
                            list.Add(column.Index - 1);
                        }
                    }
                    ListTypeField.Clear();
                    ListFormatField.Clear();
                    ListDecimalDigits.Clear();
                    foreach (var index in list)
                    {
                        // The indices ascend, so each insert lands at its final position. With
                        // origin types [int, date] and grid column 2 hidden, index 1 gives [int,
                        // str, date].
                        ListTypeFieldOrigin.Insert(index, "str");
                        ListFormatFieldOrigin.Insert(index, "");
                        ListDecimalFieldOrigin.Insert(index, 0);
                    }
                    // The table receives fresh copies of the widened lists, so later edits to one
                    // side do not reach the other.
                    ListTypeField = new List<string>(ListTypeFieldOrigin);
                    ListFormatField = new List<string>(ListFormatFieldOrigin);
                    ListDecimalDigits = new List<int>(ListDecimalFieldOrigin);
                    mivenorMainTainTable.ListTypeField.Clear();
                    mivenorMainTainTable.ListFormatField.Clear();
                    mivenorMainTainTable.ListDecimalDigits.Clear();
                    mivenorMainTainTable.ListTypeField = new List<string>(ListTypeField);
                    mivenorMainTainTable.ListFormatField = new List<string>(ListFormatField);
                    mivenorMainTainTable.ListDecimalDigits = new List<int>(ListDecimalDigits);

                    // Setting the source to null first forces a full rebind to the copy saved by
                    // DataSourceTableView. MappingColumnName is then assigned again for the new
                    // columns.
                    mivenorMainTainTable.DataSource = null;
                    mivenorMainTainTable.DataSource = _dataSourceOrigin;
                    mivenorMainTainTable.MappingColumnName = MappingColumnName;

                    // Hides the same columns again after the rebind, turning each data index back
                    // into a grid index (+1).
                    foreach (var index in list)
                    {
                        mivenorMainTainTable.Columns[index + 1].Visible = false;
                    }

                    // Restores the default look after the rebind: white data rows from row 4 on,
                    // with a grey first cell, and the shaded property row 3.
                    for (int i = 4; i < mivenorMainTainTable.Rows.Count; i++)
                    {
                        mivenorMainTainTable.Rows[i].DefaultCellStyle.BackColor = Color.White;
                        mivenorMainTainTable.Rows[i].Cells[0].Style.BackColor = Color.FromArgb(170, 174, 191);
                    }

                    mivenorMainTainTable.Rows[3].DefaultCellStyle.BackColor = Color.FromArgb(155, 163, 199);
                    mivenorMainTainTable.Rows[3].Cells[0].Style.BackColor = Color.FromArgb(170, 174, 191);

                    // Assigned once more after rebinding and restyling so that the table applies
                    // the field list to the rebuilt columns.
                    mivenorMainTainTable.FieldShow = value;
                }
            }
        }

        public Dictionary<string, string> MappingColumnName
        {
            get
            {
                return mivenorMainTainTable.MappingColumnName;
            }
            set
            {
                mivenorMainTainTable.MappingColumnName = value;
            }
        }

        public List<string> OriginTypes { get; set; } = new List<string>();

        public List<int> InsertColumnIndex
        {
            set
            {
                mivenorMainTainTable.InsertColumnsIndex = value;
            }
        }

        /// <summary>
        /// Despite its name, holds the data indices (grid index - 1) of the visible columns.
        /// BtnNext_Click and SelectColumn_Click rebuild it from the grid.
        /// </summary>
        public List<int> ListIndexIgnore { get; set; } = new List<int>();

        /// <summary>
        /// Mirrors cbxAllchar. Load copies it into the check box, and unchecking through
        /// SetCheckedAllChar resets it.
        /// </summary>
        public bool AllChar { get; set; } = false;

        public string FileName
        {
            get
            {
                return txtFileName.Text;
            }
            set
            {
                txtFileName.Text = value;
            }
        }

        public string SheetName
        {
            get
            {
                return lblSheetName.Text;
            }
            // An empty name hides both sheet labels and widens the file name panel to three
            // columns. A later non-empty value sets the text but does not show the labels again.
            set
            {
                if (value == string.Empty)
                {
                    lblSheetName.Visible = false;
                    lblSheetNameTitle.Visible = false;
                    tableLayoutPanel.SetColumnSpan(pnlFileName, 3);
                }
                else
                {
                    lblSheetName.Text = value;
                }
            }
        }

        public DataTable DataSourcePropertiesField
        {
            get
            {
                return mivenorMainTainTable.DataSourcePropertiesField;
            }
        }

        /// <summary>
        /// Requires a table with at least four rows, because rows 0 to 3 are styled and measured.
        /// The lists and settings are handed to the table along with the data.
        /// </summary>
        public DataTable DataSourceTableView
        {
            set
            {
                mivenorMainTainTable.ListTypeField = ListTypeField;
                mivenorMainTainTable.ListFormatField = ListFormatField;
                mivenorMainTainTable.PathTable = PathTable;
                mivenorMainTainTable.ListDecimalDigits = ListDecimalDigits;
                // The copy is the source that the FieldShow setter rebinds to, so later changes to
                // the bound table do not alter it.
                _dataSourceOrigin = value.Copy();
                mivenorMainTainTable.DataSource = value;
                // Layout rows 1 to 4 hold the side labels. Matching their heights to grid rows 0
                // to 3, minus one pixel for the borders from row 1 on, keeps each label beside its
                // row.
                tableLayoutPanel.RowStyles[1].Height = mivenorMainTainTable.Rows[0].Height;
                tableLayoutPanel.RowStyles[2].Height = mivenorMainTainTable.Rows[1].Height - 1;
                tableLayoutPanel.RowStyles[3].Height = mivenorMainTainTable.Rows[2].Height - 1;
                tableLayoutPanel.RowStyles[4].Height = mivenorMainTainTable.Rows[3].Height - 1;
                mivenorMainTainTable.Columns[0].DefaultCellStyle.BackColor = Color.FromArgb(170, 174, 191);
                mivenorMainTainTable.Rows[0].Cells[0].Style.BackColor = Color.White;
                mivenorMainTainTable.Rows[1].Cells[0].Style.BackColor = Color.White;
                mivenorMainTainTable.Rows[2].Cells[0].Style.BackColor = Color.White;
                mivenorMainTainTable.Rows[3].DefaultCellStyle.BackColor = Color.FromArgb(155, 163, 199);
                mivenorMainTainTable.Rows[3].Cells[0].Style.BackColor = Color.FromArgb(170, 174, 191);
                // Applies the all-character setting again to newly bound data when the box is
                // already checked.
                if (cbxAllchar.Checked)
                {
                    mivenorMainTainTable.ToggleAllChar(cbxAllchar.Checked);
                }
                mivenorMainTainTable.OriginTypes = OriginTypes;
                mivenorMainTainTable.FileFullPath = FileFullPath;
                mivenorMainTainTable.StartLine = StartLine;
                mivenorMainTainTable.SheetName = SheetName;
                mivenorMainTainTable.KeepTitle = KeepTitle;
            }
        }

        /// <summary>
        /// The unchanged copy of the last table given to DataSourceTableView.
        /// </summary>
        private DataTable _dataSourceOrigin { get; set; }

        public string FileFullPath { get; set; } = null!;
        public long StartLine { get; internal set; }
        public bool KeepTitle { get; set; }
        /// <summary>
        /// Rebuilt on each XML column selection and sent as the tree of the preview request.
        /// </summary>
        private List<XMLTreeNode> _listXMLTreeNode { get; set; } 
        /// <summary>
        /// Created in the constructor and reused across preview requests, with its path, encoding
        /// and tree overwritten each time.
        /// </summary>
        private PreviewReqXMLTreeNode _previewReqXMLTreeNode { get; set; }
        public string Command { get; set; } = null!;
        /// <summary>The XML preview's rule of each column ("record path/name"), as list_rule_columns.</summary>
        public List<string> ListRuleColumn { get; set; } = new List<string>();
        public string FileEncode { get; set; } = null!;

        public MIVENORPropertiesField()
        {
            InitializeComponent();
            _previewXmlServices = ServiceProvider.GetService<IImportXmlService>();
            _listXMLTreeNode = new List<XMLTreeNode>();
            _previewReqXMLTreeNode = new PreviewReqXMLTreeNode();
            mivenorMainTainTable.SetDoubleBuffer(true);
        }

        /// <summary>
        /// ChangeDataType is hooked before Checked is set. A change in Checked raises
        /// CbxAllchar_CheckedChanged, which toggles the table to match AllChar.
        /// </summary>
        private void MIVENORPropertiesField_Load(object sender, EventArgs e)
        {
            linkLabel1.Visible = false;
            HandleScollFileNameLabel();
            mivenorMainTainTable.ChangeDataType += SetCheckedAllChar;
            cbxAllchar.Checked = AllChar;

            if (IsADB)
            {
                lblSheetNameTitle.Text = Languages.Common_AppendForm_Header;
            }
            else
            {
                lblSheetNameTitle.Text = Languages.Common_SheetName;
            }
        }

        /// <summary>
        /// Runs when the table reports a type change and clears the all-character box. The
        /// CheckedChanged handler is detached during this, so unchecking does not call
        /// ToggleAllChar.
        /// </summary>
        private void SetCheckedAllChar()
        {
            cbxAllchar.CheckedChanged -= CbxAllchar_CheckedChanged;
            cbxAllchar.Checked = false;
            AllChar = false;
            cbxAllchar.CheckedChanged += CbxAllchar_CheckedChanged;
        }

        /// <summary>
        /// Draws a single left border on the cells of column 0 and a top border on the cells of row
        /// 0.
        /// </summary>
        private void DataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex > -1)
            {
                e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.Single;
            }
            if (e.ColumnIndex > -1 && e.RowIndex == 0)
            {
                e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.Single;
            }
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            BackClickEvent?.Invoke();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            CancelClickEvent?.Invoke();
        }

        /// <summary>
        /// Measures the file name in the text box font. If the name is wider than the box, the box
        /// switches to one unwrapped line with a horizontal scroll bar, so it must hold the name by
        /// the time Load runs.
        /// </summary>
        private void HandleScollFileNameLabel()
        {
            var g = txtFileName.CreateGraphics();
            int width = (int)g.MeasureString(txtFileName.Text, txtFileName.Font).Width;
            g.Dispose();
            if (width > txtFileName.Width)
            {
                txtFileName.Multiline = true;
                txtFileName.Dock = DockStyle.Fill;
                txtFileName.WordWrap = false;
                txtFileName.ScrollBars = ScrollBars.Horizontal;
            }
        }

        /// <summary>
        /// Records the visible data columns just before NextClickEvent so that the handler reads
        /// the current choice. With grid columns 0 to 3 and column 2 hidden, the list becomes [0,
        /// 2].
        /// </summary>
        private void BtnNext_Click(object sender, EventArgs e)
        {
            ListIndexIgnore.Clear();
            for (int i = 1; i < mivenorMainTainTable.Columns.Count; i++)
            {
                if (mivenorMainTainTable.Columns[i].Visible)
                {
                    ListIndexIgnore.Add(i-1);
                }
            }
            NextClickEvent?.Invoke();
        }

        private async void SelectColumn_Click(object sender, EventArgs e)
        {
            // One visibility flag per grid column, column 0 included, given to the dialog as its
            // starting state.
            List<bool> rowVisiable = new List<bool>();
            for (int i = 0; i < mivenorMainTainTable.Columns.Count; i++)
            {
                rowVisiable.Add(mivenorMainTainTable.Columns[i].Visible);
            }

            // The dialog gets grid rows 0, 2 and 3, and leaves out row 1.
            MIVENORSpecifyTargetFieldForm miveNorSpecifyTargetField = new()
            {
                StartPosition = FormStartPosition.CenterParent,
                RowVisiable = rowVisiable,
                Rows = new DataGridViewRow[]
            {
                mivenorMainTainTable.Rows[0],
                mivenorMainTainTable.Rows[2],
                mivenorMainTainTable.Rows[3]
            }
            };

            miveNorSpecifyTargetField.ShowDialog();
            if (miveNorSpecifyTargetField.DialogResult == DialogResult.OK)
            {

                if (Command == "XML")
                {
                    await HandleXmlCommandAsync(miveNorSpecifyTargetField);
                }
                else
                {
                    // An empty list from the dialog shows every column. A first entry of 100000
                    // leaves visibility as it is.
                    if (miveNorSpecifyTargetField.ColumnIndexList.Count != 0)
                    {
                        ListIndexIgnore = miveNorSpecifyTargetField.ColumnIndexList;
                        if (miveNorSpecifyTargetField.ColumnIndexList[0] != 100000)
                        {
                            foreach (DataGridViewColumn column in mivenorMainTainTable.Columns)
                            {
                                column.Visible = true;
                            }

                            // The list holds grid column indices to hide. All columns are shown
                            // first, so columns hidden earlier but not listed become visible
                            // again.
                            mivenorMainTainTable.HiddenColumnIndexs = miveNorSpecifyTargetField.ColumnIndexList;

                            for (int i = 0; i < miveNorSpecifyTargetField.ColumnIndexList.Count; i++)
                            {
                                mivenorMainTainTable.Columns[miveNorSpecifyTargetField.ColumnIndexList[i]].Visible = false;
                            }
                            ListIndexIgnore.Clear();
                        }
                    }
                    else
                    {
                        foreach (DataGridViewColumn column in mivenorMainTainTable.Columns)
                        {
                            column.Visible = true;
                        }
                    }

                    // Rebuilt from the grid after the dialog, in the same way as in BtnNext_Click,
                    // so the list matches what is shown.
                    ListIndexIgnore = new List<int>();
                    for (int i = 1; i < mivenorMainTainTable.Columns.Count; i++)
                    {
                        if (mivenorMainTainTable.Columns[i].Visible)
                        {
                            ListIndexIgnore.Add(i  - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ChangeDataType is detached while the toggle runs, so type changes made by ToggleAllChar
        /// itself do not uncheck the box through SetCheckedAllChar.
        /// </summary>
        private async void CbxAllchar_CheckedChanged(object sender, EventArgs e)
        {
            mivenorMainTainTable.ChangeDataType -= SetCheckedAllChar;
            AllChar = cbxAllchar.Checked;
            await mivenorMainTainTable.ToggleAllChar(cbxAllchar.Checked);
            mivenorMainTainTable.ChangeDataType += SetCheckedAllChar;
        }

        /// <summary>
        /// Resets every row to the default colours, then keeps rows 0 to 2 with a white first cell
        /// and row 3 shaded.
        /// </summary>
        private void mivenorMainTainTable_CellMouseDown(object? sender, DataGridViewCellMouseEventArgs e)
        {
            for (int i = 0; i < mivenorMainTainTable.Rows.Count; i++)
            {
                mivenorMainTainTable.Rows[i].DefaultCellStyle.BackColor = Color.White;
                mivenorMainTainTable.Rows[i].Cells[0].Style.BackColor = Color.FromArgb(170, 174, 191);
            }

            mivenorMainTainTable.Rows[0].Cells[0].Style.BackColor = Color.White;
            mivenorMainTainTable.Rows[1].Cells[0].Style.BackColor = Color.White;
            mivenorMainTainTable.Rows[2].Cells[0].Style.BackColor = Color.White;
            mivenorMainTainTable.Rows[3].DefaultCellStyle.BackColor = Color.FromArgb(155, 163, 199);

            // A click in column 0 on a data row (below row 3) highlights that whole row.
            if (e.ColumnIndex == 0 && e.RowIndex > 3)
            {
                mivenorMainTainTable.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(232, 234, 239);
            }
        }

        /// <summary>
        /// Opens a fixed web page through the shell. The link is hidden on Load.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = "https://manage-staging.portal.example/" });
        }

        public void loadDataFromPreview()
        {
            mivenorMainTainTable.ConvertDataFromPreview();
        }

        /// <summary>
        /// Builds one XMLTreeNode per column, checked when the column is selected, and requests a
        /// new preview for the checked nodes. It then pads the preview back to the full column
        /// layout and rebinds the grid. FieldShow receives the source names of the checked columns.
        /// </summary>
        private async Task HandleXmlCommandAsync(MIVENORSpecifyTargetFieldForm miveNorSpecifyTargetField)
        {
            var fieldShow = new List<string>();
            List<int> selectedIds = new List<int>();


            // The dialog list names grid columns to leave out. The code treats an empty list, or a
            // first entry of 100000, as a selection of every column.
            bool selectAll = miveNorSpecifyTargetField.ColumnIndexList.Count == 0 || miveNorSpecifyTargetField.ColumnIndexList[0] == 100000;

            if (!selectAll)
            {
                selectedIds = GetSelectedColumnIds(mivenorMainTainTable, miveNorSpecifyTargetField.ColumnIndexList);

                // A selection that keeps no data column ends the method without querying the
                // service.
                if (selectedIds.Count == 0)
                {
                    return;
                }
            }
            _listXMLTreeNode = new List<XMLTreeNode>();
            for (int i = 0; i < mivenorMainTainTable.AllColumnNames.Count; i++)
            {
                // Row 4 of the properties table holds each column's source name. Its key path is
                // the one the XML tree sends: the record path of the column's rule, '_' and the
                // name ("Orders/Order/Code" gives "Orders/Order_Code").
                string sourceName = DataSourcePropertiesField.Rows[4].Field<string>(i);
                // ListRuleColumn must have an entry for each name in AllColumnNames. Each rule
                // needs at least one '/', because LastIndexOf would return -1 and Substring(0, -1)
                // would throw.
                string rule = ListRuleColumn[i];
                string keyPath = rule.Substring(0, rule.LastIndexOf('/')) + "_" + rule.Substring(rule.LastIndexOf('/') + 1);

                // The node name is the text after the last '_', and the level is the number of '_'
                // characters. "Orders/Order_Code" gives "Code" at level 1.
                var name = keyPath.Split('_').Last();
                var level = keyPath.Count(c => c == '_');

                // selectedIds holds grid indices, so subtracting 1 turns them into the data index
                // i used here.
                var isChecked = selectAll || selectedIds.Select(x => x - 1).Contains(i);

                _listXMLTreeNode.Add(new XMLTreeNode
                {
                    Name = name,
                    Level = level,
                    Key = keyPath,
                    isChecked = isChecked
                });

                if (isChecked)
                {
                    fieldShow.Add(sourceName);
                }
            }

            _previewReqXMLTreeNode ??= new PreviewReqXMLTreeNode();
            _previewReqXMLTreeNode.FilePath = PathTable;
            _previewReqXMLTreeNode.Encode = FileEncode;
            _previewReqXMLTreeNode.ListTreeNode = _listXMLTreeNode;
            var reponse = await _previewXmlServices.GetDataPreviewXML(_previewReqXMLTreeNode);


            // For each unchecked data index, in ascending order, inserts the column name into the
            // first body row and "" into every other row, so that the unchecked columns keep their
            // original positions. With columns 0 to 3 and column 1 unchecked, a row [a, c, d]
            // becomes [a, "", c, d].
            if (!selectAll)
            {            
                for (int i = 0; i < mivenorMainTainTable.AllColumnNames.Count; i++)
                {
                    if (!selectedIds.Select(x => x - 1).Contains(i))
                    {
                        for (int j = 0; j < reponse.Body!.Count; j++)
                        {
                            if (j == 0)
                            {
                                reponse.Body[j].Insert(i, mivenorMainTainTable.AllColumnNames[i]);
                            }
                            else
                            {
                                reponse.Body[j].Insert(i, "");
                            }
                        }
                    }
                }
            }

            // The first body row becomes the header. Replacing the data source rebuilds the grid,
            // so the colours and the layout row heights below must be applied again.
            mivenorMainTainTable.DataSource = reponse.Body!.ConvertDataToDataTable(IsGeneralOrderColumn: true, IsFirstRowToHeader: true, currentPage: 0, isImport: true, isFirstLineHeader: true, isPreview: false);
            mivenorMainTainTable.FieldShow = fieldShow;
            mivenorMainTainTable.Columns[0].DefaultCellStyle.BackColor = Color.FromArgb(170, 174, 191);
            mivenorMainTainTable.Rows[0].Cells[0].Style.BackColor = Color.White;
            mivenorMainTainTable.Rows[1].Cells[0].Style.BackColor = Color.White;
            mivenorMainTainTable.Rows[2].Cells[0].Style.BackColor = Color.White;
            mivenorMainTainTable.Rows[3].Cells[0].Style.BackColor = Color.White;
            mivenorMainTainTable.Rows[3].DefaultCellStyle.BackColor = Color.FromArgb(155, 163, 199);
            tableLayoutPanel.RowStyles[1].Height = mivenorMainTainTable.Rows[0].Height;
            tableLayoutPanel.RowStyles[2].Height = mivenorMainTainTable.Rows[1].Height - 1;
            tableLayoutPanel.RowStyles[3].Height = mivenorMainTainTable.Rows[2].Height - 1;
            tableLayoutPanel.RowStyles[4].Height = mivenorMainTainTable.Rows[3].Height - 1;
        }

        /// <summary>
        /// Returns the grid indices of every column except column 0 that is not in the given list.
        /// With columns 0 to 4 and the list [2], the result is [1, 3, 4]. A null or column-less
        /// grid gives an empty list.
        /// </summary>
        private List<int> GetSelectedColumnIds(DataGridView mivenorMainTainTable, List<int> unselectedColumnIndexList)
        {
            if (mivenorMainTainTable == null || mivenorMainTainTable.Columns.Count == 0)
                return new List<int>();

            // Drops negative indices. They could not match a column index anyway.
            var adjustedUnselected = unselectedColumnIndexList
                .Select(i => i)
                .Where(i => i >= 0) // Ensure no negative index
                .ToList();

            var selectedIds = mivenorMainTainTable.Columns
                .Cast<DataGridViewColumn>()
                .Where(col => !adjustedUnselected.Contains(col.Index) && col.Index != 0)
                .Select(col => col.Index)
                .ToList();

            return selectedIds;
        }

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;
        private Label label5;
        private Label lblSheetName;
        private Label lblSheetNameTitle;
        private Label label1;
        private Label label6;
        private Label label7;
        private Label labelDecimal;
        private Panel panel1;
        private Button btnBack;
        private Button button2;
        private Button btnCancel;
        private Button btnNext;
        private LinkLabel linkLabel1;
        private Panel pnlFileName;
        private TextBox txtFileName;
        private Panel panel2;
        private MIVENORMaintainTable mivenorMainTainTable;
        private CheckBox cbxAllchar;

        /// <summary>
        /// Disposes the designer component container only when disposing is true and the container
        /// exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid spans columns 1 to 3 and rows 1 to 5 of the layout panel, and
        /// the labels in column 0 of rows 1 to 4 sit beside grid rows 0 to 3.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVENORPropertiesField));
            tableLayoutPanel = new TableLayoutPanel();
            label5 = new Label();
            lblSheetName = new Label();
            lblSheetNameTitle = new Label();
            label1 = new Label();
            label6 = new Label();
            labelDecimal = new Label();
            label7 = new Label();
            panel1 = new Panel();
            cbxAllchar = new CheckBox();
            panel2 = new Panel();
            btnBack = new Button();
            btnNext = new Button();
            btnCancel = new Button();
            button2 = new Button();
            linkLabel1 = new LinkLabel();
            pnlFileName = new Panel();
            txtFileName = new TextBox();
            mivenorMainTainTable = new MIVENORMaintainTable(true);
            tableLayoutPanel.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            pnlFileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mivenorMainTainTable).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.BackColor = Color.FromArgb(242, 242, 242);
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(label5, 0, 1);
            tableLayoutPanel.Controls.Add(lblSheetName, 3, 0);
            tableLayoutPanel.Controls.Add(lblSheetNameTitle, 2, 0);
            tableLayoutPanel.Controls.Add(label1, 0, 0);
            tableLayoutPanel.Controls.Add(label6, 0, 2);
            tableLayoutPanel.Controls.Add(labelDecimal, 0, 3);
            tableLayoutPanel.Controls.Add(label7, 0, 4);
            tableLayoutPanel.Controls.Add(panel1, 0, 5);
            tableLayoutPanel.Controls.Add(pnlFileName, 1, 0);
            tableLayoutPanel.Controls.Add(mivenorMainTainTable, 1, 1);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // label5
            // 
            label5.BackColor = Color.FromArgb(242, 242, 242);
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // lblSheetName
            // 
            lblSheetName.BackColor = SystemColors.Window;
            resources.ApplyResources(lblSheetName, "lblSheetName");
            lblSheetName.Name = "lblSheetName";
            // 
            // lblSheetNameTitle
            // 
            lblSheetNameTitle.BackColor = Color.FromArgb(242, 242, 242);
            resources.ApplyResources(lblSheetNameTitle, "lblSheetNameTitle");
            lblSheetNameTitle.Name = "lblSheetNameTitle";
            // 
            // label1
            // 
            label1.BackColor = Color.FromArgb(242, 242, 242);
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label6
            // 
            label6.BackColor = Color.FromArgb(242, 242, 242);
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // labelDecimal
            // 
            labelDecimal.BackColor = Color.FromArgb(242, 242, 242);
            resources.ApplyResources(labelDecimal, "labelDecimal");
            labelDecimal.Name = "labelDecimal";
            // 
            // label7
            // 
            label7.BackColor = Color.FromArgb(242, 242, 242);
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // panel1
            // 
            panel1.Controls.Add(cbxAllchar);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(button2);
            panel1.Controls.Add(linkLabel1);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // cbxAllchar
            // 
            resources.ApplyResources(cbxAllchar, "cbxAllchar");
            cbxAllchar.Name = "cbxAllchar";
            cbxAllchar.UseVisualStyleBackColor = true;
            cbxAllchar.CheckedChanged += CbxAllchar_CheckedChanged;
            // 
            // panel2
            // 
            panel2.Controls.Add(btnBack);
            panel2.Controls.Add(btnNext);
            panel2.Controls.Add(btnCancel);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // btnBack
            // 
            resources.ApplyResources(btnBack, "btnBack");
            btnBack.BackColor = Color.FromArgb(76, 92, 129);
            btnBack.ForeColor = Color.White;
            btnBack.Name = "btnBack";
            btnBack.UseVisualStyleBackColor = false;
            btnBack.Click += BtnBack_Click;
            // 
            // btnNext
            // 
            resources.ApplyResources(btnNext, "btnNext");
            btnNext.BackColor = Color.FromArgb(76, 92, 129);
            btnNext.ForeColor = Color.White;
            btnNext.Name = "btnNext";
            btnNext.UseVisualStyleBackColor = false;
            btnNext.Click += BtnNext_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // button2
            // 
            resources.ApplyResources(button2, "button2");
            button2.BackColor = Color.FromArgb(76, 92, 129);
            button2.ForeColor = Color.White;
            button2.Name = "button2";
            button2.UseVisualStyleBackColor = false;
            button2.Click += SelectColumn_Click;
            // 
            // linkLabel1
            // 
            resources.ApplyResources(linkLabel1, "linkLabel1");
            linkLabel1.Name = "linkLabel1";
            linkLabel1.TabStop = true;
            linkLabel1.LinkClicked += linkLabel1_LinkClicked;
            // 
            // pnlFileName
            // 
            pnlFileName.BackColor = SystemColors.Window;
            pnlFileName.Controls.Add(txtFileName);
            resources.ApplyResources(pnlFileName, "pnlFileName");
            pnlFileName.Name = "pnlFileName";
            // 
            // txtFileName
            // 
            txtFileName.BackColor = SystemColors.Window;
            txtFileName.BorderStyle = BorderStyle.None;
            resources.ApplyResources(txtFileName, "txtFileName");
            txtFileName.Name = "txtFileName";
            txtFileName.ReadOnly = true;
            // 
            // mivenorMainTainTable
            // 
            mivenorMainTainTable.AllowDrop = true;
            mivenorMainTainTable.AllowUserToAddRows = false;
            mivenorMainTainTable.AllowUserToDeleteRows = false;
            mivenorMainTainTable.AllowUserToResizeRows = false;
            mivenorMainTainTable.BackgroundColor = Color.White;
            mivenorMainTainTable.BorderStyle = BorderStyle.None;
            mivenorMainTainTable.CellValueChange = null;
            mivenorMainTainTable.ChangeDataType = null;
            mivenorMainTainTable.ClickAddNewFieldEvent = null;
            mivenorMainTainTable.ClickCellColumnIndex = 0;
            mivenorMainTainTable.ClickDeleteFieldEvent = null;
            mivenorMainTainTable.ClickEditNewFieldEvent = null;
            mivenorMainTainTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            mivenorMainTainTable.ColumnHeadersVisible = false;
            tableLayoutPanel.SetColumnSpan(mivenorMainTainTable, 3);
            mivenorMainTainTable.DataSourcePropertiesField = null;
            resources.ApplyResources(mivenorMainTainTable, "mivenorMainTainTable");
            mivenorMainTainTable.DragAndDropEvent = null;
            mivenorMainTainTable.EditMode = DataGridViewEditMode.EditOnEnter;
            mivenorMainTainTable.FieldShow = null;
            mivenorMainTainTable.FileFullPath = null;
            mivenorMainTainTable.HiddenColumnIndexs = null;
            mivenorMainTainTable.IsDefineColumnChanged = false;
            mivenorMainTainTable.IsInforColumnChanged = false;
            mivenorMainTainTable.IsUseImportForm = true;
            mivenorMainTainTable.KeepTitle = false;
            mivenorMainTainTable.ListDecimalDigits = (List<int>)resources.GetObject("mivenorMainTainTable.ListDecimalDigits");
            mivenorMainTainTable.ListFormatField = null;
            mivenorMainTainTable.ListTypeField = null;
            mivenorMainTainTable.Name = "mivenorMainTainTable";
            mivenorMainTainTable.OriginSchemas = (List<Schema>)resources.GetObject("mivenorMainTainTable.OriginSchemas");
            mivenorMainTainTable.OriginTypes = null;
            mivenorMainTainTable.PathTable = "";
            mivenorMainTainTable.RowHeadersVisible = false;
            tableLayoutPanel.SetRowSpan(mivenorMainTainTable, 5);
            mivenorMainTainTable.RowTemplate.Height = 25;
            mivenorMainTainTable.SheetName = null;
            mivenorMainTainTable.StartLine = 0L;
            mivenorMainTainTable.TableId = 0;
            mivenorMainTainTable.TargetSchemas = (List<Schema>)resources.GetObject("mivenorMainTainTable.TargetSchemas");
            mivenorMainTainTable.CellMouseDown += mivenorMainTainTable_CellMouseDown;
            // 
            // MIVENORPropertiesField
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Controls.Add(tableLayoutPanel);
            Name = "MIVENORPropertiesField";
            Load += MIVENORPropertiesField_Load;
            tableLayoutPanel.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            pnlFileName.ResumeLayout(false);
            pnlFileName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)mivenorMainTainTable).EndInit();
            ResumeLayout(false);
        }
    }
}
