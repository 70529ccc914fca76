/*
 * Connects to Box through a custom authentication object whose tokens are obtained, refreshed and
 * revoked through MIVENORDriveService. It lists the item behind a shared link and, for a folder,
 * its direct children, and downloads files to disk with progress callbacks. Auth first makes sure
 * the shared in-memory token storage holds a working token for the given email: it reuses a saved
 * token if that token still works and otherwise starts a new OAuth session. Every BoxClient built
 * afterwards reads that same storage, so all calls use the token stored last. Saved tokens live in
 * the app settings as one DPAPI-encrypted JSON dictionary from email to serialized user token,
 * which the token helpers decrypt, parse and rewrite.
 */
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Box.Sdk.Gen;
using Box.Sdk.Gen.Managers;
using Box.Sdk.Gen.Schemas;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

internal class BoxDriveService : IBoxDriveService, IBaseService
{
    private static BoxDriveService _instance;
    private readonly BoxCustomOauth2 _oauthBox;
    public string _redirectUri { get; }

    private BoxDriveService()
    {
        _redirectUri = MIVENORDriveService.LMS_OAUTH_CALLBACK;
        _oauthBox = new BoxCustomOauth2();
    }

    public static BoxDriveService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BoxDriveService();
            }
            return _instance;
        }
    }
    public async Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken)
    {
        var result = new List<MIVENORDriveFileInfo>();
        // This must run before the client is built, because it leaves a token in _oauthBox's
        // storage and the new BoxClient sends its requests with it.
        await GetAuthenticatedClientAsync(email, cancellationToken);

        var client = new BoxClient(_oauthBox);

        // The link is passed as shared_link=<url>. GetRawData gives the untyped fields, so files
        // and folders are read the same way.
        var item = (await client.SharedLinksAppItems.FindAppItemForSharedLinkAsync(
            new FindAppItemForSharedLinkHeaders($"shared_link={url}"), cancellationToken)).GetRawData();

        if (item == null)
        {
            // A null raw item is reported as NotSupportedException.
            throw new NotSupportedException();
        }

        // Type takes the name, not the type field. A missing modified_at falls back to 1970-01-01.
        result.Add(new MIVENORDriveFileInfo()
        {
            Name = (string)item["name"] ?? "",
            Id = (string)item["id"] ?? "",
            IsFolder = ((string)item["type"]) == "folder",
            Type = (string)item["name"] ?? "",
            Path = "",
            Modified = DateTimeOffset.Parse((string)item["modified_at"] ?? "1970-01-01T00:00:00").LocalDateTime
        });

        // Only one level is listed: subfolders come back as entries without their own contents.
        if (result[0].IsFolder)
        {
            result.AddRange(await GetChildrenFolderAndFile(result[0], cancellationToken));
        }

        return result;
    }

    public async Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo mivenorFolder, CancellationToken cancellationToken)
    {
        var client = new BoxClient(_oauthBox);

        FolderFull folder = await client.Folders.GetFolderByIdAsync(mivenorFolder.Id, null, null, cancellationToken);
        // The folder comes with the first page of its items; the rest are read a page at a time.
        var entries = new List<FileFullOrFolderMiniOrWebLink>(folder.ItemCollection.Entries);
        // The loop uses the count read so far as the next offset. With TotalCount 250 and pages of
        // 100, it requests offsets 100 and 200 and stops at 250.
        while (entries.Count < folder.ItemCollection.TotalCount)
        {
            var page = await client.Folders.GetFolderItemsAsync(mivenorFolder.Id, new GetFolderItemsQueryParams { Offset = entries.Count }, null, cancellationToken);
            entries.AddRange(page.Entries);
        }

        // Items are mapped concurrently, and each file gets its own GetFileByIdAsync call for size
        // and modified date. Task.WhenAll returns results in input order, so the list keeps Box's
        // item order.
        var result = (await Task.WhenAll(entries.Select(async item =>
        {
            if (item.FolderMini != null)
            {
                var subFolder = item.FolderMini;
                // A child's Path is the parent's Path plus "/" plus the folder name, so under a
                // root with Path "" and a folder named Reports it is /Reports. DownloadFile later
                // joins this Path under the download folder.
                return new MIVENORDriveFileInfo()
                {
                    Name = subFolder.Name ?? "",
                    Id = subFolder.Id,
                    IsFolder = true,
                    Type = subFolder.Name,
                    Path = mivenorFolder.Path + "/" + folder.Name,
                };
            }
            else if (item.FileFull != null)
            {
                var file = await client.Files.GetFileByIdAsync(item.FileFull.Id, cancellationToken: cancellationToken);
                return new MIVENORDriveFileInfo()
                {
                    Name = file.Name ?? "",
                    Id = file.Id,
                    IsFolder = false,
                    Type = file.Name,
                    Path = mivenorFolder.Path + "/" + folder.Name,
                    Size = file.Size ?? 0,
                    Modified = file.ModifiedAt?.LocalDateTime,
                };
            }
            else
            {
                // Any entry that is neither a folder nor a file is treated as a web link. The
                // null-conditional reads give an empty name and a null id if that is missing too.
                var link = item.WebLink;
                return new MIVENORDriveFileInfo()
                {
                    Name = link?.Name ?? "",
                    Id = link?.Id,
                    IsFolder = false,
                    Type = link?.Name,
                    Path = mivenorFolder.Path + "/" + folder.Name,
                    Modified = link?.ModifiedAt?.LocalDateTime,
                };
            }
        })));
        return result.ToList();
    }

    public Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers()
    {
        List<ComboboxDriveUsers> result = new List<ComboboxDriveUsers>();
        // If the decrypted setting is empty there are no saved accounts, and the method returns an
        // empty list. The work is synchronous and is only wrapped in a completed task.
        var json = MIVENOREncryption.DPApiDecryptString(AppSettingUtils.BoxToken);
        if (string.IsNullOrEmpty(json))
        {
            return Task.FromResult(result);
        }
        var dictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(json);

        foreach (var pair in dictionary)
        {
            var userTok = JsonSerializer.Deserialize<BoxUserToken>(pair.Value);
            // Entries that deserialize to null are skipped, so there is one combobox row per
            // readable saved account.
            if (userTok != null)
            {
                result.Add(new ComboboxDriveUsers()
                {
                    Name = userTok.Name,
                    Email = userTok.Email,
                });
            }
        }

        return Task.FromResult(result);
    }

    public async Task DownloadFile(string path, MIVENORDriveFileInfo filesInfo, CancellationToken cancellationToken, CallbackDownloadFile callbackExecute)
    {
        long totalBytesRead = 0;
        // An unknown or zero size turns off per-chunk progress updates, and the file is then
        // pre-sized to 0.
        long totalBytes = filesInfo.Size ?? 0;
        var languageService = ServiceProvider.GetService<ILanguageService>();

        // The linked source cancels when the caller's token does and also when its own idle timer
        // fires, which lets the catch below tell a stall apart from a user cancel.
        using (CancellationTokenSource downloadStreamReadCancelTokenSrc = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
        {
            try
            {
                var client = new BoxClient(_oauthBox);

                // GetFullPath resolves ".." segments, so a Path or Name such as ../x ends up
                // outside the base folder and fails the check below.
                string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(path) ? Directory.GetCurrentDirectory() : path);
                string folderPath = Path.GetFullPath(Path.Join(baseFolder, filesInfo.Path));
                string filePath = Path.GetFullPath(Path.Join(folderPath, filesInfo.Name));

                if (!IsInsideFolder(baseFolder, folderPath) || !IsInsideFolder(baseFolder, filePath))
                {
                    throw new InvalidDataException("The item path does not lie inside the download folder.");
                }

                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists.
                Directory.CreateDirectory(folderPath);

                var downloadStream = await client.Downloads.DownloadFileAsync(filesInfo.Id, cancellationToken: downloadStreamReadCancelTokenSrc.Token);

                if (downloadStream == null)
                {
                    // A null stream is raised as SocketException, the same type a stalled read
                    // produces below.
                    throw new SocketException();
                }

                using (downloadStream)
                using (FileStream fileStream = new FileStream(
                    filePath,
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.Read,
                    16384,
                    true))
                {
                    int bufferSize = 16384;
                    byte[] buffer = new byte[bufferSize];
                    int bytesRead;

                    // Cấp phát không gian hard disk ngay lập tức (có thể bỏ qua nếu không cần)
                    fileStream.SetLength(totalBytes);

                    // The two-minute limit is armed before the first read. After each chunk,
                    // TryReset clears the timer and CancelAfter at the loop end starts a fresh two
                    // minutes, so the limit applies to each gap between chunks, not to the whole
                    // download.
                    downloadStreamReadCancelTokenSrc.CancelAfter(TimeSpan.FromMinutes(2));
                    while ((bytesRead = await downloadStream.ReadAsync(buffer, downloadStreamReadCancelTokenSrc.Token)) > 0)
                    {
                        downloadStreamReadCancelTokenSrc.TryReset();
                        await fileStream.WriteAsync(buffer.AsMemory(0, bytesRead), downloadStreamReadCancelTokenSrc.Token);
                        totalBytesRead += bytesRead;

                        if (totalBytes > 0)
                        {
                            // Decimal division keeps the fraction before scaling, and the cast
                            // then truncates: 3,000 of 12,000 bytes gives 25, and 1 of 3 gives 33.
                            filesInfo.Progress = (int)((decimal)totalBytesRead / (decimal)totalBytes * 100);
                            filesInfo.Status = languageService.GetMessageMutiLanguage("Drive.Status_Downloading");
                            // The callback is awaited on every chunk, so a slow callback slows the
                            // download. A null callback is skipped.
                            await (callbackExecute?.Invoke(filesInfo) ?? Task.CompletedTask);
                        }
                        downloadStreamReadCancelTokenSrc.CancelAfter(TimeSpan.FromMinutes(2));
                    }

                    // The final 100 percent and Completed status are sent even when the size was
                    // unknown and no progress was reported.
                    filesInfo.Progress = 100;
                    filesInfo.Status = languageService.GetMessageMutiLanguage("Drive.Status_Completed");
                    await (callbackExecute?.Invoke(filesInfo) ?? Task.CompletedTask);
                }
            }
            catch (OperationCanceledException)
            {
                // If the caller's token is not cancelled but the linked source is, the idle timer
                // fired, and that becomes SocketException. A caller cancel is rethrown unchanged.
                if (!cancellationToken.IsCancellationRequested && downloadStreamReadCancelTokenSrc.IsCancellationRequested)
                {
                    throw new SocketException();
                }
                else
                {
                    throw;
                }
            }
        }
    }

    // Helper methods
    private static bool IsInsideFolder(string baseFolder, string fullPath)
    {
        // The added separator stops a sibling such as C:\dl2 from matching C:\dl. The comparison
        // ignores case, and the base folder itself does not match.
        string root = Path.TrimEndingDirectorySeparator(baseFolder) + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    private async Task GetAuthenticatedClientAsync(string email, CancellationToken cancellationToken)
    {
        var boxClient = default(BoxClient);

        // A saved token is tried first. An empty email, no saved token, or a token that fails
        // (giving null) falls through to a new OAuth session.
        if (!string.IsNullOrEmpty(email))
        {
            var userToken = GetToken(email);
            if (userToken != null)
            {
                boxClient = await GetAuthenticatedClientAsync(userToken, cancellationToken);
            }
        }

        if (boxClient == null)
        {
            // The new token is stored before GetUserMeAsync so that call is authenticated with it.
            // The user's login becomes the key under which the token is saved.
            var token = await MIVENORDriveService.RequestOauthSessionAsync<AccessToken>(DriveServiceEnum.BoxDrive, cancellationToken);
            await _oauthBox.TokenStorage.StoreAsync(token);

            // Call someone API to get info with accesstoken
            var client = new BoxClient(_oauthBox);
            var user = await client.Users.GetUserMeAsync(cancellationToken: cancellationToken);

            var tokenUser = new BoxUserToken()
            {
                AccessTokenField = token.AccessTokenField,
                RefreshToken = token.RefreshToken,
                Name = user.Name,
                Email = user.Login,
            };

            SaveTokenToStorage(tokenUser);
        }
    }

    private BoxUserToken GetToken(string email)
    {
        var json = MIVENOREncryption.DPApiDecryptString(AppSettingUtils.BoxToken);
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }

        var dictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(json);

        // The email lookup uses the dictionary's default, case-sensitive comparer, so it must
        // match the login saved earlier exactly.
        if (dictionary == null || !dictionary.TryGetValue(email, out string value) || string.IsNullOrEmpty(value))
        {
            return null;
        }

        return JsonSerializer.Deserialize<BoxUserToken>(value);
    }

    private async Task<BoxClient> GetAuthenticatedClientAsync(BoxUserToken token, CancellationToken cancellationToken)
    {
        try
        {
            await _oauthBox.TokenStorage.StoreAsync(new AccessToken()
            {
                AccessTokenField = token.AccessTokenField,
                RefreshToken = token.RefreshToken
            });
            var client = new BoxClient(_oauthBox);
            var user = await client.Users.GetUserMeAsync(cancellationToken: cancellationToken);
            // Storage is read back after the API call so that a token RefreshTokenAsync may have
            // stored during that call is the one saved, not the one passed in.
            var tokenStore = await _oauthBox.TokenStorage.GetAsync();

            if (tokenStore != null)
            {
                var tokenUser = new BoxUserToken()
                {
                    AccessTokenField = tokenStore.AccessTokenField,
                    RefreshToken = tokenStore.RefreshToken,
                    Name = token.Name,
                    Email = token.Email,
                };

                SaveTokenToStorage(tokenUser);
            }

            return client;
        }
        catch (TaskCanceledException)
        {
            throw;
        }
        catch (BoxSdkException ex)
        {
            // The SDK can wrap a cancellation in BoxSdkException. This check spots it by message
            // text so it still surfaces as a cancellation rather than as null.
            if (ex.Message.Contains("System.Threading.Tasks.TaskCanceledException"))
            {
                throw new TaskCanceledException();
            }

            // Null tells the caller the saved token is unusable, which makes it start a new OAuth
            // session.
            return null;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    private void SaveTokenToStorage(BoxUserToken token)
    {
        Dictionary<string, string> dictionary;

        var json = MIVENOREncryption.DPApiDecryptString(AppSettingUtils.BoxToken);
        if (!string.IsNullOrEmpty(json))
        {
            dictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(json) ?? new Dictionary<string, string>();
        }
        else
        {
            dictionary = new Dictionary<string, string>();
        }

        // Other accounts' entries are kept and this email's entry is overwritten. The whole
        // dictionary is then re-encrypted and written back to the setting.
        dictionary[token.Email] = JsonSerializer.Serialize(token);

        AppSettingUtils.BoxToken = MIVENOREncryption.DPApiEncryptString(JsonSerializer.Serialize(dictionary));
    }
}

/// <summary>
/// Authentication object handed to BoxClient. Tokens are kept in memory, refresh and revoke go
/// through MIVENORDriveService, and the methods that would need a client id and secret throw
/// NotSupportedException.
/// </summary>
public class BoxCustomOauth2 : IAuthentication
{
    public ITokenStorage TokenStorage { get; }

    public BoxCustomOauth2()
    {
        // Storage starts empty, so RetrieveTokenAsync throws until a token has been stored.
        TokenStorage = new InMemoryTokenStorage(null);
    }

    [Obsolete("LMS BE oauth, client id and secret not available in app")]
    public string GetAuthorizeUrl(GetAuthorizeUrlOptions options = null)
    {
        throw new NotSupportedException();
    }

    [Obsolete("LMS BE oauth, client id and secret not available in app")]
    public Task<AccessToken> GetTokensAuthorizationCodeGrantAsync(string authorizationCode, NetworkSession networkSession = null)
    {
        return Task.FromException<AccessToken>(new NotSupportedException());
    }

    public async Task<AccessToken> RetrieveTokenAsync(NetworkSession networkSession = null)
    {
        AccessToken accessToken = await TokenStorage.GetAsync().ConfigureAwait(false);
        if (accessToken == null)
        {
            throw new BoxSdkException("Access and refresh tokens not available. Authenticate before making any API call first.");
        }

        return accessToken;
    }

    public async Task<AccessToken> RefreshTokenAsync(NetworkSession networkSession = null)
    {
        AccessToken accessToken = await RetrieveTokenAsync(networkSession).ConfigureAwait(false);

        // The refreshed token replaces the old one in storage, which is where BoxDriveService
        // reads it back after API calls.
        var refreshedToken = await MIVENORDriveService.RefreshAccessTokenAsync<AccessToken>(DriveServiceEnum.BoxDrive, accessToken.RefreshToken);
        await TokenStorage.StoreAsync(refreshedToken).ConfigureAwait(false);
        return refreshedToken;
    }

    public async Task<string> RetrieveAuthorizationHeaderAsync(NetworkSession networkSession = null)
    {
        AccessToken accessToken = await RetrieveTokenAsync(networkSession).ConfigureAwait(false);
        // The header value has the form Bearer followed by a space and the access token.
        return string.Concat("Bearer", " ", accessToken.AccessTokenField);
    }

    public async Task RevokeTokenAsync(NetworkSession networkSession = null)
    {
        AccessToken token = await RetrieveTokenAsync();
        // Only the access token is sent for revocation, and the stored token is left in place.
        await MIVENORDriveService.RevokeAccessTokenAsync(DriveServiceEnum.BoxDrive, token.AccessTokenField).ConfigureAwait(false);
    }

    [Obsolete("LMS BE oauth, client id and secret not available in app")]
    public Task<AccessToken> DownscopeTokenAsync(IReadOnlyList<string> scopes, string resource = null, string sharedLink = null, NetworkSession networkSession = null)
    {
        return Task.FromException<AccessToken>(new NotSupportedException());
    }
}
