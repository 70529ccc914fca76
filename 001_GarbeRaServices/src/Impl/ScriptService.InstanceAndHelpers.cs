using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CsvHelper;
using System.Text.Json;
using CsvHelper.Configuration;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

using System.Text;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService, IBaseService
    {
        // Query log from extract excel script
        private LogCommandModel GetLogExtractExcelInfoCommand(LogCommandModel command, string parseScript, string execResponse)
        {
            var parsedModel = JsonSerializer.Deserialize<CommandOptionsExtractExcelInfoModel>(parseScript);
            var dataResult = string.IsNullOrEmpty(execResponse) ? null : JsonSerializer.Deserialize<ExtractExcelInformationExecResModel>(execResponse);
            // Parse JSON 
            var parameterCommand = new ExtractExcelInfoParameterCommand
            {
                FolderInput = parsedModel?.FolderPath,
                SavePath = parsedModel?.FullPathFile
            };

          
            command.ParameterCommand = parameterCommand;
            command.CountRecordOutput = dataResult?.RowCount;

            return command;
        }
        /// <summary>
        /// Builds the STRATIFY log entry. A graph output wins over screen, and screen wins over
        /// table when more than one flag is set.
        /// </summary>
        private LogCommandModel GetLogStratifyCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parsedModel = JsonSerializer.Deserialize<CommandOptionsStratifyModel>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parsedModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // Parse JSON 
            var parameterCommand = new StratifyParameterCommand
            {
                SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
                IsUseIfFilter = !string.IsNullOrEmpty(parsedModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parsedModel?.FilterCondition) ? null : parsedModel.FilterCondition,
                StratifyField = parsedModel?.StratifyField,
                SubtotalField = parsedModel?.SubtotalField,
                Min = parsedModel.Minimum,
                Max = parsedModel.Maximum,
                Interval = parsedModel.Interval,
                Free = parsedModel.Free,
            };
            command.ParameterCommand = parameterCommand;
            // CountRecordHandle is the row count before the filter was applied. CountRecordOutput
            // is the row count the execution returned.
            command.CountRecordHandle = parsedModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            if (parsedModel.ToGraph)
            {
                command.Output = OUTPUT_COMMAND_GRAPH;

            }
            else if (parsedModel.ToScreen)
            {
                command.Output = OUTPUT_COMMAND_SCREEN;
            }
            else
            {
                command.Output = OUTPUT_COMMAND_TABLE;
            }
            return command;
        }

        /// <summary>
        /// Builds the TEXTSPLIT log entry. The output type is always table.
        /// </summary>
        private LogCommandModel GetLogTextSplitCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parsedModel = JsonSerializer.Deserialize<CommandOptionsTextSplitModel>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parsedModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // Parse JSON 
            var parameterCommand = new TextSplitParameterCommand
            {
                SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
                IsUseIfFilter = !string.IsNullOrEmpty(parsedModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parsedModel?.FilterCondition) ? null : parsedModel.FilterCondition,
                SplitField = parsedModel?.SplitField,
                OtherFields = parsedModel?.OtherFields,
                Delimiter = parsedModel.Delimiter,
                AllOtherField = parsedModel.AllOtherFields,
            };
            command.ParameterCommand = parameterCommand;
            command.CountRecordHandle = parsedModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            command.Output = OUTPUT_COMMAND_TABLE;

            return command;
        }
        /// <summary>
        /// Builds the DEFINEVSTACK log entry. The output type is always table.
        /// </summary>
        private LogCommandModel GetLogVStackCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parsedModel = JsonSerializer.Deserialize<CommandOptionsVStackModel>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parsedModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // Parse JSON 
            var parameterCommand = new VStackParameterCommand
            {
                SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
                IsUseIfFilter = !string.IsNullOrEmpty(parsedModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parsedModel?.FilterCondition) ? null : parsedModel.FilterCondition,
                FixedFields = parsedModel?.FixedField,
                AllFixedField = parsedModel.IsAllFixedField,
                StackFields = parsedModel?.StackField,
                AllStackField = parsedModel.IsAllStackField,
                IsExcludeBlanks = parsedModel.IsExcludeBlanks,
            };
            command.ParameterCommand = parameterCommand;
            command.CountRecordHandle = parsedModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            command.Output = OUTPUT_COMMAND_TABLE;

            return command;
        }

        /// <summary>
        /// Builds the IMPORTCHART log entry. The save path is the output folder of the execution
        /// result, or empty when there is none.
        /// </summary>
        private LogCommandModel GetLogCreateDataChartCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parsedModel = JsonSerializer.Deserialize<CommandOptionsImportTableToChartModel>(parseScript);
            // Parse JSON 
            var parameterCommand = new CreateDataRefreshParameterCommand
            {
                SavePath = execResult?.ParsedModel?.OutputDir ?? string.Empty,
                AddTables = parsedModel?.AddTables,
                DeleteTables = parsedModel?.DeleteTables,
            };
            command.ParameterCommand = parameterCommand;
            command.Output = OUTPUT_COMMAND_CHART;

            return command;
        }

        private LogCommandModel GetLogDefineRelationChartCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parsedModel = JsonSerializer.Deserialize<DefineRelationChartModel>(parseScript);
            // Parse JSON 
            var parameterCommand = new DefineRelationChartParameterCommand
            {
                SavePath = execResult?.ParsedModel?.OutputDir ?? string.Empty,
                Relationship = parsedModel?.Relationship,
            };
            command.ParameterCommand = parameterCommand;
            command.Output = OUTPUT_COMMAND_CHART;

            return command;
        }

        /// <summary>
        /// Builds the CHART log entry by copying all chart settings. No execution result is used.
        /// </summary>
        private LogCommandModel GetLogCreateChartCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parsedModel = JsonSerializer.Deserialize<CommandOptionsChartModel>(parseScript);
            // Parse JSON 
            var parameterCommand = new CreateChartParameterCommand
            {
                ChartType = parsedModel?.ChartType,
                XAxisFields = parsedModel?.XAxisFields,
                YAxisFields = parsedModel?.YAxisFields,
                CategoryAxisFields = parsedModel?.CategoryAxisFields,
                ColumnAxisFields = parsedModel?.ColumnAxisFields,
                ColumnLegendAxisFields = parsedModel?.ColumnLegendAxisFields,
                ColumnYAxisFields = parsedModel?.ColumnYAxisFields,
                DetailAxisFields = parsedModel?.DetailAxisFields,
                FieldAxisFields = parsedModel?.FieldAxisFields,
                LegendAxisFields = parsedModel?.LegendAxisFields,
                LineYAxisFields = parsedModel?.LineYAxisFields,
                ValueAxisFields = parsedModel?.ValueAxisFields,
                OutputPath = parsedModel?.OutputPath,
                Tabpage = parsedModel?.Tabpage,
                XAxisRotate = parsedModel?.XAxisRotate,
                YAxisRotate = parsedModel?.YAxisRotate,
                SecondaryYAxisRotate = parsedModel?.SecondaryYAxisRotate,
                DataLabel = parsedModel?.DataLabel,
                DataLabelType = parsedModel?.DataLabelType,
                LegendPosition = parsedModel?.LegendPosition,
                TitlePosition = parsedModel?.TitlePosition,
                TitleText = parsedModel?.TitleText,
                ChartWidth = parsedModel?.ChartWidth,
                ChartHeight = parsedModel?.ChartHeight,
                ChartX = parsedModel?.ChartX,
                ChartY = parsedModel?.ChartY,
                SlicerStyle = parsedModel?.SlicerStyle,
                DefaultJson = parsedModel?.DefaultJson,
                ChartId = parsedModel?.ChartId,
                AxisXValueMin = parsedModel?.AxisXValueMin,
                AxisXValueMax = parsedModel?.AxisXValueMax,
                AxisYValueMin = parsedModel?.AxisYValueMin,
                AxisYValueMax = parsedModel?.AxisYValueMax,
                SecondaryAxisYValueMin = parsedModel?.SecondaryAxisYValueMin,
                SecondaryAxisYValueMax = parsedModel?.SecondaryAxisYValueMax,
            };
            command.ParameterCommand = parameterCommand;
            command.Output = OUTPUT_COMMAND_CHART;

            return command;
        }


        /// <summary>
        /// The service is a singleton and registers itself on the event bus under "StopScript", so
        /// stop requests reach StopScript.
        /// </summary>
        private ScriptService()
        {
            EventBusService.Instance.RegisterSingleton(this, "StopScript");
        }

        /// <summary>
        /// Closes the current file and every tracked file, then empties the list so a later stop
        /// does not close them again.
        /// </summary>
        public void StopScript(object obj)
        {
            _file?.Close();
            if (_files != null && _files.Count > 0)
            {
                foreach (var file in _files)
                {
                    file.Close();
                }
                _files.Clear();
            }
        }

        /// <summary>
        /// The instance is created lazily on first access. There is no lock, so the first access
        /// should happen on a single thread.
        /// </summary>
        public static ScriptService Instance
        {
            get
            {
                _instance ??= new ScriptService();
                return _instance;
            }
        }

        private int _stepCommandStartLine = -1;
        private int _stepCommandNextLine = -1;
        private Table _secondTableObj = new Table();
        private List<Table> _listTablesObj = new List<Table>();
        private string _lastExecutedScriptName = string.Empty;


