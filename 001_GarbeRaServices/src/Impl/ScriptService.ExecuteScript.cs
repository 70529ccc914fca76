/*
 * Runs a script's commands one by one against an external engine, logs each one and reports
 * progress to an optional callback. The script text is parsed into commands and expanded by
 * GetCommandsinScript. Each command is then logged, checked, parsed by APIUtils.ParseCommand and
 * executed by APIUtils.ExecuteCommand, and its log entry is filled from the result and updated.
 * State is shared with other code through static AppSettingUtils flags (IsRunScript,
 * IsRunFromScript, IsSaveAutoLogScript, the primary and secondary table paths, the
 * reference-project fields) and through instance fields such as _secondTableObj, _listTablesObj
 * and the step-mode line markers, so successive calls depend on each other. Errors are sorted by
 * exception type and code into continue, stop or rethrow, and the saved auto-log setting is
 * restored at the end and before each rethrow in the handlers.
 */
using System.Data;
using System.Diagnostics;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using static GarbeRa.Services.Utils.MIVENOREncryption;
using static GarbeRa.Services.Constants.Command;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using System;
using File = System.IO.File;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService, IBaseService
    {
        /// <summary>
        /// Executes the commands of model.Command from startLine to endLine. It returns the raw
        /// engine response of the most recent command that reached ExecuteCommand, or an empty
        /// string. isScript marks a run started from a script, while model.IsScript separately
        /// controls the opening DO log entry and is sent to the engine. isStepCommand runs only the
        /// first command. isIgnoreCommand keeps the final command from being flagged as last.
        /// tabPageName is passed on to command expansion and to the pre-execution handling.
        /// </summary>
        public async Task<string> ExecuteScript(
            ExecuteScriptReqModel model,
            CallbackDelegate? callbackExecute = null,
            int startLine = 0,
            bool isScript = true,
            int? endLine = null,
            bool isIgnoreCommand = false,
            bool isStepCommand = false,
            string tabPageName = "",
            bool isSaveLogDoFirstCommand = true
            )
        {
            // listCommandExecuted gathers the body of each command that finished, and logExecuted
            // gathers every log entry whatever its outcome. After the loop, both go to the
            // export-log form.
            var listCommandExecuted = new List<string>();
            var logExecuted = new List<Log>();
            // Set before anything else. The check that follows HandleCommandBeforExecuteScript
            // throws code 999999999999 if the flag has been cleared by then, so clearing it stops
            // the run before the engine executes the next command.
            AppSettingUtils.IsRunScript = true;
            AppSettingUtils.IsRunFromScript = isScript;
            // Static, so other members see the name too; ThrowServiceException receives it when a
            // command fails.
            ScriptService.FileName = model.ScriptName;
            // Running the same script again, or stepping through any script, keeps the primary
            // table chosen earlier. Only a full run of a different script starts with none.
            if (!isStepCommand && model.ScriptName != this._lastExecutedScriptName)
            {
                AppSettingUtils.PrimaryPathTable = string.Empty; // Empty for reset PrimaryPathTable when exec new script
            }
            // The name is remembered for the next call's reset check; a null name is stored as
            // empty.
            this._lastExecutedScriptName = model.ScriptName ?? string.Empty;
            // The parsed commands carry the EditorLineNum, FirstToken, SecondToken and Cmd values
            // that every branch of the loop below relies on.
            var commands = ScriptService.ParseScriptToCommands(
                model.Command,
                startLine,
                endLine,
                callbackExecute,
                true
            );
            // Kept so the auto-save-log setting can be restored at the end, or before a throw. A
            // "stop command cpp" turns it off while the loop runs.
            var currentSaveLogStatus = AppSettingUtils.IsSaveAutoLogScript;

            // These two values end up in each log entry's ExecutorType.
            var executeType = model.ExecuteType;
            var clientTimestamp = model.ClientTimestamp;
            // With no ExecuteType, all log entries use the application's start time as their group
            // key. With one, each call gets a fresh key from the current UTC file time
            // (100-nanosecond ticks since 1601), so that run's entries are grouped apart.
            var appStartTime = string.IsNullOrWhiteSpace(model.ExecuteType)
                                        ? AppSettingUtils.AppStartTime
                                        : DateTime.UtcNow.ToFileTimeUtc().ToString();

            if (isStepCommand)
            {
                // parsedCommands keeps the full parse so the next command's line can still be read
                // after commands has been cut to one element.
                var parsedCommands = commands;
                if (commands.Length != 0)
                    commands = commands.Take(1).ToArray();

                if (parsedCommands.Length > 1)
                {
                    // GET first line next command to scroll into that
                    this._stepCommandNextLine = parsedCommands[1].EditorLineNum;
                }
                else
                {
                    this._stepCommandNextLine = -1;
                    isStepCommand = false;
                }
            }

            // The static _allCommandsListTemp is cleared right before expansion. The expanded list
            // replaces commands, and in step mode only the one kept command is expanded.
            ScriptService._allCommandsListTemp.Clear();
            commands = this.GetCommandsinScript(commands, tabPageName, startLine, endLine, null, callbackExecute)
                .ToArray(); // ALL commands, not DO command only

            // Each path is the project directory joined with one sub-folder name. They mainly
            // serve to strip absolute prefixes from log bodies, so <project dir>\01_script\a.txt
            // is logged as a.txt. pathTableNow also locates existing and relative .hdf5 tables,
            // and pathSourcetableNow is where drive imports are checked.
            var pathSourcetableNow = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "03_source");
            var pathTableNow = Path.Combine(
                Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                TABLE_FORDER_IN_PROJECT
            );
            var pathScriptNow = Path.Combine(
                Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                "01_script"
            );
            var pathLogNow = Path.Combine(
                Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                "02_log"
            );
            var pathResultNow = Path.Combine(
                Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                "05_export"
            );
            var pathChartNow = Path.Combine(
                Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!,
                CHART_FORDER_IN_PROJECT
            );
            // Imports from a cloud drive are looked up on the drive before any command runs; each
            // is downloaded just before its command (ScriptDoDownload) and its temporary copy is
            // removed after it (ScriptDoDelete in the finally block).
            await this._driveService.CheckImportScriptDriveAsync(commands, pathSourcetableNow, callbackExecute);
            // resExec carries the last engine response out of the loop as the return value.
            // parsedStr lives outside the loop so the general handler can pass the latest parse
            // result to RemoveFileTemporary.
            var resExec = string.Empty;
            var parsedStr = string.Empty;

            // SET PARAMETER FOR PROGRESSBAR
            var isInDO = false;

            /// <value>
            /// Total lines the progressbar in "Do" command<br/>
            /// Index start from 1<br/>
            /// </value>
            var totalLineProgressBar = -1;

            /// <value>
            /// Current line the progresbar<br/>
            /// Index start = 0<br/>
            /// </value>
            var indexLineProgressBar = 0;

            /// <value>
            /// Current commnd "Do" the progressbar
            /// </value>
            var cmdDO = new ParsedCmd();

            // A script run first writes one DO entry named after the script, with Status true, so
            // the entries of its commands follow a DO line. isSaveLogDoFirstCommand lets a caller
            // skip it.
            if (model.IsScript && isSaveLogDoFirstCommand)
            {
                var logDO = new Log
                {
                    AppStartTime = appStartTime,
                    Body = $"{DO} {model.ScriptName}",
                    Command = DO,
                    Status = true
                };
                await this._logService.CreateLog(logDO);
            }

            foreach (var cmd in commands)
            {
                // Each command gets its own Log object. It is created in the log store before the
                // checks and execution and updated in place afterwards.
                var log = new Log();

                try
                {
                    // Only carriage returns are removed, so a CRLF line break becomes a plain LF.
                    // The cleaned text is written back to cmd, so parsing and execution see it
                    // too.
                    if (cmd.Cmd.Contains('\r')) // CMD error(Something not work with linebreak \r\n).Replace \r to blank
                    {
                        cmd.Cmd = cmd.Cmd.Replace("\r", "");
                    }
                    log.Body = cmd.Cmd;
                    // EXPORT and DOCUMENT bodies keep their absolute paths, FOLDEREXPORT loses
                    // only the project directory, and every other command loses the known project
                    // sub-folders. The sub-folders are removed before the bare project directory;
                    // stripping the directory first would leave "03_source\" in front of a file
                    // name.
                    if (cmd.FirstToken != EXPORT &&
                        cmd.FirstToken != DOCUMENT &&
                        cmd.FirstToken != FOLDEREXPORT)
                    {
                        if (cmd.FirstToken == COMMAND_NAME_IMPORT ||
                            cmd.FirstToken == COMMAND_NAME_IMPORT_FOLDER ||
                            cmd.FirstToken == "TEMPLATE IMPORT" ||
                            cmd.Cmd.StartsWith(COMMAND_NAME_EXTRACT_EXCELINFO))
                        {
                            // Import-like commands name files in the source and table folders. For
                            // a download link, the source folder path is also removed without its
                            // trailing separator, so a body that holds the folder itself is
                            // cleaned too.
                            log.Body = log.Body.Replace(pathTableNow + "\\", "");
                            log.Body = log.Body.Replace(pathSourcetableNow + "\\", "");

                            if (log.Body.Contains(LINK) && log.Body.Contains(DOWNLOAD))
                            {
                                log.Body = log.Body.Replace(pathSourcetableNow, "");
                            }
                            log.Body = log.Body.Replace(Path.GetDirectoryName(AppSettingUtils.LastProjectPath) + "\\", "");
                        }
                        else
                        {
                            // Other commands may name files in any of the six project sub-folders,
                            // so every such prefix is removed; the project directory itself stays.
                            log.Body = log.Body.Replace(pathTableNow + "\\", "");
                            log.Body = log.Body.Replace(pathScriptNow + "\\", "");
                            log.Body = log.Body.Replace(pathLogNow + "\\", "");
                            log.Body = log.Body.Replace(pathResultNow + "\\", "");
                            log.Body = log.Body.Replace(pathSourcetableNow + "\\", "");
                            log.Body = log.Body.Replace(pathChartNow + "\\", "");
                        }
                    }
                    else if (cmd.FirstToken == FOLDEREXPORT)
                    {
                        // Removing only the project directory keeps the sub-folder part, for
                        // example the table folder name in front of the exported folder.
                        log.Body = log.Body.Replace(Path.GetDirectoryName(AppSettingUtils.LastProjectPath) + "\\", "");
                    }

                    // On creation, only a DO line is marked successful. Every other entry starts
                    // with Status false until the update after execution sets it true.
                    log.Status = cmd.Cmd.Trim().StartsWith(DO) && cmd.FirstToken == DO;
                    log.Command = cmd.FirstToken;
                    log.AppStartTime = appStartTime;

                    // SAVE EXECUTOR TYPE (bot_process/normal_process) AND CLIENT TIMESTAMP (yymmdd_hhmmss)
                    if (!string.IsNullOrEmpty(executeType))
                    {
                        // ExecutorType is the bare executeType when the timestamp is missing or
                        // shorter than six characters. Otherwise it is executeType, a "|" and the
                        // first six characters, e.g. "bot_process|yymmdd". Entries without an
                        // executeType get no ExecutorType.
                        string clientTimestampPart = string.Empty;
                        if (!string.IsNullOrEmpty(clientTimestamp) && clientTimestamp.Length >= 6)
                        {
                            // take only first 6 chars: yymmdd_hhmmss -> 6 chars
                            clientTimestampPart = clientTimestamp.Substring(0, 6);
                        }

                        // if clientTimestampPart is empty, only save executeType.
                        log.ExecutorType = string.IsNullOrEmpty(clientTimestampPart) ? executeType : $"{executeType}|{clientTimestampPart}";
                    }

                    // Each RENAME FIELD that follows whitespace is moved onto its own line in the
                    // stored body. CRLF is used here, and LF in the update after execution.
                    if (cmd.FirstToken == RENAME_FIELD)
                    {
                        log.Body = Regex.Replace(log.Body, @"\s+RENAME FIELD", "\r\nRENAME FIELD");
                    }

                    // The entry must exist before any of the checks below, because every failure
                    // path calls UpdateLog on this same object.
                    await this._logService.CreateLog(log);

                    // Cleared for each command and set again only for commands that belong to the
                    // current DO.
                    isInDO = false;
                    // A DO line is only logged and is never sent to the engine. It becomes the
                    // current DO, and totalLineProgressBar is set to the number of DO commands in
                    // the whole list that share its IsResetIndexDoCommand value. When that flag is
                    // true, the per-DO counter restarts at 0; otherwise counting goes on from the
                    // previous DO.
                    if (cmd.Cmd.Trim().StartsWith(DO) && cmd.FirstToken == DO)
                    {
                        if (cmd.IsResetIndexDoCommand)
                        {
                            indexLineProgressBar = 0;
                        }

                        cmdDO = cmd;
                        totalLineProgressBar = commands.Where(i => i.FirstToken == "DO" && i.IsResetIndexDoCommand == cmd.IsResetIndexDoCommand).Count();

                        continue;
                    }

                    // A command whose EditorLineNum equals the current DO's line counts as part of
                    // that DO; after a resetting DO, the counter reads 1, 2, 3 for the first three
                    // such commands. The first command on any other line ends the DO and zeroes
                    // both counters, which resets the progress bar.
                    if (
                        cmdDO != null
                        && cmd.EditorLineNum == cmdDO.EditorLineNum
                    )
                    {
                        indexLineProgressBar++;
                        isInDO = true;
                    }
                    else
                    {
                        indexLineProgressBar = 0;
                        totalLineProgressBar = 0;
                        cmdDO = null;
                    }


                    // Stored before any check, so it points at this command even when the command
                    // fails.
                    if (isStepCommand)
                    {
                        this._stepCommandStartLine = cmd.EditorLineNum;
                    }

                    // model.TableObj is reloaded from PrimaryPathTable before each command, so it
                    // follows whatever table that path names at that moment. With no primary path,
                    // it keeps the value left by the caller or a previous command.
                    if (!string.IsNullOrEmpty(AppSettingUtils.PrimaryPathTable))
                    {
                        model.TableObj = await this._tableService.GetTableByPath(
                            AppSettingUtils.PrimaryPathTable
                        );
                    }

                    // Stays empty unless a FOLDEREXPORT names a folder in another project. It is
                    // sent as ReferenceProjectPath in both the parse request and the execute
                    // request.
                    var path = "";
                    // FOLDEREXPORT gathers the .hdf5 tables under the table folder joined with the
                    // FOLDERPATH value; FOLDERPATH "sub" reads <project dir>\<table folder>\sub.
                    // Only this branch clears _listTablesObj, so other commands send the list left
                    // by the last FOLDEREXPORT.
                    if (cmd.FirstToken == FOLDEREXPORT)
                    {
                        this._listTablesObj.Clear();
                        var pattern = @"FOLDERPATH\s+""([^""]+)""";
                        var match = Regex.Match(cmd.Cmd, pattern);

                        // Without a FOLDERPATH "..." part, nothing is collected and the list stays
                        // empty.
                        if (match.Success)
                        {
                            var pathFolderExport = match.Groups[1].Value;
                            // When a project name comes back, the reference-primary flags are set,
                            // the short path becomes the folder, and fullPath stands in for the
                            // project path; its directory goes into path.
                            var (projectNameFolderExport, shortPath, fullPath) = await Common.ParseAndResolveTableNameAsync(pathFolderExport);
                            var projectPath = AppSettingUtils.LastProjectPath;
                            if (!string.IsNullOrEmpty(projectNameFolderExport))
                            {
                                AppSettingUtils.IsReferencePrimaryTable = true;
                                AppSettingUtils.ReferenceProjectNamePrimaryTable = projectNameFolderExport;
                                projectPath = fullPath;
                                pathFolderExport = shortPath;
                                path = Path.GetDirectoryName(projectPath);
                            }
                            var pathTable = Path.Combine(Path.GetDirectoryName(projectPath)!, TABLE_FORDER_IN_PROJECT);

                            var listTablesHdf5 = this.GetHdf5Files(Path.Combine(pathTable, pathFolderExport));
                            foreach (var table in listTablesHdf5)
                            {
                                // Paths for which GetTableByPath returns null are skipped.
                                var tableObj = await _tableService.GetTableByPath(table);
                                if (tableObj is not null)
                                {
                                    this._listTablesObj.Add(tableObj);
                                }
                            }
                        }
                    }
                    else
                    {
                        // This template import is renamed TEMPLATE IMPORT in both the command and
                        // its log entry, which sends it through the import branch of the body
                        // stripping. The table folder is also removed from the command text
                        // itself.
                        if (cmd.Cmd.StartsWith("IMPORT TYPE EXCEL FROM TEMPLATE"))
                        {
                            log.Command = cmd.FirstToken = "TEMPLATE IMPORT";
                            cmd.Cmd = cmd.Cmd.Replace(pathTableNow + "\\", "");
                            // When no template is configured, a default is built from the
                            // localized message Columns_Name_Template_Import. That message must be
                            // a JSON array of at least six strings, since indexes up to 5 are
                            // written. Columns 1, 3, 4 and 5 may be empty, and every other column
                            // must be filled. The template is stored on the model, so later
                            // commands in this call reuse it.
                            if (model.TemplateFormat == null)
                            {
                                var columnNameTempJs = JsonSerializer.Deserialize<List<string>>(ServiceProvider.GetService<ILanguageService>().GetMessage("Columns_Name_Template_Import"));

                                var columns = new List<ColumnTemplate>();
                                foreach (var item in columnNameTempJs)
                                {
                                    var col = new ColumnTemplate();
                                    col.ColumnName = item;
                                    col.BeEmpty = false;
                                    columns.Add(col);
                                }

                                // Template info not setting in pannel configuration, set default (5 first column are required)
                                columns[1].BeEmpty = true;
                                columns[3].BeEmpty = true;
                                columns[4].BeEmpty = true;
                                columns[5].BeEmpty = true;

                                var templateFormat = new TemplateFileModel() { FilePath = "", Columns = columns };
                                model.TemplateFormat = templateFormat;
                            }
                        }
                    }

                    // First callback: marks the line as started, with the current DO progress,
                    // before any check that can fail.
                    if (callbackExecute != null)
                        await callbackExecute(new CallbackExecuteRes
                        {
                            Line = cmd.EditorLineNum,
                            LineNumInCurrentScript = cmd.LineNumInCurrentScript,
                            Status = true,
                            TotalLine = cmd.TotalLine,
                            LineProgressBar = indexLineProgressBar,
                            InDoScript = isInDO,
                            InImportFolderScript = false,
                            TotalLineProgressBar = totalLineProgressBar,
                            CmdProgressBar = cmdDO != null ? cmdDO.Cmd : cmdDO?.Cmd,
                            CmdScript = cmd.Cmd,
                            FileName = cmd.FileName
                        });

                    // CHECK PRIMARY PATH TABLE
                    if ((cmd.FirstToken == CROSSTAB
                        || (cmd.FirstToken == EXTRACT
                        && cmd.SecondToken != EXCELINFO)
                        || (cmd.FirstToken == EXPORT
                            || cmd.FirstToken == JOIN
                            || cmd.FirstToken == SUMMARIZE
                            || cmd.FirstToken == SAMPLE
                            || cmd.FirstToken == GROUPSUM
                            || cmd.FirstToken == COMPLEMENT
                            || cmd.FirstToken == DUPLICATES
                            || cmd.FirstToken == COMPILE
                            || cmd.FirstToken == FUZZYDUP
                            || cmd.FirstToken == FUZZYJOIN
                            || cmd.FirstToken == DEVIATION
                            || cmd.FirstToken == KEYWORDEXTRACT
                            || cmd.FirstToken == GROUPEXTRACT
                            || cmd.FirstToken == SEQUENCE
                            || cmd.FirstToken == HISTOGRAM
                            || cmd.FirstToken == STRATIFY
                            || cmd.FirstToken == AGE
                            || cmd.FirstToken == EVALUATE))
                        && model.TableObj == null)
                    {
                        // Table-based commands need a primary table, and EXTRACT with EXCELINFO is
                        // exempt. The error is thrown inside the try, so the ServiceException
                        // handler below decides whether the run goes on.
                        log.StatusDetail = "999-888-983";
                        await this._logService.UpdateLog(log);
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "999-888-983",
                        });
                    }

                    // CHECK CHART
                    var decodeIsUseChart = MIVENOREncryption.DecryptDataWithToken(
                        MIVENOREncryption.DecryptString(AppSettingUtils.IsUseChart),
                        MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken)
                    );

                    // The chart setting is decrypted, then decrypted again with the decrypted
                    // access token. Only the exact text "True" allows the four chart-building
                    // commands.
                    if (decodeIsUseChart != "True"
                        && (cmd.FirstToken == "CREATE DATA CHART"
                            || cmd.FirstToken == "DEFINE RELATION CHART"
                            || cmd.FirstToken == "CREATE CHART"
                            || cmd.FirstToken == "REFRESH DATA CHART"))
                    {
                        log.StatusDetail = "060026-0018";
                        await this._logService.UpdateLog(log);
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "060026-0018",
                        });
                    }

                    /*
                     * Convert ScriptReqModel to ExecuteScriptReqModel
                     * ScriptReqModel: model send to APIUtils.ParseCommand<string>
                     * ExecuteScriptReqModel: model send to APIUtils.ExecuteCommand<string>
                     */
                    var parsedCommandReqModel = new ExecuteScriptReqModel
                    {
                        Command = cmd.Cmd,
                        ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                        ReferenceProjectPath = path, // FOLDEREXPORT: using, Other command: empty
                        TableObj = model.TableObj,
                        Table = Path.GetFileNameWithoutExtension(
                            AppSettingUtils.PrimaryPathTable
                        ),
                        SecondTableObj = model.SecondTableObj == null ? this._secondTableObj : model.SecondTableObj,
                        SecondTable = Path.GetFileNameWithoutExtension(
                            AppSettingUtils.SecondaryPathTable
                        ),
                        DeleteField = model.DeleteField,
                        LanguageSetting = AppSettingUtils.Language,
                        TemplateFormat = model.TemplateFormat,
                        PageChart = model.PageChart,
                        ListTableObj = this._listTablesObj,
                    };

                    if (cmd.FirstToken == OPEN)
                    {
                        // OPEN takes its path from the command text with "OPEN " and the
                        // surrounding quotes removed and slashes turned into backslashes. If a
                        // project name comes back, the secondary reference flag is set (when the
                        // command ends with SECONDARY) or else the primary one, and parsing uses
                        // that project's directory. Otherwise the matching flag is cleared.
                        var (prjNameOfPath, shortPath, fullPath) = await Common.ParseAndResolveTableNameAsync(cmd.Cmd.Replace("OPEN ", "").Trim('"').Replace("/", "\\"));
                        if (!string.IsNullOrEmpty(prjNameOfPath))
                        {
                            if (cmd.Cmd.EndsWith("SECONDARY"))
                            {
                                AppSettingUtils.IsReferenceSecondaryTable = true;
                                AppSettingUtils.ReferenceProjectNameSecondaryTable = prjNameOfPath;
                            }
                            else
                            {
                                AppSettingUtils.IsReferencePrimaryTable = true;
                                AppSettingUtils.ReferenceProjectNamePrimaryTable = prjNameOfPath;
                            }
                            parsedCommandReqModel.ProjectPath = Path.GetDirectoryName(fullPath);
                        }
                        else
                        {
                            if (cmd.Cmd.EndsWith("SECONDARY"))
                            {
                                AppSettingUtils.IsReferenceSecondaryTable = false;
                            }
                            else
                            {
                                AppSettingUtils.IsReferencePrimaryTable = false;
                            }
                        }
                    }

                    // The command type drives the parse call, the execute call and the
                    // progress-bar decision.
                    var cmdType = this.GetCommandType(cmd.Cmd);

                    await this._driveService.ScriptDoDownload(cmd, callbackExecute);
                    parsedStr = await APIUtils.ParseCommand<string>(parsedCommandReqModel, cmdType);

                    // parsed feeds the checks below and the log's FilterCondition, SourceTable and
                    // ImportFileSource.
                    var parsed = JsonSerializer.Deserialize<BaseParsedScript>(parsedStr);

                    // Cannot open table that is this chart
                    if ((cmd.FirstToken == "DEFINE RELATION CHART" ||
                        cmd.FirstToken == "CREATE CHART" ||
                        cmd.FirstToken == "CREATE DATA CHART" ||
                        cmd.FirstToken == "REFRESH DATA CHART" ||
                        cmd.FirstToken == "RENAME CHART" ||
                        cmd.FirstToken == "DELETE CHART")
                        && this.IsOpeningThisChartFile(cmd.FirstToken, parsedStr))
                    {
                        // The open chart's path goes into ErrorParam so the message can name it.
                        log.StatusDetail = "060026-0042";
                        await this._logService.UpdateLog(log);
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "060026-0042",
                            ErrorParam = new List<string>() { AppSettingUtils.OpeningChartFilePath }
                        });
                    }

                    // Check DOCUMENT command save all file when main table not save yet
                    if (cmd.FirstToken == DOCUMENT)
                    {
                        // The save-all event is posted before the DOCUMENT command is executed.
                        this._eventBusService.PostEvent(null, "TriggerSaveAllScriptFile");
                    }

                    /*
                     * When execute script step by step command
                     * 1. Assign step by step to table if is Open command
                     */
                    if (isStepCommand && cmd.FirstToken == OPEN)
                    {
                        // In step mode, the opened table becomes the primary or secondary table at
                        // once, from the parsed SourceTable, so the next step finds it.
                        if (cmd.Cmd.EndsWith("SECONDARY"))
                        {
                            AppSettingUtils.SecondaryPathTable = parsed.SourceTable;
                        }
                        else
                        {
                            AppSettingUtils.PrimaryPathTable = parsed.SourceTable;
                        }
                    }
                    // The parse result becomes the log's options; IMPORT, JOIN, COMPILE, AGE and
                    // SIZE replace it after execution with an enriched copy.
                    log.CommandOptions = parsedStr;
                    log.FilterCondition = parsed.FilterCondition;
                    var IsLastCommand = false;

                    // Check if last command, print title result html
                    if (cmd == commands.Last())
                    {
                        // The last command is found by reference against the last list element.
                        // isIgnoreCommand keeps it from being reported as last, which also skips
                        // the primary-table reset and the log refresh that follow the last
                        // command.
                        IsLastCommand = !isIgnoreCommand;
                    }

                    // Stays empty unless the user confirms an existing table; it is then sent as
                    // TableExistsPath.
                    var pathTableExits = string.Empty;
                    MIVENORFileInfo confirmModel = null;
                    // Commands whose parse result has a table object, other than field definition,
                    // type, deletion and rename commands, ask GetFileInfoByType about the file. A
                    // Yes answer closes the tab of that table under the table folder. An invalid
                    // result logs the error code; with a callback, the failure is reported and the
                    // loop ends with break, so the method restores the settings and returns
                    // normally.
                    if (parsed.TableObject != null && log.Command != DEFINE_FIELD && log.Command != "DEFINE TYPE FIELD" && log.Command != DELETE_FIELD && log.Command != RENAME_FIELD)
                    {
                        confirmModel = await this.GetFileInfoByType(parsed.SourceTable ?? parsed.TableObject.FileFullPath, isScript);
                        if (confirmModel.Confirm is DialogResult result && result == DialogResult.Yes)
                        {
                            pathTableExits = Path.Combine(pathTableNow, confirmModel.PathConfirm);
                            this._eventBusService.PostEvent(pathTableExits, "HandleCloseTab");
                        }
                        if (confirmModel.Invalid)
                        {
                            var errorMessage = new MIVENORResError();
                            errorMessage.ErrorParam = confirmModel.ErrorParam;
                            errorMessage.Detail = confirmModel.ErrorCode;
                            var serviceError = new ServiceException(errorMessage);
                            log.StatusDetail = confirmModel.ErrorCode;
                            log.StatusParam = JsonSerializer.Serialize(confirmModel.ErrorParam);
                            await this._logService.UpdateLog(log);

                            if (callbackExecute != null)
                                await callbackExecute(new CallbackExecuteRes
                                {
                                    Line = cmd.EditorLineNum,
                                    LineNumInCurrentScript = cmd.LineNumInCurrentScript,
                                    Status = false,
                                    Message = serviceError.GetMessage(),
                                    IsLastCommand = IsLastCommand,
                                    TotalLine = cmd.TotalLine,
                                    LineProgressBar = indexLineProgressBar,
                                    InDoScript = isInDO,
                                    InImportFolderScript = false,
                                    TotalLineProgressBar = totalLineProgressBar,
                                    CmdProgressBar = cmdDO != null ? cmdDO.Cmd : cmdDO?.Cmd,
                                    CmdScript = cmd.Cmd,
                                });
                            else
                            {
                                // Without a callback, the error is thrown here and handled by the
                                // ServiceException handler below.
                                throw new ServiceException(new MIVENORResError
                                {
                                    ErrorParam = confirmModel.ErrorParam,
                                    Detail = confirmModel.ErrorCode
                                });
                            }

                            break;
                        }
                    }

                    // Second callback, now carrying the parse result and the step flag.
                    if (callbackExecute != null)
                        await callbackExecute(new CallbackExecuteRes
                        {
                            Line = cmd.EditorLineNum,
                            LineNumInCurrentScript = cmd.LineNumInCurrentScript,
                            Status = true,
                            Parsed = parsedStr,
                            IsStepCommand = isStepCommand,
                            TotalLine = cmd.TotalLine,
                            LineProgressBar = indexLineProgressBar,
                            InDoScript = isInDO,
                            InImportFolderScript = false,
                            TotalLineProgressBar = totalLineProgressBar,
                            CmdProgressBar = cmdDO != null ? cmdDO.Cmd : cmdDO?.Cmd,
                            CmdScript = cmd.Cmd,
                            FileName = cmd.FileName
                        });

                    // Filled by HandleCommandBeforExecuteScript and sent to the engine as
                    // TableObjs.
                    var itemsToSave = new List<Table>();
                    await this.HandleCommandBeforExecuteScript(parsedStr, model, itemsToSave, tabPageName, log, isScript);

                    // If IsRunScript was cleared before this point, the command is not executed.
                    // The handler below turns code 999999999999 into message 020020-128.
                    if (!AppSettingUtils.IsRunScript)
                    {
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "999999999999",
                        });
                    }

                    // Start and end times use local time in yyyy/MM/dd HH:mm:ss form for the user
                    // log file entry.
                    var startExecCommandSpan = DateTime.Now;
                    var startExecCommand = startExecCommandSpan.ToString("yyyy/MM/dd HH:mm:ss");

                    // PARSED -> JSON ***** (RUN EXEC)
                    var execReq = new ExecuteScriptReqModel
                    {
                        Command = cmd.Cmd,
                        ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                        ReferenceProjectPath = path, // FOLDEREXPORT: using, Other command: empty
                        TableObj = parsed.Command == OPEN && parsed.OpenMode == SECONDARY ? model.SecondTableObj : model.TableObj,
                        IndexAddNewField = model.IndexAddNewField,
                        Table = Path.GetFileNameWithoutExtension(AppSettingUtils.PrimaryPathTable),
                        Hdf5Path = AppSettingUtils.PrimaryPathTable,
                        IsEditColumn = model.IsEditColumn,
                        AllHeaderColumn = model.AllHeaderColumn,
                        TableObjs = itemsToSave,
                        SecondTableObj = model.SecondTableObj ?? this._secondTableObj,
                        SecondTable = Path.GetFileNameWithoutExtension(AppSettingUtils.SecondaryPathTable),
                        TableExistsPath = pathTableExits,
                        DeleteField = model.DeleteField,
                        IsUpdateFieldToSaveLog = model.IsUpdateFieldToSaveLog,
                        ImportExcelData = model.ImportExcelData,
                        LanguageSetting = AppSettingUtils.Language,
                        IsScript = model.IsScript,
                        MIVENORUserName = AppSettingUtils.UserName ?? "",
                        TemplateFormat = model.TemplateFormat,
                        PageChart = model.PageChart,
                        ParamChart = model.ParamChart,
                        ListTableObj = this._listTablesObj,
                    };

                    // Show progressbar for COMMAND_PROGRESS
                    if (COMMAND_PROGRESS.Contains(cmdType.ToString()))
                    {
                        // For command types listed in COMMAND_PROGRESS, a progress bar is started
                        // through the socket service before execution, tied to the request's
                        // IpcChannelId. The final callback later reports 100 percent for these
                        // types.
                        var socketService = SocketService.GetInstance();
                        socketService.RunProgressBar(callbackExecute, new CallbackExecuteRes
                        {
                            Line = cmd.EditorLineNum,
                            LineNumInCurrentScript = cmd.LineNumInCurrentScript,
                            Status = true,
                            Parsed = parsedStr,
                            IsStepCommand = isStepCommand,
                            TotalLine = cmd.TotalLine,
                            LineProgressBar = 0,
                            InDoScript = isInDO,
                            InImportFolderScript = false,
                            InOtherFuncScript = true,
                            TotalLineProgressBar = 0,
                            CmdProgressBar = "",
                            CmdScript = "",
                            Percentage = 0,
                            FileName = cmd.FileName
                        }, execReq.IpcChannelId, cmdType, isScript);
                    }

                    // resExec is replaced only when execution returns. A failing command leaves
                    // the previous value, which the method returns if no later command succeeds.
                    resExec = await APIUtils.ExecuteCommand<string>(execReq, cmdType); // PARSED -> JSON

                    var execData = JsonSerializer.Deserialize<BaseExecScript>(resExec);

                    var finishTimeSpan = DateTime.Now;

                    var endExecCommand = finishTimeSpan.ToString("yyyy/MM/dd HH:mm:ss");

                    // Check not table name of temp file in script
                    if (confirmModel != null && !string.IsNullOrEmpty(confirmModel.TableNameDuplicate))
                    {
                        this.CheckTableNameExists(confirmModel.TableNameDuplicate, TABLE_FORDER_IN_PROJECT);
                    }
                    /*************** Process data exec completed ***************/

                    /*
                     * HANDLE SAVE LOG AFTER SUCCESS RUN SCRIPT
                     */
                    if (COMMAND_REQUIRED_SAVE_LOG.Contains(log.Command)
                        || log.Command == "CREATE CHART"
                        || log.Command == "CREATE DATA CHART"
                        || log.Command == "DEFINE RELATION CHART")
                    {
                        // Commands in COMMAND_REQUIRED_SAVE_LOG, plus the three chart-building
                        // commands, also get a user log file entry built from the parse result,
                        // the response and the two timestamps.
                        var logCommand = this.HandleLogCommand(parsedStr, resExec, startExecCommand, endExecCommand);
                        this._handleLogService?.WriteUserLogFile(log.Command, logCommand);
                    }

                    /*
                     * HANDLE SERVICE COMMAND
                     */
                    if (!model.IsUpdateFieldToSaveLog)
                    {
                        // Skipped when model.IsUpdateFieldToSaveLog is set; otherwise
                        // HandleServiceExec acts on the response with the last-command and step
                        // flags.
                        await this.HandleServiceExec(execData.ParsedModel.Command, resExec, IsLastCommand, isStepCommand, isScript, cmd);
                    }

                    // Set for IMPORT or IMPORT FOLDER bodies whose last two space-separated words
                    // are ALLCHAR and ALLFIELDS. A body of two words or fewer never matches.
                    var isMove65Character = false;
                    if (execData.ParsedModel.Command == COMMAND_NAME_IMPORT || execData.ParsedModel.Command == COMMAND_NAME_IMPORT_FOLDER)
                    {
                        var logCmdPart = log.Body.Split(" ");
                        var logCmdPartLength = logCmdPart.Length;
                        if (logCmdPartLength > 2 && logCmdPart[logCmdPartLength - 1] == "ALLFIELDS" && logCmdPart[logCmdPartLength - 2] == "ALLCHAR")
                        {
                            isMove65Character = true;
                        }
                    }

                    // Handle action edit, save for COMMAND_NAME_IMPORT
                    if (execData.ParsedModel.Command == COMMAND_NAME_IMPORT && model.AllHeaderColumn == null || isMove65Character)
                    {
                        // Set view for command import
                        var importModel = JsonSerializer.Deserialize<CommandOptionsImportModel>(parsedStr);
                        // This branch runs for IMPORT with a null AllHeaderColumn, or for any
                        // import matched above, because && binds tighter than ||. The options get
                        // the insert index returned by the engine.
                        importModel.InsertFieldsIndex = execData.ParsedModel.InsertFieldsIndex;
                        // HANDLE GETTING FIELD WITHOUT PANNEL CONFIG (TEST IN SCRIPT, API)
                        if (importModel.Fields.Count == 0)
                        {
                            // When no fields were configured, one field is added per schema column
                            // of the imported table.
                            foreach (var schema in execData.ParsedModel.Table.Schemas)
                            {
                                // Types map as str to COLUMN_TYPE_C, int64 to COLUMN_TYPE_N,
                                // float64 to COLUMN_TYPE_F and datetime to COLUMN_TYPE_D; any
                                // other type falls back to COLUMN_TYPE_C, and a missing decimal
                                // count becomes 0.
                                importModel.Fields.Add(new Fields
                                {
                                    Name = schema.ScriptName,
                                    Type = schema.Type == "str" ? COLUMN_TYPE_C :
                                        schema.Type == "int64" ? COLUMN_TYPE_N :
                                        schema.Type == "float64" ? COLUMN_TYPE_F :
                                        schema.Type == "datetime" ? COLUMN_TYPE_D : COLUMN_TYPE_C,
                                    DisplayName = schema.DisplayName,
                                    IsSeparator = schema.DisplayFormat,
                                    Format = schema.DisplayFormat,
                                    Decimal = schema.DecimalPointDigits ?? 0,
                                });
                            }
                        }

                        log.CommandOptions = JsonSerializer.Serialize(importModel);
                    }
                    else if (execData.ParsedModel.Command == JOIN)
                    {
                        // JOIN and COMPILE options get the row counts of both tables from the
                        // response; COMPILE stores them as aggregation and linked rows.
                        var joinModel = JsonSerializer.Deserialize<CommandOptionsJoinModel>(parsedStr);
                        joinModel.PrimaryTableRows = execData.PrimaryTableRows;
                        joinModel.SecondaryTableRows = execData.SecondaryTableRows;
                        log.CommandOptions = JsonSerializer.Serialize(joinModel);
                    }
                    else if (execData.ParsedModel.Command == COMPILE)
                    {
                        var compileModel = JsonSerializer.Deserialize<CommandOptionsCompileModel>(parsedStr);
                        compileModel.AggregationTableRows = execData.PrimaryTableRows;
                        compileModel.LinkedTableRows = execData.SecondaryTableRows;
                        log.CommandOptions = JsonSerializer.Serialize(compileModel);
                    }
                    else if (isStepCommand && cmd.FirstToken == OPEN)
                    {
                        if (cmd.Cmd.EndsWith("SECONDARY"))
                        {
                            // A step-mode OPEN ... SECONDARY keeps the returned table in
                            // _secondTableObj, the fallback secondary table for later requests.
                            this._secondTableObj = execData.TableObj;
                        }
                    }
                    else if (execData.ParsedModel.Command == AGE)
                    {
                        // AGE options carry the whole parsed model returned by the engine.
                        var ageModel = JsonSerializer.Deserialize<CommandOptionsAgeModel>(parsedStr);
                        ageModel.ParsedModel = execData.ParsedModel;
                        log.CommandOptions = JsonSerializer.Serialize(ageModel);
                    }

                    if (model.IsMore65ChanracterFieldName)
                    {
                        log.StatusParam = "020020-124";
                    }

                    // UPDATE LOG
                    // REMOVE PROJECT PATH TO SAVE LOG
                    if (cmd.FirstToken != EXPORT
                        && cmd.FirstToken != DOCUMENT
                        && cmd.FirstToken != FOLDEREXPORT)
                    {
                        // Second stripping pass before the update. Unlike the first, it removes no
                        // chart folder and no bare source folder for download links. Text that is
                        // already relative no longer holds the absolute prefixes and is left as it
                        // is.
                        if (cmd.FirstToken == COMMAND_NAME_IMPORT ||
                            cmd.FirstToken == COMMAND_NAME_IMPORT_FOLDER ||
                            cmd.FirstToken == COMMAND_NAME_IMPORT_FOLDER ||
                            cmd.FirstToken == "TEMPLATE IMPORT" ||
                            cmd.Cmd.StartsWith(COMMAND_NAME_EXTRACT_EXCELINFO))
                        {
                            log.Body = log.Body.Replace(pathTableNow + "\\", "");
                            log.Body = log.Body.Replace(pathSourcetableNow + "\\", "");
                            log.Body = log.Body.Replace(Path.GetDirectoryName(AppSettingUtils.LastProjectPath) + "\\", "");
                        }
                        else
                        {
                            log.Body = log.Body.Replace(pathTableNow + "\\", "");
                            log.Body = log.Body.Replace(pathScriptNow + "\\", "");
                            log.Body = log.Body.Replace(pathLogNow + "\\", "");
                            log.Body = log.Body.Replace(pathResultNow + "\\", "");
                            log.Body = log.Body.Replace(pathSourcetableNow + "\\", "");
                        }
                    }
                    else if (cmd.FirstToken == FOLDEREXPORT)
                    {
                        log.Body = log.Body.Replace(Path.GetDirectoryName(AppSettingUtils.LastProjectPath) + "\\", "");
                    }

                    // Remove project path table
                    if (log.Command == COMMAND_NAME_IMPORT_FOLDER ||
                        cmd.Cmd.StartsWith(COMMAND_NAME_EXTRACT_EXCELINFO))
                    {
                        // IMPORT FOLDER and EXCELINFO extraction bodies can name the source folder
                        // itself, so its path is removed even without a trailing separator.
                        log.Body = log.Body.Replace(pathSourcetableNow, "");
                    }

                    // Remove .hdf5
                    if (execData.ParsedModel.TableObject != null && execData.ParsedModel.TableObject.FileFullPath != null)
                    {
                        // The table's relative name loses its extension in the body. A table at
                        // <table folder>\sales becomes "sales.hdf5" once the extension is added,
                        // and "sales.hdf5" in the body is replaced by "sales", the last five
                        // characters being cut.
                        var tableFilePath = execData.ParsedModel.TableObject.FileFullPath;
                        if (!tableFilePath.EndsWith(".hdf5", StringComparison.OrdinalIgnoreCase))
                        {
                            tableFilePath += ".hdf5";
                        }
                        log.Body = log.Body.Replace(tableFilePath.Replace(pathTableNow + "\\", ""), tableFilePath.Replace(pathTableNow + "\\", "").Substring(0, tableFilePath.Replace(pathTableNow + "\\", "").Length - 5));
                    }

                    if (execData.TableObj != null && !string.IsNullOrEmpty(execData.TableObj.FileFullPath))
                    {
                        // The same five-character cut is applied to the result table's path
                        // relative to the table folder.
                        log.Body = log.Body.Replace(execData.TableObj.FileFullPath.Replace(pathTableNow + "\\", ""), execData.TableObj.FileFullPath.Replace(pathTableNow + "\\", "").Substring(0, execData.TableObj.FileFullPath.Replace(pathTableNow + "\\", "").Length - 5));
                    }

                    // Assing data log
                    log.ImportFileSource = parsed?.ImportFileSource;
                    if (execData.ParsedModel.Command == EXPORT)
                    {
                        // EXPORT logs record the first export path as SourceTable; an empty list
                        // throws and reaches the general handler.
                        var obj = JsonSerializer.Deserialize<ExportExecResModel>(resExec);
                        log.SourceTable = obj.ExportPaths.First();
                    }
                    else
                    {
                        if (execData.TableObj != null && !string.IsNullOrEmpty(execData.TableObj.FileFullPath) && !execData.TableObj.FileFullPath.Contains('\\') && execData.TableObj.FileFullPath.EndsWith(".hdf5"))
                        {
                            // A bare name such as sales.hdf5 becomes a full path under the table
                            // folder. execData itself is changed, so the final callback also sees
                            // the full path.
                            execData.TableObj.FileFullPath = $"{pathTableNow}\\{execData.TableObj.FileFullPath}";
                        }
                        // SourceTable prefers the result table and falls back to the parsed source
                        // table.
                        log.SourceTable = execData.TableObj != null ? execData.TableObj.FileFullPath : parsed?.SourceTable;
                    }
                    log.Status = true;
                    // RecordNum is the engine's row count. StatusDetail is one less than the
                    // number of ModelData entries (11 entries give "10") and stays null when
                    // ModelData is null.
                    log.RecordNum = execData.RowCount.ToString();
                    log.StatusDetail = execData.ModelData?.Count - 1 is int v ? v.ToString() : null;

                    if (execData.OldColumnNames != null && execData.ParsedModel.Command == CROSSTAB)
                    {
                        // CROSSTAB's old column names are copied into DataToTable so they are
                        // serialized with it into ModelData below.
                        execData.DataToTable.OldColumnNames = execData.OldColumnNames;
                    }

                    // AGE with a preview stores the preview text. A command without a result
                    // TableObject stores DataToTable, or ModelData when DataToTable is null. A
                    // command with one stores nothing. SAMPLE_ON, IMPORT FOLDER, OPEN and DEFINE
                    // override this below.
                    log.ModelData = execData.ParsedModel.Command == AGE && execData.DataToPreview != null ? execData.DataToPreview.ToString()
                        : execData.ParsedModel.TableObject == null ?
                        execData.DataToTable != null ? JsonSerializer.Serialize(execData.DataToTable)
                        : JsonSerializer.Serialize(execData.ModelData)
                        : string.Empty;

                    if (execData.ParsedModel.Command == SAMPLE_ON)
                    {
                        log.ModelData = JsonSerializer.Serialize(execData.DataToTable);
                    }

                    if (log.Body.Contains(COMMAND_NAME_IMPORT_FOLDER))
                    {
                        // Chosen by the body containing the IMPORT FOLDER text, not by the command
                        // token. Each item must read as text with "$$" before a status, e.g.
                        // "X$$OK"; an item without "$$" throws and reaches the general handler.
                        // The first item whose status is not OK marks the log failed and ends the
                        // scan, and outside a script a warning box is shown first.
                        log.ModelData = JsonSerializer.Serialize(execData.ModelData);
                        foreach (var item in execData.ModelData)
                        {
                            if (item.ToString().Split("$$")[1] != "OK")
                            {
                                log.Status = false;
                                if (isScript)
                                {
                                    break;
                                }
                                MessageBox.Show(ServiceProvider.GetService<ILanguageService>().GetMessage("Warning_Message_encodes_different"), "Warning Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        }
                    }

                    // Assign FormParent
                    if (log.Command == SIZE)
                    {
                        // SIZE options get the caller's FormParent.
                        var sizeModel = JsonSerializer.Deserialize<CommandOptionsSampleSizeModel>(parsedStr);
                        sizeModel.FormParent = model.FormParent;
                        log.CommandOptions = JsonSerializer.Serialize(sizeModel);
                    }

                    if (execData.ParsedModel.Command == OPEN || execData.ParsedModel.Command == "DEFINE")
                    {
                        // OPEN and DEFINE keep no data in the log.
                        log.ModelData = string.Empty;
                    }

                    // Collected before RENAME FIELD line breaks are added, so the export-log form
                    // receives the body on one line.
                    listCommandExecuted.Add(log.Body);
                    if (cmd.FirstToken == RENAME_FIELD)
                    {
                        log.Body = Regex.Replace(log.Body, @"\s+RENAME FIELD", "\nRENAME FIELD");
                    }
                    // Final update of this command's entry, with Status true unless IMPORT FOLDER
                    // found a failed item.
                    await this._logService.UpdateLog(log);

                    // Stays null except for COMMAND_PROGRESS types, where the progress bar started
                    // before execution is reported complete.
                    int? percent = null;

                    if (COMMAND_PROGRESS.Contains(cmdType.ToString()))
                    {
                        percent = 100;
                    }

                    // EXECUTE SCRIPT STEP BY STEP
                    if (callbackExecute != null)
                    {
                        // Final callback with the full response, the success and last-command
                        // flags, and the next step line.
                        await callbackExecute(new CallbackExecuteRes
                        {
                            Line = cmd.EditorLineNum,
                            LineNumInCurrentScript = cmd.LineNumInCurrentScript,
                            Status = true,
                            ExecScriptData = execData,
                            IsLastCommand = IsLastCommand,
                            Parsed = parsedStr,
                            IsSuccess = true,
                            IsStepCommand = isStepCommand,
                            StepCommandNextLine = this._stepCommandNextLine,
                            TotalLine = cmd.TotalLine,
                            LineProgressBar = indexLineProgressBar,
                            InDoScript = isInDO,
                            InImportFolderScript = false,
                            TotalLineProgressBar = totalLineProgressBar,
                            CmdProgressBar = cmdDO != null ? cmdDO.Cmd : cmdDO?.Cmd,
                            CmdScript = cmd.Cmd,
                            Percentage = percent,
                            FileName = cmd.FileName
                        });

                    }

                    if (IsLastCommand)
                    {
                        if (!isStepCommand && endLine == null)
                        {
                            // After a full run ends, no primary table remains. In step mode, and
                            // when a run stops at a breakpoint (endLine), it is kept for the next part.
                            AppSettingUtils.PrimaryPathTable = string.Empty; // Empty to reset PrimaryPathTable
                        }
                        // The log view is refreshed once, after the last command, rather than
                        // after every command.
                        this._eventBusService.PostEvent(null, "HandleRefreshLog");
                    }
                    if (execData.ParsedModel.Command == COMMAND_NAME_IMPORT)
                    {
                        // After an IMPORT, the imported table's path is posted to
                        // HandleAfterImport.
                        this._eventBusService.PostEvent(execData.ParsedModel.TableObject.FileFullPath, "HandleAfterImport");
                    }

                    // The per-command references are cleared at the end of each successful
                    // iteration.
                    path = null;
                    parsedCommandReqModel = null;
                    parsed = null;
                    pathTableExits = null;
                    confirmModel = null;
                    itemsToSave = null;
                    startExecCommand = null;
                    execData = null;
                    endExecCommand = null;
                }
                catch (ServiceException serviceException)
                {
                    // Any service error clears IsRunScript; the paths that let the run go on set
                    // it again before continue.
                    AppSettingUtils.IsRunScript = false;
                    if (serviceException.ErrorCode == "020020-045")
                    {
                        // Code 020020-045 is logged as User_Declined_Overwrite_Table and the log
                        // view is refreshed. In a script, commands listed in IGNORE_THROW_SCRIPT
                        // go on with the next command. Any other case restores the settings and
                        // rethrows through ThrowServiceException with the command and the script
                        // name.
                        log.StatusDetail = "User_Declined_Overwrite_Table";
                        await this._logService.UpdateLog(log);
                        this._eventBusService.PostEvent(null, "HandleRefreshLog");

                        // Do not throw exception if running script and command is bot manager command
                        if (isScript && IGNORE_THROW_SCRIPT.Contains(log.Command))
                        {
                            AppSettingUtils.IsRunScript = true;
                            // Setting IsRunScript again lets the check before the next execution
                            // pass.
                            continue;
                        }

                        // The throw skips the restore at the end of the method.
                        AppSettingUtils.IsSaveAutoLogScript = currentSaveLogStatus;
                        AppSettingUtils.IsRunFromScript = false;
                        ThrowServiceException(serviceException, cmd, ScriptService.FileName);
                        continue;
                    }

                    // Other service errors store their code and parameters; for 020020-067, the
                    // parameters also become the log's model data.
                    log.StatusDetail = serviceException.ErrorCode;
                    log.StatusParam = JsonSerializer.Serialize(serviceException.ErrorParam);
                    if (serviceException.ErrorCode == "020020-067")
                    {
                        log.ModelData = JsonSerializer.Serialize(serviceException.ErrorParam);
                    }
                    // Save log
                    await this._logService.UpdateLog(log);

                    // msg starts as the exception's own message and may be replaced below before
                    // it reaches the user log file. The callback always gets the original message.
                    var msg = serviceException.GetMessage();
                    var languageService = ServiceProvider.GetService<ILanguageService>();
                    // If have callbackExecute function exec it
                    if (callbackExecute != null)
                        await callbackExecute(new CallbackExecuteRes
                        {
                            Line = cmd.EditorLineNum,
                            LineNumInCurrentScript = cmd.LineNumInCurrentScript,
                            Status = false,
                            Message = serviceException.GetMessage(),
                            ErrorLine = serviceException.ErrorLine,
                            ErrorIndex = serviceException.ErrorIndex,
                            ErrorLength = serviceException.SelectionLength,
                            StepCommandNextLine = this._stepCommandNextLine,
                            TotalLine = cmd.TotalLine,
                            LineProgressBar = indexLineProgressBar,
                            InDoScript = isInDO,
                            InImportFolderScript = false,
                            TotalLineProgressBar = totalLineProgressBar,
                            CmdProgressBar = cmdDO != null ? cmdDO.Cmd : cmdDO?.Cmd,
                            CmdScript = cmd.Cmd,
                            FileName = cmd.FileName
                        });
                    if (serviceException.ErrorCode == "020020-054")
                    {
                        // 020020-054 appends its parameters, so a message M with parameters a and
                        // b becomes "M: a b".
                        msg = serviceException.GetMessage() + ": " + string.Join(" ", serviceException.ErrorParam);
                    }

                    if (serviceException.ErrorCode == "040-002" || serviceException.ErrorCode == "040-004")
                    {
                        // 040-002 and 040-004 use message 999-999-100037. In a script, the
                        // incomplete-append form is shown and the loop ends with break, which
                        // skips the view refresh and the user log entry below, and the method
                        // returns normally.
                        msg = languageService.GetMessage("999-999-100037");
                        if (isScript)
                        {
                            new UIService().ShowFormAppendIncomplete(serviceException);
                            break;
                        }
                    }

                    if (serviceException.ErrorCode == "040-001")
                    {
                        // The code is rewritten on the exception itself, so a later rethrow
                        // carries 02005-012.
                        serviceException.ErrorCode = "02005-012";
                        msg = languageService.GetMessage("02005-012");
                    }
                    else if (serviceException.ErrorCode == "999999999999")
                    {
                        // 999999999999 is raised when IsRunScript was cleared before execution,
                        // and is shown as message 020020-128.
                        msg = languageService.GetMessage("020020-128");
                    }
                    else if (serviceException.ErrorCode == "020020-220"
                        || serviceException.ErrorCode == "999-999-100030"
                        || serviceException.ErrorCode == "020020-221"
                        || serviceException.ErrorCode == "999-999-100027"
                        || serviceException.ErrorCode == "999-999-100026"
                        || serviceException.ErrorCode == "02005-013")
                    {
                        // These codes rethrow at once, without the view refreshes or the user log
                        // file entry below.
                        AppSettingUtils.IsSaveAutoLogScript = currentSaveLogStatus;
                        AppSettingUtils.IsRunFromScript = false;
                        ThrowServiceException(serviceException, cmd, ScriptService.FileName);
                    }

                    // Both views are refreshed after any other service error, whether the run goes
                    // on or stops.
                    this._eventBusService.PostEvent(null, "HandleRefreshLog");
                    this._eventBusService.PostEvent(false, "RefreshTreeNode");

                    // WRITE ERROR TO USER LOG FILE
                    if (COMMAND_REQUIRED_SAVE_LOG.Contains(log.Command))
                    {
                        var logCommand = new LogCommandModel
                        {
                            CommandName = log.Command,
                            Status = ERROR_EXECUTE_SCRIPT,
                            ContentError = msg,
                        };
                        // Only commands in COMMAND_REQUIRED_SAVE_LOG get a user log file entry,
                        // holding the possibly replaced message.
                        this._handleLogService?.WriteUserLogFile(log.Command, logCommand);
                    }

                    msg = null;
                    languageService = null;

                    // Do not throw exception if running script and command is bot manager command
                    if (isScript && IGNORE_THROW_SCRIPT.Contains(log.Command))
                    {
                        // In a script, commands listed in IGNORE_THROW_SCRIPT go on with the next
                        // command. The exception is DELETE CHART failing with 060026-0042 while a
                        // chart file is open, which stops the run.
                        if (!(!string.IsNullOrEmpty(AppSettingUtils.OpeningChartFilePath)
                            && log.Command == "DELETE CHART"
                            && serviceException.ErrorCode == "060026-0042"))
                        {
                            AppSettingUtils.IsRunScript = true;
                            continue;
                        }
                    }

                    // Check command with script -> return exception error
                    AppSettingUtils.IsSaveAutoLogScript = currentSaveLogStatus;
                    AppSettingUtils.IsRunFromScript = false;
                    ThrowServiceException(serviceException, cmd, ScriptService.FileName);
                    serviceException = null;
                }
                catch (NotSupportedException)
                {
                }

                // COMMON EXCEPTION
                catch (Exception e)
                {
                    // A NotSupportedException is caught above with an empty handler, so the loop
                    // moves on and the entry stays as first created. Every other exception clears
                    // IsRunScript here. Three cases count as engine stops: an inner exception from
                    // System.Net.Sockets, and the messages "stop api cpp" and "stop command cpp".
                    AppSettingUtils.IsRunScript = false;
                    // Error not caused by stopping the engine
                    if (e.InnerException?.Source != "System.Net.Sockets"
                        && e.Message != "stop api cpp"
                        && e.Message != "stop command cpp")
                    {
                        // An ordinary failure stores its message, reports it, writes the user log
                        // entry for required commands and refreshes both views. In a script,
                        // commands in IGNORE_THROW_SCRIPT then continue; anything else restores
                        // the settings and rethrows the original exception.
                        log.StatusDetail = e.Message;
                        await this._logService.UpdateLog(log);
                        if (callbackExecute != null)
                            await callbackExecute(new CallbackExecuteRes
                            {
                                Line = cmd.EditorLineNum,
                                LineNumInCurrentScript = cmd.LineNumInCurrentScript,
                                Status = false,
                                Message = e.Message,
                                StepCommandNextLine = this._stepCommandNextLine,
                                TotalLine = cmd.TotalLine,
                                LineProgressBar = indexLineProgressBar,
                                InDoScript = isInDO,
                                InImportFolderScript = false,
                                TotalLineProgressBar = totalLineProgressBar,
                                CmdProgressBar = cmdDO != null ? cmdDO.Cmd : cmdDO?.Cmd,
                                CmdScript = cmd.Cmd
                            });
                        // WRITE ERROR TO USER LOG FILE
                        if (COMMAND_REQUIRED_SAVE_LOG.Contains(log.Command))
                        {
                            var logCommandSaveLog = new LogCommandModel
                            {
                                CommandName = log.Command,
                                Status = ERROR_EXECUTE_SCRIPT,
                                ContentError = log.StatusDetail,
                            };
                            this._handleLogService?.WriteUserLogFile(log.Command, logCommandSaveLog);
                        }

                        this._eventBusService.PostEvent(null, "HandleRefreshLog");
                        this._eventBusService.PostEvent(false, "RefreshTreeNode");

                        // Do not throw exception if running script and command is bot manager command
                        if (isScript && IGNORE_THROW_SCRIPT.Contains(log.Command))
                        {
                            AppSettingUtils.IsRunScript = true;
                            continue;
                        }
                        else
                        {
                            // The throw skips the restore at the end of the method.
                            AppSettingUtils.IsSaveAutoLogScript = currentSaveLogStatus;
                            AppSettingUtils.IsRunFromScript = false;
                            throw;
                        }
                    }
                    else if (e.Message == "stop command cpp")
                    {
                        // "stop command cpp" removes this command's log entry and turns auto-save
                        // off until the end of the method, which restores the saved value. In a
                        // script, commands in COMMAND_REQUIRED_SAVE_LOG set IsRunScript again and
                        // the loop goes on. Otherwise IsRunScript stays false here, which the
                        // check after HandleCommandBeforExecuteScript turns into an error for the
                        // next command unless something sets it again first.
                        this._logService.RemoveLog(string.Empty, log.Id);
                        AppSettingUtils.IsSaveAutoLogScript = false;
                        if (isScript && COMMAND_REQUIRED_SAVE_LOG.Contains(log.Command))
                        {
                            AppSettingUtils.IsRunScript = true;
                        }
                        this._eventBusService.PostEvent(false, "RefreshTreeNode");
                        continue;
                    }
                    // Socket errors and "stop api cpp" end the run. The entry is logged with
                    // message 020020-128, the last parse result goes to RemoveFileTemporary, the
                    // user log file gets an error entry, and a new ServiceException with code
                    // 999999999999 replaces the original.
                    log.StatusDetail = ServiceProvider.GetService<ILanguageService>().GetMessage("020020-128");
                    await this._logService.UpdateLog(log);
                    if (!string.IsNullOrEmpty(parsedStr))
                    {
                        ServiceProvider.GetService<IStopScriptService>().RemoveFileTemporary(parsedStr);
                    }

                    var logCommand = new LogCommandModel
                    {
                        CommandName = log.Command,
                        Status = ERROR_EXECUTE_SCRIPT,
                        ContentError = ServiceProvider.GetService<ILanguageService>().GetMessage("020020-128"),
                    };
                    this._handleLogService?.WriteUserLogFile(log.Command, logCommand);
                    this._eventBusService.PostEvent(false, "RefreshTreeNode");
                    AppSettingUtils.IsSaveAutoLogScript = currentSaveLogStatus;
                    AppSettingUtils.IsRunFromScript = false;
                    throw new ServiceException(new MIVENORResError { Detail = "999999999999" });
                }
                finally
                {
                    // Runs for every command whatever its outcome, including break, continue and
                    // throw. The log entry joins logExecuted, and the drive copy downloaded for
                    // the command is deleted.
                    logExecuted.Add(log);
                    this._driveService.ScriptDoDelete(cmd);
                }
            }

            // Only calls with isScript false whose auto-save is still on reach the export-log
            // form, and only when the last command in the list is in COMMAND_REQUIRED_SAVE_LOG.
            // All script files are saved first. A "stop command cpp" during the loop turns
            // auto-save off and so suppresses the form.
            if (AppSettingUtils.IsSaveAutoLogScript && !isScript)
            {
                if (COMMAND_REQUIRED_SAVE_LOG.Contains(commands.LastOrDefault()?.FirstToken))
                {
                    this._eventBusService.PostEvent(null, "TriggerSaveAllScriptFile");
                    ServiceProvider.GetService<IUIService>().ShowFormExportLogScript(listCommandExecuted, logExecuted);
                }
            }
            // Restores auto-save and clears both run flags on a normal return, including after a
            // break out of the loop.
            AppSettingUtils.IsSaveAutoLogScript = currentSaveLogStatus;

            AppSettingUtils.IsRunScript = false;
            AppSettingUtils.IsRunFromScript = false;

            // An empty string when no command reached ExecuteCommand, for example when every
            // command was a DO line or failed first.
            return resExec;
        }
    }
}
