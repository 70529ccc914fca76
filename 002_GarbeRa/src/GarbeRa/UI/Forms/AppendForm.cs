/*
 * Lets the user pick two or more tables from the last opened project's table folder, shows each
 * pick as a column-selection panel on the right, and passes the chosen columns and option
 * checkboxes to the append service, which writes an .hdf5 output table. Load fills _listTableData
 * and the left grid. Checkbox clicks, Ctrl+A, the table-select dialog and command-line options all
 * add panels through AddTable. Panel close buttons and unchecked rows go through UnselectTable.
 * Panel Index values must stay in step with _tablePaths. Confirm validates the input, builds an
 * AppendModel from the panels and runs the service.
 */
using CsvHelper;
using log4net;
using System.Diagnostics;
using TalraRen;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;
using Table = GarbeRa.Services.Database.Models.Table;
using Label = System.Windows.Forms.Label;
using Languages = GarbeRa.UI.Properties.Languages;

namespace GarbeRa.UI.Forms
{
    public class AppendForm : Form
    {
        /// <summary>
        /// When set before the form loads, Load preselects the listed tables, copies the four flags
        /// to the checkboxes and fills in the output path.
        /// </summary>
        public CommandOptionsAppendModel? CommandOptions { get; set; } = null;

        /// <summary>
        /// Tables found under the project folder at load time. Grid rows and panel schemas come
        /// from this list. An entry is matched by Name, IsReferenceTable and ReferenceProjectName
        /// together.
        /// </summary>
        private List<Table> _listTableData = new List<Table>();
        /// <summary>
        /// True means a user close asks for confirmation. It is set false before each programmatic
        /// Close so that no prompt appears.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Display paths of the tables that currently have a panel. Its count gives the next panel
        /// Index (count + 1) and enforces the two-table minimum. AddTable rejects duplicates.
        /// </summary>
        private List<string> _tablePaths = new List<string>();
        /// <summary>
        /// Lets AppendForm_SizeChanged treat the first resize, made during startup, differently
        /// from later ones.
        /// </summary>
        private bool _isLoadingSize = true;
        /// <summary>
        /// Load uses the key of the first entry as the subfolder name under the project path.
        /// </summary>
        public readonly static Dictionary<string, ObjectType> _mappingObjectType = new Dictionary<string, ObjectType>
        {
            { "04_table", ObjectType.TABLE }
        };

        #region InitializeProgressBar
        /// <summary>
        /// Attached to the form on load. Its CallbackExecute is handed to the append service to
        /// report progress.
        /// </summary>
        InitializeProgressBar progressBar = new InitializeProgressBar();
        #endregion InitializeProgressBar

