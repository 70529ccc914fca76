using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// The licence server's answer to a token refresh: the new access token and refresh token.
/// </summary>
public class GetNewAccessTokenResponse
{
    [JsonPropertyName("accessToken")]
    public string AccessToken { get; set; }

    [JsonPropertyName("refreshToken")]
    public string RefreshToken { get; set; }
}
