/*
 * Pairs a chart's definition with its formatting, tab page and output path. FormatVisualParam,
 * TabpageId (0) and Path (empty) have defaults that apply when their JSON keys are absent.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class ChartInfoLog
{
    [JsonPropertyName("chartInfo")]
    public ChartInfo? ChartInfo { get; set; }
    [JsonPropertyName("formatVisualChart")]
    public FormatVisualModel FormatVisualParam { get; set; } = new FormatVisualModel();
    [JsonPropertyName("tabpageId")]
    public int? TabpageId { get; set; } = 0;
    [JsonPropertyName("outPath")]
    public string Path { get; set; } = string.Empty;
}
