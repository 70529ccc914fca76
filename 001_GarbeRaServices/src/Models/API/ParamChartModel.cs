/*
 * Bundles the parameters of a chart request: highlight selections, the origin and other charts,
 * slicer filters, export limit and offset, tab page, visual formatting, a CSV export flag, the
 * data path, an action name and an export output path.
 */
using System.Text.Json.Serialization;
namespace GarbeRa.Services.Models.API;
public class ParamChartModel
{
    [JsonPropertyName("highlightChartInfo")]
    public List<HighlightChartModel>? HighlightChart { get; set; }
    /// <summary>
    /// OriginChart, SlicerParams and FormatVisualParam start non-null, so an omitted key yields a
    /// default instance, while HighlightChart and Charts stay null.
    /// </summary>
    [JsonPropertyName("originChart")]
    public ChartInfo OriginChart { get; set; } = new ChartInfo();
    [JsonPropertyName("otherCharts")]
    public List<ChartInfo>? Charts { get; set; }
    [JsonPropertyName("slicerParam")]
    public List<SlicerModel>? SlicerParams { get; set; } = new List<SlicerModel>();
    [JsonPropertyName("export_limit")]
    public int ExportLimit { get; set; }
    [JsonPropertyName("offset")]
    public int OffSet { get; set; }
    [JsonPropertyName("tabpageId")]
    public int? TabpageId { get; set; } = 0;
    [JsonPropertyName("formatVisualChart")]
    public FormatVisualModel FormatVisualParam { get; set; } = new FormatVisualModel();
    [JsonPropertyName("is_chart_export_csv")]
    public bool? IsExportCsv { get; set; }
    [JsonPropertyName("data_chart_path")]
    public string Path { get; set; } = string.Empty;
    [JsonPropertyName("action")]
    public string Action { get; set; } = string.Empty;
    [JsonPropertyName("export_output_path")]
    public string OutputPath { get; set; } = string.Empty;
}
