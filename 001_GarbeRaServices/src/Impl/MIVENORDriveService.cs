/*
 * Routes cloud-drive imports to the matching provider service and adapts the results for the
 * script engine. The provider is chosen by `ValidateUrl` and kept in a static field. Only Box URLs
 * are recognised, so `ValidateUrl` must run before `Auth` or `GetComboboxDriveUsers`. Before a
 * script runs, `CheckImportScriptDriveAsync` validates its IMPORT commands through an API,
 * resolves each online path and stores a download plan per command line. `ScriptDoDownload` and
 * `ScriptDoDelete` later find that plan by line number. `TryWrapForScriptActionAsync` turns
 * provider, network and file-system exceptions into localized `ServiceException`s reported through
 * the script callback. A native OAuth flow opens the browser, waits for the callback, checks the
 * state and decodes the returned payload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Box.Sdk.Gen;
using Google;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Drive.v3.Data;
using Microsoft.Graph;
using Microsoft.Graph.Models.ODataErrors;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using File = System.IO.File;
using ServiceException = GarbeRa.Services.Exceptions.ServiceException;

namespace GarbeRa.Services.Impl;

/// <summary>
/// A single shared object reached through `Instance`. The private constructor stops other code from
/// creating more.
/// </summary>
public class MIVENORDriveService : ITGDDriveService, IBaseService
{
    /// <summary>
    /// The custom-scheme prefix of the callback that the native listener receives.
    /// `NativeLaunchListenerAsync` swaps it for `LMS_OAUTH_CALLBACK`, so the callback becomes an
    /// https URL with the same query string.
    /// </summary>
    public static string NATIVE_OAUTH_CALLBACK = "mivenor://oauth/callback";
    /// <summary>
    /// A static initializer, so `APIUrl.GetUrl()` is read once when the type is first used. Later
    /// changes to that value do not reach this field.
    /// </summary>
    public static string LMS_OAUTH_CALLBACK = $"https://{APIUrl.GetUrl()}/oauth/callback";
    /// <summary>
    /// Created lazily on the first read of `Instance`.
    /// </summary>
    private static MIVENORDriveService _instance = null;
    public const byte DOWNLOAD_TIMEOUT_MINUTES = 2;
    /// <summary>
    /// The download plan. It is rebuilt on every `CheckImportScriptDriveAsync` call, with one entry
    /// per online import command that passed validation. `ScriptDoDownload` and `ScriptDoDelete`
    /// look entries up by script line numbers. It stays null until the first check runs, and both
    /// lookups treat null as "nothing to do".
    /// </summary>
    private List<ImportDriveScriptDownload> _importDriveScriptDownloads;

    /// <summary>
    /// Static, so one selected provider is shared by every caller. `ValidateUrl` writes it. `Auth`,
    /// `GetComboboxDriveUsers` and `GetCurrentDriveServiceName` read it.
    /// </summary>
    private static DriveServiceEnum _activeDriveService = DriveServiceEnum.None;
    
    private const string REGEX_ONE_DRIVER_URL = "^https?:\\/\\/(?:(?:1drv\\.ms|onedrive\\.live\\.com)|(?:[a-zA-Z0-9-]+\\.sharepoint\\.com))\\/[^\\s]+";
    private const string REGEX_GOOGLE_DRIVE_URL = "^https://(?:drive\\.google\\.com|docs\\.google\\.com/(?:spreadsheets|document)/d/)";
    private const string REGEX_BOX_URL = "^https://(?:[\\w-]+\\.)?app\\.box\\.com";

    /// <summary>
    /// Lower-case extensions that `FilterFileInfo` compares against the last dot-separated part of
    /// a file's `Type`. Folders bypass this list entirely.
    /// </summary>
    private static readonly string[] ACCEPT_TYPE = ["xlsx", "xlsm", "xls", "xlsb", "xltx", "xltm", "xlam", "csv", "tsv", "xml", "xsl", "xslt", "xsd", "dtd","accdb", "mdb", "accde", "accdt","eml", "msg", "pst", "ost", "mbox", "emlx"];

    /// <summary>
    /// Providers offered to users. The list is joined into `AVAILABLE_SERVICE_STR`, which is sent
    /// with the validation request.
    /// </summary>
    public static readonly List<DriveServiceEnum> AVAILABLE_SERVICE = 
    [
        DriveServiceEnum.BoxDrive,
    ];
    
    /// <summary>
    /// Re-evaluated on every read. Imports that are not kept (`IsDownload` false) are downloaded
    /// here, and `ClearCacheFolderAndFile` removes the whole folder.
    /// </summary>
    public static string DRIVE_TEMP_FOLDER => Path.Combine(Application.StartupPath, "MIVENOR_TEMPLATE_FILE\\DRIVE_IMPORT");
    
    /// <summary>
    /// Cache behind `AVAILABLE_SERVICE_STR`. Once set, it is never rebuilt.
    /// </summary>
    private static string _AVAILABLE_SERVICE_STR { get; set; }
    public static string AVAILABLE_SERVICE_STR
    {
        get
        {
            // The separator is chosen on every read but only used the first time. After that the
            // cached string keeps whichever separator the language gave on that first read. With
            // the single entry in `AVAILABLE_SERVICE`, the result is just "BoxDrive" and no
            // separator appears.
            var separator = AppSettingUtils.Language == "ja" ? "、" : ", ";
            if (_AVAILABLE_SERVICE_STR == null)
            {
                _AVAILABLE_SERVICE_STR = string.Join(separator, AVAILABLE_SERVICE.Select(sv => sv.ToString()));
            }
            return _AVAILABLE_SERVICE_STR;
        }
    }
    
    /// <summary>
    /// Field initializers resolve these services once, when `Instance` first builds the object.
    /// </summary>
    private readonly IOneDriveService _oneDriveService = ServiceProvider.GetService<IOneDriveService>();
    private readonly IGoogleDriveService _googleDriveService = ServiceProvider.GetService<IGoogleDriveService>();
    private readonly IBoxDriveService _boxDriveService = ServiceProvider.GetService<IBoxDriveService>();
    private readonly IScriptService _scriptService = ServiceProvider.GetService<IScriptService>();
    private readonly ILanguageService _languageService = ServiceProvider.GetService<ILanguageService>();
    
    private MIVENORDriveService()
    {
    }

    /// <summary>
    /// Returns the one shared object, creating it on first access.
    /// </summary>
    public static MIVENORDriveService Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new MIVENORDriveService();
            }
            return _instance;
        }
    }

    #region ITGDDriveService

    /// <summary>
    /// Asks the active provider to authenticate for `url` and list what it points to, then keeps
    /// only folders and accepted file types. If no provider is active (`ValidateUrl` not run, or
    /// not a Box URL), the list stays empty and an empty list is returned. The returned items are
    /// used as roots for later path resolution.
    /// </summary>
    public async Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken)
    {
        var files = new List<MIVENORDriveFileInfo>();
        if (_activeDriveService == DriveServiceEnum.BoxDrive)
        {
            files = await _boxDriveService.Auth(url, email, cancellationToken);
        }
        
        var filterFiles = FilterFileInfo(files);
        // A URL pointing at exactly one file whose type is not accepted raises an error instead of
        // returning an empty list. For example, [report.pdf] filters to nothing and throws.
        // `TryWrapForScriptActionAsync` passes a `NotSupportedException` message through
        // unchanged.
        if(files.Count == 1 && files[0].IsFolder == false && filterFiles.Count == 0)
        {
            var errMess = _languageService.GetMessageMutiLanguage("Document.Invalid_File");
            var typeErr = _languageService.GetMessageMutiLanguage("Drive.TargetFileOfUrlIsNotSupport");
            throw new NotSupportedException(string.Format(errMess, files[0].Name, typeErr));
        }
        // Stamps the provider and clears `Path`, so each item is treated as a root.
        // `ResolvePathAsync` and `GetAllChildFileInFolder` build paths beneath it.
        filterFiles.ForEach(item =>
        {
            item.DriveType = _activeDriveService;
            item.Path = "";
        });
        return filterFiles;
    }

    /// <summary>
    /// Has a side effect: it sets the shared `_activeDriveService` as well as returning whether the
    /// URL is supported. A URL that does not match resets it to `None`, which also disables any
    /// previously selected provider.
    /// </summary>
    public bool ValidateUrl(string url)
    {
        if (Regex.IsMatch(url, REGEX_BOX_URL))
        {
            _activeDriveService = DriveServiceEnum.BoxDrive;
        }
        else
        {
            _activeDriveService = DriveServiceEnum.None;
        }

        return _activeDriveService != DriveServiceEnum.None;
    }

    /// <summary>
    /// Lists one level below `targetFolder` using the provider recorded on that folder, not the
    /// shared active provider. Each child inherits the folder's `DriveType`, so recursion keeps
    /// using the same provider. Results pass through `FilterFileInfo`.
    /// </summary>
    public async Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo targetFolder, CancellationToken cancellationToken)
    {
        var listFile = new List<MIVENORDriveFileInfo>();
        if (targetFolder.DriveType == DriveServiceEnum.BoxDrive)
        {
            listFile = await _boxDriveService.GetChildrenFolderAndFile(targetFolder, cancellationToken);
        }

        listFile.ForEach(x =>
        {
            x.DriveType = targetFolder.DriveType;
            // Strips leading slashes and then leading backslashes. For example, "/Reports" becomes
            // "Reports" and "/\Reports" becomes "Reports". The null-conditional keeps a null
            // `Path` as null.
            x.Path = x.Path?.TrimStart('/').TrimStart('\\');
        });
        return FilterFileInfo(listFile);
    }

    /// <summary>
    /// Returns the active provider's user list, or an empty list when no provider is active.
    /// </summary>
    public async Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers()
    {
        if (_activeDriveService == DriveServiceEnum.BoxDrive)
        {
            return await _boxDriveService.GetComboboxDriveUsers();
        }

        return new List<ComboboxDriveUsers>();
    }

    /// <summary>
    /// Downloads one file under `path` through the provider on the file's `DriveType`. It
    /// normalises `filesInfo.Path` in place first, so the caller's object is changed.
    /// </summary>
    public async Task DownloadFile(string path, MIVENORDriveFileInfo filesInfo, CancellationToken cancellationToken, CallbackDownloadFile callbackExecute)
    {
        try
        {
            filesInfo.Path = filesInfo.Path?.TrimStart('/').TrimStart('\\');
            if (filesInfo.DriveType == DriveServiceEnum.BoxDrive)
            {
                await _boxDriveService.DownloadFile(path, filesInfo, cancellationToken, callbackExecute);
            }
        }
        catch (Exception)
        {
            try
            {
                // Removes a partly written file at `path/Path/Name`, the same place where
                // `CheckImportScriptDriveAsync` expects single-file imports. Any error here,
                // including `Path.Combine` rejecting a null `Path`, is swallowed so the original
                // failure is the one reported.
                string tempFile = Path.Combine(path, filesInfo.Path, filesInfo.Name);
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
            catch
            {
            }

            // A bare rethrow keeps the original exception and stack trace, so
            // `TryWrapForScriptActionAsync` can still classify it by type.
            throw;
        }
    }

    public static List<MIVENORDriveFileInfo> FilterFileInfo(List<MIVENORDriveFileInfo> fileInfos)
    {
        // Builds a new list. The extension is the text after the last '.' of `Type`, lowercased.
        // For example, "XLSX" gives "xlsx", which is kept, while "archive.tar.gz" gives "gz",
        // which is dropped.
        return fileInfos.Where(x => x.IsFolder == true || (x.IsFolder == false && ACCEPT_TYPE.Contains(x.Type.Split('.').Last().ToLower()))).ToList();
    }

    public string GetCurrentDriveServiceName()
    {
        // Gives the enum name of the shared provider, for example "BoxDrive" or "None".
        return _activeDriveService.ToString();
    }

    //recursive access to get all folder and file in the folder
    public async Task<List<MIVENORDriveFileInfo>> GetAllChildFileInFolder(MIVENORDriveFileInfo rootChild, CancellationToken cancellationToken)
    {
        // Flattens a folder tree into its files only; folder entries themselves are not returned.
        // Each file's `Path` becomes the parent's `Path` + "/" + the parent's `Name`. For example,
        // root `Path` "" and `Name` "Data" gives files the `Path` "/Data", and files in subfolder
        // "X" get "/Data/X". The leading slash is trimmed later by `DownloadFile`. A file passed
        // in as `rootChild` is returned as a one-item list.
        List<MIVENORDriveFileInfo> listFile = new List<MIVENORDriveFileInfo>();
        if (rootChild.IsFolder)
        {
            var childs = await GetChildrenFolderAndFile(rootChild, cancellationToken);
            var currentFolderPath = rootChild.Path + "/" + rootChild.Name;
            // Direct files come first, with `Path` overwritten after `GetChildrenFolderAndFile`
            // had set it.
            listFile.AddRange(childs.Where(item => item.IsFolder == false).Select(item => {
                item.Path = currentFolderPath;
                return item;
            }).ToList());
            // Subfolders are walked concurrently. `Task.WhenAll` returns results in the order the
            // folders were listed, so the output order is predictable even though the listing
            // calls overlap.
            var folders = await Task.WhenAll(childs.Where(item => item.IsFolder).Select(async (item) =>
            {
                item.Path = currentFolderPath;
                var childsInFolder = await GetAllChildFileInFolder(item, cancellationToken);
                return childsInFolder;
            }));
            foreach (var item in folders)
            {
                listFile.AddRange(item);
            }
        }
        else
        {
            listFile.Add(rootChild);
        }

        return listFile;
    }
    
    public void ClearCacheFolderAndFile()
    {
        try
        {
            // Recursive delete of the whole temp folder. Any failure, such as the folder not
            // existing or a file being locked, is ignored, so the call never throws.
            Directory.Delete(DRIVE_TEMP_FOLDER, true);
        }
        catch(Exception)
        {
            //Ignore
        }
    }
    
    /// <summary>
    /// Builds the download plan before a script runs; `ScriptDoDownload` depends on it. Steps:
    /// validate all IMPORT commands through the API, then, for each online import in order,
    /// authenticate, resolve the online path and record where the files go. Each item is awaited
    /// before the next starts. The first failure is reported and rethrown by
    /// `TryWrapForScriptActionAsync`, which ends the loop.
    /// </summary>
    public async Task CheckImportScriptDriveAsync(ParsedCmd[] scripts, string sourceForderPathProject, CallbackDelegate callbackExecute)
    {
        // Registers a cancellation token with the shared token manager. The `finally` calls
        // `Stop`, so the token is released on both success and failure.
        MIVENORCancellationToken TokenManager = MIVENORCancellationToken.GetInstance();
        ResToken objResToken = TokenManager.Add();
        CancellationToken token = objResToken.value.Token;
        try
        {
            // Cleared at the start, so plans from a previous run cannot match this run's line
            // numbers.
            _importDriveScriptDownloads = new List<ImportDriveScriptDownload>();
            List<ImportDriveInfo> importDriveInfos = await ParseImportDriveInfos(scripts, callbackExecute);
            if (importDriveInfos != null && importDriveInfos.Count > 0)
            {
                // Keyed by (URL, email). Several imports from the same shared link and account
                // authenticate once and reuse the first returned item as the root. Items are
                // processed one at a time, so the dictionary is never used concurrently.
                var authCache =
                    new Dictionary<(string Url, string Email), MIVENORDriveFileInfo>();

                foreach (ImportDriveInfo item in importDriveInfos)
                {
                    await TryWrapForScriptActionAsync(Task.Run(async () =>
                    {
                        ParsedCmd script = item.ParsedCmd;
                        ImportDriveScriptDownload importDriveScriptDownload = new ImportDriveScriptDownload
                        {
                            CommandLine = script.LineNumInCurrentScript,
                            CommandLineInEditor = script.EditorLineNum,
                        };

                        var key = (item.UrlImport, item.Email);

                        if (!authCache.TryGetValue(key, out var headFileInfor))
                        {
                            using CancellationTokenSource authCancelTokenSrc = CancellationTokenSource.CreateLinkedTokenSource(token);
                            // The linked source cancels `Auth` when the run token is cancelled or
                            // after three minutes, whichever comes first. The resulting
                            // `OperationCanceledException` becomes the "Drive.UserCanceled" error.
                            authCancelTokenSrc.CancelAfter(TimeSpan.FromMinutes(3));
                            
                            // Must run before `Auth`, because `Auth` picks the provider from the
                            // shared field this call sets. The return value is not checked here.
                            ValidateUrl(item.UrlImport);
                            var fileInfos = await Auth(item.UrlImport, item.Email, authCancelTokenSrc.Token);
                            headFileInfor = fileInfos[0];
                            authCache[key] = headFileInfor;
                        }
                        // Walks `OnlinePath` down from the root. Errors for missing segments are
                        // raised inside, with this script's line attached.
                        MIVENORDriveFileInfo findFile = await ResolvePathAsync(headFileInfor, item.OnlinePath, item.ParsedCmd, callbackExecute, token);
                        if (item.IsImportFolder && findFile.IsFolder)
                        {
                            //download folder
                            List<MIVENORDriveFileInfo> allChilds =
                                await GetAllChildFileInFolder(findFile, token);
                            if (allChilds.Any())
                            {
                                // For an import that is not kept, files go to the temp folder, and
                                // `DeleteLocalPath` points at that same folder, so
                                // `ScriptDoDelete` removes it all. A null `DeleteLocalPath` (kept
                                // downloads) makes both existence checks in `ScriptDoDelete`
                                // false, so nothing is deleted.
                                importDriveScriptDownload.DownloadLocalPath = ResolveBaseFolder(sourceForderPathProject, item);
                                importDriveScriptDownload.DeleteLocalPath = item.IsDownload ? null : importDriveScriptDownload.DownloadLocalPath;
                                importDriveScriptDownload.DriverDownloadFiles = allChilds;
                            }
                            else
                            {
                                throw await CreateServiceException(_languageService.GetMessageMutiLanguage("Driver.FolderHasNoValidFile"), script, callbackExecute);
                            }
                        }
                        else if (!item.IsImportFolder && !findFile.IsFolder)
                        {
                            //download single file
                            string localBasePath = ResolveBaseFolder(sourceForderPathProject, item);
                            importDriveScriptDownload.DownloadLocalPath = localBasePath;
                            // The delete target is the exact path `DownloadFile` writes to: base
                            // folder, then the file's relative `Path`, then its `Name`.
                            importDriveScriptDownload.DeleteLocalPath = item.IsDownload ? null : Path.Combine(localBasePath, findFile.Path, findFile.Name);
                            importDriveScriptDownload.DriverDownloadFiles = new List<MIVENORDriveFileInfo>() {findFile};
                        }
                        else
                        {
                            // Reached when the command kind and the resolved item disagree, such
                            // as IMPORT FOLDER naming a file or IMPORT naming a folder.
                            throw await CreateServiceException(_languageService.GetMessageMutiLanguage("020020-467"), script, callbackExecute);
                        }

                        // Added only after every check passes, so a failing command leaves no plan
                        // entry behind.
                        _importDriveScriptDownloads.Add(importDriveScriptDownload);
                    }), item.ParsedCmd, callbackExecute);
                }
            }
        }
        finally
        {
            // Ensure cancellation task is always removed from token queue
            TokenManager.Stop();
        }
    }

    /// <summary>
    /// Downloads the planned files for one script command. The entry must match both the editor
    /// line and the line in the current script. A command with no entry returns without doing
    /// anything.
    /// </summary>
    public async Task ScriptDoDownload(ParsedCmd script, CallbackDelegate callbackExecute)
    {
        if (_importDriveScriptDownloads != null && _importDriveScriptDownloads.Count > 0)
        {
            var importDriveScriptDownload = _importDriveScriptDownloads.Where(s => s.CommandLineInEditor == script.EditorLineNum && s.CommandLine == script.LineNumInCurrentScript).FirstOrDefault();
            if(importDriveScriptDownload != null)
            {
                // A no-op default, so the provider can always invoke the progress callback without
                // a null check.
                CallbackDownloadFile downloadCallback = async (fileInfo) => { };
                if(callbackExecute != null)
                {
                    // Each progress tick reports the file name and the provider's `Progress` value
                    // against this command's line.
                    downloadCallback = async (fileInfo) =>
                    {
                        var crs = new CallbackExecuteRes()
                        {
                            Message = _languageService.GetMessageMutiLanguage("Drive.Status_Downloading") + " " + fileInfo.Name,
                            Percentage = fileInfo.Progress,
                            LineProgressBar = Convert.ToInt32(script.LineNumInCurrentScript),
                            CmdScript = _languageService.GetMessageMutiLanguage("Drive.Status_Downloading") ?? "",
                            InOtherFuncScript = true,
                            CmdProgressBar = fileInfo.Name,
                        };
                        await callbackExecute(crs);
                    };
                }
                
                MIVENORCancellationToken TokenManager = MIVENORCancellationToken.GetInstance();
                ResToken objResToken = TokenManager.Add();
                CancellationToken cancellationToken = objResToken.value.Token;
                try
                {
                   
                    // All files of the entry download concurrently, each wrapped separately, so
                    // every failure is reported through the callback. The awaited `WhenAll`
                    // completes only after all tasks finish, then throws if any one of them
                    // failed.
                    await Task.WhenAll(importDriveScriptDownload.DriverDownloadFiles.Select(file =>
                        TryWrapForScriptActionAsync(DownloadFile(importDriveScriptDownload.DownloadLocalPath, file, cancellationToken, downloadCallback), script, callbackExecute)));
                }
                finally
                {
                    TokenManager.Stop();
                }
            }
        }                       
    }

    /// <summary>
    /// Removes what a non-kept import downloaded, either the temp folder or the single file. The
    /// lookup matches only `LineNumInCurrentScript`, unlike `ScriptDoDownload`, so the first entry
    /// with that line number is used. Every error is swallowed.
    /// </summary>
    public void ScriptDoDelete(ParsedCmd script)
    {
        try
        {
            if (_importDriveScriptDownloads != null && _importDriveScriptDownloads.Count > 0)
            {
                var importDriveScriptDownload = _importDriveScriptDownloads.Where(s => s.CommandLine == script.LineNumInCurrentScript)
                .FirstOrDefault();
                if (importDriveScriptDownload != null)
                {
                    if (File.Exists(importDriveScriptDownload.DeleteLocalPath))
                    {
                        File.Delete(importDriveScriptDownload.DeleteLocalPath);
                    }
                    else if (Directory.Exists(importDriveScriptDownload.DeleteLocalPath))
                    {
                        Directory.Delete(importDriveScriptDownload.DeleteLocalPath, true);
                    }
                }
            }
        }
        catch
        {
            // ignore
        }
    }
    #endregion ITGDDriveService

    #region Script internal
    /// <summary>
    /// Sends every IMPORT / IMPORT FOLDER command to the validation API in script order. It pairs
    /// each response element with its command by position and keeps only entries flagged
    /// `IsOnlineImport`. While walking the script it also tracks DO-loop progress values, which are
    /// used only in the error report.
    /// </summary>
    private async Task<List<ImportDriveInfo>> ParseImportDriveInfos(ParsedCmd[] scripts,
        CallbackDelegate callbackExecute)
    {
        List<ImportDriveInfo> importDriveInfos = new();
        // `&&` binds tighter than `||`, so this matches "IMPORT" not followed by "TYPE", or
        // "IMPORT FOLDER". The list only decides whether the walk runs at all.
        List<ParsedCmd> commands = scripts.Where(s => s.FirstToken == "IMPORT" && s.SecondToken != "TYPE" ||
                                                      s.FirstToken == "IMPORT FOLDER").ToList();
        int currentCommandIndex = 0;
        var listDoCommand = new List<ParsedCmd>();
        var currentCommand = new ParsedCmd();
        // -1 means no DO command has been seen yet. The error report converts it to 0.
        int totalLineProgressBar = -1;
        bool inDoCommandLoop = false;
        ImportDriveReqModel reqData = new ImportDriveReqModel()
        {
            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
            LanguageSetting = AppSettingUtils.Language,
            AvailableService = AVAILABLE_SERVICE_STR
        };

        //This dictionary is used to track the parsed command corresponding to its position in the command list., to get correct editorLineNumber
        Dictionary<int, ParsedCmd> importCommandMap = new Dictionary<int, ParsedCmd>();
        try
        {
            if (commands?.Count > 0)
            {
                int parsedCommandIndex = 0;
                foreach (ParsedCmd command in scripts)
                {
                    if (command.Cmd.Trim().StartsWith("DO") && command.FirstToken == "DO")
                    {
                        if (command.IsResetIndexDoCommand)
                        {
                            currentCommandIndex = 0;
                        }
                        listDoCommand.Add(command);
                        // Counts the commands on the DO command's editor line that are not DO
                        // commands themselves, which gives the total for the progress bar.
                        totalLineProgressBar = scripts.Where(obj => obj.EditorLineNum == command.EditorLineNum &&
                                                                    (!obj.Cmd.Trim().StartsWith("DO") ||
                                                                     obj.FirstToken != "DO")).Count();
                    }
                    else
                    {
                        if (currentCommand != null && command.EditorLineNum == currentCommand.EditorLineNum)
                        {
                            currentCommandIndex++;
                            inDoCommandLoop = true;
                        }
                        else
                        {
                            currentCommandIndex = 0;
                            totalLineProgressBar = 0;
                            inDoCommandLoop = false;
                            currentCommand = null;
                        }

                        if ((command.FirstToken == "IMPORT" && command.SecondToken != "TYPE") ||
                            command.FirstToken == "IMPORT FOLDER")
                        {
                            // The command type is computed per command and sent as its enum name
                            // next to the raw text.
                            COMMAND_TYPE_CPP commandType = _scriptService.GetCommandType(command.Cmd);
                            // Post-increment gives request indexes 0, 1, 2 … in the same order as
                            // `reqData.Commands`. The API's replies and error parameters refer
                            // back to commands by this index.
                            int requestIndex = parsedCommandIndex++;
                            reqData.Commands.Add(new ImportDriveReqModelCommand()
                            {
                                Command = command.Cmd,
                                CommandType = commandType.ToString(),
                            });
                            importCommandMap[requestIndex] = command;
                        }
                    }
                }

                //CallAPICppAndHandlingException API Validation Import Drive
                string resultStrCmds = await APIUtils.ExecuteApi<string>(reqData, COMMAND_TYPE_CPP.VALIDATION_IMPORT_DRIVE);

                // Expects a JSON array aligned with the request. Element i belongs to
                // `importCommandMap[i]`. For example, with three imports where only the second is
                // online, only `response[1]` is kept, paired with the second command.
                List<ImportDriveInfo> importDriveInfosAPIResArr = System.Text.Json.JsonSerializer.Deserialize<List<ImportDriveInfo>>(resultStrCmds);
                for (int i = 0; i < importCommandMap.Count; i++)
                {
                    ImportDriveInfo importDriveInfo = importDriveInfosAPIResArr[i];
                    // Null or non-online elements are skipped, so the result can be shorter than
                    // the number of import commands.
                    if (importDriveInfo != null && importDriveInfo.IsOnlineImport)
                    {
                        importDriveInfo.ParsedCmd = importCommandMap[i];
                        importDriveInfos.Add(importDriveInfo);
                    }
                }
            }
        }
        catch (ServiceException e)
        {
            // Marks the script as no longer running before reporting.
            AppSettingUtils.IsRunScript = false;
            // The API puts the failing request index in its last error parameter. If that is not
            // an integer, no callback is made and the exception is simply rethrown.
            var lastParam = e.ErrorParam?.LastOrDefault();
            if (int.TryParse(lastParam, out var parsedCommandIndex))
            {
                var currentParseCmd = importCommandMap[parsedCommandIndex];
                if (callbackExecute != null && currentParseCmd != null)
                {
                    e.FileName = currentParseCmd.FileName;
                    // For this error code, the script position and formula of the failing command
                    // are also attached to the exception.
                    if (e.ErrorCode == "020020-221")
                    {
                        e.IndexLineError = currentParseCmd.LineNumInCurrentScript;
                        e.Formula = currentParseCmd.Cmd;
                        e.FileName = currentParseCmd.FileName;
                        e.IsRunScript = currentParseCmd.IsScript;
                    }

                    await callbackExecute(new CallbackExecuteRes()
                    {
                        Line = currentParseCmd.EditorLineNum,
                        LineNumInCurrentScript = currentParseCmd.LineNumInCurrentScript,
                        Status = false,
                        Message = e.GetMessage(),
                        IsLastCommand = false,
                        ErrorLine = e.ErrorLine,
                        ErrorIndex = e.ErrorIndex,
                        ErrorLength = e.SelectionLength,
                        TotalLine = currentParseCmd.TotalLine,
                        CmdScript = e.Command,
                        LineProgressBar = currentCommandIndex,
                        InDoScript = inDoCommandLoop,
                        InImportFolderScript = false,
                        TotalLineProgressBar =
                            totalLineProgressBar == -1 ? 0 : totalLineProgressBar,
                        CmdProgressBar = currentParseCmd.FileName
                    });
                }
            }
            // A bare rethrow passes the same `ServiceException`, now annotated, up to the caller.
            throw;
        }
        catch (Exception ex)
        {
            AppSettingUtils.IsRunScript = false;
            
            // An exact message match turns an interrupted API call into a cancellation error with
            // the "Drive.UserCanceled" code. The empty `ParsedCmd` means no line information is
            // attached.
            if (ex.Message == "stop api cpp")
            {
                var ex2 = await CreateServiceException(
                    _languageService.GetMessageMutiLanguage("Drive.UserCanceled"), new ParsedCmd(), callbackExecute);
                ex2.ErrorCode = "Drive.UserCanceled";
                throw ex2;
            }
            throw;
        }

        return importDriveInfos;
    }
    
    /// <summary>
    /// Builds an error for a script command and reports it through the callback, but does not throw
    /// it; callers write `throw await`. It also clears `PrimaryPathTable` and `IsRunScript`, so
    /// creating the exception stops the current run.
    /// </summary>
    private async Task<ServiceException> CreateServiceException(string message, ParsedCmd script,
        CallbackDelegate callbackExecute)
    {
        AppSettingUtils.PrimaryPathTable = string.Empty;
        AppSettingUtils.IsRunScript = false;
        var ex = new ServiceException(message);
        // The reported line is the editor line, while `LineNumInCurrentScript` goes out separately
        // in the callback.
        ex.IndexLineError = script.EditorLineNum;
        ex.Command = script.Cmd ?? "";
        ex.FileName = script.FileName;
        if (callbackExecute != null)
        {
            await callbackExecute(new CallbackExecuteRes()
            {
                Line = ex.IndexLineError,
                LineNumInCurrentScript = script.LineNumInCurrentScript,
                Status = false,
                Message = ex.Message,
                IsLastCommand = false,
                TotalLine = 0,
                LineProgressBar = 0,
                InDoScript = false,
                InImportFolderScript = false, 
                TotalLineProgressBar = 0,
                CmdProgressBar = script.FileName,
                CmdScript  = ex.Command,
            });
        }
        return ex;
    }

    /// <summary>
    /// Awaits `action` and maps any failure to a localized `ServiceException`, chosen by the first
    /// matching catch. Order matters: `MsalUiRequiredException` derives from `MsalServiceException`
    /// and must come first. Every branch except the last throws a new exception, so the original
    /// stack is lost. The last branch reports the message and rethrows the original, which is also
    /// what happens to a `ServiceException` raised inside the action.
    /// </summary>
    public async Task TryWrapForScriptActionAsync(Task action, ParsedCmd script,
        CallbackDelegate callbackExecute = null)
    {
        var languageService = ServiceProvider.GetService<ILanguageService>();
        try
        {
            await action;
        }
        catch (MsalUiRequiredException ex)
        {
            throw await CreateServiceException(
                languageService.GetMessageMutiLanguage("Drive.BrowserNotFound"), script, callbackExecute);
        }
        catch (MsalClientException ex)
        {
            throw await CreateServiceException(
                languageService.GetMessageMutiLanguage("Drive.UserCanceled"), script, callbackExecute);
        }
        catch (MsalServiceException ex)
        {
            throw await CreateServiceException(
                languageService.GetMessageMutiLanguage("Drive.AuthFailed"), script, callbackExecute);
        }
        catch (ODataError graphEx)
        {
            // Graph errors are mapped by HTTP status. The 400 and 404 messages are formatted with
            // the name "OneDrive".
            if(graphEx.ResponseStatusCode == (int)HttpStatusCode.BadRequest)
            {
                var errMess = string.Format(languageService.GetMessageMutiLanguage("Drive.UserActionError400"), DriveServiceEnum.OneDrive.ToString());
                throw await CreateServiceException(errMess, script, callbackExecute);
            }
            else if (graphEx.ResponseStatusCode == (int)HttpStatusCode.Unauthorized)
            {
                throw await CreateServiceException(
                    languageService.GetMessageMutiLanguage("Drive.UserSessionError401"), script, callbackExecute);
            }
            else if (graphEx.ResponseStatusCode == (int)HttpStatusCode.Forbidden)
            {
                throw await CreateServiceException(
                    languageService.GetMessageMutiLanguage("Drive.UserPermissionError403"), script, callbackExecute);
            }
            else if (graphEx.ResponseStatusCode == (int)HttpStatusCode.NotFound)
            {
                // handle not found error
                var errMess = string.Format(languageService.GetMessageMutiLanguage("Drive.UrlError404"), DriveServiceEnum.OneDrive.ToString());
                throw await CreateServiceException(errMess, script, callbackExecute);
            }
            else if (graphEx.ResponseStatusCode == (int)HttpStatusCode.InternalServerError)
            {
                // handle internal server error
                throw await CreateServiceException(
                    languageService.GetMessageMutiLanguage("Drive.DriveProviderError500"), script, callbackExecute);
            }
            else
            {
                // general error handling
                throw await CreateServiceException(graphEx.Message, script, callbackExecute);
            }
        }
        catch (BoxApiException ex)
        {
            // Box errors are mapped by the status in the response info. Unlisted codes show the
            // SDK message as is.
            int statusCode = ex.ResponseInfo.StatusCode;

            switch (statusCode)
            {
                case 400:
                    // Within 400, refresh-token failures are recognised by message text and shown
                    // as an expired session rather than a bad request.
                    string msg = ex.Message ?? "";

                    // Invalid Refresh Token
                    if (msg.Contains("invalid_grant") || msg.Contains("Refresh token has expired"))
                    {
                        throw await CreateServiceException(
                            languageService.GetMessageMutiLanguage("Drive.UserSessionError401"),
                            script, callbackExecute);
                    }
                    
                    string errMess = string.Format(
                        languageService.GetMessageMutiLanguage("Drive.UserActionError400"),
                        DriveServiceEnum.BoxDrive.ToString()
                    );
                    throw await CreateServiceException(errMess, script, callbackExecute);

                case 401:
                    throw await CreateServiceException(
                        languageService.GetMessageMutiLanguage("Drive.UserSessionError401"),
                        script, callbackExecute
                    );

                case 403:
                    throw await CreateServiceException(
                        languageService.GetMessageMutiLanguage("Drive.UserPermissionError403"),
                        script, callbackExecute
                    );

                case 404:
                    var errMess404 = string.Format(
                        languageService.GetMessageMutiLanguage("Drive.UrlError404"),
                        DriveServiceEnum.BoxDrive.ToString()
                    );
                    throw await CreateServiceException(errMess404, script, callbackExecute);

                case 500:
                    throw await CreateServiceException(
                        languageService.GetMessageMutiLanguage("Drive.DriveProviderError500"),
                        script, callbackExecute
                    );

                default:
                    throw await CreateServiceException(ex.Message, script, callbackExecute);
            }
        }
        catch (BoxSdkException sdkEx)
        {
            // Recognised by message text: a wrapped task cancellation is treated as a user cancel.
            // Any other SDK failure gets a generic provider message naming "BoxSDK".
            if (sdkEx.Message.Contains("System.Threading.Tasks.TaskCanceledException"))
            {
                throw await CreateServiceException(
                    languageService.GetMessageMutiLanguage("Drive.UserCanceled"),
                    script, callbackExecute
                );
            }
            else
            {
                throw await CreateServiceException(
                    string.Format(languageService.GetMessageMutiLanguage("020016-002"), "BoxSDK"),
                    script, callbackExecute
                );
            }
        }
        catch (TokenResponseException gooAuthEx)
        {
            // For Google token errors, 400 and 401 both mean the session must be renewed, and 403
            // and 404 both show the permission message. The switch has no default, so other codes
            // and a null status fall through to the raw message below.
            if(gooAuthEx.StatusCode != null)
            {
                switch (gooAuthEx.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        throw await CreateServiceException(
                            languageService.GetMessageMutiLanguage("Drive.UserSessionError401"),
                            script, callbackExecute
                        );
                    case HttpStatusCode.Unauthorized:
                        throw await CreateServiceException(
                            languageService.GetMessageMutiLanguage("Drive.UserSessionError401"),
                            script, callbackExecute
                        );
                    case HttpStatusCode.Forbidden:
                    case HttpStatusCode.NotFound:
                        throw await CreateServiceException(
                            languageService.GetMessageMutiLanguage("Drive.UserPermissionError403"),
                            script, callbackExecute
                        );
                    case HttpStatusCode.InternalServerError:
                        throw await CreateServiceException(
                            languageService.GetMessageMutiLanguage("Drive.DriveProviderError500"),
                            script, callbackExecute
                        );
                }
            }
            throw await CreateServiceException(gooAuthEx.Message, script, callbackExecute);
        }
        catch (GoogleApiException gooApiEx)
        {
            // Google API errors follow the same status mapping, except that 400 names
            // "GoogleDrive" in a bad-request message.
            switch (gooApiEx.HttpStatusCode)
            {
                case HttpStatusCode.BadRequest:
                    var errMess = string.Format(languageService.GetMessageMutiLanguage("Drive.UserActionError400"), DriveServiceEnum.GoogleDrive.ToString());
                    throw await CreateServiceException(errMess, script, callbackExecute);
                case HttpStatusCode.Unauthorized:
                    throw await CreateServiceException(
                        languageService.GetMessageMutiLanguage("Drive.UserSessionError401"),
                        script, callbackExecute
                    );
                case HttpStatusCode.Forbidden:
                case HttpStatusCode.NotFound:
                    throw await CreateServiceException(
                        languageService.GetMessageMutiLanguage("Drive.UserPermissionError403"),
                        script, callbackExecute
                    );
                case HttpStatusCode.InternalServerError:
                    throw await CreateServiceException(
                        languageService.GetMessageMutiLanguage("Drive.DriveProviderError500"),
                        script, callbackExecute
                    );
                default:
                    throw await CreateServiceException(gooApiEx.Message, script, callbackExecute);
            }
        }
        catch (Exception ex) when (ex is SocketException or HttpRequestException)
        {
            // Network or connection-related errors
            throw await CreateServiceException(
                languageService.GetMessageMutiLanguage("Drive.NetworkSocketError"),
                script, callbackExecute
            );
        }
        catch (OperationCanceledException ex)
        {
            // Also catches `TaskCanceledException`, which derives from it. This covers both user
            // cancellation and the three-minute auth timeout.
            throw await CreateServiceException(
                languageService.GetMessageMutiLanguage("Drive.UserCanceled"),
                script, callbackExecute
            );
        }
        catch (UnauthorizedAccessException ex)
        {
            throw await CreateServiceException(
                languageService.GetMessageMutiLanguage("Drive.UnauthorizedAccessException"),
                script, callbackExecute
            );
        }
        catch (IOException ex)
        {
            // File locked: https://stackoverflow.com/questions/21997056/detect-if-file-is-locked-already-in-use
            if ((ex.HResult & 0xFFFF) == 32)
            {
                // Masking `HResult` with 0xFFFF keeps the low 16 bits, where the Win32 error code
                // sits, so the comparison ignores the facility and severity bits.
                throw await CreateServiceException(
                    languageService.GetMessageMutiLanguage("060026-0043"),
                    script, callbackExecute
                );
            }
            // Not enough disk space: https://stackoverflow.com/questions/51272176/disk-is-full-at-streamreader-write
            else if ((ex.HResult & 0xFFFF) == 112)
            {
                throw await CreateServiceException(
                    languageService.GetMessageMutiLanguage("Drive.DiskSpaceNotEnough"),
                    script, callbackExecute
                );
            }
            // Network-related error
            else if (ex.Source == "System.Net.Sockets" || ex.InnerException is SocketException || ex.InnerException is HttpRequestException)
            {
                throw await CreateServiceException(
                    languageService.GetMessageMutiLanguage("Drive.NetworkSocketError"),
                    script, callbackExecute
                );
            }
            else
            {
                // The generic file-system message is formatted with an empty argument.
                throw await CreateServiceException(
                    string.Format(languageService.GetMessageMutiLanguage("Filesystem_Generic_Error"), ""),
                    script, callbackExecute
                );
            }
        }
        catch (NotSupportedException ex)
        {
            // The message is shown as is. This covers the unsupported-file error from `Auth` and
            // the session errors from the OAuth helpers.
            throw await CreateServiceException(ex.Message, script, callbackExecute);
        }
        catch (Exception ex)
        {
            // The message is reported, then the original exception is rethrown with its stack
            // intact.
            await CreateServiceException(ex.Message, script, callbackExecute);
            throw;
        }
    }
    
    /// <summary>
    /// Finds the item at `path` below `root`. Backslashes become '/', leading slashes are dropped
    /// and empty segments ignored. Each segment costs one listing call and is matched
    /// case-insensitively after trimming. For example, "\Reports\q1.xlsx" gives ["Reports",
    /// "q1.xlsx"] and two calls. A path that is only "/" leaves no segments and returns `root`
    /// itself. Files of unaccepted types are filtered out of listings, so they are reported as not
    /// found.
    /// </summary>
    private async Task<MIVENORDriveFileInfo> ResolvePathAsync(MIVENORDriveFileInfo root, string path, ParsedCmd script, CallbackDelegate callbackExecute, CancellationToken token)
    {
        if (string.IsNullOrWhiteSpace(path))
            throw await CreateServiceException(string.Format(_languageService.GetMessageMutiLanguage("020020-004"), string.Empty), script, callbackExecute);
        path = path.Replace('\\', '/').TrimStart('/');
        List<string> segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
        MIVENORDriveFileInfo current = root;
        if (!root.IsFolder)
        {
            // When the URL pointed at a single file, the whole normalised path must equal that
            // file's name, ignoring case.
            if (!root.Name.Equals(path, StringComparison.OrdinalIgnoreCase))
                throw await CreateServiceException(string.Format(_languageService.GetMessageMutiLanguage("020020-004"), path), script, callbackExecute);
            return root;
        }
        foreach (var segment in segments)
        {
            var childs = await GetChildrenFolderAndFile(current, token);
            current = childs.FirstOrDefault(x => string.Equals(x.Name?.Trim(), segment.Trim(), StringComparison.OrdinalIgnoreCase));
            if (current == null)
                throw await CreateServiceException(
                    string.Format(_languageService.GetMessageMutiLanguage("Error_Template_0"), path), script, callbackExecute);
        }
        
        current.Path = current.Path?.TrimStart('/').TrimStart('\\') ?? "";
        // Makes `Path` relative to the root by dropping the root's name. For example,
        // "Sales/Reports" under root "Sales" becomes "Reports". Local folders then mirror the tree
        // below the shared link.
        if (current.Path.StartsWith(root.Name))
        {
            current.Path = current.Path.Substring(root.Name.Length).TrimStart('/').TrimStart('\\');
        }
        return current;
    }

    /// <summary>
    /// Non-kept imports always use the temp folder. Otherwise '/' becomes '\'. A rooted path such
    /// as "C:\out" is used as is, while "out/data" becomes "&lt;project&gt;\out\data".
    /// </summary>
    private string ResolveBaseFolder(string sourceForderPathProject, ImportDriveInfo item)
    {
        if (!item.IsDownload) return DRIVE_TEMP_FOLDER;
        string normalized = item.DownloadPath.Replace('/', '\\');
        string localBasePath = Path.IsPathRooted(normalized) ? normalized : Path.Combine(sourceForderPathProject, normalized);
        return localBasePath;
    }
    #endregion Script internal

    #region Native Oauth2.0

    /// <summary>
    /// Opens the URL with the shell's default handler, normally the browser, and waits for the next
    /// request on the native listener. The custom-scheme prefix is replaced so the text parses as
    /// an https `Uri`. If parsing still fails, the synthesized URL has an empty state, which cannot
    /// equal a generated state, so `RequestOauthSessionAsync` reports a session error.
    /// </summary>
    public static async Task<Uri> NativeLaunchListenerAsync(string browserOAuthUrl, CancellationToken cancellationToken)
    {
        Process.Start(new ProcessStartInfo() { FileName = browserOAuthUrl, UseShellExecute = true });
        string callbackUrl = (await global::Utils.AppRunningInfo.ListenNextNativeListenerRequestAsync(cancellationToken)).Replace(NATIVE_OAUTH_CALLBACK,LMS_OAUTH_CALLBACK);
        try
        {
            return new Uri(callbackUrl);
        }
        catch
        {
            callbackUrl = LMS_OAUTH_CALLBACK +"?state=&error=invalid_callback&data=";
            return new Uri(callbackUrl);
        }
    }

    public static string GenerateOAuthState()
    {
        // Joins the process ID, a new GUID and the language with a fixed marker. The GUID makes
        // every request's state distinct, so a callback is accepted only for the request that
        // produced it.
        return $"MIVENOR{(global::Utils.AppRunningInfo.GetCurrentPID())}MIVENOR{Guid.NewGuid()}MIVENOR{AppSettingUtils.Language}";
    }

    /// <summary>
    /// Runs one OAuth round trip. It fetches the provider's authorization URL from the LMS with a
    /// fresh state, waits for the browser callback, checks status and state, then decodes the
    /// `data` parameter and deserializes it as `T`. Failures in the LMS request or the listener
    /// propagate unchanged. Anything failing inside the try, including its own check, becomes a
    /// `NotSupportedException` with the session-error message.
    /// </summary>
    public static async Task<T> RequestOauthSessionAsync<T>(DriveServiceEnum serviceType, CancellationToken cancellationToken = default)
    {
        string state = GenerateOAuthState();
        string oauthUrl = await APIUtils.Get<string>(GetLmsUrl(serviceType) + "/request?state=" + state, cancellationToken: cancellationToken);
        
        var redirectedUri = await NativeLaunchListenerAsync(oauthUrl, cancellationToken);
        
        try
        {
            var uriQueryNameValueCollection = HttpUtility.ParseQueryString(redirectedUri.Query);
            string encryptedData = uriQueryNameValueCollection["data"];
            // The status is rejected only when it parses and differs from 200; a missing or
            // non-numeric status passes. The state must match exactly. For example, status=200
            // with the same state proceeds, while status=401 throws.
            if ((int.TryParse(uriQueryNameValueCollection["status"], out var status) && status != 200) || state != uriQueryNameValueCollection["state"])
            {
                throw new NotSupportedException(ServiceProvider.GetService<ILanguageService>().GetMessageMutiLanguage("Drive.UserSessionError401"));
            }
            return JsonConvert.DeserializeObject<T>(LmsOauthDataDecrypt(encryptedData));
        }
        catch
        {
            throw new NotSupportedException(ServiceProvider.GetService<ILanguageService>().GetMessageMutiLanguage("Drive.UserSessionError401"));
        }
    }

    public static async Task<T> RefreshAccessTokenAsync<T>(DriveServiceEnum serviceType, string refreshToken, CancellationToken cancellationToken = default)
    {
        // Sends the refresh token to the provider's "/refresh" endpoint with POST. Call failures
        // propagate unchanged; only a reply that fails to deserialize as `T` becomes the session
        // error.
        var result = await APIUtils.Call<string>(GetLmsUrl(serviceType) + "/refresh", refreshToken, GarbeRa.Services.Utils.HttpMethod.POST, cancellationToken);
        try
        {
            return JsonConvert.DeserializeObject<T>(result);
        }
        catch
        {
            throw new NotSupportedException(ServiceProvider.GetService<ILanguageService>().GetMessageMutiLanguage("Drive.UserSessionError401"));
        }
    }
    
    public static async Task RevokeAccessTokenAsync(DriveServiceEnum serviceType, string token, CancellationToken cancellationToken = default)
    {
        // Asks the LMS to revoke `token` for the provider. The reply is not inspected.
        await APIUtils.Call<string>(GetLmsUrl(serviceType) + "/revoke", token, GarbeRa.Services.Utils.HttpMethod.POST, cancellationToken);
    }
    
    public static string GetLmsUrl(DriveServiceEnum driveService)
    {
        string serviceKey = driveService switch
        {
            DriveServiceEnum.OneDrive => "1-drive",
            DriveServiceEnum.GoogleDrive => "gg-drive",
            DriveServiceEnum.BoxDrive => "box-drive",
            _ => throw new NotSupportedException()
        };

        return $"https://api.{APIUrl.GetUrl()}/oauth2/{serviceKey}";
    }

    /// <summary>
    /// Reverses the LMS payload encoding. The Base64 bytes hold a position marker in byte 0, an
    /// 8-byte key starting at that position, and the data bytes around it. The data is XORed with
    /// the key repeated, then read as UTF-8. Empty or malformed input returns an empty string
    /// rather than throwing.
    /// </summary>
    private static string LmsOauthDataDecrypt(string data)
    {
        if (string.IsNullOrWhiteSpace(data))
        {
            return string.Empty;
        }
        
        try
        {
            byte[] encodedData = Convert.FromBase64String(data);
            if (encodedData.Length < 9)
            {
                // At minimum: 1 byte for array key length + at least 1 data byte + 8 key bytes
                return string.Empty;
            }

            // pos1: Index of the start of the 8-byte key
            byte pos1 = (byte)encodedData[0];
            
            // encodedDataLength: Length of the actual data (excluding key and its position marker)
            int encodedDataLength = encodedData.Length - 1 - 8;
            
            // The key is always 8 bytes. The data is everything except the marker byte and the
            // key.
            byte[] arrKey = new byte[8];               
            byte[] arrEncodedData = new byte[encodedDataLength];  

            // Calculate lengths for segmentation:
            int firstPartDataLength = (pos1 - 1);                   // Data before the key
            // Worked example: 20 bytes with marker 5 give 11 data bytes. Bytes 1–4 are the first
            // part, 5–12 the key, and 13–19 the 7-byte second part.
            int secondPartDataLength = encodedDataLength - firstPartDataLength; // Data after the key
            
            // Copy data segments and extract key using optimized Buffer operations
            // Copy data before the key (skip the first byte which marks key start position)
            if (firstPartDataLength > 0)
            {
                // Copies the bytes between the marker and the key to the front of the data buffer.
                Buffer.BlockCopy(encodedData, 1, arrEncodedData, 0, firstPartDataLength);
            }

            // Extract the 8-byte encryption key
            Buffer.BlockCopy(encodedData, pos1, arrKey, 0, 8);

            // Copy data after the key
            if (secondPartDataLength > 0)
            {
                // Appends the bytes after the key. A marker that puts the key past the end makes
                // `BlockCopy` throw, and the catch turns that into an empty string.
                Buffer.BlockCopy(
                    encodedData, pos1 + 8, 
                    arrEncodedData, firstPartDataLength, 
                    secondPartDataLength);
            }

            // XOR decrypt each byte using the key (repeating key cyclically)
            byte[] decryptedData = new byte[encodedDataLength];
            for (int i = 0; i < encodedDataLength; i++)
            {
                // `i % 8` cycles through the key. In the example, data byte 9 uses key byte 1.
                decryptedData[i] = (byte)(arrEncodedData[i] ^ arrKey[i % 8]);
            }

            // Convert decrypted bytes to UTF-8 string
            return Encoding.UTF8.GetString(decryptedData);
        }
        catch
        {
            // Silently handle invalid input/decryption errors
            return string.Empty;
        }
    }
    #endregion
}
