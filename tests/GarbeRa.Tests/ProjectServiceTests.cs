using System.IO;
using System.Threading.Tasks;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Utils;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>The services as the program registers them: a project made and opened, the command log.</summary>
    public class ProjectServiceTests
    {
        [Fact]
        public async Task CreateProject_MakesItsFoldersAndDatabase_AndOpensAgain()
        {
            TestServices.EnsureRegistered();
            string projectPath = await ServiceProvider.GetService<IProjectService>().CreateProject(Path.Combine(TestFolders.New(), "Audit.mivenor"));

            // The returned path may use backslashes; turning them into this platform's separator
            // lets GetDirectoryName find the folder.
            string folder = Path.GetDirectoryName(projectPath.Replace('\\', Path.DirectorySeparatorChar));
            Assert.True(File.Exists(Path.Combine(folder, "Audit.mivenor")));
            // Each name is passed as the message, so a failure names the missing folder.
            Assert.All(Common.ROOT_FOLDERS_NAMES, name => Assert.True(Directory.Exists(Path.Combine(folder, name)), name));

            var directoryService = ServiceProvider.GetService<IProjectDirectoryService>();
            await directoryService.CheckFileStructureMivenor(projectPath);
            directoryService.SetLastProjectPath(projectPath);
            Assert.Equal("Audit", AppSettingUtils.LastProjectInfo.NameProject);
        }

        [Fact]
        public async Task OpeningAFileThatIsNoProjectDatabase_IsRefused()
        {
            TestServices.EnsureRegistered();
            string file = Path.Combine(TestFolders.New(), "Broken.mivenor");
            File.WriteAllText(file, "not a project");

            // Any exception type passes; only the refusal itself is checked.
            await Assert.ThrowsAnyAsync<System.Exception>(() => ServiceProvider.GetService<IProjectDirectoryService>().CheckFileStructureMivenor(file));
        }

        [Fact]
        public async Task OpeningAnSQLiteFileThatIsNoProjectDatabase_IsRefused()
        {
            TestServices.EnsureRegistered();
            string file = Path.Combine(TestFolders.New(), "Other.mivenor");
            // A readable SQLite file with an unrelated table, so the refusal must come from its
            // content, not from failing to open.
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE Notes (Id INTEGER)";
                command.ExecuteNonQuery();
            }
            // Pooling keeps the disposed connection's file open; clearing the pools releases it
            // before the service opens the file.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();

            await Assert.ThrowsAnyAsync<System.Exception>(() => ServiceProvider.GetService<IProjectDirectoryService>().CheckFileStructureMivenor(file));
        }

        [Fact]
        public async Task CreateLog_IsFoundAgainByGetLogByCommand_WithTheOpenBeforeIt()
        {
            await TestProject.Create();
            var logService = ServiceProvider.GetService<ILogService>();
            // Both entries share AppStartTime "1"; the query by the EXTRACT body must also return
            // the OPEN logged before it, in that order.
            await logService.CreateLog(new Log { Body = "OPEN \"Sales\"", Command = "OPEN", Status = true, StatusDetail = "", AppStartTime = "1" }, null);
            await logService.CreateLog(new Log { Body = "EXTRACT RECORD TO \"Big\"", Command = "EXTRACT", Status = true, StatusDetail = "", AppStartTime = "1" }, null);

            var logs = await logService.GetLogByCommand("EXTRACT RECORD TO \"Big\"");

            Assert.Equal(new[] { "OPEN", "EXTRACT" }, logs.ConvertAll(l => l.Command));
        }
    }
}
