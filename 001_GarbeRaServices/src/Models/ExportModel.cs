using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Export file model
/// </summary>
public class ExportModel
{
    /// <summary>
    /// Export input file
    /// </summary>
    public string? TablePath { get; set; }

    /// <summary>
    /// Export data fields
    /// </summary>
    public List<TableColumnInfo> ExportFields { get; set; } = new();

    /// <summary>
    /// Export recording pillbox
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Export output file type
    /// </summary>
    public OutputFileType OutputFileType { get; set; }

    /// <summary>
    /// Export output Format
    /// </summary>
    public bool IsFormatting { get; set; } = true;

    /// <summary>
    /// Export retains empty recording
    /// </summary>
    public bool IsEmptyRecord { get; set; } = true;

    /// <summary>
    /// Export quotation mark option
    /// </summary>
    public OptionExportQuotationMark OptionExportQuotationMark { get; set; }

    /// <summary>
    /// Export worksheet name
    /// </summary>
    public string? WorkSheetName { get; set; }

    /// <summary>
    /// Export output file name
    /// </summary>
    public string? OutputFilePath { get; set; }

    /// <summary>
    /// Export line break options
    /// </summary>
    public OptionTypeBreakLine TypeBreakLine { get; set; }
}

/// <summary>
/// Backend reply for export; ExportPaths starts empty, but an explicit JSON null replaces it with
/// null.
/// </summary>
public class ExportExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; } = null!;

    [JsonPropertyName("file_path")]
    public string FilePath { get; set; } = null!;

    [JsonPropertyName("export_path")]
    public List<string>? ExportPaths { get; set; } = new();

    /// <summary>
    /// Set when the requested formatting is unavailable for the output; null when not reported.
    /// </summary>
    [JsonPropertyName("is_format_not_exists")]
    public bool? IsFormatNotExists { get; set; }

    /// <summary>
    /// Maps to the key "is_formaton" and must match it letter for letter.
    /// </summary>
    [JsonPropertyName("is_formaton")]
    public bool? IsFormat { get; set; }

    [JsonPropertyName("is_empty_record")]
    public bool? IsEmptyRecord { get; set; }
}
