using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Deviation model
/// </summary>

public class DeviationModel
{
    /// <summary>
    /// Deviation input file
    /// </summary>
    public string? TablePath { get; set; }

    /// <summary>
    /// Deviation GroupFields list
    /// </summary>
    public List<TableColumnInfo> GroupFields { get; set; } = new();

    /// <summary>
    /// Deviation DeviationFields list
    /// </summary>
    public List<TableColumnInfo> DeviationFields { get; set; } = new();

    /// <summary>
    /// Deviation OtherFields list
    /// </summary>
    public List<TableColumnInfo> OtherFields { get; set; } = new();

    /// <summary>
    /// Deviation OutputType
    /// </summary>
    public OutputType OutputType { get; set; }

    /// <summary>
    /// Deviation IsExclude
    /// </summary>
    public bool IsExclude { get; set; }

    /// <summary>
    /// Deviation IsInclude
    /// </summary>
    public bool IsInclude { get; set; }

    /// <summary>
    /// Deviation IsInSmirnovGrubbs
    /// </summary>
    public bool IsInSmirnovGrubbs { get; set; }

    /// <summary>
    /// Deviation IsInIqr
    /// </summary>
    public bool IsInIqr { get; set; }

    /// <summary>
    /// Deviation IsOutliers
    /// </summary>
    public bool IsOutliers { get; set; }

    /// <summary>
    /// Deviation IsLogarithm
    /// </summary>
    public bool IsLogarithm { get; set; }

    /// <summary>
    /// Deviation NoLogarithm
    /// </summary>
    public bool NoLogarithm { get; set; }

    /// <summary>
    /// Deviation record conditions
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Deviation output table path
    /// </summary>
    public string? OutputTablePath { get; set; }

    /// <summary>
    /// Deviation TableObj object
    /// </summary>
    public Table? TableObj { get; set; }

    /// <summary>
    /// Deviation IsRecords
    /// </summary>
    public bool IsRecords { get; set; }

    /// <summary>
    /// Deviation IsSubtotal
    /// </summary>
    public bool IsSubtotal { get; set; }

    /// <summary>
    /// Deviation IsOther
    /// </summary>
    public bool IsOther { get; set; }
}

/// <summary>
/// Backend reply for deviation; TablesObject can list several tables, one per output the run
/// produced.
/// </summary>
public class DeviationExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("tables_object")]
    public List<Table> TablesObject { get; set; } = null!;

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; } = null!;

    /// <summary>
    /// Condition text as the backend applied it; null when absent despite the non-nullable type.
    /// </summary>
    [JsonPropertyName("ifstm")]
    public string Ifstm { get; set; } = null!;

    [JsonPropertyName("if_preview")]
    public bool IsPreview { get; set; } = false;
}