#if false // duplicate of ScriptService.ExecuteScript in ScriptService.ExecuteScript.cs (the fuller one, run by the engine)
        /// <summary>
        /// Runs every command from the given script files in order. It writes one log record,
        /// reports progress after each command, and stops early when step mode reaches the next
        /// step line. LOAD commands are skipped.
        /// </summary>
        public async Task<string> ExecuteScript(ExecuteScriptReqModel model, CallbackDelegate callbackExecute,
            int startLine = 0, bool isScript = true, int? endLine = null, bool isIgnoreCommand = false,
            bool isStepCommand = false, string tabPageName = "", bool isSaveLogDoFirstCommand = true)
        {
            var commandList = new List<ParsedCmd>();
            foreach (var scriptFile in model.ListFileScript)
            {
                var content = File.ReadAllText(scriptFile);
                var commands = ParseScriptToCommands(content, startLine, endLine, callbackExecute, isScript);
                var allCommandInScript = GetCommandsinScript(commands, tabPageName, startLine, endLine, null, callbackExecute);
                allCommandInScript.RemoveAll(x => x.Cmd.Trim().StartsWith("DO"));
                foreach (var command in commands.Where(command => !command.Cmd.Trim().StartsWith("LOAD")))
                {
                    command.IsScript = isScript;
                    command.IsIgnoreCommand = isIgnoreCommand;
                    command.IsStepCommand = isStepCommand;
                    commandList.Add(command);
                }
            }

            var listTableObjs = await _tableService.GetListTableObjectInProject();
            var log = new Log
            {
                ExecutionDateTime = DateTime.Now,
                ProjectName = model.ProjectName,
                ProjectPath = model.ProjectInfo,
                Status = "In Progress",
                TgyFileName = model.TgyFileName,
                IsCheckErrorRecord = 0,
                FileName = string.Empty,
            };
            ParsedCmd? dititleCommand = null;
            var isFirstCommand = true;

            for (var index = 0; index < commandList.Count; index++)
            {
                var commandInScript = commandList[index];
                // Outside step mode, the next-step marker is left as it is. In step mode, it is
                // reset for each command and then worked out again below.
                _stepCommandNextLine = commandInScript.IsStepCommand ? -1 : _stepCommandNextLine;
                if (commandInScript.IsStepCommand)
                {
                    // In step mode, the first command seen fixes the start line. The first command
                    // on a different line becomes the next step line. Every command from that line
                    // on is removed, so only the current step runs.
                    if (_stepCommandStartLine == -1 && _stepCommandNextLine == -1)
                    {
                        _stepCommandStartLine = commandInScript.LineNumInCurrentScript;
                    }
                    else if (_stepCommandStartLine != commandInScript.LineNumInCurrentScript && _stepCommandNextLine == -1)
                    {
                        _stepCommandNextLine = commandInScript.LineNumInCurrentScript;
                        // The loop ends here. The removed commands, including this one, do not run
                        // in this call.
                        commandList.RemoveAll(command => command.LineNumInCurrentScript >= _stepCommandNextLine);
                        break;
                    }
                }
                else
                {
                    // A command outside step mode clears the start line, so a later step run
                    // starts fresh.
                    _stepCommandStartLine = -1;
                }

                //ADD FILE NAME TO COMMAND TO CHECK COLUMN
                if (index < commandList.Count - 1)
                    commandList[index + 1].FileName = commandInScript.FileName;
                // Assign value of last executed script
                _lastExecutedScriptName = commandInScript.FileName;

                var commandIsRunScript = commandInScript.IsScript;
                var warningResults = new List<ExecResultModel>();
                log.ScriptCommand = _lastExecutedScriptName;
                // The chart table state is reset per command, because the chart branches fill
                // these fields and the after-execute handler reads them.
                _secondTableObj = null;
                _listTablesObj = new List<Table>();
                // A run with no end line is a full run. Only a full run writes the final log
                // update below.
                log.IsExecuteTotal = endLine == null ? 1 : 0;
                // Only the first command creates the log record. Later commands are checked
                // against the log service's direct-command rule instead.
                if (isFirstCommand)
                {
                    log.FileName = commandInScript.FileName;
                    if (isSaveLogDoFirstCommand) await _logService.AddLog(log);
                    dititleCommand = commandInScript;
                    isFirstCommand = false;
                }
                else
                {
                    dititleCommand = _logService.CheckDirectCommand(commandInScript);
                }

                try
                {
                    #region CHART
                    if (commandInScript.Cmd.StartsWith("REFRESH CHART"))
                    {
                        var chartMasterModel = ChartConfigUtils.ParseRefreshChartCommandConfigToObject(commandInScript.Cmd, tabPageName, throwException: false, commandInScript.LineNumInCurrentScript);

                        // A REFRESH CHART without a tab page is given the default tab and
                        // rewritten to state it. For example, `REFRESH CHART X;` becomes `REFRESH
                        // CHART X, TABPAGENAME="<default>";`. The original semicolon is moved to
                        // the end.
                        if (chartMasterModel.TabPage == null)
                        {
                            chartMasterModel.TabPage = Constant.CHART_DEFAULT_TABPAGE_NAME;
                            commandInScript.Cmd = commandInScript.Cmd.Trim()[^1] == ';'
                                ? commandInScript.Cmd[..(commandInScript.Cmd.Length - 1)] + ", TABPAGENAME=\"" + Constant.CHART_DEFAULT_TABPAGE_NAME + "\";"
                               : commandInScript.Cmd + ", TABPAGENAME=\"" + Constant.CHART_DEFAULT_TABPAGE_NAME + "\";";
                        }

                        // Get list tableObj from model imprt to chart command
                        // If no table exist en project then throw error
                        await GetListTableObject(chartMasterModel.ImportTableToChartModel, true, log);

                        var result = await ChartMasterLogger.LogRefreshChartCommandProcess(CommandUtils.ExecuteCommandRefreshChart, _listTablesObj, _secondTableObj);
                        warningResults.Add(result);
                    }
                    else if (commandInScript.Cmd.StartsWith("CREATE CHART"))
                    {
                        var chartMasterModel = ChartConfigUtils.ParseCreateChartCommandConfigToObject(commandInScript.Cmd, false, tabPageName);

                        // Get list tableObj from model imprt to chart command
                        // If no table exist en project then throw error
                        await GetListTableObject(chartMasterModel.ImportTableToChartModel, false, log);

                        var result = await ChartMasterLogger.LogCreateChartCommandProcess(CommandUtils.ExecuteCommandCreateChart, commandInScript.LineNumInCurrentScript, _listTablesObj, _secondTableObj);
                        warningResults.AddRange(result);
                    }
                    else if (commandInScript.Cmd.StartsWith("SELECT CHART"))
                    {
                        var dataChart = ChartConfigUtils.ParseSelectChartCommandConfigToObject(commandInScript.Cmd);

                        var result = await ChartMasterLogger.LogSelectChartCommandProcess(commandInScript, dititleCommand, log, commandIsRunScript);
                        warningResults.Add(result);
                    }
                    #endregion CHART
                    else
                    {
                        ValidateColumnNameFromCondition(commandInScript);
                        // When both step markers are set, the trailing character (the ';') is
                        // replaced by a line range. For example, `SORT ...;` with steps 5 and 9
                        // becomes `SORT ... BETWEEN 5~9;`.
                        if (_stepCommandStartLine != -1 && _stepCommandNextLine != -1)
                        {
                            commandInScript.Cmd = commandInScript.Cmd[..^1];
                            commandInScript.Cmd = $"{commandInScript.Cmd} BETWEEN {_stepCommandStartLine}~{_stepCommandNextLine};";
                        }
                        // Handle before try excute
                        await HandleCommandBeforExecuteScript(commandInScript.Cmd, model, listTableObjs, tabPageName, log, commandIsRunScript);
                        // Run command
                        var result = await CommandUtils.ExecuteCommand(commandInScript, dititleCommand, log, commandIsRunScript);

                        warningResults = warningResults.Concat(result).ToList();

                        // If command export to excel then save info after execute
                        if (!result[0].IsHasError && (commandInScript.FirstToken == "EXPORT" || commandInScript.FirstToken == "EXPORTEDI"))
                        {
                            log.IsCheckErrorRecord = 0;
                            var parsedModel = JsonSerializer.Deserialize<BaseCommandOptionExportModel>(log.CommandOptions ?? string.Empty);
                            var paramsCommand = JsonSerializer.Deserialize<ExportParameterCommand>(log.ParameterCommand ?? string.Empty);

                            //Get folder file if command is export EDI
                            if (commandInScript.FirstToken == "EXPORTEDI")
                            {
                                // Export SC9 in multi table
                                if (paramsCommand.FileType == 1 && commandInScript.CreateDitMultiTable)
                                {
                                    paramsCommand.SavePaths = new ();
                                    foreach (var fileApiResult in result[0].ApiResultJsonString)
                                    {
                                        var fileApi = JsonSerializer.Deserialize<ExportExcelResultModel>(fileApiResult);
                                        if (Directory.Exists(fileApi!.FilePath))
                                        {
                                            paramsCommand.SavePaths.Add(fileApi.FilePath);
                                        }
                                    }
                                }
                                else
                                {
                                    // If the single export path is a directory, it is moved into
                                    // SavePaths and SavePath is cleared, so the log stores folders
                                    // and files differently.
                                    var fileApi = JsonSerializer.Deserialize<ExportExcelResultModel>(result[0].ApiResultJsonString);
                                    paramsCommand.SavePath = fileApi!.FilePath;
                                    if (Directory.Exists(paramsCommand.SavePath))
                                    {
                                        paramsCommand.SavePaths = new List<string> { paramsCommand.SavePath };
                                        paramsCommand.SavePath = null;
                                    }
                                }
                            }

                            // Import to ProDigia
                            if (paramsCommand.FileType == 2 && parsedModel.IsImportProDigia && parsedModel?.TableObj != null)
                            {
                                await _tableService.PopupDataChartExport(parsedModel.TableObj);
                            }
                            if (parsedModel != null && paramsCommand != null)
                            {

                                await _logService.AddLogExportExcel(log.Guid, parsedModel, paramsCommand);
                            }
                        }
                        else if (commandInScript.FirstToken == "EXTRACTEXCELINFO")
                        {
                            await _logService.UpdateLogv2(log, GetLogExtractExcelInfoCommand(log.CommandLog, log.CommandOptions,
                                result.Any() ? result[0].ApiResultJsonString : string.Empty));
                        }
                        else if (commandInScript.FirstToken == "STRATIFY")
                        {
                            // The log details are read only when the command returned exactly one
                            // result. Otherwise an empty BaseExecScript is used, which leaves the
                            // counts null and the save path empty.
                            var execResult = result.Count == 1 ? JsonSerializer.Deserialize<ExecResultModel>(result[0].CmdResult) : null;
                            await _logService.UpdateLogv2(log,
                                GetLogStratifyCommand(log.CommandLog, log.CommandOptions, execResult?.DataExecute ?? new BaseExecScript()));
                        }
                        else if (commandInScript.FirstToken == "TEXTSPLIT")
                        {
                            var execResult = result.Count == 1 ? JsonSerializer.Deserialize<ExecResultModel>(result[0].CmdResult) : null;
                            await _logService.UpdateLogv2(log,
                                GetLogTextSplitCommand(log.CommandLog, log.CommandOptions, execResult?.DataExecute ?? new BaseExecScript()));
                        }
                        else if (commandInScript.FirstToken == "DEFINEVSTACK")
                        {
                            var execResult = result.Count == 1 ? JsonSerializer.Deserialize<ExecResultModel>(result[0].CmdResult) : null;
                            await _logService.UpdateLogv2(log,
                                GetLogVStackCommand(log.CommandLog, log.CommandOptions, execResult?.DataExecute ?? new BaseExecScript()));
                        }
                        else if (commandInScript.FirstToken == "IMPORTCHART")
                        {
                            var execResult = result.Count == 1 ? JsonSerializer.Deserialize<ExecResultModel>(result[0].CmdResult) : null;
                            await _logService.UpdateLogv2(log,
                                GetLogCreateDataChartCommand(log.CommandLog, log.CommandOptions, execResult?.DataExecute ?? new BaseExecScript()));
                        }
                        else if (commandInScript.FirstToken == "DEFINERELATION")
                        {
                            var execResult = result.Count == 1 ? JsonSerializer.Deserialize<ExecResultModel>(result[0].CmdResult) : null;
                            await _logService.UpdateLogv2(log,
                                GetLogDefineRelationChartCommand(log.CommandLog, log.CommandOptions, execResult?.DataExecute ?? new BaseExecScript()));
                        }
                        else if (commandInScript.FirstToken == "CHART")
                        {
                            await _logService.UpdateLogv2(log, GetLogCreateChartCommand(log.CommandLog, log.CommandOptions, null));
                        }
                    }
                }
                catch (ServiceException bex)
                {
                    throw new ServiceException(bex.ErrorResult, bex);
                }

                // Handle after excute
                var isWarning = warningResults.Exists(x => x.IsHasWarning);
                log.CountWarnings = isWarning ? 1 : 0;
                await HandleCommandAfterExcuteScript(commandInScript, model, warningResults, log, _listTablesObj, _secondTableObj);
                await callbackExecute.Invoke(calculatorPercentStatus(commandList.Count, index + 1, isWarning ? "Warning" : "Successful"), false, commandInScript);

            }


            // Handle done execute 
            HandleCommandDoneExecuteScript(startLine);
            log.Status = "Successful";
            EventBusService.Instance.PostEvent(tabPageName, "SetDefaultRecordCount");
            if (endLine == null)
            {
                if (isSaveLogDoFirstCommand) await _logService.UpdateLog(log);
            }
            // Update result to run script
            await callbackExecute(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), true);

            return log.StatusDetail ?? string.Empty;
        }
