/*
 * Supplies OAuth bearer tokens for Google API calls from a saved account, and refreshes them
 * through the drive service when they are close to expiring. Initialize registers one instance as
 * both the request credential and the unsuccessful-response handler. InterceptAsync then stamps
 * each outgoing request, and HandleResponseAsync reacts to 401 replies by clearing the issue time,
 * so the retried request triggers a refresh and the account is stored again.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Http;
using Google.Apis.Util.Store;
using System;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Impl;

public class GoogleCredentialWithLMS(GoogleUserModel savedUser, IDataStore dataStore) : IConfigurableHttpClientInitializer, ITokenAccess, IHttpExecuteInterceptor, IHttpUnsuccessfulResponseHandler
{
    /// <summary>
    /// Admits one caller at a time, so concurrent requests do not start parallel refreshes and
    /// always see a consistent account object.
    /// </summary>
    private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

    private GoogleUserModel _savedUser { get; } = savedUser;
    private IDataStore _googleDataStore { get; } = dataStore;

    public void Initialize(ConfigurableHttpClient httpClient)
    {
        httpClient.MessageHandler.Credential = this;
        httpClient.MessageHandler.AddUnsuccessfulResponseHandler(this);
    }

    /// <inheritdoc/>
    public async Task InterceptAsync(System.Net.Http.HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var accessToken = await GetAccessTokenForRequestAsync(request.RequestUri?.ToString(), cancellationToken);

        request.Headers.Authorization = new AuthenticationHeaderValue(_savedUser.TokenType, accessToken);
    }

    /// <inheritdoc />
    public async Task<bool> HandleResponseAsync(HandleUnsuccessfulResponseArgs args)
    {
        if (args.Response.StatusCode != System.Net.HttpStatusCode.Unauthorized)
        {
            return false;
        }

        // Only the first failed try is retried. Returning true lets the client resend the request,
        // and the interceptor then fetches a new token because Invalidate made the cached one look
        // expired.
        if (args.SupportsRetry && args.CurrentFailedTry <= 1)
        {
            Invalidate();
            return true;
        }
        else
        {
            return false;
        }
    }

    public async Task<string> GetAccessTokenForRequestAsync(string authUri = null, CancellationToken cancellationToken = default)
    {
        await _lock.WaitAsync(cancellationToken);

        try
        {
            // The token is reused unless it expires within five minutes. For example, a token
            // issued at 10:00 with 3600 seconds is reused until 10:55 and refreshed after that.
            if (_savedUser.IssuedUtc.AddSeconds(_savedUser.ExpiresInSeconds) > DateTime.UtcNow.AddMinutes(5))
            {
                return _savedUser.AccessToken;
            }
            else
            {
                var respond = await MIVENORDriveService.RefreshAccessTokenAsync<GoogleUserModel>(DriveServiceEnum.GoogleDrive, _savedUser.RefreshToken, cancellationToken);

                _savedUser.AccessToken = respond.AccessToken;

                _savedUser.IssuedUtc = respond.IssuedUtc;

                _savedUser.ExpiresInSeconds = respond.ExpiresInSeconds;

                _savedUser.TokenType = respond.TokenType;

                // The previous ID token is kept unless the refresh response carries both a name
                // and an email claim.
                if (!string.IsNullOrWhiteSpace(respond.IdTokenJwtName) && !string.IsNullOrWhiteSpace(respond.IdTokenJwtEmail))
                {
                    _savedUser.IdToken = respond.IdToken;
                }

                await _googleDataStore.StoreAsync(respond.IdTokenJwtEmail, _savedUser);

                return _savedUser.AccessToken;
            }
        }
        finally
        {
            // Released in finally, so a failed refresh or a cancellation does not leave later
            // callers blocked.
            _lock.Release();
        }
    }

    public void Invalidate()
    {
        _savedUser.IssuedUtc = DateTime.MinValue;
    }
}
