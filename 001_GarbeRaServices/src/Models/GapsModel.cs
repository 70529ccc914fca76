using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// List skipped or missing digits from the data
/// </summary>
public class GapsModel
{
    /// <summary>
    /// Gaps file name
    /// </summary>
    public string? FieldName { get; set; }

    /// <summary>
    /// Gaps missing numeric table
    /// </summary>
    public bool IsMissing { get; set; }

    /// <summary>
    /// Gaps match limit
    /// </summary>
    public int Limit { get; set; }

    /// <summary>
    /// Gaps save file at
    /// </summary>
    public string? PathExport { get; set; }

    /// <summary>
    /// Gaps input file
    /// </summary>
    public string? Path { get; set; }

    /// <summary>
    /// Gaps query conditions
    /// </summary>
    public string? Ifstmt { get; set; }

    /// <summary>
    /// Gaps output type
    /// </summary>
    public OutputType OutType { get; set; }
}

/// <summary>
/// Backend reply for gaps; TotalGaps arrives as a string, not a number.
/// </summary>
public class GapsExecuteModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string Cmd { get; set; } = null!;

    [JsonPropertyName("total_gaps")]
    public string TotalGaps { get; set; } = null!;

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; } = null!;
}

/// <summary>
/// Gaps options read back from a saved script; DisplayName goes with FieldName for showing the
/// field.
/// </summary>
public class CommandOptionsGapsModel : BaseParsedScript
{
    [JsonPropertyName("field_name")]
    public string? FieldName { get; set; }

    [JsonPropertyName("display_name")]
    public string? DisplayName { get; set; }

    /// <summary>
    /// Missing "limit" deserializes to 0.
    /// </summary>
    [JsonPropertyName("limit")]
    public int Limit { get; set; }

    [JsonPropertyName("is_missing")]
    public bool IsMissing { get; set; }
}
