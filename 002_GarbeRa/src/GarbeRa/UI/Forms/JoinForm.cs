/*
 * Dialog that gathers the settings for joining the loaded primary table with a second table from
 * the project's table folder, either as an exact join (join type indexes 0–5) or as a fuzzy join
 * (index 6), and hands them to the join service. Load builds four MIVENORTableJoin pickers
 * (primary key, primary output, secondary key, secondary output), fills the secondary-table combo
 * and, when CommandOptions or CommandOptionsFuzzyJoin is set, restores an earlier command into the
 * controls. Changing the secondary table or the join type rebuilds the affected pickers. Confirm
 * validates the input, builds a JoinModel or FuzzyJoinModel, runs it with progress callbacks and
 * closes the form once a result table comes back. Header height, form height and position are
 * adjusted by hand whenever the fuzzy options appear or disappear.
 */
using log4net.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

using GarbeRa.Services.Utils;
using GarbeRa.UI.Extensions;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.TalraRen.CustomControl;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.Forms
{
    public partial class JoinForm : Form
    {
        /// <summary>
        /// Signature for a callback that receives a CallbackExecuteRes; nothing in this form
        /// invokes it.
        /// </summary>
        public delegate void CallbackDelegate(CallbackExecuteRes model);
        /// <summary>
        /// Callback the caller supplies; Load invokes it when it must close the form early and no
        /// CommandOptions was given.
        /// </summary>
        public Action DisableButtonEvent { get; set; }
        /// <summary>
        /// Maps a project subfolder name to its object type. Load takes the key of its first entry
        /// to find the folder that holds the candidate second tables.
        /// </summary>
        public static readonly Dictionary<string, ObjectType> _mappingObjectType = new Dictionary<string, ObjectType>()
        {
            {"04_table", ObjectType.TABLE},
        };
        /// <summary>
        /// Primary table to join. Setting it also refreshes _tablePath, so assigning null leaves an
        /// empty path, and Load then reports an error and closes.
        /// </summary>
        public Table TableObj
        {
            get
            {
                return _tableData;
            }
            set
            {
                _tableData = value;
                _tablePath = value?.FileFullPath ?? string.Empty;
            }
        }

        /// <summary>
        /// Full path of the primary table, kept in step by the TableObj setter and used for the
        /// header label and error messages.
        /// </summary>
        private string _tablePath { get; set; }
        /// <summary>
        /// Filter condition supplied by the caller. If it is non-empty, it replaces whatever
        /// condition Load restored from command options.
        /// </summary>
        public string FilterConditon { get; set; }
        /// <summary>
        /// Path of the second table from an earlier command. Load matches its file name against the
        /// combo display text to reselect that table.
        /// </summary>
        public string SecondTablePath { get; set; }
        /// <summary>
        /// Last applied index of the fuzzy pattern combo. The pattern change handler compares
        /// against it so the layout shifts only on a real change; its default of 0 matches the Dice
        /// entry.
        /// </summary>
        public int SelectedIndexFuzzyJoinPattern { get; set; }
        /// <summary>
        /// Candidate second tables in combo order, offset by one. Load reads entry
        /// targetSelectedIndex - 1, and combo index 0 is not a table.
        /// </summary>
        private List<Table> _listSecondTableData = new List<Table>();
        /// <summary>
        /// When true, a user-initiated close asks for confirmation. It is set false before closes
        /// made by the code itself, after a load failure or a successful join.
        /// </summary>
        private bool _isCloseByUser = true;
        private Table _tableData;

        /// <summary>
        /// The four pickers: key fields and output fields for each table. They are replaced, not
        /// reused, whenever their column source changes, so other code must always read the current
        /// field.
        /// </summary>
        private MIVENORTableJoin _miveNorTablePrimary = new MIVENORTableJoin();
        private MIVENORTableJoin _miveNorTableSecondary = new MIVENORTableJoin();
        private MIVENORTableJoin _miveNorTablePrimaryOutput = new MIVENORTableJoin();
        private MIVENORTableJoin _miveNorTableSecondaryOutput = new MIVENORTableJoin();
        /// <summary>
        /// Column lists built from each table's schema in schema Index order. They are used to
        /// decide whether a selection covers every field.
        /// </summary>
        private List<TableColumnInfo> _columnPrimaryList = new List<TableColumnInfo>();
        private List<TableColumnInfo> _columnSecondaryList = new List<TableColumnInfo>();
        /// <summary>
        /// Display/value options built from _listSecondTableData. The Value of each option is
        /// parsed as an index into that list by the selection handler.
        /// </summary>
        private List<OptionsCombobox> _listCbxSecondaryTable;

        private Table _tableSecondaryData;
        private readonly InitializeProgressBar progressBar = new InitializeProgressBar();
        /// <summary>
        /// Single-entry sentinel list with FieldName ALLFIELDS. It is sent in place of an explicit
        /// column list when every column is selected.
        /// </summary>
        private readonly List<TableColumnInfo> _allField = new List<TableColumnInfo>()
        {
            new TableColumnInfo
            {
                FieldName = "ALLFIELDS",
            },
        };
        /// <summary>
        /// Earlier exact-join command to restore on load. When it is non-null, Load takes the
        /// exact-join restore branch and ignores CommandOptionsFuzzyJoin.
        /// </summary>
        public CommandOptionsJoinModel CommandOptions;
        /// <summary>
        /// Earlier fuzzy-join command, restored only when CommandOptions is null.
        /// </summary>
        public CommandOptionsFuzzyJoinModel CommandOptionsFuzzyJoin;

        /// <summary>
        /// Delays the secondary-table search so that filtering runs 500 ms after the last key
        /// release rather than on every keystroke.
        /// </summary>
        private readonly Debouncer _debouncer = new Debouncer();
        private string SearchTextTmp;
        /// <summary>
        /// Set just before Load selects the secondary table programmatically, so the next
        /// SelectedIndexChanged call consumes the flag and skips rebuilding pickers that Load has
        /// already built.
        /// </summary>
        private bool isFiredSelectedIndex;
        /// <summary>
        /// Keeps SizeChanged from relaying out the form until Load has made its first height
        /// adjustment.
        /// </summary>
        private bool isFirstResizeForm = true;
        ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Join type index seen by the previous OnChangeJoinType call. It detects switches into or
        /// out of the fuzzy index 6.
        /// </summary>
        private int oldSelectedIndexTypeJoin = -1;
        /// <summary>
        /// Fuzzy pattern choices. Their positions matter: Load selects index 1 for LEVDISTANCE and
        /// index 0 otherwise.
        /// </summary>
        private readonly List<string> patternFuzzy = new List<string>() { Languages.FuzzyJoin_Label_Pattern_Fz_Dice, Languages.FuzzyJoin_Label_Pattern_Fz_Levdistance};
        /// <summary>
        /// Lets the first non-fuzzy call of FuzzyJoinOption_Resized skip the header shrink, because
        /// Load shrinks the header itself right afterwards.
        /// </summary>
        private bool isFirstLoadForm = true;

        /// <summary>
        /// Builds the designer controls, then replaces the join-type combo's designer items with
        /// AppConstant.OptionsJoinType and sets its localized caption.
        /// </summary>
        public JoinForm()
        {
            InitializeComponent();
            mivenorCbxJoinType.GroupBoxName = Languages.Common_JoinType;
            mivenorCbxJoinType.DataSource = AppConstant.OptionsJoinType;

            UIExtension.AddCloseWhenPressESC(this);
        }

        /// <summary>
        /// Performs the whole initial setup. It sizes the header for the non-fuzzy layout, loads
        /// the candidate second tables, builds the primary pickers, wires the secondary-table
        /// combo, and finally restores an earlier exact or fuzzy command if one was given. The
        /// early returns close the form without the confirmation prompt.
        /// </summary>
        private async void JoinForm_Load(object sender, EventArgs e)
        {
            progressBar.SetProgressBar(this);
            // Runs while the join type is still at its designer default of index 0, so only the
            // non-fuzzy branch executes here. Because isFirstLoadForm is set, it retitles the
            // form, positions panel2 and centres the form without changing heights.
            FuzzyJoinOption_Resized();
            // From here on, SizeChanged events are allowed to relay out panel2 and the combo.
            isFirstResizeForm = false;
            lblHelp.Visible = false;
            pnlFuzzyOption.Visible = false;
            // Hides the fuzzy options and takes back their 132 scaled pixels of header height,
            // which gives the starting layout for exact joins.
            pnlHeader.Height -= this.GetPixel(132);
            Size workingArea = Screen.PrimaryScreen.WorkingArea.Size;
            // If the fixed-size form does not fit the primary screen's working area in either
            // dimension, the form is maximized instead.
            if(workingArea.Width < this.Width || workingArea.Height < this.Height)
            {
                WindowState = FormWindowState.Maximized;
            }
            // The join-type change hook is attached only now, after the initial layout work, and
            // the previous index is reset to 0 to match the combo's current state.
            this.mivenorCbxJoinType.ChangeSelectedItemClick = OnChangeJoinType;
            this.oldSelectedIndexTypeJoin = 0;

            lblPrimaryTableName.Text = FunctionUtils.GetDisplayTableName(_tablePath, lblPrimaryTableName);
            string primaryBaseFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // Without a primary table nothing can be built. Close() reports
            // CloseReason.UserClosing in WinForms, so _isCloseByUser is cleared first to skip the
            // confirmation prompt.
            if (_tableData == null)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_024, System.IO.Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                Close();
                if (CommandOptions == null)
                {
                    this.DisableButtonEvent();
                }
                return;
            }
            string objectPath = AppSettingUtils.LastProjectInfo.Path;
            // Lists the tables in the project's "04_table" folder, passing the primary table's
            // name to the lookup.
            _listSecondTableData = await FunctionUtils.GetListTableInFolder(Path.Combine(objectPath, _mappingObjectType.ElementAt(0).Key), _tableData.Name);

            // With no candidate second table, a join is impossible, so the form closes the same
            // way as when the primary table is missing.
            if (_listSecondTableData.Count == 0)
            {
                MessageUtil.ShowErrorMessage(string.Format(Languages._020020_502, System.IO.Path.GetFileNameWithoutExtension(_tablePath)));
                _isCloseByUser = false;
                Close();
                if (CommandOptions == null)
                {
                    this.DisableButtonEvent();
                }
                return;
            }

            // Turns the primary schema into picker columns in schema Index order, converting each
            // type through FunctionUtils.ConvertDataType.
            _columnPrimaryList = _tableData.Schemas.OrderBy(key => key.Index).Select(s => new TableColumnInfo
            {
                FieldName = s.DisplayName,
                DataType = FunctionUtils.ConvertDataType(s.Type),
                Format = s.DisplayFormat,
                Index = s.Index,
            }).ToList();

            // The key picker receives getListColumnData, which at this point returns the full list
            // because the join type is not yet fuzzy.
            _miveNorTablePrimary = new MIVENORTableJoin()
            {
                TableName = _tableData.Name,
                Columnlist = getListColumnData(_columnPrimaryList),
                LabelName = Languages.Common_PrimaryTableKeyField,
                CommandOptions = CommandOptions,
                Dock = DockStyle.Fill
            };
            pnlPrimaryTable.Controls.Add(_miveNorTablePrimary);

            // Reaches into the picker's child controls by name to split the table grid evenly. For
            // example, a 400-pixel panel with GetPixel(2) equal to 2 gives 200 - 1 = 199 for each
            // of columns 1 and 2. Nothing is resized if either named control is missing.
            Panel panelNamePrimary = _miveNorTablePrimary.Controls["panel2"] as Panel;
            if (panelNamePrimary != null)
            {
                MIVENORTableInfo tableInfoPrimary = panelNamePrimary.Controls["mivenorTableInfo"] as MIVENORTableInfo;
                if (tableInfoPrimary != null)
                {
                    tableInfoPrimary.Columns[1].Width = pnlPrimaryTable.Width/2 - this.GetPixel(2)/2;
                    tableInfoPrimary.Columns[2].Width = pnlPrimaryTable.Width/2 - this.GetPixel(2)/2;
                }
            }
            

            // The output picker gets its own copy of the column list, so changing its list does
            // not change _columnPrimaryList or the key picker.
            _miveNorTablePrimaryOutput = new MIVENORTableJoin()
            {
                TableName = _tableData.Name,
                Columnlist = new List<TableColumnInfo>(_columnPrimaryList),
                LabelName = Languages.Common_PrimaryTableOutputField,
                CommandOptions = CommandOptions,
                CommandOptionsFuzzyJoin = CommandOptionsFuzzyJoin,
                Dock = DockStyle.Fill
            };
            pnlPrimaryTableOutput.Controls.Add(_miveNorTablePrimaryOutput);

            Panel panelNamePrimaryOutput = _miveNorTablePrimaryOutput.Controls["panel2"] as Panel;
            if (panelNamePrimaryOutput != null)
            {
                MIVENORTableInfo tableInfoPrimaryOutput = panelNamePrimaryOutput.Controls["mivenorTableInfo"] as MIVENORTableInfo;
                if (tableInfoPrimaryOutput != null)
                {
                    tableInfoPrimaryOutput.Columns[1].Width = pnlPrimaryTable.Width/2 - this.GetPixel(2)/2;
                    tableInfoPrimaryOutput.Columns[2].Width = pnlPrimaryTable.Width/2 - this.GetPixel(2)/2;
                }
            }
            // The KeyUp, KeyDown, Click and DropDownClosed handlers are attached here rather than
            // in the designer. The SelectedIndexChanged handler detaches and reattaches the
            // debounced KeyUp handler while it rebuilds.
            _listCbxSecondaryTable = FunctionUtils.ConvertDataTableToOptionsCombobox(_listSecondTableData);
            mivenorJoincbx.DataSource = _listCbxSecondaryTable;
            mivenorJoincbx.DisplayMember = "Display";
            mivenorJoincbx.ValueMember = "Value";
            this.mivenorJoincbx.SelectedIndexChanged += new EventHandler(this.CbxSecondTable_SelectedIndexChanged);
            this.mivenorJoincbx.KeyUp += new System.Windows.Forms.KeyEventHandler(Debounce);
            this.mivenorJoincbx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CbxSecondTable_KeyDown);
            this.mivenorJoincbx.Click += new EventHandler(this.CbxSecondTable_Click);
            this.mivenorJoincbx.DropDownClosed += new EventHandler(this.CbxSecondTable_DropDownClosed);
            mivenorJoincbx.IsShowSearch = true;
            // Binding the pattern list selects index 0, Dice. That equals the default
            // SelectedIndexFuzzyJoinPattern, so the pattern handler shifts no layout.
            cbxFuzzyJoinPattern.DataSource = patternFuzzy;

            if (CommandOptions != null)
            {
                // Restores an earlier exact join. The second table is found by display text:
                // "ReferenceProjectName: fileName" for reference tables, otherwise the bare file
                // name.
                int targetSelectedIndex = -1;
                if (this.SecondTablePath != null)
                {
                    if (CommandOptions.SourceSecondaryTableObject?.IsReferenceTable == true)
                    {
                        string displayName = CommandOptions.SourceSecondaryTableObject.ReferenceProjectName + ": " + Path.GetFileNameWithoutExtension(this.SecondTablePath);
                        targetSelectedIndex = _listCbxSecondaryTable.FindIndex(item => item.Display == displayName);
                    }
                    else
                    {
                        targetSelectedIndex = _listCbxSecondaryTable.FindIndex(item => item.Display == Path.GetFileNameWithoutExtension(this.SecondTablePath));
                    }
                    
                    // Index 0 is not a table and -1 means no match, so only a positive index
                    // restores the secondary pickers. The list lookup subtracts one for the same
                    // offset.
                    if (targetSelectedIndex > 0)
                    {
                    _tableSecondaryData = _listSecondTableData[targetSelectedIndex - 1];
                    _columnSecondaryList = _tableSecondaryData.Schemas.OrderBy(key => key.Index).Select
                    (s => new TableColumnInfo
                    {
                        FieldName = s.DisplayName,
                        DataType = FunctionUtils.ConvertDataType(s.Type),
                        Format = s.DisplayFormat,
                        Index= s.Index
                    }).ToList();

                    // The secondary key picker is built from _columnSecondaryList directly rather
                    // than through getListColumnData, because this branch is for exact joins.
                    _miveNorTableSecondary = new MIVENORTableJoin()
                    {
                        TableName = _tableSecondaryData.Name,
                        Columnlist = _columnSecondaryList,
                        LabelName = Languages.Common_SecondaryTableKeyField,
                        CommandOptions = CommandOptions,
                        Dock = DockStyle.Fill
                    };
                    pnlSecondaryTable.Controls.Add(_miveNorTableSecondary);
                    
                    Panel panelNameSecondary = _miveNorTableSecondary.Controls["panel2"] as Panel;
                    if (panelNameSecondary != null)
                    {
                        MIVENORTableInfo tabeInfoSecondary = panelNameSecondary.Controls["mivenorTableInfo"] as MIVENORTableInfo;
                        if (tabeInfoSecondary != null)
                        {
                            tabeInfoSecondary.Columns[1].Width = pnlSecondaryTable.Width/2 - this.GetPixel(2)/2;
                            tabeInfoSecondary.Columns[2].Width = pnlSecondaryTable.Width/2 - this.GetPixel(2)/2;
                        }
                    }

                    _miveNorTableSecondaryOutput = new MIVENORTableJoin()
                    {
                        TableName = _tableSecondaryData.Name,
                        Columnlist = new List<TableColumnInfo>(_columnSecondaryList),
                        LabelName = Languages.Common_SecondaryTableOutputField,
                        CommandOptions = CommandOptions,
                        Dock = DockStyle.Fill
                    };
                    pnlSecondaryTableOutput.Controls.Add(_miveNorTableSecondaryOutput);

                    Panel panelNameSecondaryOutput = _miveNorTableSecondaryOutput.Controls["panel2"] as Panel;
                    if (panelNameSecondaryOutput != null)
                    {
                        MIVENORTableInfo tabeInfoSecondaryOutput = panelNameSecondaryOutput.Controls["mivenorTableInfo"] as MIVENORTableInfo;
                        if (tabeInfoSecondaryOutput != null)
                        {
                            tabeInfoSecondaryOutput.Columns[1].Width = pnlSecondaryTable.Width/2 - this.GetPixel(2)/2;
                            tabeInfoSecondaryOutput.Columns[2].Width = pnlSecondaryTable.Width/2 - this.GetPixel(2)/2;
                        }
                    }
                    // Raises the skip flag so that the SelectedIndexChanged event from the next
                    // line does not clear and rebuild the pickers just created.
                    isFiredSelectedIndex = true;
                    mivenorJoincbx.SelectedIndex = targetSelectedIndex;
                    // After the pickers exist, their saved key and output selections are loaded
                    // from CommandOptions, which each picker received at construction.
                    _miveNorTableSecondary.LoadSKey();
                    _miveNorTableSecondaryOutput.LoadSFieldOutput();
                    }
                }
                // Turns the stored join type text into a combo index: for example "UNMATCH"
                // becomes 3, and an empty or null type becomes 1. Unknown text gives -1.
                int selectedIndexJoinType = this.ConvertJointypeToIndex(CommandOptions.JoinType);
                _miveNorTablePrimary.LoadPKey();
                _miveNorTablePrimaryOutput.LoadPFieldOutput();
                mivenorTxtCondition.Value = CommandOptions.FilterCondition;
                cbRemoveSpace.Checked = !CommandOptions.IsKeepSpace;
                mivenorCbxJoinType.SelectedIndex = selectedIndexJoinType;
                var tablePath = CommandOptions.TableObject != null ? CommandOptions.TableObject.FileFullPath : string.Empty;
                // Shows the output path relative to the table folder by cutting everything up to
                // "04_table" and the separator after it. For example, "proj/04_table/sub/t.hdf5"
                // becomes "sub/t.hdf5". A path without the folder name is shown unchanged.
                int pos = tablePath.IndexOf("04_table");
                var outputPath = pos == -1 ? tablePath : tablePath.Substring(pos + "04_table".Length + 1);

                this.mivenorFileSelect.FilePath = outputPath;
            }
            else if (CommandOptionsFuzzyJoin != null)
            {
                // Restores a fuzzy join. The pattern is selected before the text boxes are filled,
                // because a real pattern change clears txtPercentOrDistance and txtNGram in the
                // pattern handler.
                mivenorCbxJoinType.SelectedIndex = 6;
                cbxFuzzyJoinPattern.SelectedIndex = 0;
                ParamFuzzyJoinModel paramFuzzyJoin = CommandOptionsFuzzyJoin.ParamFuzzyJoin;
                // LEVDISTANCE restores the distance into the shared value box. Any other pattern
                // keeps Dice and restores the n-gram size and the threshold.
                if (paramFuzzyJoin.PatternFuzzyJoin.Equals("LEVDISTANCE"))
                {
                    cbxFuzzyJoinPattern.SelectedIndex = 1;
                    txtPercentOrDistance.Text = paramFuzzyJoin.Distance.ToString();
                }
                else
                {
                    txtNGram.Text = paramFuzzyJoin.NGram.ToString();
                    txtPercentOrDistance.Text = paramFuzzyJoin.Threshold.ToString();
                }
                chBxInitialSubkey.Checked = paramFuzzyJoin.IsFirstMatch;

                int targetSelectedIndex = -1;
                if (this.SecondTablePath != null)
                {
                    if (CommandOptionsFuzzyJoin.SourceSecondaryTableObject?.IsReferenceTable == true)
                    {
                        string displayName = CommandOptionsFuzzyJoin.SourceSecondaryTableObject.ReferenceProjectName + ": " + Path.GetFileNameWithoutExtension(this.SecondTablePath);
                        targetSelectedIndex = _listCbxSecondaryTable.FindIndex(item => item.Display == displayName);
                    }
                    else
                    {
                        targetSelectedIndex = _listCbxSecondaryTable.FindIndex(item => item.Display == Path.GetFileNameWithoutExtension(this.SecondTablePath));
                    }

                    // Unlike the exact branch, the skip flag is not raised here, so the selection
                    // handler builds the secondary pickers. changeTableColumnKey then replaces the
                    // key pickers with lists filtered for the fuzzy join type.
                    if (targetSelectedIndex > 0)
                    {
                    _tableSecondaryData = _listSecondTableData[targetSelectedIndex - 1];

                    mivenorJoincbx.SelectedIndex = targetSelectedIndex;
                    changeTableColumnKey();
                    }
                }
                // The saved fuzzy key and output selections are loaded into whichever pickers are
                // current at this point.
                _miveNorTablePrimary.LoadPKeyFZ();
                _miveNorTablePrimaryOutput.LoadPFieldOutputFZ();
                _miveNorTableSecondary.LoadSKeyFZ();
                _miveNorTableSecondaryOutput.LoadSFieldOutputFZ();
                mivenorTxtCondition.Value = CommandOptionsFuzzyJoin.FilterCondition;
                cbRemoveSpace.Checked = !CommandOptionsFuzzyJoin.IsKeepSpace;
                var tablePath = CommandOptionsFuzzyJoin.TableObject != null ? CommandOptionsFuzzyJoin.TableObject.FileFullPath : string.Empty;
                int pos = tablePath.IndexOf("04_table");
                var outputPath = pos == -1 ? tablePath : tablePath.Substring(pos + "04_table".Length + 1);

                this.mivenorFileSelect.FilePath = outputPath;
            }
            // A caller-supplied filter condition wins over the one just restored from command
            // options.
            if(!string.IsNullOrEmpty(this.FilterConditon))
            {
                mivenorTxtCondition.Value = this.FilterConditon;
            }
        }

        /// <summary>
        /// Wraps the search in the debouncer, so only the last key release within 500 ms triggers
        /// CbxSecondTable_KeyUp.
        /// </summary>
        private void Debounce(object sender, System.Windows.Forms.KeyEventArgs es)
        {
            _debouncer.Debounce(() =>
            {
                CbxSecondTable_KeyUp(sender, es);
            }, 500);
        }

        /// <summary>
        /// Opens the expression builder seeded with the current condition and the primary table.
        /// The edited formula is copied back only if that dialog returns OK.
        /// </summary>
        private void ViewCalculateCondition_Click(object sender, EventArgs e)
        {
            var form = new CalculateForm
            {
                Formula = this.mivenorTxtCondition.Value,
                TableParam = this._tableData,
                ValidateForFilter = true
            };
            var resultInputScript = form.ShowDialog(this);
            if(resultInputScript == DialogResult.OK)
            {
                this.mivenorTxtCondition.Value = form.Formula;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Join type index 6 hands control to the fuzzy path, which is started without being
        /// awaited. Every other index is validated and run here as an exact join.
        /// </summary>
        private async void BtnConfirm_Click(object sender, EventArgs e)
        {
            if(this.mivenorCbxJoinType.SelectedIndex == 6)
            {
                executeFuzzyJoin();
                return;
            }
            try
            {
                string primaryBaseFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                var validateResult = ValidateUserInput();
                if (!validateResult.IsValid)
                {
                    MessageUtil.ShowErrorMessage(validateResult.Message);
                    return;
                }
                this.ShowLoading(true);
                // Appends ".hdf5" unless the file name already contains it. For example,
                // "out/result" becomes "out/result.hdf5", while "out/result.hdf5" is kept as is.
                string outputTablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                // Checks the output table name (the file name without its extension) through the
                // table service before any join model is built.
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(outputTablePath) });

                var joinService = ServiceProvider.GetService<IJoinService>();
                List<TableColumnInfo> outputPrimaryTableList = _miveNorTablePrimaryOutput.GetSelectedColumn();
                // When every primary column is selected in schema order, the explicit list is
                // replaced by the ALLFIELDS sentinel. CompareArrayPosition expects the selected
                // names to be wrapped in brackets.
                if (_miveNorTablePrimaryOutput.GetSelectedColumn().Count == _columnPrimaryList.Count && CompareArrayPosition(_columnPrimaryList, _miveNorTablePrimaryOutput.GetSelectedColumn()))
                {
                    outputPrimaryTableList = _allField;
                }
                    
                List<TableColumnInfo> outputSecondaryList = _miveNorTableSecondaryOutput.GetSelectedColumn();
                if (_miveNorTableSecondaryOutput.GetSelectedColumn().Count == _columnSecondaryList.Count && CompareArrayPosition(_columnSecondaryList, _miveNorTableSecondaryOutput.GetSelectedColumn()))
                {
                    outputSecondaryList = _allField;
                }

                // For the keys, a full selection counts as ALLFIELDS by count alone, without the
                // order check used for the output fields. Both table paths are rooted at the
                // project's "04_table" folder.
                JoinModel model = new JoinModel()
                {
                    PKey = _miveNorTablePrimary.GetSelectedColumn().Count == _columnPrimaryList.Count ? _allField : _miveNorTablePrimary.GetSelectedColumn(),
                    Fields = outputPrimaryTableList,
                    SKey = _miveNorTableSecondary.GetSelectedColumn().Count == _columnSecondaryList.Count ? _allField : _miveNorTableSecondary.GetSelectedColumn(),
                    With = outputSecondaryList,
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    JoinType = mivenorCbxJoinType.SelectedIndex,
                    TablePath = Path.Combine(primaryBaseFolderPath, this._tableData.FileFullPath),
                    SecondTablePath = Path.Combine(primaryBaseFolderPath, this._tableSecondaryData.FileFullPath),
                    OutputTablePath = outputTablePath,
                    KeepSpace = !cbRemoveSpace.Checked
                };
                // Reference information on both table models is reset before the condition is
                // validated and the join runs.
                FunctionUtils.ResetReferenceInfoByTableModel(this._tableData, this._tableSecondaryData);

                // A non-empty condition is checked against the primary table first. A failure
                // surfaces as an exception and is handled by the catch blocks below.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula
                    {
                        Table = this._tableData,
                        IfStmt = model.IfStatement,
                    });
                }
                // The progress bar's callback receives progress while the join runs. The form
                // closes only if a result table comes back; otherwise it stays open with the
                // overlay hidden.
                var res = await joinService.ExecuteJoin(model, this.progressBar.CallbackExecute);
                if (res.TableObj != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    this._isCloseByUser = false;
                    this.Close();
                }
                this.HideLoading();
                return;
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                // Two specific error codes are dropped with no message. A third maps to a fixed
                // message, validation errors open their own display, and anything else shows the
                // service message.
                if (ex.ErrorCode != "999999999999" && ex.ErrorCode != "020020-045")
                {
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
            }
            catch (Exception ex)
            {
                // An inner exception whose source is System.Net.Sockets ends the handler quietly.
                // Any other exception hides the overlay and is rethrown.
                if (ex.InnerException?.Source == "System.Net.Sockets")
                {
                    return;
                }
                this.HideLoading();
                throw;
            }
        }

        /// <summary>
        /// Fuzzy counterpart of the confirm path. It runs ValidateFuzzyJoin, builds a
        /// FuzzyJoinModel and handles errors the same way as the exact join.
        /// </summary>
        private async void executeFuzzyJoin()
        {
            try
            {
                string primaryBaseFolderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                var validateResult = ValidateFuzzyJoin();
                bool isResultValid = validateResult.IsValid;
                var resultMessage = validateResult.Message;

                if (!isResultValid)
                {
                    MessageUtil.ShowErrorMessage(resultMessage);
                    return;
                }
                this.ShowLoading(true);
                string outputTablePath = Path.GetFileName(mivenorFileSelect.FilePath).Contains(".hdf5") ? mivenorFileSelect.FilePath : mivenorFileSelect.FilePath + ".hdf5";
                ServiceProvider.GetService<ITableService>().CheckInvalidFieldName(new List<string>() { Path.GetFileNameWithoutExtension(outputTablePath) });

                var joinService = ServiceProvider.GetService<IJoinService>();
                // The pattern is chosen by comparing the combo's localized text: the Levenshtein
                // label sends "LEVDISTANCE", and anything else sends "DICE".
                string patternFuzzingJoin = "DICE";
                if (cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Levdistance) patternFuzzingJoin = "LEVDISTANCE";
                // Each field list goes through getListFieldSelectJoin, which sends ALLFIELDS only
                // when a picker's whole list is selected in order. Threshold and Distance both
                // take the same text box, whose meaning depends on the pattern.
                FuzzyJoinModel model = new FuzzyJoinModel
                {
                    PKey = getListFieldSelectJoin(_miveNorTablePrimary),
                    Fields = getListFieldSelectJoin(_miveNorTablePrimaryOutput),
                    SKey = getListFieldSelectJoin(_miveNorTableSecondary),
                    With = getListFieldSelectJoin(_miveNorTableSecondaryOutput),
                    IfStatement = mivenorTxtCondition.Value.Trim(),
                    PatternFuzzyJoin = patternFuzzingJoin,
                    TablePath = Path.Combine(primaryBaseFolderPath, this._tableData.FileFullPath),
                    SecondTablePath = Path.Combine(primaryBaseFolderPath, this._tableSecondaryData.FileFullPath),
                    OutputTablePath = outputTablePath,
                    IsFirstMatch = chBxInitialSubkey.Checked,
                    Threshold = txtPercentOrDistance.Text.Trim(),
                    Ngram = txtNGram.Text.Trim(),
                    Distance = txtPercentOrDistance.Text.Trim(),
                    KeepSpace = !cbRemoveSpace.Checked
                };
                // Here the condition is validated before the reference information is reset, the
                // reverse of the order in the exact-join path.
                if (!string.IsNullOrEmpty(model.IfStatement))
                {
                    await ServiceProvider.GetService<IScriptService>().ValidateFormulaCondition(new ReqValidateFormula
                    {
                        Table = this._tableData,
                        IfStmt = model.IfStatement,
                    });
                }
                FunctionUtils.ResetReferenceInfoByTableModel(this._tableData, this._tableSecondaryData);

                var res = await joinService.ExecuteFuzzyJoin(model, this.progressBar.CallbackExecute);
                if (res.TableObj != null)
                {
                    btnConfirm.Enabled = false;
                    btnCancel.Enabled = false;
                    this._isCloseByUser = false;
                    this.Close();
                }
                this.HideLoading();
                return;
            }
            catch (ServiceException ex)
            {
                this.HideLoading();
                if (ex.ErrorCode != "999999999999" && ex.ErrorCode != "020020-045")
                {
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
            }
            catch (Exception)
            {
                this.HideLoading();
                throw;
            }
        }



        /// <summary>
        /// Checks run in a fixed order and return the first failing message: secondary table
        /// chosen, secondary key, primary key, primary output, secondary output where the join type
        /// needs it, output path set, no secondary output for UNMATCH, and output not named like
        /// either input.
        /// </summary>
        private (bool IsValid, string Message) ValidateUserInput()
        {
            // Treats an empty combo text and the text "Choose Table" as no table selected.
            if (this.mivenorJoincbx.Text == "Choose Table" || this.mivenorJoincbx.Text == "")
            {
                return (false, Languages._999_999_100018);
            }
            if (_miveNorTableSecondary.GetSelectedColumn().Count == 0)
            {
                return (false, Languages._999_999_1007);
            }
            if (_miveNorTablePrimary.GetSelectedColumn().Count == 0)
            {
                return (false, Languages._999_999_1004);
            }
            if (_miveNorTablePrimaryOutput.GetSelectedColumn().Count == 0)
            {
                return (false, Languages._999_999_1005);
            }
            // Secondary output fields are required unless the join type index is 1, 3 or 5, that
            // is, the indexes returned for an empty type, UNMATCH and SECONDARY.
            if (mivenorCbxJoinType.SelectedIndex != this.ConvertJointypeToIndex(string.Empty) && mivenorCbxJoinType.SelectedIndex != this.ConvertJointypeToIndex("UNMATCH") && mivenorCbxJoinType.SelectedIndex != this.ConvertJointypeToIndex("SECONDARY") && _miveNorTableSecondaryOutput.GetSelectedColumn().Count == 0)
            {
                return (false, Languages._999_999_1008);
            }
            if (string.IsNullOrEmpty(mivenorFileSelect.FilePath))
            {
                return (false, Languages._999_999_989);
            }
            if (mivenorCbxJoinType.SelectedIndex == 3 && _miveNorTableSecondaryOutput.GetSelectedColumn().Count > 0)
            {
                return (false, Languages._999_999_1000);
            }
            // The output path may not equal either input path exactly. The next check compares
            // file names case-insensitively, so "Sales.hdf5" is rejected as output when an input
            // is "sales.hdf5".
            if (mivenorFileSelect.FilePath == _tableData.FileFullPath || mivenorFileSelect.FilePath == _tableSecondaryData.FileFullPath)
            {
                return (false, Languages._999_999_1001);
            }
            string primaryName = Path.GetFileNameWithoutExtension(this._tableData.FileFullPath.ToLower());
            string secondaryName = Path.GetFileNameWithoutExtension(this._tableSecondaryData.FileFullPath.ToLower());
            string outputName = Path.GetFileNameWithoutExtension(mivenorFileSelect.FilePath.ToLower());
            if (primaryName.Equals(outputName) || secondaryName.Equals(outputName))
            {
                return (false, Languages._02005_013);
            }
            // A path ending in a slash or a backslash names no file, so it is rejected with a
            // message naming that character.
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

        /// <summary>
        /// Checks the pattern-specific values first, then runs all the ValidateUserInput checks.
        /// For index 6, that includes requiring secondary output fields.
        /// </summary>
        private (bool IsValid, string Message) ValidateFuzzyJoin()
        {
            if (this.cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Dice)
            {
                string thresholdStr = txtPercentOrDistance.Text.Trim();
                // The Dice threshold must parse as a double no greater than 1.0 with at most four
                // decimal digits. For example, "0.85" passes, while "1.5" and "0.12345" fail.
                if (string.IsNullOrEmpty(thresholdStr) || !double.TryParse(thresholdStr, out double threshold) || threshold > 1.0)
                {
                    return (false, string.Format(Languages.FuzzyJoin_Invalid_Threshold_Param));
                }
                int decimalIndex = thresholdStr.IndexOf('.');
                if (decimalIndex != -1 && thresholdStr.Substring(decimalIndex +1).Length > 4)
                {
                    return (false, string.Format(Languages.FuzzyJoin_Invalid_Threshold_Param));
                }
                try
                {
                    string nGramStr = txtNGram.Text.Trim();
                    // The n-gram size must be at most two characters and between 1 and 10. For
                    // example, "3" passes, "0" and "11" fail, and non-numeric text fails through
                    // the FormatException catch.
                    if (string.IsNullOrEmpty(nGramStr) || nGramStr.Length > 2 || int.Parse(nGramStr) < 1 || int.Parse(nGramStr) > 10)
                    {
                        return (false, string.Format(Languages.FuzzyJoin_Invalid_Ngram_Param));
                    }
                }
                catch(FormatException) 
                {
                    return (false, string.Format(Languages.FuzzyJoin_Invalid_Ngram_Param));
                }

            }
            else
            {
                try
                {
                    // For Levenshtein, the shared box holds a distance of at most four characters
                    // between 1 and 9999. Limiting the length to four keeps int.Parse within
                    // range.
                    string nGramStr = txtPercentOrDistance.Text.Trim();
                    if (string.IsNullOrEmpty(nGramStr) || nGramStr.Length > 4 || int.Parse(nGramStr) < 1 || int.Parse(nGramStr) > 9999)
                    {
                        return (false, string.Format(Languages.FuzzyJoin_Invalid_Distance_Param));
                    }
                }
                catch (FormatException)
                {
                    return (false, string.Format(Languages.FuzzyJoin_Invalid_Distance_Param));
                }
            }
            var validateResult = ValidateUserInput();
            var isResultValid = validateResult.IsValid;
            var resultMessage = validateResult.Message;
            if(!isResultValid)
            {
                return (isResultValid, resultMessage);
            }
            return (true, string.Empty);
        }

        /// <summary>
        /// Maps stored join type text to its combo position. Empty and null both give 1, and
        /// unrecognized text gives -1. Fuzzy join, index 6, has no text here.
        /// </summary>
        private int ConvertJointypeToIndex(string joinType)
        {
            int selectedIndex = -1;
            switch (joinType)
            {
                case "PRIMARY":
                    selectedIndex = 0;
                    break;
                case "":
                    selectedIndex = 1;
                    break;
                case "MANY":
                    selectedIndex = 2;
                    break;
                case "UNMATCH":
                    selectedIndex = 3;
                    break;
                case "PRIMARY SECONDARY":
                    selectedIndex = 4;
                    break;
                case "SECONDARY":
                    selectedIndex = 5;
                    break;
                case null:
                    selectedIndex = 1;
                    break;
            }
            return selectedIndex;
        }

        /// <summary>
        /// Only UserClosing closes are checked. Answering No to the prompt cancels the close, while
        /// closes made by the code itself go through because _isCloseByUser is false for them.
        /// </summary>
        private void JoinForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (this._isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else
                {
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds both secondary pickers for the chosen table. The table is looked up by the
        /// option's Value rather than by combo position, so it still resolves correctly after the
        /// search has replaced the DataSource with a filtered list.
        /// </summary>
        private void CbxSecondTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Consumes the one-shot flag set by Load, so that programmatic selection leaves the
            // pickers Load already built in place.
            if (isFiredSelectedIndex)
            {
                isFiredSelectedIndex = false;
                return;
            }
            // Both secondary panels are cleared even when no value is selected, so an emptied
            // choice leaves no stale pickers behind.
            pnlSecondaryTable.Controls.Clear();
            pnlSecondaryTableOutput.Controls.Clear();
            string selectedIndexStr = string.Empty;
            if (mivenorJoincbx.SelectedValue != null)
            {
                selectedIndexStr = mivenorJoincbx.SelectedValue.ToString();
            }
            else
            {
                selectedIndexStr = string.Empty;
            }

            if (selectedIndexStr != "")
            {
                // The debounced search is detached during the rebuild and reattached at the end of
                // this block, so key releases cannot refilter the combo mid-build.
                this.mivenorJoincbx.KeyUp -= new System.Windows.Forms.KeyEventHandler(Debounce);
                int selectedIndex = int.Parse(selectedIndexStr);
                _tableSecondaryData = _listSecondTableData[selectedIndex];
                _columnSecondaryList = _tableSecondaryData.Schemas.OrderBy(key => key.Index).Select
                    (s => new TableColumnInfo
                    {
                        FieldName = s.DisplayName,
                        DataType = FunctionUtils.ConvertDataType(s.Type),
                        Format = s.DisplayFormat,
                        Index = s.Index,
                    }).ToList();

                // The secondary key picker goes through getListColumnData, so under a fuzzy join
                // only its "C" columns are offered.
                _miveNorTableSecondary = new MIVENORTableJoin()
                {
                    TableName = _tableSecondaryData.Name,
                    Columnlist = getListColumnData(_columnSecondaryList),
                    LabelName = Languages.Common_SecondaryTableKeyField,
                    CommandOptions = CommandOptions,
                    CommandOptionsFuzzyJoin = CommandOptionsFuzzyJoin,
                    Dock = DockStyle.Fill
                };
                pnlSecondaryTable.Controls.Add(_miveNorTableSecondary);
                _miveNorTableSecondary.ColumnFirstWidth = _miveNorTableSecondary.ColumnFirstWidth;
                _miveNorTableSecondary.ColumnSecondWidth = _miveNorTableSecondary.ColumnSecondWidth;

                _miveNorTableSecondaryOutput = new MIVENORTableJoin()
                {
                    TableName = _tableSecondaryData.Name,
                    Columnlist = new List<TableColumnInfo>(_columnSecondaryList),
                    LabelName = Languages.Common_SecondaryTableOutputField,
                    CommandOptions = CommandOptions,
                    CommandOptionsFuzzyJoin = CommandOptionsFuzzyJoin,
                    Dock = DockStyle.Fill
                };
                pnlSecondaryTableOutput.Controls.Add(_miveNorTableSecondaryOutput);
                // The output picker copies the key picker's column widths, so both grids line up.
                _miveNorTableSecondaryOutput.ColumnFirstWidth = _miveNorTableSecondary.ColumnFirstWidth;
                _miveNorTableSecondaryOutput.ColumnSecondWidth = _miveNorTableSecondary.ColumnSecondWidth;
                // UNMATCH, index 3, takes no secondary output fields, so that picker is disabled.
                // The same check appears in OnChangeJoinType.
                if (mivenorCbxJoinType.SelectedIndex == 3)
                {
                    _miveNorTableSecondaryOutput.Enabled = false;
                }
                else
                {
                    _miveNorTableSecondaryOutput.Enabled = true;
                }
                this.mivenorJoincbx.KeyUp += new System.Windows.Forms.KeyEventHandler(Debounce);
            }

            mivenorJoincbx.DroppedDown = false;
        }

        /// <summary>
        /// Backspace does not trigger a search. Other keys filter the table options by
        /// case-sensitive substring of the typed text, and the work runs through Invoke on the
        /// combo's thread.
        /// </summary>
        private void CbxSecondTable_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || this.mivenorJoincbx == null)
            {
                return;
            }
            this.mivenorJoincbx.Invoke(new Action(() =>
            {
                var txt = this.mivenorJoincbx.Text;
                this.mivenorJoincbx.SelectionStart = txt.Length;
                var list = _listCbxSecondaryTable.FindAll(
                    item =>
                    {
                        if (item.Display.Trim().Contains(txt))
                        {
                            return true;
                        }
                        return false;
                    });
                if (list.Count > 0)
                {
                    // SelectedIndexChanged is detached while the DataSource is swapped, so
                    // replacing the items does not rebuild the secondary pickers. The typed text
                    // and caret position are then restored, because rebinding resets them.
                    this.mivenorJoincbx.SelectedIndexChanged -= new EventHandler(this.CbxSecondTable_SelectedIndexChanged);
                    this.mivenorJoincbx.DataSource = list;
                    this.mivenorJoincbx.DroppedDown = true;
                    Cursor.Current = Cursors.Default;
                    this.mivenorJoincbx.SelectedText = null;
                    this.mivenorJoincbx.Text = txt;
                    this.mivenorJoincbx.SelectionStart = txt.Length;
                    this.mivenorJoincbx.SelectionLength = 0;
                    this.SearchTextTmp = txt;
                    this.mivenorJoincbx.SelectedIndexChanged += new EventHandler(this.CbxSecondTable_SelectedIndexChanged);
                }
                else
                {
                    this.mivenorJoincbx.DroppedDown = false;
                    this.mivenorJoincbx.SelectionStart = txt.Length;
                }
            }));
        }

        private void CbxSecondTable_KeyDown(object sender, EventArgs e)
        {
            var text = this.mivenorJoincbx.Text;
            mivenorJoincbx.DroppedDown = false;
        }

        /// <summary>
        /// Clicking the combo clears its text and removes both secondary pickers, so a new search
        /// starts from empty.
        /// </summary>
        private void CbxSecondTable_Click(object sender, EventArgs e)
        {
            this.mivenorJoincbx.Text = "";
            this.pnlSecondaryTable.Controls.Clear();
            this.pnlSecondaryTableOutput.Controls.Clear();
        }

        /// <summary>
        /// Hides the expression-builder tooltip shown through toolTip1 at the combo, if it is
        /// showing.
        /// </summary>
        private void CbxSecondTable_DropDownClosed(object sender, EventArgs e)
        {
            toolTip1.Hide(this.mivenorJoincbx);
        }

        /// <summary>
        /// Switching into or out of fuzzy join (index 6) rebuilds the key pickers, since fuzzy keys
        /// are limited to "C" columns, and resizes the header. Moves between exact-join types skip
        /// that rebuild.
        /// </summary>
        private void OnChangeJoinType()
        {
            int currentSelectedIndexTypeJoin = this.mivenorCbxJoinType.SelectedIndex;
            if(this.oldSelectedIndexTypeJoin == 6 || currentSelectedIndexTypeJoin == 6)
            {
                if(this.oldSelectedIndexTypeJoin != currentSelectedIndexTypeJoin)
                {
                    changeTableColumnKey();
                    this.FuzzyJoinOption_Resized();
                }
                
            }
            this.oldSelectedIndexTypeJoin = currentSelectedIndexTypeJoin;
            // Without a chosen second table (combo index 0), there is no secondary output to
            // enable or disable.
            if (this.mivenorJoincbx.SelectedIndex == 0)
            {
                return;
            }
            // For UNMATCH, the secondary output picker is rebuilt with no selection and then
            // disabled, so ValidateUserInput's check that UNMATCH has no secondary output passes.
            // This is skipped when there are no secondary columns.
            if (this.mivenorCbxJoinType.SelectedIndex == 3)
            {
                if (_columnSecondaryList.Count() > 0)
                {
                    pnlSecondaryTableOutput.Controls.Clear();
                    _miveNorTableSecondaryOutput = new MIVENORTableJoin()
                    {
                        TableName = _tableSecondaryData?.Name,
                        Columnlist = new List<TableColumnInfo>(_columnSecondaryList),
                        LabelName = Languages.Common_SecondaryTableOutputField,
                        CommandOptions = CommandOptions,
                        Dock = DockStyle.Fill
                    };
                    pnlSecondaryTableOutput.Controls.Add(_miveNorTableSecondaryOutput);
                }
                _miveNorTableSecondaryOutput.Enabled = false;
            }
            else
            {
                _miveNorTableSecondaryOutput.Enabled = true;
            } 
        }


        private void viewCalculateCondition_MouseHover(object sender, EventArgs e)
        {
            toolTip1.Show(Languages.ToolTip_ExpressionBuilder, this.viewCalculateCondition);
        }

        private void lblHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true
                ,
                FileName = "https://manage-staging.example/"
            });
        }

        /// <summary>
        /// Sizes the header label panels to their measured text widths and places the
        /// secondary-table combo right after its label, which sits 8 scaled pixels past the primary
        /// table's width.
        /// </summary>
        private void JoinForm_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown even when Load has already closed the form (no second table).
            if (IsDisposed) return;
            panel10.Width = TextRenderer.MeasureText(lblPrimaryTblName.Text, lblPrimaryTblName.Font).Width;
            panel11.Width = TextRenderer.MeasureText(lblPrimaryTableName.Text, lblPrimaryTableName.Font).Width;
            panel12.Location = new Point(panel10.Location.X + this.pnlPrimaryTable.Width + this.panel12.GetPixel(8), panel12.Location.Y);
            panel12.Width = TextRenderer.MeasureText(lblSecondTblName.Text, lblSecondTblName.Font).Width;
            mivenorJoincbx.Location = new Point(panel12.Location.X + panel12.Width , panel12.Location.Y);
            mivenorJoincbx.Width = pnlSecondaryTable.Width - lblSecondTblName.Width;
            this.mivenorJoincbx.ItemHeight = this.mivenorJoincbx.GetPixel(22);
            panel12.Height = this.mivenorJoincbx.Height;
        }

        /// <summary>
        /// Keeps panel2 full width minus 20 scaled pixels and half the client height plus 30. For
        /// example, a client height of 800 gives 430. The secondary label and combo are then
        /// realigned.
        /// </summary>
        private void JoinForm_SizeChanged(object sender, EventArgs e)
        {
            if (isFirstResizeForm)
            {
                return;
            }
            this.SuspendLayout();
            var width = this.ClientSize.Width - this.GetPixel(20);
            var height = this.ClientSize.Height;
            panel2.Width = width;
            panel2.Height = height / 2 + 30;
            panel12.Location = new Point(panel10.Location.X + this.pnlPrimaryTable.Width + panel12.GetPixel(8), panel12.Location.Y);
            panel12.Width = TextRenderer.MeasureText(lblSecondTblName.Text, lblSecondTblName.Font).Width;
            mivenorJoincbx.Location = new Point(panel12.Location.X + panel12.Width , lblSecondTblName.Location.Y);
            mivenorJoincbx.Width = pnlSecondaryTable.Width - lblSecondTblName.Width;

            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// True only if both lists have the same length and each selected FieldName equals the
        /// matching column name wrapped in brackets, in the same position. For example, column "A"
        /// matches selected "[A]".
        /// </summary>
        private bool CompareArrayPosition(List<TableColumnInfo> origin_array, List<TableColumnInfo> selected_array)
        {
            if(origin_array.Count != selected_array.Count)
            {
                return false;
            }
            int ArrayCount = origin_array.Count;
            for(int i=0; i<ArrayCount; i++)
            {
                string origin_item = "[" + origin_array[i].FieldName + "]";
                string select_item = selected_array[i].FieldName;
                if(origin_item != select_item)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the fuzzy or exact layout. Entering fuzzy mode grows the header and the form by
        /// 132 scaled pixels, or 33 fewer for Levenshtein. Leaving it shrinks them by the same
        /// amount, except on the very first call. Both cases then centre the form on the primary
        /// screen.
        /// </summary>
        private void FuzzyJoinOption_Resized()
        {
            if(mivenorCbxJoinType.SelectedIndex == 6)
            {
                this.Text = Languages.FuzzyJoinForm_Title;
                pnlFuzzyOption.Visible = true;
                int changePixelHeight = 0;
                if (cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Dice) {
                    changePixelHeight = this.GetPixel(132);
                } else if (cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Levdistance) { 
                    changePixelHeight = this.GetPixel(132) - 33; // - 33 for remove nGram and txtNGram Label'panel
                }
                pnlHeader.Height = pnlHeader.Height + changePixelHeight;
                // Changing Height raises SizeChanged, which is why isFirstResizeForm blocks that
                // handler until Load's first call here has finished.
                this.Height = this.Height + changePixelHeight;
            } else
            {
                this.Text = Languages.JoinForm_Title;
                if (isFirstLoadForm)
                {
                    isFirstLoadForm = false;
                }
                else {
                    pnlFuzzyOption.Visible = false;
                    int changePixelHeight = 0;
                    if (cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Dice) {
                        changePixelHeight = this.GetPixel(132);
                    } else if (cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Levdistance) {
                        changePixelHeight = this.GetPixel(132) - 33; // - 33 for remove nGram and txtNGram Label'panel
                    }
                    pnlHeader.Height = pnlHeader.Height - changePixelHeight;
                    this.Height = this.Height - changePixelHeight;
                }
                
                panel2.Location = new Point(0, panel8.Bottom + this.GetPixel(10));
                var height = this.ClientSize.Height;
                panel2.Height = height / 2 + 30;
                this.panel1.AutoScroll = false;
            }
            var screen = Screen.PrimaryScreen.WorkingArea;
            // Centres the form in the working area. For example, a working area 1920 wide and a
            // form 1000 wide give X = 460.
            this.Location = new Point((screen.Width - this.Width) / 2, (screen.Height - this.Height) / 2);
        }

        /// <summary>
        /// For exact joins, returns the same list unchanged. For fuzzy joins, it returns a new list
        /// holding only the columns whose DataType is "C", so the key pickers offer nothing else.
        /// </summary>
        private List<TableColumnInfo> getListColumnData(List<TableColumnInfo> _listColumn)
        {
            if(mivenorCbxJoinType.SelectedIndex != 6)
            {
                return _listColumn;
            }
            List<TableColumnInfo> newColumn = new List<TableColumnInfo>();
            for(int i=0; i<_listColumn.Count; i++)
            {
                if(_listColumn[i].DataType.Equals("C"))
                {
                    newColumn.Add(_listColumn[i]);
                }
            }
            return newColumn;
        }

        /// <summary>
        /// Replaces the key pickers with lists filtered for the current join type. The secondary
        /// one is rebuilt only once a second table has been chosen. The output pickers and their
        /// selections are left as they are.
        /// </summary>
        private void changeTableColumnKey()
        {
            pnlPrimaryTable.Controls.Clear();
            _miveNorTablePrimary = new MIVENORTableJoin()
            {
                TableName = _tableData.Name,
                Columnlist = getListColumnData(_columnPrimaryList),
                LabelName = Languages.Common_PrimaryTableKeyField,
                CommandOptions = CommandOptions,
                CommandOptionsFuzzyJoin = CommandOptionsFuzzyJoin,
                Dock = DockStyle.Fill
            };
            pnlPrimaryTable.Controls.Add(_miveNorTablePrimary);

            if (_tableSecondaryData != null)
            {
                pnlSecondaryTable.Controls.Clear();
                _miveNorTableSecondary = new MIVENORTableJoin()
                {
                    TableName = _tableSecondaryData.Name,
                    Columnlist = getListColumnData(_columnSecondaryList),
                    LabelName = Languages.Common_SecondaryTableKeyField,
                    CommandOptions = CommandOptions,
                    CommandOptionsFuzzyJoin = CommandOptionsFuzzyJoin,
                    Dock = DockStyle.Fill
                };
                pnlSecondaryTable.Controls.Add(_miveNorTableSecondary);
            }
        }

        /// <summary>
        /// Same comparison as CompareArrayPosition, but measured against the picker's own
        /// Columnlist, which may already be filtered. A full in-order selection becomes ALLFIELDS;
        /// otherwise the selection is returned as is.
        /// </summary>
        private List<TableColumnInfo> getListFieldSelectJoin(MIVENORTableJoin _tableJoin)
        {
            List<TableColumnInfo> Columnlist = _tableJoin.Columnlist;
            List<TableColumnInfo> selectedColumnlist = _tableJoin.GetSelectedColumn();
            if (Columnlist.Count == selectedColumnlist.Count)
            {
                int ArrayCount = Columnlist.Count;
                for (int i = 0; i < ArrayCount; i++)
                {
                    string origin_item = "[" + Columnlist[i].FieldName + "]";
                    string select_item = selectedColumnlist[i].FieldName;
                    if (origin_item != select_item)
                    {
                        return selectedColumnlist;
                    }
                }
                return _allField;
            }
            return selectedColumnlist;
        }

        /// <summary>
        /// On a real pattern change, clears both value boxes. It then either shows the n-gram row
        /// and grows the panels by 33 pixels (Dice) or hides that row and shrinks them
        /// (Levenshtein). pnlInitSubkey moves by an unscaled 33 pixels while the panel heights use
        /// scaled ones.
        /// </summary>
        private void CbxFuzzyJoinPattern_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(SelectedIndexFuzzyJoinPattern != cbxFuzzyJoinPattern.SelectedIndex)
            {
                txtPercentOrDistance.Clear();
                txtNGram.Clear();
                if (cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Dice)
                {
                    lblPercent.Text = Languages.FuzzyJoin_Label_Threshold;
                    lblPercentNote.Visible = true;
                    pnlNGram.Visible = true;
                    pnlInitSubkey.Location = new Point(pnlInitSubkey.Location.X, pnlInitSubkey.Location.Y + 33);
                    pnlFuzzyOption.Height = pnlFuzzyOption.Height + this.GetPixel(33);
                    pnlHeader.Height = pnlHeader.Height + this.GetPixel(33);
                }
                else if (cbxFuzzyJoinPattern.Text == Languages.FuzzyJoin_Label_Pattern_Fz_Levdistance)
                {
                    lblPercent.Text = Languages.FuzzyJoin_Label_Distance;
                    lblPercentNote.Visible = false;
                    pnlNGram.Visible = false;
                    pnlInitSubkey.Location = new Point(pnlInitSubkey.Location.X, pnlInitSubkey.Location.Y - 33);
                    pnlFuzzyOption.Height = pnlFuzzyOption.Height - this.GetPixel(33);
                    pnlHeader.Height = pnlHeader.Height - this.GetPixel(33);
                }
                
            }
            // Recorded even when the index did not change, so the next call compares against the
            // current selection.
            SelectedIndexFuzzyJoinPattern = cbxFuzzyJoinPattern.SelectedIndex;
        }
    }
}
