/*
 * Collects a chart command's options in snake_case JSON: a field list for each axis role, the
 * chart type and id, output path and tab page, and formatting such as rotations, data labels,
 * legend and title placement, size, position and axis ranges. No property has an initializer, so
 * any key missing from the JSON leaves its property null, whatever its nullable annotation says.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class CommandOptionsChartModel : BaseParsedScript
{
    /// <summary>
    /// The axis lists hold AxisField entries, while AxisChart uses AxisItem, so these lists are not
    /// directly assignable to a chart's axisFields.
    /// </summary>
    [JsonPropertyName("x_axis_fields")]
    public List<AxisField> XAxisFields { get; set; }

    [JsonPropertyName("y_axis_fields")]
    public List<AxisField> YAxisFields { get; set; }

    [JsonPropertyName("category_axis_fields")]
    public List<AxisField> CategoryAxisFields { get; set; }

    [JsonPropertyName("chart_type")]
    public string ChartType { get; set; }

    [JsonPropertyName("column_axis_fields")]
    public List<AxisField> ColumnAxisFields { get; set; }

    [JsonPropertyName("column_legend_axis_fields")]
    public List<AxisField> ColumnLegendAxisFields { get; set; }

    [JsonPropertyName("column_y_axis_fields")]
    public List<AxisField> ColumnYAxisFields { get; set; }

    [JsonPropertyName("detail_axis_fields")]
    public List<AxisField> DetailAxisFields { get; set; }

    [JsonPropertyName("field_axis_fields")]
    public List<AxisField> FieldAxisFields { get; set; }

    [JsonPropertyName("card_field_axis_fields")]
    public List<AxisField> CardFieldAxisFields { get; set; }

    [JsonPropertyName("legend_axis_fields")]
    public List<AxisField> LegendAxisFields { get; set; }

    [JsonPropertyName("line_y_axis_fields")]
    public List<AxisField> LineYAxisFields { get; set; }

    [JsonPropertyName("value_axis_fields")]
    public List<AxisField> ValueAxisFields { get; set; }

    [JsonPropertyName("output_path")]
    public string? OutputPath { get; set; }

    [JsonPropertyName("tabpage")]
    public int? Tabpage { get; set; }

    /// <summary>
    /// Rotations are nullable here, while FormatVisualModel's rotations default to 0, so here a
    /// null is distinct from an explicit 0.
    /// </summary>
    [JsonPropertyName("x_axis_rotate")]
    public int? XAxisRotate { get; set; }

    [JsonPropertyName("y_axis_rotate")]
    public int? YAxisRotate { get; set; }

    [JsonPropertyName("secondary_y_axis_rotate")]
    public int? SecondaryYAxisRotate { get; set; }

    [JsonPropertyName("data_label")]
    public string DataLabel { get; set; }

    [JsonPropertyName("data_label_type")]
    public string DataLabelType { get; set; }

    [JsonPropertyName("legend_position")]
    public string LegendPosition { get; set; }

    [JsonPropertyName("title_position")]
    public string TitlePosition { get; set; }

    [JsonPropertyName("title_text")]
    public string TitleText { get; set; }

    [JsonPropertyName("chart_width")]
    public int? ChartWidth { get; set; }

    [JsonPropertyName("chart_height")]
    public int? ChartHeight { get; set; }

    [JsonPropertyName("chart_x")]
    public int? ChartX { get; set; }

    [JsonPropertyName("chart_y")]
    public int? ChartY { get; set; }

    [JsonPropertyName("slicer_style")]
    public string? SlicerStyle { get; set; }

    /// <summary>
    /// Being a nullable bool, an absent default_json key reads as null, which is distinct from
    /// false.
    /// </summary>
    [JsonPropertyName("default_json")]
    public bool? DefaultJson { get; set; }

    /// <summary>
    /// Bound from chart_id here, whereas FormatVisualModel reads its chart id from chartID.
    /// </summary>
    [JsonPropertyName("chart_id")]
    public string ChartId { get; set; }

    /// <summary>
    /// Axis range bounds are strings here, while FormatVisualModel holds the same bounds as
    /// double?, so moving one across means parsing the text into a number.
    /// </summary>
    [JsonPropertyName("axis_x_value_min")]
    public string? AxisXValueMin { get; set; }
    [JsonPropertyName("axis_x_value_max")]
    public string? AxisXValueMax { get; set; }
    [JsonPropertyName("axis_y_value_min")]
    public string? AxisYValueMin { get; set; }
    [JsonPropertyName("axis_y_value_max")]
    public string? AxisYValueMax { get; set; }
    [JsonPropertyName("secondary_axis_y_value_min")]
    public string? SecondaryAxisYValueMin { get; set; }
    [JsonPropertyName("secondary_axis_y_value_max")]
    public string? SecondaryAxisYValueMax { get; set; }

}
