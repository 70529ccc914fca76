// Stand-in for the NuGet package Google.Apis.Drive.v3 (not served by the registry here). It holds only
// the members GarbeRa's GoogleDriveService calls. DriveService builds on the real Google.Apis
// BaseClientService (so the credential initializer is applied as usual), but its requests do not go to
// Google: they browse and download from a local folder that stands for "My Drive". The folder is named
// by the setting "GoogleDriveLocalFolder" (appSettings of the running program's .config) or, when that
// is empty, by the environment variable GARBERA_GOOGLE_DRIVE_FOLDER.
// Item ids: "root" is the folder itself; any other item's id is its path relative to the folder
// ("/" separated), base64url-encoded, so it fits the id pattern of Drive links (.../folders/<id>,
// .../file/d/<id>).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Google.Apis.Services;

namespace Google.Apis.Drive.v3
{
    public class DriveService : BaseClientService
    {
        public const string SettingName = "GoogleDriveLocalFolder";
        public const string EnvironmentName = "GARBERA_GOOGLE_DRIVE_FOLDER";
        public const string FolderMimeType = "application/vnd.google-apps.folder";

        public DriveService() : this(new Initializer())
        {
        }

        public DriveService(Initializer initializer) : base(initializer)
        {
            Files = new FilesResource(this);
        }

        public virtual FilesResource Files { get; }

        public override string Name => "drive";

        public override string BaseUri => "https://www.googleapis.com/drive/v3/";

        public override string BasePath => "drive/v3/";

        public override IList<string> Features => new string[0];

        /// <summary>The local folder that stands for the drive; a missing setting or folder is a 404.</summary>
        internal static string RootFolder
        {
            get
            {
                string folder = ConfigurationManager.AppSettings[SettingName];
                if (string.IsNullOrWhiteSpace(folder))
                {
                    folder = Environment.GetEnvironmentVariable(EnvironmentName);
                }

                if (string.IsNullOrWhiteSpace(folder) || !Directory.Exists(folder))
                {
                    throw new GoogleApiException("drive", $"No local drive folder: set {SettingName} or {EnvironmentName}.")
                    {
                        HttpStatusCode = HttpStatusCode.NotFound
                    };
                }

                return Path.GetFullPath(folder);
            }
        }

        internal static string ToId(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return "root";
            }

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(relativePath)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>Maps an id back to a full local path inside the root; an unknown id is a 404.</summary>
        internal static string ToFullPath(string id)
        {
            string root = RootFolder;
            if (string.IsNullOrEmpty(id) || id == "root")
            {
                return root;
            }

            string relative;
            try
            {
                string base64 = id.Replace('-', '+').Replace('_', '/');
                base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
                relative = Encoding.UTF8.GetString(Convert.FromBase64String(base64));
            }
            catch (FormatException)
            {
                throw NotFound(id);
            }

            string full = Path.GetFullPath(Path.Combine(root, relative.Replace('/', Path.DirectorySeparatorChar)));
            string rootWithSeparator = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            if (!full.StartsWith(rootWithSeparator, StringComparison.OrdinalIgnoreCase) || (!File.Exists(full) && !Directory.Exists(full)))
            {
                throw NotFound(id);
            }

            return full;
        }

        internal static Data.File Describe(string fullPath)
        {
            string root = RootFolder;
            string relative = fullPath.Length > root.Length ? fullPath.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/') : "";
            string parentRelative = relative.Contains("/") ? relative.Substring(0, relative.LastIndexOf('/')) : "";
            bool isFolder = Directory.Exists(fullPath);

            return new Data.File
            {
                Id = ToId(relative),
                Name = relative == "" ? Path.GetFileName(root.TrimEnd(Path.DirectorySeparatorChar)) : Path.GetFileName(fullPath),
                MimeType = isFolder ? FolderMimeType : MimeMapping(fullPath),
                Size = isFolder ? (long?)null : new FileInfo(fullPath).Length,
                FileExtension = isFolder ? null : Path.GetExtension(fullPath).TrimStart('.'),
                Parents = relative == "" ? new List<string>() : new List<string> { ToId(parentRelative) },
                ModifiedTimeDateTimeOffset = new DateTimeOffset(isFolder ? Directory.GetLastWriteTimeUtc(fullPath) : File.GetLastWriteTimeUtc(fullPath), TimeSpan.Zero),
            };
        }

        internal static GoogleApiException NotFound(string id)
        {
            return new GoogleApiException("drive", $"File not found: {id}.") { HttpStatusCode = HttpStatusCode.NotFound };
        }

        private static string MimeMapping(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".csv": return "text/csv";
                case ".txt": return "text/plain";
                case ".xml": return "text/xml";
                case ".xlsx": return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                case ".xls": return "application/vnd.ms-excel";
                default: return "application/octet-stream";
            }
        }
    }
}
