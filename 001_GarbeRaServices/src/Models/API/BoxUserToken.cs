using Box.Sdk.Gen.Schemas;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// A saved Box sign-in: the token pair plus the user it belongs to, stored as JSON in the
/// encrypted BoxToken setting under the user's email.
/// </summary>
public class BoxUserToken : AccessToken
{
    public string Name { get; set; }

    public string Email { get; set; }
}
