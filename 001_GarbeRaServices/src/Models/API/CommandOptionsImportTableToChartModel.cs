/*
 * Lists chart table names to import and to delete, with an output path and a map of string keys to
 * string lists. Each member stays null when its key is absent.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class CommandOptionsImportTableToChartModel : BaseParsedScript
{
    [JsonPropertyName("output_path")]
    public string? OutputPath { get; set; }

    [JsonPropertyName("import_table_chart_names")]
    public List<string>? AddTables { get; set; }

    [JsonPropertyName("delete_table_chart_names")]
    public List<string>? DeleteTables { get; set; }

    [JsonPropertyName("project_table_map")]
    public Dictionary<string, List<string>>? ProjectTableMap { get; set; }

}
