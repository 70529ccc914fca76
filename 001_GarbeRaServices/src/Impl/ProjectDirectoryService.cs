/*
 * Manages the folder tree of the open project, where fixed numbered top-level folders each hold
 * one object type, and turns user actions into script commands. GetListProjectDirectory fills the
 * static folder-to-display-name map and then calls GetDirectoryRecursive, which looks up root
 * folder names in that map, so the map must be filled before a root listing. Create, rename, move,
 * copy and delete do not touch the disk here: each builds a command string such as `MOVE SCRIPT
 * FILE "a" TO "b"` and passes it to the script service with the current project path. Other
 * members work on files directly: they rename duplicate names, ask the user about name collisions,
 * copy dropped files, and check that a file is a SQLite database holding the expected tables.
 * State is shared through the static mapping dictionaries and the last project path and info kept
 * in AppSettingUtils.
 */
using log4net;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// A single shared instance is reached through Instance. Every path it builds starts from
    /// AppSettingUtils.LastProjectInfo.Path, so calls act on whichever project is currently open.
    /// </summary>
    public sealed class ProjectDirectoryService : IProjectDirectoryService, IBaseService
    {
        private readonly ILogService _logService;

        /// <summary>
        /// Table service, told about table file paths that change and asked for registered tables
        /// and their filter histories.
        /// </summary>
        private readonly ITableService _tableService;

        private readonly IEventBusService _eventBusService;

        /// <summary>
        /// Runs the command strings built by the create, rename, move, copy and delete methods.
        /// </summary>
        private readonly IScriptService _scriptService;
        /// <summary>
        /// Represents the singleton instance of the ProjectDirectoryService.
        /// </summary>
        private static ProjectDirectoryService _instance = null;

        /// <summary>
        /// Maps a top-level folder name such as "01_script" to its display name in the current
        /// language. GetListProjectDirectory fills it, and GetDirectoryRecursive reads it for root
        /// folders. Any key kept in _mappingObjectType must be present here before a root listing,
        /// or the indexer throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> _mappingName = new Dictionary<string, string>();

        /// <summary>
        /// Position matches the folder number minus one: index 0 is used for "01_script" and index
        /// 5 for "06_chart". The English list below follows the same order.
        /// </summary>
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_JP = new List<string> { "スクリプト", "ログ", "ソースファイル", "テーブル", "エクスポート", "チャート" };
        /// <summary>
        /// Folder names of the script, log, source and export folders inside a project. The table
        /// and chart folder names ("04_table", "06_chart") are written as literals where they are
        /// used.
        /// </summary>
        private const string SCRIPT_FORDER_IN_PROJECT = "01_script";
        private const string LOG_FORDER_IN_PROJECT = "02_log";
        private const string SOURCE_FORDER_IN_PROJECT = "03_source";
        private const string EXPORT_FORDER_IN_PROJECT = "05_export";
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_EN = new List<string> { "Script", "Log", "Source File", "Table", "Export File", "Chart File" };
        /// <summary>
        /// Top-level folders that are shown in the tree, with the object type each holds. It is
        /// static and public, so removing "06_chart" in GetListProjectDirectory affects every later
        /// caller in the process. Rename reads ElementAt(1) to get the log folder key, so the entry
        /// order matters.
        /// </summary>
        public static readonly Dictionary<string, ObjectType> _mappingObjectType = new Dictionary<string, ObjectType>
        {
            { "01_script",ObjectType.SCRIPT},
            { "02_log",ObjectType.LOG},
            { "03_source",ObjectType.SOURCE},
            { "04_table",ObjectType.TABLE},
            { "05_export",ObjectType.EXPORT},
            { "06_chart",ObjectType.CHART}
        };

        /// <summary>
        /// Private constructor to prevent instantiation from outside the class.
        /// </summary>
        private ProjectDirectoryService()
        {

        }
        /// <summary>
        /// Gets the singleton instance of the ProjectDirectoryService.
        /// If the instance is null, a new instance is created.
        /// </summary>
        public static ProjectDirectoryService Instance
        {
            get
            {
                // The first access creates the instance, and later accesses return the same
                // object.
                if (_instance == null)
                {
                    _instance = new ProjectDirectoryService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Get list project directory
        /// </summary>
        public async Task<List<ProjectDirectoryInfo>> GetListProjectDirectory()
        {
            // The database of the last project path is opened only to check that it holds a
            // project row. The finally block disposes it on every path, including the early
            // return.
            var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            try
            {
                // The stored chart setting is decrypted twice: first on its own, then with the
                // decrypted access token as the token. Only the exact string "True" enables the
                // chart folder.
                string chart = MIVENOREncryption.DecryptString(AppSettingUtils.IsUseChart);
                string IsUseChart = MIVENOREncryption.DecryptDataWithToken(chart, MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken));
                if (IsUseChart != "True")
                {
                    // Removing an absent key is a no-op, so repeated calls are harmless. Once
                    // removed, the chart folder is skipped by GetDirectoryRecursive at root level.
                    _mappingObjectType.Remove("06_chart");
                }
                var lang = AppSettingUtils.Language;
                // Display names are set only when the Projects table has at least one row. Without
                // one, the caller gets an empty tree.
                if (await appContext.Projects.AsNoTracking().FirstOrDefaultAsync() != null)
                {
                    // Every language value other than "ja" gets the English names.
                    if (lang == "ja")
                    {
                        _mappingName[SCRIPT_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_JP[0];
                        _mappingName[LOG_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_JP[1];
                        _mappingName[SOURCE_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_JP[2];
                        _mappingName["04_table"] = PROJECT_FOLDERS_DISPLAY_NAMES_JP[3];
                        _mappingName[EXPORT_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_JP[4]; 
                        // The chart name is added only when the chart entry was kept in
                        // _mappingObjectType, which keeps the two maps consistent for root
                        // lookups.
                        if (IsUseChart == "True")
                        {
                            _mappingName["06_chart"] = PROJECT_FOLDERS_DISPLAY_NAMES_JP[5];
                        }
                    }
                    else
                    {
                        _mappingName[SCRIPT_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_EN[0];
                        _mappingName[LOG_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_EN[1];
                        _mappingName[SOURCE_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_EN[2];
                        _mappingName["04_table"] = PROJECT_FOLDERS_DISPLAY_NAMES_EN[3];
                        _mappingName[EXPORT_FORDER_IN_PROJECT] = PROJECT_FOLDERS_DISPLAY_NAMES_EN[4];
                        if (IsUseChart == "True")
                        {
                            _mappingName["06_chart"] = PROJECT_FOLDERS_DISPLAY_NAMES_EN[5];
                        }
                    }
                }
                else
                {
                    return new List<ProjectDirectoryInfo>();
                }
                // The tree is read from LastProjectInfo.Path, while the database above was opened
                // from LastProjectPath.
                return GetDirectoryRecursive(AppSettingUtils.LastProjectInfo.Path);
            }
            finally
            {
                // Null-conditional, in case GetDBContext returned no context.
                appContext?.Dispose();
            }
        }

        /// <summary>
        /// Looks for files of one object type that share a base name anywhere under that type's
        /// folder. Every entry in a name's list after the first is moved to "name(i)" plus the
        /// extension. Types other than script, log and table return at once without doing anything.
        /// </summary>
        public async Task RenameDuplicateFileInProject(ObjectType typeForder)
        {
            try
            {
                string path = string.Empty;
                string extisonFile = string.Empty;
                if (typeForder == ObjectType.SCRIPT)
                {
                    path = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SCRIPT_FORDER_IN_PROJECT);
                    extisonFile = ".scp";
                }
                else if(typeForder == ObjectType.LOG)
                {
                    path = Path.Combine(AppSettingUtils.LastProjectInfo.Path, LOG_FORDER_IN_PROJECT);
                    extisonFile = ".log";
                }
                else if (typeForder == ObjectType.TABLE)
                {
                    path = Path.Combine(AppSettingUtils.LastProjectInfo.Path, "04_table");
                    extisonFile = ".hdf5";
                }
                else
                {
                    return;
                }
                    // The search is recursive, so files with the same base name in different
                    // subfolders are compared with each other.
                    var allFiles = Directory.GetFiles(path, "*" + extisonFile, SearchOption.AllDirectories);

                    // dict maps a base name to the paths collected for it. dictFolder maps a
                    // folder to the paths already recorded in it.
                    Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
                    Dictionary<string, List<string>> dictFolder = new Dictionary<string, List<string>>();
                
                    foreach (var file  in allFiles)
                    {
                        // Path.GetDirectoryName returns null for a root path, so an empty string
                        // is used as the key instead.
                        string folder = Path.GetDirectoryName(file) ?? "" ;
                        string fileName = Path.GetFileNameWithoutExtension(file);
                        bool isFileExist = false;
                        if (dictFolder.ContainsKey(folder))
                        {
                            isFileExist = dictFolder[folder].Contains(file);
                        }

                        // A base name is recorded with its first path the first time it is seen. A
                        // later path is appended to that name's list only when the name is already
                        // in dict and the path is already listed under its folder.
                        if (!dict.ContainsKey(fileName) && !isFileExist)
                        {
                            dict.Add(Path.GetFileNameWithoutExtension(file), new List<string>() { file });
                            if (dictFolder.ContainsKey(folder))
                            {
                                dictFolder[folder].Add(file);
                            }
                            else
                            {
                                dictFolder.Add(folder, new List<string>() { file });
                            }
                        }
                        else if (dict.ContainsKey(fileName) && isFileExist)
                        {
                            List<string> Temp = dict[Path.GetFileNameWithoutExtension(file)];
                            Temp.Add(file);
                            dict[Path.GetFileNameWithoutExtension(file)] = Temp;
                        }
                    }
                    foreach (var item in dict)
                    {
                        if(item.Value.Count > 1)
                        {
                            for (int i = 0; i < item.Value.Count; i++)
                            {
                                // The first path of each list keeps its name. A path that no
                                // longer exists on disk is skipped.
                                if (File.Exists(item.Value[i]) && i != 0)
                                {
                                    // For key "report" at i = 2 in the script folder, this gives
                                    // "report(2).scp" in that file's own folder.
                                    string fileName = item.Key + $"({i})" + extisonFile;
                                    string pathZ = Path.Combine(Path.GetDirectoryName(item.Value[i]), fileName);
                                    int checkIndex = i;
                                    // The candidate is checked against the base names of every
                                    // file of this type in all subfolders. If "report(2)" is
                                    // taken, the loop tries "report(3)", and so on, until the name
                                    // is free.
                                    while (allFiles.Select(n => Path.GetFileNameWithoutExtension(n)).ToList().Contains(Path.GetFileNameWithoutExtension(pathZ)))
                                    {
                                        checkIndex++;
                                        fileName = item.Key + $"({checkIndex})" + extisonFile;
                                        pathZ = Path.Combine(Path.GetDirectoryName(item.Value[i]), fileName);
                                    }

                                    // For table files, the table service receives the new path as
                                    // a CREATE before the file is moved.
                                    if (typeForder == ObjectType.TABLE)
                                    {
                                        await _tableService.HandlePathTable(new BaseDirectoryExecResModel()
                                        {
                                            OldPath = item.Value[0],

                                            CurrentPath = pathZ,

                                            ObjectType = ObjectType.TABLE,

                                            IsDir = false,

                                            CommandType = CommandType.CREATE
                                        });
                                    }
                                    // The moved path is replaced in allFiles, so later collision
                                    // checks see the new name and not the old one.
                                    var indexPath = Array.IndexOf(allFiles, item.Value[i]);
                                    allFiles[indexPath] = pathZ;
                                    File.Move(item.Value[i], pathZ);
                                }
                                
                            }
                        }
                    }
                    return;
            }
            catch (DirectoryNotFoundException)
            {
                // A missing type folder is treated as having nothing to rename.
                return;
            }
            catch (Exception)
            {
                
                throw;
            }
        }
        /// <summary>
        /// Drag and Drop move directory
        /// </summary>
        /// <param name="dragNodes"></param>
        /// <param name="dropNode"></param>
        public async Task DragDropDirectory(List<ProjectDirectoryInfo> dragNodes, ProjectDirectoryInfo dropNode)
        {
            // One MOVE command is sent per dragged node, awaited in turn, so a failure stops the
            // remaining moves.
            foreach (var item in dragNodes)
            {
                if (item.ObjectType == ObjectType.LOG)
                {
                    // Closes pooled SQLite connections first. Pooled connections keep their files
                    // open, which can block moving a log file.
                    SqliteConnection.ClearAllPools();
                }
                var tempType = item.IsDirectory ? "FOLDER" : "FILE";
                var itemPath = item.Url;
                var dropPath = dropNode.Url;
                // Example: `MOVE SCRIPT FILE "C:\p\01_script\a.scp" TO "C:\p\01_script\sub"`. The
                // destination is the drop node's full path.
                ExecuteScriptReqModel model = new ExecuteScriptReqModel
                {
                    Command = $"MOVE {item.ObjectType} {tempType} \"{itemPath}\" TO \"{dropPath}\"",
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path

                };
                await _scriptService.ExecuteScript(model);
            }
            
        }
        /// <summary>
        /// Checks if a directory name exists in the specified directory.
        /// </summary>
        /// <param name="path">The directory path.</param>
        /// <param name="name">The directory name to check.</param>
        /// <returns>True if the directory name exists, false otherwise.</returns>     
        /// <remarks>
        /// またフォルダ名が重複した場合はエラーにすること
        /// </remarks>
        public bool CheckNameExistOnDirectory(string path, string name, bool isFile = false)
        {
            // Checks the combined path directly, without searching subfolders. isFile chooses
            // between a file check and a folder check.
            if (isFile)
            {
                return File.Exists(Path.Combine(path, name));
            }
            return Directory.Exists(Path.Combine(path, name));
        }

        /// <summary>
        /// Returns true when a duplicate file exists and the user agrees in the confirmation
        /// dialog. It throws "DialogResultCancel" when the user declines, and "Common.DirExist" for
        /// any duplicate folder. It returns false when nothing clashes.
        /// </summary>
        public async Task<bool> CheckNameExist(string path, string name,
            ObjectType objectType,
            ModifyType modifyType = ModifyType.CREATE, bool isDir = false)
        {
            // Source, export and log names are never reported as duplicates, so the switch cases
            // for source and export below are not reached.
            if (objectType == ObjectType.SOURCE || objectType == ObjectType.EXPORT || objectType == ObjectType.LOG)
            {
                return false;
            }


            var nameInfo = new NameInfo { IsDir = isDir };
            string pathForder = string.Empty;
            string extensionFile = @".*";
            nameInfo.ObjectTypeOfName = objectType;
            switch (objectType)
            {
                case (ObjectType.SCRIPT):
                    pathForder = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SCRIPT_FORDER_IN_PROJECT);
                    extensionFile = ".scp";
                    break;
                case (ObjectType.LOG):
                    pathForder = Path.Combine(AppSettingUtils.LastProjectInfo.Path, LOG_FORDER_IN_PROJECT);
                    extensionFile = ".log";
                    break;
                case (ObjectType.TABLE):
                    pathForder = Path.Combine(AppSettingUtils.LastProjectInfo.Path, "04_table");
                    extensionFile = ".hdf5";
                    break;
                case (ObjectType.SOURCE):
                    pathForder = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT);
                    break;
                case (ObjectType.EXPORT):
                    pathForder = Path.Combine(AppSettingUtils.LastProjectInfo.Path, EXPORT_FORDER_IN_PROJECT);
                    break;
            }
            
            // Files are compared by base name across the whole type folder, including subfolders.
            // So creating "a.scp" clashes with an existing "sub\a.scp".
            if (!isDir)
            {
                var files = GetAllFileInForder(pathForder, extensionFile, objectType);
                if (files.Select(f => Path.GetFileNameWithoutExtension(f)).ToList().Contains(Path.GetFileNameWithoutExtension(name)))
                {
                    if (nameInfo.ObjectTypeOfName != ObjectType.TABLE)
                    {
                        // The path shown to the user is the first file, in GetFiles order, whose
                        // base name contains the new name.
                        nameInfo.DuplicatedPath = files.Where(p => Path.GetFileNameWithoutExtension(p).Contains(Path.GetFileNameWithoutExtension(name))).FirstOrDefault();
                        nameInfo.IsExist = true;
                    }
                    else
                    {
                        // For tables, the duplicate path comes from the registered table list
                        // rather than from the disk. If several rows match, the last match wins.
                        // If none does, DuplicatedPath stays null and no dialog appears.
                        foreach (var row in await _tableService.GetListTableProject(true))
                        {
                            if (row.Name == Path.GetFileNameWithoutExtension(name))
                            {
                                nameInfo.DuplicatedPath = row.FileFullPath;
                                nameInfo.IsExist = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // When editing, path is the folder being renamed, so its siblings under the parent
                // are searched. When creating, path is the parent itself. The name comparison is
                // case-sensitive.
                var directories = Directory.GetDirectories(modifyType == ModifyType.EDIT ? Path.GetDirectoryName(path) : path);
                if (directories.Where(e => Path.GetFileName(e).Equals(Path.GetFileNameWithoutExtension(name))).FirstOrDefault() != null)
                {
                    nameInfo.DuplicatedPath = directories.Where(e => e.EndsWith(Path.GetFileNameWithoutExtension(name))).FirstOrDefault();
                    nameInfo.IsExist = true;
                }
            }

            if (isDir)
            {
                // A duplicate folder is always an error: unlike files, the user is not offered a
                // choice.
                if (!string.IsNullOrEmpty(nameInfo.DuplicatedPath))
                {
                    throw new ServiceException(new MIVENORResError { Detail = "Common.DirExist" });
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(nameInfo.DuplicatedPath))
                {
                    // The message is shown with two parameters: the new name and the path it
                    // clashes with.
                    UIService uiService = new("020020-045", new List<string>() { name, nameInfo.DuplicatedPath });
                    DialogResult result = uiService.ConfirmMessage();
                    if (result == DialogResult.Yes)
                    {
                        return true;
                    }
                    throw new ServiceException(new MIVENORResError { Detail = "DialogResultCancel" });
                }
            }


            return false;
        }

        /// <summary>
        /// Source and export folders accept only the spreadsheet extensions listed, in exactly
        /// those lower- and upper-case spellings. Other types use the extension pattern given by
        /// the caller. Both searches include subfolders.
        /// </summary>
        private static string[] GetAllFileInForder(string pathForder, string extensionFile, ObjectType objectType)
        {
            if (objectType == ObjectType.SOURCE || objectType == ObjectType.EXPORT)
            {
                return Directory.GetFiles(pathForder, @"*.*", SearchOption.AllDirectories).Where(s =>
                s.EndsWith(".xlsx") || s.EndsWith(".csv") || s.EndsWith(".xls") || s.EndsWith(".CSV") || s.EndsWith(".XLSX") || s.EndsWith(".XLS")).ToArray();
            }
            return Directory.GetFiles(pathForder, "*" + extensionFile, SearchOption.AllDirectories);
        }

        /// <summary>
        /// Sends a CREATE FOLDER command, for example `CREATE SCRIPT FOLDER "C:\p\01_script\new"`.
        /// Path.Join keeps path even when name starts with a separator.
        /// </summary>
        public async Task CreateFolder(string path, string name, bool isReplace, ObjectType type)
        {
            ExecuteScriptReqModel model = new ExecuteScriptReqModel
            {
                Command = $"CREATE {type} FOLDER \"{Path.Join(path, name)}\"",

                ProjectPath = AppSettingUtils.LastProjectInfo.Path

            };

            await _scriptService.ExecuteScript(model);
        }

        public void SetLastProjectPath(string Path)
        {
            AppSettingUtils.LastProjectPath= Path;
        }
        /// <summary>
        /// The saved expanded node ids are returned only when Path equals the stored last project
        /// path exactly (ordinal, case-sensitive). Otherwise an empty list is returned, so one
        /// project's ids are not applied to another.
        /// </summary>
        public List<int> GetLastIdsNodeExpanded(string Path)
        {
            if (AppSettingUtils.LastProjectPath == Path)
            {
                return AppSettingUtils.LastIdsNodeExpanded;
            }
            else
            {
                return new List<int>();
            }
        }
        /// <summary>
        /// Overwrites the stored ids with no check on which project they belong to. Callers pair
        /// this with SetLastProjectPath.
        /// </summary>
        public void SetLastIdsNodeExpanded(List<int> Ids)
        {
             AppSettingUtils.LastIdsNodeExpanded = Ids;
        }

        /// <summary>
        /// Create a script file.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        public async Task CreateScript(string path, string name, bool isReplace)
        {
            ExecuteScriptReqModel model = new ExecuteScriptReqModel
            {
                Command = "CREATE SCRIPT FILE \"" + Path.Join(path, name) + "\"",

                ProjectPath = AppSettingUtils.LastProjectInfo.Path

            };

            await _scriptService.ExecuteScript(model);

        }

        /// <summary>
        /// Builds one RENAME command. For script and table files, the current value is the base
        /// name without extension, while folders use the full path. The new value is the bare name.
        /// </summary>
        public async Task Rename(string path, string name, bool isReplace, bool isDir, ObjectType type,string removePath ="")
        {
            string currentDirOrFile = isDir ? "FOLDER" : "FILE";
            string currentDirOrFilePath = isDir ? path : Path.GetFileNameWithoutExtension(path);
            string renameDirOrFilePath = name;
            // Source, export and log items use the full current path. Source and export also get a
            // full target path, built below.
            if (type == ObjectType.SOURCE || type == ObjectType.EXPORT || type == ObjectType.LOG)
            {
                currentDirOrFilePath = path;
                if (type == ObjectType.LOG)
                {   string pathLogDefaut = Path.Combine(AppSettingUtils.LastProjectInfo.Path, _mappingObjectType.ElementAt(1).Key, AppSettingUtils.LastProjectInfo.NameProject + ".log");
                    var isDefautLog = Path.GetFileNameWithoutExtension(path) == Path.GetFileNameWithoutExtension(pathLogDefaut);
                    currentDirOrFilePath = isDefautLog ? "" : currentDirOrFilePath;
                   
                }
                else if (isDir)
                {
                    // Example: folder "C:\p\03_source\old" with name "new" becomes
                    // "C:\p\03_source\new".
                    renameDirOrFilePath = Path.Combine(Path.GetDirectoryName(path), name);
                }
                else
                {
                    // The original extension is kept: "C:\p\03_source\a.csv" with name "b" becomes
                    // "C:\p\03_source\b.csv".
                    renameDirOrFilePath = Path.Combine(Path.GetDirectoryName(path), name + Path.GetExtension(path));
                }
            }


            ExecuteScriptReqModel model = new ExecuteScriptReqModel
            {

                Command = $"RENAME {type} {currentDirOrFile} \"{currentDirOrFilePath}\" TO \"{renameDirOrFilePath}\"",

                ProjectPath = AppSettingUtils.LastProjectInfo.Path

            };

            await _scriptService.ExecuteScript(model);

        }

        /// <summary>
        /// Remove a directory.
        /// </summary>
        /// <param name="models"></param>
        public async Task Remove(List<DirModelReq> models)
        {
            List<int> listIdTable = new List<int>();
            // Items are grouped by object type and by folder-or-file, so each group can be deleted
            // with one command.
            var groupModels = models.GroupBy(m => new { m.ObjectType, m.IsDir });


            foreach (var group in groupModels)
            {
                var currentDirOrFile = group.Key.IsDir ? "FOLDER" : "FILE";
                var pathRemoves = string.Join(", ", group.Select(m => m.AbsPath));
                // The group's paths go inside one quoted string separated by ", ". For example,
                // two scripts give `DELETE SCRIPT FILE "C:\..\a.scp, C:\..\b.scp"` followed by a
                // newline.
                var command = $"DELETE {group.Key.ObjectType} {currentDirOrFile} \"{pathRemoves}\"" + "\n";

                await _scriptService.ExecuteScript(new ExecuteScriptReqModel
                {

                    Command = command,

                    ProjectPath = AppSettingUtils.LastProjectInfo.Path
                });
            }

            // This loop runs only after every DELETE command has been executed. It collects the
            // ids of tables found by the deleted paths.
            foreach (var model in models)
            {
                if(model.ObjectType == ObjectType.LOG)
                {
                    SqliteConnection.ClearAllPools();
                }
                var table = await _tableService.GetTableByPath(model.AbsPath);
                if (table != null)
                {
                    listIdTable.Add(table.Id);
                }
            }
            // Filter histories are removed for each table id collected above.
            foreach (var item in listIdTable)
            {
                _tableService.DeleteFilterHistorysByTable(item);
            }
        }

        /// <summary>
        /// Copy and Paste directory or file
        /// </summary>
        /// <param name="copies"></param>
        /// <param name="paste"></param>
        public async Task CopyPaste(List<DirModelReq> copies, DirModelReq paste)
        {
            // One COPY command is sent per item, each into the paste target's path, awaited in
            // order.
            foreach (var copy in copies)
            {
                if (copy.ObjectType == ObjectType.LOG)
                {
                    // Pooled SQLite connections are cleared before copying a log, as in
                    // DragDropDirectory.
                    SqliteConnection.ClearAllPools();
                }
                var tempType = copy.IsDir ? "FOLDER" : "FILE";
                string command = $"COPY {copy.ObjectType} {tempType} \"{copy.AbsPath}\" TO \"{paste.AbsPath}\"";
                await _scriptService.ExecuteScript(new ExecuteScriptReqModel()
                {
                    Command = command,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path
                });
            }
        }
        /// <summary>
        /// Writes a CREATE log entry for each changed node, storing the path as SourceTable.
        /// </summary>
        public async Task RefreshNavigation(List<NodeObjectDiff> diffNodes)
        {
            foreach (var node in diffNodes)
            {
                // The return ends the whole method, not just this item. The first node that is a
                // file of any type other than script stops logging for every node after it. Script
                // files and folders of any type are logged.
                if(node.TypeNode != ObjectType.SCRIPT && !node.IsDirectory)
                {
                    return;
                }
                var type = node.IsDirectory ? "FOLDER" : "FILE";
                // Example body: `CREATE SCRIPT FILE "C:\p\01_script\a.scp"`, recorded as
                // successful with the app start time.
                Log log = new Log
                {
                    Command = $"CREATE {node.TypeNode}",

                    Body = $"CREATE {node.TypeNode} {type} \"{node.Path}\"",

                    AppStartTime = AppSettingUtils.AppStartTime,

                    Status = true,

                    SourceTable = node.Path
                };
                await _logService.CreateLog(log);
            }
            
        }

        /// <summary>
        /// Copy files dropped on a project folder into that folder
        /// </summary>
        /// <param name="files">dropped file paths</param>
        /// <param name="typeFolderDropFile">object type name of the target folder</param>
        /// <returns>true if at least one file was copied</returns>
        public bool HandleFileDropProject(string[] files, string typeFolderDropFile)
        {
            bool isCopied = false;
            // The target folder type arrives as the enum's name. Table, chart or any other value
            // copies nothing and returns false.
            if (typeFolderDropFile == ObjectType.SCRIPT.ToString())
            {
                isCopied = CopyDroppedFiles(files, SCRIPT_FORDER_IN_PROJECT, ".scp");
            }
            else if (typeFolderDropFile == ObjectType.LOG.ToString())
            {
                isCopied = CopyDroppedFiles(files, LOG_FORDER_IN_PROJECT, ".log");
            }
            else if (typeFolderDropFile == ObjectType.SOURCE.ToString())
            {
                isCopied = CopyDroppedFiles(files, SOURCE_FORDER_IN_PROJECT, ".xlsx", ".csv", ".xls");
            }
            else if (typeFolderDropFile == ObjectType.EXPORT.ToString())
            {
                isCopied = CopyDroppedFiles(files, EXPORT_FORDER_IN_PROJECT, ".xlsx", ".csv", ".xls");
            }
            return isCopied;
        }

        /// <summary>
        /// Each accepted file is copied into the root of the type folder under its own name,
        /// overwriting any file already there. The extension match is case-sensitive, so "A.CSV" is
        /// skipped. Copy failures propagate to the caller.
        /// </summary>
        private static bool CopyDroppedFiles(string[] files, string folderInProject, params string[] extensions)
        {
            bool isCopied = false;
            string pathForder = Path.Combine(AppSettingUtils.LastProjectInfo.Path, folderInProject);
            foreach (string file in files)
            {
                if (extensions.Contains(Path.GetExtension(file)))
                {
                    string destination = Path.Combine(pathForder, Path.GetFileName(file));
                    File.Copy(file, destination, true);
                    isCopied = true;
                }
            }
            return isCopied;
        }

        /// <summary>
        /// Get all directory and file of the project
        /// </summary>
        /// <param name="path">root project path</param>
        /// <param name="parrent">parrent object</param>
        /// <returns></returns>
        public List<ProjectDirectoryInfo> GetDirectoryRecursive(string path, ProjectDirectoryInfo parrent = null)
        {
            List<ProjectDirectoryInfo> listDirectory = new List<ProjectDirectoryInfo>();
            // This value is reassigned for each folder before use, so its starting value does not
            // matter.
            ObjectType ObjectType = ObjectType.SCRIPT;
            // Listed by name as Windows lists them (NTFS keeps names in order; other file systems
            // do not).
            foreach (string directory in Directory.GetDirectories(path).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
            {
                if (parrent != null)
                {
                    ObjectType = parrent.ObjectType;
                }
                else
                {
                    // Unknown top-level folders are skipped, as is "06_chart" once it has been
                    // removed from the map.
                    if (!_mappingObjectType.ContainsKey(Path.GetFileNameWithoutExtension(Path.GetFileName(directory))))
                    {
                        continue;
                    }
                    ObjectType = _mappingObjectType[Path.GetFileNameWithoutExtension(Path.GetFileName(directory))];
                }
                // The node id is a hash of the full path, so a node keeps its id while its path is
                // unchanged.
                ProjectDirectoryInfo info = new ProjectDirectoryInfo()
                {
                    Id = MIVENOREncryption.GetHashCode( directory),
                    Name = parrent != null ? Path.GetFileName(directory) : _mappingName[Path.GetFileName(directory)],
                    Url = directory,
                    IsDirectory = true,
                    ObjectType = ObjectType
                };

                // The recursion passes the new node as the parent, so every nested folder inherits
                // the top-level type.
                info.Childrents = GetDirectoryRecursive(directory, info);
                listDirectory.Add(info);
            }

            if (parrent != null)
            {
                // Files are filtered by the type's extension: tables by .hdf5, logs by .log,
                // scripts by .scp, charts by .duckdb. Other types (source, export) list every
                // file. The result is sorted by base name.
                var files = (parrent.ObjectType == ObjectType.TABLE
                    ? Directory.GetFiles(path, "*.hdf5")
                    : parrent.ObjectType == ObjectType.LOG
                        ? Directory.GetFiles(path, "*.log")
                        : parrent.ObjectType == ObjectType.SCRIPT
                            ? Directory.GetFiles(path, "*.scp")
                            : parrent.ObjectType == ObjectType.CHART
                                ? Directory.GetFiles(path, "*.duckdb")
                                : Directory.GetFiles(path))
                    .OrderBy(f => Path.GetFileNameWithoutExtension(f));

                foreach (string file in files)
                {
                    ProjectDirectoryInfo info = new ProjectDirectoryInfo()
                    {
                        Id = MIVENOREncryption.GetHashCode(file),
                        Name = Path.GetFileName(file),
                        Url = file,
                        IsDirectory = false,
                        Childrents = new List<ProjectDirectoryInfo>(),
                        ObjectType = parrent.ObjectType
                    };
                    if(info.ObjectType == ObjectType.SOURCE || info.ObjectType == ObjectType.EXPORT)
                    {
                        // Names starting with "~$", as Office uses for owner files, are shown in
                        // source and export folders only when the file is not marked hidden.
                        if (info.Name.StartsWith("~$"))
                        {
                            if (!(File.GetAttributes(info.Url)).HasFlag(FileAttributes.Hidden))
                            {
                                listDirectory.Add(info);
                            }
                            
                        }
                        else
                        {
                            listDirectory.Add(info);
                        }
                    }
                    else
                    {
                        listDirectory.Add(info);
                    }
                   
                }
            }

            return listDirectory;
        }

        /// <summary>
        /// Throws error 020020-233 unless the file starts with the SQLite header and its tables, read
        /// before any migration, include every name in the expected list.
        /// </summary>
        public async Task CheckFileStructureMivenor(string pathFile)
        {
            List<string> listTable = new List<string>() { "Computeds", "MessageCustoms", "NovaHistories", "NovaMessageReactionEvents", "NovaRooms", "Projects", "ReferenceProjects", "Schemas", "Tables" };
            // Only 16 bytes are read into the 17-byte buffer, so the last byte stays zero. A valid
            // SQLite file starts with the header text "SQLite format 3".
            byte[] buffer = new byte[17];

            using (FileStream stream = new(pathFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                //read the inital chunk of the file to see st
                stream.Read(buffer, 0, 16);
            }
            if (System.Text.Encoding.ASCII.GetString(buffer).Contains("SQLite format"))
            {
                using (var context = new AppDbContext(pathFile))
                {
                    // Names are kept only if they are in listTable, then sorted ordinally and
                    // de-duplicated. Extra tables in the file do not cause a failure, but a
                    // missing expected table does. Matching is case-sensitive.
                    List<string> tablesInFileMIVENOR = (await GetTableNamesInFile(context)).
                    Where(t => listTable.Contains(t)).OrderBy(t => t, StringComparer.Ordinal)
                    .Distinct().ToList();
                    if (tablesInFileMIVENOR == null || tablesInFileMIVENOR.Count == 0 ||
                         (tablesInFileMIVENOR.Count != listTable.Count()))
                    {

                        throw new ServiceException(new MIVENORResError { Detail = "020020-233" });
                    }

                    // listTable is already in ordinal order, so the filtered list equals it
                    // exactly when all nine names are present.
                    if (tablesInFileMIVENOR.Count == listTable.Count() && !tablesInFileMIVENOR.SequenceEqual(listTable))
                    {
                        throw new ServiceException(new MIVENORResError { Detail = "020020-233" });
                    }
                }
            }
            else
            {
                throw new ServiceException(new MIVENORResError { Detail = "020020-233" });
            }
        }
        /// <summary>
        /// Lists the names of tables in the file, leaving out views and indexes, by querying
        /// sqlite_master directly. The connection is opened through EF, and the finally block
        /// closes it even when the read fails.
        /// </summary>
        private static async Task<List<string>> GetTableNamesInFile(DbContext context)
        {
            var names = new List<string>();
            var connection = context.Database.GetDbConnection();
            await context.Database.OpenConnectionAsync();
            try
            {
                using var command = connection.CreateCommand();
                command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                using var reader = await command.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                {
                    names.Add(reader.GetString(0));
                }
            }
            finally
            {
                await context.Database.CloseConnectionAsync();
            }
            return names;
        }

        /// <summary>
        /// File name duplication confirmation process within the project. 
        /// </summary>
        public void RenameDuplicateFileDistinct(ObjectType typeForder)
        {
            try
            {

                string path = string.Empty;
                string extisonFile = string.Empty;
                if (typeForder == ObjectType.SCRIPT)
                {
                    path = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SCRIPT_FORDER_IN_PROJECT);
                    extisonFile = ".scp";
                }
                else
                {
                    return;
                }
                // allFile holds bare file names without folders, so a name taken in any subfolder
                // counts as taken.
                var allFiles = Directory.GetFiles(path, "*" + extisonFile, SearchOption.AllDirectories);
                List<string> allFile = new List<string>();
                Dictionary<string, int> countFileName = new Dictionary<string, int>();
                foreach (var file in allFiles)
                {
                    string fileName = Path.GetFileName(file);
                    allFile.Add(fileName);
                    if (countFileName.ContainsKey(fileName))
                    {
                        countFileName[fileName]++;
                    }
                    else
                    {
                        countFileName[fileName] = 1;
                    }
                }

                foreach (var filePath in allFiles)
                {
                    string fileName = Path.GetFileName(filePath);
                    if (countFileName[fileName] > 1)
                    {
                        // Tìm số trong ngoặc đơn của phần "n" (nếu có)
                        Regex regex = new Regex(@"\((\d+)\)");
                        // A name that already contains "(n)" gets the number raised. For two
                        // "a(1).scp" files, the first tried name is "a(2).scp", then "a(3).scp",
                        // and so on, until it is free.
                        Match match = regex.Match(fileName);
                        if (match.Success)
                        {
                            int originalCount;
                            int increasingCount = (originalCount = int.Parse(match.Groups[1].Value)) + 1;
                            while (allFile.Contains(fileName))
                            {
                                // The first "(n)" in the name is replaced with the next number.
                                fileName = regex.Replace(fileName, "(" + increasingCount.ToString() + ")", 1);
                                increasingCount++;
                                originalCount++;
                            }

                        }
                        else
                        {
                            int count = 1;
                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                            while (allFile.Contains(fileName))
                            {
                                // A plain name gets "(1)", "(2)" and so on after its base name.
                                // The extension is taken from extisonFile, not from the file.
                                fileName = fileNameWithoutExtension + "(" + count.ToString() + ")" + extisonFile;
                                count++;
                            }

                        }
                        // The new path is built with a backslash, so it assumes Windows
                        // separators. The file stays in its own folder.
                        string newPath = Path.GetDirectoryName(filePath) + "\\" + fileName; ;

                        File.Move(filePath, newPath);
                        // The first entry with the old name is replaced, so later checks see the
                        // new name and one fewer copy of the old one.
                        int index = allFile.IndexOf(Path.GetFileName(filePath));
                        if (index >= 0)
                        {
                            allFile[index] = fileName; // Loại bỏ tên file cũ, thêm tên file mới
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a missing script folder, surfaces as a plain Exception
                // with no message or inner exception.
                throw new Exception();
            }
        }

        public class TableInfo
        {
            public string Message { get; set; }
            public bool Invalid { get; set; }
            public bool IsExist { get; set; }
            public string ErrorCode { get; set; }
            public List<string> ErrorParam { get; set; }
            public DialogResult? Confirm { get; set; }
            public string PathConfirm { get; set; }

        }
        /// <summary>
        /// Result of CheckNameExist's search. A non-empty DuplicatedPath is what triggers the error
        /// or the confirmation dialog.
        /// </summary>
        public class NameInfo
        {
            public bool IsExist { get; set; }
            public bool? IsDir { get; set; } = false;
            public ObjectType ObjectTypeOfName { get; set; }
            public string DuplicatedPath { get; set; }
        }

        /// <summary>
        /// Tells CheckNameExist where to look for folder clashes. EDIT searches the parent of the
        /// given path, and CREATE searches inside the path itself.
        /// </summary>
        public enum ModifyType
        {
            CREATE,
            EDIT
        }
    }
}
