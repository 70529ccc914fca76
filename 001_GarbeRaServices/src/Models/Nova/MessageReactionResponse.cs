using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// The Nova server's answer to a reaction. Its fields are kept as they came and handed on to the
/// chat page unchanged.
/// </summary>
public class MessageReactionResponse
{
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Data { get; set; } = new Dictionary<string, JsonElement>();
}
