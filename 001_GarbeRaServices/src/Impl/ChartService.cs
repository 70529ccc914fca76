/*
 * Turns chart and relationship-diagram models into text commands for a chart scripting language,
 * or into request models, and hands them to a backend. Script commands (CREATE CHART, CREATE DATA
 * CHART, DEFINE RELATION, REFRESH DATA CHART, CHART EXPORT) are built by private static generators
 * as token lists joined with single spaces, then run through the script service. Config, preview,
 * selection, relationship and CSV requests go straight through APIUtils.ExecuteApi with a
 * COMMAND_TYPE_CPP code, and every one of those sends the current language. Most methods also read
 * the current project path from AppSettingUtils.LastProjectInfo, so a project must be loaded
 * first. Saving or exporting charts also writes log records whose body is a regenerated script,
 * through the log service.
 */
using log4net;
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using System.Collections.Generic;
using GarbeRa.Services.Database;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// A single shared instance serves both interfaces and is reached through Instance. Public
    /// methods either build a script and await the script service, or build a request model and
    /// await APIUtils. The backend's string reply is returned to the caller, usually with null
    /// turned into an empty string.
    /// </summary>
    public class ChartService : IChartService, IBaseService
    {
        /// <summary>
        /// Backing field for the lazily created instance. Because it is public and static, any code
        /// can replace it or set it to null. If it is null, the next read of Instance creates a
        /// fresh object.
        /// </summary>
        public static ChartService _chartService;
        /// <summary>
        /// Used only to resolve table names into Table records, in GetTableInfoAxis and
        /// GetTableToChartInfoAxis.
        /// </summary>
        private readonly ITableService _tableService;
        /// <summary>
        /// Runs generated chart scripts through ExecuteChartUIScript, and receives trigger models
        /// through CallHandleScriptSuccess when a chart is opened or exported.
        /// </summary>
        private readonly IScriptService _scriptService;
        /// <summary>
        /// Stores chart logs through SaveChartLog, and reads back the newest chart command logs
        /// after a diagram is saved.
        /// </summary>
        private readonly ILogService _logService;
        private readonly IEventBusService _eventBusService;

        /// <summary>
        /// Name of the project subfolder that holds diagram files. SaveDiagram strips it from
        /// existing paths and probes it for free file names.
        /// </summary>
        public const string CHART_FOLDER = "06_chart";
        /// <summary>
        /// Base name for new diagram files. SaveDiagram appends a number to it, giving names such
        /// as Relationship1.
        /// </summary>
        public const string CHART_FILE_NAME = "Relationship";
        /// <summary>
        /// Extension added when SaveDiagram probes for existing files, and removed from relation
        /// names before they go into a script.
        /// </summary>
        public const string DUCK_EXTENSIONS = ".duckdb";
        /// <summary>
        /// Private, so the only way to get an instance is the Instance property.
        /// </summary>
        private ChartService() { }
        /// <summary>
        /// Creates the object on the first read and returns the same object afterwards, for as long
        /// as the static field is not cleared or replaced.
        /// </summary>
        public static ChartService Instance
        {
            get
            {
                if (_chartService == null)
                {
                    _chartService = new ChartService();
                }
                return _chartService;
            }
        }

        /// <summary>
        /// Builds a full CREATE CHART script from the model with GenerateCreateChartScript. It
        /// sends that script with the current project path and the model's Page and Params to
        /// ExecuteChartUIScript, and returns the service's reply unchanged. The callback is passed
        /// through, so progress or completion reporting depends on the script service.
        /// </summary>
        public async Task<string> Execute(ChartModel model, CallbackDelegate callbackExecute = null)
        {
            var command = GenerateCreateChartScript(model);
            var reqModel = new ExecuteScriptReqModel()
            {
                Command = command,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                PageChart = model.Page,
                ParamChart = model.Params
            };
            return await _scriptService.ExecuteChartUIScript(reqModel, callbackExecute);
        }

        /// <summary>
        /// Gathers the table names used by the X and Y axis fields, looks each one up once, and
        /// returns the tables that exist. Example: X fields on "Sales" and "Sales" and a Y field on
        /// "Region" give two lookups, not three. A null axis list is skipped. The result follows
        /// the set's enumeration order, which is not guaranteed to match the order of the fields.
        /// </summary>
        public async Task<List<Table>> GetTableInfoAxis(CommandOptionsChartModel commandParsedModel)
        {
            var tables = new List<Table>();
            // The set removes duplicate names, so a table used by several fields, or on both axes,
            // is fetched only once.
            var uniqueTableNames = new HashSet<string>();

            if (commandParsedModel.XAxisFields != null)
            {
                foreach (var field in commandParsedModel.XAxisFields)
                {
                    uniqueTableNames.Add(field.TableName);
                }
            }

            if (commandParsedModel.YAxisFields != null)
            {
                foreach (var field in commandParsedModel.YAxisFields)
                {
                    uniqueTableNames.Add(field.TableName);
                }
            }

            // With no axis fields at all, the set is empty, no lookup runs, and an empty list is
            // returned.
            if (uniqueTableNames.Any())
            {
                foreach (var tableName in uniqueTableNames)
                {
                    var table = await _tableService.GetTableByTableName(tableName);
                    // Names that resolve to no table are dropped silently, so the list can be
                    // shorter than the number of distinct names.
                    if (table != null)
                    {
                        tables.Add(table);
                    }
                }
            }

            return tables;
        }

        /// <summary>
        /// Looks up each given name in order and keeps the ones that resolve. Unlike
        /// GetTableInfoAxis, it does not remove duplicates: a name listed twice is fetched twice
        /// and can appear twice. The list must not be null, because it is enumerated directly.
        /// </summary>
        public async Task<List<Table>> GetTableToChartInfoAxis(List<string> tableNames)
        {
            var tables = new List<Table>();
            foreach (var tableName in tableNames)
            {
                var table = await _tableService.GetTableByTableName(tableName);
                if (table != null)
                { 
                    tables.Add(table);
                }
            }
            return tables;
        }
        /// <summary>
        /// Asks the backend for the chart configuration stored at the given database path. A null
        /// Path on the project falls back to an empty string, but LastProjectInfo itself must be
        /// set. A null reply becomes an empty string, so callers always get a non-null result.
        /// </summary>
        public async Task<string> GetChartConfig(string database_path)
        {
            var responseCpp = await APIUtils.ExecuteApi<string>(
                new ReqGetConfigChartModel
                {
                    Path = database_path,
                    Language = AppSettingUtils.Language,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? ""
                }, COMMAND_TYPE_CPP.GET_CHART_CONFIG);

            if (responseCpp == null)
            {
                // Awaiting a completed task just yields the empty string; it only turns a null
                // reply into a non-null one.
                responseCpp = await Task.FromResult(string.Empty);
            }

            return responseCpp;
        }

        /// <summary>
        /// Uses the same request type as GetChartConfig plus a table name, under the preview
        /// command. Unlike its neighbours, it has no null check, so a null reply reaches the caller
        /// as null.
        /// </summary>
        public async Task<string> GetDataPreviewChartFromDuckDb(string database_path, string tableName)
        {
            var responseCpp = await APIUtils.ExecuteApi<string>(
                new ReqGetConfigChartModel
                {
                    Path = database_path,
                    Language = AppSettingUtils.Language,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? "",
                    table = tableName
                }, COMMAND_TYPE_CPP.GET_PREVEW_DATA_TABLE);

            return responseCpp;
        }

        /// <summary>
        /// Wraps the chart parameters with the language and project path and sends them under the
        /// dataset-selection command. A null reply becomes an empty string. The callback argument
        /// is not passed on to the request.
        /// </summary>
        public async Task<string> GetDataWhenSelectDatasetChart(ParamChartModel param, CallbackDelegate callbackExecute = null)
        {
            var responseCpp = await APIUtils.ExecuteApi<string>(
               new ReqSelectedDatasetModel()
               {
                   Param = param,
                   Language = AppSettingUtils.Language,
                   ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? ""
               }, COMMAND_TYPE_CPP.SELECTED_DATASET_CHART);

            if (responseCpp == null)
            {
                responseCpp = await Task.FromResult(string.Empty);
            }

            return responseCpp;
        }

        /// <summary>
        /// Sends the diagram's TableInfoModel and its file Path so the backend can store table
        /// positions. A null reply becomes an empty string.
        /// </summary>
        public async Task<string> SaveRelationTablePosition(DiagramModel param, CallbackDelegate callbackExecute = null)
        {
            var responseCpp = await APIUtils.ExecuteApi<string>(
              new ReqSaveRelationTablePosition()
              {
                  Param = param.TableInfoModel,
                  Language = AppSettingUtils.Language,
                  ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? "",
                  Path = param.Path
              }, COMMAND_TYPE_CPP.SAVE_RELATION_TABLE_POSITION);

            if (responseCpp == null)
            {
                responseCpp = await Task.FromResult(string.Empty);
            }

            return responseCpp;
        }
        /// <summary>
        /// Builds exactly the same payload as SaveRelationTablePosition. Only the command code
        /// differs, so the backend tells a removal from a position save by that code alone.
        /// </summary>
        public async Task<string> RemoveRelationship(DiagramModel param, CallbackDelegate callbackExecute = null)
        {
            var responseCpp = await APIUtils.ExecuteApi<string>(
              new ReqSaveRelationTablePosition()
              {
                  Param = param.TableInfoModel,
                  Language = AppSettingUtils.Language,
                  ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? "",
                  Path = param.Path
              }, COMMAND_TYPE_CPP.REMOVE_RELATIONSHIP);

            if (responseCpp == null)
            {
                responseCpp = await Task.FromResult(string.Empty);
            }

            return responseCpp;
        }

        /// <summary>
        /// Same payload shape as GetDataWhenSelectDatasetChart, sent under the slicer-item command,
        /// so slicer and dataset selection share one request model.
        /// </summary>
        public async Task<string> GetDataWhenSelectSlicerItem(ParamChartModel param, CallbackDelegate callbackExecute = null)
        {
            var responseCpp = await APIUtils.ExecuteApi<string>(
               new ReqSelectedDatasetModel()
               {
                   Param = param,
                   Language = AppSettingUtils.Language,
                   ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? ""
               }, COMMAND_TYPE_CPP.SELECTED_SLICER_ITEM);

            if (responseCpp == null)
            {
                responseCpp = await Task.FromResult(string.Empty);
            }

            return responseCpp;
        }

        /// <summary>
        /// First writes one CREATE CHART log per chart through CreateChartLogWhenSaveChart, then
        /// asks the backend to save the configuration. Because the logs are awaited and stored
        /// before the request is made, they stay saved even if the request later fails or returns
        /// null. It returns the reply, with null turned into empty, together with the logs.
        /// </summary>
        public async Task<(string, List<Log>)> SaveChartConfig(string databasePath, string configChartPath, List<ChartInfoLog> chartInfoLogs)
        {
            var chartLogs = await CreateChartLogWhenSaveChart(chartInfoLogs, databasePath);
            var responseCpp = await APIUtils.ExecuteApi<string>(
              new ReqGetConfigChartModel()
              {
                  Path = databasePath,
                  ConfigChartPath = configChartPath,
                  Language = AppSettingUtils.Language,
                  ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? ""
              }, COMMAND_TYPE_CPP.SAVE_CHART_CONFIG);

            return (responseCpp ?? string.Empty, chartLogs);
        }

        /// <summary>
        /// Works out the relation name, builds the CREATE DATA CHART / DEFINE RELATION script, runs
        /// it, and then reads the newest chart command logs, returning both. The logs are fetched
        /// after the script has finished, so they reflect what the run wrote.
        /// </summary>
        public async Task<(string, List<Log>)> SaveDiagram(DiagramModel model, CallbackDelegate callbackExecute = null)
        {
            var nameRelation = string.Empty;
            if (!string.IsNullOrEmpty(model.Path))
            {
                // An existing path is reduced to its part after "<project>\06_chart\". Example:
                // C:\p\06_chart\Relationship2.duckdb becomes Relationship2.duckdb, and the
                // extension is removed later by the script generator. Replace removes every
                // occurrence of that exact text, so a path written with other separators or under
                // another root stays whole.
                nameRelation = model.Path.Replace(Path.Combine(AppSettingUtils.LastProjectInfo.Path, CHART_FOLDER + "\\"), "");
            }
            else
            {
                var projectPath = AppSettingUtils.LastProjectInfo.Path;
                string chartDirectory = Path.Combine(projectPath, CHART_FOLDER);
                int i = 1;

                // Probes Relationship1.duckdb, Relationship2.duckdb and so on, and stops at the
                // first file that does not exist. Example: with 1 and 3 present, it picks
                // Relationship2, so gaps are reused.
                while (File.Exists(Path.Combine(chartDirectory, CHART_FILE_NAME + i + DUCK_EXTENSIONS)))
                {
                    i++;
                }

                nameRelation = CHART_FILE_NAME + i;
            }

            // The command is awaited because building relation definitions opens a database
            // context.
            var reqModelCpp = new ExecuteScriptReqModel()
            {
                Command = await GenerateCreateDataChartScript(model, nameRelation),
                ProjectPath = AppSettingUtils.LastProjectInfo.Path,
            };

            var result = await _scriptService.ExecuteChartUIScript(reqModelCpp, callbackExecute);
            // The logs are read only after the script call has completed.
            var chartLogs = await _logService.GetLastestChartCommandLog();

            return (result, chartLogs);
        }

        /// <summary>
        /// Wraps a finished CREATE DATA CHART result in a TRIGGER_CHART model and passes it to the
        /// script service's success handler, which acts on it. The current path comes from the
        /// parsed output directory, and the old path from the table object's file. If the script
        /// service is null, nothing happens.
        /// </summary>
        public void OpenChart(CreateDataChartExecResModel resModel)
        {
            TriggerExecResModel diagramExecResModel = new TriggerExecResModel()
            {
                ParsedModel = new ParsedModel { Command = "TRIGGER_CHART" },
                CurrentPath = resModel.ParsedModel.OutputDir,
                OldPath = resModel.TableObj.FileFullPath,
                ObjectType = ObjectType.CHART,
                TableObj = resModel.TableObj
            };
            _scriptService?.CallHandleScriptSuccess(diagramExecResModel);
        }

        /// <summary>
        /// Asks the success handler to export a chart without showing it, and waits until the
        /// handler signals completion through the TaskCompletionSource it is given as Completion. A
        /// token registered with MIVENORCancellationToken lets the wait be cancelled. Here
        /// CurrentPath is the chart path and OldPath the output directory, the reverse of the roles
        /// used by OpenChart.
        /// </summary>
        public async Task OpenChartHidden(CreateDataChartExecResModel resModel, ParsedCmd parsedCmd)
        {
            var resToken = MIVENORCancellationToken.GetInstance().Add();
            var tcs = new TaskCompletionSource<bool>();

            // Cancelling the token marks the completion source as cancelled, which makes the await
            // below throw. The registration is disposed when the block ends, so a later
            // cancellation no longer touches this completion source.
            using (resToken.value.Token.Register(() =>
            {
                tcs.TrySetCanceled(resToken.value.Token);
            }))
            {
                try
                {
                    var diagramExecResModel = new TriggerExecResModel()
                    {
                        ParsedModel = new ParsedModel { Command = "TRIGGER_CHART_EXPORT" },
                        CurrentPath = resModel.ParsedModel.ChartPath,
                        OldPath = resModel.ParsedModel.OutputDir,
                        ObjectType = ObjectType.CHART,
                        ExportType = resModel.ParsedModel.ExportType,
                        TabNames = resModel.ParsedModel.TabNames,
                        Completion = tcs,
                        CmdInfo = parsedCmd
                    };
                    _scriptService.CallHandleScriptSuccess(diagramExecResModel);
                    // Does not return until the handler sets Completion, or the token is
                    // cancelled. If neither happens, the wait does not end.
                    await tcs.Task;
                }
                catch (OperationCanceledException)
                {
                    // A cancelled wait surfaces as TaskCanceledException, which derives from
                    // OperationCanceledException. It is replaced here by a plain Exception with a
                    // fixed message, so callers cannot catch it by the cancellation type.
                    throw new Exception("stop api cpp");
                }

            }

        }

        /// <summary>
        /// Builds one log per chart. Its Body is a CREATE CHART script regenerated by
        /// GenerateCreateChartScriptV2, whose data target is the database file name without its
        /// extension. CommandOptions holds a JSON copy of the chart type, every axis list and the
        /// format settings. All logs are saved in a single SaveChartLog call and then returned. An
        /// empty input still calls SaveChartLog, with an empty list.
        /// </summary>
        public async Task<List<Log>> CreateChartLogWhenSaveChart(List<ChartInfoLog> chartLogParams, string databasePath)
        {
            var logs = new List<Log>();
            foreach (var param in chartLogParams)
            {
                var logCharts = new Log()
                {
                    Status = true,
                    Body = GenerateCreateChartScriptV2(param.ChartInfo.ChartType, Path.GetFileNameWithoutExtension(databasePath), param.ChartInfo.AxisFields, param.FormatVisualParam, param.TabpageId),
                    AppStartTime = AppSettingUtils.AppStartTime,
                    Command = "CREATE CHART",
                    ModelData = "{\"count\":0,\"columns\":[],\"display_columns\":[],\"types\":[],\"categories\":[],\"body\":[],\"old_column_names\":null}"
                };

                var axisModel = new AxisChartLog
                {
                    Command = logCharts.Command,
                    Path = databasePath,
                    ChartType = param.ChartInfo.ChartType,
                    XAxis = param.ChartInfo.AxisFields.XAxis,
                    YAxis = param.ChartInfo.AxisFields.YAxis,
                    ColumnYAxis = param.ChartInfo.AxisFields.ColumnYAxis,
                    LineYAxis = param.ChartInfo.AxisFields.LineYAxis,
                    LegendAxis = param.ChartInfo.AxisFields.LegendAxis,
                    ColumnLegendAxis = param.ChartInfo.AxisFields.ColumnLegendAxis,
                    FieldAxis = param.ChartInfo.AxisFields.FieldAxis,
                    ColumnAxis = param.ChartInfo.AxisFields.ColumnAxis,
                    LegendPieAxis = param.ChartInfo.AxisFields.LegendPieAxis,
                    ValueAxis = param.ChartInfo.AxisFields.ValueAxis,
                    DetailAxis = param.ChartInfo.AxisFields.DetailAxis,
                    CategoryAxis = param.ChartInfo.AxisFields.CategoryAxis,
                    formatVisualModel = param.FormatVisualParam
                };
                // Serialized with default options, so property names keep their declared casing,
                // including the lower-case formatVisualModel.
                logCharts.CommandOptions = JsonSerializer.Serialize(axisModel);
                logs.Add(logCharts);
            }
            await _logService.SaveChartLog(logs);

            return logs;
        }

        /// <summary>
        /// Stamps the current language onto the caller's model before sending it, so the passed
        /// object is changed. No project path is added here, unlike the other backend calls. A null
        /// reply becomes an empty string.
        /// </summary>
        public async Task<string> ValidateRelationShip(RelationshipModel model)
        {
            model.Language = AppSettingUtils.Language;
            var responseCpp = await APIUtils.ExecuteApi<string>(
                model, COMMAND_TYPE_CPP.VALIDATE_RELATIONSHIP);

            if (responseCpp == null)
            {
                responseCpp = await Task.FromResult(string.Empty);
            }
            return responseCpp;
        }

        /// <summary>
        /// Builds a single-line CREATE CHART command from the model. Order: header and quoted type,
        /// TABPAGE id, TABNAME, the axis clauses for the chart type, rotations, label and title
        /// settings, size and position, then DEFAULTFORMAT, CHARTID and WITH DATA "path" OPEN.
        /// Example: a CLUSTERED_COLUMN chart on tab 2 with X field Sales.Month ASC and Y field SUM
        /// Sales.Amount gives CREATE CHART TYPE "CLUSTERED_COLUMN" TABPAGE 2 TABNAME "..." X-AXIS
        /// TABLE "Sales" FIELD [Month] ASC Y-AXIS TABLE "Sales" SUM FIELD [Amount] ...
        /// DEFAULTFORMAT CHARTID "..." WITH DATA "..." OPEN.
        /// </summary>
        private static string GenerateCreateChartScript(ChartModel model)
        {
            List<string> queries = new List<string> { "CREATE CHART TYPE" };

            if (model.Params != null)
            {
                // With no Params, the quoted type token is left out, and the tab id token below is
                // null. string.Join writes a null element as empty, which leaves a double space.
                queries.Add("\"" + model.Params.OriginChart.ChartType + "\"");
            }

            queries.Add("TABPAGE");
            queries.Add(model.Params?.TabpageId?.ToString());

            // The parse result is ignored. A name that is not an exact, case-sensitive member
            // leaves chartType at the enum's zero value, and the switch then uses whichever case
            // matches that value. OriginChart must be set whenever Params is.
            Enum.TryParse(model.Params?.OriginChart.ChartType, out CHART_TYPE chartType);

            queries.Add("TABNAME");
            // The tab name is put between quotes as given, without escaping, unlike TITLE-TEXT
            // further down.
            queries.Add("\"" + model.Params?.FormatVisualParam?.TabName + "\"");

            // Axis clauses are written only when the chart's AxisFields exist. Without them, the
            // command goes straight from TABNAME to the formatting tokens.
            if (model.Params?.OriginChart.AxisFields != null)
            {
                var axisFields = model.Params?.OriginChart.AxisFields;
                var formatVisualModel = model.Params?.FormatVisualParam;

                // Each branch writes an axis keyword, followed by one token per field: TABLE "t"
                // [function] FIELD [f] [sort], with AND after every field except the last. Chart
                // types not listed add no axis clauses.
                switch (chartType)
                {
                    case CHART_TYPE.STACKED_COLUMN:
                    case CHART_TYPE.CLUSTERED_COLUMN:
                    case CHART_TYPE.FULL_STACKED_COLUMN:
                    case CHART_TYPE.LINE:
                    case CHART_TYPE.STACKED_AREA:
                    case CHART_TYPE.FULL_STACKED_AREA:
                        // Category fields carry no aggregation function. A null SortOrder leaves a
                        // trailing space in the token. Example with two fields: TABLE "S" FIELD
                        // [Year] ASC AND, then TABLE "S" FIELD [Month].
                        if (axisFields?.XAxis != null && axisFields.XAxis.Count > 0)
                        {
                            var axes = axisFields.XAxis;
                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.YAxis != null && axisFields.YAxis.Count > 0)
                        {
                            var axes = axisFields.YAxis;
                            queries.Add("Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            // The Y min/max bounds are written only when there are Y fields,
                            // directly after them, so bounds set in the format without any Y field
                            // are dropped.
                            AddAxisMinMax(queries, "Y-AXIS-MIN", "Y-AXIS-MAX", formatVisualModel?.AxisYValueMin, formatVisualModel?.AxisYValueMax);
                        }
                        if (axisFields?.LegendAxis != null && axisFields.LegendAxis.Count > 0)
                        {
                            var axes = axisFields.LegendAxis;
                            queries.Add("LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    // For bar charts the keywords are swapped: the YAxis fields, which carry
                    // functions, are written under X-AXIS together with the X min/max bounds, and
                    // the XAxis fields are written under Y-AXIS.
                    case CHART_TYPE.STACKED_BAR:
                    case CHART_TYPE.CLUSTERED_BAR:
                    case CHART_TYPE.FULL_STACKED_BAR:
                        if (axisFields?.YAxis != null && axisFields.YAxis.Count > 0)
                        {
                            var axes = axisFields.YAxis;
                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "X-AXIS-MIN", "X-AXIS-MAX", formatVisualModel?.AxisXValueMin, formatVisualModel?.AxisXValueMax);
                        }
                        if (axisFields?.XAxis != null && axisFields.XAxis.Count > 0)
                        {
                            var axes = axisFields.XAxis;
                            queries.Add("Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.LegendAxis != null && axisFields.LegendAxis.Count > 0)
                        {
                            var axes = axisFields.LegendAxis;
                            queries.Add("LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    // Pie and donut charts use three clauses: LEGEND-PIE-AXIS for slice
                    // categories, VALUE-AXIS with aggregation functions, and DETAIL-AXIS. No
                    // min/max or legend position is tied to them here.
                    case CHART_TYPE.PIE:
                    case CHART_TYPE.DONUT:
                        if (axisFields?.LegendPieAxis != null && axisFields.LegendPieAxis.Count > 0)
                        {
                            var axes = axisFields.LegendPieAxis;

                            queries.Add("LEGEND-PIE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.ValueAxis != null && axisFields.ValueAxis.Count > 0)
                        {
                            var axes = axisFields.ValueAxis;

                            queries.Add("VALUE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.DetailAxis != null && axisFields.DetailAxis.Count > 0)
                        {
                            var axes = axisFields.DetailAxis;

                            queries.Add("DETAIL-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    // Combo charts split the values into COLUMN-Y-AXIS, with the primary Y bounds,
                    // and LINE-Y-AXIS, with the SECONDARY bounds. Each bound pair follows its own
                    // field list.
                    case CHART_TYPE.LINE_AND_STACKED_COLUMN:
                    case CHART_TYPE.LINE_AND_CLUSTERED_COLUMN:
                        if (axisFields?.XAxis != null && axisFields.XAxis.Count > 0)
                        {
                            var axes = axisFields.XAxis;
                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.ColumnYAxis != null && axisFields.ColumnYAxis.Count > 0)
                        {
                            var axes = axisFields.ColumnYAxis;
                            queries.Add("COLUMN-Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "Y-AXIS-MIN", "Y-AXIS-MAX", formatVisualModel?.AxisYValueMin, formatVisualModel?.AxisYValueMax);
                        }
                        if (axisFields?.LineYAxis != null && axisFields.LineYAxis.Count > 0)
                        {
                            var axes = axisFields.LineYAxis;
                            queries.Add("LINE-Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "SECONDARY-Y-AXIS-MIN", "SECONDARY-Y-AXIS-MAX", formatVisualModel?.SecondaryAxisYValueMin, formatVisualModel?.SecondaryAxisYValueMax);
                        }
                        if (axisFields?.ColumnLegendAxis != null && axisFields.ColumnLegendAxis.Count > 0)
                        {
                            var axes = axisFields.ColumnLegendAxis;

                            queries.Add("COLUMN-LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.SLICER:
                        if (axisFields?.FieldAxis != null && axisFields.FieldAxis.Count > 0)
                        {
                            var axes = axisFields.FieldAxis;
                            queries.Add("FIELD-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                // Only slicer fields default a missing sort order to ASC; every
                                // other axis leaves it blank.
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "ASC")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "ASC")}");
                            }
                        }
                        // Only an exact empty string suppresses this clause. A null style passes
                        // the test and writes SLICER-STYLE "" (empty quotes).
                        if (model.Params?.FormatVisualParam?.SlicerStyle != string.Empty)
                        {
                            queries.Add("SLICER-STYLE \"" + model.Params?.FormatVisualParam?.SlicerStyle + "\" ");
                        }
                        break;
                    case CHART_TYPE.CARD:
                        if (axisFields?.CardFieldAxis != null && axisFields.CardFieldAxis.Count > 0)
                        {
                            var axes = axisFields.CardFieldAxis;

                            queries.Add("FIELDS-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                // Card fields carry a function but never a sort order, and use the
                                // plural keyword FIELDS-AXIS.
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        break;
                    case CHART_TYPE.TABLE:
                        if (axisFields?.ColumnAxis != null && axisFields.ColumnAxis.Count > 0)
                        {
                            var axes = axisFields.ColumnAxis;

                            queries.Add("COLUMN-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    // Tree map tokens in this builder leave out sort order on all three axes,
                    // unlike GenerateCreateChartScriptV2, which includes it.
                    case CHART_TYPE.TREE_MAP:
                        if (axisFields?.CategoryAxis != null && axisFields.CategoryAxis.Count > 0)
                        {
                            var axes = axisFields.CategoryAxis;
                            queries.Add("CATEGORY-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        if (axisFields?.ValueAxis != null && axisFields.ValueAxis.Count > 0)
                        {
                            var axes = axisFields.ValueAxis;

                            queries.Add("VALUE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        if (axisFields?.DetailAxis != null && axisFields.DetailAxis.Count > 0)
                        {
                            var axes = axisFields.DetailAxis;
                            queries.Add("DETAIL-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        break;
                    case CHART_TYPE.MAP:
                        // Map axes are shared with GenerateCreateChartScriptV2 through one helper,
                        // so both builders write identical map clauses.
                        BuildMapChartQueries(queries, axisFields);
                        break;
                    case CHART_TYPE.SCATTER:
                        if (axisFields?.XScatterAxis != null && axisFields.XScatterAxis.Count > 0)
                        {
                            var axes = axisFields.XScatterAxis;

                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                // The NO_SUMMA marker becomes an empty function, so no aggregation
                                // keyword is written. The token then reads TABLE "t"  FIELD [f],
                                // with two spaces.
                                var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "X-AXIS-MIN", "X-AXIS-MAX", formatVisualModel?.AxisXValueMin, formatVisualModel?.AxisXValueMax);
                        }
                        if (axisFields?.YAxis != null && axisFields.YAxis.Count > 0)
                        {
                            var axes = axisFields.YAxis;

                            queries.Add("Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}]  {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}]  {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} ");
                            }
                            AddAxisMinMax(queries, "Y-AXIS-MIN", "Y-AXIS-MAX", formatVisualModel?.AxisYValueMin, formatVisualModel?.AxisYValueMax);
                        }
                        // Scatter VALUE-AXIS comes from ValueScatterAxis, not ValueAxis, and its
                        // fields carry neither a function nor a sort order.
                        if (axisFields?.ValueScatterAxis != null && axisFields.ValueScatterAxis.Count > 0)
                        {
                            var axes = axisFields.ValueScatterAxis;

                            queries.Add("VALUE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        if (axisFields?.LegendAxis != null && axisFields.LegendAxis.Count > 0)
                        {
                            var axes = axisFields.LegendAxis;

                            queries.Add("LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} ");
                            }
                        }
                        if (axisFields?.SizeAxis != null && axisFields.SizeAxis.Count > 0)
                        {
                            var axes = axisFields.SizeAxis;
                            queries.Add("SIZE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        break;
                }
            }

            // A rotation is written only when it is greater than zero. A null value fails the
            // comparison, so both null and 0 are omitted. GenerateCreateChartScriptV2 writes 0.
            if (model.Params?.FormatVisualParam?.XaxisRotate > 0)
            {
                queries.Add($"X-AXIS-ROTATE {model.Params?.FormatVisualParam?.XaxisRotate} ");
            }

            if (model.Params?.FormatVisualParam?.YaxisRotate > 0)
            {
                queries.Add($"Y-AXIS-ROTATE {model.Params?.FormatVisualParam?.YaxisRotate} ");
            }

            // The secondary-axis rotation is written only for the two combo types, the only ones
            // that produce a LINE-Y-AXIS.
            if (chartType == CHART_TYPE.LINE_AND_STACKED_COLUMN || chartType == CHART_TYPE.LINE_AND_CLUSTERED_COLUMN)
            {
                if (model.Params?.FormatVisualParam?.SecondaryYaxisRotate > 0)
                {
                    queries.Add($"SECONDARY-Y-AXIS-ROTATE {model.Params?.FormatVisualParam?.SecondaryYaxisRotate} ");
                }
            }

            // Text settings are skipped when null or empty, and are otherwise written quoted
            // without escaping.
            if (!string.IsNullOrEmpty(model.Params?.FormatVisualParam?.DataLabel))
            {
                queries.Add("DATALABEL \"" + model.Params?.FormatVisualParam?.DataLabel + "\" ");
            }
            if (!string.IsNullOrEmpty(model.Params?.FormatVisualParam?.DataLabelType))
            {
                queries.Add("DATALABELTYPE \"" + model.Params?.FormatVisualParam?.DataLabelType + "\" ");
            }
            if (!string.IsNullOrEmpty(model.Params?.FormatVisualParam?.LegendPosition))
            {
                queries.Add("LEGEND-POSITION \"" + model.Params?.FormatVisualParam?.LegendPosition + "\" ");
            }
            if (!string.IsNullOrEmpty(model.Params?.FormatVisualParam?.TitlePosition))
            {
                queries.Add("TITLE-POSITION \"" + model.Params?.FormatVisualParam?.TitlePosition + "\" ");
            }
            if (!string.IsNullOrEmpty(model.Params?.FormatVisualParam?.TitleText))
            {
                // Only the title escapes embedded double quotes, with a backslash. Example: Sales
                // "Q1" becomes TITLE-TEXT "Sales \"Q1\"".
                queries.Add("TITLE-TEXT \"" + model.Params.FormatVisualParam.TitleText.Replace("\"", "\\\"") + "\" ");
            }
            // Width and height must be positive to be written. Position only has to be above -1,
            // so 0 is a valid coordinate, while negative or null values are omitted.
            if (model.Params?.FormatVisualParam?.ChartWidth > 0)
            {
                queries.Add($"WIDTH {model.Params?.FormatVisualParam?.ChartWidth} ");
            }
            if (model.Params?.FormatVisualParam?.ChartHeight > 0)
            {
                queries.Add($"HEIGHT {model.Params?.FormatVisualParam?.ChartHeight} ");
            }
            if (model.Params?.FormatVisualParam?.ChartX > -1)
            {
                queries.Add($"CHART-X {model.Params?.FormatVisualParam?.ChartX} ");
            }
            if (model.Params?.FormatVisualParam?.ChartY > -1)
            {
                queries.Add($"CHART-Y {model.Params?.FormatVisualParam?.ChartY} ");
            }

            // These closing tokens are always written. A null ChartId yields CHARTID "" and a null
            // PathExport yields WITH DATA "".
            queries.Add("DEFAULTFORMAT");
            queries.Add("CHARTID \"" + model.Params?.FormatVisualParam?.ChartId + "\" ");
            queries.Add("WITH DATA \"" + model.PathExport + "\" OPEN");

            // Tokens are joined with one space. Tokens that already end with a space therefore
            // produce double spaces in the command.
            return string.Join(" ", queries);
        }

        /// <summary>
        /// Rebuilds the CREATE CHART grammar from separate values, for log bodies. It differs from
        /// GenerateCreateChartScript in these ways: the type token is always written;
        /// formatVisualModel must be non-null because TabName is read directly; slicer fields get
        /// no ASC default; card and tree map tokens include sort order; rotations of 0 are written;
        /// and there is no secondary rotation.
        /// </summary>
        private static string GenerateCreateChartScriptV2(string chartType, string pathExport, AxisChart axisFields, FormatVisualModel formatVisualModel, int? tabpageId)
        {
            List<string> queries = new List<string> { "CREATE CHART TYPE", "\"" + chartType + "\"" };

            queries.Add("TABPAGE");
            // A null tab id becomes an empty element in the join, leaving a double space after
            // TABPAGE.
            queries.Add(tabpageId?.ToString());

            queries.Add("TABNAME");
            queries.Add("\"" + formatVisualModel.TabName + "\"");

            if (axisFields != null)
            {
                // The type is parsed only when axis fields exist, and the parse result is ignored,
                // so an unknown name falls back to the enum's zero value.
                Enum.TryParse(chartType, out CHART_TYPE chartType_Enum);
                switch (chartType_Enum)
                {
                    case CHART_TYPE.STACKED_COLUMN:
                    case CHART_TYPE.CLUSTERED_COLUMN:
                    case CHART_TYPE.FULL_STACKED_COLUMN:
                    case CHART_TYPE.LINE:
                    case CHART_TYPE.STACKED_AREA:
                    case CHART_TYPE.FULL_STACKED_AREA:
                        if (axisFields?.XAxis != null && axisFields.XAxis.Count > 0)
                        {
                            var axes = axisFields.XAxis;
                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.YAxis != null && axisFields.YAxis.Count > 0)
                        {
                            var axes = axisFields.YAxis;
                            queries.Add("Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "Y-AXIS-MIN", "Y-AXIS-MAX", formatVisualModel?.AxisYValueMin, formatVisualModel?.AxisYValueMax);
                        }
                        if (axisFields?.LegendAxis != null && axisFields.LegendAxis.Count > 0)
                        {
                            var axes = axisFields.LegendAxis;
                            queries.Add("LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.STACKED_BAR:
                    case CHART_TYPE.CLUSTERED_BAR:
                    case CHART_TYPE.FULL_STACKED_BAR:
                        if (axisFields?.YAxis != null && axisFields.YAxis.Count > 0)
                        {
                            var axes = axisFields.YAxis;
                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "X-AXIS-MIN", "X-AXIS-MAX", formatVisualModel?.AxisXValueMin, formatVisualModel?.AxisXValueMax);
                        }
                        if (axisFields?.XAxis != null && axisFields.XAxis.Count > 0)
                        {
                            var axes = axisFields.XAxis;
                            queries.Add("Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.LegendAxis != null && axisFields.LegendAxis.Count > 0)
                        {
                            var axes = axisFields.LegendAxis;
                            queries.Add("LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.PIE:
                    case CHART_TYPE.DONUT:
                        if (axisFields?.LegendPieAxis != null && axisFields.LegendPieAxis.Count > 0)
                        {
                            var axes = axisFields.LegendPieAxis;
                            queries.Add("LEGEND-PIE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.ValueAxis != null && axisFields.ValueAxis.Count > 0)
                        {
                            var axes = axisFields.ValueAxis;

                            queries.Add("VALUE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.DetailAxis != null && axisFields.DetailAxis.Count > 0)
                        {
                            var axes = axisFields.DetailAxis;
                            queries.Add("DETAIL-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.LINE_AND_STACKED_COLUMN:
                    case CHART_TYPE.LINE_AND_CLUSTERED_COLUMN:
                        if (axisFields?.XAxis != null && axisFields.XAxis.Count > 0)
                        {
                            var axes = axisFields.XAxis;
                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.ColumnYAxis != null && axisFields.ColumnYAxis.Count > 0)
                        {
                            var axes = axisFields.ColumnYAxis;
                            queries.Add("COLUMN-Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "Y-AXIS-MIN", "Y-AXIS-MAX", formatVisualModel?.AxisYValueMin, formatVisualModel?.AxisYValueMax);
                        }
                        if (axisFields?.LineYAxis != null && axisFields.LineYAxis.Count > 0)
                        {
                            var axes = axisFields.LineYAxis;
                            queries.Add("LINE-Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "SECONDARY-Y-AXIS-MIN", "SECONDARY-Y-AXIS-MAX", formatVisualModel?.SecondaryAxisYValueMin, formatVisualModel?.SecondaryAxisYValueMax);
                        }
                        if (axisFields?.ColumnLegendAxis != null && axisFields.ColumnLegendAxis.Count > 0)
                        {
                            var axes = axisFields.ColumnLegendAxis;
                            queries.Add("COLUMN-LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.CARD:
                        if (axisFields?.CardFieldAxis != null && axisFields.CardFieldAxis.Count > 0)
                        {
                            var axes = axisFields.CardFieldAxis;

                            queries.Add("FIELDS-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.SLICER:
                        if (axisFields?.FieldAxis != null && axisFields.FieldAxis.Count > 0)
                        {
                            var axes = axisFields.FieldAxis;
                            queries.Add("FIELD-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        // Same rule as the other builder: a null style still writes SLICER-STYLE
                        // "" (empty quotes), and only an empty string suppresses it.
                        if (formatVisualModel?.SlicerStyle != string.Empty)
                        {
                            queries.Add("SLICER-STYLE \"" + formatVisualModel?.SlicerStyle + "\" ");
                        }
                        break;
                    case CHART_TYPE.TABLE:
                        if (axisFields?.ColumnAxis != null && axisFields.ColumnAxis.Count > 0)
                        {
                            var axes = axisFields.ColumnAxis;

                            queries.Add("COLUMN-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.TREE_MAP:
                        if (axisFields?.CategoryAxis != null && axisFields.CategoryAxis.Count > 0)
                        {
                            var axes = axisFields.CategoryAxis;
                            queries.Add("CATEGORY-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.ValueAxis != null && axisFields.ValueAxis.Count > 0)
                        {
                            var axes = axisFields.ValueAxis;

                            queries.Add("VALUE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.DetailAxis != null && axisFields.DetailAxis.Count > 0)
                        {
                            var axes = axisFields.DetailAxis;
                            queries.Add("DETAIL-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        break;
                    case CHART_TYPE.MAP:
                        BuildMapChartQueries(queries, axisFields);
                        break;
                    case CHART_TYPE.SCATTER:
                        if (axisFields?.XScatterAxis != null && axisFields.XScatterAxis.Count > 0)
                        {
                            var axes = axisFields.XScatterAxis;

                            queries.Add("X-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "X-AXIS-MIN", "X-AXIS-MAX", formatVisualModel?.AxisXValueMin, formatVisualModel?.AxisXValueMax);
                        }
                        if (axisFields?.YAxis != null && axisFields.YAxis.Count > 0)
                        {
                            var axes = axisFields.YAxis;

                            queries.Add("Y-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                            AddAxisMinMax(queries, "Y-AXIS-MIN", "Y-AXIS-MAX", formatVisualModel?.AxisYValueMin, formatVisualModel?.AxisYValueMax);
                        }
                        if (axisFields?.ValueScatterAxis != null && axisFields.ValueScatterAxis.Count > 0)
                        {
                            var axes = axisFields.ValueScatterAxis;

                            queries.Add("VALUE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        if (axisFields?.LegendAxis != null && axisFields.LegendAxis.Count > 0)
                        {
                            var axes = axisFields.LegendAxis;

                            queries.Add("LEGEND-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                            }
                        }
                        if (axisFields?.SizeAxis != null && axisFields.SizeAxis.Count > 0)
                        {
                            var axes = axisFields.SizeAxis;
                            queries.Add("SIZE-AXIS");
                            for (int i = 0; i < axes.Count; i++)
                            {
                                var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                                queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" {funcAxis} FIELD [{axes[i].FieldName}] AND");
                            }
                        }
                        break;
                }
            }

            // The threshold here is above -1, so a rotation of 0 is written as X-AXIS-ROTATE 0. A
            // null value is still omitted.
            if (formatVisualModel?.XaxisRotate > -1)
            {
                queries.Add($"X-AXIS-ROTATE {formatVisualModel?.XaxisRotate} ");
            }

            if (formatVisualModel?.YaxisRotate > -1)
            {
                queries.Add($"Y-AXIS-ROTATE {formatVisualModel?.YaxisRotate} ");
            }

            if (!string.IsNullOrEmpty(formatVisualModel?.DataLabel))
            {
                queries.Add("DATALABEL \"" + formatVisualModel?.DataLabel + "\" ");
            }
            if (!string.IsNullOrEmpty(formatVisualModel?.DataLabelType))
            {
                queries.Add("DATALABELTYPE \"" + formatVisualModel?.DataLabelType + "\" ");
            }
            if (!string.IsNullOrEmpty(formatVisualModel?.LegendPosition))
            {
                queries.Add("LEGEND-POSITION \"" + formatVisualModel?.LegendPosition + "\" ");
            }
            if (!string.IsNullOrEmpty(formatVisualModel?.TitlePosition))
            {
                queries.Add("TITLE-POSITION \"" + formatVisualModel?.TitlePosition + "\" ");
            }
            if (!string.IsNullOrEmpty(formatVisualModel?.TitleText))
            {
                // The null-conditional is reached only after the emptiness check, so TitleText is
                // non-null when Replace runs.
                queries.Add("TITLE-TEXT \"" + formatVisualModel?.TitleText.Replace("\"", "\\\"") + "\" ");
            }
            if (formatVisualModel?.ChartWidth > 0)
            {
                queries.Add($"WIDTH {formatVisualModel?.ChartWidth} ");
            }
            if (formatVisualModel?.ChartHeight > 0)
            {
                queries.Add($"HEIGHT {formatVisualModel?.ChartHeight} ");
            }
            if (formatVisualModel?.ChartX > -1)
            {
                queries.Add($"CHART-X {formatVisualModel?.ChartX} ");
            }
            if (formatVisualModel?.ChartY > -1)
            {
                queries.Add($"CHART-Y {formatVisualModel?.ChartY} ");
            }

            queries.Add("DEFAULTFORMAT");
            queries.Add("CHARTID \"" + formatVisualModel?.ChartId + "\" ");
            // Callers pass the database file name without its extension, so logged scripts name
            // the data by file name, not by full path.
            queries.Add("WITH DATA \"" + pathExport + "\" OPEN");

            return string.Join(" ", queries);
        }

        /// <summary>
        /// Builds up to two statements. First, CREATE DATA CHART TO "name", optionally with ADD
        /// TABLES and DELETE TABLES lists. Then, after a newline, DEFINE RELATION with one CHART
        /// TABLE ... JOIN ... clause per relationship, joined by AND, ending in WITH DATA "name".
        /// Example: one edge Orders.CustId to Customers.Id of type 1 gives DEFINE RELATION CHART
        /// TABLE "Orders" JOIN "Customers" PKEY [CustId] SKEY [Id] TYPE "n-1" WITH DATA
        /// "Relationship3". With no add, delete or relationship data on an existing diagram, the
        /// result is an empty string.
        /// </summary>
        private static async Task<string> GenerateCreateDataChartScript(DiagramModel model, string nameRelation)
        {
            var result = string.Empty;
            // A diagram with neither table info nor relationships still gets a bare CREATE DATA
            // CHART TO statement, which creates or targets the named file with no table changes.
            if (model.TableInfoModel == null && model.EdegRelationship == null)
            {
                result = "CREATE DATA CHART TO";
                // Replace removes the extension wherever it appears in the name, not only at the
                // end.
                result += " \"" + nameRelation.Replace(DUCK_EXTENSIONS, "") + "\" ";
            }
            if (model.DiagramUpdateModel?.AddTable?.Count > 0 || model.DiagramUpdateModel?.DeleteTable?.Count > 0)
            {
                // Assignment rather than append: if the bare statement above was also built, it is
                // replaced by the same prefix plus the table lists.
                result = "CREATE DATA CHART TO";
                result += " \"" + nameRelation.Replace(DUCK_EXTENSIONS, "") + "\" ";
                if (model.DiagramUpdateModel?.AddTable?.Count > 0)
                {
                    result += "ADD TABLES ";
                }

                // When the list is null, the lifted comparison between an int and a null int? is
                // false, so the loop simply does not run.
                for (int i = 0; i < model.DiagramUpdateModel?.AddTable?.Count; i++)
                {
                    result += $"\"{model.DiagramUpdateModel!.AddTable[i]}\" ";
                }
                if (model.DiagramUpdateModel?.DeleteTable?.Count > 0)
                {
                    result += "DELETE TABLES ";
                }

                for (int i = 0; i < model.DiagramUpdateModel?.DeleteTable?.Count; i++)
                {
                    result += $"\"{model.DiagramUpdateModel!.DeleteTable[i]}\" ";
                }
            }

            // Relationship definitions start on a new line only when a CREATE DATA CHART statement
            // came before them.
            if (model.EdegRelationship?.Count > 0)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += "\n";
                }
                result += "DEFINE RELATION";
                // Opening the context is the method's only awaited step; it is disposed as soon as
                // the relation text is complete.
                using (var db = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    for (int i = 0; i < model.EdegRelationship.Count; i++)
                    {
                        if (i != 0)
                        {
                            result += " AND";
                        }
                        result += " CHART TABLE ";
                        result += "\"" + model.EdegRelationship[i].FromTable + "\"";
                        result += " JOIN ";
                        result += "\"" + model.EdegRelationship[i].ToTable + "\"";
                        result += " PKEY ";
                        result += "[" + model.EdegRelationship[i].FromField + "]";
                        result += " SKEY ";
                        result += "[" + model.EdegRelationship[i].ToField + "]";
                        result += " TYPE ";
                        // Type codes map as 1 to "n-1", 2 to "1-1" and 3 to "1-n". Any other
                        // value, including 0 or a negative number, becomes "n-n".
                        if (model.EdegRelationship[i].Type == 1)
                        { result += "\"n-1\""; }
                        else if (model.EdegRelationship[i].Type == 2)
                        { result += "\"1-1\""; }
                        else if (model.EdegRelationship[i].Type == 3)
                        { result += "\"1-n\""; }
                        else
                        {
                            result += "\"n-n\"";
                        }
                    }
                    result += " WITH DATA ";
                    // The relation target is the diagram file name without folder or extension. A
                    // new diagram with no path uses the newly generated relation name.
                    result += "\"" + (string.IsNullOrEmpty(model.Path) ? nameRelation.Replace(DUCK_EXTENSIONS, "") : Path.GetFileNameWithoutExtension(model.Path)) + "\"";
                }


            }

            return result;
        }

        /// <summary>
        /// Builds REFRESH DATA CHART TO "name" TABLES followed by each quoted table name and a
        /// space. Example: tables A and B give REFRESH DATA CHART TO "Rel" TABLES "A" "B" with a
        /// trailing space. An empty list leaves the command ending in TABLES. TableNames must not
        /// be null.
        /// </summary>
        private static string GenerateRefreshDiagram(RefreshTableModel model, string chartFileName)
        {
            string result = string.Empty;
            result = "REFRESH DATA CHART TO ";
            result += "\"" + chartFileName + "\"";
            result += " TABLES ";
            if (model.TableNames.Count > 0)
            {
                foreach (var tableName in model.TableNames)
                {
                    result += "\"" + tableName + "\" ";
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the diagram file name without folder or extension as the target. It returns the
        /// script service's task directly instead of awaiting it, so any exception surfaces when
        /// the caller awaits.
        /// </summary>
        public Task<string> RefreshDiagramRelationShip(RefreshTableModel model, CallbackDelegate callbackExecute = null)
        {
            var nameRelation = Path.GetFileNameWithoutExtension(model.Path);
            var reqModel = new ExecuteScriptReqModel()
            {
                Command = GenerateRefreshDiagram(model, nameRelation),
                ProjectPath = AppSettingUtils.LastProjectInfo.Path
            };

            return _scriptService.ExecuteChartUIScript(reqModel, callbackExecute);
        }

        /// <summary>
        /// Appends the map clauses to the shared token list: LOCATION-AXIS, VALUE-AXIS (filled from
        /// BubbleAxis, with functions), LEGEND-AXIS with sort order, and LATITUDE-AXIS and
        /// LONGITUDE-AXIS, where the NO_SUMMA marker is removed. Both CREATE CHART builders call
        /// it, so a change here affects live scripts and log bodies alike.
        /// </summary>
        private static void BuildMapChartQueries(List<string> queries, AxisChart axisFields)
        {
            // Without axis fields, nothing is appended and the command keeps only its non-axis
            // tokens.
            if (axisFields == null) return;

            // Location Axis
            if (axisFields.LocationAxis != null && axisFields.LocationAxis.Count > 0)
            {
                var axes = axisFields.LocationAxis;
                queries.Add("LOCATION-AXIS");
                for (int i = 0; i < axes.Count; i++)
                {
                    queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] AND");
                }
            }

            // Bubble Axis
            if (axisFields?.BubbleAxis != null && axisFields?.BubbleAxis.Count > 0)
            {
                var axes = axisFields.BubbleAxis;
                // Bubble fields are written under the generic VALUE-AXIS keyword, so the command
                // has no bubble-specific keyword.
                queries.Add("VALUE-AXIS");
                for (int i = 0; i < axes.Count; i++)
                {
                    queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" {axes[i].FunctionAxis} FIELD [{axes[i].FieldName}] AND");
                }
            }

            // Legend Axis
            if (axisFields?.LegendAxis != null && axisFields.LegendAxis.Count > 0)
            {
                var axes = axisFields.LegendAxis;
                queries.Add("LEGEND-AXIS");
                for (int i = 0; i < axes.Count; i++)
                {
                    queries.Add(i != axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")} AND" : $"TABLE \"{axes[i].TableName}\" FIELD [{axes[i].FieldName}] {(axes[i].SortOrder != null ? axes[i].SortOrder : "")}");
                }
            }

            // Latitude Axis
            if (axisFields?.LatitudeAxis != null && axisFields.LatitudeAxis.Count > 0)
            {
                var axes = axisFields.LatitudeAxis;
                queries.Add("LATITUDE-AXIS");
                for (int i = 0; i < axes.Count; i++)
                {
                    var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                    // An empty function leaves three spaces before FIELD, because the template
                    // itself already has two.
                    queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis}  FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" {funcAxis}  FIELD [{axes[i].FieldName}] AND");
                }
            }

            // Longtitude Axis
            if (axisFields?.LongtitudeAxis != null && axisFields.LongtitudeAxis.Count > 0)
            {
                var axes = axisFields.LongtitudeAxis;

                queries.Add("LONGITUDE-AXIS");
                for (int i = 0; i < axes.Count; i++)
                {
                    var funcAxis = axes[i].FunctionAxis == "NO_SUMMA" ? "" : axes[i].FunctionAxis;
                    queries.Add(i == axes.Count - 1 ? $"TABLE \"{axes[i].TableName}\" {funcAxis}  FIELD [{axes[i].FieldName}]" : $"TABLE \"{axes[i].TableName}\" {funcAxis}  FIELD [{axes[i].FieldName}] AND");
                }
            }
        }

        /// <summary>
        /// Appends each bound as its own token when it has a value, so either one can appear alone.
        /// Example: min 0 and max null give only Y-AXIS-MIN 0. The double is formatted with the
        /// current culture, so a value such as 1.5 can come out with a comma decimal separator
        /// under some cultures.
        /// </summary>
        private static void AddAxisMinMax(List<string> queries, string minKey, string maxKey, double? minValue, double? maxValue)
        {
            if (minValue.HasValue)
            {
                queries.Add($"{minKey} {minValue}");
            }
            if (maxValue.HasValue)
            {
                queries.Add($"{maxKey} {maxValue}");
            }
        }

        /// <summary>
        /// Appends key "value" as one token when the value is neither null nor empty, and otherwise
        /// adds nothing.
        /// </summary>
        private static void AddIfNotEmpty(List<string> queries, string key, string? value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                queries.Add(key + " \"" + value + "\"");
            }
        }

        /// <summary>
        /// Builds CHART EXPORT type TO "output", then, if any tab names are given, TABNAME followed
        /// by each quoted name, then WITH DATA "database" OPEN. Example: type PDF, output Report,
        /// tabs A and B give CHART EXPORT PDF TO "Report" TABNAME "A" "B" WITH DATA "Rel" OPEN. A
        /// null type becomes an empty token. tabNames must not be null.
        /// </summary>
        private static string GenerateCreateChartExportScript(List<string> tabNames, string databasePath, string exportOutPut, string typeFile)
        {
            List<string> queries = new List<string> { "CHART EXPORT", typeFile ?? "", "TO \"" + exportOutPut + "\"" };

            if (tabNames.Count > 0)
            {
                queries.Add("TABNAME");
                var result = string.Join(" ", tabNames.Select(name => $"\"{name}\""));
                queries.Add(result);
            }

            queries.Add("WITH DATA \"" + databasePath + "\" OPEN");

            return string.Join(" ", queries);
        }

        /// <summary>
        /// Writes one CHART EXPORT log. Its body names the database and the output file by file
        /// name without extension, while CommandOptions stores the full database path as indented
        /// JSON. The single log is saved and returned in a list.
        /// </summary>
        public async Task<List<Log>> CreateChartLogWhenExportChart(List<string> tabNames, string databasePath, string exportOutPut, string typeFile)
        {
            var logs = new List<Log>();
            var chartExportCommandOptions = new CommandOptionsChartFileExportModel
            {
                PathChartToExport = databasePath
            };
            var jsonExportChart = JsonSerializer.Serialize(chartExportCommandOptions, new JsonSerializerOptions { WriteIndented = true });

            var log = new Log()
            {
                Status = true,
                Body = GenerateCreateChartExportScript(tabNames, Path.GetFileNameWithoutExtension(databasePath), Path.GetFileNameWithoutExtension(exportOutPut), typeFile),
                AppStartTime = AppSettingUtils.AppStartTime,
                Command = "CHART EXPORT",
                CommandOptions = jsonExportChart,
                ModelData = "{\"count\":0,\"columns\":[],\"display_columns\":[],\"types\":[],\"categories\":[],\"body\":[],\"old_column_names\":null}"
            };

            logs.Add(log);
            await _logService.SaveChartLog(logs);
            return logs;
        }

        /// <summary>
        /// Sends the chart parameters with the language and project path under the CSV-export
        /// command. A null reply becomes an empty string. The callback argument is not passed on.
        /// </summary>
        public async Task<string> ExportChartDataToCSV(ParamChartModel param, CallbackDelegate callbackExecute = null)
        {
            var responseCpp = await APIUtils.ExecuteApi<string>(
                new ReqExportChartDataModel()
                {
                    Param = param,
                    Language = AppSettingUtils.Language,
                    ProjectPath = AppSettingUtils.LastProjectInfo.Path ?? ""
                }, COMMAND_TYPE_CPP.EXPORT_CHART_DATA_TO_CSV);

            if (responseCpp == null)
            {
                responseCpp = await Task.FromResult(string.Empty);
            }

            return responseCpp;
        }
    }
}
