/*
 * Lets the user pick fields from a primary table and from a linked table chosen in a dropdown,
 * optionally write a filter condition, choose an output path, and run a compile through
 * ICompileService. Load first checks the primary table and loads the other tables in the project's
 * "04_table" folder, closing the form early if either is missing. When CommandOptions is set, Load
 * also preselects the linked table, keys, condition and output path. Choosing a linked table
 * rebuilds the secondary column grid and loads _tableDataLink through GetDataLinkTable, which the
 * condition builder and formula validation then use. HideCondition unlocks the condition box only
 * while a linked column is selected, and _isCloseByUser decides whether closing asks for
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Utils;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using static GarbeRa.UI.Utils.UIExtension;
using GarbeRa.Services.Core;
using GarbeRa.Services;

namespace GarbeRa.UI.Forms
{
    public partial class CompileForm : Form
    {
        /// <summary>
        /// Only the first key is read, in Load, to build the folder that holds the project's
        /// tables.
        /// </summary>
        public static readonly Dictionary<string, ObjectType> _mappingObjectType = new Dictionary<string, ObjectType> {
            { "04_table", ObjectType.TABLE }
        };

        /// <summary>
        /// Shared service instance that GetDataLinkTable uses to load the linked table's full info.
        /// </summary>
        private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();  // Initialize a common instance
        private string SearchTextTmp;
        private Table _tableData;
        /// <summary>
        /// Full info of the selected linked table, loaded by GetDataLinkTable; while it is null the
        /// condition builder will not open.
        /// </summary>
        private Table _tableDataLink;
        /// <summary>
        /// The full option list for the dropdown; the key-up filter searches this list rather than
        /// the current DataSource, so a narrowed list can widen again as the text changes.
        /// </summary>
        private List<OptionsCombobox> _listCbxSecondaryTable;
        /// <summary>
        /// The linked table picked from _listSecondTableData; it stays null until a selection is
        /// made, and ValidateInput and BtnConfirm_Click treat null as having no linked table.
        /// </summary>
        private Table _tableSecondaryData;
        /// <summary>
        /// Options from a selection screen; when non-null, Load preloads from them, and when null,
        /// a failed Load calls DisableButtonEvent on the caller.
        /// </summary>
        public CommandOptionsCompileModel CommandOptions;
        /// <summary>
        /// Candidate linked tables filled in Load; each dropdown Value is an index into this list.
        /// </summary>
        private List<Table> _listSecondTableData = new List<Table>();
        /// <summary>
        /// Stays true until the code closes the form itself; FormClosing asks for confirmation only
        /// while it is true.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Empty placeholder grids that Load and the selection handler replace; the secondary one
        /// is rebuilt on each linked-table choice.
        /// </summary>
        TalraRen.MIVENORTableCompile _miveNorTablePrimary = new TalraRen.MIVENORTableCompile();
        TalraRen.MIVENORTableCompile _miveNorTableSecondary = new TalraRen.MIVENORTableCompile();
        private List<TableColumnInfo> _columnPrimaryList = new List<TableColumnInfo>();
        private List<TableColumnInfo> _columnSecondaryList = new List<TableColumnInfo>();
        /// <summary>
        /// A single pseudo field that is sent in place of the column list when every column of a
        /// table is selected.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>() {
            new TableColumnInfo() {
                FieldName = "ALLFIELDS"
            }
        };
        /// <summary>
        /// Delays dropdown filtering so that it runs on pauses in typing rather than on every key.
        /// </summary>
        private readonly Debouncer _debouncer = new Debouncer();

        //Holds our tooltip object
        private ToolTip toolTip1 = new ToolTip();

        // Called before a Form is about to be drawn for the first time
        protected override CreateParams CreateParams
        {
            get
            {
                var myCp = base.CreateParams;
                // The composited style makes Windows paint the form and its children
                // double-buffered, which reduces flicker while panels are rebuilt.
                myCp.ExStyle = myCp.ExStyle | (int)0x02000000; // Turn on WS_EX_COMPOSITED

                return myCp;
            }
        }

        // Callback function
        public Action DisableButtonEvent { get; set; }

        /// <summary>
        /// Setting the table also caches its FileFullPath in _tablePath (empty when null); that
        /// path feeds the header label and the error messages.
        /// </summary>
        public Table TableObj
        {
            get { return _tableData; }
            set { _tableData = value; _tablePath = value?.FileFullPath ?? string.Empty; }
        }

        // File Path of tableData
        private string _tablePath { get; set; }

        // Previous filter conditions
        public string FilterConditon { get; set; }
        /// <summary>
        /// Linked table to preselect when CommandOptions is given; only its file name without
        /// extension is matched against the dropdown texts.
        /// </summary>
        public string SecondTablePath { get; set; }

        // Last non-empty filter condition
        public string OldValueConditon { get; set; } = string.Empty;

        public CompileForm()
        {
            InitializeComponent();
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Attached to the form in Load; its CallbackExecute is handed to ExecuteCompile to report
        /// progress.
        /// </summary>
        private readonly TalraRen.InitializeProgressBar progressBar = new TalraRen.InitializeProgressBar();
        private async void CompileForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            // Set the default state of THE textbox condition
            this.mivenorTxtCondition.Readonly = true;
            // The condition stays locked until HideCondition, at the end of Load, finds a selected
            // linked column.
            viewCalculateCondition.Enabled = false;

            Size resolution = Screen.PrimaryScreen.WorkingArea.Size; // primary user resolution
            // Maximizes when the designed size exceeds the primary screen's working area; for
            // example, a 1280-wide form on a 1024-wide working area is maximized.
            if (resolution.Width < this.Width || resolution.Height < this.Height)               
            {
                this.WindowState = FormWindowState.Maximized;
            }


            // Initialize the mivenorTxtName display text
            lblPrimaryTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, lblPrimaryTableName);
            string projectDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

            // Nothing can be compiled without a primary table, so the error is shown, the flag is
            // cleared so FormClosing skips confirmation, and when there are no CommandOptions the
            // callback disables the caller's button.
            if (TableObj == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }

            string projectCurSelected = AppSettingUtils.LastProjectInfo.Path;
            // Builds "<project path>\04_table" from the first mapping key and passes the primary
            // table name along with it.
            string projectCurSelectedWithTable = Path.Combine(projectCurSelected, _mappingObjectType.ElementAt(0).Key);
            _listSecondTableData = await FunctionUtils.GetListTableInFolder(projectCurSelectedWithTable, this.TableObj.Name);
            // With no other table available to link, the form closes the same way as when the
            // primary table is missing.
            if (_listSecondTableData.Count == 0)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_502, Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                this.Close();
                if (CommandOptions == null)
                {
                    DisableButtonEvent();
                }
                return;
            }

            // Dropdown1 list
            _columnPrimaryList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
                Index = s.Index
            }).ToList();
            // The primary grid lists the table's schemas ordered by Index, each with its display
            // name, converted data type and display format.
            _miveNorTablePrimary = new TalraRen.MIVENORTableCompile
            {
                TableName = _tableData.Name,
                Columnlist = _columnPrimaryList,
                LabelName = Languages.Compile_AggregateTableField,
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill
            };
            // Set default field first value checkbox
            pnlAggregationTable.Controls.Add(_miveNorTablePrimary);
            // Reassigns each column width to itself once the grid is in the panel, so the setters
            // run again with the grid parented.
            _miveNorTablePrimary.ColumnFirstWidth = _miveNorTablePrimary.ColumnFirstWidth;
            _miveNorTablePrimary.ColumnSecondWidth = _miveNorTablePrimary.ColumnSecondWidth;

            // Each option carries Display text and a Value string; the selection handler parses
            // Value as an int index into _listSecondTableData.
            _listCbxSecondaryTable = FunctionUtils.ConvertDataTableToOptionsCombobox(_listSecondTableData);
            mivenorLinkedcbx.DataSource = _listCbxSecondaryTable;
            mivenorLinkedcbx.DisplayMember = "Display";
            mivenorLinkedcbx.ValueMember = "Value";
            // Handlers are attached only after DataSource is bound, so the binding itself does not
            // trigger a table load.
            mivenorLinkedcbx.SelectedIndexChanged += CbxLinkedTable_SelectedIndexChanged;
            mivenorLinkedcbx.KeyUp += Debounce;
            mivenorLinkedcbx.KeyDown += CbxSecondTable_KeyDown;
            mivenorLinkedcbx.Click += CbxSecondTable_Click;
            mivenorLinkedcbx.DropDownClosed += CbxSecondTable_DropDownClosed;
            
            mivenorLinkedcbx.IsShowSearch = true;


            // Data Received during selection screen event
            if (CommandOptions != null)
            {
                // -1 means no linked table is preselected.
                int IndexDefault = -1;
                if (!string.IsNullOrEmpty(SecondTablePath))
                {
                    // Get index dropdown list second table
                    if (CommandOptions.SourceSecondaryTableObject?.IsReferenceTable ?? false)
                    {
                        // Reference tables are listed as "Project: name"; for example, reference
                        // project "Base" and path "...\sales.hdf5" give "Base: sales".
                        string displayName = CommandOptions.SourceSecondaryTableObject.ReferenceProjectName + ": " + Path.GetFileNameWithoutExtension(SecondTablePath);
                        IndexDefault = _listCbxSecondaryTable.FindIndex(item => item.Display == displayName);
                    }
                    else
                    {
                        IndexDefault = _listCbxSecondaryTable.FindIndex(item => item.Display == Path.GetFileNameWithoutExtension(SecondTablePath));
                    }
                    // Get list table
                    this._tableSecondaryData = _listSecondTableData[IndexDefault - 1];
                    // Must run after _tableSecondaryData is set, because GetDataLinkTable reads
                    // that field.
                    await GetDataLinkTable();

                    // Dropdown2 list
                    _columnSecondaryList = _tableSecondaryData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
                    {
                        FieldName = s.DisplayName,
                        DataType = FunctionUtils.ConvertDataType(s.Type),
                        Format = s.DisplayFormat,
                        Index = s.Index
                    }).ToList();
                    _miveNorTableSecondary = new TalraRen.MIVENORTableCompile
                    {
                        TableName = _tableSecondaryData.Name,
                        Columnlist = _columnSecondaryList,
                        LabelName = Languages.Compile_RelatedTableField,
                        CommandOptions = CommandOptions,
                        Dock = DockStyle.Fill,
                        LinkerTable = true
                    };
                    // Set default field first value checkbox
                    pnlLinkedTable.Controls.Add(_miveNorTableSecondary);
                    this._miveNorTableSecondary.ColumnFirstWidth = this._miveNorTableSecondary.ColumnFirstWidth;
                    this._miveNorTableSecondary.ColumnSecondWidth = this._miveNorTableSecondary.ColumnSecondWidth;

                    
                    // The flag makes the next SelectedIndexChanged return at once, so setting
                    // SelectedIndex below does not clear the panel and rebuild the grid that was
                    // just built.
                    this.isFiredSelectedIndex = true;
                    mivenorLinkedcbx.SelectedIndex = IndexDefault;
                    _miveNorTableSecondary.LoadSKey();
                    // Unsubscribing before subscribing keeps HideCondition attached only once.
                    _miveNorTableSecondary.SelectedChange -= HideCondition;
                    _miveNorTableSecondary.SelectedChange += HideCondition;
                }

                _miveNorTablePrimary.LoadPKey();

                this.mivenorTxtCondition.Value = CommandOptions.FilterCondition;

                string originalPath =
                        CommandOptions.TableObject != null
                    ? CommandOptions.TableObject.FileFullPath
                    : string.Empty;

                // Everything up to and including "04_table" and one separator is dropped; for
                // example, "C:\p\04_table\out\a.hdf5" becomes "out\a.hdf5", and a path without
                // that folder is kept as it is.
                int index = originalPath.IndexOf("04_table");
                string path = index == -1 ? originalPath : originalPath.Substring(index + "04_table".Length + 1);

                this.mivenorFileSelect.FilePath = path;
            }
            // Makes the condition box match the preloaded linked columns; with none selected it is
            // cleared and read-only.
            HideCondition();
        }

        // Hide Condition if no field seclected second table
        private void HideCondition()
        {
            // Remembers the last non-empty condition before it can be cleared. For example, if
            // "A>1" was typed and all linked columns are then deselected, the box empties but
            // OldValueConditon keeps "A>1" and restores it when a column is selected again.
            if (mivenorTxtCondition.Value != "")
            {
                this.OldValueConditon = mivenorTxtCondition.Value;
            }
            // The null-conditional chain yields null when the grid or its selection is null, and
            // null > 0 is false, so that case takes the clearing branch.
            if (_miveNorTableSecondary?.GetSelectedColumn()?.Count() > 0)
            {
                mivenorTxtCondition.Value = this.OldValueConditon;
                this.viewCalculateCondition.Enabled = true;
                this.mivenorTxtCondition.Readonly = false;
            }
            else
            {
                //Clear information
                mivenorTxtCondition.Value = "";
                viewCalculateCondition.Enabled = false;
                this.mivenorTxtCondition.Readonly = true;
            }
        }

        /// <summary>
        /// Each KeyUp is routed through _debouncer, so filtering in CbxSecondTable_KeyUp runs on
        /// the debounced call rather than on every key.
        /// </summary>
        private void Debounce(object sender, KeyEventArgs es)
        {
            _debouncer.Debounce(delegate
            {
                CbxSecondTable_KeyUp(sender, es);
            }, 500, 10);
        }

        /// <summary>
        /// Without loaded linked-table info, the builder cannot resolve fields: the click does
        /// nothing if the dropdown text is empty, and otherwise shows error 020020-024 with that
        /// text.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            // Get condition from the caculate form
            if (_tableDataLink == null)
            {
                var cbxTableFilteredName = this.mivenorLinkedcbx?.Text?.ToString();
                if (string.IsNullOrEmpty(cbxTableFilteredName)) return;
                var sException = new ServiceException(new MIVENORResError()
                { Detail = "020020-024", ErrorParam = new List<string>() { cbxTableFilteredName } });
                MessageUtil.ShowErrorMessage(sException.GetMessage());
                return;
            }
            // The builder starts from the current condition, validates it as a filter against the
            // linked table, and only an OK result writes it back.
            CalculateForm calculateForm = new CalculateForm()
            {
                Formula = this.mivenorTxtCondition.Value,
                TableParam = this._tableDataLink,
                ValidateForFilter = true
            };

            DialogResult result = calculateForm.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                this.mivenorTxtCondition.Value = calculateForm.Formula;
            }
        }

        /// Close the screen
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// To set data to CompileScript
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                string projectDir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");

                // Validate input
                if (!ValidateInput().Item1)
                {
                    MessageUtil.ShowErrorMessage(ValidateInput().Item2);
                    return;
                }

                this.ShowLoading(true);

                // Appends ".hdf5" unless the file name already contains it; for example, "out\sum"
                // becomes "out\sum.hdf5".
                var outputTablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";

                // Validate table name when user esigns it
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string> { Path.GetFileNameWithoutExtension(outputTablePath) });

                // If got data from CompileScript
                ICompileService compileService = ServiceProvider.GetService<ICompileService>();
                // When every column of a grid is selected, the single ALLFIELDS entry is sent
                // instead; the table paths join the project's table folder with each FileFullPath,
                // and the linked path is empty when no linked table is chosen.
                CompileModel model = new CompileModel
                {
                    AggregationFields = _miveNorTablePrimary.GetSelectedColumn().Count == _columnPrimaryList.Count ? _allField : _miveNorTablePrimary.GetSelectedColumn(),
                    LinkedFields = _miveNorTableSecondary.GetSelectedColumn().Count == _columnSecondaryList.Count ? _allField : _miveNorTableSecondary.GetSelectedColumn(),
                    IfStatement = this.mivenorTxtCondition.Value.Trim(),
                    AggregationTablePath = Path.Combine(projectDir, _tableData.FileFullPath),
                    LinkedTablePath = _tableSecondaryData != null ? Path.Combine(projectDir, _tableSecondaryData.FileFullPath) : "",
                    OutputTablePath = outputTablePath,
                };
                FunctionUtils.ResetReferenceInfoByTableModel(_tableData, _tableSecondaryData);

                // A non-empty condition is first checked against the linked table by the script
                // service; any ServiceException from that call goes to the handler below.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    var validateResult = await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula()
                    {
                        Table = _tableDataLink,
                        IfStmt = model.IfStatement
                    });
                }

                // The form closes only when the compile returns a table, with the buttons disabled
                // and the flag cleared so closing skips confirmation; otherwise loading is hidden
                // and the form stays open for another try.
                if ((await compileService.ExecuteCompile(model, progressBar.CallbackExecute)).TableObj != null)
                {
                    this.btnConfirm.Enabled = false;
                    this.btnCancel.Enabled = false;
                    _isCloseByUser = false;
                    this.Close();
                }
                this.HideLoading();
            }
            catch (ServiceException ex)
            {
                this.HideLoading();

                // These error codes end the click without a message.
                if (ex.ErrorCode == "IGNORE_CONFIRM_SOCKET") return;
                if (ex.ErrorCode == "999999999999" || ex.ErrorCode == "020020-045") return;
                // This code is reported with the same message ValidateInput uses when the output
                // is one of the input tables.
                if (ex.ErrorCode == "020020-037")
                {
                    MessageUtil.ShowErrorMessage(Languages._999_999_1001);
                    return;
                }
                if (ex.IsForValidate())
                {
                    ex.ShowFormValidate();
                    return;
                }
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception ex)
            {
                // Exceptions whose inner exception comes from System.Net.Sockets are swallowed;
                // all others hide the loading overlay and are rethrown.
                if (ex.InnerException?.Source != "System.Net.Sockets")
                {
                    this.HideLoading();
                    throw;
                }
            }
        }

        // Validate input data of form
        private (bool, string) ValidateInput()
        {
            // Checks run in order and the first failure's message is returned: no primary field
            // selected, empty output path, output equal to an input path, output name equal to an
            // input name, then a trailing separator.
            if (_miveNorTablePrimary.GetSelectedColumn().Count == 0)
            {
                return (false, Languages.Error_Aggregate_Field);
            }
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath))
            {
                return (false, Languages._999_999_989);
            }
            if (mivenorFileSelect.FilePath == _tableData.FileFullPath
                || (_tableSecondaryData != null && mivenorFileSelect.FilePath == _tableSecondaryData.FileFullPath))
            {
                return (false, Languages._999_999_1001);
            }

            // Names are compared case-insensitively, without folder or extension; for example,
            // output "Out\Sales.hdf5" against primary "data\sales.hdf5" gives "sales" both times
            // and is rejected.
            string tblName1 = Path.GetFileNameWithoutExtension(_tableData.FileFullPath.ToLower());
            string tblName2 = Path.GetFileNameWithoutExtension(_tableSecondaryData?.FileFullPath.ToLower());
            string outputFile = Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.ToLower());
            if (tblName1.Equals(outputFile) || (_tableSecondaryData != null && tblName2.Equals(outputFile)))
            {
                return (false, Languages._02005_013);
            }

            // Check file name suffix
            if (mivenorFileSelect.FilePath.Trim().EndsWith("/"))
            {
                return (false, string.Format(Languages._020020_020, "/"));
            }
            if (mivenorFileSelect.FilePath.Trim().EndsWith("\\"))
            {
                return (false, string.Format(Languages._020020_020, "\\"));
            }
            return (true, string.Empty);
        }

        private void CompileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Check the closing form condition
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    // The close is cancelled when the user answers No.
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// One-shot flag set by Load so that its programmatic selection is ignored once.
        /// </summary>
        private bool isFiredSelectedIndex = false;
        private async void CbxLinkedTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isFiredSelectedIndex)
            {
                this.isFiredSelectedIndex = false;
                return;
            }
            // The old grid is removed first, so an empty selection also leaves the linked panel
            // blank.
            pnlLinkedTable.Controls.Clear();
            string selectedValue = string.Empty;
            if (mivenorLinkedcbx.SelectedValue == null)
            {
                selectedValue = string.Empty;
            }
            else
            {
                selectedValue = mivenorLinkedcbx.SelectedValue.ToString();
            }
            if (selectedValue != "")
            {
                // remove event combobox secondtable while get table linked
                mivenorLinkedcbx.KeyUp -= Debounce;
                int index = int.Parse(selectedValue);
                _tableSecondaryData = _listSecondTableData[index];
                _columnSecondaryList = _tableSecondaryData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
                {
                    FieldName = s.DisplayName,
                    DataType = FunctionUtils.ConvertDataType(s.Type),
                    Format = s.DisplayFormat,
                    Index = s.Index
                }).ToList();
                _miveNorTableSecondary = new TalraRen.MIVENORTableCompile
                {
                    TableName = _tableSecondaryData.Name,
                    Columnlist = _columnSecondaryList,
                    LabelName = Languages.Compile_RelatedTableField,
                    CommandOptions = CommandOptions,
                    Dock = DockStyle.Fill,
                    LinkerTable = true
                };
                _miveNorTableSecondary.SelectedChange -= HideCondition;
                _miveNorTableSecondary.SelectedChange += HideCondition;
                // Set default field first value checkbox
                pnlLinkedTable.Controls.Add(_miveNorTableSecondary);
                _miveNorTableSecondary.ColumnFirstWidth = _miveNorTableSecondary.ColumnFirstWidth;
                _miveNorTableSecondary.ColumnSecondWidth = _miveNorTableSecondary.ColumnSecondWidth;

                await GetDataLinkTable();
                
                mivenorLinkedcbx.KeyUp += Debounce;

            }
            else
            {
                // With no selection the link info is cleared, so the condition builder will refuse
                // to open.
                _tableDataLink = null;
            }
            mivenorLinkedcbx.DroppedDown = false;
        }

        /// Event on Secondtable keyup
        private void CbxSecondTable_KeyUp(object sender, KeyEventArgs e)
        {
            // Backspace is skipped so that deleting text does not reopen the filtered list.
            if (e.KeyCode == Keys.Back || mivenorLinkedcbx == null) return;
            // The filtering body runs on the dropdown's UI thread through Invoke.
            this.mivenorLinkedcbx.Invoke(new Action(() =>
            {
                var txt = mivenorLinkedcbx.Text;
                mivenorLinkedcbx.SelectionStart = txt.Length;
                // A case-sensitive substring match against each trimmed display text.
                var filered = _listCbxSecondaryTable.FindAll(item =>
                {
                    if (item.Display.Trim().Contains(txt)) return true;
                    return false;
                }); ;
                if (filered.Count > 0)
                {
                    // The selection handler is detached while DataSource is swapped so the
                    // rebinding does not load a table, and the typed text and caret are put back
                    // after the swap.
                    mivenorLinkedcbx.SelectedIndexChanged -= CbxLinkedTable_SelectedIndexChanged;
                    mivenorLinkedcbx.DataSource = filered;
                    mivenorLinkedcbx.DroppedDown = true;
                    Cursor.Current = Cursors.Default;
                    mivenorLinkedcbx.SelectedText = null;
                    mivenorLinkedcbx.Text = txt;
                    mivenorLinkedcbx.SelectionStart = txt.Length;
                    mivenorLinkedcbx.SelectionLength = 0;
                    SearchTextTmp = txt;
                    mivenorLinkedcbx.SelectedIndexChanged += CbxLinkedTable_SelectedIndexChanged;
                }
                else
                {
                    // With no match the list closes and the current source stays bound.
                    mivenorLinkedcbx.DroppedDown = false;
                    mivenorLinkedcbx.SelectionStart = txt.Length;
                }
            }));
        }

        /// Event on Secondtable keydown
        private void CbxSecondTable_KeyDown(object sender, EventArgs e)
        {
            mivenorLinkedcbx.DroppedDown = false;
        }

        /// Event on Secondtable click
        private void CbxSecondTable_Click(object sender, EventArgs e)
        {
            // Clicking clears the text and the linked grid panel ready for a new search.
            mivenorLinkedcbx.Text = "";
            pnlLinkedTable.Controls.Clear();
        }

        /// Event on Secondtable Mouse click Out
        private void CbxSecondTable_DropDownClosed(object sender, EventArgs e)
        {
            toolTip1.Hide(mivenorLinkedcbx);
        }

        /// Mouse hover icon calculator condition
        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip1.Show(Languages.ToolTip_ExpressionBuilder, viewCalculateCondition);
        }

        /// Event shown compileForm
        private void CompileForm_Shown(object sender, System.EventArgs e)
        {
            // Mono raises Shown even when Load has already closed the form (no second table).
            if (IsDisposed) return;
            // The label panel is sized to its text width plus a scaled 25-pixel margin, and the
            // calculator icon panel is placed right after it.
            this.pnlCondition.Width = TextRenderer.MeasureText(lblTextCondition.Text, lblTextCondition.Font).Width + this.pnlCondition.GetPixel(25);

            // Show pb calculator condition
            pnlpbcondition.Location = new System.Drawing.Point(pnlCondition.Location.X + pnlCondition.Width, pnlpbcondition.Location.Y);
        }

        private void CompileForm_SizeChanged(object sender, EventArgs e)
        {
            // Both grids take their widths from the first column of tableLayoutPanel1; for
            // example, with a 600 px column and unscaled pixels, 600/3 - 40/2 = 180 and 600/3 -
            // 80/2 = 160.
            if(this._miveNorTablePrimary != null && this._miveNorTablePrimary.Columnlist != null && this._miveNorTablePrimary.Columnlist.Count > 0)
            {
                this._miveNorTablePrimary.ColumnFirstWidth = (this.tableLayoutPanel1.GetColumnWidths()[0] / 3) - this.GetPixel(40) / 2;
                this._miveNorTablePrimary.ColumnSecondWidth = (this.tableLayoutPanel1.GetColumnWidths()[0] / 3) - this.GetPixel(80) / 2;
            }
            if (this._miveNorTableSecondary != null && this._miveNorTableSecondary.Columnlist.Count > 0)
            {
                this._miveNorTableSecondary.ColumnFirstWidth = (this.tableLayoutPanel1.GetColumnWidths()[0] / 3) - this.GetPixel(40) / 2;
                this._miveNorTableSecondary.ColumnSecondWidth = (this.tableLayoutPanel1.GetColumnWidths()[0] / 3) - this.GetPixel(80) / 2;
            }

            // Follows the owner's window state whenever the form is resized.
            if (this.Owner != null)
            {
                this.SetWindowState(this.Owner);
            }
        }


        // Get linked table data
        private async Task GetDataLinkTable()
        {
            // With no linked table nothing is loaded and _tableDataLink is left unchanged.
            if (this._tableSecondaryData == null) return;
            string projectDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // The global reference flags are set to the linked table's own while it is loaded, so
            // GetTableInfoByPath resolves a reference table in its project; the saved values are
            // put back afterwards.
            var isReferencePrimaryTableTemp = AppSettingUtils.IsReferencePrimaryTable;
            var referenceProjectNamePrimaryTableTemp = AppSettingUtils.ReferenceProjectNamePrimaryTable;

            AppSettingUtils.IsReferencePrimaryTable = _tableSecondaryData.IsReferenceTable;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = _tableSecondaryData.ReferenceProjectName;

            // Drops the "<project>\04_table\" prefix to get a relative path; for example,
            // "C:\p\04_table\x.hdf5" becomes "x.hdf5".
            var tableSecondaryPath = _tableSecondaryData?.FileFullPath?.Replace(projectDir + "\\", "") ?? string.Empty;
            this._tableDataLink = await this._tableService.GetTableInfoByPath(tableSecondaryPath, true, true);

            AppSettingUtils.IsReferencePrimaryTable = isReferencePrimaryTableTemp;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = referenceProjectNamePrimaryTableTemp;
        }
    }
}
