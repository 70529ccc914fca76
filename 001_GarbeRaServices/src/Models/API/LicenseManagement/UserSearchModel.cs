using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API.LicenseManagement;

/// <summary>
/// Query of the licence server's user search; APIUtils.Get sends each property under its JSON name.
/// </summary>
public class UserSearchModel
{
    [JsonPropertyName("loginId")]
    public string LoginId { get; set; }

    [JsonPropertyName("username")]
    public string Username { get; set; }

    [JsonPropertyName("email")]
    public string Email { get; set; }

    [JsonPropertyName("groupId")]
    public string GroupId { get; set; }

    [JsonPropertyName("countryId")]
    public string CountryId { get; set; }

    [JsonPropertyName("licenseId")]
    public string LicenseId { get; set; }

    [JsonPropertyName("locale")]
    public string Locale { get; set; }

    /// <summary>
    /// RoleId, IsInvalid and PageIndex are value types and are never null. When not set, they go
    /// out as 0 or false, whereas the string properties can be null.
    /// </summary>
    [JsonPropertyName("roleId")]
    public int RoleId { get; set; }

    [JsonPropertyName("isInvalid")]
    public bool IsInvalid { get; set; }

    [JsonPropertyName("pageIndex")]
    public int PageIndex { get; set; }
}
