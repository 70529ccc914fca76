/*
 * Turns the serialized parse result of an import, extract, join or compile script, plus its
 * optional execution result, into the log entry for that command. Each method deserializes the
 * JSON into the matching parsed-script model, fills source and target table schema info, builds a
 * command-specific parameter object and sets the record counts. Each one mutates and returns the
 * `LogCommandModel` it was given rather than creating a new one. Schema and field-type helpers
 * (`GetSourceTableInfo`, `GetTargetTableInfo`, `GetNumberOfFieldTypes`,
 * `GetNumberOfFieldTypesFromFieldNames`) and the `OUTPUT_COMMAND_TABLE` constant come from other
 * parts of the partial class.
 */
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using TypeOfFileImport = GarbeRa.Services.Constants.TypeOfFileImport;

namespace GarbeRa.Services.Impl;

public partial class ScriptService : IScriptService
{
    /// <summary>
    /// Builds the log entry for a folder import whose parameter shape depends on the base file's
    /// type; `parseScript` must be valid JSON, since `JsonSerializer.Deserialize` throws a
    /// `JsonException` otherwise, while a literal `null` yields a null model that the
    /// null-conditional reads below tolerate.
    /// </summary>
    private LogCommandModel GetLogImportFolderCommand(LogCommandModel command, string parseScript, BaseExecScript? execResult)
    {
        var parsedScript =
            JsonSerializer.Deserialize<ParsedScriptImport>(parseScript);
        var totalFile = 0;
        var totalImported = 0;
        var totalCannotImported = 0;
        var importPath = new List<string>();
        // Leaves the command untouched when there is neither a base file nor any target schema, so
        // nothing in that case changes its table info, parameters, counts or output.
        if(string.IsNullOrEmpty(parsedScript?.BaseFile) && !(execResult?.ParsedModel?.Table?.Schemas?.Count > 0)) return command;
       
        // The file type comes only from the base file name, even when the early return was skipped
        // only because schemas existed.
        var fileTypeMapping = _importServices.GetTypeOfFileImport(parsedScript?.BaseFile);
        if (parsedScript != null)
        {
            // A fresh target table replaces any earlier one, so the field list always starts empty
            // before the schemas are copied in.
            command.TargetTableInfo = new TargetTableInfo
            {
                TableName = parsedScript?.TableObject?.Name ?? string.Empty,
                FieldsTable = new List<FieldTable>()
            };
            if (execResult?.ParsedModel?.Table?.Schemas?.Count > 0)
            {
                foreach (var schema in execResult.ParsedModel.Table.Schemas)
                {
                    // `FieldPic` holds the decimal digits as text, with "0" standing in when the
                    // schema gives no digit count.
                    command.TargetTableInfo.FieldsTable.Add(new FieldTable
                    {
                        DataType = schema.Type ?? string.Empty,
                        FieldPic = schema.DecimalPointDigits != null ? schema.DecimalPointDigits.ToString() ?? string.Empty : "0",
                        FormatField = schema.DisplayFormat ?? string.Empty,
                        Name = schema.DisplayName ?? string.Empty
                    });
                }
            }

            // Each `ModelData` item is one file, stored as text with a "$$" separator whose second
            // segment is its status, e.g. "a.xlsx$$OK" counts as imported and "b.xlsx$$NG" as not;
            // the full string, status included, goes into `importPath`.
            if (execResult?.ModelData?.Count > 0)
            {
                totalFile = execResult.ModelData.Count;
                foreach (var item in execResult.ModelData!)
                {
                    importPath.Add(item.ToString() ?? string.Empty);
                    if (item.ToString()!.Split("$$")[1] == "OK")
                    {
                        totalImported++;
                    }
                    else
                    {
                        totalCannotImported++;
                    }
                }
            }
        }

        // The three branches share folder, base file, start line, header flag, field types and
        // file counts, and differ only in the format-specific settings: sheet name for Excel, and
        // encoding, delimiter and quote character for CSV.
        switch (fileTypeMapping)
        {
            case TypeOfFileImport.EXCEL:
                command.ParameterCommand = new ImportExcelFolderParameterCommand
                {
                    SourceFolderName = parsedScript?.FolderSource ?? null,
                    IsUseSubFolder = parsedScript?.Subfolder,
                    BaseFileName = parsedScript?.BaseFile ?? string.Empty,
                    WorksheetName = parsedScript?.SheetName ?? string.Empty,
                    ImportStartLine = parsedScript?.Startline ?? 0,
                    IsFirstLineToHeader = parsedScript?.Keeptitle ?? false,
                    TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.IsAllFields == true
                        ? command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList()
                        : parsedScript?.AllFieldsOnType),
                    TotalFileCount = totalFile,
                    ImportedFileCount = totalImported,
                    CannotImportFileCount = totalCannotImported,
                    ImportFilePaths = importPath
                };
                break;
            case TypeOfFileImport.CSV:
                command.ParameterCommand = new ImportCsvFolderParameterCommand
                {
                    SourceFolderName = parsedScript?.FolderSource ?? null,
                    IsUseSubFolder = parsedScript?.Subfolder,
                    BaseFileName = parsedScript?.BaseFile ?? string.Empty,
                    Encode = parsedScript?.Encode ?? string.Empty,
                    DelimiterCharacter = parsedScript?.Separator ?? string.Empty,
                    QuotationMarks = parsedScript?.Quotechar ?? string.Empty,
                    ImportStartLine = parsedScript?.Startline ?? 0,
                    IsFirstLineToHeader = parsedScript?.Keeptitle ?? false,
                    TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.IsAllFields == true ?command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList(): parsedScript?.AllFieldsOnType),
                    TotalFileCount = totalFile,
                    ImportedFileCount = totalImported,
                    CannotImportFileCount = totalCannotImported,
                    ImportFilePaths = importPath
                };
                break;
            // Any type other than Excel or CSV is logged with the email folder parameter shape.
            default:
                command.ParameterCommand = new ImportEmailFolderParameterCommand
                {
                    SourceFolderName = parsedScript?.FolderSource ?? null,
                    IsUseSubFolder = parsedScript?.Subfolder,
                    BaseFileName = parsedScript?.BaseFile ?? string.Empty,
                    ImportStartLine = parsedScript?.Startline ?? 0,
                    IsFirstLineToHeader = parsedScript?.Keeptitle ?? false,
                    TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.IsAllFields == true ?command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList(): parsedScript?.AllFieldsOnType),
                    TotalFileCount = totalFile,
                    ImportedFileCount = totalImported,
                    CannotImportFileCount = totalCannotImported,
                    ImportFilePaths = importPath
                };
                break;
        }

        // The row count is copied as is here; the extract and join paths below instead report 0
        // for a count of 1.
        command.CountRecordOutput = execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }

    /// <summary>
    /// Logs a template import, which can write to several target tables, so table info goes into
    /// `TargetTablesInfo` as a list instead of the single `TargetTableInfo`.
    /// </summary>
    private LogCommandModel GetLogTemplateImportCommand(LogCommandModel command, string parseScript, BaseExecScript? execResult)
    {
        var parsedScript =
            JsonSerializer.Deserialize<ParsedScriptImport>(parseScript);
        var totalFile = 0;
        var totalImported = 0;
        var totalCannotImported = 0;
        var importPath = new List<string>();
        // Returns the command unchanged when there is no template path and the execution result
        // lists no tables.
        if(string.IsNullOrEmpty(parsedScript?.ParsedModel?.TemplatePath) && !(execResult?.ParsedModel?.Tables?.Count > 0)) return command;
       
        // The type is fixed to Excel here rather than looked up from a file name, so the switch
        // below always takes its Excel branch.
        var fileTypeMapping = TypeOfFileImport.EXCEL;
        if (parsedScript != null)
        {
            var tableInfo = new TargetTablesInfo();
            tableInfo.TablesInfor = new List<TargetTableInfo>();
            if (execResult?.ParsedModel?.Tables?.Count > 0)
            {
                foreach (var table in execResult?.ParsedModel?.Tables)
                {
                    var infor = new TargetTableInfo
                    {
                        TableName = table?.Name ?? string.Empty
                    };
                   // Copies each schema column of this table with the same mapping as the folder
                   // import, including the "0" fallback for missing decimal digits.
                   foreach (var schema in table.Schemas)
                    {
                        infor.FieldsTable.Add(new FieldTable
                        {
                            DataType = schema.Type ?? string.Empty,
                            FieldPic = schema.DecimalPointDigits != null ? schema.DecimalPointDigits.ToString() ?? string.Empty : "0",
                            FormatField = schema.DisplayFormat ?? string.Empty,
                            Name = schema.DisplayName ?? string.Empty
                        });
                    } 
                   tableInfo.TablesInfor.Add(infor);
                }
            }
            // Assigned even when no tables were found, so a parsed script always leaves an empty
            // `TablesInfor` list rather than null.
            command.TargetTablesInfo = tableInfo;
            if (execResult?.ModelData?.Count > 0)
            {
                totalFile = execResult.ModelData.Count;
                foreach (var item in execResult.ModelData!)
                {
                    importPath.Add(item.ToString() ?? string.Empty);
                    if (item.ToString()!.Split("$$")[1] == "OK")
                    {
                        totalImported++;
                    }
                    else
                    {
                        totalCannotImported++;
                    }
                }
            }
        }

        // With all fields chosen, the field types are flattened across every target table in table
        // order, e.g. tables of 2 and 3 columns give a 5-item type list.
        switch (fileTypeMapping)
        {
            case TypeOfFileImport.EXCEL:
                command.ParameterCommand = new ImportExcelFolderParameterCommand
                {
                    SourceFolderName = parsedScript?.FolderSource ?? null,
                    IsUseSubFolder = parsedScript?.Subfolder,
                    BaseFileName = parsedScript?.BaseFile ?? string.Empty,
                    WorksheetName = parsedScript?.SheetName ?? string.Empty,
                    ImportStartLine = parsedScript?.Startline ?? 0,
                    IsFirstLineToHeader = parsedScript?.Keeptitle ?? false,
                    TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.IsAllFields == true
                        ? command.TargetTablesInfo?.TablesInfor.SelectMany(t => t.FieldsTable).Select(e => e.DataType).ToList()
                        : parsedScript?.AllFieldsOnType),
                    TotalFileCount = totalFile,
                    ImportedFileCount = totalImported,
                    CannotImportFileCount = totalCannotImported,
                    ImportFilePaths = importPath
                };
                break;
            // This branch reads field types from the single `TargetTableInfo`, which this method
            // does not set.
            default:
                command.ParameterCommand = new ImportCsvFolderParameterCommand
                {
                    SourceFolderName = parsedScript?.FolderSource ?? null,
                    IsUseSubFolder = parsedScript?.Subfolder,
                    BaseFileName = parsedScript?.BaseFile ?? string.Empty,
                    Encode = parsedScript?.Encode ?? string.Empty,
                    DelimiterCharacter = parsedScript?.Separator ?? string.Empty,
                    QuotationMarks = parsedScript?.Quotechar ?? string.Empty,
                    ImportStartLine = parsedScript?.Startline ?? 0,
                    IsFirstLineToHeader = parsedScript?.Keeptitle ?? false,
                    TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.IsAllFields == true ?command.TargetTableInfo?.FieldsTable.Select(e => e.DataType).ToList(): parsedScript?.AllFieldsOnType),
                    TotalFileCount = totalFile,
                    ImportedFileCount = totalImported,
                    CannotImportFileCount = totalCannotImported,
                    ImportFilePaths = importPath
                };
                break;
        }

        // Counts and output tag are set the same way as in the folder import, whichever branch
        // ran.
        command.CountRecordOutput = execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }
    
    /// <summary>
    /// Logs an extract, taking source schema from the parsed script and target schema from the
    /// execution result's table object.
    /// </summary>
    private LogCommandModel GetLogExtractCommand(LogCommandModel command, string parseScript, BaseExecScript? execResult)
    {
        var parsedScript =
            JsonSerializer.Deserialize<ParsedScriptExtract>(parseScript);
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        
        
        // Extract fields come from the script when given, else from the target table's display
        // names, else an empty list; the filter flag and condition are both keyed on a non-empty
        // `FilterCondition`.
        command.ParameterCommand = new ExtractParameterCommand
        {
            ExtractFields = parsedScript?.ExtractFields ?? (execResult?.TableObj?.Schemas?.Count > 0 ? (execResult?.TableObj?.Schemas).Select(s => s.DisplayName).ToList() : new List<string>()),
            IsUseIfFilter = !string.IsNullOrEmpty(parsedScript?.FilterCondition),
            IfCondition = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript.FilterCondition,
            TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.AllFieldsOnType)
        };
        // Without a filter, the handled count equals the output count, with 1 reported as 0 (1
        // gives 0, 5 gives 5); with a filter, it is the pre-filter row count recorded in the
        // parsed script.
        command.CountRecordHandle = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount: parsedScript?.RowCountBeforeFilter;
        // Uses the same 1-to-0 mapping, so an unfiltered extract logs matching handled and output
        // counts.
        command.CountRecordOutput = execResult?.RowCount == 1 ? 0 : execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }

    /// <summary>
    /// Logs a join between a primary and a secondary source table, resolving "all fields" and "all
    /// keys" flags into explicit field name lists.
    /// </summary>
    private LogCommandModel GetLogJoinCommand(LogCommandModel command, string parseScript, BaseExecScript? execResult)
    {
        var parsedScript =
            JsonSerializer.Deserialize<ParsedScriptJoin>(parseScript);
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        command.SourceSecondTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceSecondaryTableObject);
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        
        // An "all" flag only expands to every source field when that source schema has at least
        // one field; otherwise the explicit list from the script is used, or an empty list when it
        // is absent.
        var primaryFields = parsedScript?.AllPOutputFields == true && command.SourceTableSchemaInfo?.Count > 0
            ? command.SourceTableSchemaInfo!.Select(e => e.FieldName).ToList()
            : parsedScript?.PrimaryExportFields ?? new List<string>();

        // Same rule for the secondary table; these resolved lists feed both the parameter fields
        // and the per-field type counts below.
        var secondaryFields =  parsedScript?.AllSOutputFields == true && command.SourceSecondTableSchemaInfo?.Count > 0
            ? command.SourceSecondTableSchemaInfo?.Select(e => e.FieldName).ToList()
            : parsedScript?.SecondaryExportFields ?? new List<string>();
        
        // Key field lists follow the same all-or-explicit rule as the output fields, with
        // `AllPkey` and `AllSkey` checked against the primary and secondary schemas respectively.
        command.ParameterCommand = new JoinParameterCommand
        {
            JoinType = parsedScript?.JoinPattern ?? string.Empty,
            KeyOfPrimaryFieldName = parsedScript?.AllPkey == true && command.SourceTableSchemaInfo?.Count > 0
                ? command.SourceTableSchemaInfo!.Select(e => e.FieldName).ToList()
                : parsedScript?.Pkey ?? new List<string>(),
            KeyOfSecondaryFieldName =  parsedScript?.AllSkey == true && command.SourceSecondTableSchemaInfo?.Count > 0
                ? command.SourceSecondTableSchemaInfo?.Select(e => e.FieldName).ToList()
                : parsedScript?.Skey ?? new List<string>(),
            TargetPrimaryFields = primaryFields,
            TargetSecondaryFields = secondaryFields,
            IsUseIfFilter = !string.IsNullOrEmpty(parsedScript?.FilterCondition),
            IfCondition = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript.FilterCondition,
            TargetFieldsInfo = GetNumberOfFieldTypes(parsedScript?.KeyFieldsOnType),
            TargetPrimaryFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, primaryFields!),
            TargetSecondaryFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceSecondTableSchemaInfo, secondaryFields!),
        };
       
        // Handled count follows the extract rule: output rows without a filter (1 shown as 0),
        // pre-filter rows of the primary table with one.
        command.CountRecordHandle = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount: parsedScript?.RowCountBeforeFilter;
        // Without a filter, the secondary table's handled count is the same output row count as
        // the primary's; only a filter brings in its own pre-filter count.
        command.CountSecondaryTableRecordHandle = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount: parsedScript?.RowCountSecondaryTableBeforeFilter;
        command.CountRecordOutput = execResult?.RowCount == 1 ? 0 : execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }
    
    /// <summary>
    /// Logs a compile over a primary and a secondary table, saving to the path of the resulting
    /// table object.
    /// </summary>
    private LogCommandModel GetLogCompileCommand(LogCommandModel command, string parseScript, BaseExecScript? execResult)
    {
        var parsedScript =
            JsonSerializer.Deserialize<ParsedScriptCompile>(parseScript);
        command.SourceTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceTableObject);
        command.SourceSecondTableSchemaInfo = GetSourceTableInfo(parsedScript?.SourceSecondaryTableObject);
        command.TargetTableInfo = GetTargetTableInfo(execResult?.TableObj);
        
        // `PAllFields` and `SAllFields` expand to the full source field lists only when those
        // schemas are non-empty, as in the join path.
        var primaryFields = parsedScript?.PAllFields == true && command.SourceTableSchemaInfo?.Count > 0
            ? command.SourceTableSchemaInfo!.Select(e => e.FieldName).ToList()
            : parsedScript?.PFields ?? new List<string>();
        
        var secondaryFields =  parsedScript?.SAllFields == true && command.SourceSecondTableSchemaInfo?.Count > 0
            ? command.SourceSecondTableSchemaInfo?.Select(e => e.FieldName).ToList()
            : parsedScript?.SFields ?? new List<string>();
        
        // Here `IsUseIfFilter` is true or null, never false, whereas the extract and join entries
        // set false when there is no filter.
        command.ParameterCommand = new CompileParameterCommand
        {
            SavePath = execResult?.TableObj?.FileFullPath ?? string.Empty,
            IsUseIfFilter = !string.IsNullOrEmpty(parsedScript?.FilterCondition) ? true : null,
            IfCondition = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? null : parsedScript.FilterCondition,
            KeyOfPrimaryFieldName = primaryFields,
            KeyOfSecondaryFieldName = secondaryFields,
            TargetFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceTableSchemaInfo, primaryFields),
            TargetSecondaryFieldsInfo = GetNumberOfFieldTypesFromFieldNames(command.SourceSecondTableSchemaInfo, secondaryFields),
        };
       
        // Handled counts use the same filter rule and 1-to-0 mapping as the join entry.
        command.CountRecordHandle = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount: parsedScript?.RowCountBeforeFilter;
        command.CountSecondaryTableRecordHandle = string.IsNullOrEmpty(parsedScript?.FilterCondition) ? execResult?.RowCount == 1 ? 0 : execResult?.RowCount: parsedScript?.RowCountSecondaryTableBeforeFilter;
        // The output count only maps 0 to 0, so any other value, 1 included, is logged unchanged,
        // unlike the extract and join entries.
        command.CountRecordOutput = execResult?.RowCount == 0 ? 0 : execResult?.RowCount;
        command.Output = OUTPUT_COMMAND_TABLE;
        return command;
    }
}
