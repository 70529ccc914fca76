using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// The Nova server's answer to an update of a stored message. Its fields are kept as they came.
/// </summary>
public class UpdateMessageResponse
{
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Data { get; set; } = new Dictionary<string, JsonElement>();
}
