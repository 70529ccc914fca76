/*
 * Carries table relationship entries under table_info, with a language, a project path and a data
 * chart path. The list starts empty and the language defaults to ja.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class ReqSaveRelationTablePosition
{
    [JsonPropertyName("table_info")]
    public List<TableRelationship> Param { get; set; } = new List<TableRelationship>();
    [JsonPropertyName("language_setting")]
    public string Language { get; set; } = "ja";
    [JsonPropertyName("project_path")]
    public string ProjectPath { get; set; } = string.Empty;
    [JsonPropertyName("data_chart_path")]
    public string Path { get; set; } = string.Empty;
}
