/*
 * Holds a chart's visual formatting in camelCase JSON: axis value ranges, label rotations, data
 * label settings, legend and title placement, size and position, slicer style, chart id and tab
 * name. The range bounds are double? and stay null when absent, so an unset bound differs from
 * zero. Every other member has an initializer, giving 0 for the ints and an empty string for the
 * strings when the key is missing.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class FormatVisualModel
{
    [JsonPropertyName("axisXValueMin")]
    public double? AxisXValueMin { get; set; }
    [JsonPropertyName("axisXValueMax")]
    public double? AxisXValueMax { get; set; }
    [JsonPropertyName("axisYValueMin")]
    public double? AxisYValueMin { get; set; }
    [JsonPropertyName("axisYValueMax")]
    public double? AxisYValueMax { get; set; }
    [JsonPropertyName("secondaryAxisYValueMin")]
    public double? SecondaryAxisYValueMin { get; set; }
    [JsonPropertyName("secondaryAxisYValueMax")]
    public double? SecondaryAxisYValueMax { get; set; }
    /// <summary>
    /// Because rotations default to 0, an omitted rotation reads the same as an explicit 0; it is
    /// null only when the JSON sends null.
    /// </summary>
    [JsonPropertyName("xaxisRotate")]
    public int? XaxisRotate { get; set; } = 0;
    [JsonPropertyName("yaxisRotate")]
    public int? YaxisRotate { get; set; } = 0;
    [JsonPropertyName("secondaryYaxisRotate")]
    public int? SecondaryYaxisRotate { get; set; } = 0;
    [JsonPropertyName("dataLabel")]
    public string DataLabel { get; set; } = string.Empty;
    [JsonPropertyName("dataLabelType")]
    public string DataLabelType { get; set; } = string.Empty;
    [JsonPropertyName("legendPosition")]
    public string LegendPosition { get; set; } = string.Empty;
    [JsonPropertyName("titlePosition")]
    public string TitlePosition { get; set; } = string.Empty;
    [JsonPropertyName("titleText")]
    public string TitleText { get; set; } = string.Empty;
    [JsonPropertyName("chartWidth")]
    public int? ChartWidth { get; set; } = 0;
    [JsonPropertyName("chartHeight")]
    public int? ChartHeight { get; set; } = 0;
    [JsonPropertyName("chartX")]
    public int? ChartX { get; set; } = 0;
    [JsonPropertyName("chartY")]
    public int? ChartY { get; set; } = 0;
    [JsonPropertyName("slicerStyle")]
    public string SlicerStyle { get; set; } = string.Empty;
    /// <summary>
    /// The key is chartID, with upper-case ID, unlike the chartId keys in the other models.
    /// </summary>
    [JsonPropertyName("chartID")]
    public string ChartId { get; set; } = string.Empty;
    [JsonPropertyName("tabName")]
    public string TabName { get; set; } = string.Empty;
}
