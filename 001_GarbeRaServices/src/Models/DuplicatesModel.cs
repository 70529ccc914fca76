using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Extracted duplicate rows from the source
/// </summary>
public class DuplicatesModel
{
    /// <summary>
    /// Duplicate input file
    /// </summary>
    public string? TablePath { get; set; }

    /// <summary>
    /// Duplicate the list of grouping fields
    /// </summary>
    public List<int> DuplicatesFields { get; set; } = new();

    /// <summary>
    ///Duplicated list of other fields
    /// </summary>
    public List<int> OtherFields { get; set; } = new();

    /// <summary>
    /// Duplicated multiple records add group columns
    /// </summary>
    public bool AddGroup = false;

    /// <summary>
    /// Duplicated recording pillbox
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Duplicated processed output file names
    /// </summary>
    public string? OutputTablePath { get; set; }

    /// <summary>
    /// Duplicates table object
    /// </summary>
    public Table? TableObj { get; set; }

    /// <summary>
    /// Duplicate output type
    /// </summary>
    public OutputType OutType { get; set; }
}

/// <summary>
/// Backend reply for duplicates; TotalDuplicates is nullable, so a missing count stays apart from
/// zero.
/// </summary>
public class DuplicatesExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("total_duplicates")]
    public int? TotalDuplicates { get; set; }

    [JsonPropertyName("table_name")]
    public string? TableName { get; set; } = null!;

    [JsonPropertyName("ifstm")]
    public string Ifstm { get; set; } = null!;

    [JsonPropertyName("if_preview")]
    public bool IsPreview { get; set; } = false;
}
