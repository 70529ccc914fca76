/*
 * Adds a chart type and, under the output_path key, the chart's path to the BaseParsedScript
 * options.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

public class CommandOptionsCreateChartModel : BaseParsedScript
{
    [JsonPropertyName("chart_type")]
    public string ChartType { get; set; }

    [JsonPropertyName("output_path")]
    public string PathChart { get; set; }
}
