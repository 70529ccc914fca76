/*
 * Runs a script in Nova mode. The text is first rewritten so every table it opens, appends or
 * writes points to a freshly named slot under a NOVA_TEMP folder, with an OPEN plus one-record
 * EXTRACT SAMPLE pair put in front for each opened input that exists in the project. It is then
 * stripped of comments, grouped into multi-line commands and has its DO lines expanded from .scp
 * files. Each command is classified, parsed and executed through APIUtils, with checks before it
 * and a service handler plus a "HandleScriptSuccess" event after it. Run state lives in static
 * AppSettingUtils flags and in a static command list that is cleared at each run.
 */
using System.Data;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Core;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Microsoft.EntityFrameworkCore;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// Only one instance exists, reached through Instance, and the private constructor registers it
    /// on the event bus under "StopScript". The fields below are shared by every run, so two
    /// scripts running at once would share the same command list and table objects.
    /// </summary>
    public class ScriptNovaService : IScriptNovaService, IBaseService
    {
        /// <summary>
        /// Filled on the first read of Instance; the getter has no locking.
        /// </summary>
        private static ScriptNovaService? _instance = null;
        /// <summary>
        /// Each service reference is taken from that service's own singleton when this object is
        /// built. HandleServiceExec uses most of them to finish a command after it has run, and the
        /// table and open services are also used before execution.
        /// </summary>
        private readonly ITableService _tableService = TableService.Instance;
        private readonly IImportService _importServices = ImportService.Instance;
        private readonly IOpenService _openService = OpenService.Instance;
        private readonly ISummaryService _summaryService = SummaryService.Instance;
        private readonly IComplementService _complementService = ComplementService.Instance;
        private readonly IKeywordExtractService _keywordExtractService = KeywordExtractService.Instance;
        private readonly IDuplicatesService _duplicatesService = DuplicatesService.Instance;
        private readonly ICrossTotalService _crosstabService = CrossTotalService.Instance;
        private readonly IStatisticDataService _statisticDataService = StatisticDataService.Instance;
        private readonly ISortService _sortService = SortService.Instance;
        private readonly IAppendService _appendService = AppendService.Instance;
        private readonly IEventBusService _eventBusService = EventBusService.Instance;
        private readonly IExtractService _extractService = ExtractService.Instance;
        private readonly IJoinService _joinService = JoinService.Instance;
        private readonly ISampleService _sampleService = SampleService.Instance;
        private readonly IGroupSumService _groupSumService = GroupSumService.Instance;
        private readonly ICompileService _compileService = CompileService.Instance;
        private readonly IGapsService _gapsService = GapsService.Instance;
        private readonly IBenfordService _benfordService = BenfordService.Instance;
        private readonly ISequenceService _sequenceService = SequenceService.Instance;
        private readonly IVerifyService _verifyService = VerifyService.Instance;
        private readonly IFuzzydupService _fuzzydupService = FuzzydupService.Instance;
        private readonly IGroupExtractService _groupExtractService = GroupExtractService.Instance;
        private readonly ITemplateImportService _templateImportService = TemplateImportService.Instance;
        private readonly IDeviationService _deviationService = DeviationService.Instance;
        private readonly IHistogramService _histogramService = HistogramService.Instance;
        private readonly IStratifyService _stratifyService = StratifyService.Instance;
        private readonly ITextSplitService _textSplitService = TextSplitService.Instance;
        private readonly IVStackService _vStackService = VStackService.Instance;

        private const int MAX_NUMBER_RECORD = 1;
        /// <summary>
        /// Words that may begin a command. ParseScriptToCommands tests a trimmed line with
        /// StartsWith against every entry, while GetCmdProperties needs its combined first token to
        /// equal an entry exactly. For example, "DELETE FIELD amount" yields the token "DELETE
        /// FIELD", which is listed, but "DEFINE RELATION a b" yields "DEFINE RELATION", which is
        /// not, so that line is not taken as the start of a command.
        /// </summary>
        private static readonly string[] OPERATION_KEYWORD = { "DO", "APPEND", "CROSSTAB", "DEFINE", "EXPORT", "FOLDEREXPORT", "EXTRACT", "IMPORT", "JOIN", "SORT", "SUMMARIZE", "OPEN", "SET", "DELETE FIELD", "RENAME FIELD", "DEFINE TYPE FIELD", "CREATE SCRIPT", "CREATE LOG", "CREATE SOURCE", "CREATE TABLE", "CREATE EXPORT", "RENAME SCRIPT", "RENAME LOG", "RENAME SOURCE", "RENAME TABLE", "RENAME EXPORT", "RENAME CHART", "COPY SCRIPT", "COPY LOG", "COPY SOURCE", "COPY TABLE", "COPY EXPORT", "COPY CHART", "PASTE SCRIPT", "PASTE LOG", "PASTE SOURCE", "PASTE TABLE", "PASTE EXPORT", "PASTE CHART", "MOVE SCRIPT", "MOVE LOG", "MOVE SOURCE", "MOVE TABLE", "MOVE EXPORT", "MOVE CHART", "DELETE SCRIPT", "DELETE LOG", "DELETE SOURCE", "DELETE TABLE", "DELETE EXPORT", "DELETE CHART", "IMPORT FOLDER", "AGE", "SIZE", "SAMPLE", "EVALUATE", "GROUPSUM", "COMPLEMENT", "DUPLICATES", "COMPILE", "GAPS", "SEQUENCE", "BENFORD", "VERIFY", "DOCUMENT", "FUZZYDUP", "FUZZYJOIN", "GROUPEXTRACT", "TEMPLATE IMPORT", "DEVIATION", "KEYWORDEXTRACT", "HISTOGRAM", "STRATIFY", "TEXTSPLIT", "VSTACK", "CREATE CHART", "CREATE DATA CHART", "DEFINE RELATION CHART", "REFRESH DATA CHART" };

        /// <summary>
        /// Membership sets the IsCheckSafety flag of each ParsedCmd built by GetCmdProperties. The
        /// match is on the combined first token, so "IMPORT FOLDER" and "TEMPLATE IMPORT" must
        /// appear as whole entries.
        /// </summary>
        private static readonly string[] REQUIRED_CHECK_SAFETY_KEYWORD = { "IMPORT", "JOIN", "SORT", "EXTRACT", "APPEND", "SUMMARIZE", "CROSSTAB", "SORT", "IMPORT FOLDER", "AGE", "SIZE", "SAMPLE", "EVALUATE", "GROUPSUM", "COMPLEMENT", "DUPLICATES",
            "COMPILE", "GAPS", "SEQUENCE", "BENFORD", "VERIFY", "FUZZYDUP", "FUZZYJOIN", "GROUPEXTRACT", "TEMPLATE IMPORT", "DEVIATION","KEYWORDEXTRACT","HISTOGRAM","STRATIFY","TEXTSPLIT","VSTACK"
        };
        /// <summary>
        /// Sets IsRequiredSecondTable on each ParsedCmd; only these three first tokens get it.
        /// </summary>
        private static readonly string[] REQUIRED_SECOND_TABLE_KEYWORD = { "JOIN", "COMPILE", "FUZZYJOIN" };

        private static readonly string[] COMMAND_REQUIRED_RELOAD_NAVIGATOR = { "RENAME LOG", "RENAME TABLE", "RENAME CHART", "MOVE SCRIPT", "MOVE SCRIPT", "MOVE TABLE", "MOVE CHART", "DELETE LOG", "DELETE TABLE", "DELETE SCRIPT", "DELETE CHART" };

        /// <summary>
        /// Cancelled by StopScript when it has been set.
        /// </summary>
        private CancellationTokenSource _source;
        /// <summary>
        /// StopScript closes this stream and every stream in the list below. The list is emptied
        /// afterwards, so a second stop does not close the same streams again.
        /// </summary>
        private FileStream? _file;
        private List<FileStream>? _files;
        /// <summary>
        /// Fallback second-table object used in both request models whenever the caller's model has
        /// no SecondTableObj. It is one object kept for the service's lifetime.
        /// </summary>
        private Table _secondTableObj = new Table();
        /// <summary>
        /// The same list instance is handed to every parse and execute request as ListTableObj.
        /// </summary>
        private List<Table> _listTablesObj = new();
        /// <summary>
        /// Flat, ordered list of the current run's commands, with DO includes expanded in place. It
        /// is static and appended to by GetCommandsinScript at every recursion level, so
        /// ExecuteNovaValidationScript must clear it before each run or the previous run's commands
        /// would execute again.
        /// </summary>
        private static List<ParsedCmd> _allCommandsListTemp = new();

        /// <summary>
        /// Subscribes under the name "StopScript" once, when the singleton is created.
        /// </summary>
        private ScriptNovaService() {
            EventBusService.Instance.Register(this, "StopScript");
        }

        public static ScriptNovaService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScriptNovaService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stops a run from outside. It cancels the token source if one is set, closes the single
        /// stream, then closes and forgets every stream in the list. The argument is not read.
        /// </summary>
        public void StopScript(object obj)
        {
            _source?.Cancel();
            _file?.Close();
            if (_files != null && _files.Count > 0)
            {
                foreach (var f in _files)
                {
                    f.Close();
                }
                _files.Clear();
            }
        }

         /// <summary>
         /// Public entry point, supporting Nova mode only. A request without NovaUuid is rejected
         /// before anything is touched; otherwise ExecuteNovaValidationScript does the work and its
         /// result, the raw JSON of the last executed command, is returned.
         /// </summary>
         public async Task<string> ExecuteScript(ExecuteScriptReqModel model, CallbackDelegate? callbackExecute, int startLine = 0, bool isScript = true, int? endLine = null, bool isIgnoreCommand = false, bool isStepCommand = false, string tabPageName = "", bool isSaveLogDoFirstCommand = true)
         {
             // Nova mode: Execute command by splitting at line level and wrapping with OPEN/EXTRACT sequences
             if (string.IsNullOrEmpty(model.NovaUuid))
             {
                 // Uses the same error code as the command checks further down, with the message
                 // text as its parameter.
                 throw new ServiceException(new MIVENORResError
                 {
                     Detail = "020020-220",
                     ErrorParam = new List<string> { "Nova UUID required." }
                 });
             }

             return await ExecuteNovaValidationScript(model, callbackExecute, startLine, isScript, endLine, tabPageName);
         }

        /// <summary>
        /// Runs the rewritten script command by command and returns the JSON of the last command
        /// executed, or an empty string when none ran. Automatic log saving is off for the whole
        /// run. The finally block restores the previous setting and clears IsRunScript, whether the
        /// run ends normally or by an exception. A ServiceException from any command stops the run;
        /// only the "stop command cpp" message skips to the next command.
        /// </summary>
        private async Task<string> ExecuteNovaValidationScript(ExecuteScriptReqModel model, CallbackDelegate? callbackExecute, int startLine, bool isScript, int? endLine, string tabPageName)
        {
            bool prevIsSaveAutoLogScript = AppSettingUtils.IsSaveAutoLogScript;
            AppSettingUtils.IsSaveAutoLogScript = false;
            string resExec = string.Empty;

            try
            {
                model.Command = await PreprocessNovaScript(model);

                var commands = ParseScriptToCommands(model.Command, startLine, endLine);
                // GetCommandsinScript appends into the static list, so the list is emptied first;
                // without this, commands left over from the previous run would execute again.
                _allCommandsListTemp.Clear();
                // GetCommandsinScript returns the static list itself, and the copy gives the loop
                // its own list.
                List<ParsedCmd> responseParsedCommandList = GetCommandsinScript(commands, tabPageName, startLine, endLine).ToArray().ToList();
                foreach (ParsedCmd cmd in responseParsedCommandList)
                {
                    try
                    {
                        // Continuation lines are appended untrimmed and can keep a carriage return
                        // from CRLF text, so it is removed before the command is sent.
                        if (cmd.Cmd.Contains('\r'))
                        {
                            cmd.Cmd = cmd.Cmd.Replace("\r", "");
                        }
                        // A DO line stays in the list just ahead of the commands expanded from its
                        // file. Only the expanded commands are executed.
                        if (cmd.Cmd.Trim().StartsWith("DO") && cmd.FirstToken == "DO")
                        {
                            continue;
                        }

                        // Reloaded before every command, because an earlier OPEN in the same run
                        // can change PrimaryPathTable. When the path is empty, the model keeps its
                        // previous TableObj.
                        if (!string.IsNullOrEmpty(AppSettingUtils.PrimaryPathTable))
                        {
                            model.TableObj = await _tableService.GetTableByPath(AppSettingUtils.PrimaryPathTable);
                        }

                        // Request used only for the parse step. Table names are the file names of
                        // the current primary and secondary paths without extension.
                        var reqExec = new ExecuteScriptReqModel
                        {
                            Command = cmd.Cmd,
                            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                            TableObj = model.TableObj,
                            Table = Path.GetFileNameWithoutExtension(AppSettingUtils.PrimaryPathTable),
                            SecondTableObj = model.SecondTableObj == null ? _secondTableObj : model.SecondTableObj,
                            SecondTable = Path.GetFileNameWithoutExtension(AppSettingUtils.SecondaryPathTable),
                            DeleteField = model.DeleteField,
                            LanguageSetting = AppSettingUtils.Language,
                            ListTableObj = _listTablesObj,
                            TemplateFormat = model.TemplateFormat == null ? null : model.TemplateFormat,
                            PageChart = model.PageChart,
                            IsNovaMode = model.IsNovaMode
                        };

                        // The command is classified by its leading words. A command GetCommandType
                        // cannot map stops the run with the command text as the error parameter,
                        // even when its first word passed the keyword check in
                        // ParseScriptToCommands.
                        var cpp_cmd_type = GetCommandType(cmd.Cmd);
                        if (cpp_cmd_type == COMMAND_TYPE_CPP.NONE_CMD)
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020020-220",
                                ErrorParam = new List<string>() { cmd.Cmd }
                            });
                        }
                        // The parse response is JSON. BaseParsedScript is read for Command and
                        // OpenMode here, and for the table fields the pre-check needs.
                        string parseScript = await APIUtils.ParseCommand<string>(reqExec, cpp_cmd_type);
                        var dataParsed = JsonSerializer.Deserialize<BaseParsedScript>(parseScript);

                        // Handle a command before execute script (FOR IMPORT REQUEST FILE INFORMATION)
                        List<Table> tableObjs = new List<Table>();
                        // Runs this command's checks before it is executed. For APPEND this fills
                        // tableObjs with the project records of the tables to append, which go
                        // into the execute request as TableObjs. For OPEN it also updates
                        // model.TableObj or model.SecondTableObj.
                        await HandleCommandBeforExecuteScript(parseScript, model, tableObjs, tabPageName);
                        // Executes the command. For OPEN in SECONDARY mode the second table object
                        // is sent as TableObj; otherwise the primary one is sent.
                        string resExecAPI = await APIUtils.ExecuteCommand<string>(new ExecuteScriptReqModel
                        {
                            Command = cmd.Cmd,
                            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                            TableObj = dataParsed.Command == "OPEN" && dataParsed.OpenMode == "SECONDARY" ? model.SecondTableObj : model.TableObj,
                            IndexAddNewField = model.IndexAddNewField,
                            Table = Path.GetFileNameWithoutExtension(AppSettingUtils.PrimaryPathTable),
                            Hdf5Path = AppSettingUtils.PrimaryPathTable,
                            IsEditColumn = model.IsEditColumn,
                            AllHeaderColumn = model.AllHeaderColumn,
                            TableObjs = tableObjs,
                            SecondTableObj = model.SecondTableObj == null ? _secondTableObj : model.SecondTableObj,
                            SecondTable = Path.GetFileNameWithoutExtension(AppSettingUtils.SecondaryPathTable),
                            DeleteField = model.DeleteField,
                            IsUpdateFieldToSaveLog = true,
                            ImportExcelData = model.ImportExcelData,
                            LanguageSetting = AppSettingUtils.Language,
                            IsScript = model.IsScript,
                            MIVENORUserName = AppSettingUtils.UserName ?? "",
                            ListTableObj = _listTablesObj,
                            TemplateFormat = model.TemplateFormat == null ? null : model.TemplateFormat,
                            PageChart = model.PageChart,
                            ParamChart = model.ParamChart == null ? null : model.ParamChart,
                            IsNovaMode = model.IsNovaMode
                        }, cpp_cmd_type);

                        // Overwritten for each command, so the method ends up returning the last
                        // command's result.
                        resExec = resExecAPI;

                        var baseExec = JsonSerializer.Deserialize<BaseExecScript>(resExec);
                        // The service step is chosen by the command name in the execution result,
                        // not by the script text, and an empty name skips it. isLastCommand and
                        // isStepCommand are passed as false, so here HandleServiceExec never opens
                        // a table for OPEN, and every event it posts has NeedOpenTabPage false.
                        if (!string.IsNullOrWhiteSpace(baseExec?.ParsedModel?.Command))
                        {
                            await HandleServiceExec(baseExec.ParsedModel.Command, resExec, false, false, false, cmd);
                        }

                        // Reports success for this command. Line is the editor line, which for
                        // commands taken from a DO file is the line of the DO command.
                        if (callbackExecute != null) await callbackExecute.Invoke(new CallbackExecuteRes { Line = cmd.EditorLineNum, Status = true, Parsed = parseScript, IsStepCommand = false, TotalLine = cmd.TotalLine, CmdScript = cmd.Cmd });
                    }
                    catch (ServiceException se)
                    {
                        // Clears the primary table so the next run starts without one. The
                        // exception is stamped with the failing command and its line number in its
                        // own script (inside the included file for DO commands) and rethrown,
                        // ending the run.
                        AppSettingUtils.PrimaryPathTable = string.Empty;
                        AppSettingUtils.IsRunScript = false;
                        se.MessageError = cmd.Cmd ?? "";
                        se.IndexLineError = cmd.LineNumInCurrentScript;
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Other exceptions fall into three groups. A socket failure, detected by
                        // the inner exception's Source, or the "stop api cpp" message becomes a
                        // generic ServiceException. The "stop command cpp" message skips to the
                        // next command. Anything else clears the primary table and is rethrown
                        // unchanged.
                        AppSettingUtils.IsRunScript = false;
                        if (e.InnerException?.Source != "System.Net.Sockets" && e.Message != "stop api cpp" && e.Message != "stop command cpp")
                        {
                            AppSettingUtils.PrimaryPathTable = string.Empty;
                            throw;
                        }
                        else
                        {
                            if (e.Message == "stop command cpp")
                            {
                                // After a stopped command the loop goes on. IsRunScript is set
                                // again only for script runs, and the finally block clears it at
                                // the end anyway.
                                AppSettingUtils.IsSaveAutoLogScript = false;
                                if (isScript)
                                {
                                    AppSettingUtils.IsRunScript = true;
                                }
                                continue;
                            }
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "999999999999"
                            });
                        }
                    }
                }
            }
            finally
            {
                // Restores the caller's log setting even when a command failed.
                AppSettingUtils.IsSaveAutoLogScript = prevIsSaveAutoLogScript;
                AppSettingUtils.IsRunScript = false;
            }
            return resExec;
        }

        /// <summary>
        /// Asks APIUtils for the Excel preview information of a folder. Returns the list from the
        /// response, or an empty list when the response or its list is null.
        /// </summary>
        public async Task<List<ExcelDetailPreviewModel>> GetDataExtractExcelInfo(string folderPath)
        {
            COMMAND_TYPE_CPP command_type = COMMAND_TYPE_CPP.GET_PREVIEW_EXTRACT_EXCEL_INFO;
            var resExec = await APIUtils.ExecuteApi<string>(new GetPreviewExtractExcelInfoReqModel
            {
                Command = "GET_PREVIEW_EXTRACT_EXCEL_INFO",
                PathFolder = folderPath,
                LanguageSetting = AppSettingUtils.Language,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            }, command_type);
            var dataExcel = new List<ExcelDetailPreviewModel>();
            var resExcel = JsonSerializer.Deserialize<ParsedExecScriptExtractExcelInfoModel>(resExec);
            if (resExcel != null && resExcel.ListExcelInfo != null)
            {
                dataExcel = resExcel.ListExcelInfo;
            }

            return dataExcel;
        }

        /// <summary>
        /// Flattens the commands into _allCommandsListTemp, placing the commands of each DO line's
        /// script file right after that line. Recursion writes into the same static list, so nested
        /// DO files keep their order. The returned list is the static one, which is why the caller
        /// clears it before calling. Any error clears PrimaryPathTable and IsRunScript and is
        /// rethrown, once per recursion level it passes through.
        /// </summary>
        private List<ParsedCmd> GetCommandsinScript(ParsedCmd[] commands, string tabPageName, int startLine, int? endLine = null)
        {
            try
            {
                for (int index = 0; index < commands.Length; index++)
                {
                    int countRepeatScripCmd = 0;
                    if (commands[index].Cmd.Trim().StartsWith("DO") && commands[index].FirstToken == "DO")
                    {
                        string commandValue = string.Empty;
                        // The DO line must split on single spaces into exactly two parts. "DO
                        // clean" passes, while "DO my script.scp", or "DO  clean" with two spaces,
                        // gives three or more parts and is rejected.
                        String[] arrCmd = commands[index].Cmd.Split(" ");
                        if (arrCmd.Length == 2)
                        {
                            commandValue = arrCmd[1];
                        }
                        else
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020020-467",
                            });
                        }
                        // Script files are searched for in the 01_script folder next to the
                        // project file, including subfolders.
                        var scriptFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "01_script");
                        var ext = ".scp";
                        var files = Directory.GetFiles(scriptFolder, "*" + ext, SearchOption.AllDirectories);
                        var extCommandValue = Path.GetExtension(commandValue.Trim());
                        var fileScriptName = Path.GetFileName(commandValue.Trim());
                        // A name without the .scp extension gets it added: "DO clean" and "DO
                        // clean.txt" both look for clean.scp. The extension test ignores case, but
                        // the lookup below compares file names with ==, so "DO clean.SCP" only
                        // finds a file named exactly clean.SCP.
                        if (extCommandValue.ToLower() != ".scp")
                        {
                            fileScriptName = Path.GetFileNameWithoutExtension(commandValue.Trim()) + ".scp";
                        }

                        // Array.Find returns null when no file matches, and File.Exists gives
                        // false for null, which leads to the error below naming the script.
                        var controPath = Array.Find(files, file => Path.GetFileName(file) == fileScriptName);
                        if (File.Exists(controPath))
                        {
                            // Handle circular references
                            if (tabPageName == commands[index].Cmd.Replace("DO", "").Trim())
                            {
                                // Only the top-level call passes tabPageName, and recursive calls
                                // pass an empty string. This check therefore catches a script that
                                // calls the open tab's own name from the top level, and deeper
                                // loops are caught by the repeat count below.
                                throw new ServiceException(new MIVENORResError
                                {
                                    Detail = "020020-429"
                                });
                            }

                            // The included file is parsed from its first line with no end line, so
                            // the caller's startLine and endLine do not limit it.
                            var innerCommands = ParseScriptToCommands(File.ReadAllText(controPath), 0);
                            // Grows by the number of commands parsed from the file itself, not
                            // counting what its own nested DO lines expand to.
                            commands[index].TotalSubCommands += innerCommands.Count();
                            foreach (var cmdInDo in innerCommands)
                            {
                                // Inner commands report the DO line's editor line, so callbacks
                                // point at the DO command in the open script.
                                cmdInDo.EditorLineNum = commands[index].EditorLineNum;
                            }
                            // Counts how many identical DO lines are already in the list, and the
                            // error fires at the third. Trace for a.scp containing "DO a.scp",
                            // called by "DO a.scp": the outer line counts 0 and is added, the
                            // first nested one counts 1 and is added, and the second nested one
                            // counts 2 and throws. Separate calls of the same script in one run
                            // count too.
                            foreach (var allParsedCommand in _allCommandsListTemp)
                            {
                                if (allParsedCommand.Cmd == commands[index].Cmd)
                                {
                                    countRepeatScripCmd += 1;
                                }
                            }

                            if (countRepeatScripCmd > 1)
                            {
                                throw new ServiceException(new MIVENORResError
                                {
                                    Detail = "020020-430"
                                });
                            }

                            // The DO line is added before recursing, so it sits just ahead of its
                            // expanded commands.
                            _allCommandsListTemp.Add(commands[index]);
                            // The return value is not needed, because the recursion appends into
                            // the same static list.
                            GetCommandsinScript(innerCommands, string.Empty, startLine);
                        }
                        else
                        {
                            throw new ServiceException(new MIVENORResError()
                            {
                                Detail = "020020-231",
                                ErrorParam = new List<string>()
                                {commands[index].Cmd.Replace("DO","").Trim()}
                            });
                        }
                        continue;
                    }
                    else
                    {
                        // Non-DO commands are kept in their original order.
                        _allCommandsListTemp.Add(commands[index]);
                    }
                }
                return _allCommandsListTemp;
            }
            catch
            {
                // Reset Symbol PrimaryPathTable if Error
                AppSettingUtils.PrimaryPathTable = string.Empty;
                AppSettingUtils.IsRunScript = false;
                throw;
            }
        }

        /// <summary>
        /// Checks a parsed command before it is executed, using the parser's JSON. A table name,
        /// when present, must not be blank or contain characters from Common.SPECIAL_CHARACTERS.
        /// Then, per command: OPEN loads the opened table's record into the model, IMPORT and
        /// IMPORT FOLDER check that the source file can be opened exclusively, APPEND collects its
        /// inputs' project records into tableObjs, and GROUPEXTRACT limits how many tables it
        /// creates. Other commands pass unchecked.
        /// </summary>
        internal async Task HandleCommandBeforExecuteScript(string parseScript, ExecuteScriptReqModel model, List<Table> tableObjs, string tabPageName = "", bool isScript = false)
        {
            var dataParsed = JsonSerializer.Deserialize<BaseParsedScript>(parseScript);
            if (dataParsed.TableObject != null)
            {
                if (dataParsed.TableObject.Name.Trim().Length == 0)
                {
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "999-999-1003"
                    });
                }

                // Remove trailing .hdf5
                string tableName = dataParsed.TableObject.Name;
                // The test ignores case, so "Sales.HDF5" becomes "Sales".
                if (tableName.ToLower().EndsWith(".hdf5"))
                    tableName = tableName.Substring(0, tableName.Length - 5);

                // Extract base name and check each char
                string baseName = Path.GetFileNameWithoutExtension(tableName);
                // Only the base name is checked, and a backslash is exempt. For "sales.hdf5", the
                // characters of "sales" are tested.
                foreach (var ch in baseName)
                {
                    if (Common.SPECIAL_CHARACTERS.Contains(ch.ToString()) && ch != '\\')
                    {
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "045005-007"
                        });
                    }
                }

            }

            switch (dataParsed.Command)
            {
                case "OPEN":
                    {
                        // OPEN must name a source table.
                        if (string.IsNullOrEmpty(dataParsed.SourceTable))
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "Error.TableNameBlank"
                            });
                        }
                        // HandleOpenTable runs first, and the table name below is read from
                        // AppSettingUtils afterwards. The record loaded is therefore the one for
                        // whatever path that call leaves in PrimaryPathTable or
                        // SecondaryPathTable.
                        _openService.HandleOpenTable(dataParsed, dataParsed.OpenMode);
                        var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
                        if (dataParsed.OpenMode == "PRIMARY")
                        {
                            var tableName = Path.GetFileNameWithoutExtension(AppSettingUtils.PrimaryPathTable);
                            // Loaded without change tracking, together with its schemas and their
                            // computed fields. FirstOrDefaultAsync leaves null when no table has
                            // that name.
                            model.TableObj = await appContext.Tables.AsNoTracking()
                                .Include(t => t.Schemas).ThenInclude(s => s.Computeds)
                                .FirstOrDefaultAsync(t => t.Name == tableName);
                        }
                        else if (dataParsed.OpenMode == "SECONDARY")
                        {
                            var secondTableName = Path.GetFileNameWithoutExtension(AppSettingUtils.SecondaryPathTable);
                            model.SecondTableObj = await appContext.Tables.AsNoTracking()
                                .Include(t => t.Schemas).ThenInclude(s => s.Computeds)
                                .FirstOrDefaultAsync(t => t.Name == secondTableName);
                        }
                        // A mode other than PRIMARY or SECONDARY loads nothing but still disposes
                        // the context.
                        await appContext.DisposeAsync();
                    }
                    break;
                case "IMPORT":
                    {
                        // The parsed JSON must have an integer "startline" property. GetProperty
                        // throws when it is missing and GetInt32 throws when it is not an integer,
                        // and both become the error below. Only the property's presence and type
                        // matter here.
                        var provider = JsonSerializer.Deserialize<System.Text.Json.JsonElement>(parseScript);
                        try
                        {
                            var space = provider.GetProperty("startline").GetInt32();
                        }
                        catch (Exception e)
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020020-036"
                            });
                        }

                        var format = JsonSerializer.Deserialize<CommandOptionsImportModel>(parseScript);
                        try
                        {
                            string filePath = format?.ImportFileSource;
                            // One leading backslash is dropped, but a UNC prefix of two
                            // backslashes is kept. A relative path starting with 05_export is
                            // resolved from the project folder, and any other relative path from
                            // its 03_source folder. For "\data.csv", the file checked is data.csv
                            // inside 03_source.
                            if (filePath.StartsWith("\\") && !filePath.StartsWith("\\\\"))
                            {
                                filePath = filePath.Substring(1);
                            }
                            if (!Path.IsPathRooted(filePath))
                            {
                                if (filePath.StartsWith("05_export"))
                                {
                                    filePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, filePath);
                                }
                                else
                                {
                                    filePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "03_source", filePath);
                                }
                            }

                            // Opening with FileShare.None and closing at once tests that the file
                            // exists and no other handle holds it open. Any exception in this
                            // block, including one from a null source path, becomes the error
                            // naming the source as written in the script.
                            using (File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                            {
                            }
                        }
                        catch (Exception)
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020020-027",
                                ErrorParam = new List<string> { format?.ImportFileSource }
                            });
                        }
                    }
                    break;
                case "IMPORT FOLDER":
                    {
                        var format = JsonSerializer.Deserialize<CommandOptionsImportModel>(parseScript);
                        try
                        {
                            // The check runs whenever BaseFile differs from the empty string,
                            // which includes a null BaseFile.
                            if (format?.BaseFile != string.Empty)
                            {
                                string folderPath = format.FolderSource;
                                // A relative folder starting with 03_source or 05_export is joined
                                // to the project folder. One starting with a backslash, or an
                                // empty one, is appended as text to the 03_source path, so "\jan"
                                // becomes the jan folder inside 03_source. Anything else is joined
                                // under 03_source.
                                if (!Path.IsPathRooted(folderPath))
                                {
                                    if (folderPath.StartsWith("03_source") || folderPath.StartsWith("05_export"))
                                    {
                                        folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, folderPath);
                                    }
                                    else if (folderPath.StartsWith("\\") || folderPath == "")
                                    {
                                        folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "03_source") + folderPath;
                                    }
                                    else
                                    {
                                        folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "03_source", folderPath);
                                    }
                                }

                                // The base file must exist in the resolved folder; it is then
                                // opened exclusively and closed to test that it is free. Only
                                // IOException is turned into the error below, and other exception
                                // types leave this block unchanged.
                                if (!File.Exists(Path.Join(folderPath, format.BaseFile)))
                                {
                                    throw new ServiceException(new MIVENORResError
                                    {
                                        Detail = "020020-004",
                                        ErrorParam = new List<string> { format.BaseFile }
                                    });
                                }

                                using (File.Open(Path.Join(folderPath, format.BaseFile), FileMode.Open, FileAccess.Read, FileShare.None))
                                {
                                }
                            }
                        }
                        catch (IOException e)
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020020-027",
                                ErrorParam = new List<string> { format?.BaseFile }
                            });
                        }
                    }
                    break;
                case "APPEND":
                    {
                        // Each name in TableNameList must match a project table Name exactly.
                        // Found records are added to tableObjs in list order, and the first
                        // missing name stops the command with its file name.
                        var dataParsedAppend = JsonSerializer.Deserialize<ParsedScriptAppend>(parseScript);
                        var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
                        foreach (var item in dataParsedAppend.TableNameList)
                        {
                            var tableToAppend = await appContext.Tables.AsNoTracking()
                                .Include(t => t.Schemas).ThenInclude(s => s.Computeds)
                                .FirstOrDefaultAsync(t => t.Name == item);
                            if (tableToAppend != null)
                            {
                                tableObjs.Add(tableToAppend);
                            }
                            else
                            {
                                throw new ServiceException(new MIVENORResError
                                {
                                    Detail = "020020-024",
                                    ErrorParam = new List<string> { Path.GetFileName(item) }
                                });
                            }
                        }
                        await appContext.DisposeAsync();
                    }
                    break;
                case "GROUPEXTRACT":
                    {
                        var format = JsonSerializer.Deserialize<CommandOptionsGroupExtractModel>(parseScript);
                        // Up to 100 created tables are allowed, and 101 or more is rejected before
                        // execution. A null model passes.
                        if (format != null && format.CountTableCreate > 100)
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020020-045"
                            });
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the whole script file. Any failure, such as a missing file, becomes one fixed
        /// ServiceException, and the original exception is not attached.
        /// </summary>
        public async Task<string> GetScriptContent(string path)
        {
            try
            {
                return await File.ReadAllTextAsync(path);
            }
            catch (Exception e)
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-464"
                });
            }
        }

        public static string RemoveComments(string code)
        {
            StringBuilder sb = new StringBuilder();
            bool inString = false;
            bool inSingleLineComment = false;
            bool inMultiLineComment = false;

            for (int i = 0; i < code.Length; i++)
            {
                char ch = code[i];
                // '\0' stands for the end of input, so a final '/' or '*' never pairs with a
                // character past the end.
                char nextChar = i + 1 < code.Length ? code[i + 1] : '\0';

                if (inSingleLineComment)
                {
                    // The newline that ends a // comment is kept.
                    if (ch == '\n')
                    {
                        inSingleLineComment = false;
                        sb.Append(ch);
                    }
                    continue;
                }
                else if (inMultiLineComment)
                {
                    if (ch == '*' && nextChar == '/')
                    {
                        inMultiLineComment = false;
                        i++;
                    }
                    else if (ch == '\n')
                    {
                        // Newlines inside a block comment are kept to preserve the line count.
                        sb.Append('\n');
                    }
                    continue;
                }
                else if (inString)
                {
                    sb.Append(ch);
                    if (ch == '"')
                    {
                        // A doubled quote stays inside the string, and both characters are copied.
                        if (nextChar == '"')
                        {
                            sb.Append(nextChar);
                            i++;
                        }
                        else
                        {
                            inString = false;
                        }
                    }
                    else if (ch == '\n')
                    {
                        // A string never spans lines; the newline itself was already copied above.
                        inString = false;
                    }
                    continue;
                }

                if (ch == '"')
                {
                    inString = true;
                    sb.Append(ch);
                }
                else if (ch == '/' && nextChar == '/')
                {
                    inSingleLineComment = true;
                    // Skips the second '/', so "///" is still one comment.
                    i++;
                }
                else if (ch == '/' && nextChar == '*')
                {
                    inMultiLineComment = true;
                    i++;
                }
                else
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the command list from script text. Lines are counted from 1 over the comment-free
        /// text, blank lines included. A line whose first token is a known command starts a new
        /// ParsedCmd, and other non-empty lines are appended to the previous command with a
        /// newline, raising its TotalLine. Lines up to startLine are still grouped but never
        /// validated, and only commands starting after startLine (and not after endLine when it is
        /// above zero) are returned.
        /// </summary>
        private static ParsedCmd[] ParseScriptToCommands(string script, int startLine, int? endLine = null)
        {
            string[] Commands = RemoveComments(script).Split("\n");
            var result = new List<ParsedCmd>();
            int EditorLineNum = 0;
            var IsOpenComment = false;
            Dictionary<string, int> commandReloadNavigatorPositions = new Dictionary<string, int>();
            foreach (var cmd in COMMAND_REQUIRED_RELOAD_NAVIGATOR)
            {
                commandReloadNavigatorPositions[cmd] = -1;
            }

            foreach (var c in Commands)
            {
                EditorLineNum += 1;
                var i = c.Trim();
                // GetCmdProperties sees the trimmed line, and both line numbers are set before the
                // blank-line check.
                var cmdProperties = GetCmdProperties(i, IsOpenComment);
                cmdProperties.EditorLineNum = EditorLineNum;
                cmdProperties.LineNumInCurrentScript = EditorLineNum;
                // Blank lines only advance the counter.
                if (string.IsNullOrEmpty(i))
                {
                    continue;
                }
                // The first non-empty line always opens a command, even when its first word is not
                // a keyword, so a script never starts with a continuation. After startLine, such a
                // first line fails the keyword test below.
                if (cmdProperties.IsCommand || result.Count == 0)
                {
                    cmdProperties.EditorLineNum = EditorLineNum;
                    // Prefix test on the trimmed line: any line starting with one of the keywords
                    // passes, such as OPEN "t" or SORT ON x.
                    if (cmdProperties.EditorLineNum > startLine && OPERATION_KEYWORD.Where(c => cmdProperties.Cmd.StartsWith(c)).ToList().Count == 0)
                    {
                        AppSettingUtils.IsRunScript = false;
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "020020-220",
                            ErrorParam = new List<string>() { cmdProperties.Cmd }
                        });
                    }
                    result.Add(cmdProperties);
                }
                else if (!string.IsNullOrEmpty(i))
                {
                    // After startLine, a continuation is accepted only when the previous command's
                    // last line starts with DEFINE, or when the new line or the previous command
                    // contains "IF" anywhere, matching case. Example: after "SORT ON amount", a
                    // line "D" is rejected, while after "DEFINE FIELD x" any line is appended.
                    if (cmdProperties.EditorLineNum > startLine && !result[result.Count - 1].Cmd.Split("\n").Last().StartsWith("DEFINE") && !c.Contains("IF") && !result[result.Count - 1].Cmd.Contains("IF"))
                    {
                        AppSettingUtils.IsRunScript = false;
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "020020-220",
                            ErrorParam = new List<string>() { c }
                        });
                    }
                    // The untrimmed line is appended, so its indentation and any carriage return
                    // stay in Cmd.
                    result[result.Count - 1].TotalLine += 1;
                    result[result.Count - 1].Cmd += "\n" + c;
                }
                if (COMMAND_REQUIRED_RELOAD_NAVIGATOR.Contains(cmdProperties.FirstToken))
                {

                    commandReloadNavigatorPositions[cmdProperties.FirstToken ?? ""] = result.Count - 1;
                }
            }

            return endLine > 0 ? result.Where(s => s.EditorLineNum > startLine && s.EditorLineNum <= endLine).ToArray() : result.Where(s => s.EditorLineNum > startLine).ToArray();
        }

        /// <summary>
        /// Splits the line on single spaces and builds the first token that decides whether the
        /// line starts a command. Several commands are named by two or three words, which are
        /// joined with single spaces. The three flags on the result come from exact membership of
        /// that token in the keyword arrays.
        /// </summary>
        private static ParsedCmd GetCmdProperties(string line, bool isOpenComment)
        {
            string firstToken = string.Empty, secondToken = string.Empty, lastToken = string.Empty;

            if (line.StartsWith("//"))
            {
                firstToken = "//";
            }
            else if (line.StartsWith("/*"))
            {
                firstToken = "/*";
                if (line.EndsWith("*/"))
                {
                    lastToken = "*/";
                }
            }
            else if (isOpenComment && line.Contains("*/"))
            {
                firstToken = "*/";
            }
            else
            {
                firstToken = line.Split(" ")[0];
                if (line.Split(" ").Length > 1)
                {
                    secondToken = line.Split(" ")[1];
                }
            }
            // DELETE, RENAME, CREATE, MOVE and COPY always take the second word: "RENAME TABLE a
            // b" gives "RENAME TABLE", and a bare "MOVE" gives "MOVE " with a trailing space. When
            // the second word is DATA the third is added too, as in "CREATE DATA CHART".
            if (firstToken == "DELETE" || firstToken == "RENAME" || firstToken == "CREATE" || firstToken == "MOVE" || firstToken == "COPY")
            {
                if (secondToken == "DATA")
                {
                    string thirdToken = line.Split(" ")[2];
                    firstToken = firstToken + " " + secondToken + " " + thirdToken;
                }
                else
                {
                    firstToken = firstToken + " " + (line.Split(" ").ToList().Count >= 2 ? line.Split(" ")[1] : string.Empty);
                }
            }
            else if (firstToken == "IMPORT")
            {
                // Only "IMPORT FOLDER" is joined; "IMPORT DELIMITED ..." stays "IMPORT".
                var subListFolder = line.Split(" ").ToList();
                if (subListFolder.Count >= 2)
                {
                    if (subListFolder[1] == "FOLDER")
                    {
                        firstToken = firstToken + " " + subListFolder[1];
                    }
                }
            }
            else if (firstToken == "DEFINE")
            {
                // DEFINE changes only with at least three words: "DEFINE RELATION CHART x" gives
                // "DEFINE RELATION CHART", "DEFINE RELATION a b" gives "DEFINE RELATION", and
                // "DEFINE TYPE FIELD x" stays "DEFINE".
                var subListFolder = line.Split(" ").ToList();
                if (subListFolder.Count >= 3)
                {
                    if (subListFolder[1] == "RELATION")
                    {
                        if (subListFolder[2] == "CHART")
                        {
                            firstToken = firstToken + " " + subListFolder[1] + " " + subListFolder[2];
                        }
                        else
                        {
                            firstToken = firstToken + " " + subListFolder[1];
                        }
                    }
                }
            }
            else if (firstToken == "REFRESH")
            {
                // REFRESH is joined only when the exact words DATA CHART follow it.
                var subListFolder = line.Split(" ").ToList();
                if (subListFolder.Count >= 3)
                {
                    if (subListFolder[1] == "DATA" && subListFolder[2] == "CHART")
                    {
                        firstToken = firstToken + " " + subListFolder[1] + " " + subListFolder[2];
                    }
                }
            }
            return new ParsedCmd
            {
                Cmd = line,
                FirstToken = firstToken,
                SecondToken = secondToken,
                LastToken = lastToken,
                IsCommand = OPERATION_KEYWORD.Contains(firstToken),
                IsCheckSafety = REQUIRED_CHECK_SAFETY_KEYWORD.Contains(firstToken),
                IsRequiredSecondTable = REQUIRED_SECOND_TABLE_KEYWORD.Contains(firstToken)
            };
        }

        /// <summary>
        /// Finishes a command after APIUtils has executed it. The result JSON is deserialized into
        /// the model for the command name the execution reported, passed to the matching service,
        /// and posted as "HandleScriptSuccess" with NeedOpenTabPage. IsRunScript is false while
        /// this runs and true afterwards; if a handler throws, nothing is posted and the flag stays
        /// false. A name without a case here, such as plain "SAMPLE", does nothing.
        /// </summary>
        private async Task HandleServiceExec(string cmd, string exec, bool isLastCommand, bool isStepCommand, bool isScript = false, ParsedCmd? parsedCmd = default)
        {
            // Set IsRunScript again for check when ShowControlDo for IsErrorWhenScriptFlag
            AppSettingUtils.IsRunScript = false;

            object objHandleScriptSuccess = null;
            bool needHandleScriptSuccess = false;

            switch (cmd)
            {
                // Both import kinds share one result model and create the table schema through the
                // import service.
                case "IMPORT":
                case "IMPORT FOLDER":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ImportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _importServices.CreateDataSchemaTable((ImportExecResModel)objHandleScriptSuccess);
                        break;
                    }
                case "OPEN":
                    // Only the last command of a non-step run opens the table. The only caller
                    // passes isLastCommand false, so in Nova runs OPEN never reaches OpenTable or
                    // posts an event.
                    if (!isStepCommand && isLastCommand)
                    {
                        objHandleScriptSuccess = _openService.OpenTable(JsonSerializer.Deserialize<OpenExecResModel>(exec));
                        needHandleScriptSuccess = true;
                    }
                    break;
                case "DEFINE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _tableService.HandleDefineField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "RENAME FIELD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _tableService.HandleRenameField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DELETE FIELD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _tableService.HandleDeleteField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DEFINE TYPE FIELD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _tableService.HandleDefineTypeField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "SUMMARIZE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SummaryExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _summaryService.HandleSummary((SummaryExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "CROSSTAB":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<CrossTotalExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _crosstabService.HandleCrossTotal((CrossTotalExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "SORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SortExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _sortService.HandleSort((SortExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // EXTRACT EXCELINFO, EXPORT, EVALUATE, DOCUMENT and FOLDEREXPORT only deserialize
                // their result for the event, and no service is called for them.
                case "EXTRACT EXCELINFO":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ExtractExcelInformationExecResModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                // Plain and sample extracts share one result model and the same after-extract
                // handler.
                case "EXTRACT":
                case "EXTRACT SAMPLE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ExtractExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _extractService.HandleAfterExecuteExtract((ExtractExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "APPEND":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<AppendExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _appendService.HandleAppend((AppendExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "JOIN":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<JoinExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _joinService.HandleJoin((JoinExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "EXPORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ExportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                // The reported name must be "SAMPLE ON"; a plain "SAMPLE" falls through to the
                // default case.
                case "SAMPLE ON":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SampleExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _sampleService.HandleSample((SampleExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "COMPLEMENT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ComplementExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _complementService.HandleAfterExecuteComplement((ComplementExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "KEYWORDEXTRACT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<KeywordExtractExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _keywordExtractService.HandleAfterExecuteKeywordExtract((KeywordExtractExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DUPLICATES":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DuplicatesExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _duplicatesService.HandleAfterExecuteDuplicates((DuplicatesExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "AGE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<AgeExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _statisticDataService.HandleAge((AgeExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "EVALUATE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SampleEvaluationExecResModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                case "COMPILE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<CompileExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _compileService.HandleCompile((CompileExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "GROUPSUM":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<GroupSumExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _groupSumService.HandleGroupSum((GroupSumExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "GAPS":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<GapsExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                        await _gapsService.HandleGaps((GapsExecuteModel)objHandleScriptSuccess);
                    }
                    break;
                case "SEQUENCE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SequenceExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _sequenceService.HandleSequence((SequenceExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "BENFORD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<BenfordExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                        await _benfordService.HandleBenford((BenfordExecuteModel)objHandleScriptSuccess);
                    }
                    break;
                case "VERIFY":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<VerifyExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _verifyService.HandleVerify((VerifyExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DOCUMENT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DocumentExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                case "FUZZYDUP":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<FuzzydupExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                        await _fuzzydupService.HandleFuzzydup((FuzzydupExecuteModel)objHandleScriptSuccess);
                    }
                    break;
                case "FOLDEREXPORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<FolderExportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                // FUZZYJOIN is finished by the join service, as JOIN is.
                case "FUZZYJOIN":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<FuzzyJoinExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _joinService.HandleFuzzyJoin((FuzzyJoinExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "GROUPEXTRACT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<GroupExtractExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _groupExtractService.HandleGroupExtract((GroupExtractExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // TEMPLATE IMPORT creates its schema through the template import service rather
                // than the import service.
                case "TEMPLATE IMPORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<TemplateImportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _templateImportService.CreateDataSchemaTable((TemplateImportExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DEVIATION":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DeviationExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _deviationService.HandleDeviation((DeviationExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "HISTOGRAM":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<HistogramExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _histogramService.HandleHistogram((HistogramExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "STRATIFY":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<StratifyExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _stratifyService.HandleStratify((StratifyExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "TEXTSPLIT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<TextSplitExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _textSplitService.HandleTextSplit((TextSplitExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "VSTACK":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<VStackExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _vStackService.HandleVStack((VStackExecResModel)objHandleScriptSuccess);
                    }
                    break;
                default:
                    break;
            }

            // Posted only for names with a case that set the flag; the event carries the
            // deserialized result.
            if (needHandleScriptSuccess)
            {
                var baseEvent = new BaseHandleScriptSuccess
                {
                    NeedOpenTabPage = !isStepCommand && isLastCommand,
                    ObjectExec = objHandleScriptSuccess,
                };
                _eventBusService.PostEvent(baseEvent, "HandleScriptSuccess");
            }

            // Set IsRunScript again for check when ShowErrorWhenRunScript
            AppSettingUtils.IsRunScript = true;
        }

        /// <summary>
        /// Maps a command's words, split on spaces with empty entries removed, to the
        /// COMMAND_TYPE_CPP value sent with the parse and execute requests. First words with no
        /// case here, such as SET, DO, PASTE or TEMPLATE, map to NONE_CMD, which the caller
        /// rejects. TEMPLATE_IMPORT is reached only through IMPORT TYPE EXCEL FROM TEMPLATE.
        /// </summary>
        private COMMAND_TYPE_CPP GetCommandType(string cmd)
        {
            List<string> cmdCheckBehaviorSplit = cmd.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            string cmdFirstWord = cmdCheckBehaviorSplit[0];
            COMMAND_TYPE_CPP cpp_cmd_type;

            switch (cmdFirstWord)
            {
                // EXCELINFO or SAMPLE as the second word selects its own type; any other EXTRACT
                // is a plain extract.
                case "EXTRACT":
                    if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "EXCELINFO")
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.EXTRACT_EXCELINFO;
                    }
                    else if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "SAMPLE")
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.EXTRACT_SAMPLE;
                    }
                    else
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.EXTRACT;
                    }
                    break;
                case "OPEN":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.OPEN;
                        break;
                    }
                case "SORT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.SORT;
                        break;
                    }
                case "JOIN":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.JOIN;
                        break;
                    }
                case "SUMMARIZE":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.SUMMARIZE;
                        break;
                    }
                case "APPEND":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.APPEND;
                        break;
                    }
                case "SAMPLE":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.SAMPLE;
                        break;
                    }
                case "CROSSTAB":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.CROSS_TAB;
                        break;
                    }
                case "EVALUATE":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.EVALUATE;
                        break;
                    }
                case "AGE":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.AGE;
                        break;
                    }
                case "DEFINE":
                    {
                        // DEFINE TYPE maps to a type field and DEFINE RELATION CHART to a relation
                        // chart. DEFINE RELATION with any other third word maps to a relation.
                        // Every other DEFINE, including a bare two-word "DEFINE RELATION", is a
                        // field definition.
                        if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "TYPE")
                        {
                            cpp_cmd_type = COMMAND_TYPE_CPP.DEFINE_TYPE_FIELD;
                            break;
                        }
                        else if (cmdCheckBehaviorSplit.Count >= 3 && cmdCheckBehaviorSplit[1] == "RELATION")
                        {
                            if(cmdCheckBehaviorSplit[2] == "CHART")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.DEFINE_RELATION_CHART;
                            }
                            else
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.DEFINE_RELATION;
                            }
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.DEFINE_FIELD;
                        break;
                    }
                case "DELETE":
                    {
                        // Any DELETE whose second word is not FIELD, such as DELETE TABLE x, maps
                        // to DELETE_DIR.
                        if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "FIELD")
                        {
                            cpp_cmd_type = COMMAND_TYPE_CPP.DELETE_FIELD;
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.DELETE_DIR;
                        break;
                    }
                case "EXPORT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.EXPORT;
                        break;
                    }
                case "FOLDEREXPORT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.FOLDER_EXPORT;
                        break;
                    }
                case "COMPLEMENT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.COMPLEMENT;
                        break;
                    }
                case "KEYWORDEXTRACT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.KEYWORD_EXTRACT;
                        break;
                    }
                case "COMPILE":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.COMPILE;
                        break;
                    }
                case "IMPORT":
                    {
                        // IMPORT needs a second word naming the format. For IMPORT FOLDER, the
                        // fourth word chooses EXCEL or DELIMITED, as in IMPORT FOLDER "src" EXCEL
                        // ..., and IMPORT TYPE needs EXCEL FROM TEMPLATE as words three to five.
                        // Words are counted after splitting on spaces, so a folder name containing
                        // spaces moves the format word. A bare IMPORT or an unknown format maps to
                        // NONE_CMD.
                        if (cmdCheckBehaviorSplit.Count >= 2)
                        {
                            if (cmdCheckBehaviorSplit[1] == "DELIMITED")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.IMPORT_CSV;
                            }
                            else if (cmdCheckBehaviorSplit[1] == "EXCEL")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.IMPORT_EXCEL;
                            }
                            else if (cmdCheckBehaviorSplit[1] == "TYPE")
                            {
                                if(cmdCheckBehaviorSplit.Count > 4 && cmdCheckBehaviorSplit[2] == "EXCEL" && cmdCheckBehaviorSplit[3] == "FROM" && cmdCheckBehaviorSplit[4] == "TEMPLATE")
                                    cpp_cmd_type = COMMAND_TYPE_CPP.TEMPLATE_IMPORT;
                                else
                                    cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                            }
                            else if (cmdCheckBehaviorSplit[1] == "FOLDER")
                            {
                                if(cmdCheckBehaviorSplit.Count > 3)
                                {
                                    if(cmdCheckBehaviorSplit[3] == "EXCEL")
                                    {
                                        cpp_cmd_type = COMMAND_TYPE_CPP.IMPORT_FOLDER_EXCEL;
                                    }
                                    else if (cmdCheckBehaviorSplit[3] == "DELIMITED")
                                    {
                                        cpp_cmd_type = COMMAND_TYPE_CPP.IMPORT_FOLDER_CSV;
                                    }
                                    else
                                    {
                                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                                    }
                                }else
                                {
                                    cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                                }
                            }
                            else if (cmdCheckBehaviorSplit[1] == "XML")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.IMPORT_XML;
                            }
                            else if (cmdCheckBehaviorSplit[1] == "ACCESS")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.IMPORT_ACCESS;
                            }
                            else if (cmdCheckBehaviorSplit[1] == "EMAIL")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.IMPORT_EMAIL;
                            }
                            else
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                            }
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                        break;
                    }
                case "GROUPSUM":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.GROUPSUM;
                        break;
                    }
                case "SIZE":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.SAMPLE_SIZE;
                        break;
                    }
                case "CREATE":
                    {
                        // For these kinds, the third word picks the operation: FOLDER creates a
                        // folder, TYPE creates a chart, and anything else creates a file. CREATE
                        // DATA maps to CREATE_DATA_CHART.
                        if (cmdCheckBehaviorSplit.Count >= 3 && cmdCheckBehaviorSplit[1] == "SCRIPT" || cmdCheckBehaviorSplit[1] == "LOG" || cmdCheckBehaviorSplit[1] == "SOURCE" || cmdCheckBehaviorSplit[1] == "TABLE" || cmdCheckBehaviorSplit[1] == "EXPORT" || cmdCheckBehaviorSplit[1] == "CHART")
                        {
                            if (cmdCheckBehaviorSplit[2] == "FOLDER")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.CREATE_FOLDER;
                                break;
                            }
                            else if(cmdCheckBehaviorSplit[2] == "TYPE")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.CREATE_CHART;
                                break;
                            }
                            cpp_cmd_type = COMMAND_TYPE_CPP.CREATE_FILE;
                            break;
                        }
                        else if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "CHART")
                        {
                            cpp_cmd_type = COMMAND_TYPE_CPP.CREATE_CHART;
                            break;
                        }
                        else if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "DATA")
                        {
                            cpp_cmd_type = COMMAND_TYPE_CPP.CREATE_DATA_CHART;
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                        break;
                    }
                case "REFRESH":
                    {
                        // Only the second word DATA is checked here; the word after it is not.
                        if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "DATA")
                        {
                            cpp_cmd_type = COMMAND_TYPE_CPP.REFRESH_DATA_CHART;
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                        break;
                    }
                case "GAPS":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.GAPS;
                        break;
                    }
                case "COPY":
                    {
                        // COPY with FOLDER as the third word copies a folder; otherwise it copies
                        // a file.
                        if (cmdCheckBehaviorSplit.Count >= 3 && cmdCheckBehaviorSplit[1] == "SCRIPT" || cmdCheckBehaviorSplit[1] == "LOG" || cmdCheckBehaviorSplit[1] == "SOURCE" || cmdCheckBehaviorSplit[1] == "TABLE" || cmdCheckBehaviorSplit[1] == "EXPORT" || cmdCheckBehaviorSplit[1] == "CHART")
                        {
                            if (cmdCheckBehaviorSplit[2] == "FOLDER")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.COPY_FOLDER;
                                break;
                            }
                            cpp_cmd_type = COMMAND_TYPE_CPP.COPY_FILE;
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                        break;
                    }
                case "MOVE":
                    {
                        // MOVE with FOLDER as the third word moves a folder; otherwise it moves a
                        // file.
                        if (cmdCheckBehaviorSplit.Count >= 3 && cmdCheckBehaviorSplit[1] == "SCRIPT" || cmdCheckBehaviorSplit[1] == "LOG" || cmdCheckBehaviorSplit[1] == "SOURCE" || cmdCheckBehaviorSplit[1] == "TABLE" || cmdCheckBehaviorSplit[1] == "EXPORT" || cmdCheckBehaviorSplit[1] == "CHART")
                        {
                            if (cmdCheckBehaviorSplit[2] == "FOLDER")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.MOVE_FOLDER;
                                break;
                            }
                            cpp_cmd_type = COMMAND_TYPE_CPP.MOVE_FILE;
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                        break;
                    }
                case "RENAME":
                    {
                        // RENAME FIELD is a field rename. For the file kinds, FOLDER as the third
                        // word renames a folder, and anything else renames a file.
                        if (cmdCheckBehaviorSplit.Count >= 2 && cmdCheckBehaviorSplit[1] == "FIELD")
                        {
                            cpp_cmd_type = COMMAND_TYPE_CPP.RENAME_FIELD;
                            break;
                        }
                        else if (cmdCheckBehaviorSplit.Count >= 3 && cmdCheckBehaviorSplit[1] == "SCRIPT" || cmdCheckBehaviorSplit[1] == "LOG" || cmdCheckBehaviorSplit[1] == "SOURCE" || cmdCheckBehaviorSplit[1] == "TABLE" || cmdCheckBehaviorSplit[1] == "EXPORT" || cmdCheckBehaviorSplit[1] == "CHART")
                        {
                            if (cmdCheckBehaviorSplit[2] == "FOLDER")
                            {
                                cpp_cmd_type = COMMAND_TYPE_CPP.RENAME_FOLDER;
                                break;
                            }
                            cpp_cmd_type = COMMAND_TYPE_CPP.RENAME_FILE;
                            break;
                        }
                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                        break;
                    }
                case "SEQUENCE":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.SEQUENCE;
                        break;
                    }
                case "BENFORD":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.BENFORD;
                        break;
                    }
                case "VERIFY":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.VERIFY;
                        break;
                    }
                case "DOCUMENT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.DOCUMENT;
                        break;
                    }
                case "DUPLICATES":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.DUPLICATES;
                        break;
                    }
                case "FUZZYDUP":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.FUZZYDUP;
                        break;
                    }
                case "FUZZYJOIN":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.FUZZYJOIN;
                        break;
                    }
                case "GROUPEXTRACT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.GROUP_EXTRACT;
                        break;
                    }
                case "DEVIATION":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.DEVIATION;
                        break;
                    }
                case "HISTOGRAM":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.HISTOGRAM;
                        break;
                    }
                case "STRATIFY":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.STRATIFY;
                        break;
                    }
                case "TEXTSPLIT":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.TEXTSPLIT;
                        break;
                    }
                case "VSTACK":
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.VSTACK;
                        break;
                    }
                default:
                    {
                        cpp_cmd_type = COMMAND_TYPE_CPP.NONE_CMD;
                        break;
                    }
            }
            return cpp_cmd_type;
        }

        /// <summary>
        /// Nova preprocessor: redirects every table referenced by the script to a temp table
        /// and prepends an OPEN / one-record EXTRACT sequence for each existing input table.
        /// </summary>
        private async Task<string> PreprocessNovaScript(ExecuteScriptReqModel model)
        {
            var script = model.Command;
            // A blank script is returned unchanged, before the temp folder is created or any
            // mapping is set on the model.
            if (string.IsNullOrWhiteSpace(script))
                return script;

            // Temp tables live in NOVA_TEMP under the application's base directory, a folder
            // shared by every run. It is created if missing, and its path is stored on the model.
            var novaTempFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NOVA_TEMP");
            if (!Directory.Exists(novaTempFolderPath))
            {
                Directory.CreateDirectory(novaTempFolderPath);
            }
            model.NovaTempFolderPath = novaTempFolderPath;

            // All patterns ignore case. They match OPEN with one quoted path; TO, after a word
            // boundary, with one quoted path; APPEND with one or more quoted sources, then TO and
            // a quoted destination; and any quoted text, used to walk the APPEND sources. A
            // matched path cannot contain a double quote.
            var openTableRegex = new Regex("OPEN\\s+\"([^\"]+)\"", RegexOptions.IgnoreCase);
            var toTableRegex = new Regex("\\bTO\\s+\"([^\"]+)\"", RegexOptions.IgnoreCase);
            var appendRegex = new Regex("\\bAPPEND\\s+((?:\"[^\"]+\"\\s*)+)\\s+TO\\s+\"([^\"]+)\"", RegexOptions.IgnoreCase);
            var quotedTablePattern = new Regex("\"([^\"]+)\"", RegexOptions.IgnoreCase);
            // Tables are keyed by the file-name part after NormalizeTableReference, ignoring case,
            // so "Sales.hdf5" and "sales" are the same table and share one temp slot.
            var referencedTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var createdTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var originalPathMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // APPEND sources count as inputs. The first raw path seen for a name is kept for the
            // preload OPEN.
            foreach (Match match in appendRegex.Matches(script))
            {
                var quotedSection = match.Groups[1].Value;
                foreach (Match quoted in quotedTablePattern.Matches(quotedSection))
                {
                    var inputPath = quoted.Groups[1].Value;
                    if (string.IsNullOrWhiteSpace(inputPath))
                    {
                        continue;
                    }
                    var normalized = NormalizeTableReference(inputPath);
                    if (string.IsNullOrWhiteSpace(normalized))
                    {
                        continue;
                    }
                    var fileName = Path.GetFileName(normalized);
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        referencedTables.Add(fileName);
                        if (!originalPathMap.ContainsKey(fileName))
                        {
                            originalPathMap[fileName] = inputPath;
                        }
                    }
                }
            }

            // OPEN targets count as inputs in the same way.
            foreach (Match match in openTableRegex.Matches(script))
            {
                var tablePath = match.Groups[1].Value;
                if (string.IsNullOrWhiteSpace(tablePath))
                {
                    continue;
                }
                var normalized = NormalizeTableReference(tablePath);
                if (string.IsNullOrWhiteSpace(normalized))
                {
                    continue;
                }
                var fileName = Path.GetFileName(normalized);
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    referencedTables.Add(fileName);
                    if (!originalPathMap.ContainsKey(fileName))
                    {
                        originalPathMap[fileName] = tablePath;
                    }
                }
            }

            // TO targets that are tables count as outputs, and the latest raw path for a name
            // replaces earlier ones. The APPEND destination is found here too, because its TO
            // "..." matches this pattern.
            foreach (Match match in toTableRegex.Matches(script))
            {
                var outputPath = match.Groups[1].Value;
                if (IsNonTableOutputTarget(outputPath))
                {
                    continue;
                }

                var normalized = NormalizeTableReference(outputPath);
                if (string.IsNullOrWhiteSpace(normalized))
                {
                    continue;
                }
                var fileName = Path.GetFileName(normalized);
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    createdTables.Add(fileName);
                    originalPathMap[fileName] = outputPath;
                }
            }

            // Only tables the script reads and never writes are preloaded. With OPEN "sales"
            // followed by EXTRACT ... TO "out", sales is preloaded and out is not, and a table
            // that is both opened and written is not preloaded either. Every table read or written
            // gets a slot.
            var tablesNeedingPreload = referencedTables.Except(createdTables, StringComparer.OrdinalIgnoreCase).ToList();
            var allTableRefs = referencedTables.Union(createdTables, StringComparer.OrdinalIgnoreCase);
            var tableMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            model.TableHashMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            model.TableOriginalPathMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var tableRef in allTableRefs)
            {
                // Each table gets a new GUID name. TableHashMapping maps that name back to the
                // table key, and TableOriginalPathMapping maps the full temp path to the path as
                // written in the script, or to the key when none was recorded.
                var uuidHash = BuildNovaTableSlug(tableRef);
                var assignedPath = Path.Combine(novaTempFolderPath, uuidHash);
                tableMap[tableRef] = assignedPath;
                model.TableHashMapping[uuidHash] = tableRef;

                var originalPath = originalPathMap.TryGetValue(tableRef, out var val)
                    ? val
                    : tableRef;
                var normalizedAssignedPath = assignedPath;
                model.TableOriginalPathMapping[normalizedAssignedPath] = originalPath;
            }

            // Pre-load input tables that exist in the project into their temp slots.
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Only table names are used, and each is normalized like the script references, so a
            // project table named "Sales.hdf5" matches a script reference to "sales".
            var projectTables = await appContext.Tables
                .AsNoTracking()
                .Select(t => new { t.Name, t.FileFullPath })
                .ToListAsync();

            var availableProjectTableNames = new HashSet<string>(
                projectTables
                    .Select(t => Path.GetFileName(NormalizeTableReference(t.Name ?? string.Empty)))
                    .Where(t => !string.IsNullOrWhiteSpace(t)),
                StringComparer.OrdinalIgnoreCase);

            var preloadCommands = new StringBuilder();
            foreach (var tableRefToPreload in tablesNeedingPreload)
            {
                // A read table that is not in the project gets no preload, yet its OPEN is still
                // redirected below to a temp path that no preload has filled.
                if (!availableProjectTableNames.Contains(tableRefToPreload))
                {
                    continue;
                }

                var sourcePath = originalPathMap.TryGetValue(tableRefToPreload, out var rawSourcePath) ? rawSourcePath : tableRefToPreload;
                var targetPath = tableMap[tableRefToPreload];
                // The preload OPEN uses the raw path from the script. The EXTRACT SAMPLE copies
                // one record with all fields into the temp path and ends with the OPEN keyword,
                // and a blank line separates each pair.
                preloadCommands.AppendLine($"OPEN \"{sourcePath}\"");
                preloadCommands.AppendLine($"EXTRACT SAMPLE ALLFIELDS NUMRECORD {1} TO \"{targetPath}\" OPEN");
                preloadCommands.AppendLine();
            }

            // Redirects OPEN "x" to x's slot and leaves unknown names as written. The output
            // always uses upper-case OPEN.
            string openReplacement(Match match)
            {
                var path = match.Groups[1].Value;
                var normalized = Path.GetFileName(NormalizeTableReference(path));
                if (!tableMap.TryGetValue(normalized, out var target))
                {
                    return match.Value;
                }
                return $"OPEN \"{target}\"";
            }

            // Works like openReplacement, but non-table targets such as SCREEN, files with other
            // extensions and drive paths are left alone.
            string toReplacement(Match match)
            {
                var path = match.Groups[1].Value;
                if (IsNonTableOutputTarget(path))
                {
                    return match.Value;
                }
                var normalized = Path.GetFileName(NormalizeTableReference(path));
                if (!tableMap.TryGetValue(normalized, out var target))
                {
                    return match.Value;
                }
                return $"TO \"{target}\"";
            }

            // Sources are rewritten one by one. When this runs, the TO replacement has already put
            // the temp path into the destination; its GUID name is not a key of tableMap, so the
            // destination is kept as it is.
            string appendReplacement(Match match)
            {
                var quotedSection = match.Groups[1].Value;
                var destinationPath = match.Groups[2].Value;
                string quotedReplacement(Match tableMatch)
                {
                    var inputPath = tableMatch.Groups[1].Value;
                    var normalized = Path.GetFileName(NormalizeTableReference(inputPath));
                    if (!tableMap.TryGetValue(normalized, out var target))
                    {
                        return tableMatch.Value;
                    }
                    return $"\"{target}\"";
                }

                var transformedSources = quotedTablePattern.Replace(quotedSection, quotedReplacement);
                var destinationNormalized = Path.GetFileName(NormalizeTableReference(destinationPath));
                var destinationTarget = tableMap.TryGetValue(destinationNormalized, out var mapped)
                    ? mapped
                    : destinationPath;
                return $"APPEND {transformedSources} TO \"{destinationTarget}\"";
            }

            // Order matters. OPEN and TO are rewritten before APPEND, and the preload text is
            // added only after all three, so the preload OPEN keeps the project path instead of
            // being redirected to its own empty slot.
            var transformedScript = openTableRegex.Replace(script, openReplacement);
            transformedScript = toTableRegex.Replace(transformedScript, toReplacement);
            transformedScript = appendRegex.Replace(transformedScript, appendReplacement);

            var novaScript = preloadCommands.ToString() + transformedScript;
            return novaScript;
        }

        /// <summary>
        /// Canonical form for table keys: trimmed, forward slashes turned into backslashes, a
        /// trailing .hdf5 removed in any case, and leading backslashes dropped. Example: "
        /// /data/Sales.HDF5" becomes "data\Sales". Blank input gives an empty string, which callers
        /// skip.
        /// </summary>
        private static string NormalizeTableReference(string tableRef)
        {
            if (string.IsNullOrWhiteSpace(tableRef))
            {
                return string.Empty;
            }

            var normalized = tableRef.Trim().Replace("/", "\\");
            if (normalized.EndsWith(".hdf5", StringComparison.OrdinalIgnoreCase))
            {
                normalized = normalized.Substring(0, normalized.Length - 5);
            }

            return normalized.TrimStart('\\');
        }

        /// <summary>
        /// The result does not depend on the table reference. It is a new GUID written as 32
        /// hexadecimal digits without hyphens, different on every call.
        /// </summary>
        private static string BuildNovaTableSlug(string normalizedTableRef)
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// True when a TO target is not a project table: blank; SCREEN, GRAPH or CHART; a drive
        /// path such as "D:/out" once its slashes are turned around; or a name with an extension
        /// other than .hdf5. So "report.xlsx" and "t.v2" are skipped, while "out" and "out.hdf5"
        /// are treated as tables.
        /// </summary>
        private static bool IsNonTableOutputTarget(string target)
        {
            if (string.IsNullOrWhiteSpace(target)) return true;
            var t = target.Trim();
            if (t.Equals("SCREEN", StringComparison.OrdinalIgnoreCase) ||
                t.Equals("GRAPH", StringComparison.OrdinalIgnoreCase) ||
                t.Equals("CHART", StringComparison.OrdinalIgnoreCase))
                return true;
            t = t.Replace("/", "\\");
            if (t.Contains(":\\", StringComparison.Ordinal)) return true;
            var ext = Path.GetExtension(t);
            return !string.IsNullOrWhiteSpace(ext) && !ext.Equals(".hdf5", StringComparison.OrdinalIgnoreCase);
        }
    }
}
