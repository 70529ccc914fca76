// Stand-in for the NuGet package Box.Sdk.Gen (not served by the registry here). It holds only the
// members GarbeRa's BoxDriveService and MIVENORDriveService call. The client does not go to Box: it
// browses and downloads from a local folder that stands for the account's "All Files". The folder is
// named by the setting "BoxDriveLocalFolder" (appSettings of the running program's .config) or, when
// that is empty, by the environment variable GARBERA_BOX_DRIVE_FOLDER.
// Sign-in is a plain stand-in: every call first asks the authentication for its header, so a client
// whose authentication holds no token fails as the real one does, but the token itself is not checked.
// Item ids: "0" is the folder itself; any other item's id is its path relative to the folder ("/"
// separated), base64url-encoded. A shared link (https://app.box.com/s/<path>, .../folder/<id>,
// .../file/<id>) names an item by its id or by its path relative to the folder.
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Box.Sdk.Gen.Managers;

namespace Box.Sdk.Gen
{
    public class BoxClient
    {
        public const string SettingName = "BoxDriveLocalFolder";
        public const string EnvironmentName = "GARBERA_BOX_DRIVE_FOLDER";

        public BoxClient(IAuthentication auth)
        {
            Auth = auth;
            SharedLinksAppItems = new SharedLinksAppItemsManager(this);
            Folders = new FoldersManager(this);
            Files = new FilesManager(this);
            Downloads = new DownloadsManager(this);
            Users = new UsersManager(this);
        }

        public IAuthentication Auth { get; }

        public SharedLinksAppItemsManager SharedLinksAppItems { get; }

        public FoldersManager Folders { get; }

        public FilesManager Files { get; }

        public DownloadsManager Downloads { get; }

        public UsersManager Users { get; }

        /// <summary>Every call is signed in first, as the real client sends the authorization header.</summary>
        internal async Task EnsureSignedInAsync()
        {
            string header = await Auth.RetrieveAuthorizationHeaderAsync().ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(header))
            {
                throw new BoxApiException("Unauthorized", 401);
            }
        }

        /// <summary>The local folder that stands for the account's files.</summary>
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
                    throw new BoxApiException($"No local drive folder: set {SettingName} or {EnvironmentName}.", 404);
                }

                return Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            }
        }

        internal static string ToId(string fullPath)
        {
            string root = RootFolder;
            string relative = fullPath.Length > root.Length ? fullPath.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/') : "";
            if (relative == "")
            {
                return "0";
            }

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(relative)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>Maps an id (or, with allowPath, a relative path) to a full local path inside the root; else 404.</summary>
        internal static string ToFullPath(string idOrPath, bool allowPath = false)
        {
            string root = RootFolder;
            if (string.IsNullOrEmpty(idOrPath) || idOrPath == "0")
            {
                return root;
            }

            string full = null;
            try
            {
                string base64 = idOrPath.Replace('-', '+').Replace('_', '/');
                base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
                full = Inside(root, Encoding.UTF8.GetString(Convert.FromBase64String(base64)));
            }
            catch (FormatException)
            {
            }

            if (full == null && allowPath)
            {
                full = Inside(root, idOrPath);
            }

            if (full == null)
            {
                throw new BoxApiException($"Not found: {idOrPath}.", 404);
            }

            return full;
        }

        private static string Inside(string root, string relative)
        {
            string full;
            try
            {
                full = Path.GetFullPath(Path.Combine(root, relative.Replace('/', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar)));
            }
            catch (ArgumentException)
            {
                return null;
            }

            bool inside = full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
            return inside && (File.Exists(full) || Directory.Exists(full)) ? full : null;
        }
    }
}
