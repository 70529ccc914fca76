/*
 * Adds a file name, bound from the file_name key, to the BaseParsedScript options.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class CommandOptionsChartFileModel : BaseParsedScript
{
    [JsonPropertyName("file_name")]
    public string FileName { get; set; }
}
