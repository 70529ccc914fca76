/*
 * Builds the log entries recorded for executed script commands, as part of ScriptService. The
 * verify and fuzzydup builders each deserialize the parsed-script JSON into their own options
 * model. They then fill the LogCommandModel passed in with a copy of the source schema, a
 * description of the output table, command parameters, record counts and the output kind. The
 * other helpers turn parsed options for crosstab, summarize, sort and append into counts of field
 * data types, sort-direction maps or numeric option codes. Most type counts end in
 * GetNumberOfFieldTypes, which groups a list of type names into a name-to-count dictionary.
 */
namespace GarbeRa.Services.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.EntityFrameworkCore.Update.Internal;
    using System.Text.Json;
    using System.Data;
    using GarbeRa.Services.Models;
    using GarbeRa.Services.Models.API;
    using System.Text.Json.Serialization;
    using System.Security.Cryptography;
    using System.IO;

    using GarbeRa.Services.Core;
    using GarbeRa.Services.Database.Models;
    using GarbeRa.Services.Utils;
    using Microsoft.EntityFrameworkCore;
    using System.Linq.Expressions;
    using System.Net.Mail;
    using System.Security.Claims;

    public partial class ScriptService : IScriptService
    {
        /// <summary>
        /// Fills and returns the same command object it receives, so the caller's instance is
        /// mutated. A parseScript that deserializes to null still yields a command, with an empty
        /// key list, an error limit of 0 and table output.
        /// </summary>
        private LogCommandModel GetLogVerifyCommand(LogCommandModel command, string parseScript, BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<ParsedScriptVerify>(parseScript);
            command.SourceTableSchemaInfo = this.GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = this.GetTargetTableInfo(execResult?.TableObj);
             
            // Key fields are every source field name when IsAllFieldsCheck is set and the source
            // schema has entries. Otherwise they are the explicit FieldCheck list, or an empty
            // list when that is missing.
            var verifyKeyFields = parseScriptModel != null && parseScriptModel.IsAllFieldsCheck && command.SourceTableSchemaInfo?.Count > 0
                                ? command.SourceTableSchemaInfo.Select(e => e.FieldName).ToList()
                                : parseScriptModel?.FieldCheck ?? new List<string>();
            // IsUseIfFilter is either true or null, never false, so a command without a filter
            // carries no flag value. TargetFieldsInfo counts the types of the chosen key fields,
            // looked up by name in the source schema.
            command.ParameterCommand = new VerifyParameterCommand
            {
                IsUseIfFilter = !string.IsNullOrEmpty(parseScriptModel?.FilterCondition)  ? true : null,
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel.FilterCondition,
                KeyFields = verifyKeyFields,
                ErrorLimit = parseScriptModel?.ErrorLimit ?? 0,
                Other = parseScriptModel?.Other,
                 TargetFieldsInfo = this.GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, verifyKeyFields),
            };
            // Without a filter, the handled count is the output row count, except that a row count
            // of exactly 1 is logged as 0. With a filter, the handled count is the pre-filter
            // count carried in the parsed script. Example: RowCount 1 and no filter gives 0, while
            // RowCount 250 and no filter gives 250.
            command.CountRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? (execResult?.RowCount == 1 ? 0 : execResult?.RowCount) : parseScriptModel?.RowCountBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            command.Output = parseScriptModel != null ? (parseScriptModel.ToScreen ? ScriptService.OUTPUT_COMMAND_SCREEN : OUTPUT_COMMAND_TABLE) : OUTPUT_COMMAND_TABLE;
            return command;
        }

        /// <summary>
        /// Unlike the verify builder, this requires parseScript to deserialize to a non-null model.
        /// The IsExact line and the lines after it dereference the model directly, so a null model
        /// raises a NullReferenceException there.
        /// </summary>
        private LogCommandModel GetLogFuzzydupCommand(LogCommandModel command, string parseScript ,BaseExecScript execResult)
        {
            var parseScriptModel = JsonSerializer.Deserialize<CommandOptionsFuzzydupModel>(parseScript);
            command.SourceTableSchemaInfo = this.GetSourceTableInfo(parseScriptModel?.SourceTableObject);
            command.TargetTableInfo = this.GetTargetTableInfo(execResult?.TableObj);
            
            // SavePath is the output table's full file path, or an empty string when there is no
            // output table.
            command.ParameterCommand = new FuzzydupParameterCommand
            {
                SavePath = execResult?.TableObj?.FileFullPath ?? String.Empty,
                FieldName = parseScriptModel?.FieldName,
                FuzzydupOtherFields = parseScriptModel != null && parseScriptModel.AllFieldsOther && command.SourceTableSchemaInfo?.Count > 0
                                      ? command.SourceTableSchemaInfo.Where(e => parseScriptModel.ExcludeOtherFields == null || (parseScriptModel.ExcludeOtherFields != null && !parseScriptModel.ExcludeOtherFields.Contains(e.FieldName)))
                                                                    .Select(e => e.FieldName).ToList()
                                      : parseScriptModel?.OtherFields ?? new List<string>(),
                IsUseIfFilter = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : true,
                IfCondition = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? null : parseScriptModel?.FilterCondition,
                IsExact = parseScriptModel!.IsExact,
                Levdistance = parseScriptModel.Levdistance,
                Diffpct = parseScriptModel.Diffpct,
                ResultSize = parseScriptModel.ResultSize,
                TargetFieldsInfo = this.GetNumberOfFieldTypes(execResult?.TableObj?.Schemas?.Select(e => e.Type).ToList()),
            };
            command.CountRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? (execResult?.RowCount == 1 ? 0 : execResult?.RowCount) : parseScriptModel?.RowCountBeforeFilter;
            // The secondary-table count follows the same no-filter rule as the primary count,
            // including the mapping of 1 to 0. With a filter it uses the secondary table's own
            // pre-filter count.
            command.CountSecondaryTableRecordHandle = string.IsNullOrEmpty(parseScriptModel?.FilterCondition) ? (execResult?.RowCount == 1 ? 0 : execResult?.RowCount) : parseScriptModel?.RowCountSecondaryTableBeforeFilter;
            command.CountRecordOutput = execResult?.RowCount;
            // Fuzzydup is always logged as table output, whatever the options say.
            command.Output = OUTPUT_COMMAND_TABLE;
            return command;
        }


        /// <summary>
        /// Reads rows from the second up to the second to last and takes columns 0 and 1 of each
        /// row. Example: a body of 5 rows yields items from rows 1, 2 and 3. A body of exactly 2
        /// rows returns an empty list, while a null table or a body of 0 or 1 rows returns null.
        /// </summary>
        private List<AmountResultEvaluation>? GetAmounResult(DataToTable data)
        {
            List<AmountResultEvaluation>? result = new List<AmountResultEvaluation>();

            if (data != null && data.Body != null && data.Body.Count > 1)
            {
                for (int i = 1; i < data.Body.Count - 1; i++)
                {
                    var newItem = new AmountResultEvaluation()
                    {
                        ItemAmountRecorded = data.Body[i][0],
                        TestResults = data.Body[i][1],
                    };

                    result.Add(newItem);
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Counts the data types of the source fields chosen for one crosstab role. A field is
        /// chosen when its display name appears in that role's list either bare or in brackets, so
        /// both "Amount" and "[Amount]" match.
        /// </summary>
        private Dictionary<string, int> GetCrossTabFieldTypesInfo(ParsedScriptCrosstab parseScriptModel, TYPEOFCROSSTABFIELD typeOfField)
        {
            var numberOfFieldTypesInfo = new Dictionary<string, int>();
            var fieldTypesInfo = new List<string>();

            if (parseScriptModel != null && parseScriptModel != null)
            {
                // With no source schema the result stays an empty dictionary and no counting
                // happens.
                if (parseScriptModel.SourceTableObject?.Schemas?.Count > 0)
                {
                    foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                    {
                        switch (typeOfField)
                        {
                            case TYPEOFCROSSTABFIELD.VERTICAL:
                                // IsAllFIeld selects every source field for the vertical role
                                // whatever the name list holds.
                                if (parseScriptModel.IsAllFIeld){
                                    fieldTypesInfo.Add(item.Type!);
                                }
                                else if(parseScriptModel.VerticalFieldNames != null && parseScriptModel.VerticalFieldNames.Count > 0)
                                {
                                    if(parseScriptModel.VerticalFieldNames.Contains($"[{item.DisplayName}]") || parseScriptModel.VerticalFieldNames.Contains(item.DisplayName!) ){
                                        fieldTypesInfo.Add(item.Type!);
                                    }
                                }
                                break;
                            // The horizontal role has no select-all flag, so only listed names
                            // count.
                            case TYPEOFCROSSTABFIELD.HORIZONTAL:
                                if(parseScriptModel.HorizontalFieldNames != null && parseScriptModel.HorizontalFieldNames.Count > 0)
                                {
                                    if(parseScriptModel.HorizontalFieldNames.Contains($"[{item.DisplayName}]") || parseScriptModel.HorizontalFieldNames.Contains(item.DisplayName!) ){
                                        fieldTypesInfo.Add(item.Type!);
                                    }
                                }
                                break;
                            case TYPEOFCROSSTABFIELD.SUBTOTAL:
                                if (parseScriptModel.IsAllSubTotalField)
                                {
                                    fieldTypesInfo.Add(item.Type!);
                                }
                                else if (parseScriptModel.SubtotalFieldNames != null && parseScriptModel.SubtotalFieldNames.Count > 0)
                                {
                                    if (parseScriptModel.SubtotalFieldNames.Contains($"[{item.DisplayName}]") || parseScriptModel.SubtotalFieldNames.Contains(item.DisplayName!))
                                    {
                                        fieldTypesInfo.Add(item.Type!);
                                    }
                                }
                                break;
                        }
                    }
                    // Fields matched in several roles are counted separately in each call. A field
                    // appears at most once per call because the loop visits each schema entry
                    // once.
                    numberOfFieldTypesInfo = this.GetNumberOfFieldTypes(fieldTypesInfo);
                }
            }
            return numberOfFieldTypesInfo;
        }

        /// <summary>
        /// Same selection rules as the crosstab helper, applied to the summarize roles. Here the
        /// switch sits outside the schema loop, so a select-all flag adds every schema type in one
        /// step.
        /// </summary>
        private Dictionary<string, int> GetSummarizeFieldTypesInfo(ParsedScriptSummarize parseScriptModel, TYPEOFSUMMARIZEFIELD typeOfField)
        {
            var numberOfFieldTypesInfo = new Dictionary<string, int>();
            var fieldTypesInfo = new List<string>();
            if (parseScriptModel != null && parseScriptModel != null)
            {
                
                if (parseScriptModel.SourceTableObject?.Schemas?.Count > 0)
                {
                    switch (typeOfField)
                    {
                        case TYPEOFSUMMARIZEFIELD.KEY:
                            if (parseScriptModel.IsAllFieldOn)
                            {
                                fieldTypesInfo.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type).ToList());
                            }
                            else if (parseScriptModel.KeyFieldNames != null && parseScriptModel.KeyFieldNames.Count > 0)
                            {
                                foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                                {
                                    if (parseScriptModel.KeyFieldNames.Contains($"[{item.DisplayName}]") || parseScriptModel.KeyFieldNames.Contains(item.DisplayName!))
                                    {
                                        fieldTypesInfo.Add(item.Type!);
                                    }

                                }
                            }
                            break;
                        case TYPEOFSUMMARIZEFIELD.SUB:
                            if (parseScriptModel.IsAllFieldSubTotal)
                            {
                                fieldTypesInfo.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type).ToList());
                            }
                            else if (parseScriptModel.SubFieldNames != null && parseScriptModel.SubFieldNames.Count > 0)
                            {
                                foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                                {
                                    if (parseScriptModel.SubFieldNames.Contains($"[{item.DisplayName}]") || parseScriptModel.SubFieldNames.Contains(item.DisplayName!))
                                    {
                                        fieldTypesInfo.Add(item.Type!);
                                    }

                                }
                            }
                            break;
                        case TYPEOFSUMMARIZEFIELD.OTHER:
                            if (parseScriptModel.IsAllFieldOther)
                            {
                                fieldTypesInfo.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type).ToList());
                            }
                            else if (parseScriptModel.OtherFieldNames != null && parseScriptModel.OtherFieldNames.Count > 0)
                            {
                                foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                                {
                                    if (parseScriptModel.OtherFieldNames.Contains($"[{item.DisplayName}]") || parseScriptModel.OtherFieldNames.Contains(item.DisplayName!))
                                    {
                                        fieldTypesInfo.Add(item.Type!);
                                    }
                                }
                            }
                            break;
                    }
                    numberOfFieldTypesInfo = this.GetNumberOfFieldTypes(fieldTypesInfo);
                }
            }
            return numberOfFieldTypesInfo;
        }


        /// <summary>
        /// Counts the types of the sort output fields: every source field when IsAllFieldsOther is
        /// set, otherwise the fields whose display name, bare or bracketed, is found in
        /// OutputField.
        /// </summary>
        private Dictionary<string, int> GetNumberOtherFieldsInfo(ParsedScriptSort parseScriptModel)
        {
            var numberOfFieldTypesInfo = new Dictionary<string, int>();
            var fieldTypesInfo = new List<string>();
            if (parseScriptModel != null && parseScriptModel != null)
            {
                
                if (parseScriptModel.SourceTableObject?.Schemas?.Count > 0)
                {
                    
                    if (parseScriptModel.IsAllFieldsOther)
                    {
                        fieldTypesInfo.AddRange(parseScriptModel.SourceTableObject.Schemas.Select(e => e.Type).ToList());
                    }
                    else
                    {
                        // A missing OutputField returns the empty dictionary early instead of
                        // counting nothing.
                        if (parseScriptModel.SourceTableObject == null || parseScriptModel.OutputField == null)
                        {
                            return numberOfFieldTypesInfo;
                        }

                        foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                        {
                            if (parseScriptModel.OutputField.Contains($"[{item.DisplayName}]"  ) || parseScriptModel.OutputField.Contains(item.DisplayName!)){
                                fieldTypesInfo.Add(item.Type!);
                            }
                        }
                    }
                    numberOfFieldTypesInfo = this.GetNumberOfFieldTypes(fieldTypesInfo);
                }
            }
            return numberOfFieldTypesInfo;
        }

        /// <summary>
        /// Returns counts of direction-prefixed type keys for one sort direction; isSortAsc
        /// defaults to false, which selects descending. Entries are kept only when they start with
        /// "asc" or "desc" to match the requested direction.
        /// </summary>
        private Dictionary<string, int> GetNumberTargetSortFieldsInfo(ParsedScriptSort parseScriptModel, bool isSortAsc = false)
        {
            var numberTargetSortFields = new Dictionary<string, int>();
            if(parseScriptModel != null)
            {
                
                // When all fields are sorted, each field is tagged "asc_" plus its type. Example:
                // types Char, Numeric, Char give {"asc_Char": 2, "asc_Numeric": 1} for ascending
                // and an empty dictionary for descending.
                if (parseScriptModel.IsAllFieldsSort)
                {
                    var listNumberFieldPerFieldType = new List<string>();
                    
                    if (parseScriptModel?.SourceTableObject?.Schemas?.Count > 0)
                    {
                        foreach (var item in parseScriptModel.SourceTableObject.Schemas)
                        {
                            listNumberFieldPerFieldType.Add($"asc_{item.Type}");
                        }
                        numberTargetSortFields = listNumberFieldPerFieldType
                                                 .Where(e => e.StartsWith(isSortAsc ? "asc" : "desc" ))
                                                 .ToList()
                                                 .GroupBy(s =>  s)
                                                 .ToDictionary(g => g.Key, g => g.Count());
                    }
                }
                else if (parseScriptModel.SortAscOrDescTypeInfo?.Count > 0){
                    // Otherwise the pre-built direction-and-type strings from the parsed script
                    // are grouped, and each distinct string is counted.
                    numberTargetSortFields = parseScriptModel.SortAscOrDescTypeInfo
                                             .Where(e => e.StartsWith(isSortAsc ? "asc" : "desc"))
                                             .ToList()
                                             .GroupBy(s => s)
                                             .ToDictionary(g => g.Key, g => g.Count());
                }
            }
            return numberTargetSortFields;
        }

        /// <summary>
        /// Maps each sort field name to its direction. Sorting on all fields maps every source
        /// display name to "asc". Dictionary.Add throws ArgumentException if a name occurs twice.
        /// </summary>
        private Dictionary<string, string> GetTargetSortFieldsInfo(ParsedScriptSort parseScriptModel)
        {
            var targetSortFields = new Dictionary<string, string>();
            if (parseScriptModel != null)
            {
                
                if (parseScriptModel.IsAllFieldsSort)
                {
                    var sourceTableFieldNames = parseScriptModel?.SourceTableObject?.Schemas?.Select(e => e.DisplayName).ToList();
                    if (sourceTableFieldNames != null && sourceTableFieldNames.Any())
                    {
                        foreach (var item in sourceTableFieldNames)
                        {
                            targetSortFields.Add(item, "asc");
                        }
                    }
                }
                else
                {
                    // The names and directions are paired by position, so both lists must exist
                    // and be the same length. Otherwise the result is empty rather than partly
                    // filled.
                    if (parseScriptModel.TargetSortFields == null || parseScriptModel.SortAscOrDescList == null || parseScriptModel.TargetSortFields.Count != parseScriptModel.SortAscOrDescList.Count)
                    {
                        return targetSortFields;
                    }

                    // Example: fields [A, B] with directions [asc, desc] give {A: asc, B: desc}.
                    for (int i = 0; i < parseScriptModel.TargetSortFields.Count; i++)
                    {
                        targetSortFields.Add(parseScriptModel.TargetSortFields[i], parseScriptModel.SortAscOrDescList[i]);
                    }
                }
            }
            return targetSortFields;
        }
        /// <summary>
        /// Encodes the enabled summarize statistics as codes 1 to 4 in a fixed order, with disabled
        /// options dropped. Example: only IsStdev and IsModeMedq set give [2, 4]. A null model
        /// gives an empty list.
        /// </summary>
        private List<int> GetSummarizeOption(ParsedScriptSummarize parseScriptModel )
        {
            var summarizeOption = new List<int>();
            if (parseScriptModel != null)
            {
                
                summarizeOption.AddRange(new int[] { parseScriptModel.IsStatistics  ? 1 : 0,
                    parseScriptModel.IsStdev ? 2 : 0,
                    parseScriptModel.Cpercent  ? 3 :0, 
                    parseScriptModel.IsModeMedq  ? 4 : 0 }.Where(x => x != 0));
            }

            return summarizeOption;
        }
        /// <summary>
        /// Encodes the append flags the same way, in this order: 1 common fields, 2 Aschar, 3
        /// AllChar, 4 SourceTable. Example: CommonFields and SourceTable set give [1, 4].
        /// </summary>
        private List<int> GetAppendOption(ParsedScriptAppend parseScriptModel)
        {
            var appendOption = new List<int>();
            if(parseScriptModel != null)
            {
                
                appendOption.AddRange(new int[] { parseScriptModel.CommonFields ? 1 : 0, parseScriptModel.Aschar ? 2 : 0, parseScriptModel.AllChar ? 3 : 0, parseScriptModel.SourceTable ? 4 : 0 }.Where(x => x != 0));
            }
            return appendOption;
        }

        /// <summary>
        /// For each requested name, takes the first schema entry whose FieldName matches it bare or
        /// in brackets, then counts the types of those entries. Names with no match are skipped,
        /// and a name listed twice is counted twice. Example: names [A, [B], X] with A and B both
        /// Char give {Char: 2}.
        /// </summary>
        private Dictionary<string, int> GetNumberOfFieldTypesFromFieldNames(List<TableSchema> schemas, List<string> fieldNames)
        {
            if(schemas == null || fieldNames == null || schemas.Count < 1 ||  fieldNames.Count < 1)
            {
                return new Dictionary<string, int>();
            }
            var types = new List<string>();
            foreach (var fieldName in fieldNames)
            {
                var type = schemas.Where(e => $"[{e.FieldName}]" == fieldName || e.FieldName == fieldName).FirstOrDefault();
                if(type != null)
                {
                    types.Add(type.FieldType);
                }
            }

            return GetNumberOfFieldTypes(types);
        }

        /// <summary>
        /// Groups identical type names and counts each group. Example: ["Char", "Numeric", "Char"]
        /// gives {"Char": 2, "Numeric": 1}. A null or empty list gives an empty dictionary.
        /// </summary>
        private Dictionary<string, int> GetNumberOfFieldTypes(List<string>? array)
        {
            var result = new Dictionary<string, int>();
            
           
            if (array != null && array.Count > 0)
            {
                result = array.GroupBy(s => s).ToDictionary(g => g.Key, g => g.Count());
            }
            return result;
        }

        /// <summary>
        /// Describes an output table, or returns null when there is no table or its schema is
        /// empty.
        /// </summary>
        private TargetTableInfo? GetTargetTableInfo(Table? tableObj)
        {
            if(tableObj != null)
            {
                
                if(tableObj.Schemas?.Count > 0)
                {
                    var result = new TargetTableInfo();
                    foreach (var item in tableObj.Schemas)
                    {
                        // The table name is only the file-name part of the table's Name, and it is
                        // the same on every pass of the loop.
                        result.TableName = Path.GetFileName(tableObj.Name) ?? String.Empty;
                        // A null DecimalPointDigits interpolates to an empty string, so FieldPic
                        // is never null.
                        result.FieldsTable.Add(new FieldTable
                        {
                            Name = item.DisplayName ?? String.Empty,
                            DataType = item.Type ?? String.Empty,
                            FieldPic = $"{item.DecimalPointDigits}" ?? String.Empty,
                            FormatField = item.DisplayFormat ?? String.Empty,
                        }) ;
                    }

                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the file names of all output tables, but takes the field descriptions from the
        /// first table only. An empty list returns null. A null first-table schema makes the loop
        /// throw.
        /// </summary>
        private TargetListTableInfo? GetTargetTableGroupExtractInfo(List<Table> tablesObject)
        {
            if (tablesObject.Count > 0)
            {
                var result = new TargetListTableInfo();
                for (int i = 0; i < tablesObject.Count; i++)
                {
                    var tableName = Path.GetFileName(tablesObject[i].Name) ?? String.Empty;
                    result.ListTableOutput.Add(tableName);
                }

                foreach (var item in tablesObject[0].Schemas!)
                {
                    result.FieldsTable.Add(new FieldTable
                    {
                        Name = item.DisplayName ?? String.Empty,
                        DataType = item.Type ?? String.Empty,
                        FieldPic = $"{item.DecimalPointDigits}" ?? String.Empty,
                        FormatField = item.DisplayFormat ?? String.Empty,
                    });
                }
                return result;
            }

            return null;
        }

        /// <summary>
        /// Copies the source schema into log entries, turning each null text value into an empty
        /// string and each computed rule into a condition and value pair. TableName keeps the full
        /// Name, unlike the file name used for target tables. A null table or an empty schema
        /// returns null.
        /// </summary>
        private List<TableSchema>? GetSourceTableInfo(Table? sourceTableObject)
        {
            if (sourceTableObject?.Schemas?.Count > 0)
            {
                var result = new List<TableSchema>();
                foreach (var item in sourceTableObject.Schemas)
                {
                    result.Add(new TableSchema
                    {
                        FieldComputeds = item.Computeds?.Count > 0 ? item.Computeds.Select(s => new UserLogComputed { Condition = s.Condition, Value = s.Value }).ToList() : new List<UserLogComputed>(),
                        FieldDefaultValue = item.DefaultValue ?? string.Empty,
                        FieldFormat = item.DisplayFormat ?? string.Empty,
                        FieldName = item.DisplayName ?? String.Empty,
                        FieldType = item.Type ?? string.Empty,
                        TableName = sourceTableObject.Name ?? String.Empty,
                    });
                }

                return result;
            }

            return null;
        }
    }

}
