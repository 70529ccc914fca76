namespace GarbeRa.Services.Models
{
    /// <summary>
    /// A table offered or picked in the table selection of the batch settings.
    /// </summary>
    public class TableSelectColumnInfo
    {
        public string TableName { get; set; }
    }
}
