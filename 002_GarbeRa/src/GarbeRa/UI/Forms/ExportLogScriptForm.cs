/*
 * Shows recorded command logs in a dialog, lets the user pick an existing script or a new file,
 * and writes a preview made of a comment header followed by the command text into that script. On
 * Load it fills the script combo box and fills the six comment boxes with input, command-name and
 * output text taken from CommandLogs with regexes, then builds the preview. Edits to the comment
 * boxes restart a 300 ms timer, and its tick rebuilds the preview. Confirm resolves the target
 * path, may prepend chart-removal output, and passes the preview text to
 * IDocumentService.ExportLogDocument. Callers set TextCommandLogs, CommandLogs and
 * IsAddEmptyLineCommand before the form loads, because Load reads them only once.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Utils;
using GarbeRa.UI.Properties;

namespace GarbeRa.UI.Forms
{
    public partial class ExportLogScriptForm : Form
    {
        /// <summary>
        /// When true, the command texts are joined with a blank line between them in lblContentCmd;
        /// otherwise they are joined with a single line break.
        /// </summary>
        public bool IsAddEmptyLineCommand = false;
        /// <summary>
        /// Command texts shown in the dialog. Load may rewrite entries that contain COMPUTED to
        /// normalize their line endings. In the define-field branch, entry i is read alongside
        /// CommandLogs[i], so both lists must stay index-aligned.
        /// </summary>
        public List<string> TextCommandLogs = [];
        /// <summary>
        /// Structured logs used to derive the comment boxes. When this list is empty, Load only
        /// normalizes TextCommandLogs and takes nothing from it.
        /// </summary>
        public List<Log> CommandLogs = [];
        private bool _isDefineField = false;
        /// <summary>
        /// Folder under the project's directory that LoadScriptCombobox scans recursively for
        /// script files.
        /// </summary>
        private const string SCRIPT_FORDER_IN_PROJECT = "01_script";

        /// <summary>
        /// Restarted on every comment edit, so the preview is rebuilt once typing pauses instead of
        /// on every keystroke.
        /// </summary>
        private System.Windows.Forms.Timer? _debounceTimer;
        private const int DebounceInterval = 300;
        /// <summary>
        /// Stays true until a successful confirm. This lets FormClosing ask for confirmation on
        /// user closes but not on the Close call made after a successful export.
        /// </summary>
        private bool _isCloseByUser = true;
        /// <summary>
        /// Preview entries, cleared and rebuilt on every call to
        /// BuildPreviewTextCommandLogsWithComment.
        /// </summary>
        private List<string> _previewTextCommandLogs = [];

        /// <summary>
        /// Line prefix for each comment box, looked up by the box's name string; renaming a box
        /// requires changing its key here as well.
        /// </summary>
        private readonly Dictionary<string, (int Index, string Text)> _indexCommentType = new()
        {
            { "txt_h_cmt", (1, "//H* ") },
            { "txt_n_cmt", (2, "//N* ") },
            { "txt_i_cmt", (3, "//I* ") },
            { "txt_p_cmt", (4, "//P* ") },
            { "txt_o_cmt", (5, "//O* ") },
            { "txt_t_cmt", (6, "//T* ") }
        };
        /// <summary>
        /// Target script path: either the full path from the file selector or a bare file name from
        /// the combo box.
        /// </summary>
        private string _pathScript = string.Empty;

        private readonly IEventBusService _eventBusService = ServiceProvider.GetService<IEventBusService>();

        /// <summary>
        /// InitializeComponent must run first, because every line after it uses controls that it
        /// creates.
        /// </summary>
        public ExportLogScriptForm()
        {
            InitializeComponent();
            _debounceTimer = new System.Windows.Forms.Timer { Interval = DebounceInterval };
            _debounceTimer.Tick += DebounceTimer_Tick;
            txt_h_cmt.TextChanged += TxtComment_TextChanged;
            txt_h_cmt.TextChanged += TxtComment_TextChanged;
            txt_n_cmt.TextChanged += TxtComment_TextChanged;
            txt_i_cmt.TextChanged += TxtComment_TextChanged;
            txt_p_cmt.TextChanged += TxtComment_TextChanged;
            txt_o_cmt.TextChanged += TxtComment_TextChanged;
            txt_t_cmt.TextChanged += TxtComment_TextChanged;
            // In OwnerDrawFixed mode the combo box does not paint its items itself;
            // MIVENORComboBox_DrawItem does it.
            cbxScript.DrawMode = DrawMode.OwnerDrawFixed;
            cbxScript.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxScript.DrawItem += MIVENORComboBox_DrawItem;
            // Switches the file selector into script mode and sets its browse-button text for
            // creating a new script file.
            mivenorFileSelect1.ScriptMode = true;
            mivenorFileSelect1.SetTextBrowser(Languages.Browser_Text_New_File_Scp);
        }

        /// <summary>
        /// Maps a command constant to its localized label wrapped in brackets; for example,
        /// SCREEN_SORT gives "[" + Sort_language + "]". Families of delete, create, move, copy and
        /// rename constants share one label each, and SCREEN_FUZZYJOIN uses the same label as
        /// SCREEN_JOIN. Any unlisted command, including SCREEN_OPEN, leaves resultCommand empty.
        /// </summary>
        private static string GetNameCommand(string command)
        {
            var resultCommand = string.Empty;
            switch (command)
            {
                case AppConstant.SCREEN_IMPORT:
                    resultCommand = Languages.ImportFile_language;
                    break;

                case AppConstant.SCREEN_IMPORT_FOLDER:
                    resultCommand = Languages.ImportFolder_language;
                    break;

                case AppConstant.SCREEN_JOIN:
                    resultCommand = Languages.Join_language;
                    break;

                case AppConstant.SCREEN_SORT:
                    resultCommand = Languages.Sort_language;
                    break;

                case AppConstant.SCREEN_EXTRACTEXCELINFO:
                    resultCommand = Languages.ExtractExcel_language;
                    break;

                case AppConstant.SCREEN_EXTRACT:
                    resultCommand = Languages.Extract_language;
                    break;

                case AppConstant.SCREEN_APPEND:
                    resultCommand = Languages.Append_language;
                    break;

                case AppConstant.SCREEN_DEFINE_FIELD:
                    resultCommand = Languages.Add_New_field_language;
                    break;

                case AppConstant.SCREEN_SUMMARIZE:
                    resultCommand = Languages.Summary_language;
                    break;

                case AppConstant.SCREEN_CROSSTAB:
                    resultCommand = Languages.CrossTab_language;
                    break;

                case AppConstant.SCREEN_EXPORT:
                    resultCommand = Languages.Export_language;
                    break;

                case AppConstant.SCREEN_FOLDEREXPORT:
                    resultCommand = Languages.FolderExport_language;
                    break;

                case AppConstant.SCREEN_AGE:
                    resultCommand = Languages.Age_language;
                    break;

                case AppConstant.SCREEN_EVALUATE:
                    resultCommand = Languages.SampleEvaluation_language;
                    break;

                case AppConstant.SCREEN_SAMPLE:
                    resultCommand = Languages.Sample_language;
                    break;

                case AppConstant.SCREEN_COMPLEMENT:
                    resultCommand = Languages.Complement_language;
                    break;

                case AppConstant.SCREEN_DUPLICATES:
                    resultCommand = Languages.Duplicates_language;
                    break;

                case AppConstant.SCREEN_COMPILE:
                    resultCommand = Languages.Compile_language;
                    break;

                case AppConstant.SCREEN_GROUPSUM:
                    resultCommand = Languages.GroupSum_language;
                    break;

                case AppConstant.SCREEN_GAPS:
                    resultCommand = Languages.Gaps_language;
                    break;

                case AppConstant.SCREEN_SEQUENCE:
                    resultCommand = Languages.Sequence_language;
                    break;

                case AppConstant.SCREEN_BENFORD:
                    resultCommand = Languages.Benford_language;
                    break;

                case AppConstant.SCREEN_VERIFY:
                    resultCommand = Languages.Verify_language;
                    break;

                case AppConstant.SCREEN_DOCUMENT:
                    resultCommand = Languages.Document_language;
                    break;

                case AppConstant.SCREEN_FUZZYDUP:
                    resultCommand = Languages.Fuzzydup_language;
                    break;

                case AppConstant.SCREEN_FUZZYJOIN:
                    resultCommand = Languages.Join_language;
                    break;

                case AppConstant.SCREEN_GROUPEXTRACT:
                    resultCommand = Languages.GroupExtract_language;
                    break;

                case AppConstant.SCREEN_TEMPLATEIMPORT:
                    resultCommand = Languages.TemplateImport_language;
                    break;

                case AppConstant.SCREEN_DEVIATION:
                    resultCommand = Languages.Deviation_language;
                    break;

                case AppConstant.SCREEN_RENAMEFIELD:
                    resultCommand = Languages.RenameField_Languages;
                    break;

                case AppConstant.SCREEN_DEFINETYPEFIELD:
                    resultCommand = Languages.DefineTypeField_Languages;
                    break;

                case AppConstant.SCREEN_KEYWORDEXTRACT:
                    resultCommand = Languages.KeywordExtract_language;
                    break;

                case AppConstant.SCREEN_HISTOGRAM:
                    resultCommand = Languages.Histogram_language;
                    break;

                case AppConstant.SCREEN_STRATIFY:
                    resultCommand = Languages.Stratify_language;
                    break;

                case AppConstant.SCREEN_TEXTSPLIT:
                    resultCommand = Languages.TextSplit_language;
                    break;

                case AppConstant.SCREEN_VSTACK:
                    resultCommand = Languages.VStack_language;
                    break;

                case AppConstant.SCREEN_DELETE_SCRIPT:
                case AppConstant.SCREEN_DELETE_SOURCE:
                case AppConstant.SCREEN_DELETE_EXPORT:
                case AppConstant.SCREEN_DELETE_TABLE:
                case AppConstant.SCREEN_DELETE_LOG:
                    resultCommand = Languages.Common_Delete;
                    break;

                case AppConstant.SCREEN_CREATE_SCRIPT:
                case AppConstant.SCREEN_CREATE_SOURCE:
                case AppConstant.SCREEN_CREATE_EXPORT:
                case AppConstant.SCREEN_CREATE_TABLE:
                case AppConstant.SCREEN_CREATE_LOG:
                    resultCommand = Languages.Button_Create;
                    break;

                case AppConstant.SCREEN_MOVE_LOG:
                case AppConstant.SCREEN_MOVE_TABLE:
                case AppConstant.SCREEN_MOVE_SCRIPT:
                case AppConstant.SCREEN_MOVE_SOURCE:
                case AppConstant.SCREEN_MOVE_EXPORT:
                    resultCommand = Languages.Move_language;
                    break;

                case AppConstant.SCREEN_COPY_LOG:
                case AppConstant.SCREEN_COPY_TABLE:
                case AppConstant.SCREEN_COPY_SCRIPT:
                case AppConstant.SCREEN_COPY_SOURCE:
                case AppConstant.SCREEN_COPY_EXPORT:
                    resultCommand = Languages.Common_Copy;
                    break;

                case AppConstant.SCREEN_RENAME_SCRIPT:
                case AppConstant.SCREEN_RENAME_SOURCE:
                case AppConstant.SCREEN_RENAME_EXPORT:
                case AppConstant.SCREEN_RENAME_TABLE:
                case AppConstant.SCREEN_RENAME_LOG:
                    resultCommand = Languages.ToolTip_EditItem;
                    break;

                case AppConstant.SCREEN_CREATE_DATA_CHART:
                    resultCommand = Languages.CreateDataChart;
                    break;

                case AppConstant.SCREEN_CREATE_CHART:
                    resultCommand = Languages.CreateChart;
                    break;

                case AppConstant.SCREEN_DEFINE_RELATION_CHART:
                    resultCommand = Languages.DefineRealtionsChart;
                    break;

                case AppConstant.SCREEN_REFRESH_DATA_CHART:
                    resultCommand = Languages.RefreshDataChart;
                    break;
            }

            // Empty stays empty, without brackets, so callers can compare the result with
            // string.Empty to skip unknown commands.
            return string.IsNullOrEmpty(resultCommand) ? string.Empty : $"[{resultCommand}]";
        }

        /// <summary>
        /// Fills the combo box, restores the last selected script, derives the comment boxes from
        /// the logs, and shows the command text and the preview.
        /// </summary>
        private void ExportLogScriptForm_Load(object sender, EventArgs e)
        {
            LoadScriptCombobox();
            if (!string.IsNullOrEmpty(AppSettingUtils.SelectFileScript))
            {
                // DocumentService.ExportLogDocument stores the script's full path; the combo box
                // values are file names.
                cbxScript.SelectedValue = Path.GetFileName(AppSettingUtils.SelectFileScript);
            }
            // Comment boxes are derived only when there is command text to export; otherwise only
            // the empty command text and preview are shown.
            if (TextCommandLogs.Count > 0)
            {
                var inputTexts = new List<string>();
                var commands = new List<string>();
                var outputTexts = new List<string>();
                if (CommandLogs != null && CommandLogs.Count > 0)
                {
                    // Counts distinct non-empty commands other than OPEN. For example, OPEN,
                    // EXTRACT, EXTRACT gives 1, so each log is parsed below; OPEN, SORT, JOIN
                    // gives 2, so the per-log parsing is skipped and only the define-field step
                    // runs.
                    var countCommand = CommandLogs
                        .Where(x => !string.IsNullOrEmpty(x.Command) && x.Command != AppConstant.SCREEN_OPEN)
                        .Select(x => x.Command)
                        .Distinct()
                        .ToList().Count;

                    for (var i = 0; i < CommandLogs.Count; i++)
                    {
                        var command = CommandLogs[i].Command;
                        if (countCommand <= 1)
                        {
                            // Output per log: the localized screen text when the body sends its
                            // result to the screen, otherwise the quoted name after TO; for
                            // example, a body ending TO "out.csv" adds out.csv.
                            if (CommandLogs[i].Body.Contains(AppConstant.TO_SCREEN))
                            {
                                outputTexts.Add(Languages.Screen_Text);
                            }
                            else
                            {
                                var fileName = Regex.Match(CommandLogs[i].Body, @"\bTO\s+""([^""]+)""");
                                if (fileName.Success)
                                {
                                    outputTexts.Add(fileName.Groups[1].Value);
                                }
                            }

                            if (command == AppConstant.SCREEN_OPEN)
                            {
                                // For OPEN the first quoted string in the body is taken as the
                                // input.
                                var filenameList = Regex.Match(CommandLogs[i].Body, @"""(.*?)""");
                                if (filenameList.Success)
                                {
                                    inputTexts.Add(filenameList.Groups[1].Value);
                                }
                            }
                            else if (command == AppConstant.SCREEN_IMPORT || command == AppConstant.SCREEN_IMPORT_FOLDER)
                            {
                                // Import input comes from FROM "…" first; if there is none, the
                                // keyword-plus-quoted-string pattern below is tried.
                                var from = Regex.Match(CommandLogs[i].Body, @"\bFROM\s+""([^""]+)""");
                                if (from.Success)
                                {
                                    inputTexts.Add(from.Groups[1].Value);
                                }
                                else
                                {
                                    // Matches any of the link, account, file, download or folder
                                    // keywords followed by a quoted value, ignoring case.
                                    Regex referenceType = new($"(?:{AppConstant.LINK}|{AppConstant.ACCOUNT}|{AppConstant.FILE}|{AppConstant.DOWNLOAD}|{AppConstant.FOLDER})\\s+\"([^\"]+)\"", RegexOptions.IgnoreCase);
                                    var matchesReferenceType = referenceType.Matches(CommandLogs[i].Body);
                                    if (matchesReferenceType.Count > 0)
                                    {
                                        for (var ir = 0; ir < matchesReferenceType.Count; ir++)
                                        {
                                            // The last match is never added, and empty or ","
                                            // values are skipped; with matches A, B, C only A and
                                            // B become inputs.
                                            if (ir < matchesReferenceType.Count - 1 && matchesReferenceType[ir].Success && !string.IsNullOrEmpty(matchesReferenceType[ir].Groups[1].Value) && matchesReferenceType[ir].Groups[1].Value != ",")
                                            {
                                                inputTexts.Add(matchesReferenceType[ir].Groups[1].Value);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (command == AppConstant.SCREEN_APPEND)
                            {
                                // Every quoted string in an APPEND body except the first collected
                                // output becomes an input. Nothing is added while outputTexts is
                                // empty, and outputTexts[0] may come from an earlier log.
                                MatchCollection matchesAppend = Regex.Matches(CommandLogs[i].Body, @"""(.*?)""");
                                foreach (Match match in matchesAppend)
                                {
                                    if (outputTexts.Count > 0 && outputTexts[0] != match.Groups[1].Value)
                                    {
                                        inputTexts.Add(match.Groups[1].Value);
                                    }
                                }
                            }
                            else if (command == AppConstant.SCREEN_EXTRACT)
                            {
                                // An EXTRACT body that starts with the Excel-info keyword takes
                                // its FOLDER value as input. The command is also switched, so the
                                // label added below is the Excel-extract one.
                                if (CommandLogs[i].Body.StartsWith(AppConstant.SCREEN_EXTRACTEXCELINFO))
                                {
                                    var folder = Regex.Match(CommandLogs[i].Body, @"\bFOLDER\s+""([^""]+)""");
                                    if (folder.Success)
                                    {
                                        inputTexts.Add(folder.Groups[1].Value);
                                    }
                                    command = AppConstant.SCREEN_EXTRACTEXCELINFO;
                                }
                            }
                            else if (CommandLogs[i].Body.StartsWith(AppConstant.DELETE) || CommandLogs[i].Body.StartsWith(AppConstant.COPY) || CommandLogs[i].Body.StartsWith(AppConstant.MOVE) || CommandLogs[i].Body.StartsWith(AppConstant.APP_CREATE) || CommandLogs[i].Body.StartsWith(AppConstant.RENAME))
                            {
                                // For delete, copy, move, create and rename bodies, the quoted
                                // FILE or FOLDER value is the input.
                                var from = Regex.Match(CommandLogs[i].Body, @"\b(?:FILE|FOLDER)\s+""([^""]+)""");
                                if (from.Success)
                                {
                                    inputTexts.Add(from.Groups[1].Value);
                                }

                                // The output is the bracketed target after TO, kept with its
                                // brackets, for example [Table1].
                                var to = Regex.Match(CommandLogs[i].Body, @"\bTO\s+(\[[^\]]+\])");
                                if (to.Success)
                                {
                                    outputTexts.Add(to.Groups[1].Value);
                                }
                            }

                            if (CommandLogs[i].Command == AppConstant.SCREEN_REFRESH_DATA_CHART || CommandLogs[i].Command == AppConstant.SCREEN_CREATE_DATA_CHART || CommandLogs[i].Command == AppConstant.SCREEN_CREATE_CHART || CommandLogs[i].Command == AppConstant.SCREEN_DEFINE_RELATION_CHART)
                            {
                                // Chart options are read only when the whole export is this one
                                // log with options. Added and deleted tables are both listed as
                                // inputs.
                                if (CommandLogs.Count == 1 && CommandLogs[i].CommandOptions is not null)
                                {
                                    // CommandOptions holds JSON in the
                                    // CommandOptionsImportTableToChartModel shape.
                                    var chartInfos = JsonSerializer.Deserialize<CommandOptionsImportTableToChartModel>(CommandLogs[i].CommandOptions);
                                    var tables = new List<string>();
                                    if (chartInfos.AddTables != null)
                                    {
                                        if (chartInfos.AddTables?.Count > 0)
                                        {
                                            tables.AddRange(chartInfos.AddTables);
                                        }
                                    }

                                    if (chartInfos.DeleteTables != null)
                                    {
                                        if (chartInfos.DeleteTables?.Count > 0)
                                        {
                                            tables.AddRange(chartInfos.DeleteTables);
                                        }
                                    }
                                    if (tables.Count > 0)
                                    {
                                        // These direct assignments are replaced at the end of Load
                                        // whenever the input, output or command lists are
                                        // non-empty.
                                        txt_i_cmt.Text = string.Join("\r\n", tables);
                                    }

                                    txt_p_cmt.Text = GetNameCommand(command);
                                    txt_o_cmt.Text = chartInfos.OutputPath;
                                }
                            }

                            if (command != string.Empty)
                            {
                                var nameCommand = GetNameCommand(command);
                                // Chart commands are excluded here because their name was already
                                // written to txt_p_cmt above. Repeated commands add repeated
                                // lines; for example, two SORT logs give two lines.
                                if (nameCommand != string.Empty && command != AppConstant.SCREEN_REFRESH_DATA_CHART && command != AppConstant.SCREEN_CREATE_DATA_CHART && command != AppConstant.SCREEN_CREATE_CHART && command != AppConstant.SCREEN_DEFINE_RELATION_CHART)
                                {
                                    commands.Add(nameCommand);
                                }
                            }
                        }

                        // Runs whatever countCommand is, so define-field logs are normalized even
                        // in multi-command exports.
                        if (command == AppConstant.SCREEN_DEFINE_FIELD)
                        {
                            // Only when there is more than one log and the body is computed. The
                            // text is split on any line-break style and rejoined with \r\n, so
                            // mixed endings become uniform.
                            if (CommandLogs.Count > 1 && CommandLogs[i].Body.Contains(AppConstant.COMPUTED))
                            {
                                var lines = TextCommandLogs[i].Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                                TextCommandLogs[i] = string.Join("\r\n", lines);
                                if (countCommand <= 1)
                                {
                                    // In a single-command export, the bracketed FIELD name is
                                    // listed as an output.
                                    var fileName = Regex.Match(TextCommandLogs[i], @"\bFIELD\s+(\[[^\]]+\])");
                                    if (fileName.Success)
                                    {
                                        outputTexts.Add(fileName.Groups[1].Value);
                                    }
                                }
                            }
                        }
                    }
                }
                // Without structured logs there is nothing to parse, so only the line endings of
                // computed texts are normalized.
                if (CommandLogs.Count == 0) 
                {
                    for (var i = 0; i < TextCommandLogs.Count; i++)
                    {
                        if (TextCommandLogs[i].Contains(AppConstant.COMPUTED))
                        {
                            var lines = TextCommandLogs[i].Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                            TextCommandLogs[i] = string.Join("\r\n", lines);
                        }
                    }
                }
                // Scenario and number are carried over from the previous successful confirm, which
                // stores them in AppSettingUtils.
                if (!string.IsNullOrEmpty(AppSettingUtils.AnalysisScenario))
                {
                    txt_h_cmt.Text = AppSettingUtils.AnalysisScenario;
                }
                if (!string.IsNullOrEmpty(AppSettingUtils.AnalysisNumber))
                {
                    txt_n_cmt.Text = AppSettingUtils.AnalysisNumber;
                }
                // Collected lists override anything set earlier, one value per line.
                if (outputTexts.Count > 0)
                {
                    txt_o_cmt.Text = string.Join("\r\n", outputTexts);
                }
                if (inputTexts.Count > 0)
                {
                    txt_i_cmt.Text = string.Join("\r\n", inputTexts);
                }
                if (commands.Count > 0)
                {
                    txt_p_cmt.Text = string.Join("\r\n", commands);
                }
            }
            lblContentCmd.Text = string.Join(IsAddEmptyLineCommand ? "\r\n\r\n" : "\r\n", TextCommandLogs);
            // Built here so the preview is filled when the form appears. The text assignments
            // above also restarted the debounce timer, so one more rebuild follows 300 ms later.
            BuildPreviewTextCommandLogsWithComment();
        }

        /// <summary>
        /// Lists the script files under the project's script folder and its subfolders. Each item
        /// shows the name without its extension, and its value is the file name. Directory.GetFiles
        /// throws if the folder does not exist. Files with the same name in different subfolders
        /// produce duplicate values.
        /// </summary>
        private void LoadScriptCombobox()
        {
            // The extension is compared case-insensitively, so both .SCP and .scp files are
            // included.
            var scpPaths = Directory
                .GetFiles(Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), SCRIPT_FORDER_IN_PROJECT), "*.*", SearchOption.AllDirectories)
                .Where(file => file.EndsWith(AppConstant.APP_EXTENSION_SCP, StringComparison.OrdinalIgnoreCase))
                .ToList();
            var scpFiles = scpPaths
                .Select(file => Path.GetFileName(file))
                .OrderBy(file => file, StringComparer.InvariantCultureIgnoreCase)
                .ToList();
            // Defaults to the most recently written file. With no files, FirstOrDefault gives null
            // and Path.GetFileName returns null, so no default is applied.
            var newestFile = Path.GetFileName(scpPaths.OrderByDescending(File.GetLastWriteTime).FirstOrDefault());

            if (scpFiles.Count > 0)
            {
                var items = new List<KeyValuePair<string, string>>();
                foreach (var file in scpFiles)
                {
                    items.Add(new KeyValuePair<string, string>(Path.GetFileNameWithoutExtension(file), file));
                }
                // With no scripts the DataSource is never set, so the combo box stays empty and
                // SelectedValue stays null.
                cbxScript.DataSource = items;
                cbxScript.DisplayMember = "Key";
                cbxScript.ValueMember = "Value";

                if (!string.IsNullOrEmpty(newestFile))
                {
                    // Load may override this default with the script saved in AppSettingUtils.
                    cbxScript.SelectedValue = newestFile;
                }
            }
        }

        private void ExportLogScriptForm_SizeChanged(object sender, EventArgs e)
        {
            // Runs only when the form has an owner, which is passed to SetWindowState.
            if (Owner != null)
            {
                this.SetWindowState(Owner);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Resolves the target script, exports the preview into it, saves the scenario and number,
        /// and closes. A ServiceException keeps the dialog open and shows its message.
        /// </summary>
        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // A path in the file selector takes priority over the combo box selection.
                if (!string.IsNullOrEmpty(mivenorFileSelect1.FilePath))
                {
                    _pathScript = mivenorFileSelect1.FilePath.ToString();
                    var namePath = Path.GetFileName(_pathScript);
                    // The name is split on SPECIAL_SPACE and rejoined with "_". If the result
                    // differs, the name contains that character and is rejected; for example, a
                    // name with one such space between a and b becomes a_b.
                    string[] resultBlank = namePath.Split(AppConstant.SPECIAL_SPACE, StringSplitOptions.None);
                    var nameWithoutSpecial = string.Join("_", resultBlank);
                    if (nameWithoutSpecial != namePath)
                    {
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "Message_Error_Special_Char",
                            ErrorParam = new List<string> { " " }
                        });
                    }
                }
                else if (cbxScript.SelectedValue != null)
                {
                    // This is a file name only, not a full path.
                    _pathScript = cbxScript.SelectedValue.ToString();
                }
                // Neither the file selector nor the combo box gave a path, so only a warning is
                // shown.
                if (string.IsNullOrEmpty(_pathScript))
                {
                    MessageUtil.ShowErrorMessage(Languages.ExportLog_Warning_Script_File);
                    return;
                }
                var documentService = ServiceProvider.GetService<IDocumentService>();
                // Collects the chart IDs from CREATE_CHART logs whose options carry one. Null logs
                // and null IDs are filtered out, and a null CommandLogs yields an empty list.
                List<string> listChartId = CommandLogs?.Where(x => x?.Command == AppConstant.SCREEN_CREATE_CHART)
                                                    .Select(x => JsonSerializer.Deserialize<AxisChartLog>(x.CommandOptions))
                                                      .Where(x => x?.formatVisualModel?.ChartId != null)
                                                      .Select(x => x.formatVisualModel.ChartId)
                                                      .ToList() ?? new List<string>();
                var content = lblContentPreview.Text;
                var hasRemovedChart = false;
                if (listChartId.Any())
                {
                    // The text returned by RemoveChartByChartIds for the script is placed before
                    // the preview, separated by a newline, and the flag tells ExportLogDocument
                    // that this happened.
                    content = documentService.RemoveChartByChartIds(_pathScript, listChartId) + Environment.NewLine + lblContentPreview.Text;
                    hasRemovedChart = true;
                }
                documentService.ExportLogDocument(_pathScript, content, hasRemovedChart);
                // Close() from code is also reported as UserClosing, so this flag is what stops
                // FormClosing from asking again.
                _isCloseByUser = false;
                // Saved so the next export dialog starts with the same scenario and number.
                AppSettingUtils.AnalysisScenario = txt_h_cmt.Text;
                AppSettingUtils.AnalysisNumber = txt_n_cmt.Text;
                Close();
            }
            catch (ServiceException ex)
            {
                // Service errors are shown to the user while the dialog stays open; other
                // exceptions propagate.
                MessageUtil.ShowErrorMessage(ex.GetMessage());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// On a user close that did not come from a successful confirm, answering No in the prompt
        /// cancels the close.
        /// </summary>
        private void ExportLogScriptForm_FormClosing(object sender, FormClosingEventArgs e)
        {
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

        /// <summary>
        /// Stop followed by Start resets the countdown. For example, five keystrokes 100 ms apart
        /// give one rebuild, 300 ms after the last keystroke.
        /// </summary>
        private void TxtComment_TextChanged(object? sender, EventArgs e)
        {
            _debounceTimer.Stop();
            _debounceTimer.Start();
        }

        private void DebounceTimer_Tick(object? sender, EventArgs e)
        {
            // Stopped first so the timer fires only once per pause.
            _debounceTimer.Stop();
            BuildPreviewTextCommandLogsWithComment();
        }

        /// <summary>
        /// Rebuilds the preview in a fixed H, N, I, P, O, T order. Boxes that are empty or contain
        /// only whitespace are skipped. When any comment is present, the block is wrapped in the
        /// S_SPLASH and E_SPLASH entries, and the command text is always appended last as a single
        /// entry.
        /// </summary>
        private void BuildPreviewTextCommandLogsWithComment()
        {
            lblContentPreview.Clear();
            _previewTextCommandLogs.Clear();
            if (!string.IsNullOrEmpty(txt_h_cmt.Text.Trim()))
            {
                _previewTextCommandLogs.Add(BuildCommentLines(_indexCommentType["txt_h_cmt"].Text, txt_h_cmt.Text));
            }

            if (!string.IsNullOrEmpty(txt_n_cmt.Text.Trim()))
            {
                _previewTextCommandLogs.Add(BuildCommentLines(_indexCommentType["txt_n_cmt"].Text, txt_n_cmt.Text));
            }

            if (!string.IsNullOrEmpty(txt_i_cmt.Text.Trim()))
            {
                _previewTextCommandLogs.Add(BuildCommentLines(_indexCommentType["txt_i_cmt"].Text, txt_i_cmt.Text));
            }

            if (!string.IsNullOrEmpty(txt_p_cmt.Text.Trim()))
            {
                _previewTextCommandLogs.Add(BuildCommentLines(_indexCommentType["txt_p_cmt"].Text, txt_p_cmt.Text));
            }

            if (!string.IsNullOrEmpty(txt_o_cmt.Text.Trim()))
            {
                _previewTextCommandLogs.Add(BuildCommentLines(_indexCommentType["txt_o_cmt"].Text, txt_o_cmt.Text));
            }

            if (!string.IsNullOrEmpty(txt_t_cmt.Text.Trim()))
            {
                _previewTextCommandLogs.Add(BuildCommentLines(_indexCommentType["txt_t_cmt"].Text, txt_t_cmt.Text));
            }

            if (_previewTextCommandLogs.Count > 0)
            {
                _previewTextCommandLogs.Insert(0, AppConstant.S_SPLASH);
                _previewTextCommandLogs.Add(AppConstant.E_SPLASH);
            }

            _previewTextCommandLogs.Add(lblContentCmd.Text);
            foreach (var log in _previewTextCommandLogs)
            {
                // Color is chosen per entry, not per line: an entry starting with "//" is green as
                // a whole, and the command text is black unless it starts with "//".
                var isComment = log.StartsWith("//");
                lblContentPreview.SelectionColor = isComment ? Color.Green : Color.Black;
                lblContentPreview.AppendText(log + Environment.NewLine);
            }
        }

        private string BuildCommentLines(string prefixText, string text)
        {
            // Splits only on \r\n, trims each line, and prefixes it. For example, prefix "//I* "
            // and "a.csv\r\n b.csv " give "//I* a.csv\r\n//I* b.csv"; a blank line becomes the
            // bare prefix.
            var lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None).Select(line => prefixText + line.Trim()).ToArray();
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// Paints each combo item: a light gray background when selected, white otherwise, and
        /// black text in both cases.
        /// </summary>
        private void MIVENORComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw, for example when the list is empty.
            if (e.Index < 0)
            {
                return;
            }
            ComboBox comboBox = sender as ComboBox;

            object text = comboBox.Items[e.Index];
            // GetItemText applies DisplayMember, so items show the script name without its
            // extension.
            string displayText = comboBox.GetItemText(text);
            Color backColor = (e.State & DrawItemState.Selected) != 0 ? Color.LightGray : Color.White;
            Brush textBrush = (e.State & DrawItemState.Selected) != 0 ? Brushes.Black : Brushes.Black;
            // Only the new SolidBrush is disposed; Brushes.Black is a shared system brush.
            using (Brush backgroundBrush = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
            }
            e.Graphics.DrawString(displayText, e.Font, textBrush, e.Bounds);
            e.DrawFocusRectangle();
        }
    }
}
