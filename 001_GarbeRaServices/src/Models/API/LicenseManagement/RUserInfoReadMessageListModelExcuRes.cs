using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API.LicenseManagement;

/// <summary>
/// Query of the read-message list: the user and the read status to list.
/// </summary>
public class RUserInfoReadMessageListModelExcuRes
{
    [JsonPropertyName("userId")]
    public string UserId { get; set; }

    [JsonPropertyName("readStatus")]
    public string ReadStatus { get; set; }
}
