using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// Type defaults to "skip_suggestions" so the web view can tell this message apart without the
/// caller setting it.
/// </summary>
public sealed class SkipSuggestionsResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = "skip_suggestions";

    [JsonPropertyName("roomMode")]
    public string RoomMode { get; set; } = "default";

    [JsonPropertyName("isSkipSuggestions")]
    public bool IsSkipSuggestions { get; set; }
}

public class SendTablesFromAppResponse : IWebViewResponse
{
    /// <summary>
    /// Message type (output_da, output, etc.)
    /// </summary>
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// List the tables to load
    /// </summary>
    [JsonPropertyName("tables")]
    public List<TablePathRef> Tables { get; set; } = [];

    /// <summary>
    /// Defaults to "default" when the caller does not set a room mode.
    /// </summary>
    [JsonPropertyName("roomMode")]
    public string RoomMode { get; set; } = "default";

    [JsonPropertyName("isSkipSuggestions")]
    public bool IsSkipSuggestions { get; set; }
}
public sealed class SendTablesFromAppResponseAgent : SendTablesFromAppResponse
{
    /// <summary>
    /// This hides the base Tables and reuses the JSON name "tables". Serialized as this type, it
    /// emits TableMIVENOR data. Serialized through a base-typed reference, it emits the base
    /// TablePathRef list.
    /// </summary>
    [JsonPropertyName("tables")]
    public new List<TableMIVENOR> Tables { get; set; } = [];


    [JsonPropertyName("customScenario")]
    public string? CustomScenario { get; set; }
}
