/*
 * Lists and downloads Google Drive items for a shared-link URL on behalf of a stored Google
 * account. Auth resolves the account, replaces the static DriveService with one authorized by
 * GoogleCredentialWithLMS, and reads the item from the URL. For a folder, it also returns the
 * folder's direct children. GetChildrenFolderAndFile and DownloadFile use that same static
 * service, so Auth has to run first. DownloadFile streams one item to disk, reports progress
 * through a callback, and turns a two-minute stall into a SocketException. GetComboboxDriveUsers
 * reads the saved accounts from an encrypted app setting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Google.Apis.Drive.v3;
using Google.Apis.Services;
using Google.Apis.Drive.v3.Data;
using GarbeRa.Services.Models.API;
using System.Text.Json;
using System.IO;
using GarbeRa.Services.Utils;
using GarbeRa.Services.Constants;
using System.Threading;
using GarbeRa.Services.Core;
using System.Net;
using Google;
using Google.Apis.Download;
using System;
using System.Linq;
using System.Net.Sockets;

namespace GarbeRa.Services.Impl;

internal class GoogleDriveService : IGoogleDriveService
{
    private static GoogleDriveService _instance = null;
    private static MIVENORGoogleDataStore _googleDataStore = new MIVENORGoogleDataStore();
    /// <summary>
    /// Shared by every call and swapped out on each Auth. Until then, it carries no credential.
    /// </summary>
    private static DriveService _googleApiDriveService = new DriveService();

    public string _redirectUri { get; } = MIVENORDriveService.LMS_OAUTH_CALLBACK;
    public static GoogleDriveService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GoogleDriveService();
            }

            return _instance;
        }
    }


    private GoogleDriveService() { }

    /// <summary>
    /// The first entry is always the item named by the URL. When that item is a folder, its direct
    /// children follow.
    /// </summary>
    public async Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken)
    {
        List<MIVENORDriveFileInfo> result = new List<MIVENORDriveFileInfo>();

        await GetGoogleApiCredential(email, cancellationToken);

        var getRequest = _googleApiDriveService.Files.Get(GetDriveId(url));
        // Restricts the response to these fields. Other properties of the returned file stay
        // unset.
        getRequest.Fields = "id, name, mimeType, size, fileExtension, parents, modifiedTime";

        var driveFileInfo = await getRequest.ExecuteAsync(cancellationToken);

        result.Add(new MIVENORDriveFileInfo()
        {
            Name = driveFileInfo.Name,
            Id = driveFileInfo.Id,
            Size = driveFileInfo.Size,
            Type = driveFileInfo.Name,
            Path = "",
            Modified = driveFileInfo.ModifiedTimeDateTimeOffset?.DateTime.ToLocalTime(),
            IsFolder = driveFileInfo.MimeType == "application/vnd.google-apps.folder"
        });

        if (driveFileInfo.MimeType == "application/vnd.google-apps.folder")
        {
            result.AddRange(await GetChildrenFolderAndFile(result[0], cancellationToken));

            // Clears Path on every entry, including the children that GetChildrenFolderAndFile
            // gave a "/" plus root-name path. As a result, DownloadFile writes them directly into
            // the chosen folder instead of a subfolder named after the root.
            result.ForEach(item => item.Path = "");
        }

        return result;
    }

    /// <summary>
    /// Lists only the direct children of the folder, not deeper levels, and returns an empty list
    /// for a non-folder. Each child's Path is the parent's Path plus "/" plus the parent's Name.
    /// For example, a parent with Path "" and Name "Docs" gives children the Path "/Docs".
    /// </summary>
    public async Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo folder, CancellationToken cancellationToken = default)
    {
        List<MIVENORDriveFileInfo> result = new List<MIVENORDriveFileInfo>();

        if (!folder.IsFolder)
        {
            return result;
        }

        FilesResource.ListRequest listRequest = _googleApiDriveService.Files.List();
        // Matches items that are not in the trash and whose parents include this folder id.
        listRequest.Q = "'" + folder.Id + "' in parents and trashed = false";
        listRequest.Fields = "nextPageToken, files(id, name, mimeType, size, fileExtension, parents, modifiedTime)";
        // Pages of 100 are read until nextPageToken runs out, and each page is appended to the first.
        listRequest.PageSize = 100;
        var listResult = await listRequest.ExecuteAsync(cancellationToken);
        var nextPageToken = listResult.NextPageToken;
        // The same request object is re-sent with each token, and every page's files are merged
        // into the first result.
        while (!string.IsNullOrEmpty(nextPageToken))
        {
            listRequest.PageToken = nextPageToken;
            var pageResult = await listRequest.ExecuteAsync(cancellationToken);
            foreach (var pageFile in pageResult.Files)
            {
                listResult.Files.Add(pageFile);
            }
            nextPageToken = pageResult.NextPageToken;
        }

        if (listResult.Files.Count > 0)
        {
            listResult.Files.ToList().ForEach(file =>
            {
                result.Add(new MIVENORDriveFileInfo()
                {
                    Name = file.Name,
                    Id = file.Id,
                    Size = file.Size,
                    Type = file.Name,
                    Path = folder.Path + "/" + folder.Name,
                    Modified = file.ModifiedTimeDateTimeOffset?.DateTime.ToLocalTime(),
                    IsFolder = file.MimeType == "application/vnd.google-apps.folder"
                });
            });

            return result;
        }
        else
        {
            return result;
        }
    }

    public Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers()
    {
        List<ComboboxDriveUsers> result = new List<ComboboxDriveUsers>();

        // The decrypted setting is a JSON object that maps each email to a serialized
        // GoogleUserModel. A blank setting yields an empty list.
        string googleToken = MIVENOREncryption.DPApiDecryptString(AppSettingUtils.GoogleToken);

        if (!string.IsNullOrWhiteSpace(googleToken))
        {
            var googleTokenObj = JsonSerializer.Deserialize<Dictionary<string, string>>(googleToken);

            foreach (var (email, tokenResp) in googleTokenObj)
            {
                var googleUser = JsonSerializer.Deserialize<GoogleUserModel>(tokenResp);
                result.Add(new ComboboxDriveUsers()
                {
                    Name = googleUser?.IdTokenJwtName ?? email,
                    Email = email
                });
            }
        }

        return Task.FromResult(result);
    }
    /// <summary>
    /// Writes the item under path, using its Path as the relative subfolder. Progress callbacks
    /// fire while bytes arrive, and one awaited callback fires at completion.
    /// </summary>
    public async Task DownloadFile(string path, MIVENORDriveFileInfo filesInfo, CancellationToken cancellationToken, CallbackDownloadFile callbackExecute) {
        var languageService = ServiceProvider.GetService<ILanguageService>();

        using CancellationTokenSource downloadStreamReadCancelTokenSrc = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        try
        {
            var getRequest = _googleApiDriveService.Files.Get(filesInfo.Id);

            // Both slash styles become the platform separator. A null Path leaves the file
            // directly under path.
            string tempParentFolderPath = filesInfo.Path?.Replace("/", Path.DirectorySeparatorChar.ToString())
                                                        .Replace('\\', Path.DirectorySeparatorChar) ?? string.Empty;

            string parentFolderPath = Path.Combine(path, tempParentFolderPath);

            string filePath = Path.Combine(parentFolderPath, filesInfo.Name);

            // Rejects items whose Path or Name, for example through ".." segments, would place the
            // file outside the download folder.
            if (!IsInsideFolder(path, parentFolderPath) || !IsInsideFolder(path, filePath))
            {
                throw new IOException($"The drive item '{filesInfo.Name}' resolves outside the download folder.");
            }

            Directory.CreateDirectory(parentFolderPath);

            using FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true);

            // Preallocates the file to the reported size, or to zero when the size is unknown.
            fs.SetLength(filesInfo.Size.GetValueOrDefault());

            long lastBytesDownloaded = 0;

            getRequest.MediaDownloader.ProgressChanged += (IDownloadProgress p) =>
            {
                const int multiply = 100;

                // Only forward progress counts as activity. Repeated reports with the same byte
                // count do not extend the timeout.
                if (p.BytesDownloaded > lastBytesDownloaded)
                {
                    lastBytesDownloaded = p.BytesDownloaded;

                    // Together with CancelAfter below, this restarts the two-minute window each
                    // time new bytes arrive. Two minutes with no new bytes cancels the linked
                    // token.
                    downloadStreamReadCancelTokenSrc.TryReset();

                    if (p.Status == DownloadStatus.Downloading)
                    {
                        // Skips percent reporting when the size is zero or unknown, which avoids
                        // dividing by zero.
                        if (filesInfo.Size > 0)
                        {
                            // For example, 512 bytes downloaded of 2048 gives 0.25 × 100 = 25.
                            var percent = (int)((decimal)(p.BytesDownloaded / (decimal)filesInfo.Size) * multiply);

                            filesInfo.Progress = percent;

                            filesInfo.Status = languageService.GetMessageMutiLanguage("Drive.Status_Downloading");

                            // The returned task is not awaited here, unlike the completion
                            // callback below.
                            callbackExecute?.Invoke(filesInfo);
                        }
                    }

                    downloadStreamReadCancelTokenSrc.CancelAfter(TimeSpan.FromMinutes(2)); // Reset time wait
                }
            };

            // Starts the first window before any progress has been reported.
            downloadStreamReadCancelTokenSrc.CancelAfter(TimeSpan.FromMinutes(2));

            await getRequest.DownloadAsync(fs, downloadStreamReadCancelTokenSrc.Token);

            // Set to 100 on completion regardless of the last percent that was reported.
            filesInfo.Progress = 100;

            filesInfo.Status = languageService.GetMessageMutiLanguage("Drive.Status_Completed");

            if (callbackExecute != null)
            {
                await callbackExecute.Invoke(filesInfo);
            }
        }
        catch (OperationCanceledException)
        {
            // if read from download stream hang, raise exception manual to upper and retry. If not, check condition for pass down the exception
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
    /// <summary>
    /// Uses the stored account for the email when there is one. Otherwise, it runs a new OAuth
    /// session and stores the resulting account.
    /// </summary>
    private async Task GetGoogleApiCredential(string email, CancellationToken cancellationToken)
    {
        GoogleCredentialWithLMS googleCredentialWithLMS = null;
        GoogleUserModel currentUser = await _googleDataStore.GetAsync<GoogleUserModel>(email);

        if (currentUser != null)
        {
            googleCredentialWithLMS = new GoogleCredentialWithLMS(currentUser, _googleDataStore);
        }
        else
        {
            GoogleUserModel user = await MIVENORDriveService.RequestOauthSessionAsync<GoogleUserModel>(DriveServiceEnum.GoogleDrive, cancellationToken);
            await _googleDataStore.StoreAsync("", user);
            googleCredentialWithLMS = new GoogleCredentialWithLMS(user, _googleDataStore);
        }

        // The credential's Initialize runs when this service builds its HTTP client, which
        // attaches the token interceptor and the 401 handler.
        _googleApiDriveService = new DriveService(new BaseClientService.Initializer
        {
            HttpClientInitializer = googleCredentialWithLMS
        });
    }

    /// <summary>
    /// Both paths are made absolute and given a trailing separator before the prefix test, so a
    /// base of C:\data matches C:\data\x but not C:\data2\x. The comparison ignores case.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string candidate)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
        if (!root.EndsWith(Path.DirectorySeparatorChar))
        {
            root += Path.DirectorySeparatorChar;
        }

        string full = Path.GetFullPath(string.IsNullOrEmpty(candidate) ? "." : candidate);
        if (!full.EndsWith(Path.DirectorySeparatorChar))
        {
            full += Path.DirectorySeparatorChar;
        }

        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The file, spreadsheet and document pattern is tried before the folder pattern. For example,
    /// ".../document/d/Ab-1_x/edit" yields "Ab-1_x" and ".../folders/Xy9" yields "Xy9".
    /// </summary>
    private string GetDriveId(string url)
    {
        string regexFile = @"(?:file|spreadsheets|document)/d/([a-zA-Z0-9_-]+)";
        string regexFolder = @"folders/([a-zA-Z0-9_-]+)";

        var matchFile = System.Text.RegularExpressions.Regex.Match(url, regexFile);
        if (matchFile.Success)
        {
            return matchFile.Groups[1].Value;
        }

        var matchFolder = System.Text.RegularExpressions.Regex.Match(url, regexFolder);
        if (matchFolder.Success)
        {
            return matchFolder.Groups[1].Value;
        }

        // Any other URL raises a GoogleApiException carrying 404, so callers can handle it like a
        // missing Drive item.
        throw new GoogleApiException("Invalid Google Drive URL")
        {
            HttpStatusCode = HttpStatusCode.NotFound
        };
    }
}
