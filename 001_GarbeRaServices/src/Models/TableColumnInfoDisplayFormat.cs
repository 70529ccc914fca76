namespace GarbeRa.Services.Models;

/// <summary>
/// A column offered to the function dialogs: the field name, its data type letter and its
/// display format.
/// </summary>
public class TableColumnInfoDisplayFormat
{
    public string FieldName { get; set; }

    public string DataType { get; set; }

    public string DisplayFormat { get; set; }
}
