using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

/// <summary>
/// Extract record model from source
/// </summary>
public class ExtractModel
{
    /// <summary>
    /// Extract input file
    /// </summary>
    public string? TablePath { get; set; }

    /// <summary>
    /// Extract member field
    /// </summary>
    public List<TableColumnInfo> ExtractFields { get; set; } = new();

    /// <summary>
    /// Extract recording pillbox
    /// </summary>
    public string? IfStatement { get; set; }

    /// <summary>
    /// Extracted output file name
    /// </summary>
    public string? OutputTablePath { get; set; }

    /// <summary>
    /// Extract TableObj object
    /// </summary>
    public Table? TableObj { get; set; }
}

/// <summary>
/// Adds nothing to BaseExecScript; the extract reply uses only the common fields.
/// </summary>
public class ExtractExecResModel : BaseExecScript
{ }
