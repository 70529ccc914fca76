/*
 * Runs the interactive sign-in through MIVENORDriveService's listener instead of MSAL's own
 * browser handling. It appends an extra state value to the authorization request and checks it
 * when the redirect comes back. It then gives MSAL the redirect URI with that extra value removed,
 * so MSAL's own state check sees the state it generated.
 */
using Azure.Core;
using Microsoft.Graph.Models.ODataErrors;
using Microsoft.Identity.Client.Extensibility;
using System.Net;
using System.Web;

namespace GarbeRa.Services.Impl
{
    internal class OneDriveAuthCustomWebUi : Microsoft.Identity.Client.Extensibility.ICustomWebUi
    {
        public async Task<Uri> AcquireAuthorizationCodeAsync(Uri authorizationUri, Uri redirectUri, CancellationToken cancellationToken)
        {
            var queryDictionary = HttpUtility.ParseQueryString(authorizationUri.Query);
            var currentState = queryDictionary["state"];
            var mivenorState = MIVENORDriveService.GenerateOAuthState();
            var newState = currentState + mivenorState;
            queryDictionary["state"] = newState;
            var result = await MIVENORDriveService.NativeLaunchListenerAsync(new UriBuilder(authorizationUri) { Query = queryDictionary.ToString() }.ToString(), cancellationToken);
            var responseQueryDictionary = HttpUtility.ParseQueryString(result.Query);
            var error = responseQueryDictionary["error"];
            var state = responseQueryDictionary["state"];
            // Any error parameter, or any state mismatch (a missing state included), ends the flow
            // with a 401 ODataError.
            if (!string.IsNullOrWhiteSpace(error) || newState != state)
            {
                throw new ODataError() { ResponseStatusCode = (int)HttpStatusCode.Unauthorized };
            }
            // Replace strips every occurrence of the appended value from the whole URI, giving
            // back the state MSAL originally sent.
            return new Uri(result.ToString().Replace(mivenorState, ""));
        }
    }
}
