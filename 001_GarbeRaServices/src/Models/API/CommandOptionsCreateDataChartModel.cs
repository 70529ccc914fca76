/*
 * Adds an optional output path, bound from output_path, to the BaseParsedScript options.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class CommandOptionsCreateDataChartModel : BaseParsedScript
{
    [JsonPropertyName("output_path")]
    public string? Path { get; set; }
}
