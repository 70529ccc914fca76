/*
 * Describes one slicer filter: the fields it filters on, the chosen values as a list of string
 * lists, the chart id, and min and max bounds kept as strings that default to empty.
 */
namespace GarbeRa.Services.Models.API;
using System.Text.Json.Serialization;

public class SlicerModel
{
    [JsonPropertyName("fieldAxis")]
    public List<AxisItem>? FieldAxis { get; set; }
    [JsonPropertyName("fieldAxisValues")]
    public List<List<string>>? FieldAxisValues { get; set; }
    [JsonPropertyName("chartId")]
    public string? ChartId { get; set; }
    [JsonPropertyName("minValue")]
    public string MinValue { get; set; } = string.Empty;
    [JsonPropertyName("maxValue")]
    public string MaxValue { get; set; } = string.Empty;
}
