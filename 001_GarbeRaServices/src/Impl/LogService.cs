/*
 * Records, reads and arranges command-history entries held in a per-project log database. Most
 * methods build the log path from AppSettingUtils.LastProjectInfo.Path, the key of the second
 * entry of ProjectDirectoryService._mappingObjectType and the project name plus ".log". Each call
 * opens its own LogDbContext and disposes it when the method ends. UpdateLog keeps
 * AppSettingUtils.LastOpenTable in step with OPEN, RENAME, DIRECTORY and DELETE entries.
 * GetLogTree and SearchLogTree group entries by AppStartTime into one root per run and use
 * GetLogLevel to choose between a direct child and a node nested under the last child. The
 * character table built by the private constructor lets SearchLogTree match Japanese text
 * regardless of character width.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Utils;
using Microsoft.EntityFrameworkCore;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text.Json;
using System.Text;
using int64=System.Int64;
using GarbeRa.Services.Models;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// Reached only through Instance, so the static width table is filled before any instance
    /// method runs.
    /// </summary>
    public sealed class LogService : ILogService, IBaseService
    {
        /// <summary>
        /// Maps each character of FullWidthChars to the character at the same position in
        /// HalfWidthChars, for example Ａ to A and ０ to 0.
        /// </summary>
        private static Dictionary<char, char> fullWidthToHalfWidthDic;
        /// <summary>
        /// Pairs with HalfWidthChars by position, so both strings must keep the same length and
        /// order. A repeated character here would make the constructor's Add throw.
        /// </summary>
        private const string FullWidthChars = "アイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワヲンッァィゥェォャュョ゙゚" +
            "ー０１２３４５６７８９ＡＢＣＤＥＦＧＨＩＪＫＬＭＮＯＰＱＲＳＴＵＶＷＸＹＺ" +
            "ａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ";

        private const string HalfWidthChars = "ｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜｦﾝｯｧｨｩｪｫｬｭｮﾞﾟ" +
            "ｰ0123456789" +
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
            "abcdefghijklmnopqrstuvwxyz";

        //The keyword of the command does not correspond to all important commands
        private static readonly List<string> COMMANDS_LEVEL2_KEYWORD = new List<string>
        {
            "IMPORT", "OPEN", "DELETE", "RENAME", "DIRECTORY", "APPEND", "CREATE SCRIPT", "CREATE LOG", "CREATE SOURCE", "CREATE TABLE", "CREATE EXPORT", 
            "RENAME SCRIPT", "RENAME LOG", "RENAME SOURCE", "RENAME TABLE", "RENAME EXPORT", "RENAME CHART", "COPY SCRIPT", "COPY LOG", "COPY SOURCE", "COPY TABLE",
            "COPY EXPORT", "COPY CHART", "PASTE SCRIPT", "PASTE LOG", "PASTE SOURCE", "PASTE TABLE", "PASTE EXPORT", "PASTE CHART", "MOVE SCRIPT",
            "MOVE LOG", "MOVE SOURCE", "MOVE TABLE", "MOVE EXPORT", "MOVE CHART", "DELETE SCRIPT", "DELETE LOG", "DELETE SOURCE", "DELETE TABLE",
            "DELETE EXPORT", "DELETE CHART", "IMPORT FOLDER", "DO", "DOCUMENT", "FOLDEREXPORT", "TEMPLATE IMPORT", "EXTRACT", "CREATE DATA", "CREATE DATA CHART"
        };

        //The keyword of the command does not correspond to all important commands
        private static readonly List<string> COMMANDS_DEPEND_ON_OPEN_COMMAND = new List<string>
        {
            "EXTRACT", "JOIN", "SORT", "DEFINE", "DELETE FIELD", "RENAME FIELD", "COMPILE", "COMPLEMENT", "GROUPEXTRACT", "KEYWORDEXTRACT", "TEXTSPLIT", "VSTACK",
            "SUMMARIZE", "CROSSTAB", "GROUPSUM", "AGE", "DEVIATION", "DUPLICATES", "FUZZYDUP", "SEQUENCE", "GAPS", "BENFORD", "VERIFY", "HISTOGRAM", "STRATIFY", "EXPORT",
            "SAMPLE", "EVALUATE"
        };

        /// <summary>
        /// Lazily created single instance returned by Instance.
        /// </summary>
        private static LogService _instance = null;

        private LogService()
        {
            // Rebuilt on each construction. Because Instance creates the object only once, this
            // normally happens a single time.
            fullWidthToHalfWidthDic = new Dictionary<char, char>();
            // If HalfWidthChars were shorter than this string, the loop would run past its end and
            // throw.
            for (int i = 0; i < FullWidthChars.Length; i++)
            {
                fullWidthToHalfWidthDic.Add(FullWidthChars[i], HalfWidthChars[i]);
            }
        }

        public static LogService Instance {
            get
            {
                // Creates the instance on first access; every later read returns the same object.
                if (_instance == null)
                {
                    _instance = new LogService();
                }
                return _instance;
            }
        }

        // Get all Log
        public async Task<List<Log>> GetList(ParamLogSearch param)
        {
            // Makes sure the log folder exists before the database file is opened in it.
            CheckFolderLog();
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;
            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            using var appContext = await LogDbContext.GetDBContext(logPath);
            var query = appContext.Logs.AsNoTracking();
            // A null Ids list returns every entry, while an empty list returns none.
            if (param.Ids != null) {
                query = query.Where(item => param.Ids.Contains(item.Id));
            }
            // Entries are read without tracking, so changing them later does not affect this
            // context.
            return query.ToList();
        }

        //Create one Log
        public async Task<Log> CreateLog(Log log, string path)
        {
            string logPath;
            // A caller-supplied path is used as given, and the log folder is neither checked nor
            // created for it.
            if (!string.IsNullOrEmpty(path))
            {
                logPath = path;
            }
            else
            {
                CheckFolderLog();
                string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;
                logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            }

            using var appContext = await LogDbContext.GetDBContext(logPath);
            // Inserts the entry; after SaveChangesAsync, the returned object carries whatever key
            // the database assigned.
            await appContext.AddAsync(log);
            await appContext.SaveChangesAsync();
            return log;
        }

        //Create multiindex Log
        public async Task<List<Log>> CreateLogs(List<Log> logs)
        {
            CheckFolderLog();
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;
            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            using var appContext = await LogDbContext.GetDBContext(logPath);
            await appContext.AddRangeAsync(logs);
            await appContext.SaveChangesAsync();
            return logs;
        }

        //Update one Log
        public async Task<Log> UpdateLog(Log log)
        {
            CheckFolderLog();
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;
            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");

            //exception if the same content
            if (log.Command == "OPEN")
            {
                // Reduces the source path to its file name without extension, for example
                // "C:\data\sales.tbl" becomes "sales". The reference project name is prefixed when
                // the primary table comes from a reference project.
                string sourceName = Path.GetFileNameWithoutExtension(log.SourceTable);
                string primarySourceTable = AppSettingUtils.IsReferencePrimaryTable
                                                            ? AppSettingUtils.ReferenceProjectNamePrimaryTable + ": " + sourceName
                                                            : sourceName;
                // A newly opened primary table becomes the remembered last table, and the entry is
                // then saved normally below.
                if (primarySourceTable != AppSettingUtils.LastOpenTable && !log.Body.Contains("SECONDARY"))
                {
                    AppSettingUtils.LastOpenTable = primarySourceTable;
                }
                else {
                    // The table is the same as the last one opened, or the open is SECONDARY, so
                    // the entry is checked against its predecessor as a possible repeat.
                    using var appContext = await LogDbContext.GetDBContext(logPath);
                    // Newest first, so index 1 is the entry just before the newest one.
                    var beforeLogs = appContext.Logs.AsNoTracking().OrderByDescending(items => items.CreatedAt).Take(2).ToList();
                    // Only entries from the same application run (same AppStartTime) are compared,
                    // and SECONDARY opens are never dropped.
                    if (beforeLogs != null && !log.Body.Contains("SECONDARY") && beforeLogs.Count > 1 && beforeLogs[1].AppStartTime == log.AppStartTime) {
                        bool isSame = false;
                        // Identical bodies count as a repeat.
                        if (beforeLogs[1].Body == log.Body)
                        {
                            isSame = true;
                        }
                        else if (beforeLogs[1].Command == log.Command)
                        {
                            // With the same command but different bodies, the entries still count
                            // as a repeat when both refer to the same source file name, compared
                            // ignoring case. For example, OPEN of "A.TBL" after OPEN of "a.tbl" is
                            // a repeat.
                            string beforeSourceTableName = Path.GetFileNameWithoutExtension(beforeLogs[1].SourceTable);   
                            string sourceTableName = Path.GetFileNameWithoutExtension(log.SourceTable); 
                            isSame = !string.IsNullOrEmpty(sourceTableName) && string.Equals(sourceTableName, beforeSourceTableName, StringComparison.OrdinalIgnoreCase);
                        }
                        if (isSame)
                        {
                            // Remove attaches the passed entity as deleted by its key, so the
                            // stored row with this Id is deleted and the method returns before any
                            // update.
                            appContext.Logs.Remove(log);
                            await appContext.SaveChangesAsync();
                            return log;
                        }
                    }
                }
            }
            // Clearing the remembered table means the next OPEN is treated as new, not as a
            // repeat.
            if (log.Command == "RENAME" || log.Command == "DIRECTORY" || log.Command == "DELETE") {
                AppSettingUtils.LastOpenTable = string.Empty;
            }
            // When the log file is absent, the entry is inserted rather than updated.
            if (!File.Exists(logPath)) {
                using var appContext = await LogDbContext.GetDBContext(logPath);
                await appContext.AddAsync(log);
                await appContext.SaveChangesAsync();
            }
            else {
                try
                {
                    using var appContext = await LogDbContext.GetDBContext(logPath);
                    // Update marks every property of the entry as modified and writes it by its
                    // key.
                    appContext.Update(log);
                    await appContext.SaveChangesAsync();
                }
                catch (DbUpdateConcurrencyException)
                {
                    
                }
                catch (Exception)
                {
                    // Any other failure is reported as a ServiceException with this fixed detail
                    // code. A concurrency failure, by contrast, is ignored above and the entry is
                    // returned as it was passed in.
                    throw new ServiceException(new MIVENORResError { Detail = $"020020-470" });
                }
            }
            return log;
        }

        //Update multi Logs
        public async Task<List<Log>> UpdateLogs(List<Log> logs)
        {
            CheckFolderLog();
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;
            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            // Like UpdateLog without the OPEN handling: the entries are inserted when the file is
            // absent and updated by key otherwise.
            if (!File.Exists(logPath))
            {
                using var appContext = await LogDbContext.GetDBContext(logPath);
                await appContext.AddRangeAsync(logs);
                await appContext.SaveChangesAsync();
            }
            else
            {
                using var appContext = await LogDbContext.GetDBContext(logPath);
                appContext.UpdateRange(logs);
                await appContext.SaveChangesAsync();
            }
            return logs;
        }

        //remove one log
        public void RemoveLog(string logPath, int id)
        {
            // An empty path falls back to the current project's log, but here the folder is not
            // checked or created.
            if (string.IsNullOrEmpty(logPath))
            {
                string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;
                logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            }
            // Blocks on the asynchronous context factory so that this method can stay synchronous.
            using var appContext = Task.Run(() => LogDbContext.GetDBContext(logPath)).GetAwaiter().GetResult();
            var log = appContext.Logs.SingleOrDefault(x => x.Id == id);
            // An unknown Id leaves the log unchanged.
            if (log != null)
            {
                appContext.Logs.Remove(log);
                appContext.SaveChanges();
            }
        }

        //remove all log
        public void RemoveAllLog(string logPath)
        {
            using var appContext = Task.Run(() => LogDbContext.GetDBContext(logPath)).GetAwaiter().GetResult();
            // Loads every entry so that all of them can be removed in one SaveChanges.
            List<Log> listLogs = appContext.Logs.ToList();

            appContext.Logs.RemoveRange(listLogs);
            appContext.SaveChanges();
        }

        //Grouping log
        public async Task<List<LogTreeModel>> GetLogTree(string logPath)
        {
            using var appContext = await LogDbContext.GetDBContext(logPath);
            // Entries are read in the order the database returns them, with no explicit sort, and
            // the tree follows that order.
            var logs = await appContext.Logs.AsNoTracking().ToListAsync();
            var result = new List<LogTreeModel>();
            // logBefore and levelLog carry the previous entry and the level it was placed at into
            // the next iteration.
            Log logBefore = null;
            int levelLog = 0;
            ILanguageService _languageService = ServiceProvider.GetService<ILanguageService>();
            foreach (var item in logs)
            {
                // The first entry, and any entry whose AppStartTime differs from the current
                // root's, starts a new root for that run.
                if (result.Count == 0 || result[result.Count - 1].Log.AppStartTime != item.AppStartTime)
                {
                    // The title starts as the local creation time in year/month/day
                    // hour:minute:second form.
                    string title = item.CreatedAt.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
                    if (!string.IsNullOrEmpty(item.ExecutorType))
                    {
                        // ExecutorType is expected as "TYPE|text". For example, "AI_SCENARIO|X"
                        // appends the localized manual-analysis label and "_X" to the title. A
                        // value with no text after the bar leaves the title unchanged.
                        string[] splitExecuteType = item.ExecutorType.Split('|');
                        string type = splitExecuteType[0];
                        string resourceText = splitExecuteType.Length > 1 ? splitExecuteType[1] : null;
                        if (!string.IsNullOrEmpty(resourceText))
                        {
                            switch (type)
                            {
                                case "AI_NORMAL":
                                    title = $"{title} {_languageService.GetMessageMutiLanguage("Nova.ExecuteType.AI_Analysis")}_{resourceText}";
                                    break;

                                case "AI_SCENARIO":
                                    title = $"{title} {_languageService.GetMessageMutiLanguage("Nova.ExecuteType.Manual_Analysis")}_{resourceText}";
                                    break;
                            }
                        }
                    }

                    // The root holds the first entry twice, as its own Log and as its first child.
                    // This guarantees that later entries of the run always find a last child to
                    // nest under.
                    result.Add(new LogTreeModel
                    {
                        Text = title,
                        Log = item,
                        Children = new List<LogTreeModel>
                        {
                            new LogTreeModel{
                                Text = item.Body,
                                Log = item,
                                Children = new List<LogTreeModel>()
                            }
                        }
                    });
                    levelLog = 1;
                }
                else
                {
                    // GetLogLevel returns 1 only by passing on a previous level of 1, which
                    // happens when chart commands directly follow a run's first entry.
                    if (GetLogLevel(item, logBefore, levelLog, result) == 1)
                    {
                        result[result.Count - 1].Children.Add(new LogTreeModel
                        {
                            Text = item.Body,
                            Log = item,
                            Children = new List<LogTreeModel>()
                        });
                        levelLog = 1;
                    }
                    else if (GetLogLevel(item, logBefore, levelLog, result) == 2)
                    {
                        result[result.Count - 1].Children.Add(new LogTreeModel
                        {
                            Text = item.Body,
                            Log = item,
                            Children = new List<LogTreeModel>()
                        });
                        levelLog = 2;
                    }
                    else
                    {
                        // Found by reference. The entry cannot be the first of the list here, so
                        // index - 1 is always valid.
                        int index = logs.IndexOf(item);
                        LogTreeModel logTreeModel;
                        // These commands need an opened table, so they should sit under an OPEN
                        // node, as should a body starting with OPEN "relations\.
                        bool commandDependOnOpenCommand = COMMANDS_DEPEND_ON_OPEN_COMMAND.Contains(item.Command) || item.Body.StartsWith("OPEN \"relations\\", StringComparison.OrdinalIgnoreCase);
                        // A new OPEN parent is looked up when the previous entry was a level-2
                        // command other than OPEN or CREATE DATA CHART, or when this command
                        // depends on an open table and the previous entry was neither OPEN nor
                        // another dependent command.
                        if (
                            (GetLogLevel(logs[index - 1], null, levelLog) == 2 && logs[index - 1].Command != "OPEN" && logs[index - 1].Command != "CREATE DATA CHART")
                            || (commandDependOnOpenCommand
                                && logs[index - 1].Command != "OPEN"
                                && !COMMANDS_DEPEND_ON_OPEN_COMMAND.Contains(logs[index - 1].Command)
                               )
                           )
                        {
                            // Example: OPEN a, then DELETE x, then SORT. DELETE x is level 2 and
                            // not OPEN, so CheckOpenCommand walks back to OPEN a. A copy of OPEN a
                            // is added as a new child, and SORT goes under that copy.
                            logTreeModel = CheckOpenCommand(index, logs);
                        }
                        else
                        {
                            logTreeModel = null;
                        }

                        if (logTreeModel != null)    
                        {
                            result[result.Count - 1].Children.Add(logTreeModel);
                        }
                        // Nests the entry under the last child, which is the re-added OPEN copy
                        // when one was found. Leaf nodes get no Children list.
                        result[result.Count - 1].Children[result[result.Count - 1].Children.Count - 1].Children.Add(new LogTreeModel
                        {
                            Text = item.Body,
                            Log = item,
                        });
                        // Remembering level 3 lets GetLogLevel give following chart commands the
                        // same nesting.
                        levelLog = 3;
                    }
                }
                logBefore = item;
            }
            return result;
        }

        /// <summary>
        /// Walks backwards from index and skips entries that are level 3, or level 2 but not OPEN,
        /// as evaluated with no context. It returns a new node copying the first plain OPEN it
        /// finds, and null when it reaches the start. A SECONDARY OPEN counts as level 3 and is
        /// skipped.
        /// </summary>
        private LogTreeModel CheckOpenCommand(int index, List<Log> listLog)
        {
            if (index == 0)
            {
                return null;
            }
            else if ((GetLogLevel(listLog[index - 1], null, 0) == 2 && listLog[index - 1].Command != "OPEN") || GetLogLevel(listLog[index - 1], null, 0) == 3)
            {
                return CheckOpenCommand(index - 1, listLog);
            }
            else
            {
                return new LogTreeModel
                {
                    Text = listLog[index - 1].Body,
                    Log = listLog[index - 1],
                    Children = new List<LogTreeModel>()
                };
            }
        }

        //Get log by command
        public async Task<List<Log>> GetLogByCommand(string command)
        {
            List<Log> logs = new List<Log>();
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;
            var directory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "02_log");
            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            using var appContext = await LogDbContext.GetDBContext(logPath);
            // Loads every entry whose body matches exactly and keeps the last one in database
            // order.
            var secondLog = appContext.Logs
                .Where(x => x.Body.Equals(command))
                .ToList()
                .LastOrDefault();
            if (secondLog != null)
            {
                // These commands are returned alone, without a preceding OPEN.
                if (secondLog.Command == "DOCUMENT" || secondLog.Command =="FOLDEREXPORT" || secondLog.Command == "TEMPLATE IMPORT")
                {
                    logs.Add(secondLog);
                    return logs;
                }
            }
            if (secondLog != null)
            {
                // When no earlier OPEN exists, the first element of the returned list is null.
                var firstLog = await GetOpenCommand(secondLog.Id, logPath);
                logs.Add(firstLog);
                logs.Add(secondLog);
            }
            return logs;
        }
        /// <summary>
        /// Steps down through Ids one by one and opens a new context for each step. Missing Ids are
        /// passed over. For example, from Id 7, with Id 6 a SORT and Id 5 an OPEN, it returns Id 5.
        /// It returns null once Id 0 is reached.
        /// </summary>
        private async Task<Log> GetOpenCommand(int id, string logPath)
        {
            if (id == 0)
            {
                return null;
            }
            using var appContext = await LogDbContext.GetDBContext(logPath);
            var log = appContext.Logs.SingleOrDefault(x => x.Id == id - 1);
            if (log != null && log.Command == "OPEN")
            {
                return log;
            }
            return await GetOpenCommand(id - 1, logPath);
        }

        //Search tree in log
        public async Task<LogSearchResultModel> SearchLogTree(SearchLogModel model)
        {
            using var appContext = await LogDbContext.GetDBContext(model.LogPath);
            var query = appContext.Logs.AsNoTracking();

            // Text with no Japanese characters is filtered in the database, either
            // case-sensitively or after lowercasing. An empty search text applies no filter and
            // returns every entry.
            if (!string.IsNullOrEmpty(model.SearchText) && !DetectJapanese(model.SearchText))   
            {

                if (model.CaseSensitive == true)
                    query = query.Where(item => (!string.IsNullOrEmpty(item.Body) && item.Body.Contains(model.SearchText)) || (!string.IsNullOrEmpty(item.Command) && item.Command.Contains(model.SearchText)));
                else
                {
                    // Lowercases model.SearchText itself, so the caller sees the changed value.
                    model.SearchText = model.SearchText.ToLower();
                    query = query.Where(item => (!string.IsNullOrEmpty(item.Body) && item.Body.ToLower().Contains(model.SearchText)) || (!string.IsNullOrEmpty(item.Command) && item.Command.ToLower().Contains(model.SearchText)));
                }

            }
            else if (!string.IsNullOrEmpty(model.SearchText) && DetectJapanese(model.SearchText) && model.CheckHalfwidth == true)
            {
                model.SearchText = model.SearchText.ToLower();
                query = query.Where(item => (!string.IsNullOrEmpty(item.Body) && item.Body.ToLower().Contains(model.SearchText)) || (!string.IsNullOrEmpty(item.Command) && item.Command.ToLower().Contains(model.SearchText)));
            }
            List<Log> result = await query.ToListAsync();

            // For Japanese text with CheckHalfwidth false, all entries were loaded above.
            // Filtering happens here in memory after both the search text and each body are
            // converted to half-width. Commands are compared unconverted.
            if (!string.IsNullOrEmpty(model.SearchText) && model.CheckHalfwidth == false && DetectJapanese(model.SearchText))
            {
                model.SearchText = ConvertFullWidthToHalfWidth(model.SearchText);
                result = result.Where(item => (!string.IsNullOrEmpty(item.Body) && ConvertFullWidthToHalfWidth(item.Body).Contains(model.SearchText))
                                           || (!string.IsNullOrEmpty(item.Command) && item.Command.Contains(model.SearchText)))
                                          .ToList();
            }
            var listLogSearch = new List<LogTreeModel>();
            foreach (var item in result)
            {
                // Groups matches into one root per AppStartTime, in the same way as GetLogTree but
                // with simpler placement.
                if (listLogSearch.Count == 0 || listLogSearch[listLogSearch.Count - 1].Log.AppStartTime != item.AppStartTime)
                {
                    // AppStartTime is parsed as a number and read as a Windows file time in UTC,
                    // so a non-numeric value makes long.Parse throw.
                    listLogSearch.Add(new LogTreeModel
                    {
                        Text = DateTime.FromFileTimeUtc(long.Parse(item.AppStartTime)).ToString(),
                        Log = item,
                        Children = new List<LogTreeModel>
                         {
                             new LogTreeModel{
                                 Text = item.Body,
                                 Log = item,
                                 Children = new List<LogTreeModel>()
                             }
                         }
                    });
                }
                else
                {
                    // Without context, only level-2 entries become direct children; everything
                    // else nests under the last child, which always exists because each root
                    // starts with one.
                    if (GetLogLevel(item, null, 0) == 2)
                    {
                        listLogSearch[listLogSearch.Count - 1].Children.Add(new LogTreeModel
                        {
                            Text = item.Body,
                            Log = item,
                            Children = new List<LogTreeModel>()
                        });
                    }
                    else
                    {
                        listLogSearch[listLogSearch.Count - 1].Children[listLogSearch[listLogSearch.Count - 1].Children.Count - 1].Children.Add(new LogTreeModel
                        {
                            Text = item.Body,
                            Log = item
                        });
                    }
                }
            }

            // LogResultTotal counts matching entries, not tree nodes.
            return new LogSearchResultModel
            {
                LogNodes = listLogSearch,
                LogResultTotal = result.Count
            };
        }

        //update old path in log file after rename file or dir
        public async Task UpdateOldLogFile(RenameExecResModel model)
        {
            // model.CurrentPath is opened directly as the log database.
            using var appContext = await LogDbContext.GetDBContext(model.CurrentPath);
            // Picks the newest entry whose body equals the executed command exactly and marks its
            // Status as true.
            Log existingLog = await appContext.Logs
                                              .Where(item => item.Body == model.Cmd)
                                              .OrderByDescending(item => item.CreatedAt)
                                              .FirstOrDefaultAsync();

            if (existingLog != null)
            {
                existingLog.Status = true;
                appContext.Update(existingLog);
                appContext.SaveChanges();
            }
        }

        //delete last log chart when move or delete file data chart
        public async Task DeleteChartLog()
        {
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;

            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            using var appContext = await LogDbContext.GetDBContext(logPath);
            // Removes the newest entry by CreatedAt, whatever its command.
            var log = await appContext.Logs.OrderByDescending(log => log.CreatedAt).FirstOrDefaultAsync();
            if (log != null)
            {
                appContext.Logs.Remove(log);
                await appContext.SaveChangesAsync();
            }
        }

        //get two last log chart command
        public async Task<List<Log>> GetLastestChartCommandLog()
        {
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;

            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            using var appContext = await LogDbContext.GetDBContext(logPath);
            var logs = await appContext.Logs.OrderByDescending(log => log.CreatedAt).Take(2)
                .ToListAsync();
            // Both entries are returned only when the older one is a CREATE DATA CHART whose body
            // contains DELETE TABLES and the newer one is a DEFINE RELATION CHART. Otherwise only
            // the newest is returned, or an empty list when the log is empty.
            return (logs.Count == 2 && logs[1].Command.Equals("CREATE DATA CHART", StringComparison.OrdinalIgnoreCase) && logs[1].Body.Contains("DELETE TABLES", StringComparison.OrdinalIgnoreCase) && logs[0].Command.Equals("DEFINE RELATION CHART", StringComparison.OrdinalIgnoreCase)) ? 
                   logs : logs.Take(1).ToList();
        }

        /// <summary>
        /// Adds the given entries as new rows in the current project's log.
        /// </summary>
        public async Task SaveChartLog(List<Log> logs)
        {
            string relativeFolderLog = ProjectDirectoryService._mappingObjectType.ElementAt(1).Key;

            string logPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, relativeFolderLog, AppSettingUtils.LastProjectInfo.NameProject + ".log");
            using var appContext = await LogDbContext.GetDBContext(logPath);
            await appContext.AddRangeAsync(logs);
            await appContext.SaveChangesAsync();
        }

        //check if a string contains any japanese charactor
        static bool DetectJapanese(string text)
        {
            // Returns true when any character is hiragana, katakana, half-width katakana in the
            // range U+FF65 to U+FF9F, or a CJK unified ideograph.
            string matchHiraganaRange = @"[\p{IsHiragana}]";
            string matchKatakanaRange = @"[\p{IsKatakana}]";
            string matchHalfwidthKatakanaRange = @"[\uFF65-\uFF9F]"; // Unicode range for half-width katakana characters.
            string matchKanjiRange = @"[\p{IsCJKUnifiedIdeographs}]";

            Regex rF = new Regex(matchHiraganaRange);
            Regex rK = new Regex(matchKatakanaRange);
            Regex rH = new Regex(matchHalfwidthKatakanaRange);
            Regex rR = new Regex(matchKanjiRange);

            return rF.IsMatch(text) || rK.IsMatch(text) || rH.IsMatch(text) || rR.IsMatch(text);
        }

        //Get all characters of a certain type
        private static IEnumerable<char> GetCharsInRange(string text, int min, int max)
        {
            // Keeps characters whose code lies in the inclusive range. For example, min 0x30 and
            // max 0x39 yields only the ASCII digits.
            return text.Where(e => e >= min && e <= max);
        }

        private static void CheckFolderLog()
        {
            // The log folder is created when missing. Lack of permission becomes a
            // ServiceException carrying the folder path, while other IO errors propagate as
            // thrown.
            var relativeFolderLogPath = Path.Combine(AppSettingUtils.LastProjectInfo.Path, ProjectDirectoryService._mappingObjectType.ElementAt(1).Key);
            if (!Directory.Exists(relativeFolderLogPath))
            {
                try
                {
                    Directory.CreateDirectory(relativeFolderLogPath);
                }
                catch (UnauthorizedAccessException)
                {
                    throw new ServiceException(new MIVENORResError { Detail = "997-997-10012", ErrorParam = new List<string> { relativeFolderLogPath } });
                }
            }
        }

        //convert to half width
        private static string ConvertFullWidthToHalfWidth(string value)
        {
            // Replaces characters one for one, so the length and positions are unchanged.
            // Characters not in the table are kept. For example, "ＳＯＲＴ１" becomes "SORT1", while
            // precomposed ガ stays as it is.
            var result = new StringBuilder(value);
            for (int i = 0; i < value.Length; i++)
            {
                if (fullWidthToHalfWidthDic.ContainsKey(value[i]))
                {
                    result[i] = fullWidthToHalfWidthDic[value[i]];
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns 2 for a direct child of a run, 3 for an entry nested under the last child, or
        /// the previous entry's level for chart commands that continue a chart sequence. With no
        /// previous entry, the result is always 2 or 3.
        /// </summary>
        private static int GetLogLevel(Log log, Log previousLog, int previousLogLevel, List<LogTreeModel> logTree = null) {
            if (log.Command == "CREATE CHART" || log.Command == "REFRESH" || log.Command == "REFRESH DATA CHART" || log.Command == "CHART EXPORT") {
                if (previousLog != null)
                {
                    // Chart folder and chart type creation always start a new direct child.
                    if ((log.Body?.StartsWith("CREATE CHART FOLDER") == true) || (log.Body?.StartsWith("CREATE CHART TYPE") == true))
                    {
                        return 2;
                    }
                    // A chart command following another chart command stays at the same level as
                    // that command.
                    if (previousLog.Command == "CREATE CHART" || previousLog.Command == "REFRESH" || previousLog.Command == "REFRESH DATA CHART" || previousLog.Command == "CHART EXPORT")
                    {
                        return previousLogLevel;
                    }
                    else if (previousLog.Command != "CREATE DATA CHART" && previousLog.Command != "CREATE CHART"
                            && previousLog.Command != "REFRESH DATA CHART" && previousLog.Command != "DEFINE RELATION CHART" && previousLog.Command != "CHART EXPORT")
                    {
                        return 2;
                    }
                }
            }
            if (log.Command == "DEFINE RELATION CHART" && previousLog != null)
            {
                // When a DEFINE RELATION CHART already sits as the last child and the previous
                // entry was nested, that node's level is recomputed with the level minus one. For
                // example, 3 becomes 2, and that result is used.
                if (previousLogLevel == 3 && logTree != null && logTree.Count > 0)
                {
                    var logDef = logTree[logTree.Count - 1].Children[logTree[logTree.Count - 1].Children.Count - 1];
                    if (logDef.Log.Command == "DEFINE RELATION CHART")
                    {
                        return GetLogLevel(logDef.Log, previousLog, previousLogLevel - 1);
                    }
                }
                // A relation definition directly after CREATE DATA CHART nests under it.
                if (previousLog.Command == "CREATE DATA CHART")
                {
                    return 3;
                }
                if (previousLog.Command == "DEFINE RELATION CHART" || previousLog.Command == "CREATE CHART"
                    || previousLog.Command == "REFRESH"|| previousLog.Command == "REFRESH DATA CHART")
                {
                    return previousLogLevel;
                }
                return 2;
            }
            // Listed commands are direct children, except a SECONDARY OPEN and most EXTRACT
            // entries, which nest at level 3.
            if (COMMANDS_LEVEL2_KEYWORD.Contains(log.Command))
            {
                if (log.Command == "OPEN" && log.CommandOptions != null)
                {
                    // CommandOptions holds JSON for BaseParsedScript; its OpenMode decides whether
                    // an OPEN is secondary.
                    var command = JsonSerializer.Deserialize<BaseParsedScript>(log.CommandOptions);
                    if(command.OpenMode == "SECONDARY")
                    {
                        return 3;
                    }
                }                
                if (log.Command == "EXTRACT")
                {
                    // Only EXTRACT EXCELINFO is treated as a top-level step.
                    if (log.Body.StartsWith("EXTRACT EXCELINFO"))
                    {
                        return 2;
                    }
                    return 3;
                }
                return 2;
            }
            
            // Any command not handled above, including all COMMANDS_DEPEND_ON_OPEN_COMMAND
            // entries, nests at level 3.
            return 3;
        }
    }
}
