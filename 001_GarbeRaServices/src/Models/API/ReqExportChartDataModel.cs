/*
 * Wraps chart parameters with a project path and a language code that defaults to ja, forming a
 * chart data export request.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class ReqExportChartDataModel
{
    [JsonPropertyName("param_chart")]
    public ParamChartModel Param { get; set; } = new ParamChartModel();
    [JsonPropertyName("language_setting")]
    public string Language { get; set; } = "ja";
    [JsonPropertyName("project_path")]
    public string ProjectPath { get; set; } = string.Empty;
}
