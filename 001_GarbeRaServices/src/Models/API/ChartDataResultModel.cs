/*
 * Shapes a chart data result as JSON: the chart's labels and datasets, the tables and fields it
 * draws on, and selected dataset items grouped under string keys. ChartData, Labels, Datasets and
 * Fields start as empty instances, so a result missing those keys still has non-null collections.
 * TableInfo and DataSelectedDatasetChart stay null when absent.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class ChartDataResultModel
{
    [JsonPropertyName("data_chart")]
    public ChartDataSet? ChartData { get; set; } = new ChartDataSet();
    [JsonPropertyName("table_info")]
    public List<TableInfo>? TableInfo { get; set; }
    [JsonPropertyName("data_selected_dataset_chart")]
    public Dictionary<string, List<SelectedDatasetItem>>? DataSelectedDatasetChart { get; set; }
}

public class ChartDataSet
{
    [JsonPropertyName("labels")]
    public List<string>? Labels { get; set; } = new List<string>();
    [JsonPropertyName("datasets")]
    public List<DataSetHightLightModel>? Datasets { get; set; } = new List<DataSetHightLightModel>();
    /// <summary>
    /// Typed as object, so System.Text.Json reads any slicer payload into a JsonElement rather than
    /// a concrete type.
    /// </summary>
    [JsonPropertyName("slicer")]
    public object? Slicer { get; set; }
}

public class DataSetHightLightModel
{
    [JsonPropertyName("dataset_label_key")]
    public string? DatasetLabelKey { get; set; }
    [JsonPropertyName("detail_label_key")]
    public string? DetailLabalKey { get; set; }
    [JsonPropertyName("legend_label_key")]
    public string? LegendLabelKey { get; set; }
    [JsonPropertyName("value")]
    public string? Value { get; set; }
}

public class TableInfo
{
    [JsonPropertyName("table")]
    public string? TableName { get; set; }
    [JsonPropertyName("fields")]
    public List<FieldInfo>? Fields { get; set; } = new List<FieldInfo>();

    [JsonPropertyName("reference_project_name")]
    public string? ReferenceProjectName {get; set; }
    
}

public class FieldInfo
{
    [JsonPropertyName("field_name")]
    public string? FieldName { get; set; }
    [JsonPropertyName("field_type")]
    public string? FieldType { get; set; }
}
