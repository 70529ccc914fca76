/*
 * Holds a chart's field assignments as one list of axis items per role, such as x, y, legend,
 * value, location, scatter and size. Each list is read from and written to JSON under the
 * camelCase key in its JsonPropertyName attribute. No list has an initializer, so a role absent
 * from the JSON stays null rather than empty, and readers must check for null before iterating.
 * ChartInfo and HighlightChartModel use this class as their axisFields member.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class AxisChart
{
    [JsonPropertyName("xAxis")]
    public List<AxisItem>? XAxis { get; set; }
    [JsonPropertyName("yAxis")]
    public List<AxisItem>? YAxis { get; set; }
    [JsonPropertyName("columnYAxis")]
    public List<AxisItem>? ColumnYAxis { get; set; }
    [JsonPropertyName("lineYAxis")]
    public List<AxisItem>? LineYAxis { get; set; }
    [JsonPropertyName("legendAxis")]
    public List<AxisItem>? LegendAxis { get; set; }
    [JsonPropertyName("columnLegendAxis")]
    public List<AxisItem>? ColumnLegendAxis { get; set; }

    [JsonPropertyName("fieldAxis")]
    public List<AxisItem>? FieldAxis { get; set; }
    [JsonPropertyName("cardFieldAxis")]
    public List<AxisItem>? CardFieldAxis { get; set; }
    [JsonPropertyName("columnAxis")]
    public List<AxisItem>? ColumnAxis { get; set; }
    [JsonPropertyName("legendPieAxis")]
    public List<AxisItem>? LegendPieAxis { get; set; }
    [JsonPropertyName("valueAxis")]
    public List<AxisItem>? ValueAxis { get; set; }
    [JsonPropertyName("detailAxis")]
    public List<AxisItem>? DetailAxis { get; set; }
    [JsonPropertyName("categoryAxis")]
    public List<AxisItem>? CategoryAxis { get; set; }

    [JsonPropertyName("locationAxis")]
    public List<AxisItem>? LocationAxis { get; set; }
    [JsonPropertyName("latitudeAxis")]
    public List<AxisItem>? LatitudeAxis { get; set; }
    /// <summary>
    /// The JSON key is spelled longtitudeAxis, and changing the attribute string changes which key
    /// binds to this list.
    /// </summary>
    [JsonPropertyName("longtitudeAxis")]
    public List<AxisItem>? LongtitudeAxis { get; set; }
    [JsonPropertyName("bubbleAxis")]
    public List<AxisItem>? BubbleAxis { get; set; }

    [JsonPropertyName("xScatterAxis")]
    public List<AxisItem>? XScatterAxis { get; set; }
    [JsonPropertyName("valueScatterAxis")]
    public List<AxisItem>? ValueScatterAxis { get; set; }
    [JsonPropertyName("sizeAxis")]
    public List<AxisItem>? SizeAxis { get; set; }
}
