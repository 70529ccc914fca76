using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// The command options of a CREATE CHART log: the chart's full axis set plus the command, the
/// chart file path, the chart type and its visual format (whose ChartId the log export reads).
/// </summary>
public class AxisChartLog : AxisChart
{
    [JsonPropertyName("command")]
    public string Command { get; set; }

    [JsonPropertyName("path")]
    public string Path { get; set; }

    [JsonPropertyName("chartType")]
    public string ChartType { get; set; }

    [JsonPropertyName("formatVisualModel")]
    public FormatVisualModel formatVisualModel { get; set; }
}
