using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Tests
{
    /// <summary>
    /// A new project in a temp folder, made and opened as the home menu does (IProjectService, then
    /// the main window's SetLastProjectPath), with CSV files imported through the import services
    /// as ImportForm does.
    /// </summary>
    internal sealed class TestProject
    {
        /// <summary>The project folder (beside 01_script, 04_table, 05_export …).</summary>
        public string Folder { get; }

        private TestProject(string folder) => Folder = folder;

        public static async Task<TestProject> Create(string name = "Audit")
        {
            TestServices.EnsureRegistered();
            string projectPath = await ServiceProvider.GetService<IProjectService>().CreateProject(Path.Combine(TestFolders.New(), name + ".mivenor"));
            ServiceProvider.GetService<IProjectDirectoryService>().SetLastProjectPath(projectPath);
            return new TestProject(Path.GetDirectoryName(projectPath.Replace('\\', Path.DirectorySeparatorChar)));
        }


        /// <summary>Full path of a file under the project's 04_table folder.</summary>
        public string TablePath(string tableFile) => Path.Combine(Folder, "04_table", tableFile);

        /// <summary>
        /// Imports a comma-separated file (header line first) into 04_table/<paramref name="tableFile"/>
        /// with the given field types (C, N, F, D), and gives back the table the project database holds.
        /// </summary>
        public async Task<Table> ImportCsv(string tableFile, string csv, params FieldInfor[] fields)
        {
            string source = Path.Combine(Folder, "03_source", Path.GetFileNameWithoutExtension(tableFile) + ".csv");
            File.WriteAllText(source, csv);
            var importService = ServiceProvider.GetService<IImportService>();
            var model = new ImportScriptModel
            {
                ImportFilePath = source,
                Encode = "UTF-8",
                Delimited = ",",
                Quotechar = "\"",
                StartLineNumber = 1,
                KeepTitle = false,
                ListFieldInfor = fields.ToList(),
                IgnoreIndexField = new List<int>(),
                AllHeaderColumn = fields.Select(f => f.FieldName).ToList(),
                SaveFilePath = TablePath(tableFile),
            };
            await importService.ImportFile(model, importService.GetTypeOfFileImport(source), null);
            return await ServiceProvider.GetService<ITableService>().GetTableByPath(tableFile);
        }
    }
}
