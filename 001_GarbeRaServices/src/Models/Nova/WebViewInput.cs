/*
 * Deserializes one web view message. Type is the only reference property not marked nullable, and
 * every other property is optional. A key missing from the JSON leaves its property null, or false
 * or 0 for the two non-nullable value fields, IsSubFolder and IdMessageCustom.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

public class WebViewInput
{
    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("typeNova")]
    public string? TypeNova { get; set; }

    [JsonPropertyName("messages")]
    public string? Messages { get; set; }

    /// <summary>
    /// Step, PageIndex and PageSize are nullable ints, so an absent key stays null rather than 0,
    /// and a caller can tell "not sent" apart from zero.
    /// </summary>
    [JsonPropertyName("step")]
    public int? Step { get; set; }

    [JsonPropertyName("modelName")]
    public string? ModelName { get; set; }

    [JsonPropertyName("userId")]
    public string? UserId { get; set; }

    [JsonPropertyName("roomName")]
    public string? RoomName { get; set; }

    [JsonPropertyName("roomId")]
    public string? RoomId { get; set; }

    [JsonPropertyName("aiResponse")]
    public string? AiResponse { get; set; }

    [JsonPropertyName("pageIndex")]
    public int? PageIndex { get; set; }

    [JsonPropertyName("pageSize")]
    public int? PageSize { get; set; }

    [JsonPropertyName("executionId")]
    public string? ExecutionId { get; set; }

    [JsonPropertyName("mivenorScript")]
    public string? MivenorScript { get; set; }

    [JsonPropertyName("pathFolder")]
    public string? PathFolder { get; set; }

    /// <summary>
    /// A plain bool, so a missing key reads as false, the same as an explicit false.
    /// </summary>
    [JsonPropertyName("isSubFolder")]
    public bool IsSubFolder { get; set; }

    [JsonPropertyName("tablesMivenor")]
    public List<string>? TablesMivenor { get; set; }

    [JsonPropertyName("feedback")]
    public MessageReactionPayload? Feedback { get; set; }

    [JsonPropertyName("messageUuid")]
    public string? MessageUuid { get; set; }

    /// <summary>
    /// The JSON key is snake_case "is_retry", unlike the camelCase keys around it, and the value is
    /// an int? rather than a bool.
    /// </summary>
    [JsonPropertyName("is_retry")]
    public int? IsRetry { get; set; }

    [JsonPropertyName("content")]
    public string? Content { get; set; }

    [JsonPropertyName("typeMessage")]
    public string? TypeMessage { get; set; }

    /// <summary>
    /// A non-nullable int that defaults to 0 when the key is absent.
    /// </summary>
    [JsonPropertyName("idMessageCustom")]
    public int IdMessageCustom { get; set; }

    [JsonPropertyName("isAutoExecute")]
    public bool? IsAutoExecute { get; set; }

    [JsonPropertyName("scenarioCustom")]
    public string? ScenarioCustom { get; set; }

    [JsonPropertyName("isManualAnalysis")]
    public bool? IsManualAnalysis { get; set; }

    [JsonPropertyName("roomMode")]
    public string? RoomMode { get; set; }

    [JsonPropertyName("isManualScenario")]
    public bool? IsManualScenario { get; set; }

    [JsonPropertyName("clientTimestamp")]
    public string? ClientTimestamp { get; set; }

    [JsonPropertyName("tablePath")]
    public string? TablePath { get; set; }

    [JsonPropertyName("tableName")]
    public string? TableName { get; set; }
}
