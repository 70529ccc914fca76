/*
 * Defines the payloads for parsing and running scripts. BaseParsedScript holds a parsed command
 * with its source tables, filter, output flags and row counts. ExecuteScriptReqModel is the
 * request to run a command on a project and carries tables, field edits, chart paging and NOVA
 * data. FormulaTableSummary holds an id, a name and a count. JsonPropertyName attributes fix the
 * snake_case keys, and several request fields get defaults at construction: a new GUID channel id,
 * plus precision and blank-date settings read from AppSettingUtils.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Utils;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class BaseParsedScript
{
    [JsonPropertyName("command")]
    public string? Command { get; set; }
    [JsonPropertyName("table_name")]
    public string? TableName { get; set; }
    [JsonPropertyName("filename")]
    public string? ImportFileSource { get; set; }
    /// <summary>
    /// Here the JSON keys differ from the C# names: filename maps to ImportFileSource and hdf5_name
    /// maps to SourceTable.
    /// </summary>
    [JsonPropertyName("hdf5_name")]
    public string? SourceTable { get; set; }
    [JsonPropertyName("table_object")]
    public TableObjectExec? TableObject { get; set; }
    [JsonPropertyName("open_mode")]
    public string? OpenMode { get; set; }
    [JsonPropertyName("parsed_model")]
    public ParsedModel? ParsedModel { get; set; }
    /// <summary>
    /// RowCountBeforeFilter is a plain long that defaults to 0, while the second table's count is
    /// nullable and stays null when its key is missing.
    /// </summary>
    [JsonPropertyName("row_count_before_filter")]
    public long RowCountBeforeFilter { get; set; }
    [JsonPropertyName("row_count_second_table_before_filter")]
    public long? RowCountSecondaryTableBeforeFilter { get; set; }
    [JsonPropertyName("object_type")]
    public ObjectType ObjectType { get; set; }
    /// <summary>
    /// FilterCondition is virtual, so a subclass can change how the if_stmt value is stored or
    /// returned.
    /// </summary>
    [JsonPropertyName("if_stmt")]
    public virtual string? FilterCondition { get; set; }
    [JsonPropertyName("to_screen")]
    public bool ToScreen { get; set; }
    [JsonPropertyName("to_open")]
    public bool ToOpen { get; set; }
    [JsonPropertyName("source_table_object")]
    public Table SourceTableObject { get; set; }
    [JsonPropertyName("source_second_table_obj")]
    public Table SourceSecondaryTableObject { get; set; }
    [JsonPropertyName("is_all_fields")]
    public bool IsAllFieldsImportCsv { get; set; }
    [JsonPropertyName("is_reference_table")]
    public bool IsReferenceTable { get; set; }
    /// <summary>
    /// ReferenceProjectName defaults to an empty string rather than null.
    /// </summary>
    [JsonPropertyName("reference_project_name")]
    public string? ReferenceProjectName { get; set; } = "";
}

public class ExecuteScriptReqModel
{
    [JsonPropertyName("command")]
    public string? Command { get; set; }
    [JsonPropertyName("project_path")]
    public string? ProjectPath { get; set; }
    [JsonPropertyName("table")]
    public string? Table { get; set; }
    [JsonPropertyName("second_table")]
    public string? SecondTable { get; set; }
    [JsonPropertyName("table_obj")]
    public Table? TableObj { get; set; }
    [JsonPropertyName("list_table_obj")]
    public List<Table?> ListTableObj { get; set; }
    [JsonPropertyName("second_table_obj")]
    public Table? SecondTableObj { get; set; }
    [JsonPropertyName("hdf5_path")]
    public string? Hdf5Path { get; set; }
    [JsonPropertyName("data_table")]
    public string? DataTable { get; set; }
    /// <summary>
    /// ParsedModel is a string here, but BaseParsedScript maps the same parsed_model key to a
    /// ParsedModel object, so the JSON at that key has a different shape for each type.
    /// </summary>
    [JsonPropertyName("parsed_model")]
    public string? ParsedModel { get; set; }
    [JsonPropertyName("idx_field_insert")]
    public int? IndexAddNewField { get; set; }
    [JsonPropertyName("delete_field")]
    public Schema? DeleteField { get; set; }
    [JsonPropertyName("is_edit_column")]
    public bool IsEditColumn { get; set; }
    [JsonPropertyName("all_header_column")]
    public List<string>? AllHeaderColumn { get; set; }
    [JsonPropertyName("tables")]
    public List<Table?>? TableObjs { get; set; }
    [JsonPropertyName("is_update_field_to_save_log")]
    public bool IsUpdateFieldToSaveLog { get; set; }
    /// <summary>
    /// IsMore65ChanracterFieldName has no explicit key, so with default options it is written under
    /// its C# name.
    /// </summary>
    public bool IsMore65ChanracterFieldName { get; set; }
    [JsonPropertyName("import_excel_data")]
    public string? ImportExcelData { get; set; }
    [JsonPropertyName("language_setting")]
    public string LanguageSetting { get; set; }
    [JsonPropertyName("table_exists_path")]
    public string? TableExistsPath { get; set; } = "";
    [JsonPropertyName("is_script")]
    public bool IsScript { get; set; }
    [JsonPropertyName("form_parent")]
    public FormParent FormParent { get; set; }
    [JsonPropertyName("script_name")]
    public string ScriptName { get; set; }
    [JsonPropertyName("mivenor_username")]
    public string MIVENORUserName { get; set; }
    /// <summary>
    /// Each new instance gets its own GUID string, a 36-character hyphenated value, and an
    /// ipc_channel_id from the JSON replaces it during deserialization because the setter runs
    /// after the constructor.
    /// </summary>
    [JsonPropertyName("ipc_channel_id")]
    public string IpcChannelId { get; set; } = Guid.NewGuid().ToString();
    /// <summary>
    /// Both defaults are copied from AppSettingUtils when the object is built, so later changes to
    /// those settings do not reach an existing request.
    /// </summary>
    [JsonPropertyName("decimal_bit_precision")]
    public int DecimalBitPrecision { get; set; } = AppSettingUtils.DecimalBitPrecision;
    [JsonPropertyName("is_display_blank_date")]
    public bool IsDisplayBlankDate { get; set; } = AppSettingUtils.IsDisplayBlankDate;
    [JsonPropertyName("template_format")]
    public TemplateFileModel? TemplateFormat { get; set; }

    // Page number to display
    [JsonPropertyName("page_chart")]
    public int PageChart { get; set; }
    [JsonPropertyName("param_chart")]
    public ParamChartModel ParamChart { get; set; }
    [JsonPropertyName("nova_uuid")]
    public string? NovaUuid { get; set; }
    [JsonPropertyName("is_nova_mode")]
    public bool IsNovaMode { get; set; }

    /// <summary>
    /// Per-script map from original TableName → new hashed TableName for NOVA.
    /// </summary>
    [JsonIgnore]
    public Dictionary<string, string>? TableHashMapping { get; set; }

    /// <summary>
    /// TableOriginalPathMapping and NovaTempFolderPath are marked JsonIgnore, so they exist only in
    /// memory and are neither written to nor read from the request JSON.
    /// </summary>
    [JsonIgnore]
    public Dictionary<string, string>? TableOriginalPathMapping { get; set; }

    [JsonIgnore]
    public string? NovaTempFolderPath { get; set; }

    /// <summary>
    /// Type of execute process
    /// </summary>
    [JsonIgnore]
    [JsonPropertyName("execute_type")]
    public string? ExecuteType { get; set; }

    /// <summary>
    /// Timestamp sent by client to identify a specific save attempt.
    /// </summary>
    [JsonIgnore]
    [JsonPropertyName("client_timestamp")]
    public string? ClientTimestamp { get; set; }

    /// <summary>
    /// ReferenceProjectPath starts empty, not null, like ReferenceProjectName in BaseParsedScript.
    /// </summary>
    [JsonPropertyName("reference_project_path")]
    public string ReferenceProjectPath { get; set; } = string.Empty;
}

/// <summary>
/// FormulaTableSummary has no JSON attributes, and SchemaCount is a stored number that is not
/// computed from any list.
/// </summary>
public class FormulaTableSummary
{
    public int TableId { get; set; }
    public string TableName { get; set; }
    public int SchemaCount { get; set; }
}
