using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Cross Total model
/// </summary>
public class CrossTotalModel
{
    /// <summary>
    /// Cross Total input file
    /// </summary>
    public string? TablePath { get; set; }

    /// <summary>
    /// Cross Total Vertical List Field
    /// </summary>
    public List<TableColumnInfo> VerticaFields { get; set; } = new();

    /// <summary>
    /// Cross total other fields
    /// </summary>
    public List<TableColumnInfo> OtherFields { get; set; } = new();

    /// <summary>
    /// Horizontal field
    /// </summary>
    public string? HorizontalField { get; set; }

    /// <summary>
    /// Checkbox Include number of records
    /// </summary>
    public bool IsIncludeCount { get; set; }

    /// <summary>
    /// Cross Total record conditions
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Cross Total output type
    /// </summary>
    public OutputType OutputType { get; set; }

    /// <summary>
    /// Cross total output table path
    /// </summary>
    public string? OutputTablePath { get; set; }

    /// <summary>
    /// Cross Total is Export String
    /// </summary>
    public bool IsExportString { get; set; }

    /// <summary>
    /// Cross Total Display All Records
    /// </summary>
    public bool IsExportAllRecord { get; set; }

    /// <summary>
    /// Cross total onrecord table
    /// </summary>
    public bool IsOnRecord { get; set; }

    /// <summary>
    /// Cross Total TableObj object
    /// </summary>
    public Table? TableObj { get; set; }
}

/// <summary>
/// Tabular result; Columns, DisplayColumns, Types and Categories run in parallel by column index,
/// and each Body row holds one string per column.
/// </summary>
public class DataToTable2
{
    /// <summary>
    /// Nullable and 64-bit so large row counts fit and an absent count stays distinct from zero.
    /// </summary>
    [JsonPropertyName("count")]
    public long? Count { get; set; }

    [JsonPropertyName("columns")]
    public List<string?>? Columns { get; set; }

    [JsonPropertyName("display_columns")]
    public List<string?>? DisplayColumns { get; set; }

    [JsonPropertyName("types")]
    public List<string?>? Types { get; set; }

    [JsonPropertyName("categories")]
    public List<string?>? Categories { get; set; }

    [JsonPropertyName("body")]
    public List<List<string>> Body { get; set; } = null!;
}

/// <summary>
/// Backend reply for cross totals; OldColumnNames holds the names the columns had before renaming.
/// </summary>
public class CrossTotalExecResModel : BaseExecScript
{
    [JsonPropertyName("old_column_names")]
    public List<string?>? OldColumnNames { get; set; } = null!;

    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; } = null!;

    [JsonPropertyName("ifstm")]
    public string Ifstm { get; set; } = null!;

    [JsonPropertyName("if_preview")]
    public bool IsPreview { get; set; } = false;

    /// <summary>
    /// Echoes the IsExportString choice from CrossTotalModel back to the caller.
    /// </summary>
    [JsonPropertyName("is_export_string")]
    public bool IsExportString { get; set; }
}
