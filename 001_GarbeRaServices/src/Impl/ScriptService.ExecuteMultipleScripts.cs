/*
 * Takes the script text, splits it into parsed commands and runs the first one. It logs the
 * command, checks a decrypted setting against the access token, asks the command API to parse and
 * then execute it, and reports each stage through the optional callback. Errors update the same
 * log entry and are rethrown as ServiceException, except a "stop command cpp" failure, which is
 * swallowed. AppSettingUtils.IsSaveAutoLogScript may change during the run; it is put back at the
 * end only when no exception escapes. The shared fields _listTablesObj and _stepCommandNextLine
 * are read into the execute request and the final callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService, IBaseService
    {
        public async Task<string> ExecuteMultipleScripts(ExecuteScriptReqModel model,
            CallbackDelegate? callbackExecute = null, bool isScript = false, bool isStepCommand = false, int startLine = 0, int? endLine = null)
        {
            // An empty result (for example blank script text) makes the method return an empty
            // string before any log entry is created or any setting is touched.
            var scriptCommands = ParseScriptToCommands(model.Command, 0, null, callbackExecute, true);
            if (scriptCommands.Length < 1)
            {
                return string.Empty;
            }

            var firstParsedCmd = scriptCommands[0];

            // Every working folder sits next to the project file, so each path is built from the
            // directory of LastProjectPath.
            var sourceDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "03_source");
            var tableDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, TABLE_FORDER_IN_PROJECT);
            var scriptDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "01_script");
            var logDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "02_log");
            var exportDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath!)!, "05_export");

            var logScripts = new List<string>();
            var logModels = new List<Log>();
            var isSaveAutoLogScript = AppSettingUtils.IsSaveAutoLogScript;
            var resParsed = string.Empty;
            var resParsedLastCmd = string.Empty;
            // These counters are not changed below, so every callback reports progress as 0 of 1.
            var cntCommandScript = 1;
            var cntRowComandtype = 0;

            var logModel = new Log();

            try
            {
                // Project folder prefixes are stripped so the log body holds relative names. For
                // example, a command naming "<project dir>\01_script\a.txt" is logged with just
                // "a.txt".
                logModel!.Body = firstParsedCmd.Cmd;
                logModel.Body = logModel.Body.Replace(tableDirectory + "\\", "");
                logModel.Body = logModel.Body.Replace(scriptDirectory + "\\", "");
                logModel.Body = logModel.Body.Replace(logDirectory + "\\", "");
                logModel.Body = logModel.Body.Replace(exportDirectory + "\\", "");
                logModel.Body = logModel.Body.Replace(sourceDirectory + "\\", "");
                logModel.Command = firstParsedCmd.FirstToken;

                logModel.AppStartTime = AppSettingUtils.AppStartTime;
                // The log entry is created before the check below, so a rejected run still leaves
                // an entry, marked with the rejection code.
                await _logService.CreateLog(logModel);
                // The command can run only when the decrypted setting, decrypted again with the
                // access token, equals the exact string "True".
                if (MIVENOREncryption.DecryptDataWithToken(MIVENOREncryption.DecryptString(AppSettingUtils.IsUseChart!),
                        MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken!)) != "True")
                {
                    logModel.StatusDetail = "060026-0018";
                    await _logService.UpdateLog(logModel);
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "060026-0018"
                    });
                }

                var apiModelToParseCommand = new ExecuteScriptReqModel
                {
                    Command = firstParsedCmd.Cmd,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                    LanguageSetting = AppSettingUtils.Language,
                    PageChart = model.PageChart
                };

                // An unrecognised command is rejected with code "020020-220". The ServiceException
                // catch below handles that code separately.
                COMMAND_TYPE_CPP commandType = GetCommandType(firstParsedCmd.Cmd);
                if (commandType == COMMAND_TYPE_CPP.NONE_CMD)
                {
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "020020-220",
                        ErrorParam = new List<string> { firstParsedCmd.Cmd }
                    });
                }

                // Parsing always comes before execution. Its JSON reply is kept in
                // resParsedLastCmd for the callbacks, the log options and temporary-file cleanup.
                resParsedLastCmd = await APIUtils.ParseCommand<string>(apiModelToParseCommand, commandType);

                // The result is discarded. The call only checks the parse reply: malformed JSON
                // throws, and the general catch below handles it.
                JsonSerializer.Deserialize<BaseParsedScript>(resParsedLastCmd);

                logModel.CommandOptions = resParsedLastCmd;

                if (callbackExecute != null)
                {
                    // This first callback reports a successful parse, before anything runs, so it
                    // carries no execution data.
                    await callbackExecute(new CallbackExecuteRes
                    {
                        Line = firstParsedCmd.EditorLineNum,
                        LineNumInCurrentScript = firstParsedCmd.LineNumInCurrentScript,
                        Status = true,
                        Parsed = resParsedLastCmd,
                        IsStepCommand = false,
                        TotalLine = firstParsedCmd.TotalLine,
                        LineProgressBar = cntRowComandtype,
                        TotalLineProgressBar = cntCommandScript,
                        CmdProgressBar = null,
                        CmdScript = firstParsedCmd.Cmd
                    });
                }

                await HandleCommandBeforExecuteScript(resParsedLastCmd, model, new List<Table> { }, "", logModel, false);

                var time = DateTime.Now;
                var LastCommandStartTime = time.ToString("yyyy/MM/dd HH:mm:ss");

                // The request is rebuilt for execution. It adds the user name and the current
                // table objects to what the parse request sent.
                model = new ExecuteScriptReqModel
                {
                    Command = firstParsedCmd.Cmd,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                    LanguageSetting = AppSettingUtils.Language,
                    IsScript = model.IsScript,
                    MIVENORUserName = AppSettingUtils.UserName ?? "",
                    ListTableObj = _listTablesObj,
                    PageChart = model.PageChart,
                    ParamChart = model.ParamChart ?? null
                };

                // Only command types listed in COMMAND_PROGRESS get a progress bar. The same list
                // decides whether the final callback reports 100 percent.
                if (COMMAND_PROGRESS.Contains(commandType.ToString()))
                {
                    SocketService.GetInstance().RunProgressBar(callbackExecute!, new CallbackExecuteRes
                    {
                        Line = firstParsedCmd.EditorLineNum,
                        LineNumInCurrentScript = firstParsedCmd.LineNumInCurrentScript,
                        Status = true,
                        Parsed = resParsedLastCmd,
                        IsStepCommand = false,
                        TotalLine = firstParsedCmd.TotalLine,
                        LineProgressBar = 0,
                        InOtherFuncScript = true,
                        TotalLineProgressBar = 0,
                        CmdProgressBar = "",
                        CmdScript = "",
                        Percentage = 0
                    }, model.IpcChannelId, commandType, isScript);
                }

                resParsed = await APIUtils.ExecuteCommand<string>(model, commandType);
                // MaxDepth 128 doubles the serializer's default nesting limit of 64, so deeply
                // nested result data can still be read.
                var execScriptModel = JsonSerializer.Deserialize<BaseExecScript>(resParsed, new JsonSerializerOptions { MaxDepth = 128 });


                time = DateTime.Now;
                var LastCommandEngTime = time.ToString("yyyy/MM/dd HH:mm:ss");
                // Only these three chart commands write a user log file on success. The file
                // includes the start and end times taken around execution.
                if (logModel!.Command == "CREATE CHART" || logModel.Command == "CREATE DATA CHART" || logModel.Command == "DEFINE RELATION CHART")
                {
                    var dataLogResChart = HandleLogCommand(resParsedLastCmd, resParsed, LastCommandStartTime, LastCommandEngTime);
                    _handleLogService?.WriteUserLogFile(logModel.Command, dataLogResChart);
                }

                logModel.Status = true;
                logModel.RecordNum = execScriptModel!.RowCount.ToString();
                // The detail is one less than the number of ModelData entries. For example, 5
                // entries give "4", and null ModelData leaves it null.
                logModel.StatusDetail = (execScriptModel.ModelData?.Count - 1)?.ToString();
                logScripts.Add(logModel.Body);
                await _logService.UpdateLog(logModel);

                int? percentage = null;
                if (COMMAND_PROGRESS.Contains(commandType.ToString()))
                {
                    percentage = 100;
                }

                if (callbackExecute != null)
                {
                    await callbackExecute(new CallbackExecuteRes
                    {
                        Line = firstParsedCmd.EditorLineNum,
                        LineNumInCurrentScript = firstParsedCmd.LineNumInCurrentScript,
                        Status = true,
                        ExecScriptData = execScriptModel,
                        IsLastCommand = true,
                        Parsed = resParsedLastCmd,
                        IsSuccess = true,
                        IsStepCommand = false,
                        StepCommandNextLine = _stepCommandNextLine,
                        TotalLine = firstParsedCmd.TotalLine,
                        LineProgressBar = cntRowComandtype,
                        TotalLineProgressBar = cntCommandScript,
                        CmdProgressBar = null,
                        CmdScript = firstParsedCmd.Cmd,
                        Percentage = percentage
                    });
                }

                // Creating a data chart changes the tree shown to the user, so a refresh event is
                // posted.
                if (firstParsedCmd.FirstToken == "CREATE DATA CHART")
                {
                    _eventBusService.PostEvent(false, "RefreshTreeNode");
                }
            }

            catch (ServiceException ex)
            {
                // The log entry that was already created is updated with the error code and its
                // serialized parameters before anything else happens.
                logModel!.StatusDetail = ex.ErrorCode;
                logModel.StatusParam = JsonSerializer.Serialize(ex.ErrorParam);
                await _logService.UpdateLog(logModel);
                var errMess = ex.GetMessage();
                var languageService = ServiceProvider.GetService<ILanguageService>();
                // An unknown-command error is rethrown at once, with its line and command
                // attached. It skips the failure callback and the user log file.
                if (ex.ErrorCode == "020020-220")
                {
                    ex.IndexLineError = firstParsedCmd.LineNumInCurrentScript;
                    ex.Command = firstParsedCmd.Cmd ?? "";
                    throw ex;
                }

                if (callbackExecute != null)
                {
                    // StepCommandNextLine -1 tells the receiver that no next step line follows
                    // this failure.
                    await callbackExecute(new CallbackExecuteRes
                    {
                        Line = firstParsedCmd.EditorLineNum,
                        LineNumInCurrentScript = firstParsedCmd.LineNumInCurrentScript,
                        Status = false,
                        Message = errMess,
                        StepCommandNextLine = -1,
                        TotalLine = firstParsedCmd.TotalLine,
                        LineProgressBar = cntRowComandtype,
                        TotalLineProgressBar = cntCommandScript,
                        CmdScript = firstParsedCmd.Cmd
                    });
                }

                // Only commands in COMMAND_REQUIRED_SAVE_LOG get an error entry in the user log
                // file.
                if (COMMAND_REQUIRED_SAVE_LOG.Contains(logModel.Command))
                {
                    var data = new LogCommandModel
                    {
                        CommandName = logModel.Command,
                        Status = ERROR_EXECUTE_SCRIPT,
                        ContentError = errMess,
                    };
                    _handleLogService?.WriteUserLogFile(logModel.Command, data);
                }

                ex.IndexLineError = firstParsedCmd.LineNumInCurrentScript;
                ex.Command = firstParsedCmd.Cmd ?? "";
                throw ex;
            }
            catch (Exception ex)
            {
                // A stop request removes the log entry and turns off the auto-save flag, and the
                // exception is not rethrown. The method then goes on to return resParsed, which is
                // still empty if execution had not finished.
                if (ex.Message == "stop command cpp")
                {
                    _logService.RemoveLog("", logModel.Id);
                    AppSettingUtils.IsSaveAutoLogScript = false;
                }
                else
                {
                    logModel.StatusDetail = ServiceProvider.GetService<ILanguageService>().GetMessage("020020-128");
                    await _logService.UpdateLog(logModel);
                    // Temporary files tied to the parse result are removed only when a parse reply
                    // was received.
                    if (!string.IsNullOrEmpty(resParsedLastCmd))
                    {
                        ServiceProvider.GetService<IStopScriptService>().RemoveFileTemporary(resParsedLastCmd);
                    }
                    var data = new LogCommandModel
                    {
                        CommandName = logModel.Command,
                        Status = ERROR_EXECUTE_SCRIPT,
                        ContentError = ServiceProvider.GetService<ILanguageService>().GetMessage("020020-128"),
                    };
                    _handleLogService?.WriteUserLogFile(logModel.Command, data);
                    // Any other failure reaches the caller as a ServiceException with a generic
                    // code. The original exception is not passed on.
                    throw new ServiceException(new MIVENORResError
                    {
                        Detail = "999999999999"
                    });
                }
            }
            finally
            {
                // This block runs on success and on error alike, so the log view is refreshed in
                // every case.
                logModels.Add(logModel);
                _eventBusService.PostEvent(null, "HandleRefreshLog");
            }

            if (AppSettingUtils.IsSaveAutoLogScript)
            {
                // The export form depends on the last parsed command's first token, not on the
                // command that ran.
                var lastCommand = scriptCommands.LastOrDefault()?.FirstToken;
                if (COMMAND_REQUIRED_SAVE_LOG.Contains(lastCommand))
                {
                    ServiceProvider.GetService<IUIService>().ShowFormExportLogScript(logScripts, logModels);
                }
            }
            // This restores the value saved at the start. After a stop request the flag was false
            // during the check above, so no export form is shown.
            AppSettingUtils.IsSaveAutoLogScript = isSaveAutoLogScript;

            return resParsed;
        }
    }
}
