/*
 * Creates, relocates and reads project databases, and keeps the list of reference projects stored
 * in the open project's database. Each method opens its own AppDbContext through GetDBContext and
 * disposes it when the method ends, so no context is shared between calls. CreateProject builds
 * the folder tree and database file and writes the first Project row. UpdateProjectPath asks the
 * external command to move or rename the project before it rewrites the stored paths. The
 * reference-project methods and GetProjectUuid all read AppSettingUtils.LastProjectPath, so they
 * act on whichever project was opened last.
 */
using System.Data;
using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Exceptions;

namespace GarbeRa.Services.Impl
{
    public class ProjectService : IProjectService, IBaseService
    {
        /// <summary>
        /// Folder display names in Japanese, in a fixed order: script, log, source, table, export,
        /// chart. CreateProject reads them by index, so this list and the English one must keep the
        /// same order and length.
        /// </summary>
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_JP = new()
        {
            "スクリプト",
            "ログ",
            "ソースファイル",
            "テーブル",
            "エクスポート",
            "チャート"
        };

        /// <summary>
        /// English counterpart of the list above, used for any language other than "ja".
        /// </summary>
        private static readonly List<string> PROJECT_FOLDERS_DISPLAY_NAMES_EN = new()
        {
            "Script",
            "Log",
            "Source File",
            "Table",
            "Export File",
            "Chart File"
        };

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static ProjectService? _instance = null;
        private readonly ILogService? _logService;
        private readonly ITableService? _tableService;

        private ProjectService()
        {
        }

        /// <summary>
        /// Lazily created shared instance. The constructor is private, so this property is the only
        /// way to get a ProjectService.
        /// </summary>
        public static ProjectService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ProjectService();
                }