#endif


        #region PRIVATE METHODS
        private static void ThrowServiceException(ServiceException bex, ParsedCmd cmd, string fileName)
        {
            // Turns an error from a sub-part of a command into an absolute line. For example, a
            // command starting on line 10 with ErrorLine 3 reports line 13. An ErrorLine of 0 or
            // less reports line 10.
            bex.IndexLineError = bex.ErrorLine > 0
                ? cmd.LineNumInCurrentScript + bex.ErrorLine
                : cmd.LineNumInCurrentScript;
            bex.Command = cmd.Cmd ?? ""; // Đảm bảo Command không null
            bex.IsRunScript = cmd.IsScript;
            bex.FileName = cmd.FileName;

            throw bex;
        }
        /// <summary>
        /// Asks the backend for a preview of the Excel files in a folder. It returns an empty list
        /// when the reply has no Excel list.
        /// </summary>
        public async Task<List<ExcelDetailPreviewModel>> GetDataExtractExcelInfo(string folderPath)
        {
            var command = COMMAND_TYPE_CPP.GET_PREVIEW_EXTRACT_EXCEL_INFO;
            var data = new GetPreviewExtractExcelInfoReqModel
            {
                Command = "GET_PREVIEW_EXTRACT_EXCEL_INFO",
                PathFolder = folderPath,
                LanguageSetting = AppSettingUtils.Language,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path,
            };
            var jsonData = await APIUtils.ExecuteApi<string>(data, command);
            var result = new List<ExcelDetailPreviewModel>();
            var jsonResult = JsonSerializer.Deserialize<ParsedExecScriptExtractExcelInfoModel>(jsonData);
            if (jsonResult is { ListExcelInfo: not null })
            {
                result = jsonResult.ListExcelInfo;
            }

            return result;
        }

        /// <summary>
        /// Counts the commands that would run for each script after DO calls are expanded, not
        /// counting the DO lines themselves. A script that fails to parse or expand adds 0 and does
        /// not stop the count.
        /// </summary>
        public int GetCountCommandInListScript(List<string> listScript)
        {
            var totalSubScript = 0;
            _allCommandsListTemp.Clear();
            for (var i = 0; i < listScript.Count; i++)
            {
                try
                {
                    // Each script is wrapped in a synthetic "DO name.scp" so it goes through the
                    // same lookup and loop checks as a real call.
                    var commands = ParseScriptToCommands(@"DO " + Path.GetFileNameWithoutExtension(listScript[i]) + ".scp", 0, null, null);
                    var allCommandInScript = GetCommandsinScript(commands, "", 0, null).ToArray();
                    totalSubScript += allCommandInScript.Count(obj => !(obj.Cmd.Trim().StartsWith(@"DO") && obj.FirstToken == "DO"));
                    _allCommandsListTemp.Clear();
                }
                catch (Exception)
                {

                }
            }
            return totalSubScript;
        }

        /// <summary>
        /// Posts HandleScriptSuccess only when an argument could be built from obj.
        /// </summary>
        public void CallHandleScriptSuccess(object obj)
        {
            var needArgument = GetObjectHandleScriptSuccess(obj);
            if (needArgument == null)
            {
                return;
            }
            _eventBusService.PostEvent(needArgument, "HandleScriptSuccess");
        }

        /// <summary>
        /// Expands DO calls into a flat command list. Sub-script commands are spliced in where
        /// their DO stood, and the DO command is kept in the list right before them. The result is
        /// accumulated in the shared _allCommandsListTemp, so callers must clear it before each
        /// top-level use.
        /// </summary>
        private List<ParsedCmd> GetCommandsinScript(ParsedCmd[] commands, string tabPageName, int startLine, int? endLine, HashSet<string>? executionStack = null, CallbackDelegate? callbackExecute = null)
        {
            try
            {
                // Khởi tạo executionStack nếu chưa có
                executionStack ??= new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < commands.Length; i++)
                {
                    if (commands[i].Cmd.Trim().StartsWith(@"DO") && commands[i].FirstToken == "DO")
                    {
                        string fileScript = string.Empty;
                        var parts = commands[i].Cmd.Split(" ");
                        // A DO command must be exactly "DO <name>" with a single space. Any other
                        // token count, including extra spaces, raises 020020-467.
                        if (parts.Length == 2)
                        {
                            fileScript = parts[1];
                        }
                        else
                        {
                            throw new ServiceException(new MIVENORResError
                            {
                                Detail = "020020-467",
                                FileName = commands[i].FileName,
                            });
                        }

                        var dirProjectPath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                        var dirProject = Path.Combine(dirProjectPath!, "01_script");
                        string extension = ".scp";
                        var listDirScript = Directory.GetFiles(dirProject, $"*{extension}", SearchOption.AllDirectories);
                        string ext = Path.GetExtension(fileScript.Trim());
                        string fileScriptName = Path.GetFileName(fileScript.Trim());
                        // A name without the .scp extension gets it added. For example, "DO sub"
                        // and "DO sub.scp" both look for sub.scp anywhere under 01_script,
                        // including subfolders.
                        if (ext.ToLower() != ".scp")
                        {
                            fileScriptName = Path.GetFileNameWithoutExtension(fileScript.Trim()) + ".scp";
                        }
                        // The first file with a matching name wins. If two folders hold the same
                        // file name, the search order decides which one runs.
                        string pathSavedMIVENOR = Array.Find(listDirScript, file => string.Equals(Path.GetFileName(file), fileScriptName, StringComparison.OrdinalIgnoreCase));
                        if (File.Exists(pathSavedMIVENOR))
                        {
                            //Kiem tra script goi lai toi ten script va xem co bi loop vo tan ka
                            if (tabPageName == commands[i].Cmd.Replace("DO", "").Trim())
                            {
                                throw new ServiceException(new MIVENORResError()
                                {
                                    Detail = "020020-429",
                                    FileName = commands[i].FileName,
                                });
                            }
                            // If the script is already on the current call chain, the call is a
                            // loop, such as A → B → A, and it raises 020020-430. Calling the same
                            // script twice in sequence is allowed, because the name is removed
                            // again after each expansion.
                            if (executionStack.Contains(fileScriptName))
                            {
                                throw new ServiceException(new MIVENORResError
                                {
                                    Detail = "020020-430",
                                    FileName = commands[i].FileName,
                                });
                            }

                            executionStack.Add(fileScriptName);
                            // FileName is swapped to the sub-script during parsing so that parse
                            // errors name that file. It is restored afterwards. If an exception is
                            // thrown, the restore is skipped.
                            var saveFileName = FileName;
                            FileName = fileScriptName;
                            var script = File.ReadAllText(pathSavedMIVENOR);
                            var commandsSub = ParseScriptToCommands(script, 0, null, callbackExecute);

                            // TotalSubCommands counts only the direct commands of the sub-script,
                            // not those of any nested DO calls inside it.
                            commands[i].TotalSubCommands += commandsSub.Length;
                            foreach (var tok in commandsSub)
                            {
                                // Sub-commands take the editor line of the calling DO, so progress
                                // and errors map back to the line the user sees in the open
                                // script.
                                tok.EditorLineNum = commands[i].EditorLineNum;
                                tok.FileName = fileScriptName;
                            }

                            _allCommandsListTemp.Add(commands[i]);
                            // The recursion passes no tab name, so the tab self-call check applies
                            // only to DO commands at the top level.
                            GetCommandsinScript(commandsSub, string.Empty, startLine, null, executionStack);

                            FileName = saveFileName;
                            executionStack.Remove(fileScriptName);
                        }
                        else
                        {
                            throw new ServiceException(new MIVENORResError()
                            {
                                Detail = "020020-503",
                                ErrorParam = new List<string>() { commands[i].Cmd.Replace(@"DO", "").Trim() },
                                IndexLineError = commands[i].LineNumInCurrentScript,
                                FileName = commands[i].FileName,
                                Command = commands[i].Cmd,
                            });
                        }
                    }
                    else
                    {
                        _allCommandsListTemp.Add(commands[i]);
                    }
                }
                return _allCommandsListTemp;
            }
            catch
            {
                // On any failure, the running flag is cleared before the exception is rethrown, so
                // the application does not stay in a running state.
                _ = AppSettingUtils.IsRunScript = false;
                throw;
            }
        }
        /// <summary>
        /// Checks the parsed command before the engine runs it and fills tableObjs for APPEND; the
        /// checks are the ones ScriptNovaService runs.
        /// </summary>
        private Task HandleCommandBeforExecuteScript(string parseScript, ExecuteScriptReqModel model, List<Table> tableObjs, string tabPageName = "", Log log = null, bool isScript = false)
            => ScriptNovaService.Instance.HandleCommandBeforExecuteScript(parseScript, model, tableObjs, tabPageName, isScript);

