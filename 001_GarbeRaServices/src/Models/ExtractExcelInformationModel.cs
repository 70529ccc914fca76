/*
 * Models for extracting sheet details from the Excel files in a folder.
 * ExtractExcelInformationModel holds the chosen folder and output file. The exec result reports
 * the input folder and the written file paths. ExcelDetailPreviewModel is one preview row per file
 * and sheet.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

public class ExtractExcelInformationModel
{
    public string? FolderPath { get; set; }

    public string? OutputFilePath { get; set; }
}

public class ExtractExcelInformationExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    /// <summary>
    /// Declared non-null but left null until the path_folder_input key fills it.
    /// </summary>
    [JsonPropertyName("path_folder_input")]
    public string FolderPath { get; set; } = null!;

    [JsonPropertyName("path_file")]
    public string? FilePath { get; set; }

    [JsonPropertyName("path_extract_excel_info")]
    public string? FullExtractFilePath { get; set; }
}

public class ExcelDetailPreviewModel
{
    [JsonPropertyName("file_name")]
    public string? FileName { get; set; }

    [JsonPropertyName("status")]
    public string? Status { get; set; }

    [JsonPropertyName("sheet")]
    public string? Sheet { get; set; }

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; }

    /// <summary>
    /// Each row gives the file path twice, relative and absolute.
    /// </summary>
    [JsonPropertyName("path_file_relative")]
    public string PathFileRelative { get; set; } = null!;
    [JsonPropertyName("path_file_absolute")]
    public string PathFileAbsolute { get; set; } = null!;
}
