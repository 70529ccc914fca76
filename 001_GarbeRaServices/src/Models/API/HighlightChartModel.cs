/*
 * Describes one highlight selection on a chart: the chart and its axis assignments, the dataset
 * and item indexes, and the values picked for the x, legend, pie legend, detail, column, category
 * and location roles.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

public class HighlightChartModel
{
    [JsonPropertyName("chartId")]
    public string? ChartId { get; set; }
    [JsonPropertyName("axisFields")]
    public AxisChart? AxisFields { get; set; }
    [JsonPropertyName("datasetIndex")]
    public int? DatasetIndex { get; set; }
    [JsonPropertyName("index")]
    public int? Index { get; set; }
    [JsonPropertyName("isSeletedDataset")]
    public bool? IsSeletedDataset { get; set; }
    [JsonPropertyName("xAxisValue")]
    public List<string>? XAxisValue { get; set; }
    /// <summary>
    /// Legend and detail take a single string, while the other roles take lists of strings.
    /// </summary>
    [JsonPropertyName("legendAxisValue")]
    public string? LegendAxisValue { get; set; }
    [JsonPropertyName("legendPieAxisValue")]
    public List<string>? LegendPieAxisValue { get; set; }
    [JsonPropertyName("detailAxisValue")]
    public string? DetailAxisValue { get; set; }
    [JsonPropertyName("columnAxisValue")]
    public List<string>? ColumnAxisValue { get; set; }
    [JsonPropertyName("categoryAxisValue")]
    public List<string>? CategoryAxisValue { get; set; }
    [JsonPropertyName("locationAxisValue")]
    public List<string>? locationAxisValue { get; set; }
    /// <summary>
    /// A plain bool, so a missing key reads as false.
    /// </summary>
    [JsonPropertyName("isApplyFilter")]
    public bool IsApplyFilter { get; set; }
}
