/*
 * Runs a project's .scp scripts without the main window, either from command-line arguments or as
 * a scheduled task's job when a task id is given. RunBatchAsync picks the path. Both paths call
 * PreCheckBatchAsync, which parses the arguments into _pathProject and _listScriptName and checks
 * the project, proxy and login. Each path then sends one "DO name.scp" command per script, in
 * order. The script service calls CallbackExecute during each run; it keeps the progress count and
 * the per-table row lines that SendMail later puts into the result mail. Console runs print
 * progress and errors, while scheduled runs write the outcome to the task and mail it.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace Services
{
    public class MIVENORBatchConsole
    {
        public const Int32 ATTACH_PARENT_PROCESS = -1; // use the console of the parent.
        /// <summary>
        /// Returns false when there is no parent console to attach to; RunBatchConsoleAsync
        /// switches the console to UTF-8 only when this returns true.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool AttachConsole(int dwProcessId);

        private ITaskSchedulerService _taskSchedulerService;
        private ILanguageService _languageService;
        private IScriptService _scriptService;
        private IMailService _mailService;
        private IProjectDirectoryService _projectDirectoryService;
        private IAuthencationService _authencationService;

        /// <summary>
        /// Raw command-line arguments. Validation never inspects index 0 and expects -project at 1,
        /// its value at 2, -script at 3 and script names after that.
        /// </summary>
        private string[] _paramBatch;
        private string _scheduleTaskId { get; set; }
        private string _pathProject { get; set; }

        /// <summary>
        /// Script names in run order, as given on the command line; SendMail replaces each name it
        /// finds with the full path of its .scp file.
        /// </summary>
        private List<String> _listScriptName { get; set; } = new List<string>();
        /// <summary>
        /// Last LineProgressBar value seen by CallbackExecute; a report repeating this value is not
        /// counted again.
        /// </summary>
        private int _currentIdxExecuteScript = 0;
        private string _currentScriptName = "";
        private DateTime _startTime;
        /// <summary>
        /// Number of distinct progress steps reported across all scripts; SendMail reports it as
        /// the count of succeeded commands.
        /// </summary>
        private int _countCommandSuccess = 0;
        /// <summary>
        /// Table names from the scheduled task's notification setting; this stays null for console
        /// runs or when the task names no tables.
        /// </summary>
        private string[] _targetTables;
        /// <summary>
        /// Lines of the form 「table」label : rows, collected when a command completes and joined
        /// into the mail body.
        /// </summary>
        private List<string> _targetTableResult { get; set; } = new List<string>();

        private DataTaskSchedulerModel _dataTaskSchedulerModel;
        /// <summary>
        /// True when a schedule task id was given; it sends results to the task status and mail
        /// instead of the console.
        /// </summary>
        private bool _isRunBatchFromScheduleTask;

        /// <summary>
        /// Registers the web, UI, language and mail implementations, then calls the parameterless
        /// Register and loads the language resources. Only after that are the fields resolved, so
        /// they receive the implementations registered here.
        /// </summary>
        public MIVENORBatchConsole(string[] paramBatch, string scheduleTaskId)
        {
            _scheduleTaskId = scheduleTaskId;
            _paramBatch = paramBatch;
            _isRunBatchFromScheduleTask = !string.IsNullOrEmpty(_scheduleTaskId);

            ServiceProvider.Register<IWebService, WebService>();
            ServiceProvider.Register<IUIService, UIService>();
            ServiceProvider.Register<ILanguageService, LanguageService>();
            ServiceProvider.Register<IMailService, MailService>();
            ServiceProvider.Register();
            LanguageUtils.LoadLanguage();

            _taskSchedulerService = ServiceProvider.GetService<ITaskSchedulerService>();
            _languageService = ServiceProvider.GetService<ILanguageService>();
            _scriptService = ServiceProvider.GetService<IScriptService>();
            _mailService = ServiceProvider.GetService<IMailService>();
            _projectDirectoryService = ServiceProvider.GetService<IProjectDirectoryService>();
            _authencationService = ServiceProvider.GetService<IAuthencationService>();
        }

        /// <summary>
        /// Catches exceptions from either path and reports them as a console message or an error
        /// mail.
        /// </summary>
        public async Task RunBatchAsync()
        {
            try
            {
                if (_isRunBatchFromScheduleTask)
                {
                    await RunBatchFromScheduleTaskAsync();
                    return;
                }
                await RunBatchConsoleAsync();
            } catch (ServiceException se)
            {
                // Errors with these two codes are neither printed nor mailed; the batch just ends.
                if (se.ErrorCode != "999999999999" && se.ErrorCode != "020020-045")
                {
                    string messageError = Languages.Batch_error;
                    // Code 045005-005 gets its own resource text instead of the exception's
                    // message. messageError is printed only in console mode, because scheduled
                    // mode reports through SendMail.
                    messageError += se.ErrorCode == "045005-005" ? Languages._045005_005 : se.GetMessage();
                    if (_isRunBatchFromScheduleTask)
                    {
                        try
                        {
                            await SendMail(se);
                        } catch (Exception ex)
                        {
                            // If the error mail cannot be sent, the mail failure is written to an
                            // error log file and SendUserLog is called for the project log folder.
                            IHandleLogService _handleLogService = ServiceProvider.GetService<IHandleLogService>();

                            await _handleLogService.CreateLogErrorFile(ex.Message, AppConstant.APPLICATION_VERSION);
                            await _handleLogService.SendUserLog(LogFolder.LogProject.ToString());
                        }
                    } else
                    {
                        Console.WriteLine(messageError);
                    }
                }
            } catch (Exception e)
            {
                // Any other exception is reported with the generic _001005_999 text; the
                // exception's own message is not passed on.
                if (_isRunBatchFromScheduleTask)
                {
                    try
                    {
                        await SendMail(new ServiceException(Languages._001005_999));
                    } catch (Exception ex)
                    {
                        IHandleLogService _handleLogService = ServiceProvider.GetService<IHandleLogService>();

                        await _handleLogService.CreateLogErrorFile(ex.Message, AppConstant.APPLICATION_VERSION);
                        await _handleLogService.SendUserLog(LogFolder.LogProject.ToString());
                    }
                }
                else
                {
                    Console.WriteLine(Languages.Batch_error + Languages._001005_999);
                }
            }
        }

        /// <summary>
        /// Reads the task's stored JSON settings before validation, so the notification tables and
        /// mail address are known. If the task is not found, _dataTaskSchedulerModel stays null and
        /// SendMail sends no mail.
        /// </summary>
        private async Task RunBatchFromScheduleTaskAsync()
        {
            // Lấy thông tin task schedule
            var task = _taskSchedulerService.GetInfoTask("", _scheduleTaskId);
            if (task is not null)
            {
                _dataTaskSchedulerModel = JsonSerializer.Deserialize<DataTaskSchedulerModel>(task.Definition.Data);
                if (!string.IsNullOrEmpty(_dataTaskSchedulerModel?.NotificationTargetTable))
                {
                    // Splits the comma-separated list, trims each entry and drops duplicates: "T1,
                    // T2,,T1" gives ["T1", "T2"].
                    _targetTables = _targetTables = _dataTaskSchedulerModel.NotificationTargetTable
                        .Split(",", StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim())
                        .Distinct().ToArray();
                }
            }
            // Runs after the task is read, so a validation or login failure still reaches SendMail
            // with the task data loaded.
            await PreCheckBatchAsync();

            // Start time for the mail is taken after the checks, so it covers only script
            // execution.
            _startTime = DateTime.Now;
            // Scripts run one after another. An exception from any script stops the loop and
            // leaves _currentScriptName on the failing script, which the error mail reports.
            for (int i = 0; i < _listScriptName.Count; i++)
            {
                _currentScriptName = Path.GetFileNameWithoutExtension(_listScriptName[i]);
                var _scriptService = ServiceProvider.GetService<IScriptService>();
                // ProjectPath is the folder that holds the project file, not the file itself.
                var executeScriptReqModel = new ExecuteScriptReqModel()
                {
                    Command = $"DO {_currentScriptName}.scp",
                    ProjectPath = Path.GetDirectoryName(_pathProject),
                    IsScript = true,
                    ScriptName = _currentScriptName ?? ""
                };
                await _scriptService.ExecuteScript(executeScriptReqModel, CallbackExecute, 0, true);
            }
            // Sets the task's status text to the end message; SendMail with no exception then
            // sends the success mail.
            _taskSchedulerService.EditTask(null, _scheduleTaskId, Languages.Batch_will_end, null, null);
            await SendMail();
        }

        private async Task RunBatchConsoleAsync()
        {
            bool isAttachedConsole;
            try
            {
                // Attaching lets output reach the console that started this process.
                isAttachedConsole = AttachConsole(ATTACH_PARENT_PROCESS);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // No kernel32 (Mono on Linux): the process already writes to the console it was started from.
                isAttachedConsole = false;
            }
            if (isAttachedConsole)
            {
                Console.OutputEncoding = Encoding.UTF8;
                Console.InputEncoding = Encoding.UTF8;
            }

            // Help is shown only for exactly two arguments whose second is exactly "-help". This
            // check is case-sensitive, unlike the option names in ValidationParamBatch, and runs
            // before any validation or login.
            if (_paramBatch.Length == 2 && _paramBatch[1] == "-help")
            {
                Console.WriteLine(Languages.Batch_help);
                return;
            }

            await PreCheckBatchAsync();
            Console.WriteLine(Languages.Batch_will_start);

            _startTime = DateTime.Now;
            for (int i = 0; i < _listScriptName.Count; i++)
            {
                _currentScriptName = Path.GetFileNameWithoutExtension(_listScriptName[i]);
                var _scriptService = ServiceProvider.GetService<IScriptService>();
                var executeScriptReqModel = new ExecuteScriptReqModel()
                {
                    Command = $"DO {_currentScriptName}.scp",
                    ProjectPath = Path.GetDirectoryName(_pathProject),
                    IsScript = true,
                    ScriptName = _currentScriptName ?? ""
                };
                await _scriptService.ExecuteScript(executeScriptReqModel, CallbackExecute, 0, true);
            }
            // Reached only when every script finished without an exception.
            Console.WriteLine(Languages.Batch_will_end);
        }

        /// <summary>
        /// Order matters: ValidationParamBatch sets _pathProject, which the saved last-project
        /// setting and the structure check both read. The login check comes last.
        /// </summary>
        private async Task PreCheckBatchAsync()
        {
            ValidationParamBatch();

            AppSettingUtils.LastProjectPath = _pathProject;
            await _projectDirectoryService.CheckFileStructureMivenor(_pathProject);
            await APIUtils.CheckUseProxy();
            await CheckAuthencationBatch();
        }

        /// <summary>
        /// Example: [x, -project, C:\p\a.prj, -script, s1, s2.scp] sets _pathProject to C:\p\a.prj
        /// and _listScriptName to [s1, s2.scp]. Any other argument at index 1 or 3 throws
        /// Batch_invalid_arguments.
        /// </summary>
        private void ValidationParamBatch()
        {
            const string projectParam = "-project";
            const string scriptParam = "-script";
            var isScriptParam = false;
            var indexBeginParamArr = 1;
            for (int i = 0; i < _paramBatch.Length; i++)
            {
                // Options are compared in lower case, so -Project and -SCRIPT are accepted; values
                // keep their original case.
                var param = _paramBatch[i].ToLower();
                if (i == indexBeginParamArr)
                {
                    if (param != projectParam)
                    {
                        throw new ServiceException(Languages.Batch_invalid_arguments);
                    }
                    // RequireValue moves i onto the path, so the loop's next index is 3, where
                    // -script must be.
                    _pathProject = RequireValue(_paramBatch, ref i);
                    continue;
                }

                if (i == indexBeginParamArr + 2)
                {
                    if (param != scriptParam)
                    {
                        throw new ServiceException(Languages.Batch_invalid_arguments);
                    }
                    isScriptParam = true;
                    continue;
                }

                // Every argument after -script is a script name. With fewer than four arguments,
                // isScriptParam never becomes true, the list stays empty and the check below
                // throws.
                if (isScriptParam)
                {
                    _listScriptName.Add(_paramBatch[i]);
                }
            }

            // Kiểm tra sự tồn tại của tên project và tên script file
            if (_pathProject == null || _listScriptName.Count == 0)
            {
                throw new ServiceException(Languages.Batch_invalid_arguments);
            }
            // Kiểm tra tồn tại của file project
            if (!File.Exists(_pathProject))
            {
                throw new ServiceException(Languages.Batch_path_project_error);
            }
            // Kiểm tra tồn tại của script file
            var listFileScript = GetAllFileInScriptFolder();
            for (int i = 0; i < _listScriptName.Count; i++)
            {
                // Names match on file name without extension anywhere under 01_script, so "s1" and
                // "s1.scp" both match. When nothing matches, Array.Find returns null and
                // File.Exists(null) is false, so the first missing script raises the error that
                // names it.
                if (!File.Exists(Array.Find(listFileScript, file => Path.GetFileNameWithoutExtension(file) == Path.GetFileNameWithoutExtension(_listScriptName[i]))))
                {
                    throw new ServiceException(new MIVENORResError() { Detail = "Batch_script_file_does_not_exist", ErrorParam = new List<string>() { _listScriptName[i] } });
                }
            }
        }

        /// <summary>
        /// Checks the login online first. Only when that call throws HttpRequestException does it
        /// fall back to the encrypted values cached in app settings.
        /// </summary>
        private async Task CheckAuthencationBatch()
        {
            try
            {
                // A missing login raises a ServiceException, not an HttpRequestException, so the
                // catch below does not handle it and the batch stops.
                if (!_authencationService.IsLogged())
                    throw new ServiceException(Languages.Batch_login_required);

                await _authencationService.CheckAuthencationSecondTimeLogin(AppConstant.APPLICATION_VERSION);
            }
            catch (HttpRequestException)
            {
                var expirationDate = MIVENOREncryption.DecryptString(AppSettingUtils.ExpirationDate);
                var syncTime = string.Empty;
                // Without a stored access token, the cached expiry and sync time cannot be
                // decrypted, so offline use is refused.
                if (!string.IsNullOrEmpty(AppSettingUtils.AccessToken))
                {
                    expirationDate = MIVENOREncryption.DecryptDataWithToken(expirationDate, MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken));
                }
                else
                {
                    throw new ServiceException(Languages.Error_Message_Network_Login);
                }
                if (string.IsNullOrEmpty(AppSettingUtils.SyncTime))
                {
                    // A missing sync time counts as now, so the clock test below passes.
                    syncTime = DateTime.UtcNow.ToString("o");
                }
                else
                {
                    syncTime = MIVENOREncryption.DecryptString(AppSettingUtils.SyncTime);
                    syncTime = MIVENOREncryption.DecryptDataWithToken(syncTime, MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken));
                }

                var expirationDateTime = DateTime.Parse(expirationDate);
                // Sync time is read as UTC. If the system clock now reads earlier than the last
                // sync, the UtcNow >= syncDateTime test fails.
                var syncDateTime = DateTime.Parse(syncTime, null, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);

                var isUserDisable = MIVENOREncryption.DecryptString(AppSettingUtils.IsUserDisable);
                var isLicenseDisaled = MIVENOREncryption.DecryptString(AppSettingUtils.IsLicenseDisaled);
                var isLicenseValid = MIVENOREncryption.DecryptString(AppSettingUtils.IsLicenseValid);
                var isTerminalIdNotExistOrCancel = MIVENOREncryption.DecryptString(AppSettingUtils.IsTerminalIdNotExistOrCancel);
                // Offline use needs every condition to hold: user not disabled, expiry still
                // ahead, clock not before the last sync, and each license and terminal flag
                // decrypting to exactly its "False..." string. Any other value raises _001005_460.
                if (!(isUserDisable == "FalseIsUserDisable" && (expirationDateTime > DateTime.Now && DateTime.UtcNow >= syncDateTime) && isLicenseDisaled == "FalseIsLicenseDisaled" && isLicenseValid == "FalseIsLicenseValid" && isTerminalIdNotExistOrCancel == "FalseIsTerminalIdNotExistOrCancel"))
                {
                    throw new ServiceException(Languages._001005_460);
                }
                // If the last connection date parses, more than 30 days offline ends the batch: 31
                // days gives TotalDays 31 > 30 and throws, while exactly 30 passes. A date that
                // does not parse skips this check.
                if (DateTime.TryParse(AppSettingUtils.LastConnectNetWork, out DateTime lastConnect))
                {
                    if ((DateTime.UtcNow - lastConnect).TotalDays > 30)
                    {
                        throw new ServiceException(Languages.No_connected_network_for_more_than_30_days);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the argument after index and moves the caller's index onto it, so the caller's
        /// loop skips the value. Throws _001005_999 when index is the last argument, for example
        /// length 2 with index 1.
        /// </summary>
        private string RequireValue(string[] args, ref int index)
        {
            if (index + 1 >= args.Length)
            {
                throw new ServiceException(Languages._001005_999);
            }
            return args[++index];
        }

        /// <summary>
        /// Called by the script service for each progress report; it returns a completed task
        /// because it does no asynchronous work.
        /// </summary>
        private Task CallbackExecute(CallbackExecuteRes model)
        {
            // Counts a step only when the line number changes, so several reports for the same
            // line add one.
            if (model is not null && _currentIdxExecuteScript != model.LineProgressBar)
            {
                _currentIdxExecuteScript = model.LineProgressBar;
                if (!_isRunBatchFromScheduleTask)
                {
                    // Printed, for example, as "DO s1: 3 / 10", followed by the running command
                    // and a blank line.
                    var progress = $"DO {_currentScriptName}";
                    progress += ": " + model.LineProgressBar.ToString() + " / " + model.TotalLineProgressBar.ToString();
                    Console.WriteLine($"{progress}");
                    Console.WriteLine($"{Languages.Batch_running}{model.CmdScript}\n");
                }
                _countCommandSuccess++;
            }
            if(model is not null)
            {
                // Row counts are collected only when a command reports 100 percent in scheduled
                // mode and the task named target tables.
                if(model.Percentage == 100 && _isRunBatchFromScheduleTask && _targetTableResult != null)
                {
                    if (_targetTables?.Length > 0 && model.ExecScriptData != null)
                    {
                        BaseExecScript res = model.ExecScriptData;
                        // The table name comes from TableObj, or else from the parsed model's
                        // table. Matching against _targetTables is exact and case-sensitive.
                        string tableName = !string.IsNullOrEmpty(res.TableObj?.Name) ? res.TableObj?.Name : res.ParsedModel?.TableObject?.Name;
                        if (!string.IsNullOrEmpty(tableName) && _targetTables.Contains(tableName))
                        {
                            _targetTableResult.Add($"「{tableName}」{Languages.Mail_TableRecord} : {res.RowCount}");
                        }
                    }
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes the error message, or null on success, to the task first. It mails only when the
        /// task data has an address, using the success template when serviceException is null and
        /// the error template otherwise.
        /// </summary>
        private async Task SendMail(ServiceException serviceException = null)
        {
            _taskSchedulerService.EditTask(null, _scheduleTaskId, serviceException?.GetMessage(), null, null);

            if (!string.IsNullOrEmpty(_dataTaskSchedulerModel?.EmailAddress))
            {
                var _startTimeStr = _startTime.ToString("yyyy/MM/dd HH:mm:ss");
                var _endTimeStr = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                // Counts commands across the listed scripts before the names below are replaced by
                // paths.
                var countCommand = _scriptService.GetCountCommandInListScript(_listScriptName);
                var isAllScriptExits = "1";
                string[] allScriptFile = GetAllFileInScriptFolder();
                // Each script that is found is replaced in _listScriptName by its full path; if
                // any script is missing, the "0" flag tells the error template that not all
                // scripts exist.
                for (int i = 0; i < _listScriptName.Count; i++)
                {
                    // Nếu có file cần gửi mail mà không tồn tại file đó thì: content => replace
                    var fileExits = Array.Find(allScriptFile, file => Path.GetFileNameWithoutExtension(file) == Path.GetFileNameWithoutExtension(_listScriptName[i]));
                    if (File.Exists(fileExits))
                    {
                        _listScriptName[i] = fileExits;
                    }
                    else
                    {
                        isAllScriptExits = "0";
                    }
                }
                // Names are joined with 、 plus a newline and indentation, giving one script per
                // line in the mail.
                var listScriptName = string.Join("、\n                   ", _listScriptName);
                bool isSendToSuccess = serviceException is null;
                string subject;
                string content;
                if (isSendToSuccess)
                {
                    subject = Languages.Mail_SubjectBatchSuccess;
                    // Template parameters are positional: total commands, succeeded, start, end,
                    // scripts, result message, table lines.
                    content = _languageService.GetMessage("Mail.ContentBatchSuccess",
                        new List<string>() { countCommand.ToString(), _countCommandSuccess.ToString(),
                        _startTimeStr, _endTimeStr, listScriptName, _dataTaskSchedulerModel?.ResultMessage ?? "", string.Join(Environment.NewLine,_targetTableResult)});
                } else
                {
                    // The count is lowered by one, but never below zero, so the command that was
                    // running when the error came is not counted as succeeded.
                    if (_countCommandSuccess > 0) _countCommandSuccess--;
                    var fileExits = Array.Find(allScriptFile, file => Path.GetFileNameWithoutExtension(file) == _currentScriptName);
                    subject = Languages.Mail_SubjectBatchError;
                    // Error template order: total, succeeded, all-exist flag, start, end, scripts,
                    // failing script path or name, failing command, its line index, error message,
                    // result message, table lines.
                    content = _languageService.GetMessage("Mail.ContentBatchError",
                        new List<string>() { countCommand.ToString(), _countCommandSuccess.ToString(), 
                        isAllScriptExits, _startTimeStr, _endTimeStr, listScriptName, File.Exists(fileExits) ? fileExits : _currentScriptName,
                        serviceException.Command ?? "", serviceException.IndexLineError.ToString() ?? "", serviceException.GetMessage(), _dataTaskSchedulerModel.ResultMessage, string.Join(Environment.NewLine,_targetTableResult)});
                }
                await _mailService.SendMail(_dataTaskSchedulerModel.EmailAddress, subject, content);
            }
        }
        /// <summary>
        /// Builds the same task status, subject and content as SendMail, but passes them to the
        /// mail service's SendMailStaging, which is called without awaiting.
        /// </summary>
        private void SendMailStaging(ServiceException serviceException = null)
        {
            _taskSchedulerService.EditTask(null, _scheduleTaskId, serviceException?.GetMessage(), null, null);

            if (!string.IsNullOrEmpty(_dataTaskSchedulerModel?.EmailAddress))
            {
                var startTime = _startTime.ToString("yyyy/MM/dd HH:mm:ss");
                var endTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                var countCommand = _scriptService.GetCountCommandInListScript(_listScriptName);
                var isAllScriptExits = "1";
                string[] allScriptFile = GetAllFileInScriptFolder();
                for (int i = 0; i < _listScriptName.Count; i++)
                {
                    // Nếu có file cần gửi mail mà không tồn tại file đó thì: content => replace
                    var fileExits = Array.Find(allScriptFile, file => Path.GetFileNameWithoutExtension(file) == Path.GetFileNameWithoutExtension(_listScriptName[i]));
                    if (File.Exists(fileExits))
                    {
                        _listScriptName[i] = fileExits;
                    }
                    else
                    {
                        isAllScriptExits = "0";
                    }
                }
                var listScriptName = string.Join("、\n                   ", _listScriptName);
                bool isSendToSuccess = serviceException is null;
                string subject;
                string content;
                if (isSendToSuccess)
                {
                    subject = Languages.Mail_SubjectBatchSuccess;
                    content = _languageService.GetMessage("Mail.ContentBatchSuccess",
                        new List<string>() { countCommand.ToString(), _countCommandSuccess.ToString(),
                        startTime, endTime, listScriptName, _dataTaskSchedulerModel?.ResultMessage ?? "", string.Join(Environment.NewLine,_targetTableResult)});
                } else
                {
                    if (_countCommandSuccess > 0) _countCommandSuccess--;
                    var fileExits = Array.Find(allScriptFile, file => Path.GetFileNameWithoutExtension(file) == _currentScriptName);
                    subject = Languages.Mail_SubjectBatchError;
                    content = _languageService.GetMessage("Mail.ContentBatchError",
                        new List<string>() { countCommand.ToString(), _countCommandSuccess.ToString(),
                        isAllScriptExits, startTime, endTime, listScriptName, File.Exists(fileExits) ? fileExits : _currentScriptName,
                        serviceException.Command ?? "", serviceException.IndexLineError.ToString() ?? "", serviceException.GetMessage(), _dataTaskSchedulerModel.ResultMessage, string.Join(Environment.NewLine,_targetTableResult)});
                }
                _mailService.SendMailStaging(_dataTaskSchedulerModel.EmailAddress, subject, content);
            }
        }

        /// <summary>
        /// Returns every .scp file under the 01_script folder beside the project file, subfolders
        /// included; Directory.GetFiles throws if that folder does not exist.
        /// </summary>
        private string[] GetAllFileInScriptFolder()
        {
            return Directory.GetFiles(Path.Combine(Path.GetDirectoryName(_pathProject), "01_script"), "*.scp", SearchOption.AllDirectories);
        }
    }
}
