using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// Dates, timeline and interval are held as strings, and nothing here validates their format.
/// </summary>
public class AgeModel
{
    /// <summary>
    /// Table object to process
    /// </summary>
    public string TablePath { get; set; }
    /// <summary>
    /// Age time comparison base date
    /// </summary>
    public string TimeCompare { get; set; }
    /// <summary>
    /// The data held will be distinguished between the current fiscal year (current term) and the previous fiscal year (previous term).
    /// </summary>
    public string Timeline { get; set; }
    /// <summary>
    /// Interval digits between age detection periods
    /// </summary>
    public string Interval { get; set; }
    /// <summary>
    /// Starts as an empty list, so a new instance never has null subtotals.
    /// </summary>
    public List<TableColumnInfo> SubtotalFields { get; set; } = [];
    public string GroupByFields { get; set; }
    /// <summary>
    /// Age calculation conditions
    /// </summary>
    public string IfStatement { get; set; }
    public OutputType OutputType { get; set; }
    public StatisticType StatisticType { get; set; }
    /// <summary>
    /// Age output file path
    /// </summary>
    public string OutputTablePath { get; set; }
}


public class AgeExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string Cmd { get; set; }
    [JsonPropertyName("table_name")]
    public string TableName { get; set; }
    /// <summary>
    /// Nullable, unlike the other strings, so the "ifstmt" key may be null.
    /// </summary>
    [JsonPropertyName("ifstmt")]
    public string? Ifstm { get; set; }
    /// <summary>
    /// The interval bounds travel under the detection-time key names.
    /// </summary>
    [JsonPropertyName("minimum_detection_time")]
    public string IntervalMin { get; set; }
    [JsonPropertyName("maximum_detection_time")]
    public string IntervalMax { get; set; }
    /// <summary>
    /// Maps to the "if_preview" key, not "is_preview".
    /// </summary>
    [JsonPropertyName("if_preview")]
    public bool IsPreview { get; set; }
    [JsonPropertyName("is_no_subtotal")]
    public bool IsNoSubtotal { get; set; }
}
