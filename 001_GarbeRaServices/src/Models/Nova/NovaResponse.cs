using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// A reply of the Nova server: its message uuid, the model that answered and the choices.
/// </summary>
public class NovaResponse
{
    [JsonPropertyName("uuid")]
    public string? Uuid { get; set; }

    [JsonPropertyName("model")]
    public string? Model { get; set; }

    [JsonPropertyName("choices")]
    public NovaChoice[]? Choices { get; set; }
}
