// Stand-in for Box.Sdk.Gen.Managers (see ../BoxClient.cs): the managers read the local folder that
// stands for the account's files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Box.Sdk.Gen.Schemas;

namespace Box.Sdk.Gen.Managers
{
    public class FindAppItemForSharedLinkHeaders
    {
        /// <summary>The header value, "shared_link=&lt;url&gt;".</summary>
        public FindAppItemForSharedLinkHeaders(string boxapi)
        {
            Boxapi = boxapi;
        }

        public string Boxapi { get; }
    }

    public class GetFolderItemsQueryParams
    {
        public long? Offset { get; set; }

        public long? Limit { get; set; }
    }

    public class SharedLinksAppItemsManager
    {
        private readonly BoxClient _client;

        public SharedLinksAppItemsManager(BoxClient client)
        {
            _client = client;
        }

        public async Task<AppItem> FindAppItemForSharedLinkAsync(FindAppItemForSharedLinkHeaders headers, CancellationToken cancellationToken = default)
        {
            await _client.EnsureSignedInAsync().ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            string link = (headers?.Boxapi ?? "").Trim();
            if (link.StartsWith("shared_link=", StringComparison.Ordinal))
            {
                link = link.Substring("shared_link=".Length);
            }

            if (!Uri.TryCreate(link, UriKind.Absolute, out Uri uri))
            {
                throw new BoxApiException($"Bad shared link: {link}.", 400);
            }

            // The first segment is the link kind (s, folder, file); the rest names the item.
            string[] segments = uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // This stub resolves the link to a path in the local folder, unlike the SDK, which
            // asks the Box API for the item.
            string name = string.Join("/", segments.Skip(1).Select(Uri.UnescapeDataString));
            string fullPath = BoxClient.ToFullPath(name, allowPath: true);
            bool isFolder = Directory.Exists(fullPath);

            return new AppItem(new Dictionary<string, object>
            {
                ["id"] = BoxClient.ToId(fullPath),
                ["type"] = isFolder ? "folder" : "file",
                ["name"] = Path.GetFileName(fullPath),
                ["modified_at"] = (isFolder ? Directory.GetLastWriteTimeUtc(fullPath) : File.GetLastWriteTimeUtc(fullPath)).ToString("yyyy-MM-ddTHH:mm:ssZ"),
            });
        }
    }

    public class FoldersManager
    {
        private readonly BoxClient _client;

        public FoldersManager(BoxClient client)
        {
            _client = client;
        }

        /// <summary>The folder with the first page (100 entries) of its items and their total count, as Box gives it.</summary>
        public async Task<FolderFull> GetFolderByIdAsync(string folderId, object queryParams = null, object headers = null, CancellationToken cancellationToken = default)
        {
            // The query parameters and headers are ignored here, unlike the SDK, which sends them
            // with the request.
            string fullPath = BoxClient.ToFullPath(folderId);
            return new FolderFull
            {
                Id = BoxClient.ToId(fullPath),
                Name = Path.GetFileName(fullPath),
                ItemCollection = await GetFolderItemsAsync(folderId, null, null, cancellationToken).ConfigureAwait(false),
            };
        }

        /// <summary>One page of a folder's items: folders first, then files, each by name, from the offset on.</summary>
        public async Task<Items> GetFolderItemsAsync(string folderId, GetFolderItemsQueryParams queryParams = null, object headers = null, CancellationToken cancellationToken = default)
        {
            await _client.EnsureSignedInAsync().ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            string fullPath = BoxClient.ToFullPath(folderId);
            if (!Directory.Exists(fullPath))
            {
                throw new BoxApiException($"Not a folder: {folderId}.", 404);
            }

            var entries = Directory.GetDirectories(fullPath).OrderBy(p => p, StringComparer.OrdinalIgnoreCase)
                .Select(p => new FileFullOrFolderMiniOrWebLink { FolderMini = new FolderMini { Id = BoxClient.ToId(p), Name = Path.GetFileName(p) } })
                .Concat(Directory.GetFiles(fullPath).OrderBy(p => p, StringComparer.OrdinalIgnoreCase)
                    .Select(p => new FileFullOrFolderMiniOrWebLink { FileFull = FilesManager.Describe(p) }))
                .ToList();
            long offset = queryParams?.Offset ?? 0, limit = queryParams?.Limit ?? 100;

            return new Items { Entries = entries.Skip((int)offset).Take((int)limit).ToList(), TotalCount = entries.Count };
        }
    }

    public class FilesManager
    {
        private readonly BoxClient _client;

        public FilesManager(BoxClient client)
        {
            _client = client;
        }

        public async Task<FileFull> GetFileByIdAsync(string fileId, object queryParams = null, object headers = null, CancellationToken cancellationToken = default)
        {
            await _client.EnsureSignedInAsync().ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            string fullPath = BoxClient.ToFullPath(fileId);
            if (!File.Exists(fullPath))
            {
                throw new BoxApiException($"Not a file: {fileId}.", 404);
            }

            return Describe(fullPath);
        }

        internal static FileFull Describe(string fullPath)
        {
            var info = new FileInfo(fullPath);
            return new FileFull
            {
                Id = BoxClient.ToId(fullPath),
                Name = info.Name,
                Size = info.Length,
                ModifiedAt = new DateTimeOffset(info.LastWriteTimeUtc, TimeSpan.Zero),
            };
        }
    }

    public class DownloadsManager
    {
        private readonly BoxClient _client;

        public DownloadsManager(BoxClient client)
        {
            _client = client;
        }

        /// <summary>Opens the local file for reading; the caller disposes the stream.</summary>
        public async Task<Stream> DownloadFileAsync(string fileId, object queryParams = null, object headers = null, CancellationToken cancellationToken = default)
        {
            await _client.EnsureSignedInAsync().ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            string fullPath = BoxClient.ToFullPath(fileId);
            if (!File.Exists(fullPath))
            {
                throw new BoxApiException($"Not a file: {fileId}.", 404);
            }

            return new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read, 16384, true);
        }
    }

    public class UsersManager
    {
        private readonly BoxClient _client;

        public UsersManager(BoxClient client)
        {
            _client = client;
        }

        /// <summary>The signed-in user is the local account that owns the folder.</summary>
        public async Task<UserFull> GetUserMeAsync(object queryParams = null, object headers = null, CancellationToken cancellationToken = default)
        {
            await _client.EnsureSignedInAsync().ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            // This stub builds the user from the local account, unlike the SDK, which asks the Box
            // API for the signed-in user.
            return new UserFull
            {
                Name = Environment.UserName,
                Login = Environment.UserName + "@" + Environment.MachineName,
            };
        }
    }
}
