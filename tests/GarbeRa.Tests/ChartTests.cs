using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// The chart jobs as the chart window runs them through IChartService, begun
    /// behind the chart feature flag that the licence server grants. The flag check stays in
    /// force: without it the chart commands are refused, from the chart window and from the
    /// script editor alike.
    /// </summary>
    public class ChartTests
    {
        private const string SalesCsv = "Id,Customer,Amount\r\n1,C1,12.5\r\n2,C2,7\r\n3,C1,3.25\r\n";
        private const string CustomersCsv = "CustId,City\r\nC1,Tokyo\r\nC2,Osaka\r\n";

        private static T Service<T>() where T : IBaseService => ServiceProvider.GetService<T>();

        /// <summary>A new project holding the tables sales and customers, without the chart flag.</summary>
        private static async Task<TestProject> NewProjectWithTables()
        {
            var project = await TestProject.Create();
            // Each test starts with the chart flag cleared. The flag lives in a static setting
            // shared across tests, so a grant left by one test would otherwise carry into the
            // next.
            AppSettingUtils.IsUseChart = string.Empty;
            await project.ImportCsv("sales.hdf5", SalesCsv,
                new FieldInfor { FieldName = "Id", FieldType = "C" },
                new FieldInfor { FieldName = "Customer", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldType = "C" });
            await project.ImportCsv("customers.hdf5", CustomersCsv,
                new FieldInfor { FieldName = "CustId", FieldType = "C" },
                new FieldInfor { FieldName = "City", FieldType = "C" });
            return project;
        }

        /// <summary>
        /// A chart command sent to the engine as ScriptService.ExecuteMultipleScripts sends it once
        /// the flag check is behind it: parsed, then executed, with the command type it routes to.
        /// </summary>
        private static async Task RunBehindChartFlag(string command)
        {
            var model = new ExecuteScriptReqModel { Command = command, ProjectPath = AppSettingUtils.LastProjectInfo.Path, LanguageSetting = AppSettingUtils.Language };
            // The cast assumes the registered IScriptService is a ScriptService, and it throws
            // InvalidCastException if it is not.
            var type = ((ScriptService)Service<IScriptService>()).GetCommandType(command);
            // Parsing runs before execution, in the same order ExecuteMultipleScripts uses.
            // Calling these directly skips the flag check, which is why the chart is built here
            // with the flag cleared.
            await APIUtils.ParseCommand<string>(model, type);
            await APIUtils.ExecuteCommand<string>(model, type);
        }

        [Fact]
        public async Task DataChartOnImportedTables_WithRelation_GivesTheirFields_AndExportsItsDataToCsv()
        {
            var project = await NewProjectWithTables();
            string chart = Path.Combine(project.Folder, "06_chart", "Relationship1.duckdb");
            // The relation command names the chart "Relationship1", so this CREATE has to run
            // first.
            await RunBehindChartFlag("CREATE DATA CHART TO \"Relationship1\" ADD TABLES \"sales\" \"customers\" ");
            await RunBehindChartFlag("DEFINE RELATION CHART TABLE \"sales\" JOIN \"customers\" PKEY [Customer] SKEY [CustId] TYPE \"n-1\" WITH DATA \"Relationship1\"");
            var charts = Service<IChartService>();

            var config = JsonSerializer.Deserialize<ChartDataResultModel>(await charts.GetChartConfig(chart));
            // The tables come back in the order ADD TABLES listed them.
            Assert.Equal(new[] { "sales", "customers" }, config.TableInfo.Select(t => t.TableName));
            Assert.Equal(new[] { "Id", "Customer", "Amount" }, config.TableInfo[0].Fields.Select(f => f.FieldName));
            var relation = JsonSerializer.Deserialize<ErrorRelationModel>(await charts.ValidateRelationShip(
                new RelationshipModel { Path = chart, FromTable = "sales", ToTable = "customers", FromFieldName = "Customer", ToFieldName = "CustId", TypeRelationship = "n-1" }));
            Assert.False(relation.isError);

            string output = Path.Combine(project.Folder, "05_export", "Relationship1.csv");
            // ExportLimit 2 keeps two of the three sales rows. The file ends up as the header plus
            // rows 1 and 2, with every value quoted.
            await charts.ExportChartDataToCSV(new ParamChartModel { Path = chart, OutputPath = output, ExportLimit = 2, IsExportCsv = true });
            Assert.Equal(new[] { "\"Id\",\"Customer\",\"Amount\"", "\"1\",\"C1\",\"12.5\"", "\"2\",\"C2\",\"7\"" }, File.ReadAllLines(output));
        }

        /// <summary>
        /// A new chart's first save from the chart window, with the chart flag granted as a licence login
        /// grants it: the CREATE DATA CHART and the DEFINE RELATION CHART joined to it both run.
        /// </summary>
        [Fact]
        public async Task SaveDiagram_WithTwoTablesAndARelation_KeepsTheRelationInTheChart()
        {
            var project = await NewProjectWithTables();
            string chart = Path.Combine(project.Folder, "06_chart", "Relationship1.duckdb");
            string token = AppSettingUtils.AccessToken;
            // The flag is encrypted with the same token that AccessToken holds, so the two are set
            // together and restored together.
            AppSettingUtils.AccessToken = MIVENOREncryption.EncryptToString("token");
            AppSettingUtils.IsUseChart = MIVENOREncryption.EncryptToString(MIVENOREncryption.EncryptDataWithToken("True", "token"));
            try
            {
                await Service<IChartService>().SaveDiagram(new DiagramModel
                {
                    Path = chart,
                    DiagramUpdateModel = new DiagramUpdateModel { AddTable = new System.Collections.Generic.List<string> { "sales", "customers" } },
                    EdegRelationship = new System.Collections.Generic.List<EdegRelationship> { new EdegRelationship { FromTable = "sales", ToTable = "customers", FromField = "Customer", ToField = "CustId", Type = 1 } }
                });
            }
            finally
            {
                // Both settings are restored in finally, so a failing SaveDiagram cannot leave the
                // grant or a different access token behind for later tests.
                AppSettingUtils.IsUseChart = string.Empty;
                AppSettingUtils.AccessToken = token;
            }

            var config = JsonDocument.Parse(await Service<IChartService>().GetChartConfig(chart)).RootElement;
            Assert.Equal(new[] { "sales", "customers" }, config.GetProperty("table_info").EnumerateArray().Select(t => t.GetProperty("table").GetString()));
            Assert.Equal("sales>customers", string.Join(",", config.GetProperty("relationship").EnumerateArray().Select(r => r.GetProperty("from_table").GetString() + ">" + r.GetProperty("to_table").GetString())));
        }

        /// <summary>
        /// A new chart's first save from the chart window before it has a file (no path yet): the
        /// relation goes to the chart the CREATE DATA CHART names.
        /// </summary>
        [Fact]
        public async Task SaveDiagram_NewChartWithoutPath_KeepsTheRelationInTheNewChart()
        {
            var project = await NewProjectWithTables();
            string chart = Path.Combine(project.Folder, "06_chart", "Relationship1.duckdb");
            string token = AppSettingUtils.AccessToken;
            AppSettingUtils.AccessToken = MIVENOREncryption.EncryptToString("token");
            AppSettingUtils.IsUseChart = MIVENOREncryption.EncryptToString(MIVENOREncryption.EncryptDataWithToken("True", "token"));
            try
            {
                // No Path is given, yet the test reads the chart back from
                // 06_chart/Relationship1.duckdb. That file name comes from the chart name in the
                // CREATE DATA CHART.
                await Service<IChartService>().SaveDiagram(new DiagramModel
                {
                    DiagramUpdateModel = new DiagramUpdateModel { AddTable = new System.Collections.Generic.List<string> { "sales", "customers" } },
                    EdegRelationship = new System.Collections.Generic.List<EdegRelationship> { new EdegRelationship { FromTable = "sales", ToTable = "customers", FromField = "Customer", ToField = "CustId", Type = 1 } }
                });
            }
            finally
            {
                AppSettingUtils.IsUseChart = string.Empty;
                AppSettingUtils.AccessToken = token;
            }

            var config = JsonDocument.Parse(await Service<IChartService>().GetChartConfig(chart)).RootElement;
            Assert.Equal("sales>customers", string.Join(",", config.GetProperty("relationship").EnumerateArray().Select(r => r.GetProperty("from_table").GetString() + ">" + r.GetProperty("to_table").GetString())));
        }

        [Fact]
        public async Task ChartCommands_WithoutTheChartFlag_AreRefusedFromTheChartWindowAndTheScriptEditor()
        {
            var project = await NewProjectWithTables();
            // The flag stays cleared here, so both calls below have to be refused.
            var diagram = new DiagramModel { DiagramUpdateModel = new DiagramUpdateModel { AddTable = new System.Collections.Generic.List<string> { "sales" } } };

            // The chart window and the script editor are checked separately because each goes
            // through its own service.
            var fromChartWindow = await Assert.ThrowsAsync<ServiceException>(() => Service<IChartService>().SaveDiagram(diagram));
            var fromScriptEditor = await Assert.ThrowsAsync<ServiceException>(() => Service<IScriptService>().ExecuteScript(
                new ExecuteScriptReqModel { Command = "CREATE DATA CHART TO \"Relationship1\" ADD TABLES \"sales\"\n", ProjectPath = AppSettingUtils.LastProjectPath, IsScript = true, ScriptName = "main" },
                null, 0, true, null, false, false, "main", true));

            // Both entries must report the same error code.
            Assert.Equal("060026-0018", fromChartWindow.ErrorCode);
            Assert.Equal("060026-0018", fromScriptEditor.ErrorCode);
            // The refusal has to come before anything is written, so no chart file may exist
            // afterwards.
            Assert.False(File.Exists(Path.Combine(project.Folder, "06_chart", "Relationship1.duckdb")));
        }
    }
}
