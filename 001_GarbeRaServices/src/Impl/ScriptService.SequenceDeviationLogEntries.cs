/*
 * Turns a parsed script's JSON and its execution result into a filled-in log command record for
 * several command kinds: sequence, deviation, fuzzy join, histogram and group extract. Each
 * GetLog…Command method deserializes the script into its own model and fills the given
 * LogCommandModel: source and target table info, a command-specific parameter object, record
 * counts and the output kind. It then returns the same instance. The field-type helpers select
 * schema columns by a per-category "all fields" flag or by a name list, and hand the collected
 * type names to GetNumberOfFieldTypes. The sequence helpers build field-to-direction maps and
 * counts of "direction_type" keys.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using Microsoft.Graph.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Security.Policy;
using Microsoft.Graph;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService
    {
        /// <summary>
        /// Returns an empty dictionary when the model, its source table or its schema list is null,
        /// or when the schema list is empty; GetNumberOfFieldTypes is not called in those cases.
        /// Once the schema has at least one column, GetNumberOfFieldTypes is called even if no
        /// column was selected, so its result for an empty list is what gets returned.
        /// </summary>
        private Dictionary<string, int> GetGroupSumFieldTypesInfo(ParsedScriptGroupSum parseScriptModel, TYPEOFGROUPSUMFIELD typeOfField)
        {
            var fieldTypeDic = new Dictionary<string, int>();
            var fieldTypeNames = new List<string>();

            if (parseScriptModel != null)
            {
                if (parseScriptModel?.SourceTableObject != null)
                {
                    if (parseScriptModel.SourceTableObject.Schemas?.Count > 0)
                    {
                        var fieldNames = new List<string>();
                        var allField = false;

                        // Each category reads its own name list and "all fields" flag from the
                        // model. An enum value outside these three cases leaves an empty list and
                        // a false flag, which selects nothing.
                        switch (typeOfField)
                        {
                            case TYPEOFGROUPSUMFIELD.KEY:
                                fieldNames = parseScriptModel.KeyFieldNames;
                                allField = parseScriptModel.AllFieldsOn;
                                break;
                            case TYPEOFGROUPSUMFIELD.SUB:
                                fieldNames = parseScriptModel.SubFieldNames;
                                allField = parseScriptModel.AllFieldsSubtotal;
                                break;
                            case TYPEOFGROUPSUMFIELD.OTHER:
                                fieldNames = parseScriptModel.OtherFieldNames;
                                allField = parseScriptModel.AllFieldsOther;
                                break;
                        }

                        // The all-fields flag wins over the name list, so a non-empty list is
                        // ignored while the flag is set.
                        if (allField)
                        {
                            fieldTypeNames.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type));
                        }
                        else if (fieldNames != null && fieldNames.Count > 0)
                        {
                            // Names may be stored bracketed or bare: a list holding "[Amount]" or
                            // "Amount" both match a column whose DisplayName is "Amount". Types
                            // are gathered in schema order, not in name-list order, and a name
                            // that matches no column adds nothing.
                            fieldTypeNames.AddRange(parseScriptModel.SourceTableObject.Schemas.Where(item => fieldNames.Contains("[" + item.DisplayName + "]") || fieldNames.Contains(item.DisplayName)).Select(item => item.Type).ToList());
                        }

                        fieldTypeDic = GetNumberOfFieldTypes(fieldTypeNames);
                    }
                }
            }
            return fieldTypeDic;
        }

        /// <summary>
        /// Reads a sequence script. A JSON literal null gives a null model, and the
        /// null-conditional accesses then leave the counts null and send output to the table.
        /// </summary>
        private LogCommandModel GetLogSequenceCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptSequence>(parseScript);

            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject); // Bảng dữ liệu nguồn
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj); // bảng dữ liệu đích

            // An empty filter string is stored as a null IfCondition with IsUseIfFilter false. The
            // ascending and descending type counts are built separately from the same model.
            var parameterCommand = new SequenceParameterCommand
            {
                TargetSequenceFields = GetTargetSequenceFieldsInfo(parseScriptModel),
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                NumberOfTargetSequenceAscFieldsInfo = GetNumberTargetSequenceFieldsInfo(parseScriptModel, true),
                NumberOfTargetSequenceDesFieldsInfo = GetNumberTargetSequenceFieldsInfo(parseScriptModel, false),
                ErrorLimit = parseScriptModel?.ErrorLimit
            };

            command.ParameterCommand = parameterCommand;
            // The handled count comes from the script's pre-filter row count. The output count
            // comes from the execution result, so the two can differ when a filter dropped rows.
            command.CountRecordHandle = parseScriptModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            // ToScreen selects screen output. Everything else, including a null model, is logged
            // as table output.
            command.Output = parseScriptModel != null ? (parseScriptModel.ToScreen ? OUTPUT_COMMAND_SCREEN : OUTPUT_COMMAND_TABLE) : OUTPUT_COMMAND_TABLE;

            return command;
        }

        /// <summary>
        /// Reads a deviation script. The export paths for key, sub and other fields come from the
        /// same model.
        /// </summary>
        private LogCommandModel GetLogDeviationCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptDeviation>(parseScript);

            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject); // Bảng dữ liệu nguồn
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);// bảng dữ liệu đích

            // When an all-fields flag is set, every schema DisplayName is logged in place of the
            // picked list. Otherwise the picked list is logged, or an empty list when it is null.
            var parameterCommand = new DeviationParameterCommand
            {
                DeviationKeyFieldNames = parseScriptModel != null && parseScriptModel.IsAllFieldOn ? parseScriptModel.SourceTableObject.Schemas.Select(e => e.DisplayName).ToList() : (parseScriptModel?.KeyFieldNames ?? new()),
                SubDeviationKeyFieldNames = parseScriptModel != null && parseScriptModel.IsAllFieldSubTotal ? parseScriptModel.SourceTableObject.Schemas.Select(e => e.DisplayName).ToList() : (parseScriptModel?.SubFieldNames ?? new()),
                OthersExportFieldNames = parseScriptModel != null && parseScriptModel.IsAllFieldOther ? parseScriptModel.SourceTableObject.Schemas.Select(e => e.DisplayName).ToList() : (parseScriptModel?.OtherFieldNames ?? new()),
                IsIqr = parseScriptModel?.IsInIqr == true ? new List<int>() { 1 } : new List<int>(),
                IsSmirnovGrubbs = parseScriptModel?.InSmirnovGrubbs == true ? new List<int>() { 2 } : new List<int>(),
                IsOutLiers = parseScriptModel?.IsOutliers == true ? new List<int>() { 3 } : new List<int>(),
                IsLogarithm = parseScriptModel?.IsLogarithm == true ? new List<int>() { 4 } : new List<int>(),
                SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                NumberOfExportFieldsInfo = GetDeviaitonFieldTypesInfo(parseScriptModel, TYPEOFDEVIATIONFIELD.KEY),
                NumberOfExportSubFieldsInfo = GetDeviaitonFieldTypesInfo(parseScriptModel, TYPEOFDEVIATIONFIELD.SUB),
                NumberOfExportOthersFieldsInfo = GetDeviaitonFieldTypesInfo(parseScriptModel, TYPEOFDEVIATIONFIELD.OTHER)
            };

            // Output is assigned before CountRecordOutput because the count expression tests it.
            command.ParameterCommand = parameterCommand;
            command.CountRecordHandle = parseScriptModel?.RowCountBeforeFilter;
            command.Output = OUTPUT_COMMAND_TABLE;
            // A result row count of 1 is logged as 0. Otherwise, because Output was just set to
            // table, the result's RowCount is logged as is. Example: RowCount 50 gives 50,
            // RowCount 1 gives 0, and a null result gives null.
            command.CountRecordOutput = execResult?.RowCount == 1 ? 0 : ((command.Output == OUTPUT_COMMAND_TABLE) ? execResult?.RowCount : (execResult == null ? null : execResult.RowCount - 1));

            return command;
        }

        /// <summary>
        /// Works like GetGroupSumFieldTypesInfo but reads the deviation flags (IsAllFieldOn,
        /// IsAllFieldSubTotal, IsAllFieldOther) and matches names with explicit loops. It returns
        /// an empty dictionary for a null model, null source table or empty schema.
        /// </summary>
        private Dictionary<string, int> GetDeviaitonFieldTypesInfo(ParsedScriptDeviation parseScriptModel, TYPEOFDEVIATIONFIELD typeOfField)
        {
            var fieldTypeDic = new Dictionary<string, int>();
            var fieldTypeNames = new List<string>();

            if (parseScriptModel != null)
            {
                if (parseScriptModel?.SourceTableObject != null)
                {
                    if (parseScriptModel.SourceTableObject.Schemas?.Count > 0)
                    {
                        switch (typeOfField)
                        {
                            case TYPEOFDEVIATIONFIELD.KEY:
                                if (parseScriptModel.IsAllFieldOn)
                                {
                                    fieldTypeNames.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type).ToList());
                                }
                                else if (parseScriptModel.KeyFieldNames != null && parseScriptModel.KeyFieldNames.Count > 0)
                                {
                                    foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                                    {
                                        // Matches the schema DisplayName with or without
                                        // surrounding square brackets. A column whose name is
                                        // listed in both forms is still added only once, because
                                        // each schema item is checked once.
                                        if (parseScriptModel.KeyFieldNames.Contains("[" + item.DisplayName + "]") || parseScriptModel.KeyFieldNames.Contains(item.DisplayName))
                                        {
                                            fieldTypeNames.Add(item.Type);
                                        }
                                    }
                                }
                                break;
                            case TYPEOFDEVIATIONFIELD.SUB:
                                if (parseScriptModel.IsAllFieldSubTotal)
                                {
                                    fieldTypeNames.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type).ToList());
                                }
                                else if (parseScriptModel.SubFieldNames != null && parseScriptModel.SubFieldNames.Count > 0)
                                {
                                    foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                                    {
                                        if (parseScriptModel.SubFieldNames.Contains("[" + item.DisplayName + "]") || parseScriptModel.SubFieldNames.Contains(item.DisplayName))
                                        {
                                            fieldTypeNames.Add(item.Type);
                                        }
                                    }
                                }
                                break;
                            case TYPEOFDEVIATIONFIELD.OTHER:
                                if (parseScriptModel.IsAllFieldOther)
                                {
                                    fieldTypeNames.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type).ToList());
                                }
                                else if (parseScriptModel.OtherFieldNames != null && parseScriptModel.OtherFieldNames.Count > 0)
                                {
                                    foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                                    {
                                        if (parseScriptModel.OtherFieldNames.Contains("[" + item.DisplayName + "]") || parseScriptModel.OtherFieldNames.Contains(item.DisplayName))
                                        {
                                            fieldTypeNames.Add(item.Type);
                                        }
                                    }
                                }
                                break;
                        }

                        fieldTypeDic = GetNumberOfFieldTypes(fieldTypeNames);
                    }
                }
            }
            return fieldTypeDic;
        }

        /// <summary>
        /// Maps each target field name to its sort direction string. A null model yields an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> GetTargetSequenceFieldsInfo(ParsedScriptSequence parseScriptModel)
        {
            var resultDic = new Dictionary<string, string>();

            if (parseScriptModel != null)
            {
                // In all-fields mode every non-null schema DisplayName is mapped to "asc".
                // Dictionary.Add throws ArgumentException if two columns share a DisplayName.
                if (parseScriptModel.IsAllFieldsCheck)
                {
                    var tableSchemas = parseScriptModel?.SourceTableObject?.Schemas?.Select(e => e.DisplayName)?.ToList();
                    if (tableSchemas != null && tableSchemas.Any())
                    {
                        foreach (var item in tableSchemas)
                        {
                            if (item != null)
                                resultDic.Add(item, "asc");
                        }
                    }
                }
                else
                {
                    // The field list and the direction list are paired by index, so both must
                    // exist and have equal length. Otherwise nothing is logged. Example: fields
                    // ["A","B"] with ["asc","desc"] gives {A: asc, B: desc}, while ["A","B"] with
                    // ["asc"] gives an empty map.
                    if (parseScriptModel.TargetSequenceFields == null || parseScriptModel.SequenceAscOrDescList == null || parseScriptModel.TargetSequenceFields.Count != parseScriptModel.SequenceAscOrDescList.Count)
                    {
                        return resultDic;
                    }

                    for (int i = 0; i < parseScriptModel.TargetSequenceFields.Count; i++)
                    {
                        // A field name repeated in TargetSequenceFields makes Dictionary.Add
                        // throw.
                        resultDic.Add(parseScriptModel.TargetSequenceFields[i], parseScriptModel.SequenceAscOrDescList[i]);
                    }
                }
            }

            return resultDic;

        }

        /// <summary>
        /// Counts "direction_type" strings that start with the requested direction. The parameter
        /// defaults to false, which means descending.
        /// </summary>
        private Dictionary<string, int> GetNumberTargetSequenceFieldsInfo(ParsedScriptSequence parseScriptModel, bool isSequenceAsc = false)
        {
            var resultDic = new Dictionary<string, int>();

            if (parseScriptModel != null)
            {
                if (parseScriptModel.IsAllFieldsCheck)
                {
                    var list_asc_or_desc_info = new List<string>();
                    if (parseScriptModel?.SourceTableObject?.Schemas?.Count > 0)
                    {
                        foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                        {
                            // All-fields mode treats every column as ascending, so its keys are
                            // built as "asc_" plus the column Type. A descending request in this
                            // mode therefore always returns an empty dictionary.
                            list_asc_or_desc_info.Add("asc" + "_" + item.Type);
                        }

                        // Groups identical keys and counts them. Example: column types int, int,
                        // str with isSequenceAsc true give {"asc_int": 2, "asc_str": 1}.
                        resultDic = list_asc_or_desc_info.Where(e => e.StartsWith(isSequenceAsc ? "asc" : "desc")).ToList().GroupBy(s => s).ToDictionary(g => g.Key, g => g.Count());
                    }
                }
                else
                {
                    if (parseScriptModel.SequenceAscOrDescTypeInfo?.Count > 0)
                    {
                        // Outside all-fields mode the prebuilt SequenceAscOrDescTypeInfo strings
                        // are filtered by prefix and counted the same way. A null or empty list
                        // leaves the result empty.
                        resultDic = parseScriptModel.SequenceAscOrDescTypeInfo.Where(e => e.StartsWith(isSequenceAsc ? "asc" : "desc")).ToList().GroupBy(s => s).ToDictionary(g => g.Key, g => g.Count());
                    }
                }

            }

            return resultDic;

        }

        /// <summary>
        /// Reads a fuzzy-join script with a primary and a secondary source table. Both tables'
        /// schema info is computed first because the all-fields branches below read it back from
        /// the command.
        /// </summary>
        private LogCommandModel GetLogFuzzyJoinCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptFuzzyJoin>(parseScript);

            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.SourceSecondTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceSecondaryTableObject);
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);

            // The all-fields choice takes names from the schema info just stored on the command,
            // and only when that list is non-empty. An empty schema falls back to the explicit
            // export list, or to an empty list.
            var resultPrimaryOut = parseScriptModel != null && parseScriptModel.AllPOutputFields && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo.Select(e => e.FieldName).ToList()
                : parseScriptModel?.PrimaryExportFields ?? new();
            var resultSecondOut = parseScriptModel != null && parseScriptModel.AllSOutputFields && command.SourceSecondTableSchemaInfo?.Count > 0
                ? command.SourceSecondTableSchemaInfo?.Select(e => e.FieldName).ToList()
                : parseScriptModel?.SecondaryExportFields ?? new();

            // In all-keys mode only columns whose FieldType is "str" become keys, written as
            // "[name]". This is the bracketed form that the explicit key lists are compared
            // against elsewhere.
            var parameterCommand = new FuzzyJoinParameterCommand
            {
                KeyOfPrimaryFieldName = parseScriptModel != null && parseScriptModel.AllPkey && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo.Where(e => e.FieldType.Equals("str")).Select(e => "[" + e.FieldName + "]").ToList()
                : parseScriptModel?.Pkey ?? new(),
                KeyOfSecondaryFieldName = parseScriptModel != null && parseScriptModel.AllSkey && command.SourceSecondTableSchemaInfo?.Count > 0
                ? command.SourceSecondTableSchemaInfo.Where(e => e.FieldType.Equals("str")).Select(e => "[" + e.FieldName + "]").ToList()
                : parseScriptModel?.Skey ?? new(),
                TargetPrimaryFields = resultPrimaryOut,
                TargetSecondaryFields = resultSecondOut,
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                TargetFieldsInfo = GetNumberOfFieldTypes(parseScriptModel?.KeyFieldsOnType),
                TargetPrimaryFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, resultPrimaryOut),
                TargetSecondaryFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceSecondTableSchemaInfo, resultSecondOut),
                FirstMatch = parseScriptModel.ParamFuzzyJoin.IsFirstMatch,
                PatternFuzzyJoin = parseScriptModel.ParamFuzzyJoin.PatternFuzzyJoin ?? "",
                Distance = parseScriptModel.ParamFuzzyJoin.Distance,
                Threshold = parseScriptModel.ParamFuzzyJoin.Threshold,
                NGram = parseScriptModel.ParamFuzzyJoin.NGram
            };

            command.ParameterCommand = parameterCommand;

            // Without a filter, both handled counts reuse the execution row count, with 1 logged
            // as 0. With a filter, the script's pre-filter counts for each table are used.
            // Example: no filter and RowCount 120 gives 120 for both tables.
            command.CountRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount : parseScriptModel?.RowCountBeforeFilter;
            command.CountSecondaryTableRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount : parseScriptModel?.RowCountSecondaryTableBeforeFilter;
            // The output count applies the same rule that logs 1 as 0.
            command.CountRecordOutput = execResult?.RowCount == 1 ? 0 : execResult?.RowCount;

            command.Output = OUTPUT_COMMAND_TABLE;

            return command;
        }

        /// <summary>
        /// Reads a histogram script, and passes its bounds, interval and Free value into the
        /// parameter object as they are.
        /// </summary>
        private LogCommandModel GetLogHistogramCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            CommandOptionsHistogramModel parseScriptModel = JsonSerializer.Deserialize<CommandOptionsHistogramModel>(parseScript);

            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject); // Bảng dữ liệu nguồn
            command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);// bảng dữ liệu đích

            var parameterCommand = new HistogramParameterCommand
            {
                SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                HistogramField = parseScriptModel?.HistogramField,
                Min = parseScriptModel.Minimum,
                Max = parseScriptModel.Maximum,
                Interval = parseScriptModel.Interval,
                Free = parseScriptModel.Free
            };

            command.ParameterCommand = parameterCommand;
            command.CountRecordHandle = parseScriptModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            // Graph output takes priority over screen output, and table output is the fallback
            // when neither flag is set.
            if (parseScriptModel.ToGraph)
            {
                command.Output = OUTPUT_COMMAND_GRAPH;
            }
            else if (parseScriptModel.ToScreen)
            {
                command.Output = OUTPUT_COMMAND_SCREEN;
            }
            else
            {
                command.Output = OUTPUT_COMMAND_TABLE;
            }

            return command;
        }

        /// <summary>
        /// Unlike the other builders, this one takes the raw execution response JSON rather than an
        /// exec result object. The target side is a list of tables read from that response.
        /// </summary>
        private LogCommandModel GetLogGroupExtractCommand(LogCommandModel command, string parseScript, string execResponse)
        {
            CommandOptionsGroupExtractModel parseScriptModel = JsonSerializer.Deserialize<CommandOptionsGroupExtractModel>(parseScript);
            // A null or empty response gives no result model, so the target table list and
            // CountTableOutput are then built from null.
            GroupExtractExecResModel? dataExecuteModel = !String.IsNullOrEmpty(execResponse) ? JsonSerializer.Deserialize<GroupExtractExecResModel>(execResponse) : null;

            command.SourceTableSchemaInfo = GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetListTableInfo = GetTargetTableGroupExtractInfo(dataExecuteModel?.TablesObject);

            // All-fields mode logs every source schema field name, provided the schema info is
            // non-empty. Otherwise the explicit extract list is used, or an empty list.
            var resultExtractList = parseScriptModel != null && parseScriptModel.AllFieldsExtract && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo.Select(e => e.FieldName).ToList()
                : parseScriptModel?.ExtractFields ?? new();

            // Lưu thông tin xử lý lệnh F.GroupExtract vào LOG COMMAND
            var parameterCommand = new GroupExtractParameterCommand
            {
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition),
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                GroupKeyField = parseScriptModel?.GroupKey,
                ExtractFields = resultExtractList,
                FolderName = parseScriptModel?.FolderName,
                RecordCountValue = parseScriptModel?.RecordCountValue
            };

            command.ParameterCommand = parameterCommand;
            command.CountRecordHandle = parseScriptModel?.RowCountBeforeFilter;
            // The output is recorded as a table count, CountTableOutput, rather than a record
            // count. It is taken from the response's RowCount.
            command.CountTableOutput = dataExecuteModel?.RowCount;
            command.Output = OUTPUT_COMMAND_TABLE;

            // Trả về
            return command;
        }
    }
}
