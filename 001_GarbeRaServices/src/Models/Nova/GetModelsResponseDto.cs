/*
 * Response shape for a model list: an outer "data" object wraps an inner "data" array of model ids
 * and optional permissions.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

public class ModelListResponse
{
    [JsonPropertyName("data")]
    public ModelListData Data { get; set; }
}

public class ModelListData
{
    [JsonPropertyName("data")]
    public List<ModelInfo> Models { get; set; }

    [JsonPropertyName("permissions")]
    public Permissions? Permissions { get; set; }
}

public class Permissions
{
    [JsonPropertyName("can_debug_app")]
    public bool CanDebugApp { get; set; }

    /// <summary>
    /// The C# name IsChatEnabled maps to the JSON key "enable_chat".
    /// </summary>
    [JsonPropertyName("enable_chat")]
    public bool IsChatEnabled { get; set; }
}

public class ModelInfo
{
    [JsonPropertyName("id")]
    public string Id { get; set; }
}
