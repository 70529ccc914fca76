/*
 * Login payloads go both ways. LoginPostModel sends credentials and client machine details, and
 * LoginResModel receives tokens, version data and feature flags. Two small models cover log-send
 * status and token refresh. The string fields of LoginPostModel default to empty rather than null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API;

public class LoginPostModel
{
    public string ApiKeySendLog { get; set; } = string.Empty;

    public bool FromScreen { get; set; }

    public string UserID { get; set; } = string.Empty;
    public string ClientID { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public string Language { get; set; } = string.Empty;

    /// <summary>
    /// ClientInfo and PCInfo are nullable dictionaries, and only PCInfo appears in ToString.
    /// </summary>
    public Dictionary<string, string>? ClientInfo { get; set; }

    public string VersionApp { get; set; } = string.Empty;

    public string MacAddressPC { get; set; } = string.Empty;

    public string VersionId { get; set; } = string.Empty;

    public string TimeZone { get; set; } = string.Empty;

    public string OSLanguage { get; set; } = string.Empty;

    // PCInfo
    public string PCName { get; set; } = string.Empty;

    public string CPU { get; set; } = string.Empty;

    public string Memory { get; set; } = string.Empty;

    public string OSversion { get; set; } = string.Empty;

    public string HarddiskInfo { get; set; } = string.Empty;

    public string IpAddress { get; set; } = string.Empty;

    public Dictionary<string, string>? PCInfo { get; set; }

    public string GroupName { get; set; } = string.Empty;

    /// <summary>
    /// Builds a one-line text of the fields, leaving out Password, ApiKeySendLog, ClientInfo,
    /// VersionId and FromScreen; a null PCInfo prints as {null} and an empty one as {}.
    /// </summary>
    public override string ToString()
    {
        // Each entry becomes "key: value", joined by ", ", so entries a=1 and b=2 give "a: 1, b:
        // 2".
        string pcInfoString = PCInfo != null ? string.Join(", ", PCInfo.Select(kv => $"{kv.Key}: {kv.Value}")) : "null";
        return $"UserID : {UserID}, GroupName : {GroupName}, ClientID : {ClientID}, " +
               $"PCInfo : {{{pcInfoString}}}, Language : {Language}, VersionApp : {VersionApp}, " +
               $"MacAddressPC : {MacAddressPC}, TimeZone : {TimeZone}, OSLanguage : {OSLanguage}, PCName : {PCName}, " +
               $"CPU : {CPU}, Memory : {Memory}, OSversion : {OSversion}, HarddiskInfo : {HarddiskInfo}, IpAddress : {IpAddress}";

    }
}

/// <summary>
/// VersionList, UserRanking and UserInfoReadMessageList have no JsonPropertyName, so their JSON
/// keys follow the C# names or the serializer's naming policy.
/// </summary>
public class LoginResModel
{
    [JsonPropertyName("clientid")]
    public Guid ClientID { get; set; }

    [JsonPropertyName("expirationDate")]
    public string ExpirationDate { get; set; }

    [JsonPropertyName("isLatestVersion")]
    public bool IsLatestVersion { get; set; }

    public List<VersionListModel> VersionList { get; set; }

    public RankingModel UserRanking { get; set; }

    public List<UserInfoReadMessageListModel> UserInfoReadMessageList { get; set; }

    [JsonPropertyName("accessToken")]
    public string AccessToken { get; set; }

    [JsonPropertyName("refreshToken")]
    public string RefreshToken { get; set; }

    /// <summary>
    /// The property name is lower-case, but the JSON key "syncTime" is set explicitly.
    /// </summary>
    [JsonPropertyName("syncTime")]
    public string syncTime { get; set; }

    [JsonPropertyName("isUseChart")]
    public bool IsUseChart { get; set; }

    [JsonPropertyName("isUseAI")]
    public bool IsUseAI { get; set; }

    [JsonPropertyName("isAdmin")]
    public bool IsAdmin { get; set; }
}

public class SendLogModel
{
    [JsonPropertyName("status")]
    public string Status { get; set; }
}

/// <summary>
/// Body for requesting a new access token; with no attribute, its key follows the serializer's
/// naming policy.
/// </summary>
public class GetNewAccessTokenModel
{
    public string RefreshToken { get; set; }
}
