/*
 * Extends BaseCallApiModel with data chart, config chart and project paths plus a table name. Each
 * defaults to an empty string when its key is absent.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

public class ReqGetConfigChartModel: BaseCallApiModel
{
    [JsonPropertyName("data_chart_path")]
    public string Path { get; set; } = string.Empty;

    [JsonPropertyName("config_chart_path")]
    public string ConfigChartPath { get; set; } = string.Empty;

    [JsonPropertyName("project_path")]
    public string ProjectPath { get; set; } = string.Empty;

    [JsonPropertyName("table")]
    public string table { get; set; } = string.Empty;
}
