using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Compile data
/// </summary>
public class CompileModel
{
    /// <summary>
    /// Input file for CompileModel
    /// </summary>
    public string? AggregationTablePath { get; set; }

    /// <summary>
    /// Compile Compilation Key Fields
    /// </summary>
    public List<TableColumnInfo> AggregationFields { get; set; } = new();

    /// <summary>
    /// Compile linked key fields
    /// </summary>
    public List<TableColumnInfo> LinkedFields { get; set; } = new();

    /// <summary>
    /// Path of the table joined to the aggregation table through LinkedFields.
    /// </summary>
    public string? LinkedTablePath { get; set; }

    /// <summary>
    /// Compile record conditions
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Compile output table path
    /// </summary>
    public string? OutputTablePath { get; set; }

    /// <summary>
    /// Compile TableObj object
    /// </summary>
    public Table? TableObj { get; set; }
}

/// <summary>
/// Backend reply for compile; null! only quiets the compiler, since the properties are nullable
/// anyway.
/// </summary>
public class CompileExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; } = null!;
}
