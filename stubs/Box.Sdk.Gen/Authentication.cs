// Stand-in for Box.Sdk.Gen's authentication types (see BoxClient.cs): the interface an authentication
// implements, token storage, and the network-session and authorize-URL option types named in its
// signatures.
using System.Collections.Generic;
using System.Threading.Tasks;
using Box.Sdk.Gen.Schemas;

namespace Box.Sdk.Gen
{
    public interface IAuthentication
    {
        Task<AccessToken> RetrieveTokenAsync(NetworkSession networkSession = null);

        Task<AccessToken> RefreshTokenAsync(NetworkSession networkSession = null);

        Task<string> RetrieveAuthorizationHeaderAsync(NetworkSession networkSession = null);

        Task RevokeTokenAsync(NetworkSession networkSession = null);

        Task<AccessToken> DownscopeTokenAsync(IReadOnlyList<string> scopes, string resource = null, string sharedLink = null, NetworkSession networkSession = null);
    }

    public interface ITokenStorage
    {
        Task StoreAsync(AccessToken token);

        Task<AccessToken> GetAsync();

        Task ClearAsync();
    }

    public class InMemoryTokenStorage : ITokenStorage
    {
        private AccessToken _token;

        public InMemoryTokenStorage(AccessToken token = null)
        {
            _token = token;
        }

        public Task StoreAsync(AccessToken token)
        {
            _token = token;
            return Task.CompletedTask;
        }

        public Task<AccessToken> GetAsync()
        {
            return Task.FromResult(_token);
        }

        public Task ClearAsync()
        {
            _token = null;
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// This stub carries no settings, unlike the SDK's NetworkSession, which holds network settings
    /// such as base URLs and extra headers.
    /// </summary>
    public class NetworkSession
    {
    }

    public class GetAuthorizeUrlOptions
    {
    }
}
