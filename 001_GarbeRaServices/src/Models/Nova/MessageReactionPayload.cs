using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// A reaction the user gives to a Nova message in the chat page: like, dislike or a comment,
/// with the index of the reason chosen.
/// </summary>
public class MessageReactionPayload
{
    [JsonPropertyName("reaction")]
    public ReactionType Reaction { get; set; }

    [JsonPropertyName("index")]
    public int? Index { get; set; }

    [JsonPropertyName("comment")]
    public string? Comment { get; set; }
}
