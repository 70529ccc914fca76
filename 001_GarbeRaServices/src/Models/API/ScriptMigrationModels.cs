/*
 * Models the report of a match-script migration as per-line items with a converted total. Defines
 * the JSON shapes for formula tables, their schemas and the computed condition and value pairs
 * under each schema, plus a template file with its columns. The collection properties start as
 * empty lists, so none of them is null when an object is built.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// Converted is set separately from Items, and nothing here keeps it equal to the number of items
/// whose status is CONVERTED.
/// </summary>
public class MigrateMatchScriptResModel
{
    /// <summary>
    /// List of items migrated and skipped
    /// </summary>
    public List<MigrateMatchScriptItemModel> Items { get; set; } = new();

    /// <summary>
    /// Total items migrated
    /// </summary>
    public int Converted { get; set; }

    public MigrateMatchScriptResModel() { }
}

public class MigrateMatchScriptItemModel
{
    public string Status { get; set; } = string.Empty;
    public int Line { get; set; }
    public string Before { get; set; } = string.Empty;
    public string After { get; set; } = string.Empty;

    /// <summary>
    /// Any status other than CONVERTED counts as a warning, so UNSURE_CONVERTED, UNSURE_SKIPPED and
    /// the empty default status all return true.
    /// </summary>
    public bool IsWarning => Status != CONVERTED;

    public const string CONVERTED = "CONVERTED";
    public const string UNSURE_CONVERTED = "UNSURE_CONVERTED";
    public const string UNSURE_SKIPPED = "UNSURE_SKIPPED";
}

public class FormulaTableModel
{
    [JsonPropertyName("id")]
    public int TableId { get; set; }

    [JsonPropertyName("schema_list")]
    public List<FormulaSchemaModel> Schemas { get; set; } = new();
}

public class FormulaSchemaModel
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("display_name")]
    public string DisplayName { get; set; }

    /// <summary>
    /// DefaultValue is nullable and stays null when its key is missing, while the computed list
    /// defaults to empty.
    /// </summary>
    [JsonPropertyName("default_value")]
    public string? DefaultValue { get; set; }

    [JsonPropertyName("computed_list")]
    public List<FormulaComputedModel> Computeds { get; set; } = new();
}

public class FormulaComputedModel
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("condition")]
    public string Condition { get; set; }

    [JsonPropertyName("value")]
    public string Value { get; set; }
}

public class TemplateFileModel : BaseCallApiModel
{
    [JsonPropertyName("src")]
    public string? FilePath { get; set; }

    [JsonPropertyName("columns")]
    public List<ColumnTemplate>? Columns { get; set; }
}
