namespace GarbeRa.Services.Models;

/// <summary>
/// One column of a table as the analysis forms list it: the field name shown, its data type
/// letter (C, N, D …), its display format and its position in the schema.
/// </summary>
public class TableColumnInfo
{
    public string FieldName { get; set; }

    public string DataType { get; set; }

    public string Format { get; set; }

    public int Index { get; set; }
}
