using Azure.Core;

namespace GarbeRa.Services.Utils;

/// <summary>
/// A token credential that always hands out the one access token it was made with (for the Graph
/// client after an MSAL sign-in). It does not refresh the token; a new credential is made for a
/// new token.
/// </summary>
public class AccessTokenCredential : TokenCredential
{
    private readonly AccessToken _accessToken;

    public AccessTokenCredential(AccessToken accessToken)
    {
        _accessToken = accessToken;
    }

    public override AccessToken GetToken(TokenRequestContext requestContext, CancellationToken cancellationToken)
    {
        return _accessToken;
    }

    public override ValueTask<AccessToken> GetTokenAsync(TokenRequestContext requestContext, CancellationToken cancellationToken)
    {
        return new ValueTask<AccessToken>(_accessToken);
    }
}
