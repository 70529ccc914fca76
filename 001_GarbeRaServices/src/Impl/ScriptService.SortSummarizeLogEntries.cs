/*
 * Turns a finished script command into its audit log entry, one builder per command kind: append,
 * define field, sort, summarize, cross tab, export, age and sample evaluation. Each builder
 * deserializes the parsed script JSON into its own model and takes row counts and output paths
 * from the execution result. Export and evaluation read that result from a JSON response string.
 * The builders fill the shared table-info fields and a kind-specific parameter object, set handled
 * and output record counts and an output target, and return the same command instance they were
 * given.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.Json;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Core;

namespace GarbeRa.Services.Impl;

public partial class ScriptService : IScriptService
{
    private LogCommandModel GetLogAppendCommand(LogCommandModel command, String parseScript, BaseExecScript execResult)
    {
        // If the JSON is the literal null, the parsed script is null; every later access uses
        // null-conditional chains, so the fields fall back to empty lists, zero or null.
        ParsedScriptAppend parsedScript = JsonSerializer.Deserialize<ParsedScriptAppend>(parseScript);
        // Append records no source schema, only the target table built from the executed result.
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        var settingAppend = new AppendParameterCommand()
        {
            SelectedTableName = parsedScript?.TableNameList ?? new List<String>(),
            NumberOfSelectedTableName = parsedScript?.TableNameList?.Count ?? 0,
            AppendType = GetAppendOption(parsedScript),
            TargetFieldsInfo = GetNumberOfFieldTypes(execResult?.TableObj?.Schemas?.Select(e => e.Type)?.ToList()),
        };
        command.ParameterCommand = settingAppend;
        // Append has no filter step, so the handled and output counts are both the result's row
        // count.
        command.CountRecordHandle = execResult?.RowCount;
        command.CountRecordOutput = execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }

    private LogCommandModel GetLogDefineCommand(LogCommandModel command, String parseScript, BaseExecScript execResult)
    {
        var parsedScript = JsonSerializer.Deserialize<ParsedScriptDefineField>(parseScript);

        // The source schema list is replaced only when the defined table has at least one schema;
        // otherwise the command keeps whatever SourceTableSchemaInfo it arrived with.
        if(parsedScript?.TableObject != null)
        {
            if (parsedScript.TableObject.Schemas?.Count > 0)
            {
                var tableSchemas = new List<TableSchema>();
                foreach (var item in parsedScript.TableObject.Schemas)
                {
                    // Each source field becomes one TableSchema row tagged with the table name,
                    // with null strings normalised to empty and null computed rules to an empty
                    // list.
                    tableSchemas.Add(new TableSchema
                    {
                        TableName = parsedScript.TableObject.Name ?? String.Empty,
                        FieldComputeds = item.Computeds != null ? item.Computeds.Select(s => new UserLogComputed()
                        {
                            Condition = s.Condition,
                            Value = s.Value
                        }).ToList() : new List<UserLogComputed>(),
                        FieldDefaultValue = item.DefaultValue ?? String.Empty,
                        FieldFormat = item.DisplayFormat ?? String.Empty,
                        FieldName = item.DisplayName ?? String.Empty,
                        FieldType = item.Type ?? String.Empty,
                    });
                }
                command.SourceTableSchemaInfo = tableSchemas;
            }
        }
        // The parameters describe the field produced by execution. FieldComputed is null, not an
        // empty list, when there are no computed rules, because a null or zero Count fails the > 0
        // test; NumberOfFieldComputed is then 0.
        var settingDefineField = new DefineFieldParameterCommand()
        {
            FieldName = execResult?.TargetSchema?.DisplayName ?? String.Empty,
            FieldType = execResult?.TargetSchema?.Type ?? String.Empty,
            FieldFormat = execResult?.TargetSchema?.DisplayFormat ?? String.Empty,
            FieldDefaultValue = execResult?.TargetSchema?.DefaultValue ?? String.Empty,
            FieldComputed = execResult?.TargetSchema?.Computeds?.Count > 0 ? 
                            execResult?.TargetSchema?.Computeds?.ToList() : null,
            NumberOfFieldComputed = execResult?.TargetSchema?.Computeds?.ToList()?.Count() ?? 0
        };
        command.ParameterCommand = settingDefineField;
        command.CountRecordHandle = execResult?.RowCount;
        command.CountRecordOutput = execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }

    private LogCommandModel GetLogSortCommand(LogCommandModel command, String parseScript, BaseExecScript execResult)
    {
        ParsedScriptSort parsedScript = JsonSerializer.Deserialize<ParsedScriptSort>(parseScript);
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        // When IsAllFieldsOther is set, every source field's display name is logged as exported;
        // otherwise OutputField is used as is and may be null. An empty filter condition is logged
        // as null with IsUseIfFilter false.
        var settingSortField = new SortParameterCommand()
        {
            TargetSortFields = GetTargetSortFieldsInfo(parsedScript),
            OthersExportFields = parsedScript != null && parsedScript.IsAllFieldsOther ?
                                 parsedScript?.SourceTableObject?.Schemas?.Select(e => e.DisplayName)?.ToList() : 
                                 parsedScript?.OutputField,
            IsUseIfFilter = !String.IsNullOrEmpty(parsedScript?.FilterCondition),
            IfCondition = String.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript?.FilterCondition,
            NumberOfTargetSortAscFieldsInfo = GetNumberTargetSortFieldsInfo(parsedScript, true),
            NumberOfTargetSortDesFieldsInfo = GetNumberTargetSortFieldsInfo(parsedScript, false),
            NumberOfOtherFieldsInfo = GetNumberOtherFieldsInfo(parsedScript),
        };
        command.ParameterCommand = settingSortField;
        // Without a filter, handled equals output; with one, the pre-filter count is used. For
        // example, a filter keeping 40 of 100 rows logs 100 handled and 40 output.
        command.CountRecordHandle = String.IsNullOrEmpty(parsedScript?.FilterCondition) ? 
                                    execResult?.RowCount : parsedScript?.RowCountBeforeFilter;
        command.CountRecordOutput = execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }

    private LogCommandModel GetLogSummarizeCommand(LogCommandModel command, String parseScript, BaseExecScript execResult)
    {
        ParsedScriptSummarize parsedScript = JsonSerializer.Deserialize<ParsedScriptSummarize>(parseScript);
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        var settingSummarize = new SummarizeParameterCommand()
        {
            SummarizeKeyFieldNames = parsedScript != null && parsedScript.IsAllFieldOn ?
                                     parsedScript?.SourceTableObject?.Schemas?.Select(e => e.DisplayName)?.ToList() : 
                                     parsedScript?.KeyFieldNames ?? new(),
            SubSummarizeKeyFieldNames = parsedScript != null && parsedScript.IsAllFieldSubTotal ?
                                        parsedScript?.SourceTableObject?.Schemas?.Select(e => e.DisplayName)?.ToList() : 
                                        parsedScript?.SubFieldNames ?? new(),
            OthersExportFieldNames = parsedScript != null && parsedScript.IsAllFieldOther ? 
                                     parsedScript?.SourceTableObject?.Schemas?.Select(e => e.DisplayName)?.ToList() : 
                                     parsedScript?.OtherFieldNames ?? new(),
            SummarizeType = GetSummarizeOption(parsedScript),
            SavePath = execResult?.TableObj?.FileFullPath ?? String.Empty,
            IsUseIfFilter = !String.IsNullOrEmpty(parsedScript?.FilterCondition),
            IfCondition = String.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript?.FilterCondition,
            NumberOfExportFieldsInfo = GetSummarizeFieldTypesInfo(parsedScript, TYPEOFSUMMARIZEFIELD.KEY),
            NumberOfExportSubFieldsInfo = GetSummarizeFieldTypesInfo(parsedScript, TYPEOFSUMMARIZEFIELD.SUB),
            NumberOfExportOthersFieldsInfo = GetSummarizeFieldTypesInfo(parsedScript, TYPEOFSUMMARIZEFIELD.OTHER),
        };
        command.ParameterCommand = settingSummarize;
        // The handled count is always the pre-filter count, unlike sort and export, which fall
        // back to the output count when there is no filter.
        command.CountRecordHandle = parsedScript?.RowCountBeforeFilter;
        // ToOpen chooses table output; false or a missing script both log screen output.
        command.Output = parsedScript?.ToOpen == true ? OUTPUT_COMMAND_TABLE : OUTPUT_COMMAND_SCREEN;
        // A result of one row logs zero output; otherwise screen output logs one fewer than the
        // row count. For example, 5 rows log 5 to a table and 4 to the screen; a null row count
        // stays null.
        command.CountRecordOutput = execResult?.RowCount == 1 ? 0 : 
                                    command.Output == OUTPUT_COMMAND_TABLE ? execResult?.RowCount : execResult?.RowCount - 1;
        return command;
    }

    private LogCommandModel GetLogCrossTabCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
    {
        ParsedScriptCrosstab parsedScript = JsonSerializer.Deserialize<ParsedScriptCrosstab>(parseScript);
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        var settingCrosstab = new CrossTabParameterCommand()
        {
            HorizontalAxisFieldName = parsedScript != null && parsedScript.IsAllFIeld ? 
                                      parsedScript?.SourceTableObject?.Schemas?.Select(e => e.DisplayName)?.ToList() : 
                                      parsedScript?.HorizontalFieldNames ?? new(),
            VerticalAxisFieldNames = parsedScript?.VerticalFieldNames ?? new(),
            SubTotalFieldNames = parsedScript != null && parsedScript.IsAllSubTotalField ?
                                 parsedScript?.SourceTableObject?.Schemas?.Where(s => s.Category == "N" || s.Category == "F")?
                                 .Select(e => e.DisplayName)?.ToList() : 
                                 parsedScript?.SubtotalFieldNames ?? new(),
            SavePath = execResult?.TableObj?.FileFullPath ?? String.Empty,
            IsUseIfFilter = !String.IsNullOrEmpty(parsedScript?.FilterCondition),
            IfCondition = String.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript?.FilterCondition,
            NumberOfVerticalAxisFieldsInfo = GetCrossTabFieldTypesInfo(parsedScript, TYPEOFCROSSTABFIELD.VERTICAL),
            NumberOfHorizontalAxisFieldInfo = GetCrossTabFieldTypesInfo(parsedScript, TYPEOFCROSSTABFIELD.HORIZONTAL),
            NumberOfSubTotalFields = parsedScript != null && parsedScript.IsAllSubTotalField ?
                                     parsedScript?.SourceTableObject?.Schemas?.Count(s => s.Category == "N" || s.Category == "F") ?? 0 :
                                     parsedScript?.SubtotalFieldNames?.Count ?? 0,
        };
        command.ParameterCommand = settingCrosstab;
        command.CountRecordHandle = parsedScript?.RowCountBeforeFilter;
        command.CountRecordOutput = execResult?.RowCount;
        // The output target is the reverse of summarize's flag: ToScreen true means screen,
        // anything else means table.
        command.Output = parsedScript?.ToScreen == true ? OUTPUT_COMMAND_SCREEN : OUTPUT_COMMAND_TABLE;
        return command;
    }

    private LogCommandModel GetLogExportCommand(LogCommandModel command, String parseScript, string execResponse)
    {
        ParsedScriptExport parsedScript = JsonSerializer.Deserialize<ParsedScriptExport>(parseScript);
        // An empty response gives a null result model, so the path, file name and row counts below
        // come out as empty strings or null.
        ExportExecResModel execResModel = !String.IsNullOrEmpty(execResponse) ? JsonSerializer.Deserialize<ExportExecResModel>(execResponse) : null;
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        // An empty or missing path list falls back to empty. Only the first path is recorded
        // even when several are exported.
        command.TargetExportFileInfo = execResModel?.ExportPaths?.FirstOrDefault() ?? String.Empty;
        var settingExport = new ExportParameterCommand()
        {
            FileName = String.IsNullOrEmpty(execResModel?.ExportPaths?.FirstOrDefault()) ? String.Empty : Path.GetFileName(execResModel?.ExportPaths?.FirstOrDefault()),
            TargetExportFieldNames = parsedScript != null && parsedScript.IsAllFieldOn ? 
                                     parsedScript?.SourceTableObject?.Schemas?.Select(e => e.DisplayName)?.ToList() : 
                                     parsedScript?.ExportFieldNames ?? new(),
            ExportType = parsedScript?.ExportType ?? String.Empty,
            TextQuotationMarks = parsedScript?.QuotationMarks ?? String.Empty,
            WorkSheetName = parsedScript?.SheetName ?? String.Empty,
            IsUseIfFilter = !String.IsNullOrEmpty(parsedScript?.FilterCondition),
            IfCondition = String.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript?.FilterCondition,
            TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.AllFieldsOnType)
        };
        command.ParameterCommand = settingExport;
        // Without a filter, handled is the exported row count; with one, it is the count before
        // filtering.
        command.CountRecordHandle = String.IsNullOrEmpty(parsedScript?.FilterCondition) ? execResModel?.RowCount : parsedScript?.RowCountBeforeFilter;
        // A nonzero count is logged as is and zero as 0. A null count also takes the first branch,
        // because null != 0 is true, so it stays null.
        command.CountRecordOutput = execResModel?.RowCount != 0 ? execResModel?.RowCount : 0;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }

    private LogCommandModel GetLogAgeCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
    {
        ParsedScriptAge parsedScript = JsonSerializer.Deserialize<ParsedScriptAge>(parseScript);
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        var settingAge = new AgeParameterCommand()
        {
            TargetFieldNames = parsedScript?.TargetFieldAgeNames?.FirstOrDefault() ?? String.Empty,
            StandardDateTime = parsedScript?.StandardDay ?? String.Empty,
            AgingInterval = parsedScript?.Interval ?? new List<int>(),
            SubTotalFieldName = parsedScript != null && parsedScript.IsAllFieldsSubtotal ? 
                                parsedScript?.SourceTableObject?.Schemas?.Select(f => f.DisplayName)?.ToList() ?? new() : 
                                parsedScript?.TargetStatisticsFieldNames ?? new(),
            GroupFieldName = parsedScript?.TargetStatisticsFieldNames ?? new(),
            IncludeStatistics = parsedScript != null && parsedScript.IsStatistics ? parsedScript.IsStatistics : false,
            SavePath = execResult?.TableObj?.FileFullPath ?? String.Empty,
            IsUseIfFilter = !String.IsNullOrEmpty(parsedScript?.FilterCondition),
            IfCondition = String.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript?.FilterCondition,
            NumberOfSubTotalFields = parsedScript != null && parsedScript.IsAllFieldsSubtotal ? 
                                     parsedScript?.SourceTableObject?.Schemas?.Select(f => f.DisplayName)?.ToList()?.Count() ?? 0 :
                                     parsedScript?.TargetStatisticsFieldNames?.Count() ?? 0,
            NumberOfGroupFields = parsedScript?.TargetStatisticsFieldNames?.Count() ?? 0,
        };
        command.ParameterCommand = settingAge;
        command.CountRecordHandle = parsedScript?.RowCountBeforeFilter;
        command.CountRecordOutput = execResult?.RowCount;
        command.Output = parsedScript?.ToScreen == true ? OUTPUT_COMMAND_SCREEN : OUTPUT_COMMAND_TABLE;
        return command;
    }

    private LogCommandModel GetLogEvaluateCommand(LogCommandModel command, string parseScript, string execResponse)
    {
        ParsedScriptEvaluate parsedScript = JsonSerializer.Deserialize<ParsedScriptEvaluate>(parseScript);
        SampleEvaluationExecResModel execResModel = !String.IsNullOrEmpty(execResponse) ? JsonSerializer.Deserialize<SampleEvaluationExecResModel>(execResponse) : null;
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        var settingEvaluation = new EvaluationParameterCommand()
        {
            SampleEvaluationType = parsedScript?.EvaluateType ?? String.Empty,
            SampleEvaluationTargetFieldNames = parsedScript?.FieldName ?? String.Empty,
            DegreeOfReliability = parsedScript?.Confidence ?? String.Empty,
            SampleSize = parsedScript?.SampleSize ?? string.Empty,
            NumberOfErrors = parsedScript?.ErrorLimit ?? new List<string>(),
            AmountResults = parsedScript?.EvaluateType == "MONETARY" ? GetAmounResult(execResModel?.DataToTable) : execResModel?.AmountResults,
        };
        command.ParameterCommand = settingEvaluation;
        // No output record count or target table is set here; the entry keeps whatever those
        // fields held on input.
        command.CountRecordHandle = parsedScript?.RowCountBeforeFilter;
        // Evaluation results are always logged as shown on screen.
        command.Output = OUTPUT_COMMAND_SCREEN;
        return command;
    }
}
