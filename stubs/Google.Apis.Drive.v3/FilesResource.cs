// Stand-in for Google.Apis.Drive.v3.FilesResource (see DriveService.cs): Get and List read the local
// folder that stands for the drive; a Get request downloads the local file.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Download;

namespace Google.Apis.Drive.v3
{
    public class FilesResource
    {
        private readonly DriveService _service;

        public FilesResource(DriveService service)
        {
            _service = service;
        }

        public virtual GetRequest Get(string fileId)
        {
            return new GetRequest(fileId);
        }

        public virtual ListRequest List()
        {
            return new ListRequest();
        }

        public class GetRequest
        {
            public GetRequest(string fileId)
            {
                FileId = fileId;
                MediaDownloader = new LocalMediaDownloader();
            }

            public virtual string FileId { get; }

            /// <summary>Kept for the caller; every field is filled.</summary>
            public virtual string Fields { get; set; }

            public LocalMediaDownloader MediaDownloader { get; }

            public Task<Data.File> ExecuteAsync(CancellationToken cancellationToken = default)
            {
                cancellationToken.ThrowIfCancellationRequested();
                return Task.FromResult(DriveService.Describe(DriveService.ToFullPath(FileId)));
            }

            /// <summary>Copies the file into the stream in chunks, reporting progress after each chunk.</summary>
            public async Task<IDownloadProgress> DownloadAsync(Stream stream, CancellationToken cancellationToken = default)
            {
                string fullPath = DriveService.ToFullPath(FileId);
                // A missing file throws here; the library's download reports a Failed progress
                // instead of throwing.
                if (!File.Exists(fullPath))
                {
                    throw DriveService.NotFound(FileId);
                }

                return await MediaDownloader.CopyAsync(fullPath, stream, cancellationToken).ConfigureAwait(false);
            }
        }

        public class ListRequest
        {
            /// <summary>Only the form "'&lt;folder id&gt;' in parents ..." is read.</summary>
            public virtual string Q { get; set; }

            public virtual string Fields { get; set; }

            public virtual int? PageSize { get; set; }

            public virtual string PageToken { get; set; }

            public Task<Data.FileList> ExecuteAsync(CancellationToken cancellationToken = default)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Only "'id' in parents" is read from Q. Any other query lists root, where the API
                // would filter by it.
                var match = Regex.Match(Q ?? "", @"'([^']*)'\s+in\s+parents");
                string folder = DriveService.ToFullPath(match.Success ? match.Groups[1].Value : "root");

                var children = Directory.Exists(folder)
                    ? Directory.GetDirectories(folder).OrderBy(p => p, StringComparer.OrdinalIgnoreCase)
                        .Concat(Directory.GetFiles(folder).OrderBy(p => p, StringComparer.OrdinalIgnoreCase))
                        .ToList()
                    : new System.Collections.Generic.List<string>();

                int skip = int.TryParse(PageToken, out int token) ? token : 0;
                int take = PageSize ?? 100;
                var page = children.Skip(skip).Take(take).Select(DriveService.Describe).ToList();

                return Task.FromResult(new Data.FileList
                {
                    Files = page,
                    NextPageToken = skip + take < children.Count ? (skip + take).ToString() : null,
                });
            }
        }
    }

    /// <summary>
    /// Stands for the media downloader of a Get request: raises ProgressChanged as the local file is
    /// copied, like Google.Apis.Download.MediaDownloader does for a download.
    /// </summary>
    public class LocalMediaDownloader
    {
        public event Action<IDownloadProgress> ProgressChanged;

        public int ChunkSize { get; set; } = 10 * 1024 * 1024;

        internal async Task<IDownloadProgress> CopyAsync(string fullPath, Stream stream, CancellationToken cancellationToken)
        {
            long downloaded = 0;
            IDownloadProgress progress;
            try
            {
                using (var source = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read, 81920, true))
                {
                    // Reads are capped at 81920 bytes, so progress comes per 80 KB read rather
                    // than per ChunkSize as in the library.
                    byte[] buffer = new byte[Math.Min(ChunkSize, 81920)];
                    int read;
                    while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) > 0)
                    {
                        await stream.WriteAsync(buffer, 0, read, cancellationToken).ConfigureAwait(false);
                        downloaded += read;
                        ProgressChanged?.Invoke(new Progress(DownloadStatus.Downloading, downloaded, null));
                    }
                }

                progress = new Progress(DownloadStatus.Completed, downloaded, null);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                progress = new Progress(DownloadStatus.Failed, downloaded, ex);
            }

            ProgressChanged?.Invoke(progress);
            return progress;
        }

        private class Progress : IDownloadProgress
        {
            public Progress(DownloadStatus status, long bytesDownloaded, Exception exception)
            {
                Status = status;
                BytesDownloaded = bytesDownloaded;
                Exception = exception;
            }

            public DownloadStatus Status { get; }

            public long BytesDownloaded { get; }

            public Exception Exception { get; }
        }
    }
}