        public AppendForm()
        {
            InitializeComponent();
            tblListTable.OnRowSelected = SelectTableAsync;
            tblListTable.OnRowUnselected = UnselectTable;

            // Replaces the designer's fixed height of 25 with the value FunctionUtils.GetPixel
            // returns for this grid.
            tblListTable.RowTemplate.Height = FunctionUtils.GetPixel(25, tblListTable);

            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Runs synchronously and appends the table after the panels already shown.
        /// </summary>
        private void SelectTableAsync(string TablePath)
        {
            AddTable(TablePath, _tablePaths.Count + 1);
        }


        /// <summary>
        /// tablePath is a display form, either "Proj: sales" for a reference table or "sales" for a
        /// local one. Splitting "Proj: sales" on ':' gives project "Proj" and, after TrimStart,
        /// name "sales". That triple selects the schema, whose columns become the panel rows in
        /// schema Index order.
        /// </summary>
        private void AddTable(string tablePath, int indexTable)
        {
            // Ignoring paths already present means re-checking a row or pressing Ctrl+A never
            // creates a second panel.
            if (_tablePaths == null || _tablePaths.Contains(tablePath))
            {
                return;
            }

            string[] tmpSepTableName = tablePath.Split(":");
            bool isReferenceTable = false;
            string referenceProjectName = string.Empty;
            string tableName = tablePath;
            // Only the second segment is taken as the name here, while Load uses the last one.
            if (tmpSepTableName.Count() >= 2)
            {
                isReferenceTable = true;
                referenceProjectName = tmpSepTableName[0];
                tableName = tmpSepTableName[1].TrimStart();
            }

            #region scheme
            List<TableColumnInfo> tableColumnInfsSchemas = _listTableData
                .Where(item =>
                            item.Name == Path.GetFileNameWithoutExtension(tableName) &&
                            item.IsReferenceTable == isReferenceTable &&
                            item.ReferenceProjectName == referenceProjectName
                      )
                .FirstOrDefault()
                .Schemas.OrderBy(key => key.Index)
                .Select(s => new TableColumnInfo
                {
                    FieldName = s.DisplayName,
                    DataType = FunctionUtils.ConvertDataType(s.Type, false),
                    Format = s.DisplayFormat,
                    Index = s.Index
                })
                .ToList();
            #endregion scheme

            // Index is the 1-based display position used by ReoderTableControl. Tag holds the path
            // that UnselectTable searches for.
            MIVENORTableInfoZoom table = new MIVENORTableInfoZoom()
            {
                TablePath = tablePath,
                Columnlist = tableColumnInfsSchemas,
                Index = indexTable,
                Dock = DockStyle.Fill,
                Tag = tablePath
            };
            // The panel's own close action goes through the same removal as unchecking its grid
            // row.
            table.CloseTableEvent += UnselectTable;
            _tablePaths.Add(tablePath);
            this.tableLayoutPanelRight.Controls.Add(table);

            // Each width is assigned to itself so that the property setters run once the panel is
            // inside the layout panel.
            table.ColumnFirstWidth = table.ColumnFirstWidth;
            table.ColumnSecondWidth = table.ColumnSecondWidth;
            table.ColumnFormatWidth = table.ColumnFormatWidth;
        }

        /// <summary>
        /// For "sales.hdf5" this returns "sales". ValidateUserInput compares the output name
        /// against these results.
        /// </summary>
        private static string GetNameFile(string tablePath)
        {
            return Path.GetFileNameWithoutExtension(Path.GetFileName(tablePath));
        }

        /// <summary>
        /// Undoes AddTable in three steps: uncheck the grid row whose cell 1, the visible column,
        /// equals the path; drop the path from _tablePaths; remove the panel and shift later panels
        /// up. listIndex is not read.
        /// </summary>
        private void UnselectTable(List<int> listIndex, string tablePath)
        {
            this.tableLayoutPanelRight.Refresh();

            for (int i = 0; i < tblListTable.Rows.Count; i++)
            {
                if (tblListTable.Rows[i].Cells[1].Value.ToString().Equals(tablePath))
                {
                    this.tblListTable.UnSelectFieldEvent(i);
                    break;
                }
            }
            for (int i = 0; i < _tablePaths.Count; i++)
            {
                if (_tablePaths[i].Equals(tablePath))
                {
                    _tablePaths.RemoveAt(i);
                    break;
                }
            }

            foreach (MIVENORTableInfoZoom tableInfo in tableLayoutPanelRight.Controls)
            {
                if (tableInfo.Tag.ToString() == tablePath)
                {
                    var cell = this.tableLayoutPanelRight.GetCellPosition(tableInfo);
                    this.tableLayoutPanelRight.Controls.Remove(tableInfo);
                    // The freed cell and index are handed on so the next panel moves into the gap.
                    ReoderTableControl((TableLayoutPanelCellPosition)cell, tableInfo.Index);
                    continue;
                }
            }

            RecalcRightPanelScrollBar();
        }

        /// <summary>
        /// Moves every panel with a higher Index back one slot. Panels are collected in Controls
        /// order. Example: panels 1 to 4 with panel 2 removed from cell (0,1): panel 3 takes index
        /// 2 and cell (0,1), and panel 4 takes index 3 and panel 3's former cell.
        /// </summary>
        private void ReoderTableControl(TableLayoutPanelCellPosition cell, int index)
        {
            List<MIVENORTableInfoZoom> shiftUpControls = new();
            List<TableLayoutPanelCellPosition> shiftUpCells = new();
            List<int> shiftUpIndexValues = new();

            foreach (MIVENORTableInfoZoom tableInfo in tableLayoutPanelRight.Controls)
            {
                if (tableInfo.Index > index)
                {
                    shiftUpControls.Add(tableInfo);
                    shiftUpCells.Add((TableLayoutPanelCellPosition)this.tableLayoutPanelRight.GetCellPosition(tableInfo));
                    shiftUpIndexValues.Add(tableInfo.Index);
                }
            }

            for (int i = 0; i < shiftUpControls.Count; i++)
            {
                if (i == 0)
                {
                    shiftUpControls[i].Index = index;
                    tableLayoutPanelRight.SetCellPosition(shiftUpControls[i], cell);
                }
                else
                {
                    shiftUpControls[i].Index = shiftUpIndexValues[i - 1];
                    tableLayoutPanelRight.SetCellPosition(shiftUpControls[i], shiftUpCells[i - 1]);
                }
            }
        }

        /// <summary>
        /// Runs after the form is created. Table loading is awaited, so the grid is bound only once
        /// the folder has been read.
        /// </summary>
        private async void AppendForm_Load(object sender, EventArgs e)
        {
            #region InitializeProgressBar
            progressBar.SetProgressBar(this);
            #endregion InitializeProgressBar

            lblHelp.Visible = false;

            // A form larger than the working area is maximized so that all of it stays reachable.
            Size screenSize = Screen.PrimaryScreen.WorkingArea.Size;
            if (screenSize.Width < this.Width || screenSize.Height < this.Height)
            {
                this.WindowState = FormWindowState.Maximized;
            }

            string path = AppSettingUtils.LastProjectInfo.Path;
            // For example, a project path P gives the folder P\04_table.
            string folderPath = Path.Combine(path, _mappingObjectType.ElementAt(0).Key);
            List<Table> result = await FunctionUtils.GetListTableInFolder(folderPath);
            _listTableData = result;

            // With no tables there is nothing to append, so the form reports an error and closes
            // without the confirmation prompt.
            if (!_listTableData.Any())
            {
                MessageUtil.ShowErrorMessage(Languages._045005_006);
                _isCloseByUser = false;
                this.Close();
                return;
            }

            // left list
            tblListTable.DataSource = GetListColumnInfoOfAllTable();
            tblListTable.Columns["Format"].Visible = false;
            tblListTable.KeyDown += new KeyEventHandler(KeyDownPress);

            #region format ui
            tblListTable.Columns[0].Visible = false;
            tblListTable.Columns[2].Visible = false;
            tblListTable.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            tblListTable.ClearSelection();
            tblListTable.ColumnHeadersVisible = false;
            tblListTable.CheckboxVisible = true;
            #endregion format ui

            #region From Command Line
            // The whole command-line path runs before the user can interact with the form.
            if (CommandOptions != null)
            {
                List<int> indexs = new();
                foreach (string tableName in CommandOptions.TableNameList)
                {
                    string[] tmpSepTableName = tableName.Split(":");
                    bool isReferenceTable = false;
                    string referenceProjectName = string.Empty;
                    string tableNameTmp = tableName;
                    if (tmpSepTableName.Count() >= 2)
                    {
                        isReferenceTable = true;
                        referenceProjectName = tmpSepTableName[0];
                        // Here the last segment after ':' is taken as the table name.
                        tableNameTmp = tmpSepTableName[tmpSepTableName.Count() - 1].TrimStart();
                    }

                    Table? table = _listTableData
                            .Where(item =>
                                item.Name == Path.GetFileNameWithoutExtension(tableNameTmp) &&
                                item.IsReferenceTable == isReferenceTable &&
                                item.ReferenceProjectName == referenceProjectName
                            )
                            .FirstOrDefault();

                    if (table != null)
                    {
                        // The original string is passed on, so the panel path keeps the "Proj:
                        // name" form.
                        SelectTableAsync(tableName);
                        // The position in _listTableData equals the grid row index because the
                        // grid is built from that list in the same order.
                        int index = _listTableData.IndexOf(table);
                        indexs.Add(index);
                    }
                    else
                    {
                        // One unknown name aborts the whole load and closes the form without a
                        // prompt.
                        MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(tableName)));
                        _isCloseByUser = false;
                        this.Close();
                        return;
                    }

                }

                // Rows are checked only after every panel exists.
                tblListTable.SelectFieldEvent(indexs);
                cbOnlyCommonFieldsEachTable.Checked = CommandOptions.CommonFields;
                cbConvertAllFieldsEachTableCharacter.Checked = CommandOptions.AllChar;
                cbDataypesDifferentConvertToCharacter.Checked = CommandOptions.AsChar;
                cbAddTableNameField.Checked = CommandOptions.SourceTable;
                string pathTable = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                // Makes the output path relative to the table folder. Example:
                // "C:\p\04_table\out.hdf5" becomes "out.hdf5", because the +1 skips the separator.
                // A path without that folder is used unchanged.
                var indexTable = pathTable.IndexOf("04_table");
                string outputPath = (indexTable == -1 ? pathTable : pathTable.Substring(indexTable + "04_table".Length + 1));
                mivenorFileSelect.FilePath = outputPath;
            }
            #endregion
        }

