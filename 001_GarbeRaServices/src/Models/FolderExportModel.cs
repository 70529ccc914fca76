using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Export fold model
/// </summary>
public class FolderExportModel
{
    /// <summary>
    /// Export fold path
    /// </summary>
    public string? FolderPath { get; set; }

    /// <summary>
    /// Export data fields
    /// </summary>
    public List<TableColumnInfo> FolderExportFields { get; set; } = new();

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
    public OptionExportQuotationMark OptionFolderExportQuotationMark { get; set; }

    /// <summary>
    /// Export output file name
    /// </summary>
    public string? OutputFilePath { get; set; }

    /// <summary>
    /// If it needs to be exported after compilation
    /// </summary>
    public bool IsCompile { get; set; }

    /// <summary>
    /// If it needs to be exported after compilation
    /// </summary>
    public bool IsCompileAll { get; set; }

    /// <summary>
    /// Export line break options
    /// </summary>
    public OptionTypeBreakLine TypeBreakLine { get; set; }
}

/// <summary>
/// Backend reply for folder export; the path lists start empty, but a JSON null replaces them.
/// </summary>
public class FolderExportExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("folder_name")]
    public string FolderName { get; set; } = null!;

    [JsonPropertyName("file_path")]
    public string FilePath { get; set; } = null!;

    /// <summary>
    /// Maps to "export_path", the same key ExportExecResModel binds to a list; here it is a single
    /// string.
    /// </summary>
    [JsonPropertyName("export_path")]
    public string FolderExportPath { get; set; } = null!;

    [JsonPropertyName("full_path_export")]
    public string FullPathExport { get; set; } = null!;

    [JsonPropertyName("paths_output_export")]
    public List<string>? PathsOutputExport { get; set; } = new();

    /// <summary>
    /// Lists the files whose formatting was unavailable; null when none are reported.
    /// </summary>
    [JsonPropertyName("files_format_not_exists")]
    public List<string>? FilesFormatNotExists { get; set; }

    [JsonPropertyName("is_formaton")]
    public bool? IsFormat { get; set; }

    [JsonPropertyName("is_empty_record")]
    public bool? IsEmptyRecord { get; set; }

    /// <summary>
    /// Echo the IsCompile and IsCompileAll choices; null when the reply leaves them out.
    /// </summary>
    [JsonPropertyName("is_compile")]
    public bool? IsCompile { get; set; }

    [JsonPropertyName("is_compile_all")]
    public bool? IsCompileAll { get; set; }
}
