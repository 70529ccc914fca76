// Stand-in for Google.Apis.Drive.v3.Data.File and FileList (see ../DriveService.cs): only the fields
// GarbeRa reads.
using System;
using System.Collections.Generic;

namespace Google.Apis.Drive.v3.Data
{
    public class File
    {
        public virtual string Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string MimeType { get; set; }

        public virtual long? Size { get; set; }

        public virtual string FileExtension { get; set; }

        public virtual IList<string> Parents { get; set; }

        public virtual DateTimeOffset? ModifiedTimeDateTimeOffset { get; set; }
    }

    public class FileList
    {
        public virtual IList<File> Files { get; set; }

        public virtual string NextPageToken { get; set; }
    }
}