                return _instance;
            }
        }

        public async Task<string> CreateProject(string projectPath)
        {
            // Everything up to the last dot is taken as the project folder. For
            // "C:\\work\\Audit.mivenor" that folder is "C:\\work\\Audit". A path with no dot makes
            // LastIndexOf return -1, and Substring then throws.
            string projectPathWithoutExtension = projectPath.Substring(0, projectPath.LastIndexOf("."));
            // File name with its extension, for example "Audit.mivenor". It names the database
            // file inside the new folder.
            string projectNameWithExt = Path.GetFileName(projectPath);

            // Directory.CreateDirectory does nothing when the folder already exists, so rerunning
            // this on an existing folder does not fail here.
            Directory.CreateDirectory(projectPathWithoutExtension);
            foreach (string folder in Common.ROOT_FOLDERS_NAMES)
            {
                Directory.CreateDirectory(Path.Combine(projectPathWithoutExtension, folder));
            }

            using AppDbContext appContext = await AppDbContext.GetDBContext(Path.Combine(projectPathWithoutExtension, projectNameWithExt));
            string language = AppSettingUtils.Language;
            // The stored path is the database file inside the new folder, for example
            // "C:\\work\\Audit\\Audit.mivenor". This is the value returned to the caller.
            var newProjectPath = projectPath.Substring(0, projectPath.LastIndexOf(".")) + "\\" + Path.GetFileName(projectPath);
            Project project = new Project()
            {
                Path = newProjectPath,
                Name = projectNameWithExt.Substring(0, projectNameWithExt.LastIndexOf(".")),
                Version = "1"
            };
            // The same timestamp is used for both fields, so a new project starts with CreatedAt
            // equal to UpdateAt.
            var now = DateTime.Now;
            project.CreatedAt = now;
            project.UpdateAt = now;
            var isUseChart = MIVENOREncryption.DecryptDataWithToken(MIVENOREncryption.DecryptString(AppSettingUtils.IsUseChart), MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken));

            // Only the exact value "ja" selects the Japanese names. Any other setting, including
            // empty, gets the English ones.
            if (language == "ja")
            {
                project.ScriptDirname = PROJECT_FOLDERS_DISPLAY_NAMES_JP[0];
                project.LogDirname = PROJECT_FOLDERS_DISPLAY_NAMES_JP[1];
                project.SourceDirname = PROJECT_FOLDERS_DISPLAY_NAMES_JP[2];
                project.TableDirName = PROJECT_FOLDERS_DISPLAY_NAMES_JP[3];
                project.ExportDirname = PROJECT_FOLDERS_DISPLAY_NAMES_JP[4];
                // The chart folder name is set only when the decrypted flag is exactly the string
                // "True". Otherwise ChartDirname is left unset.
                if(isUseChart == "True")
                {
                    project.ChartDirname = PROJECT_FOLDERS_DISPLAY_NAMES_JP[5];
                }
            }
            else
            {
                project.ScriptDirname = PROJECT_FOLDERS_DISPLAY_NAMES_EN[0];
                project.LogDirname = PROJECT_FOLDERS_DISPLAY_NAMES_EN[1];
                project.SourceDirname = PROJECT_FOLDERS_DISPLAY_NAMES_EN[2];
                project.TableDirName = PROJECT_FOLDERS_DISPLAY_NAMES_EN[3];
                project.ExportDirname = PROJECT_FOLDERS_DISPLAY_NAMES_EN[4];
                if (isUseChart == "True")
                {
                    project.ChartDirname = PROJECT_FOLDERS_DISPLAY_NAMES_EN[5];
                }
            }

            appContext.Add(project);

            // The row is saved before the log is written, so the project record exists even if
            // writing the log fails.
            await appContext.SaveChangesAsync();

            // The log goes into the subfolder named by the key of the second entry of
            // _mappingObjectType, as "<folder>\\<key>\\Audit.log".
            string logFilePath = Path.Combine(projectPathWithoutExtension, ProjectDirectoryService._mappingObjectType.ElementAt(1).Key, project.Name + ".log");
            // create log file when create project.
            await _logService.CreateLog(new Log
            {
                Command = "CREATE",
                Body = "CREATE PROJECT " + project.Name,
                AppStartTime = AppSettingUtils.AppStartTime,
                Status = true
            }, logFilePath);

            return newProjectPath;
        }

        public string GetInitialDirectory()
        {
            // Falls back to the user's Documents folder when no project has been opened yet (null
            // or empty setting).
            string initDirectory = AppSettingUtils.LastOpenProjectPath;

            if (string.IsNullOrEmpty(AppSettingUtils.LastOpenProjectPath))
                initDirectory = Convert.ToString(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));

            return initDirectory;
        }

        public async Task UpdateProjectPath(string path)
        {
            // IsMove is true when only the location changes and the file name stays the same.
            // Moving "C:\\a\\Audit.x" to "D:\\b\\Audit.x" gives true, while a rename to "Audit2.x"
            // gives false.
            string currentLastProjectName = Path.GetFileNameWithoutExtension(AppSettingUtils.LastProjectInfo.FullPath);
            string projectName = Path.GetFileNameWithoutExtension(Path.GetFileName(path));

            var model = new ProjectModelReq
            {
                NewPath = path,
                CurrentPath = AppSettingUtils.LastProjectInfo.FullPath,
                IsMove = currentLastProjectName == projectName,
                Language = AppSettingUtils.Language
            };

            // The external command runs first. The database is opened at the new path afterwards,
            // so the file is expected to be there once the call returns.
            await APIUtils.ExecuteApi<bool>(model, COMMAND_TYPE_CPP.UPDATE_PROJECT);

            using AppDbContext appDbContext = await AppDbContext.GetDBContext(path);
            // Entities are read tracked (GetDBContext already tracks the first project, and an
            // untracked copy of it could not be attached) and then marked through UpdateRange, so
            // every column of each row is written back.
            var projects = appDbContext.Projects.Where(s => s.Path == model.CurrentPath).ToList();
            foreach (var project in projects)
            {
                project.Path = path;
            }
            appDbContext.UpdateRange(projects);
            appDbContext.SaveChanges();

            // Table paths are rebased by replacing the old project folder with the new one. With
            // old "C:\\a\\Audit\\Audit.x" and new "D:\\b\\Audit\\Audit.x",
            // "C:\\a\\Audit\\Table\\t.hdf5" becomes "D:\\b\\Audit\\Table\\t.hdf5". Replace is
            // ordinal and case-sensitive, so a path that spells the folder with different casing
            // is left unchanged.
            var tables = appDbContext.Tables.ToList();
            foreach (var table in tables)
            {
                table.FileFullPath = table.FileFullPath.Replace(Directory.GetParent(model.CurrentPath).ToString(),
                    Directory.GetParent(model.NewPath).ToString());
            }

            appDbContext.UpdateRange(tables);
            appDbContext.SaveChanges();
        }

        public async Task<List<ReferenceProject>> GetAllReferenceProject()
        {
            using AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Newest first by CreatedAt. AsNoTracking is used because the rows are only returned
            // for display.
            return await appContext.ReferenceProjects.AsNoTracking().OrderByDescending(p => p.CreatedAt).ToListAsync();
        }

        public async Task<ReferenceProject?> GetReferenceProjectByProjectName(string projectName)
        {
            using AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Returns null when no row has that name. No ordering is applied, so if names repeat,
            // which row comes back is not defined.
            return await appContext.ReferenceProjects.AsNoTracking().Where(p => p.ProjectName == projectName).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Adds a row without checking whether the name already exists. Lookups by name then see
        /// only one of the duplicates, while DeleteReferenceProject removes all of them.
        /// </summary>
        public async Task CreateReferenceProject(CommandOptionsReferenceProjectModel referenceProjectModel)
        {
            using AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            var referenceProject = new ReferenceProject()
            {
                MivenorPath = referenceProjectModel.MivenorPathNew,
                ProjectName = referenceProjectModel.ReferenceProjectNameNew,
            };

            await appContext.ReferenceProjects.AddAsync(referenceProject);

            await appContext.SaveChangesAsync();
        }

        public async Task EditReferenceProject(CommandOptionsReferenceProjectModel referenceProjectModel)
        {
            using AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // The query is tracked, so changing the properties below is enough for
            // SaveChangesAsync to write them. If no row matches the old name, nothing is changed
            // or cleared.
            ReferenceProject referenceProject = await appContext.ReferenceProjects.Where(p => p.ProjectName == referenceProjectModel.ReferenceProjectNameOld).FirstOrDefaultAsync();
            if (referenceProject != null)
            {
                referenceProject.ProjectName = referenceProjectModel.ReferenceProjectNameNew;
                referenceProject.MivenorPath = referenceProjectModel.MivenorPathNew;

                await appContext.SaveChangesAsync();
                // Filter history is keyed by the old reference name. It is cleared only when the
                // name or the MIVENOR path actually changed, and only after the new values are saved.
                if (referenceProjectModel.ReferenceProjectNameOld != referenceProjectModel.ReferenceProjectNameNew || referenceProjectModel.MivenorPathOld != referenceProjectModel.MivenorPathNew)
                {
                    _tableService.DeleteFilterHistoryByReferenceProjectName(referenceProjectModel.ReferenceProjectNameOld);
                }
            }
        }

        public async Task DeleteReferenceProject(string projectName)
        {
            using AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Removes every row with the given name. Filter history is cleared only when at least
            // one row was found and deleted.
            var referenceProjects = appContext.ReferenceProjects.Where(s => s.ProjectName == projectName).ToList();
            if (referenceProjects.Any())
            {
                appContext.RemoveRange(referenceProjects);
                await appContext.SaveChangesAsync();
                _tableService.DeleteFilterHistoryByReferenceProjectName(projectName);
            }
        }

        public async Task<string> GetProjectUuid()
        {
            using AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Takes the first Project row with no ordering and returns null when the table is
            // empty.
            var project = await appContext.Projects.AsNoTracking().FirstOrDefaultAsync();
            return project?.ProjectUuid;
        }
    }
}
