/*
 * Adds the chart_path value, naming the chart to export, to the BaseParsedScript options.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class CommandOptionsChartFileExportModel : BaseParsedScript
{
    [JsonPropertyName("chart_path")]
    public string PathChartToExport { get; set; }
}
