using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// The saved state of one table box of the relationship diagram. The program only carries it
/// from the chart page to the engine, so its fields are kept exactly as the page sent them.
/// </summary>
public class TableRelationship
{
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Data { get; set; } = new Dictionary<string, JsonElement>();
}
