using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// One choice of a Nova reply: the message, and the alternative messages a repair reply offers.
/// </summary>
public class NovaChoice
{
    [JsonPropertyName("message")]
    public NovaMessage? Message { get; set; }

    [JsonPropertyName("options")]
    public List<NovaMessage> Options { get; set; } = new List<NovaMessage>();
}
