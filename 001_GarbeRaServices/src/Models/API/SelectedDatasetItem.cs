using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// One selected dataset entry of a chart as the engine returns it. The program only hands it on
/// to the chart page, so its fields are kept exactly as they came.
/// </summary>
public class SelectedDatasetItem
{
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Data { get; set; } = new Dictionary<string, JsonElement>();
}
