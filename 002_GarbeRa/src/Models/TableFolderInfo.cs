namespace GarbeRa.Services.Models
{
    /// <summary>
    /// One file of a folder import: its name, its type (extension, or the import status in the
    /// log detail) and the sub folder it sits in (or the cause of a failure).
    /// </summary>
    public class TableFolderInfo
    {
        public string FileName { get; set; }

        public string FileType { get; set; }

        public string SubFolder { get; set; }
    }
}