        /// <summary>
        /// Ctrl+A adds a panel for every loaded table, building the same "Proj: Name" form the grid
        /// shows. Tables already shown are skipped by AddTable. The method then checks all grid
        /// rows.
        /// </summary>
        private void KeyDownPress(object? sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                this.ShowLoading();
                for (int index = 0; index < _listTableData.Count; index++)
                {
                    string tablePath;
                    if (_listTableData[index].IsReferenceTable)
                    {
                        tablePath = _listTableData[index].ReferenceProjectName + ": " + _listTableData[index].Name;
                    }
                    else
                    {
                        tablePath = _listTableData[index].Name;
                    }

                    AddTable(tablePath, _tablePaths.Count + 1);
                }
                tblListTable.CheckUncheckbox(true);
                this.HideLoading();
            }
        }

        /// <summary>
        /// Collects each panel's selected columns, keyed by TablePath, together with the option
        /// checkboxes and output path. Keys cannot collide because AddTable keeps paths unique.
        /// </summary>
        private AppendModel GetInfoToAppend()
        {
            Dictionary<string, List<TableColumnInfo>> columnInfos = new Dictionary<string, List<TableColumnInfo>>();
            // get selected fields
            // Under Mono GetControlFromPosition finds only cells set explicitly and RowCount does not
            // grow as panels are added, so the panels are read in their Controls order (their index order).
            foreach (MIVENORTableInfoZoom res in tableLayoutPanelRight.Controls)
            {
                List<TableColumnInfo> selectedColumns = res.GetSelectedColumn();
                columnInfos.Add(res.TablePath.ToString(), selectedColumns);
            }

            //Append fields to the output table
            string outputTablePath;
            // Adds the extension only when the file name lacks it. "out" becomes "out.hdf5", and
            // "out.hdf5" is unchanged.
            if (Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") == true)
            {
                outputTablePath = mivenorFileSelect.FilePath;
            }
            else
            {
                outputTablePath = mivenorFileSelect.FilePath + ".hdf5";
            }

            List<string> tablePathList = new() { Path.GetFileNameWithoutExtension(outputTablePath) };
            ITableService tableService = ServiceProvider.GetService<ITableService>();
            // Exceptions thrown here propagate to the catch blocks in BtnConfirm_Click.
            tableService.CheckInvalidFieldName(tablePathList, false);

            return new AppendModel
            {
                SelectedsFields = columnInfos,
                IsOnlyCommonFieldsEachTable = cbOnlyCommonFieldsEachTable.Checked,
                IsConvertAllFieldsEachTableCharacter = cbConvertAllFieldsEachTableCharacter.Checked,
                IsDataypesDifferentConvertToCharacter = cbDataypesDifferentConvertToCharacter.Checked,
                IsAddTableNameField = cbAddTableNameField.Checked,
                OutputTablePath = outputTablePath
            };
        }

        /// <summary>
        /// Closes the form, with no prompt, only when the service returns DataToTable. Otherwise
        /// the form stays open for another try.
        /// </summary>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation is rerun only to fetch the message. It reads the same state, so it
                // gives the same result.
                if (!ValidateUserInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateUserInput().Item2);
                    return;
                }

                this.ShowLoading(true);
                AppendModel appendModel = GetInfoToAppend();
                IAppendService appendService = ServiceProvider.GetService<IAppendService>();
                var result = await appendService.ExecuteAppend(appendModel, progressBar.CallbackExecute);
                if (result.DataToTable != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    _isCloseByUser = false;
                    this.Close();
                }
                else
                {
                    this.HideLoading();
                }
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045")
                {
                    return;
                }
                if (ex.ErrorCode == "040-002" || ex.ErrorCode == "040-004")
                {
                    AppendIncompleteForm appendIncompleteForm = new AppendIncompleteForm();
                    appendIncompleteForm.ServicesException = ex;
                    appendIncompleteForm.ShowDialog();
                    return;
                }
                if (ex.ErrorCode == "040-001")
                {
                    MessageUtil.ShowErrorMessage(Languages._02005_012);
                    return;
                }
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                }
                else
                {
                    MessageUtil.ShowErrorMessage(ex.GetMessage());
                }
            }
            catch (Exception ex)
            {
                // An exception whose inner source is System.Net.Sockets is swallowed and the
                // loading state is left as is. Anything else hides the loading state and is
                // rethrown.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        /// <summary>
        /// Checks run in order and the first failure wins. Example: inputs "sales" and "costs" with
        /// output "sales.hdf5" reduce to "sales", which matches an input and is rejected.
        /// </summary>
        private (bool, string) ValidateUserInput()
        {
            if (_tablePaths.Count < 2)
            {
                return (false, Languages._040_003); // 2つ以上のテーブルを選択してください。
            }

            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath.Trim()))
            {
                return (false, Languages._999_999_989); // ファイルパスを選択してください。
            }


            List<string> fileNames = new List<string>();
            foreach (var tablePath in _tablePaths)
            {
                fileNames.Add(GetNameFile(tablePath));
            }

            if (fileNames.Contains(Path.GetFileName(mivenorFileSelect.FilePath).EndsWith(".hdf5") ? Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath) : Path.GetFileName(mivenorFileSelect.FilePath)))
            {
                return (false, Languages._02005_013); // Can't append output file to input table.
            }

            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Contains(".."))
            {
                return (false, string.Format(Languages._020020_020, "."));
            }

            // The limit applies to the name without its extension, so a 70-character name fails.
            if (Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim()).Length > 69)
            {
                return (false, string.Format(Languages._020020_021, Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.Trim())));
            }

            return (true, string.Empty);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing with reason UserClosing, and because _isCloseByUser is
            // still true the confirmation is shown.
            this.Close();
        }

        /// <summary>
        /// Starts the link through the shell. Load hides this label.
        /// </summary>
        private void LblHelp_LinkClicked(object? sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = "https://manage-staging.example/" // 新規タブ開く
            });
        }

        private void AppendForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Form.Close also reports UserClosing, which is why _isCloseByUser separates real user
            // closes from programmatic ones.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        #region FIELD_SELECT
        /// <summary>
        /// Opens the table picker with the current selection on one side and the remaining tables
        /// on the other, matched by display name. The chosen list comes back through SelectFields.
        /// </summary>
        private void btnTableSelect_Click(object sender, EventArgs e)
        {
            List<TableColumnInfo> listSelectedTable = new();
            foreach (var tablePath in _tablePaths)
            {
                listSelectedTable.Add(new TableColumnInfo
                {
                    FieldName = tablePath,
                    DataType = tablePath
                });
            }

            List<TableColumnInfo> allTable = GetListColumnInfoOfAllTable();
            allTable.RemoveAll(table => listSelectedTable.Any(selectedTable => selectedTable.FieldName == table.FieldName));
            FieldSelectForm field = new FieldSelectForm()
            {
                TableName = "Table",
                Fields = allTable,
                SelectedFields = listSelectedTable,
                IsSelectTable = true,
                FeatureForm = Languages.Common_SelectedField_FeaturesAppend
            };
            field.SelectFieldEvent += new FieldSelectForm.selectField(SelectFields);
            field.ShowDialog(this);
        }

        /// <summary>
        /// Rebuilds the right panel from scratch in the order returned, giving Index values 1 to n.
        /// It then checks the matching grid rows, located by display name. A name not found gives
        /// row index -1.
        /// </summary>
        private void SelectFields(List<TableColumnInfo> selectedFields)
        {
            // Layout is suspended so the panels are laid out once, at ResumeLayout, rather than
            // after each addition.
            this.tableLayoutPanelRight.SuspendLayout();
            tableLayoutPanelRight.Controls.Clear();
            this.tableLayoutPanelRight.RowStyles.Clear();
            _tablePaths.Clear();
            for (int i = 0; i < selectedFields.Count; i++)
            {
                this.AddTable(selectedFields[i].FieldName, i + 1);
            }

            List<int> index = new List<int>();
            List<TableColumnInfo> listTable = GetListColumnInfoOfAllTable();
            foreach (var model in selectedFields)
            {
                int indexFinal = listTable.FindIndex(s => s.FieldName.Equals(model.FieldName));
                index.Add(indexFinal);
            }

            this.tblListTable.SelectFieldEvent(index);
            this.tableLayoutPanelRight.ResumeLayout(true);
            RecalcRightPanelScrollBar();
            return;
        }
        #endregion FIELD_SELECT

        /// <summary>
        /// The first event, during startup, switches the designer's FixedSingle border to Sizable.
        /// Each later event flips between Sizable and FixedDialog. The window state then follows
        /// the owner, if one is set.
        /// </summary>
        private void AppendForm_SizeChanged(object sender, EventArgs e)
        {
            if (_isLoadingSize)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
                _isLoadingSize = false;
            }
            else
            {
                if (this.FormBorderStyle == FormBorderStyle.Sizable)
                {
                    this.FormBorderStyle = FormBorderStyle.FixedDialog;
                }
                else if (this.FormBorderStyle == FormBorderStyle.FixedDialog)
                {
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                }
            }
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }

        /// <summary>
        /// One entry per loaded table, in _listTableData order, so list positions equal grid rows.
        /// FieldName is the display name and DataType the full file path.
        /// </summary>
        private List<TableColumnInfo> GetListColumnInfoOfAllTable()
        {
            List<TableColumnInfo> allTable = _listTableData.Select(
                s => new TableColumnInfo
                {
                    FieldName = s.IsReferenceTable ? s.ReferenceProjectName + ": " + GetNameFile(s.FileFullPath) : GetNameFile(s.FileFullPath),
                    DataType = s.FileFullPath
                }
                ).ToList();
            return allTable;
        }

        /// <summary>
        /// Turning AutoScroll off and on makes the panel recompute its scroll range. The old
        /// position is then restored, clamped to Maximum minus LargeChange. Example: old 400,
        /// Maximum 500 and LargeChange 300 give 200.
        /// </summary>
        private void RecalcRightPanelScrollBar()
        {
            int oldPosition = tableLayoutPanelRight.VerticalScroll.Value;
            tableLayoutPanelRight.AutoScroll = false;
            tableLayoutPanelRight.AutoScroll = true;
            var newPosition = Math.Min(oldPosition, tableLayoutPanelRight.VerticalScroll.Maximum - tableLayoutPanelRight.VerticalScroll.LargeChange);
            tableLayoutPanelRight.AutoScrollPosition = new Point(0, newPosition);
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private MIVENORTableInfo tblListTable;
        private Label label2;
        private MIVENORFileSelect mivenorFileSelect;
        private Button btnCancel;
        private Button btnConfirm;
        private GroupBox groupBox1;
        private Panel panelRight;
        private TableLayoutPanel tableLayoutPanelRight;
        private CheckBox cbOnlyCommonFieldsEachTable;
        private CheckBox cbConvertAllFieldsEachTableCharacter;
        private CheckBox cbDataypesDifferentConvertToCharacter;
        private CheckBox cbAddTableNameField;
        private LinkLabel lblHelp;
        private Button btnTableSelect;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Most layout and text comes from resources. Click, LinkClicked, FormClosing, Load and
        /// SizeChanged handlers are wired here, and layout is resumed only after all controls are
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppendForm));
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.tblListTable = new MIVENORTableInfo();
            this.label2 = new Label();
            this.mivenorFileSelect = new MIVENORFileSelect();
            this.btnCancel = new Button();
            this.btnConfirm = new Button();
            this.groupBox1 = new GroupBox();
            this.cbAddTableNameField = new CheckBox();
            this.cbDataypesDifferentConvertToCharacter = new CheckBox();
            this.cbConvertAllFieldsEachTableCharacter = new CheckBox();
            this.cbOnlyCommonFieldsEachTable = new CheckBox();
            this.panelRight = new Panel();
            this.tableLayoutPanelRight = new TableLayoutPanel();
            this.lblHelp = new LinkLabel();
            this.btnTableSelect = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.tblListTable)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.SuspendLayout();
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // tblListTable
            //
            this.tblListTable.AllowUserToResizeRows = false;
            resources.ApplyResources(this.tblListTable, "tblListTable");
            this.tblListTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.tblListTable.BackgroundColor = Color.White;
            this.tblListTable.CheckboxVisible = true;
            this.tblListTable.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = Color.FromArgb(76, 92, 129);
            headerCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            headerCellStyle.ForeColor = Color.White;
            headerCellStyle.SelectionBackColor = Color.FromArgb(76, 92, 129);
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.tblListTable.ColumnHeadersDefaultCellStyle = headerCellStyle;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = Color.FromArgb(232, 234, 239);
            defaultCellStyle.SelectionForeColor = Color.Black;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.tblListTable.DefaultCellStyle = defaultCellStyle;
            this.tblListTable.EnableHeadersVisualStyles = false;
            this.tblListTable.Functions = false;
            this.tblListTable.HasCheckbox = true;
            this.tblListTable.HasSort = false;
            this.tblListTable.Name = "tblListTable";
            this.tblListTable.ReadOnly = true;
            this.tblListTable.RowHeadersVisible = false;
            this.tblListTable.RowTemplate.Height = 25;
            this.tblListTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // mivenorFileSelect
            //
            resources.ApplyResources(this.mivenorFileSelect, "mivenorFileSelect");
            this.mivenorFileSelect.ExportMode = false;
            this.mivenorFileSelect.FilePath = "";
            this.mivenorFileSelect.Mode = MIVENORFileSelect.SelectMode.OPEN;
            this.mivenorFileSelect.Name = "mivenorFileSelect";
            this.mivenorFileSelect.TypeFile = "";
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            //
            // btnConfirm
            //
            resources.ApplyResources(this.btnConfirm, "btnConfirm");
            this.btnConfirm.BackColor = Color.FromArgb(76, 92, 129);
            this.btnConfirm.ForeColor = Color.White;
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new EventHandler(this.BtnConfirm_Click);
            //
            // groupBox1
            //
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbAddTableNameField);
            this.groupBox1.Controls.Add(this.cbDataypesDifferentConvertToCharacter);
            this.groupBox1.Controls.Add(this.cbConvertAllFieldsEachTableCharacter);
            this.groupBox1.Controls.Add(this.cbOnlyCommonFieldsEachTable);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // cbAddTableNameField
            //
            resources.ApplyResources(this.cbAddTableNameField, "cbAddTableNameField");
            this.cbAddTableNameField.Name = "cbAddTableNameField";
            this.cbAddTableNameField.UseVisualStyleBackColor = true;
            //
            // cbDataypesDifferentConvertToCharacter
            //
            resources.ApplyResources(this.cbDataypesDifferentConvertToCharacter, "cbDataypesDifferentConvertToCharacter");
            this.cbDataypesDifferentConvertToCharacter.Name = "cbDataypesDifferentConvertToCharacter";
            this.cbDataypesDifferentConvertToCharacter.UseVisualStyleBackColor = true;
            //
            // cbConvertAllFieldsEachTableCharacter
            //
            resources.ApplyResources(this.cbConvertAllFieldsEachTableCharacter, "cbConvertAllFieldsEachTableCharacter");
            this.cbConvertAllFieldsEachTableCharacter.Name = "cbConvertAllFieldsEachTableCharacter";
            this.cbConvertAllFieldsEachTableCharacter.UseVisualStyleBackColor = true;
            //
            // cbOnlyCommonFieldsEachTable
            //
            resources.ApplyResources(this.cbOnlyCommonFieldsEachTable, "cbOnlyCommonFieldsEachTable");
            this.cbOnlyCommonFieldsEachTable.Name = "cbOnlyCommonFieldsEachTable";
            this.cbOnlyCommonFieldsEachTable.UseVisualStyleBackColor = true;
            //
            // panelRight
            //
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.BorderStyle = BorderStyle.FixedSingle;
            this.panelRight.Controls.Add(this.tableLayoutPanelRight);
            this.panelRight.Name = "panelRight";
            //
            // tableLayoutPanelRight
            //
            resources.ApplyResources(this.tableLayoutPanelRight, "tableLayoutPanelRight");
            this.tableLayoutPanelRight.Name = "tableLayoutPanelRight";
            this.tableLayoutPanelRight.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            //
            // lblHelp
            //
            resources.ApplyResources(this.lblHelp, "lblHelp");
            this.lblHelp.LinkColor = Color.Blue;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.TabStop = true;
            this.lblHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LblHelp_LinkClicked);
            //
            // btnTableSelect
            //
            resources.ApplyResources(this.btnTableSelect, "btnTableSelect");
            this.btnTableSelect.Name = "btnTableSelect";
            this.btnTableSelect.UseVisualStyleBackColor = true;
            this.btnTableSelect.Click += new EventHandler(this.btnTableSelect_Click);
            //
            // AppendForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.btnTableSelect);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.mivenorFileSelect);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tblListTable);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "AppendForm";
            this.FormClosing += new FormClosingEventHandler(this.AppendForm_FormClosing);
            this.Load += new EventHandler(this.AppendForm_Load);
            this.SizeChanged += new EventHandler(this.AppendForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.tblListTable)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Designer
    }
}
