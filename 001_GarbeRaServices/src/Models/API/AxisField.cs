using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// One field placed on a chart axis by a chart command: the table it comes from and its name.
/// </summary>
public class AxisField
{
    [JsonPropertyName("table_name")]
    public string TableName { get; set; }

    [JsonPropertyName("field_name")]
    public string FieldName { get; set; }
}
