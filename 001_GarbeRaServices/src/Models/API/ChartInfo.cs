/*
 * Identifies one chart by id, page and type, plus its axis assignments. ChartType falls back to
 * STACKED_COLUMN when the JSON omits chartType.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class ChartInfo
{
    [JsonPropertyName("id")]
    public string? ChartId { get; set; }
    [JsonPropertyName("axisFields")]
    public AxisChart? AxisFields { get; set; }
    [JsonPropertyName("page")]
    public int ChartPage { get; set; }
    [JsonPropertyName("chartType")]
    public string ChartType { get; set; } = "STACKED_COLUMN";
}
