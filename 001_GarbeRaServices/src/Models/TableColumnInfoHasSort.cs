namespace GarbeRa.Services.Models;

/// <summary>
/// A column chosen as a sort key: the column and whether it sorts descending.
/// </summary>
public class TableColumnInfoHasSort : TableColumnInfo
{
    public bool isDescending { get; set; }
}
