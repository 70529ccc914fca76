using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// One field placed in an axis slot of a chart (AxisChart, SlicerModel): its table and name.
/// </summary>
public class AxisItem
{
    [JsonPropertyName("tableName")]
    public string? TableName { get; set; }

    [JsonPropertyName("fieldName")]
    public string? FieldName { get; set; }

    /// <summary>
    /// Aggregate the chart command puts before FIELD (SUM, COUNT …); "NO_SUMMA" means none.
    /// </summary>
    [JsonPropertyName("functionAxis")]
    public string? FunctionAxis { get; set; }

    /// <summary>
    /// ASC or DESC after the field in the chart command; null leaves the order out.
    /// </summary>
    [JsonPropertyName("sortOrder")]
    public string? SortOrder { get; set; }
}
