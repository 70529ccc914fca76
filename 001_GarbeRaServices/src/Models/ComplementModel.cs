using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Complement model
/// </summary>
public class ComplementModel
{
    /// <summary>
    /// Complement input file
    /// </summary>
    public string? TablePath { get; set; }

    /// <summary>
    /// Complement ComplementFields list
    /// </summary>
    public List<TableColumnInfo> ComplementFields { get; set; } = new();

    /// <summary>
    /// Complement OtherFields list
    /// </summary>
    public List<TableColumnInfo> OtherFields { get; set; } = new();

    /// <summary>
    /// Complement record conditions
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Complement output table path
    /// </summary>
    public string? OutputTablePath { get; set; }

    /// <summary>
    /// Complement TableObj object
    /// </summary>
    public Table? TableObj { get; set; }
}

/// <summary>
/// Backend reply for complement; "if_preview" arrives under a different name than the IsPreview
/// property.
/// </summary>
public class ComplementExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; } = null!;

    /// <summary>
    /// Non-nullable, but left null when the reply has no "ifstm".
    /// </summary>
    [JsonPropertyName("ifstm")]
    public string Ifstm { get; set; } = null!;

    [JsonPropertyName("if_preview")]
    public bool IsPreview { get; set; } = false;
}
