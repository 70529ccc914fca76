/*
 * Contract for charts and table-relationship diagrams. It reads axis table info and loads and
 * saves chart configuration under a database path. It also runs chart commands, answers dataset
 * and slicer selections, and manages relationships. Other members preview data from DuckDB, open
 * charts, export chart data to CSV and build log entries when charts are saved or exported.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IChartService : Core.IBaseService
    {
        /// <summary>
        /// Resolves tables from parsed chart command options, while GetTableToChartInfoAxis takes
        /// explicit table names.
        /// </summary>
        Task<List<GarbeRa.Services.Database.Models.Table>> GetTableInfoAxis(CommandOptionsChartModel commandParsedModel);
        Task<List<GarbeRa.Services.Database.Models.Table>> GetTableToChartInfoAxis(List<string> tableNames);
        Task<string> GetChartConfig(string databasePath);
        /// <summary>
        /// Returns a result string paired with the Log entries produced by the save; SaveDiagram
        /// returns the same pairing.
        /// </summary>
        Task<(string, List<Log>)> SaveChartConfig(string databasePath, string configChartPath, List<ChartInfoLog> chartInfoLogs);
        Task<string> Execute(ChartModel model, CallbackDelegate callbackExecute = null);
        Task<(string, List<Log>)> SaveDiagram(DiagramModel model, CallbackDelegate callbackExecute = null);
        Task<string> GetDataWhenSelectDatasetChart(ParamChartModel model, CallbackDelegate callbackExecute = null);
        Task<string> SaveRelationTablePosition(GarbeRa.Services.Models.API.DiagramModel model, CallbackDelegate callbackExecute = null);
        Task<string> GetDataWhenSelectSlicerItem(ParamChartModel model, CallbackDelegate callbackExecute = null);
        Task<string> ValidateRelationShip(RelationshipModel resModel);
        Task<string> RemoveRelationship(DiagramModel model, CallbackDelegate callbackExecute = null);
        Task<string> GetDataPreviewChartFromDuckDb(string path, string tableName);
        Task<string> RefreshDiagramRelationShip(RefreshTableModel model, CallbackDelegate callbackExecute = null);
        void OpenChart(CreateDataChartExecResModel resModel);
        Task<List<Log>> CreateChartLogWhenSaveChart(List<ChartInfoLog> param, string path);
        /// <summary>
        /// Asynchronous counterpart of OpenChart that also receives the parsed command.
        /// </summary>
        Task OpenChartHidden(CreateDataChartExecResModel resModel, ParsedCmd parsedCmd);
        Task<List<Log>> CreateChartLogWhenExportChart(List<string> tabNames, string databasePath, string exportOutPut, string typeFile);
        Task<string> ExportChartDataToCSV(ParamChartModel model, CallbackDelegate callbackExecute = null);
    }
}
