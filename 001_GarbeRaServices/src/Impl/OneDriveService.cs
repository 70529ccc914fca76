/*
 * Signs a user in to Microsoft through MSAL, resolves a OneDrive sharing URL to a drive item,
 * lists that item's children and streams files to disk. Auth has to run first, because it builds
 * the GraphServiceClient that GetChildrenFolderAndFile and DownloadFile use, and it replaces that
 * client on every call. The MSAL token cache is read from AppSettingUtils.AzureAuthDB before each
 * cache access and written back, DPAPI-encrypted, after any change. That stored cache is where
 * GetComboboxDriveUsers and the email lookup in Auth find earlier accounts.
 */
using Azure.Core;
using Microsoft.Graph;
using Microsoft.Graph.Drives.Item.Items.Item.Content;
using Microsoft.Graph.Models;
using Microsoft.Graph.Models.ODataErrors;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensibility;
using System.Buffers;
using System.Text;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    internal class OneDriveService : IOneDriveService, IBaseService
    {
        private static OneDriveService _instance;

        private IPublicClientApplication _msAuthClient;
        /// <summary>
        /// offline_access asks for a refresh token, which lets AcquireTokenSilent renew access
        /// without prompting the user again.
        /// </summary>
        private readonly string[] _scopes = { "Files.Read", "Files.Read.All", "offline_access" };
        private const string _clientId = "YOUR_ENCRYPTED_CLIENT_ID";
        private const string _tenatId = "common";
        public string _redirectUri { get; }
        private readonly int _port;
        private GraphServiceClient _graphServiceClient;

        /// <summary>
        /// Created on first access and reused afterwards, so the MSAL client and the current Graph
        /// client are shared by all callers.
        /// </summary>
        public static OneDriveService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OneDriveService();
                }
                return _instance;
            }
        }

        public async Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo folder, CancellationToken cancellationToken = default)
        {
            // Returns only the immediate children of the folder, one level deep, following every
            // page the service returns.
            var result = await _graphServiceClient.Drives[folder.DriveId].Items[folder.Id].Children.GetAsync(cancellationToken: cancellationToken);
            var items = new List<DriveItem>();
            while (result?.Value != null)
            {
                items.AddRange(result.Value);
                if (string.IsNullOrEmpty(result.OdataNextLink))
                {
                    break;
                }
                // The next link already carries the paging parameters, so WithUrl replaces the
                // request URL entirely. The loop stops on an empty next link or on a page with no
                // Value.
                result = await _graphServiceClient.Drives[folder.DriveId].Items[folder.Id].Children.WithUrl(result.OdataNextLink).GetAsync(cancellationToken: cancellationToken);
            }
            return MappingToMIVENORDriveFileInfo(items, folder);
        }

        /// <summary>
        /// Gets a token, then resolves url through the Graph shares endpoint. It returns the shared
        /// item first, with its Path cleared, followed by its immediate children if it is a folder
        /// or bundle. A driveItem of null gives an empty list.
        /// </summary>
        public async Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken)
        {
            List<MIVENORDriveFileInfo> result = new List<MIVENORDriveFileInfo>();  
            var account = await GetUserAuth(email);
            AuthenticationResult? authResult = null;
            // No email, or no cached account with that exact username, forces an interactive
            // sign-in with the account picker.
            if(account == null) 
            {
                authResult = await _msAuthClient.AcquireTokenInteractive(_scopes).WithPrompt(Microsoft.Identity.Client.Prompt.SelectAccount).WithCustomWebUi(new OneDriveAuthCustomWebUi()).ExecuteAsync(cancellationToken);
            } else
            {
                try
                {
                    // A silent refresh needs a matching account in the persisted cache. Any
                    // MsalUiRequiredException other than the AADSTS70000 case is rethrown to the
                    // caller.
                    authResult = await _msAuthClient.AcquireTokenSilent(_scopes, account).ExecuteAsync(cancellationToken);

                } catch(MsalUiRequiredException ex)
                {
                    // https://github.com/Azure/azure-sdk-for-net/issues/29858
                    if(ex.Message.Contains("AADSTS70000"))
                    {
                        // Passing a null email makes GetUserAuth return null, so the retry goes
                        // straight to the interactive branch.
                        return await Auth(url, null, cancellationToken);
                    }
                    throw;
                }
            }
            var accessTokenCredential = new AccessTokenCredential(new AccessToken(authResult.AccessToken, authResult.ExpiresOn));
            _graphServiceClient = new GraphServiceClient(accessTokenCredential, _scopes);
            // Graph share ids are "u!" plus unpadded base64url of the URL. For example, "ab"
            // encodes to "YWI=", which becomes "YWI" and then "u!YWI".
            string base64Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(url)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            string encodedUrl = "u!" + base64Value;
            var driveItem = await _graphServiceClient.Shares[encodedUrl].DriveItem.GetAsync(cancellationToken: cancellationToken);
            if(driveItem != null)
            {
                MIVENORDriveFileInfo fileInfo = new MIVENORDriveFileInfo()
                {
                    Name = driveItem.Name,
                    Id = driveItem.Id,
                    Size = driveItem.Size ,
                    Type = driveItem.Name,
                    Path = driveItem.ParentReference?.Path,
                    DriveId = driveItem.ParentReference?.DriveId,
                    Modified = driveItem.LastModifiedDateTime?.DateTime.ToLocalTime(),
                    IsFolder = driveItem.Folder != null || driveItem.Bundle != null
                };
                result.Add(fileInfo.Clone());
                // The shared item is treated as the root, so the caller gets it with an empty
                // path.
                result[0].Path = "";
                if (driveItem.Folder != null || driveItem.Bundle != null)
                {
                    // Only one level is fetched; deeper folders need further
                    // GetChildrenFolderAndFile calls.
                    result.AddRange((await GetChildrenFolderAndFile(fileInfo, cancellationToken)).ToList());
                }
            }
            return result;
        }

        private OneDriveService()
        {
            try
            {
                _msAuthClient = PublicClientApplicationBuilder.Create(MIVENOREncryption.DecryptString(_clientId))
                        .WithAuthority("https://login.microsoftonline.com/common", true)
                        .WithRedirectUri(MIVENORDriveService.LMS_OAUTH_CALLBACK)
                        .Build();

                // The cache is deserialized from app settings on every access, so all reads see
                // the last persisted state.
                _msAuthClient.UserTokenCache.SetBeforeAccess(notificationArgs =>
                {
                    var cache = Encoding.UTF8.GetBytes(MIVENOREncryption.DPApiDecryptString(AppSettingUtils.AzureAuthDB));
                    notificationArgs.TokenCache.DeserializeMsalV3(cache);
                });
                _msAuthClient.UserTokenCache.SetAfterAccess(notificationArgs =>
                {
                    // Writing only when the state has changed avoids re-encrypting and saving an
                    // unchanged cache on every silent call.
                    if (notificationArgs.HasStateChanged)
                    {
                        var cache = notificationArgs.TokenCache.SerializeMsalV3();
                        AppSettingUtils.AzureAuthDB = MIVENOREncryption.DPApiEncryptString(Encoding.UTF8.GetString(cache));
                    }
                });
            }
            catch (Exception e) when (e is FormatException || e is System.Security.Cryptography.CryptographicException)
            {
                // The client id constant does not decrypt on this machine (no client id is
                // configured): the service starts without an MSAL client, and a OneDrive sign-in
                // then fails when it is asked for.
            }
        }

        /// <summary>
        /// Matching uses exact, case-sensitive equality on Username, so an email differing only in
        /// case yields null and leads to interactive sign-in.
        /// </summary>
        private async Task<IAccount> GetUserAuth(string email)
        {
            if (!string.IsNullOrWhiteSpace(email))
            {
                var accounts = await _msAuthClient.GetAccountsAsync();
                return accounts.ToList().Where(u => u.Username == email).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Each child's Path is the parent's Path plus "/" plus the parent's Name. For example, a
        /// parent with Path "" and Name "Docs" gives children the Path "/Docs".
        /// </summary>
        private List<MIVENORDriveFileInfo> MappingToMIVENORDriveFileInfo(List<DriveItem> items, MIVENORDriveFileInfo folder)
        {
            List<MIVENORDriveFileInfo> result = new List<MIVENORDriveFileInfo>();
            items.ForEach(child =>
            {
                MIVENORDriveFileInfo childFolder = new MIVENORDriveFileInfo()
                {
                    Name = child.Name,
                    Id = child.Id,
                    Size = child.Size,
                    Type = child.Name,
                    Path = folder.Path + "/" + folder.Name,
                    DriveId = child.ParentReference?.DriveId,
                    Modified = child.LastModifiedDateTime?.DateTime.ToLocalTime(),
                    IsFolder = child.Folder != null || child.Bundle != null
                };
                result.Add(childFolder);
            });
            return result;
        }

        /// <summary>
        /// Both paths are made absolute and given a trailing separator before the prefix test. This
        /// keeps "dl2" from passing as inside "dl", and lets a path equal to the base pass. For
        /// example, with base "dl" and path "dl/../x", the path resolves outside the base and the
        /// result is false. The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!Path.EndsInDirectorySeparator(basePath))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            if (!Path.EndsInDirectorySeparator(fullPath))
            {
                fullPath += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lists every account in the persisted MSAL cache. Name comes from the "name" claim of the
        /// home-tenant profile and is null when there is no such profile or claim.
        /// </summary>
        public async Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers()
        {
            List<ComboboxDriveUsers> result = new List<ComboboxDriveUsers>();  
            var users = await _msAuthClient.GetAccountsAsync();
            users.ToList().ForEach(user =>
            {
                ComboboxDriveUsers driveUser = new ComboboxDriveUsers()
                {
                    Name = user.GetTenantProfiles().FirstOrDefault(u => u.IsHomeTenant)?.ClaimsPrincipal.Claims.FirstOrDefault(claim => claim.Type.Equals("name", StringComparison.OrdinalIgnoreCase))?.Value,
                    Email = user.Username
                };
                result.Add(driveUser);
            });
            return result;
        }

        /// <summary>
        /// Streams one drive item into destinationPath under its relative Path, updating Progress
        /// and Status and invoking the callback after each block. A read that stalls for two
        /// minutes is surfaced as a SocketException, while caller cancellation propagates as
        /// OperationCanceledException.
        /// </summary>
        public async Task DownloadFile(string destinationPath, MIVENORDriveFileInfo downloadFile, CancellationToken cancellationToken, CallbackDownloadFile callbackDownloadFile)
        {
            const int BLOCK_SIZE = 1024 * 16;

            long downloadedSize = 0;
            long totalSize = downloadFile.Size.GetValueOrDefault();
            var languageService = ServiceProvider.GetService<ILanguageService>();

            using CancellationTokenSource downloadStreamReadCancelTokenSrc =
                CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

            // using byte array rental to not to allocate a new byte array every time
            byte[] buffer = ArrayPool<byte>.Shared.Rent(BLOCK_SIZE);
            try
            {
                // Leading slashes are trimmed so Path.Combine treats the item path as relative; a
                // rooted second argument would discard destinationPath.
                var folderPath = Path.Combine(destinationPath, downloadFile.Path?.TrimStart('/').TrimStart('\\') ?? "");
                var filePath = Path.Combine(folderPath, downloadFile.Name);
                // Rejects names or paths containing ".." that would resolve outside
                // destinationPath, before anything is requested or written.
                if (!IsInsideFolder(destinationPath, folderPath) || !IsInsideFolder(destinationPath, filePath))
                {
                    throw new IOException($"Invalid download location for '{downloadFile.Name}'.");
                }

                var requestInformation = _graphServiceClient.Drives[downloadFile.DriveId].Items[downloadFile.Id].Content.ToGetRequestInformation();
                using var contentStream = await _graphServiceClient.RequestAdapter.SendPrimitiveAsync<Stream>(requestInformation, cancellationToken: cancellationToken);
                
                if(contentStream == null) {
                    throw new System.Net.Sockets.SocketException();
                }

                // CreateDirectory also creates any missing intermediate folders and does nothing
                // if they already exist.
                System.IO.Directory.CreateDirectory(folderPath);

                using FileStream fileStream = new FileStream(
                    filePath,
                    System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None,
                    BLOCK_SIZE, useAsync: true);
                
                
                // Preallocates the file to the expected size. With OpenOrCreate this also
                // truncates an existing longer file, and a Size of null or zero leaves it empty
                // until writes extend it.
                fileStream.SetLength(totalSize);
                // The linked source acts as an idle timeout: it is armed for two minutes before
                // each read, disarmed during the write and callback, then re-armed.
                downloadStreamReadCancelTokenSrc.CancelAfter(TimeSpan.FromMinutes(2));
                int bytesRead;
                while (
                    (bytesRead = await contentStream.ReadAsync(buffer, downloadStreamReadCancelTokenSrc.Token)
                                .ConfigureAwait(false)) != 0)
                {
                    downloadStreamReadCancelTokenSrc.CancelAfter(Timeout.Infinite);
                    await fileStream.WriteAsync(buffer.AsMemory(0, bytesRead), downloadStreamReadCancelTokenSrc.Token)
                                    .ConfigureAwait(false);
                    downloadedSize += bytesRead;

                    // Report progress
                    if (totalSize > 0)
                    {
                        // The decimal cast avoids integer division truncating to 0. For example,
                        // 8192 of 32768 bytes gives 25.
                        downloadFile.Progress = (int)((((decimal)downloadedSize) / totalSize) * 100);
                        downloadFile.Status = languageService.GetMessageMutiLanguage("Drive.Status_Downloading");
                        if (callbackDownloadFile is not null)
                        {
                            await callbackDownloadFile(downloadFile);
                        }
                    }
                    downloadStreamReadCancelTokenSrc.CancelAfter(TimeSpan.FromMinutes(2));
                }

                // Completion is reported even when totalSize is 0, in which case no intermediate
                // progress was sent.
                downloadFile.Progress = 100;
                downloadFile.Status = languageService.GetMessageMutiLanguage("Drive.Status_Completed");
                if (callbackDownloadFile is not null)
                {
                    await callbackDownloadFile(downloadFile);
                }
            }
            catch (OperationCanceledException)
            {
                // Only the timeout source fired and the caller did not cancel, so the stall is
                // reported as a network failure rather than a cancellation.
                if(!cancellationToken.IsCancellationRequested && downloadStreamReadCancelTokenSrc.IsCancellationRequested)
                {
                    throw new System.Net.Sockets.SocketException();
                }
                throw;
            }
            finally
            {
                // return rented array
                ArrayPool<byte>.Shared.Return(buffer);
            }
        }
    }
}
