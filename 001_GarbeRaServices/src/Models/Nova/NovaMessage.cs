using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// One chat message of a Nova reply: who wrote it and its text.
/// </summary>
public class NovaMessage
{
    [JsonPropertyName("role")]
    public string? Role { get; set; }

    [JsonPropertyName("content")]
    public string? Content { get; set; }
}
