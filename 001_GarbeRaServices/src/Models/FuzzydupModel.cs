using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Find duplicate rows in file from the 1st character
/// </summary>
public class FuzzydupModel
{
    /// <summary>
    /// Fuzzydup input file
    /// </summary>
    public string? TablePath { get; set; }

    /// <summary>
    /// Fuzzydup field name
    /// </summary>
    public string? FieldName { get; set; }

    /// <summary>
    /// Fuzzydup other members
    /// </summary>
    public List<TableColumnInfo> OtherFields { get; set; } = new();

    /// <summary>
    /// Select all other fields
    /// </summary>
    public bool AllFieldsOther { get; set; }

    /// <summary>
    /// Fuzzydup edit distance
    /// </summary>
    public int Levdistance { get; set; }

    /// <summary>
    /// Fuzzydup similarity
    /// </summary>
    public int? Diffpct { get; set; }

    /// <summary>
    /// Fuzzydup IsDiffpct
    /// </summary>
    public bool IsDiffpct { get; set; }

    /// <summary>
    /// Fuzzydup ResultSize
    /// </summary>
    public int ResultSize { get; set; }

    /// <summary>
    /// Fuzzydup No result
    /// </summary>
    public bool IsResultSize { get; set; }

    /// <summary>
    /// Fuzzydup Look for identical records
    /// </summary>
    public bool IsExact { get; set; }

    /// <summary>
    /// Fuzzydup record conditions
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Fuzzydup output path
    /// </summary>
    public string? PathExport { get; set; }
}

/// <summary>
/// Backend reply for the fuzzy duplicate run.
/// </summary>
public class FuzzydupExecuteModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; }

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; }

    [JsonPropertyName("export_path")]
    public string? ExportPath { get; set; }
}

/// <summary>
/// Fuzzy duplicate options read back from a saved script; the lists are null when absent.
/// </summary>
public class CommandOptionsFuzzydupModel : BaseParsedScript
{
    [JsonPropertyName("field_name")]
    public string? FieldName { get; set; }

    [JsonPropertyName("other_fields")]
    public List<string>? OtherFields { get; set; }

    [JsonPropertyName("all_fields_other")]
    public bool AllFieldsOther { get; set; }

    /// <summary>
    /// Fields kept out of the other fields when AllFieldsOther is set.
    /// </summary>
    [JsonPropertyName("exclude_other_fields")]
    public List<string>? ExcludeOtherFields { get; set; }

    [JsonPropertyName("all_fields_other_on_type")]
    public List<string>? AllFieldsOtherOnType { get; set; }

    /// <summary>
    /// Maximum edit distance; non-nullable, so a missing key means 0.
    /// </summary>
    [JsonPropertyName("levdistance")]
    public int Levdistance { get; set; }

    /// <summary>
    /// Diffpct and ResultSize are nullable, so an absent option stays null instead of 0.
    /// </summary>
    [JsonPropertyName("diffpct")]
    public int? Diffpct { get; set; }

    [JsonPropertyName("result_size")]
    public int? ResultSize { get; set; }

    [JsonPropertyName("is_exact")]
    public bool IsExact { get; set; }
}
