/*
 * Defines the shapes that System.Text.Json binds to when script commands and their results travel
 * as JSON. Each property is tied to a snake_case key through JsonPropertyName. ParsedModel is one
 * broad model that holds fields for many commands at once. The ParsedScript classes derive from
 * BaseParsedScript and add command-specific keys, for example for join, sort, import or export.
 * BaseExecScript and its subclasses carry a run's result: the ParsedModel behind it, row counts,
 * target schema and preview data. Nested types such as TableObjectExec, FieldTable, TableSchema
 * and UserLogComputed describe the tables, fields and computed-field rules these models refer to.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// Flat model that holds options for many commands at once; a given JSON object fills only the keys
/// it contains, and the rest stay null, false or their initializer. Several keys here also appear
/// in the command-specific classes below, such as "on", "subtotal" and "cut_off_day", so renaming a
/// key here does not change those classes.
/// </summary>
public class ParsedModel
{
    [JsonPropertyName("command")]
    public string? Command { get; set; }

    /// <summary>
    /// Both "command" and "cmd" are read, each into its own property; neither falls back to the
    /// other here.
    /// </summary>
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; }

    [JsonPropertyName("sheet_name")]
    public string? SheetName { get; set; }

    /// <summary>
    /// Table and Tables hold TableModel entries, while TableObject and TablesObject hold
    /// TableObjectExec entries; the JSON may fill either pair independently of the other.
    /// </summary>
    [JsonPropertyName("table")]
    public TableModel? Table { get; set; }

    [JsonPropertyName("tables")]
    public List<TableModel>? Tables { get; set; }

    [JsonPropertyName("hdf5_name")]
    public string? Hdf5Name { get; set; }

    [JsonPropertyName("open_mode")]
    public string? OpenMode { get; set; }

    /// <summary>
    /// Bool flags become false when their key is absent, so afterwards a missing flag cannot be
    /// told apart from an explicit false.
    /// </summary>
    [JsonPropertyName("to_screen")]
    public bool ToScreen { get; set; }

    [JsonPropertyName("keeptitle")]
    public bool KeepTitle { get; set; }

    [JsonPropertyName("table_object")]
    public TableObjectExec? TableObject { get; set; }

    [JsonPropertyName("tables_object")]
    public List<TableObjectExec>? TablesObject { get; set; }

    [JsonPropertyName("second_table")]
    public TableModel? SecondTable { get; set; }

    [JsonPropertyName("second_table_object")]
    public TableObjectExec? SecondTableObject { get; set; }

    [JsonPropertyName("insert_fields_index")]
    public List<int>? InsertFieldsIndex { get; set; }

    [JsonPropertyName("on")]
    public List<string>? On { get; set; }

    [JsonPropertyName("subtotal")]
    public List<string>? Subtotal { get; set; }

    [JsonPropertyName("field_type")]
    public string? FieldType { get; set; }

    /// <summary>
    /// Named Format in code but bound to the "display_format" key.
    /// </summary>
    [JsonPropertyName("display_format")]
    public string? Format { get; set; }

    /// <summary>
    /// Starts as an empty string, so it stays non-null when "if_stmt" is absent from the JSON.
    /// </summary>
    [JsonPropertyName("if_stmt")]
    public string FilterCondition { get; set; } = string.Empty;

    [JsonPropertyName("conditions_if")]
    public List<string>? CountConditions { get; set; }

    [JsonPropertyName("key_statistics")]
    public List<string>? KeyStatistics { get; set; }

    [JsonPropertyName("is_statistics")]
    public bool IsStatistics { get; set; }

    [JsonPropertyName("on_stmt")]
    public List<string>? OnFields { get; set; }

    /// <summary>
    /// Cut-off day, confidence, sample size and the related values are kept as strings. Under
    /// default serializer options, a JSON number for these keys fails to deserialize, so they must
    /// arrive quoted and be parsed by the consumer.
    /// </summary>
    [JsonPropertyName("cut_off_day")]
    public string? CutOffDayAge { get; set; }

    [JsonPropertyName("confidence")]
    public string? Confidence { get; set; }

    [JsonPropertyName("permissible")]
    public string? Permissible { get; set; }

    [JsonPropertyName("prediction")]
    public string? Prediction { get; set; }

    [JsonPropertyName("population")]
    public string? Population { get; set; }

    [JsonPropertyName("type_record")]
    public bool TypeRecord { get; set; }

    [JsonPropertyName("error_limit")]
    public List<string>? ErrorLimit { get; set; }

    [JsonPropertyName("sample_size")]
    public string? SampleSize { get; set; }

    [JsonPropertyName("sample_type")]
    public string? SampleType { get; set; }

    [JsonPropertyName("error_limit_sample_size")]
    public string? ErrorLimitSampleSize { get; set; }

    [JsonPropertyName("template_file")]
    public string? TemplatePath { get; set; }

    /// <summary>
    /// OutputDir binds to "output_path" and TemplatePath to "template_file"; the code names and the
    /// JSON keys differ, so trace the JSON by key.
    /// </summary>
    [JsonPropertyName("output_path")]
    public string? OutputDir { get; set; }

    [JsonPropertyName("chart_path")]
    public string? ChartPath { get; set; }

    [JsonPropertyName("export_type")]
    public string? ExportType { get; set; }

    [JsonPropertyName("tab_names")]
    public List<string>? TabNames { get; set; }

    // Reference Table

    [JsonPropertyName("is_reference_table")]
    public bool IsReferenceTable { get; set; }

    /// <summary>
    /// Starts as an empty string rather than null when "reference_project_name" is absent.
    /// </summary>
    [JsonPropertyName("reference_project_name")]
    public string? ReferenceProjectName { get; set; } = "";
}

/// <summary>
/// One table reference inside a command. TableName is read from the "value" key and Name from the
/// "name" key, so the two can hold different strings.
/// </summary>
public class TableObjectExec
{
    [JsonPropertyName("value")]
    public string? TableName { get; set; }

    /// <summary>
    /// The key begins with an underscore and must be sent exactly that way to bind.
    /// </summary>
    [JsonPropertyName("_table_home")]
    public string? TableHome { get; set; }

    [JsonPropertyName("file_full_path")]
    public string? FileFullPath { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    [JsonPropertyName("schema_list")]
    public List<Schema>? Schemas { get; set; }
}

/// <summary>
/// Result of running a command. It echoes the ParsedModel, returns rows in ModelData and reports
/// RowCount alongside RowCountBeforeFilter and TotalRecordInput.
/// </summary>
public class BaseExecScript
{
    [JsonPropertyName("parsed_model")]
    public ParsedModel? ParsedModel { get; set; }

    /// <summary>
    /// System.Text.Json deserializes object-typed elements as JsonElement values, so consumers must
    /// read them as JSON rather than cast them to concrete types.
    /// </summary>
    [JsonPropertyName("model_data")]
    public List<object?>? ModelData { get; set; }

    [JsonPropertyName("row_count")]
    public long RowCount { get; set; }

    /// <summary>
    /// A nullable bool: null means the key was absent or null, which stays distinct from an
    /// explicit false.
    /// </summary>
    [JsonPropertyName("is_beyond_limit")]
    public bool? isBeyondLimit { get; set; }

    [JsonPropertyName("row_count_before_filter")]
    public long RowCountBeforeFilter { get; set; }

    [JsonPropertyName("data_table")]
    public ListTableResModel? TableDetails { get; set; }

    [JsonPropertyName("target_schema")]
    public Schema? TargetSchema { get; set; }

    [JsonPropertyName("hdf5_path")]
    public string? Hdf5Path { get; set; }

    [JsonPropertyName("table_obj")]
    public Table? TableObj { get; set; }

    [JsonPropertyName("data_to_table")]
    public DataToTable? DataToTable { get; set; }

    [JsonPropertyName("data_to_preview")]
    public object? DataToPreview { get; set; }

    /// <summary>
    /// The primary and secondary row counts are int, while RowCount and TotalRecordInput are long,
    /// so only the latter hold counts above int's range.
    /// </summary>
    [JsonPropertyName("row_primary_table")]
    public int PrimaryTableRows { get; set; }

    [JsonPropertyName("row_secondary_table")]
    public int SecondaryTableRows { get; set; }

    [JsonPropertyName("old_column_names")]
    public List<string>? OldColumnNames { get; set; }

    [JsonPropertyName("total_record_input")]
    public long TotalRecordInput { get; set; }
}


/// <summary>
/// Append options; TableObjectAppend is bound to the "to_file" key rather than to a name like its
/// own.
/// </summary>
public class ParsedScriptAppend : BaseParsedScript
{
    [JsonPropertyName("table_id")]
    public int? TableId { get; set; }

    [JsonPropertyName("table_name_list")]
    public List<string>? TableNameList { get; set; }

    [JsonPropertyName("to_file")]
    public TableObjectExec? TableObjectAppend { get; set; }

    [JsonPropertyName("common_fields")]
    public bool CommonFields { get; set; }

    /// <summary>
    /// Aschar ("as_char") and AllChar ("all_char") are separate flags read from different keys.
    /// </summary>
    [JsonPropertyName("as_char")]
    public bool Aschar { get; set; }

    [JsonPropertyName("all_char")]
    public bool AllChar { get; set; }

    [JsonPropertyName("source_table")]
    public bool SourceTable { get; set; }
}

/// <summary>
/// Join options; OpenMode is declared here as well as on ParsedModel, and each class reads its own
/// copy of "open_mode".
/// </summary>
public class ParsedScriptJoin : BaseParsedScript
{
    [JsonPropertyName("open_mode")]
    public string? OpenMode { get; set; }

    [JsonPropertyName("pkey")]
    public List<string>? Pkey { get; set; }

    [JsonPropertyName("skey")]
    public List<string>? Skey { get; set; }

    [JsonPropertyName("all_pkey")]
    public bool AllPkey { get; set; }

    [JsonPropertyName("all_skey")]
    public bool AllSkey { get; set; }

    [JsonPropertyName("all_poutput")]
    public bool AllPOutputFields { get; set; }

    [JsonPropertyName("all_soutput")]
    public bool AllSOutputFields { get; set; }

    [JsonPropertyName("join_pattern")]
    public string? JoinPattern { get; set; }

    [JsonPropertyName("key_fields_on_type")]
    public List<string>? KeyFieldsOnType { get; set; }

    [JsonPropertyName("fields_on_type")]
    public List<string>? FieldsOnType { get; set; }

    [JsonPropertyName("s_fields_on_type")]
    public List<string>? SubFieldsOnType { get; set; }

    /// <summary>
    /// Bound to the plain "fields" and "s_fields" keys. ParsedScriptCompile reads "p_fields" for
    /// its primary list and also reads "s_fields".
    /// </summary>
    [JsonPropertyName("fields")]
    public List<string>? PrimaryExportFields { get; set; }

    [JsonPropertyName("s_fields")]
    public List<string>? SecondaryExportFields { get; set; }
}

public class ParsedScriptCompile : BaseParsedScript
{
    [JsonPropertyName("p_fields")]
    public List<string>? PFields { get; set; }

    [JsonPropertyName("s_fields")]
    public List<string>? SFields { get; set; }

    [JsonPropertyName("p_all_fields")]
    public bool PAllFields { get; set; }

    [JsonPropertyName("s_all_fields")]
    public bool SAllFields { get; set; }

}

public class ParsedScriptImport : BaseParsedScript
{
    [JsonPropertyName("all_fields_on_type")]
    public List<string>? AllFieldsOnType { get; set; }

    /// <summary>
    /// Nullable, so an absent "startline" stays null instead of becoming zero.
    /// </summary>
    [JsonPropertyName("startline")]
    public int? Startline { get; set; }

    [JsonPropertyName("keeptitle")]
    public bool Keeptitle { get; set; }

    [JsonPropertyName("encode")]
    public string? Encode { get; set; }

    [JsonPropertyName("quotechar")]
    public string? Quotechar { get; set; }

    [JsonPropertyName("separator")]
    public string? Separator { get; set; }

    /// <summary>
    /// This key is "sheetname" with no underscore, unlike ParsedModel's "sheet_name". SheetName and
    /// Password both start as empty strings.
    /// </summary>
    [JsonPropertyName("sheetname")]
    public string SheetName { get; set; } = string.Empty;

    [JsonPropertyName("password")]
    public string Password { get; set; } = string.Empty;

    // from record_layout.tej
    [JsonPropertyName("base_file")]
    public string? BaseFile { get; set; }

    [JsonPropertyName("subfolder")]
    public bool Subfolder { get; set; }

    /// <summary>
    /// Each FieldTable entry carries a field's name, datatype, picture and display format.
    /// </summary>
    [JsonPropertyName("fields")]
    public List<FieldTable>? Fields { get; set; }

    [JsonPropertyName("allchar")]
    public bool IsAllChar { get; set; }

    [JsonPropertyName("all_fields")]
    public bool IsAllFields { get; set; }

    // JSON command
    [JsonPropertyName("folder_source")]
    public string? FolderSource { get; set; }

}

/// <summary>
/// One field definition. Every property starts as an empty string, so an absent key yields ""
/// rather than null.
/// </summary>
public class FieldTable
{
    [JsonPropertyName("name")]
    public string Name { get; set; } = string.Empty;

    [JsonPropertyName("datatype")]
    public string DataType { get; set; } = string.Empty;

    [JsonPropertyName("field_pic")]
    public string FieldPic { get; set; } = string.Empty;

    /// <summary>
    /// FormatField binds to "field_display_format".
    /// </summary>
    [JsonPropertyName("field_display_format")]
    public string FormatField { get; set; } = string.Empty;
}

/// <summary>
/// Uses the same keys as ParsedScriptExport, except that "separator" is read into a property named
/// SheetName and there is no "sheet_name" key.
/// </summary>
public class ParsedScriptFolderExport : BaseParsedScript
{
    [JsonPropertyName("export_type")]
    public string? ExportType { get; set; }

    [JsonPropertyName("export_path")]
    public string? ExportPath { get; set; }

    [JsonPropertyName("all_fields_on_type")]
    public List<string>? AllFieldsOnType { get; set; }

    [JsonPropertyName("qualifier")]
    public string? QuotationMarks { get; set; } // use in CSV

    /// <summary>
    /// Receives the "separator" value, which ParsedScriptExport reads into DelimiterCharacter.
    /// </summary>
    [JsonPropertyName("separator")]
    public string? SheetName { get; set; } // use in CSV

    [JsonPropertyName("script_names")]
    public List<string>? ExportFieldNames { get; set; }

    [JsonPropertyName("all_fields_on")]
    public bool IsAllFieldOn { get; set; }

    [JsonPropertyName("full_path_export")]
    public string? FullPathExport { get; set; } // data out
}

/// <summary>
/// Export options whose keys mirror ParsedScriptFolderExport, plus a separate "sheet_name" key.
/// </summary>
public class ParsedScriptExport : BaseParsedScript
{
    [JsonPropertyName("export_type")]
    public string? ExportType { get; set; }

    [JsonPropertyName("export_path")]
    public string? ExportPath { get; set; }

    [JsonPropertyName("all_fields_on_type")]
    public List<string>? AllFieldsOnType { get; set; }

    [JsonPropertyName("qualifier")]
    public string? QuotationMarks { get; set; } // use in CSV

    [JsonPropertyName("separator")]
    public string? DelimiterCharacter { get; set; } // use in CSV

    [JsonPropertyName("sheet_name")]
    public string? SheetName { get; set; } // use in Excel

    [JsonPropertyName("script_names")]
    public List<string>? ExportFieldNames { get; set; }

    [JsonPropertyName("all_fields_on")]
    public bool IsAllFieldOn { get; set; }

    [JsonPropertyName("full_path_export")]
    public string? FullPathExport { get; set; } // data out
}


/// <summary>
/// "on", "subtotal" and "other" are the same keys that ParsedScriptGroupSum reads. IsModeMedq binds
/// to "modmedq".
/// </summary>
public class ParsedScriptSummarize : BaseParsedScript
{
    [JsonPropertyName("on")]
    public List<string>? KeyFieldNames { get; set; }

    [JsonPropertyName("subtotal")]
    public List<string>? SubFieldNames { get; set; }

    [JsonPropertyName("other")]
    public List<string>? OtherFieldNames { get; set; }

    [JsonPropertyName("statistics")]
    public bool IsStatistics { get; set; }

    [JsonPropertyName("stdev")]
    public bool IsStdev { get; set; }

    [JsonPropertyName("modmedq")]
    public bool IsModeMedq { get; set; }

    [JsonPropertyName("cpercent")]
    public bool Cpercent { get; set; }

    [JsonPropertyName("all_fields_on_type")]
    public List<string>? KeyFieldTypes { get; set; }

    [JsonPropertyName("all_fields_on")]
    public bool IsAllFieldOn { get; set; }

    [JsonPropertyName("all_fields_subtotal")]
    public bool IsAllFieldSubTotal { get; set; }

    [JsonPropertyName("all_fields_other")]
    public bool IsAllFieldOther { get; set; }
}

/// <summary>
/// TargetSortFields and SortAscOrDescList are separate lists. Nothing here checks that their
/// lengths match, so any index pairing between them is up to the consumer.
/// </summary>
public class ParsedScriptSort : BaseParsedScript
{

    [JsonPropertyName("key_field")]
    public List<string>? TargetSortFields { get; set; }

    [JsonPropertyName("asc_or_desc")]
    public List<string>? SortAscOrDescList { get; set; }

    /// <summary>
    /// Read from "all_key_fields_on_type", not from a sort-direction key.
    /// </summary>
    [JsonPropertyName("all_key_fields_on_type")]
    public List<string>? SortAscOrDescTypeInfo { get; set; }

    [JsonPropertyName("all_fields_other")]
    public bool IsAllFieldsOther { get; set; }

    [JsonPropertyName("all_fields_sort")]
    public bool IsAllFieldsSort { get; set; }

    [JsonPropertyName("output_field")]
    public List<string>? OutputField { get; set; }

}

/// <summary>
/// Carries a single Schema, read from "target_field", for the field being defined.
/// </summary>
public class ParsedScriptDefineField: BaseParsedScript
{
    [JsonPropertyName("target_field")]
    public Schema? TargetSchema { get; set; }

}

/// <summary>
/// HorizontalFieldNames reads "row_field", VerticalFieldNames reads "col_field", and IsAllFIeld
/// reads "all_fields_row".
/// </summary>
public class ParsedScriptCrosstab : BaseParsedScript
{

    [JsonPropertyName("open")]
    public bool Open { get; set; }

    [JsonPropertyName("all_fields_vertical_type")]
    public List<string>? AllFieldsVerticalType { get; set; }

    [JsonPropertyName("field_horizontal_type")]
    public List<string>? FieldHorizontalType { get; set; }

    [JsonPropertyName("row_field")]
    public List<string>? HorizontalFieldNames { get; set; }

    [JsonPropertyName("col_field")]
    public List<string>? VerticalFieldNames { get; set; }

    [JsonPropertyName("subtotal_field")]
    public List<string>? SubtotalFieldNames { get; set; }

    [JsonPropertyName("all_fields_row")]
    public bool IsAllFIeld { get; set; }

    [JsonPropertyName("all_fields_subtotal")]
    public bool IsAllSubTotalField { get; set; }
}

public class ParsedScriptAge : BaseParsedScript
{
    [JsonPropertyName("open")]
    public bool Open { get; set; }

    /// <summary>
    /// Kept as a string from "cut_off_day", the same key that ParsedModel reads into CutOffDayAge.
    /// </summary>
    [JsonPropertyName("cut_off_day")]
    public string? StandardDay { get; set; }

    [JsonPropertyName("on_stmt")]
    public List<string>? TargetFieldAgeNames { get; set; }

    /// <summary>
    /// A list of ints, for example [30, 60, 90]; under default options, a quoted element here fails
    /// deserialization.
    /// </summary>
    [JsonPropertyName("interval_stmt")]
    public List<int>? Interval { get; set; }

    [JsonPropertyName("all_fields_subtotal")]
    public bool IsAllFieldsSubtotal { get; set; }

    [JsonPropertyName("is_statistics")]
    public bool IsStatistics { get; set; }

    [JsonPropertyName("all_fields_subtotal_type")]
    public List<string>? AllFieldsSubtotalType { get; set; }

    /// <summary>
    /// Grouping fields reuse FieldTable, so each entry carries a name, datatype, picture and
    /// display format.
    /// </summary>
    [JsonPropertyName("field_group_by_type")]
    public List<FieldTable>? FieldGroupByType { get; set; }

    [JsonPropertyName("key_statistics")]
    public List<string>? TargetStatisticsFieldNames { get; set; }

}

/// <summary>
/// EvaluateType reads "sample_type" and FieldName reads "field_number". Confidence, sample size and
/// interval stay strings.
/// </summary>
public class ParsedScriptEvaluate : BaseParsedScript
{
    [JsonPropertyName("sample_type")]
    public string? EvaluateType { get; set; }

    [JsonPropertyName("confidence")]
    public string? Confidence { get; set; }

    [JsonPropertyName("sample_size")]
    public string? SampleSize { get; set; }

    [JsonPropertyName("error_limit")]
    public List<string>? ErrorLimit { get; set; }

    [JsonPropertyName("field_number")]
    public string? FieldName { get; set; }

    [JsonPropertyName("interval")]
    public string? Interval { get; set; }
}

/// <summary>
/// ExtractFields reads the plain "fields" key, and IsAllFields reads "all_fields_on".
/// </summary>
public class ParsedScriptExtract : BaseParsedScript
{
    [JsonPropertyName("all_fields_on")]
    public bool IsAllFields { get; set; }

    [JsonPropertyName("all_fields_on_type")]
    public List<string>? AllFieldsOnType { get; set; }

    [JsonPropertyName("all_key_fields_on_type")]
    public List<string>? AllKeyFieldsOnType { get; set; }

    [JsonPropertyName("fields")]
    public List<string>? ExtractFields { get; set; }
}

/// <summary>
/// One field of a named table, with its type, format, default value and computed rules; its string
/// properties start empty.
/// </summary>
public class TableSchema
{
    [JsonPropertyName("table_name")]
    public string TableName { get; set; } = string.Empty;

    [JsonPropertyName("field_name")]
    public string FieldName { get; set; } = string.Empty;

    [JsonPropertyName("field_type")]
    public string FieldType { get; set; } = string.Empty;

    [JsonPropertyName("field_format")]
    public string FieldFormat { get; set; } = string.Empty;

    /// <summary>
    /// The default value goes through ParseEnscapeJsonConverter instead of the built-in string
    /// conversion.
    /// </summary>
    [JsonPropertyName("field_default_value")]
    [JsonConverter(typeof(Utils.JsonConverter.ParseEnscapeJsonConverter))]
    public string FieldDefaultValue { get; set; } = string.Empty;

    /// <summary>
    /// Each UserLogComputed pairs a condition with a value; the list stays null when the key is
    /// absent.
    /// </summary>
    [JsonPropertyName("field_computeds")]
    public List<UserLogComputed>? FieldComputeds { get; set; }
}

/// <summary>
/// Condition and Value use the same converter as TableSchema.FieldDefaultValue, so all three get
/// the same text handling.
/// </summary>
public class UserLogComputed
{
    [JsonPropertyName("condition")]
    [JsonConverter(typeof(Utils.JsonConverter.ParseEnscapeJsonConverter))]
    public string? Condition { get; set; }

    [JsonPropertyName("value")]
    [JsonConverter(typeof(Utils.JsonConverter.ParseEnscapeJsonConverter))]
    public string? Value { get; set; }
}

/// <summary>
/// Adds only these two type lists on top of BaseParsedScript.
/// </summary>
public class ParsedScriptModel : BaseParsedScript
{
    [JsonPropertyName("all_fields_on_type")]
    public List<string>? AllFieldsOnType { get; set; }

    [JsonPropertyName("all_key_fields_on_type")]
    public List<string>? AllKeyFieldsOnType { get; set; }
}

/// <summary>
/// SampleSize is a nullable long here, while ParsedScriptSampleEvaluation and ParsedModel keep
/// sample size as a string.
/// </summary>
public class ParsedExecScriptSampleSize : BaseExecScript
{
    [JsonPropertyName("sample_size")]
    public long? SampleSize { get; set; }

    [JsonPropertyName("interval_value")]
    public string? IntervalValue { get; set; }

    [JsonPropertyName("rejection_area")]
    public int? RejectionArea { get; set; }
}


/// <summary>
/// Adds no members, so its JSON shape is exactly that of BaseExecScript.
/// </summary>
public class ParsedExecScriptSample : BaseExecScript
{
}

/// <summary>
/// Also adds no members to BaseExecScript's JSON shape.
/// </summary>
public class ParsedExecScriptSampleEvaluation : BaseExecScript
{
}

/// <summary>
/// Sampling inputs, all kept as strings except IsTypeRecord. Seeds, intervals, population and
/// sample size must therefore arrive as JSON strings for the consumer to parse.
/// </summary>
public class ParsedScriptSampleEvaluation : BaseParsedScript
{
    [JsonPropertyName("cutoff")]
    public string? CutOff { get; set; }

    [JsonPropertyName("field_number")]
    public string? TargetSampleField { get; set; }

    [JsonPropertyName("fixed_first")]
    public string? FixedFirst { get; set; }

    [JsonPropertyName("interval")]
    public string? Interval { get; set; }

    [JsonPropertyName("population")]
    public string? Population { get; set; }

    [JsonPropertyName("random_seed")]
    public string? RandomSeed { get; set; }

    [JsonPropertyName("sample_size")]
    public string? SampleSize { get; set; }

    [JsonPropertyName("type_record")]
    public bool IsTypeRecord { get; set; }
}

/// <summary>
/// Shares the "on", "subtotal" and "other" keys with ParsedScriptSummarize, but names its
/// all-fields flags AllFieldsOn, AllFieldsOther and AllFieldsSubtotal.
/// </summary>
public class ParsedScriptGroupSum : BaseParsedScript
{
    [JsonPropertyName("on")]
    public List<string>? KeyFieldNames { get; set; }

    [JsonPropertyName("subtotal")]
    public List<string>? SubFieldNames { get; set; }

    [JsonPropertyName("other")]
    public List<string>? OtherFieldNames { get; set; }

    [JsonPropertyName("all_fields_on")]
    public bool AllFieldsOn { get; set; }

    [JsonPropertyName("all_fields_other")]
    public bool AllFieldsOther { get; set; }

    [JsonPropertyName("all_fields_subtotal")]
    public bool AllFieldsSubtotal { get; set; }

    /// <summary>
    /// IsBreakPoint, FieldBreak ("field_specified_break") and ListStringSearch are read
    /// independently; nothing here requires FieldBreak when the flag is set.
    /// </summary>
    [JsonPropertyName("is_break_point")]
    public bool IsBreakPoint { get; set; }

    [JsonPropertyName("field_specified_break")]
    public List<string>? FieldBreak { get; set; }

    [JsonPropertyName("list_string_search")]
    public List<string>? ListStringSearch { get; set; }
}
