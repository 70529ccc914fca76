using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarbeRa.Services.Database;
using GarbeRa.Services.Models.API;
using System.Text.Json;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Constants;
using System.Collections.Concurrent;
using Google.Apis.Drive.v3;
using System.IO;
using GarbeRa.Services.Models;
using System.Data;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService, GarbeRa.Services.Core.IBaseService
    {
        private readonly ITableService _tableService;
        private readonly IImportService _importServices;
        private readonly ILogService _logService;
        private readonly IOpenService _openService;
        private readonly ISummaryService _summaryService;
        private readonly IComplementService _complementService;
        private readonly IKeywordExtractService _keywordExtractService;
        private readonly IDuplicatesService _duplicatesService;
        private readonly ICrossTotalService _crosstabService;
        private readonly IStatisticDataService _statisticDataService;
        private readonly ISortService _sortService;
        private readonly IAppendService _appendService;
        private readonly IEventBusService _eventBusService;
        private readonly IExtractService _extractService;
        private readonly IJoinService _joinService;
        private readonly IExportService _exportService;
        private readonly IFolderExportService _folderExportService;
        private readonly ISampleEvaluationService _sampleEvaluationService;
        private readonly ISampleSizeService _sampleSizeService;
        private readonly IHardwareService _hardWareService;
        private readonly IHandleLogService _handleLogService;
        private readonly IProjectDirectoryService _projectDirectoryService;
        private readonly ISampleService _sampleService;
        private readonly IGroupSumService _groupSumService;
        private readonly ICompileService _compileService;
        private readonly IGapsService _gapsService;
        private readonly IBenfordService _benfordService;
        private readonly IDocumentService _documentService;
        private readonly ISequenceService _sequenceService;
        private readonly IVerifyService _verifyService;
        private readonly IFuzzydupService _fuzzydupService;
        private readonly IGroupExtractService _groupExtractService;
        private readonly ITemplateImportService _templateImportService;
        private readonly IExtractExcelInformationService _extractExcelInformationService;
        private readonly IDeviationService _deviationService;
        private readonly IHistogramService _histogramService;
        private readonly IStratifyService _stratifyService;
        private readonly ITextSplitService _textSplitService;
        private readonly IVStackService _vStackService;
        private readonly IChartService _chartService;
        private readonly ITGDDriveService _driveService;

        private const int MAX_CHARACTERS = 69;
        private FileStream _file;
        private List<FileStream> _files;
        public static string FileName;

        private const string STATUS_EXECUTE_SCRIPT = "success";
        private const string ERROR_EXECUTE_SCRIPT = "error";

        private const string OUTPUT_COMMAND_SCREEN = "Screen";
        private const string OUTPUT_COMMAND_TABLE = "Table";
        private const string OUTPUT_COMMAND_GRAPH = "Graph";
#if false // duplicate of ScriptService.TABLE_FORDER_IN_PROJECT in ScriptService.CommandTypesAndKeywords.cs
        private const string TABLE_FORDER_IN_PROJECT = "04_table";
#endif
        private const string CHART_FORDER_IN_PROJECT = "06_chart";
        private const string OUTPUT_COMMAND_CHART = "Chart";

        /// <summary>
        /// Chart commands (CREATE CHART, CREATE DATA CHART, DEFINE RELATION CHART, REFRESH DATA
        /// CHART) run through the engine in ExecuteMultipleScripts (ScriptService.ExecuteMultipleScripts.cs), which runs
        /// one command: each line of the text (a CREATE DATA CHART and its DEFINE RELATION) runs in
        /// turn, and a failing one throws. The last line's result is returned.
        /// </summary>
        public async Task<string> ExecuteChartUIScript(ExecuteScriptReqModel model, CallbackDelegate callbackExecute = null)
        {
            var result = string.Empty;
            foreach (var line in (model.Command ?? string.Empty).Split('\n').Where(l => !string.IsNullOrWhiteSpace(l)))
            {
                model.Command = line;
                result = await ExecuteMultipleScripts(model, callbackExecute);
            }
            return result;
        }

#if false // another form of ExecuteChartUIScript, written for a call-center runtime (OPT, SaferModeUtil, AssemblyUtils) this project does not hold; the built one runs ExecuteMultipleScripts in ScriptService.ExecuteMultipleScripts.cs
        public async Task<string> ExecuteChartUIScript(ExecuteScriptReqModel model, CallbackDelegate callbackExecute)
        {
            // The callback flag must be set before the IsCallCenter check below, because that
            // check reads the state SetCallback stores for the same file path.
            OPT.SetCallback(AppSettingUtils.CallCenterFilePath, callbackExecute != null);

            // In call-center mode this entry point returns an empty string without running
            // anything. Results in that mode reach the caller through the file written further
            // down, not through the return value.
            if (OPT.IsCallCenter(AppSettingUtils.CallCenterFilePath))
                return string.Empty;

            // Locked safer mode only publishes an event here. Execution still continues
            // afterwards.
            if (SaferModeUtil.IsSaferModePermission() && SaferModeUtil.IsLockedState())
            {
                SaferModeUtil.PublishEvent(_eventBusService, "TCEXECUTOR");
            }

            // Start and end times are kept as local-time strings in the current culture, and that
            // is how they are passed into the log entry.
            var startExecute = DateTime.Now.ToString();
            var result = "";
            var chartType = "";
            var plottingObject = "";

            // This early return is outside the outer try, so the project is not reopened by the
            // finally block when no project path is set.
            if (string.IsNullOrEmpty(AppSettingUtils.LastProjectPath) || string.IsNullOrEmpty(AppSettingUtils.OpeningProject))
            {
                return ExecuteUiScript(startExecute, DateTime.Now.ToString(), null, model.Script, null, ERROR_EXECUTE_SCRIPT, null, null, model.UniqueId);
            }

            // The order and log files are rewritten using the paths the caller sent. This has to
            // happen before those paths are overwritten with the project's own sub-paths a few
            // lines below.
            MIVENORFileUtils.RewriteOrderFile(model.ScriptFilePath, model.UniqueId);
            MIVENORFileUtils.RewriteOrderLogFile(model.ScriptLogFilePath, model.UniqueId);

            try
            {
                try
                {
                    var projectFile = ProjectUtils.GetOpenningProjectFile();
                    // A run is allowed only when the opening project is the same as the last
                    // project and its project file can be read. Otherwise the "ProjectNotOpen"
                    // exception is logged through the generic catch below.
                    if (!AppSettingUtils.OpeningProject.Equals(AppSettingUtils.LastProjectPath) || projectFile == null)
                    {
                        throw new Exception("ProjectNotOpen");
                    }
                    // Output tables are read before the command is parsed, so the command sees the
                    // project's current table list.
                    this._tableService.ReadOutputTable();

                    // The paths and the script are replaced with values resolved from the open
                    // project. Everything after this point works from the project, not from the
                    // request.
                    model.ScriptFilePath = ProjectUtils.GetProjectSubPath(ProjectUtils.FileURIType.ORDER);
                    model.ScriptLogFilePath = ProjectUtils.GetProjectSubPath(ProjectUtils.FileURIType.LOG);
                    model.Script = FileUtils.GetExecutingScriptTDScript(model.Script, model.FileFullPath);
                    model.Ini = IniUtils.ReadDataFromIniFile(ProjectUtils.GetProjectSubPath(ProjectUtils.FileURIType.INI));
                    // The project INI content is expected to be a JSON object. Trailing commas and
                    // differently cased keys are accepted so that hand-edited settings still load.
                    var parameters = JsonSerializer.Deserialize<Dictionary<string, object>>(model.Ini, new JsonSerializerOptions
                    {
                        AllowTrailingCommas = true,
                        PropertyNameCaseInsensitive = true
                    });

                    var command = this.VerifyParseCommand(model);

                    // Execute is found by name through reflection, so this argument list has to
                    // match that method's parameters exactly in count, order and type. A change on
                    // either side fails only at run time.
                    result = GarbeRa.Utils.AssemblyUtils.InvokeMethodByName(command.Command, "Execute", 
                                        new object[] { 
                                            AppSettingUtils.LastProjectPath,
                                            model.FileName,
                                            parameters,
                                            model.Script,
                                            null,
                                            command.ParsedScriptToJson,
                                            model.Ini,
                                            model.FileFullPath,
                                            projectFile.PackageId,
                                            model.ScriptFilePath,
                                            model.ScriptLogFilePath
                                        });
                    // The command name of a chart command begins with the chart UI type and a
                    // space. Removing that prefix leaves only the chart type. For example, with
                    // the prefix "Chart", "Chart Bar" gives "Bar".
                    if (command.UIType == CommonConstants.TYPE_UI_CHART)
                    {
                        chartType = ((string)command.Command).Replace(CommonConstants.TYPE_UI_CHART + " ", "");
                        plottingObject = CommonConstants.TYPE_OBJECT_PLOTTING;
                    }
                    else if (command.UIType == CommonConstants.TYPE_UI_PLOTTING)
                    {
                        chartType = CommonConstants.TYPE_PLOTTING;
                        plottingObject = CommonConstants.TYPE_OBJECT_PLOTTING;
                    }
                    else
                    {
                        chartType = CommonConstants.TYPE_OBJECT_HISTOGRAM;
                        plottingObject = CommonConstants.TYPE_OBJECT_HISTOGRAM;
                    }
                    // The result is sent as three fields joined by '|': the command output, the
                    // chart type and the plotting object. Readers split on this character, so the
                    // field order must stay the same.
                    result = result + "|" + chartType + "|" + plottingObject;
                }
                catch (MIVENORException ex)
                {
                    // Script errors are not thrown to the caller. They are returned as an error
                    // log entry that carries the exception text.
                    return ExecuteUiScript(startExecute, DateTime.Now.ToString(), null, model.Script, ex.ToString(), ERROR_EXECUTE_SCRIPT, null, null, model.UniqueId);
                }
                catch (Exception ex)
                {
                    return ExecuteUiScript(startExecute, DateTime.Now.ToString(), null, model.Script, ex.ToString(), ERROR_EXECUTE_SCRIPT, null, null, model.UniqueId);
                }
                finally
                {
                    // The callback runs on both success and error paths. It runs before the error
                    // results above are returned and before the call-center check below.
                    if (callbackExecute != null)
                    {
                        callbackExecute();
                    }
                }

                // In call-center mode the combined result is appended in Shift-JIS to the file
                // named by the unique id, and the method returns an empty string.
                if (OPT.IsCallCenter(AppSettingUtils.CallCenterFilePath))
                {
                    ArrowUtils.ExportToFile(new List<string> { result }, model.UniqueId, WriteMode.Append, FileEncode.SHIFT_JIS, string.Empty, AppSettingUtils.CallCenterFilePath);
                    return string.Empty;
                }
                else
                {
                    return result;
                }
            }
            finally
            {
                // The project is reopened after every run that gets past the project-path check,
                // including runs that failed, so that the directory view stays in sync.
                this._projectDirectoryService.Open(AppSettingUtils.LastProjectPath);
            }
        }
#endif

        /// <summary>
        /// Kiểm tra nếu đang Mở màn hình xẹp đồ thị của file đang script
        /// </summary>
        private bool IsOpeningThisChartFile(string commandType, string parseScript)
        {
            string projectPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), CHART_FORDER_IN_PROJECT);

            // Cái vừa mở
            string openingPath = AppSettingUtils.OpeningChartFilePath;
            // When no chart screen is open, no command can affect it.
            if (string.IsNullOrEmpty(openingPath))
            {
                return false;
            }

            // Each command type keeps its chart path under a different option, so the parsed
            // script is read with the model that matches the command. Any other command never
            // counts as touching the open chart.
            switch (commandType)
            {
                // DEFINE RELATION CHART / CREATE CHART
                case "DEFINE RELATION CHART":
                case "CREATE CHART":
                    var optionsCreateChart = System.Text.Json.JsonSerializer.Deserialize<CommandOptionsCreateChartModel>(parseScript);
                    // A missing option model or a missing path gives null, which never equals the
                    // non-empty opening path.
                    return string.Equals(optionsCreateChart?.PathChart, openingPath, StringComparison.OrdinalIgnoreCase);

                // REFRESH DATA CHART / CREATE DATA CHART
                case "CREATE DATA CHART":
                case "REFRESH DATA CHART":
                    var optionsImportTableToChart = System.Text.Json.JsonSerializer.Deserialize<CommandOptionsImportTableToChartModel>(parseScript);
                    return string.Equals(optionsImportTableToChart?.OutputPath, openingPath, StringComparison.OrdinalIgnoreCase);

                // RENAME CHART
                case "RENAME CHART":
                    var optionsRename = System.Text.Json.JsonSerializer.Deserialize<CommandOptionsChartFileModel>(parseScript);
                    if (optionsRename == null || string.IsNullOrEmpty(optionsRename.FileName))
                    {
                        return false;
                    }
                    // A rename option holds only a bare file name. The full path is rebuilt from
                    // the chart folder and the ".duckdb" extension. For example, "sales" becomes
                    // C:\p\06_chart\sales.duckdb.
                    string renaminglPath = Path.Combine(projectPath, optionsRename.FileName) + ".duckdb";
                    return string.Equals(renaminglPath, openingPath, StringComparison.OrdinalIgnoreCase);

                // DELETE CHART
                case "DELETE CHART":
                    var optionsDelete = System.Text.Json.JsonSerializer.Deserialize<CommandOptionsListChartFileModel>(parseScript);
                    char separator = Path.DirectorySeparatorChar;
                    // Only the opening path has its separators made uniform. The combined
                    // candidate paths are compared as Path.Combine builds them.
                    string normalizedOpenPath = openingPath.Replace('/', separator).Replace('\\', separator);
                    
                    // Blank entries are skipped. One matching file name is enough to report that
                    // the open chart is affected.
                    if (optionsDelete.FileNames is not null && optionsDelete.FileNames.Where(f => !String.IsNullOrWhiteSpace(f)).Select(f => Path.Combine(projectPath, f)).Any(f => string.Equals(f, normalizedOpenPath, StringComparison.OrdinalIgnoreCase))) 
                    {
                        return true;
                    }
                    // A folder name counts when the opening path lies inside the combined folder
                    // path, so a chart that sits inside a deleted folder matches.
                    if (optionsDelete.FolderNames is not null && optionsDelete.FolderNames.Where(folder => !String.IsNullOrWhiteSpace(folder)).Select(folder => Path.Combine(projectPath, folder)).Any(folder => normalizedOpenPath.StartsWith(folder.TrimEnd(separator) + separator, StringComparison.OrdinalIgnoreCase)))
                    {
                        return true;
                    }
                    
                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// This builds one log entry per executed command. It returns null when there is no parsed
        /// script or when the parsed script deserializes to null.
        /// </summary>
        private LogCommandModel HandleLogCommand(string parseScript, string execResponse, string startExecute, string endExecute)
        {
            if (!string.IsNullOrEmpty(parseScript))
            {
                var parsedScript = JsonSerializer.Deserialize<BaseParsedScript>(parseScript);
                // The execution result can be deeply nested, so the JSON depth limit is raised to
                // 128. An empty result leaves it null, and every handler has to accept that.
                var execResult = !string.IsNullOrEmpty(execResponse)
                    ? JsonSerializer.Deserialize<BaseExecScript>(execResponse, new JsonSerializerOptions { MaxDepth = 128 })
                    : null;
                if (parsedScript != null)
                {
                    LogCommandModel command = new LogCommandModel()
                    {

                        CommandName = parsedScript.Command ?? parsedScript?.ParsedModel?.Command,
                        ScriptStartTime = startExecute,
                        ScriptEndTime = endExecute,
                        Status = STATUS_EXECUTE_SCRIPT,
                    };
                    try
                    {
                        // Unknown command names leave only the name, the times and the status in
                        // the entry. Some handlers take the raw execution string because they read
                        // their own result shape from it.
                        switch (command.CommandName)
                        {
                            // Info data Import
                            case "IMPORT":
                                {
                                    this.GetLogImportCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "IMPORT FOLDER":
                                {
                                    this.GetLogImportFolderCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "EXTRACT EXCELINFO":
                                {
                                    this.GetLogExtractExcelInfoCommand(command, parseScript, execResponse);
                                    break;
                                }
                            case "EXTRACT":
                                {
                                    this.GetLogExtractCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "JOIN":
                                {
                                    this.GetLogJoinCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "COMPILE":
                                {
                                    this.GetLogCompileCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "APPEND":
                                {
                                    this.GetLogAppendCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "DEFINE":
                                {
                                    this.GetLogDefineCommand(command, parseScript, execResult);
                                    break;
                                }

                            // Info data Summarize Group
                            case "SORT":
                                {
                                    this.GetLogSortCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "SUMMARIZE":
                                {
                                    this.GetLogSummarizeCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "CROSSTAB":
                                {
                                    this.GetLogCrossTabCommand(command, parseScript, execResult);
                                    break;
                                }

                            // Export Output
                            case "EXPORT":
                                {
                                    this.GetLogExportCommand(command, parseScript, execResponse);
                                    break;
                                }

                            // Info data graph
                            case "AGE":
                                {
                                    this.GetLogAgeCommand(command, parseScript, execResult);
                                    break;
                                }

                            //Info data Cite
                            case "EVALUATE":
                                {
                                    this.GetLogEvaluateCommand(command, parseScript, execResponse);
                                    break;
                                }
                            case "SAMPLE ON":
                                {
                                    this.GetLogSampleCommand(command, parseScript, execResult);
                                    break;
                                }

                            //Sum
                            case "GROUPSUM":
                                {
                                    this.GetLogGroupSumCommand(command, parseScript, execResult);
                                    break;
                                }

                            //Fill
                            case "COMPLEMENT":
                                {
                                    this.GetLogComplementCommand(command, parseScript, execResult);
                                    break;
                                }

                            //Sequence
                            case "SEQUENCE":
                                {
                                    this.GetLogSequenceCommand(command, parseScript, execResult);
                                    break;
                                }

                            //Gap
                            case "GAPS":
                                {
                                    this.GetLogGapsCommand(command, parseScript, execResult);
                                    break;
                                }
                            //Document
                            case "DOCUMENT":
                                {
                                    this.GetLogDocumentCommand(command, parseScript, execResult);
                                    break;
                                }

                            //FolderExport
                            case "FOLDEREXPORT":
                                {
                                    this.GetLogFolderExportCommand(command, parseScript, execResponse);
                                    break;
                                }

                            //Benford
                            case "BENFORD":
                                {
                                    this.GetLogBenfordCommand(command, parseScript, execResult);
                                    break;
                                }
                            //Duplicates
                            case "DUPLICATES":
                                {
                                    this.GetLogDuplicatesCommand(command, parseScript, execResult);
                                    break;
                                }
                            //Verify
                            case "VERIFY":
                                {
                                    this.GetLogVerifyCommand(command, parseScript, execResult);
                                    break;
                                }
                            //Fuzzydup
                            case "FUZZYDUP":
                                {
                                    this.GetLogFuzzydupCommand(command, parseScript, execResult);
                                    break;
                                }

                            case "FUZZYJOIN":
                                {
                                    this.GetLogFuzzyJoinCommand(command, parseScript, execResult);
                                    break;
                                }
                            //Deviation
                            case "DEVIATION":
                                {
                                    this.GetLogDeviationCommand(command, parseScript, execResult);
                                    break;
                                }

                            //Template Import
                            case "TEMPLATE IMPORT":
                                {
                                    this.GetLogTemplateImportCommand(command, parseScript, execResult);
                                    break;
                                }

                            case "KEYWORDEXTRACT":
                                {
                                    this.GetLogKeywordExtractCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "HISTOGRAM":
                                {
                                    this.GetLogHistogramCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "GROUPEXTRACT":
                                {
                                    this.GetLogGroupExtractCommand(command, parseScript, execResponse);

                                    break;
                                }

                            // STRATIFY
                            case "STRATIFY":
                                {
                                    this.GetLogStratifyCommand(command, parseScript, execResult);
                                    break;
                                }

                            //TextSplit
                            case "TEXTSPLIT":
                                {
                                    this.GetLogTextSplitCommand(command, parseScript, execResult);
                                    break;
                                }

                            //VStack
                            case "VSTACK":
                                {
                                    this.GetLogVStackCommand(command, parseScript, execResult);
                                    break;
                                }

                            // Info data chart
                            case "CREATE DATA CHART":
                            case "REFRESH DATA CHART":
                                {
                                    this.GetLogCreateDataChartCommand(command, parseScript, execResult);
                                    break;
                                }
                            case "DEFINE RELATION CHART":
                                {
                                    this.GetLogDefineRelationChartCommand(command, parseScript, execResult);
                                    break;
                                }

                            case "CREATE CHART":
                                {
                                    this.GetLogCreateChartCommand(command, parseScript, execResult);
                                    break;
                                }
                        }
                    }
                    catch
                    {
                        // Ignore
                    }
                    return command;
                }
            }
            return null;
        }

        /// <summary>
        /// Nothing is filled in unless the import has a source file. In that case the command is
        /// returned unchanged.
        /// </summary>
        private LogCommandModel GetLogImportCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parsedScriptImport = System.Text.Json.JsonSerializer.Deserialize<ParsedScriptImport>(parseScript);

            if (!string.IsNullOrEmpty(parsedScriptImport?.ImportFileSource))
            {
                if (parsedScriptImport != null)
                {
                    command.TargetTableInfo = new TargetTableInfo()
                    {
                        TableName = parsedScriptImport.TableObject?.Name ?? String.Empty,
                        FieldsTable = new List<FieldTable>()
                    };

                    // Target fields come from the schema of the executed result. When there is no
                    // result or no schema, the field list stays empty.
                    if (execResult != null && execResult.ParsedModel?.Table?.Schemas?.Count > 0)
                    {
                        foreach (var schema in execResult.ParsedModel.Table.Schemas)
                        {
                            command.TargetTableInfo.FieldsTable.Add(new FieldTable()
                            {
                                DataType = schema.Type ?? String.Empty,
                                FieldPic = schema.DecimalPointDigits.HasValue ? schema.DecimalPointDigits.ToString() ?? String.Empty : "0",
                                FormatField = schema.DisplayFormat ?? String.Empty,
                                Name = schema.DisplayName ?? String.Empty
                            });
                        }
                    }
                }

                // The file type is taken from the source path. Any type other than XLS, XML, EMAIL
                // or ADB is logged with the CSV parameter layout.
                var typeOfFileImport = this._importServices.GetTypeOfFileImport(parsedScriptImport?.ImportFileSource);
                if (typeOfFileImport == TypeOfFileImport.EXCEL)
                {
                    command.ParameterCommand = new ImportExcelParameterCommand()
                    {
                        SourceFileName = parsedScriptImport?.ImportFileSource ?? string.Empty,
                        WorksheetName = parsedScriptImport?.SheetName ?? string.Empty,
                        ImportStartLine = parsedScriptImport?.Startline ?? 0,
                        IsFirstLineToHeader = parsedScriptImport?.Keeptitle ?? false,
                        TargetFieldsInfo = GetNumberOfFieldTypes((parsedScriptImport != null && parsedScriptImport.IsAllFields) ? 
                                                                    command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList() :
                                                                    parsedScriptImport?.AllFieldsOnType),
                        IsAllChar = (parsedScriptImport != null && parsedScriptImport.IsAllChar) ? true : false
                    };
                }
                else if (typeOfFileImport == TypeOfFileImport.XML)
                {
                    command.ParameterCommand = new ImportXmlParameterCommand()
                    {
                        SourceFileName = parsedScriptImport?.ImportFileSource ?? string.Empty,
                        Encode = parsedScriptImport?.Encode ?? string.Empty,
                        TargetFieldsInfo = GetNumberOfFieldTypes(command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList()),
                        IsAllChar = (parsedScriptImport != null && parsedScriptImport.IsAllChar) ? true : false
                    };
                }
                else if (typeOfFileImport == TypeOfFileImport.EMAIL)
                {
                    command.ParameterCommand = new ImportEmailParameterCommand()
                    {
                        SourceFileName = parsedScriptImport?.ImportFileSource ?? string.Empty,
                        ImportStartLine = parsedScriptImport?.Startline ?? 0,
                        IsFirstLineToHeader = parsedScriptImport?.Keeptitle ?? false,
                        TargetFieldsInfo = GetNumberOfFieldTypes((parsedScriptImport != null && parsedScriptImport.IsAllFields) ?
                                                                    command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList() :
                                                                    parsedScriptImport?.AllFieldsOnType),
                        IsAllChar = (parsedScriptImport != null && parsedScriptImport.IsAllChar) ? true : false
                    };
                }
                else if (typeOfFileImport == TypeOfFileImport.ADB)
                {
                    command.ParameterCommand = new ImportADBParameterCommand()
                    {
                        SourceFileName = parsedScriptImport?.ImportFileSource ?? string.Empty,
                        ImportStartLine = parsedScriptImport?.Startline ?? 0,
                        IsFirstLineToHeader = parsedScriptImport?.Keeptitle ?? false,
                        TargetFieldsInfo = GetNumberOfFieldTypes((parsedScriptImport != null && parsedScriptImport.IsAllFields) ?
                                                                    command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList() :
                                                                    parsedScriptImport?.AllFieldsOnType),
                        IsAllChar = (parsedScriptImport != null && parsedScriptImport.IsAllChar) ? true : false,
                        TableName = parsedScriptImport?.TableName ?? string.Empty,
                        Password = parsedScriptImport?.Password ?? String.Empty,
                    };
                }
                else
                {
                    command.ParameterCommand = new ImportCsvParameterCommand()
                    {
                        SourceFileName = parsedScriptImport?.ImportFileSource ?? string.Empty,
                        Encode = parsedScriptImport?.Encode ?? string.Empty,
                        DelimiterCharacter = parsedScriptImport?.Separator ?? string.Empty,
                        QuotationMarks = parsedScriptImport?.Quotechar ?? string.Empty,
                        ImportStartLine = parsedScriptImport?.Startline ?? 0,
                        IsFirstLineToHeader = parsedScriptImport?.Keeptitle ?? false,
                        TargetFieldsInfo = GetNumberOfFieldTypes((parsedScriptImport != null && parsedScriptImport.IsAllFields) ?
                                                                    command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList() :
                                                                    parsedScriptImport?.AllFieldsOnType),
                        IsAllChar = (parsedScriptImport != null && parsedScriptImport.IsAllChar) ? true : false
                    };
                }
                // The record count is null when there is no execution result.
                command.CountRecordOutput = execResult?.RowCount;
                command.Output = OUTPUT_COMMAND_TABLE;

            }
            return command;
        }
    }
}
