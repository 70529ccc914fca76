using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Group extract record model from source
/// </summary>
public class GroupExtractModel
{
    /// <summary>
    /// Each group extract the folder where the input file is located
    /// </summary>
    public string TablePath { get; set; } = null!;

    /// <summary>
    /// Each group extracts the folder where the output is located
    /// </summary>
    public string FolderName { get; set; } = string.Empty;

    /// <summary>
    /// Each group extract the members field
    /// </summary>
    public List<TableColumnInfo> ExtractFields { get; set; } = new();

    /// <summary>
    /// Each group extracts the grouping field
    /// </summary>
    public List<TableColumnInfo> GroupKeyFields { get; set; } = new();

    /// <summary>
    /// Extract test pillbox for each group
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Group extract, select all fields
    /// </summary>
    public bool IsAllFields { get; set; }

    /// <summary>
    /// Select the number of extraction records for each group
    /// </summary>
    public int? RecordCountValue { get; set; }

    /// <summary>
    /// Checkbox select the number of output each group extraction
    /// </summary>
    public bool IsRecords { get; set; }

    /// <summary>
    /// Each group extraction output file name is the original file name
    /// </summary>
    public bool IsOriginTableName { get; set; }

    /// <summary>
    /// Each group extraction output table name
    /// </summary>
    public string? OutputTablePath { get; set; }

    /// <summary>
    /// Each group extraction TableObj object
    /// </summary>
    public Table? TableObj { get; set; }
}

/// <summary>
/// Backend reply for grouped extract; TablesObject is expected to hold one table for each group
/// written.
/// </summary>
public class GroupExtractExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("tables_object")]
    public List<Table> TablesObject { get; set; } = null!;
}