#if false // another form of HandleCommandBeforExecuteScript, written for a CommandUtils / multi-connection runtime this project does not hold; its callers pass the engine's parse result, which the built one above checks
        /// <summary>
        /// Classifies the command and passes it to the log service's multi-connection Excel
        /// handling before the command runs.
        /// </summary>
        private async Task HandleCommandBeforExecuteScript(string parseScript, ExecuteScriptReqModel model, List<Table> tableObjs, string tabPageName = "", Log log = null, bool isScript = false)
        {
            var commandType = CommandUtils.CheckDirectCommand(parseScript, model, tableObjs);
            var commandBeforeExecuteDto = new CommandBeforeExecuteDto
            {
                DataProcess = new DataProcessModel
                {
                    CommandType = commandType,
                    ProjectInfo = model.ProjectInfo,
                    ListTableObjConntected = tableObjs,
                    SavedFileAs = isScript,
                    TabPageName = tabPageName,
                    ParseScript = parseScript,
                    SqlQueryString = parseScript,
                    ExportPath = model.ProjectInfo,

                },
                CommandType = commandType,
                ParsedScript = parseScript,
            };
            await _logService.HandleMultipleConnectionExcelCommand(commandBeforeExecuteDto);
        }
#endif

        /// <summary>
        /// Resolves the chart's tables into _listTablesObj. Reference tables are checked against
        /// the project's reference list using the key "project|table", for example "ProjA|Sales".
        /// Tables with no project name skip that check.
        /// </summary>
        private async Task GetListTableObject(CommandOptionsImportTableToChartModel importParse, bool isRefresh, Log log)
        {
            _listTablesObj.Clear();

            // Lấy danh sách các bảng reference hợp lệ theo codeProject
            var refTables = await _tableService.GetListTableReference();
            var validTablesSet = refTables
                .Select(t => $"{t.ReferenceProjectName}|{t.Name}")
                .ToHashSet();

            // Duyệt từng cặp (projectName -> List<tableName>) trong ProjectTableMap
            foreach (var (referenceProjectName, tableNames) in importParse.ProjectTableMap)
            {
                // referenceProjectName có thể null hoặc ""
                bool isReference = !string.IsNullOrEmpty(referenceProjectName);

                foreach (var tableName in tableNames)
                {
                    var key = $"{referenceProjectName}|{tableName}";

                    // Kiểm tra có trong danh sách reference không
                    var isValid = !isReference || validTablesSet.Contains(key);

                    // Gán cờ reference cho tiến trình tìm table
                    AppSettingUtils.IsReferencePrimaryTable = isReference;
                    AppSettingUtils.ReferenceProjectNamePrimaryTable = isReference ? referenceProjectName : string.Empty;

                    // Nếu hợp lệ thì mới cần tìm chi tiết TableObj trong DB
                    var tableObj = isValid ? await _tableService.GetTableByTableName(tableName) : null;

                    // Nếu không phải trường hợp reference và tableObj lại null
                    if (tableObj == null && !isReference)
                    {
                        if (isRefresh)
                        {
                            // Reset cờ
                            AppSettingUtils.IsReferencePrimaryTable = false;
                            AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;

                            // Gán thông báo lỗi, update log, và ném exception
                            log.StatusDetail = "020020-024";
                            await _logService.UpdateLog(log);
                            throw new ServiceException(new MIVENORResError()
                            {
                                Detail = "020020-024",
                                ErrorParam = new() { Path.GetFileName(tableName) }
                            });
                        }
                    }
                    else
                    {
                        _listTablesObj.Add(tableObj);
                    }
                }
            }

            // Reset cờ sau khi xử lý hoàn tất
            AppSettingUtils.IsReferencePrimaryTable = false;
            AppSettingUtils.ReferenceProjectNamePrimaryTable = string.Empty;
        }

        /// <summary>
        /// Maps a command's options to an error code when a required field list is empty or has the
        /// wrong size. It returns an empty string when nothing applies, including for commands not
        /// listed.
        /// </summary>
        private string ValidateScriptToErrorCode(Log log)
        {
            var builder = string.Empty;
            switch (log.Command)
            {
                case "SUMMARIZE":
                    var scriptModel = JsonSerializer.Deserialize<CommandOptionsSummaryModel>(log.CommandOptions);
                    if (scriptModel.On != null && !scriptModel.On.Any())
                    {
                        builder = "999-999-988";
                    }
                    break;
                case "APPEND":
                    var appendModel = JsonSerializer.Deserialize<CommandOptionsAppendModel>(log.CommandOptions);
                    if (appendModel.TableNameList.Count < 2)
                    {
                        builder = "040-003";
                    }
                    break;
                case "SORT":
                    var sortModel = JsonSerializer.Deserialize<CommandOptionsSortModel>(log.CommandOptions);
                    if (sortModel.SortFields != null && !sortModel.AllFieldsSort && !sortModel.SortFields.Any())
                    {
                        builder = "999-999-982";
                    }
                    break;
                case "CROSSTAB":
                    var crosstabModel = JsonSerializer.Deserialize<CommandOptionsCrosstabModel>(log.CommandOptions);
                    if (crosstabModel.HorizontalField.Count != 1)
                    {
                        builder = "999-999-981";
                    }
                    break;
                case "DEVIATION":
                    var deviationModel = JsonSerializer.Deserialize<CommandOptionsDeviationModel>(log.CommandOptions);
                    if (deviationModel.On != null && !deviationModel.On.Any())
                    {
                        builder = "Warning_Message_Group_Deviation";
                    }
                    break;
            }
            return builder;
        }

        /// <summary>
        /// Returns true whenever the backend call returns normally. An invalid formula is expected
        /// to surface as an exception from that call.
        /// </summary>
        public async Task<bool> ValidateFormula(ReqValidateFormula param)
        {
            param.Language = AppSettingUtils.Language;
            param.PathProject = AppSettingUtils.LastProjectInfo.Path;
            await APIUtils.ExecuteApi<bool>(param, COMMAND_TYPE_CPP.VALIDATE_FORMULA);
            return true;
        }

        public async Task<bool> ValidateFormulaCondition(ReqValidateFormula param)
        {
            param.PathProject = AppSettingUtils.LastProjectInfo.Path;
            param.Language = AppSettingUtils.Language;
            // The same check as ValidateFormula, but IsCondition tells the backend to validate the
            // text as a condition.
            param.IsCondition = true;
            await APIUtils.ExecuteApi<bool>(param, COMMAND_TYPE_CPP.VALIDATE_FORMULA);
            return true;
        }

        /// <summary>
        /// Collects the files of a folder and all its subfolders recursively. An access error shows
        /// a message box and returns whatever was gathered so far.
        /// </summary>
        private List<string> DirSearch(string sDir)
        {
            var files = new List<string>();
            try
            {
                foreach (var f in Directory.GetFiles(sDir))
                {
                    files.Add(f);
                }

                foreach (var d in Directory.GetDirectories(sDir))
                {
                    files.AddRange(DirSearch(d));
                }
            }
            catch (System.Exception excpt)
            {
                System.Windows.Forms.MessageBox.Show(excpt.Message);
            }
            return files;
        }


