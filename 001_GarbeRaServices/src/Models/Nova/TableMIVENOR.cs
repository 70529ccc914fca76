/*
 * Table snapshot for JSON: a name, column definitions, rows as lists of nullable strings, and a
 * total row count.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

public class TableMIVENOR
{
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("columns")]
    public List<ColumnInfo> Columns { get; set; }
    [JsonPropertyName("body")]
    public List<List<string?>> Body { get; set; }

    [JsonPropertyName("total_row")]
    public long TotalRow { get; set; }
}
