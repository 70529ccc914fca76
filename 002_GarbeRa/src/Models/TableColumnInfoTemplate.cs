namespace GarbeRa.Services.Models
{
    /// <summary>
    /// A column as the template import lists it: the table column and the template column it is
    /// filled from, and whether that template column may be empty.
    /// </summary>
    public class TableColumnInfoTemplate : TableColumnInfo
    {
        public string ColumnName { get; set; }

        public bool? BeEmpty { get; set; }
    }
}
