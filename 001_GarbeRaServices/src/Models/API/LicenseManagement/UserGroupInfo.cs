using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API.LicenseManagement;

/// <summary>
/// The licence server's user record with the user's group, as returned by the group-name lookup.
/// </summary>
public class UserGroupInfo
{
    [JsonPropertyName("loginId")]
    public string LoginId { get; set; }

    [JsonPropertyName("username")]
    public string Username { get; set; }

    [JsonPropertyName("nickname")]
    public string Nickname { get; set; }

    [JsonPropertyName("groupName")]
    public string GroupName { get; set; }

    [JsonPropertyName("countryId")]
    public string CountryId { get; set; }
}
