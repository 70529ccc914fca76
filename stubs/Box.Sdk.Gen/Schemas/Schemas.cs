// Stand-in for Box.Sdk.Gen.Schemas (see ../BoxClient.cs): only the fields GarbeRa reads.
using System;
using System.Collections.Generic;

namespace Box.Sdk.Gen.Schemas
{
    public class AccessToken
    {
        public string AccessTokenField { get; set; }

        public string RefreshToken { get; set; }
    }

    /// <summary>An item that a shared link resolves to; the raw data holds id, type, name and modified_at.</summary>
    public class AppItem
    {
        private readonly Dictionary<string, object> _rawData;

        public AppItem(Dictionary<string, object> rawData)
        {
            _rawData = rawData;
        }

        public Dictionary<string, object> GetRawData()
        {
            return _rawData;
        }
    }

    public class FolderMini
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    public class FolderFull : FolderMini
    {
        public Items ItemCollection { get; set; }
    }

    public class FileFull
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public long? Size { get; set; }

        public DateTimeOffset? ModifiedAt { get; set; }
    }

    public class Items
    {
        public IReadOnlyList<FileFullOrFolderMiniOrWebLink> Entries { get; set; }

        public long? TotalCount { get; set; }
    }

    /// <summary>One entry of a folder: exactly one of the properties is set.</summary>
    public class FileFullOrFolderMiniOrWebLink
    {
        public FileFull FileFull { get; set; }

        public FolderMini FolderMini { get; set; }

        public WebLink WebLink { get; set; }
    }

    public class WebLink
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public DateTimeOffset? ModifiedAt { get; set; }
    }

    public class UserFull
    {
        public string Name { get; set; }

        public string Login { get; set; }
    }
}
