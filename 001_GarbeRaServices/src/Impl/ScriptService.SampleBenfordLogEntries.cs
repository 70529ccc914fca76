/*
 * Builds the audit-log entry for several script commands: sampling, group sum, complement, keyword
 * extract, gaps, document, folder export, Benford and duplicates. Each private helper deserializes
 * the command's parsed-script JSON into its own option model. It then fills source and target
 * table info through GetSourceTableInfo and GetTargetTableInfo and builds a command-specific
 * parameter object. It also sets the handled and output record counts and picks screen or table
 * output. The LogCommandModel passed in is changed in place and returned, so the caller gets back
 * the same instance it supplied.
 */
using System.Data;
using System.Text.Json;
using Microsoft.Win32;
using log4net;
using log4net.Config;
using Microsoft.EntityFrameworkCore;
using Microsoft.Graph.Models.ExternalConnectors;
using Microsoft.IdentityModel.Tokens;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService
    {
        /// <summary>
        /// Fills a sampling log entry. Whether RandomSeed is empty decides which sampling values
        /// are logged: an empty seed logs interval and start values, while a non-empty seed logs
        /// the sample size and the seed instead.
        /// </summary>
        private LogCommandModel GetLogSampleCommand(LogCommandModel command, string parseScript,
            BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptSampleEvaluation>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // A null deserialized model falls into the MONETARY branch, because RECORD is chosen
            // only when the model exists and IsTypeRecord is true.
            var paramCommand = new SampleParameterCommand()
            {
                SampleType = parseScriptModel != null && parseScriptModel.IsTypeRecord ? "RECORD" : "MONETARY",
            };
            // Example: RandomSeed "" or null gives FIXED_INTERVAL, and the lines below keep
            // Interval and FixedFirst but blank SampleSize. RandomSeed "7" gives the other method,
            // blanks IntervalValue and StartValue, and keeps SampleSize.
            paramCommand.Method = string.IsNullOrEmpty(parseScriptModel?.RandomSeed) ? "FIXED_INTERVAL" : "RANDDOM";
            // The target sample field is recorded only for record sampling; monetary sampling logs
            // an empty string.
            paramCommand.SampleTargetFieldName = parseScriptModel is { IsTypeRecord: true }
                ? parseScriptModel.TargetSampleField
                : string.Empty;
            paramCommand.IntervalValue = !string.IsNullOrEmpty(parseScriptModel?.RandomSeed)
                ? string.Empty
                : parseScriptModel?.Interval ?? string.Empty;
            paramCommand.StartValue = !string.IsNullOrEmpty(parseScriptModel?.RandomSeed)
                ? string.Empty
                : parseScriptModel?.FixedFirst ?? string.Empty;
            // SampleSize is read only when RandomSeed is non-empty, and that already implies the
            // model is non-null.
            paramCommand.SampleSize = string.IsNullOrEmpty(parseScriptModel?.RandomSeed)
                ? string.Empty : parseScriptModel.SampleSize;
            paramCommand.SeederValue = parseScriptModel?.RandomSeed ?? string.Empty;
            paramCommand.CutOffValue = parseScriptModel?.CutOff ?? string.Empty;
            paramCommand.Population = parseScriptModel?.Population ?? string.Empty;
            command.ParameterCommand = paramCommand;
            // The handled count comes from the script's row count taken before filtering, while
            // the output count comes from the execution result.
            command.CountRecordHandle = parseScriptModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            // ToScreen true selects screen output; false or a null model selects table output.
            command.Output = parseScriptModel is { ToScreen: true }
                ? OUTPUT_COMMAND_SCREEN
                : OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Fills a group-sum log entry with three field lists (key, subtotal, other) plus filter
        /// and break-point options taken from the parsed script.
        /// </summary>
        private LogCommandModel GetLogGroupSumCommand(LogCommandModel command, string parseScript,
            BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptGroupSum>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // Each All* flag replaces the explicit list with every DisplayName in the source
            // schemas. Example: AllFieldsOn true with schemas A and B gives [A, B]; false gives
            // KeyFieldNames, or an empty list when it is null.
            var keyNames = parseScriptModel is { AllFieldsOn: true }
                ? parseScriptModel.SourceTableObject.Schemas.Select(e => e.DisplayName).ToList()
                : parseScriptModel?.KeyFieldNames ?? new List<string>();
            var subNames = parseScriptModel is { AllFieldsSubtotal: true }
                ? parseScriptModel.SourceTableObject.Schemas.Select(e => e.DisplayName).ToList()
                : parseScriptModel?.SubFieldNames ?? new List<string>();
            var otherNames = parseScriptModel is { AllFieldsOther: true }
                ? parseScriptModel.SourceTableObject.Schemas.Select(e => e.DisplayName).ToList()
                : parseScriptModel?.OtherFieldNames ?? new List<string>();
            // IsUseIfFilter is true exactly when FilterCondition is non-empty, and IfCondition is
            // then that text; otherwise it is null, so an empty string is never stored. Field-type
            // info is computed separately for the KEY, SUB and OTHER kinds.
            var paramCommand = new GroupSumParameterCommand()
            {
                SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                    ? null
                    : parseScriptModel.FilterCondition,
                GroupSumKeyFieldNames = keyNames,
                SubGroupSumKeyFieldNames = subNames,
                OtherGroupSumKeyFieldNames = otherNames,
                NumberOfKeyFieldsInfo = GetGroupSumFieldTypesInfo(parseScriptModel,
                    TYPEOFGROUPSUMFIELD.KEY),
                NumberOfSubFieldsInfo = GetGroupSumFieldTypesInfo(parseScriptModel,
                    TYPEOFGROUPSUMFIELD.SUB),
                NumberOfOthersFieldsInfo = GetGroupSumFieldTypesInfo(parseScriptModel, TYPEOFGROUPSUMFIELD.OTHER),
                IsBreakPoint = parseScriptModel.IsBreakPoint,
                FieldBreak = parseScriptModel.FieldBreak,
                ListStringSearch = parseScriptModel.ListStringSearch
            };
            command.ParameterCommand = paramCommand;
            command.CountRecordHandle = parseScriptModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            // Group sum always logs table output.
            command.Output = OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Fills a complement log entry. Its On and Other field lists are resolved against the
        /// schema info already stored on the command.
        /// </summary>
        private LogCommandModel GetLogComplementCommand(LogCommandModel command, string parseScript,
            BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptComplement>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // This relies on SourceTableSchemaInfo being set on the line above. With AllFieldsOn
            // true but no schema entries, it falls back to the explicit OnFields list.
            var onFields = parseScriptModel is { AllFieldsOn: true } && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo.Select(e => e.FieldName).ToList()
                : parseScriptModel?.OnFields ?? new List<string>();
            var otherFields = parseScriptModel is { AllFieldsOther: true } && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo.Select(e => e.FieldName).ToList()
                : parseScriptModel?.OtherFields ?? new List<string>();
            // Unlike group sum, Gaps and Benford, IsUseIfFilter here is true or null, never false.
            // Field-type info is looked up by matching the chosen names against the source schema.
            var paramCommand = new ComplementParameterCommand()
            {
                ComplementOnFields = onFields,
                ComplementOtherFields = otherFields,
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? true : null,
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                    ? null
                    : parseScriptModel.FilterCondition,
                TargetFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, onFields),
                TargetOtherKeyFieldsInfo =
                    GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, otherFields)
            };
            command.ParameterCommand = paramCommand;
            // With no filter, the result's RowCount is used, but a value of 1 becomes 0; for
            // example, 1 gives 0, 5 gives 5 and null gives null. With a filter, the script's
            // pre-filter count is used instead.
            command.CountRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount
                : parseScriptModel?.RowCountBeforeFilter;
            // The secondary table count follows the same rule, falling back to the script's
            // secondary pre-filter count when a filter is present.
            command.CountSecondaryTableRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount
                : parseScriptModel?.RowCountSecondaryTableBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            command.Output = OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Fills a keyword-extract log entry. Field resolution, filter handling and counts follow
        /// the complement entry, with the keyword options added.
        /// </summary>
        private LogCommandModel GetLogKeywordExtractCommand(LogCommandModel command, string parseScript,
            BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptKeywordExtract>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // AllFieldsOn takes every FieldName from the schema info set just above, provided at
            // least one entry exists.
            var onFields = parseScriptModel is { AllFieldsOn: true } && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo.Select(e => e.FieldName).ToList()
                : parseScriptModel?.OnFields ?? new List<string>();
            var otherFields = parseScriptModel is { AllFieldsOther: true } && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo.Select(e => e.FieldName).ToList()
                : parseScriptModel?.OtherFields ?? new List<string>();
            // IsKeywordField, KeywordSearch and CaseSensitive are copied directly from the parsed
            // script.
            var paramCommand = new KeywordExtractParameterCommand()
            {
                KeywordExtractOnFields = onFields,
                KeywordExtractOtherFields = otherFields,
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? true : null,
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                    ? null
                    : parseScriptModel.FilterCondition,
                IsKeywordField = parseScriptModel.IsKeywordField,
                KeywordSearch = parseScriptModel.KeywordSearch,
                CaseSensitive = parseScriptModel.CaseSensitive,
                TargetFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, onFields),
                TargetOtherKeyFieldsInfo =
                    GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, otherFields)
            };
            command.ParameterCommand = paramCommand;
            // Same count rule as the complement entry: without a filter, a RowCount of 1 is logged
            // as 0, and with a filter the pre-filter counts come from the script.
            command.CountRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount
                : parseScriptModel?.RowCountBeforeFilter;
            command.CountSecondaryTableRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount
                : parseScriptModel?.RowCountSecondaryTableBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            command.Output = OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Fills a gaps log entry. Unlike the other helpers, its handled count comes from the
        /// execution result, not the script.
        /// </summary>
        private LogCommandModel GetLogGapsCommand(LogCommandModel command, string parseScript,
            BaseExecScript execResult)
        {

            var parseScriptModel = JsonSerializer.Deserialize<CommandOptionsGapsModel>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);

            // Limit is kept only when IsMissing is true; for example, IsMissing false logs a null
            // Limit whatever the script holds. Field-type info comes from the output table's
            // schema types, not the source table.
            var paramCommand = new GapsParameterCommand()
            {
                SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                FieldName = parseScriptModel?.DisplayName,
                IsMissing = parseScriptModel.IsMissing,
                Limit = !parseScriptModel.IsMissing ? null : parseScriptModel?.Limit,
                TargetFieldsInfo = GetNumberOfFieldTypes(execResult?.TableObj?.Schemas?.Select(e => e.Type).ToList()),
            };
            command.ParameterCommand = paramCommand;
            // RowCountBeforeFilter is taken from execResult here, while most other helpers take it
            // from the parsed script.
            command.CountRecordHandle = execResult?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            command.Output = parseScriptModel is { ToScreen: true }
                ? OUTPUT_COMMAND_SCREEN
                : OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Fills a document log entry. No source or target table info is set, only the document
        /// path and script name.
        /// </summary>
        private LogCommandModel GetLogDocumentCommand(LogCommandModel command, string parseScript,
            BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptDocument>(parseScript);
            var paramCommand = new DocumentParameterCommand()
            {
                SavePath = parseScriptModel?.PathDocument ?? string.Empty,
                ScriptName = parseScriptModel?.ScriptName,
            };
            command.ParameterCommand = paramCommand;
            // Handled and output counts are both the result's RowCount, and the output mode is
            // always screen.
            command.CountRecordHandle = execResult?.RowCount;
            command.CountRecordOutput = execResult?.RowCount;
            command.Output = OUTPUT_COMMAND_SCREEN;
            return command;
        }

        /// <summary>
        /// Fills a folder-export log entry from the raw response JSON instead of a BaseExecScript.
        /// </summary>
        private LogCommandModel GetLogFolderExportCommand(LogCommandModel command, string parseScript,
            string execResponse)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptExport>(parseScript);
            // A null or empty response leaves execResModel null. The export path then logs as
            // empty, the compile flags as false, and both counts as null.
            FolderExportExecResModel? execResModel = !string.IsNullOrEmpty(execResponse)
                ? JsonSerializer.Deserialize<FolderExportExecResModel>(execResponse) : null;
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetExportFileInfo = execResModel?.FolderExportPath ?? string.Empty;
            // FolderName is cut to its last path segment by Path.GetFileName, so "out/reports"
            // logs as "reports". The field-type info comes from the script's AllFieldsOnType.
            var paramCommand = new FolderExportParameterCommand()
            {
                FolderName = string.IsNullOrEmpty(execResModel?.FolderName)
                    ? string.Empty
                    : Path.GetFileName(execResModel.FolderName),
                ExportType = parseScriptModel?.ExportType ?? string.Empty,
                TextQuotationMarks = parseScriptModel?.QuotationMarks ?? string.Empty,
                TargetFieldsInfo = GetNumberOfFieldTypes(parseScriptModel?.AllFieldsOnType),
                ExportExcelCompile = execResModel?.IsCompile ?? false,
                ExportExcelCompileAll = execResModel?.IsCompileAll ?? false
            };
            command.ParameterCommand = paramCommand;
            // A null model gives null and any other model gives its RowCount, with 0 written as a
            // literal when the count is zero. The output count uses the same expression.
            command.CountRecordHandle = (execResModel == null || execResModel.RowCount != 0)
                ? execResModel?.RowCount
                : 0;
            command.CountRecordOutput = (execResModel == null || execResModel.RowCount != 0)
                ? execResModel?.RowCount
                : 0;
            command.Output = OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Fills a Benford log entry. It copies the filter, FieldName, IsBound and Leading, and
        /// uses the result's RowCount for both counts.
        /// </summary>
        private LogCommandModel GetLogBenfordCommand(LogCommandModel command, string parseScript,
            BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<CommandOptionsBenfordModel>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            var paramCommand = new BenfordParameterCommand()
            {
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                FieldName = parseScriptModel?.FieldName,
                IsBound = parseScriptModel.IsBound,
                Leading = parseScriptModel.Leading
            };
            command.ParameterCommand = paramCommand;
            command.CountRecordHandle = execResult?.RowCount;
            command.CountRecordOutput = execResult?.RowCount;
            // ToScreen true logs screen output; otherwise table output.
            command.Output = parseScriptModel is { ToScreen: true }
                ? OUTPUT_COMMAND_SCREEN
                : OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Fills a duplicates log entry. The All* flags pick every source field except those named
        /// in the matching exclude list.
        /// </summary>
        private LogCommandModel GetLogDuplicatesCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptDuplicates>(parseScript);
            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
            // Example: source fields A, B and C with AllFieldsOn true and ExcludeFielsdOn [B] give
            // [A, C]. A null exclude list keeps every field, and empty schema info falls back to
            // OnFields.
            var onFields = parseScriptModel is { AllFieldsOn: true } && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo
                          .Where(e => parseScriptModel.ExcludeFielsdOn == null ||
                                      !parseScriptModel.ExcludeFielsdOn.Contains(e.FieldName))
                          .Select(e => e.FieldName)
                          .ToList()
                : parseScriptModel?.OnFields ?? new List<string>();
            // Other fields are resolved the same way, using ExcludeFieldsOther as the exclusion
            // list.
            var otherFields = parseScriptModel is { AllFieldsOther: true } && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo
                    .Where(e => parseScriptModel.ExcludeFieldsOther == null ||
                                !parseScriptModel.ExcludeFieldsOther.Contains(e.FieldName))
                    .Select(e => e.FieldName).ToList()
                : parseScriptModel?.OtherFields ?? new List<string>();
            // As in complement, IsUseIfFilter is true or null. Field-type info is resolved
            // separately for the On and Other lists against the source schema.
            var paramCommand = new DuplicatesParameterCommand()
            {
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? true : null,
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                    ? null
                    : parseScriptModel.FilterCondition,
                DuplicatesOnFields = onFields,
                DuplicatesOtherFields = otherFields,
                TargetFieldsInfo =
                    GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, onFields),
                TargetOtherFieldsInfo =
                    GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, otherFields),
            };
            command.ParameterCommand = paramCommand;
            // Without a filter, a RowCount of 1 is logged as 0 for both the primary and secondary
            // counts; with a filter, both come from the script's pre-filter counts.
            command.CountRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount
                : parseScriptModel?.RowCountBeforeFilter;
            command.CountSecondaryTableRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition)
                ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount
                : parseScriptModel?.RowCountSecondaryTableBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            // ToScreen true logs screen output; false or a null model logs table output.
            command.Output = parseScriptModel is { ToScreen: true }
                ? OUTPUT_COMMAND_SCREEN
                : OUTPUT_COMMAND_TABLE;
            return command;
        }
    }
}