#pragma warning restore CA1416
        public async Task<string> GetScriptContent(string path)
        {
            try
            {
                var content = await File.ReadAllTextAsync(path);
                if (content.Length > 0)
                {
                    // A file made only of NUL characters is rejected as unreadable with
                    // 020020-504. An empty file is returned as it is.
                    if (!content.Any(c => c != '\0'))
                    {
                        var languageService = ServiceProvider.GetService<ILanguageService>();
                        throw new InvalidDataException(languageService?.GetMessage("020020-504", null));
                    }
                }
                return content;
            }
            catch (InvalidDataException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-464",
                });
            }
        }

        /// <summary>
        /// Overwrites an existing script only. A missing file raises 020020-464 rather than
        /// creating a new one.
        /// </summary>
        public async Task SaveScriptContent(string path, string content)
        {
            if (File.Exists(path))
            {
                bool isFileOpen = false;
                // Opening with FileShare.None throws if another process holds the file, so the
                // write below happens only when the file can be opened exclusively. The handle is
                // closed again before writing.
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    isFileOpen = true;
                }

                if (isFileOpen)
                {
                    await File.WriteAllTextAsync(path, content);
                }
            }
            else
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-464",
                });
            }
        }

        public static string RemoveComments(string code)
        {
            StringBuilder result = new StringBuilder();
            bool inString = false;
            bool inSingleLineComment = false;
            bool inMultiLineComment = false;

            for (int i = 0; i < code.Length; i++)
            {
                char current = code[i];
                // At the last character, next is '\0'. That value never matches '/', '*' or '"',
                // so a two-character marker is never read past the end of the text.
                char next = i + 1 < code.Length ? code[i + 1] : '\0';

                // A single-line comment drops everything up to the newline. The newline itself is
                // copied so the following line keeps its number.
                if (inSingleLineComment)
                {
                    if (current == '\n')
                    {
                        inSingleLineComment = false;
                        result.Append(current);
                    }
                    continue;
                }

                if (inMultiLineComment)
                {
                    if (current == '*' && next == '/')
                    {
                        inMultiLineComment = false;
                        i++;
                    }
                    else if (current == '\n')
                    {
                        result.Append('\n');
                    }
                    continue;
                }

                if (inString)
                {
                    result.Append(current);
                    // A doubled quote inside a string is an escaped quote, not the end of the
                    // string. For example, "a""b" stays one literal, and both quote characters are
                    // copied.
                    if (current == '"' && next == '"')
                    {
                        result.Append(next);
                        i++;
                    }
                    else if (current == '"')
                    {
                        inString = false;
                    }
                    else if (current == '\n')
                    {
                        inString = false;
                    }
                    continue;
                }

                if (current == '"')
                {
                    inString = true;
                    result.Append(current);
                }
                else if (current == '/' && next == '/')
                {
                    inSingleLineComment = true;
                    i++;
                }
                else if (current == '/' && next == '*')
                {
                    inMultiLineComment = true;
                    i++;
                }
                else
                {
                    result.Append(current);
                }
            }

            return result.ToString();
        }
        #endregion
    }


}
