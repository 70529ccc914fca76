/*
 * Mirrors a chart-settings JSON document. DefaultChartJson wraps ChartDefaultSettings, which
 * branches into data labels, legend, title, x and y scales, and a location size. Labels, legend
 * titles and axis parts each repeat a color plus FontOption pair. Relationship describes a link
 * between a primary-key table and a secondary-key table. ChartSvg carries rendered chart output.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models;

public class DefaultChartJson
{
    [JsonPropertyName("chartDefaultSettings")]
    public ChartDefaultSettings? ChartDefaultSettings { get; set; }
}

public class ChartDefaultSettings
{
    [JsonPropertyName("datalabels")]
    public Datalabels? Datalabels { get; set; }

    [JsonPropertyName("legend")]
    public Legend? Legend { get; set; }

    [JsonPropertyName("title")]
    public Title? Title { get; set; }

    [JsonPropertyName("scales")]
    public Scales? Scales { get; set; }

    [JsonPropertyName("location")]
    public Location? Location { get; set; }
}

public class Datalabels
{
    [JsonPropertyName("color")]
    public string? Color { get; set; }

    /// <summary>
    /// When the JSON has no font key, Font stays a new FontOption with a null Family and Size 0, so
    /// readers need no null check.
    /// </summary>
    [JsonPropertyName("font")]
    public FontOption Font { get; set; } = new();
}

public class Legend
{
    [JsonPropertyName("labels")]
    public Labels? Labels { get; set; }

    [JsonPropertyName("title")]
    public Title? Title { get; set; }
}

public class Scales
{
    [JsonPropertyName("x")]
    public Axis? X { get; set; }

    [JsonPropertyName("y")]
    public Axis? Y { get; set; }
}

public class Location
{
    /// <summary>
    /// Plain ints, so a missing width or height reads as 0, not null.
    /// </summary>
    [JsonPropertyName("width")]
    public int Width { get; set; }

    [JsonPropertyName("height")]
    public int Height { get; set; }
}

public class Title
{
    [JsonPropertyName("color")]
    public string? Color { get; set; }

    [JsonPropertyName("font")]
    public FontOption Font { get; set; } = new();
}

public class Labels
{
    [JsonPropertyName("color")]
    public string? Color { get; set; }

    [JsonPropertyName("font")]
    public FontOption Font { get; set; } = new();
}

public class Axis
{
    [JsonPropertyName("ticks")]
    public Ticks? Ticks { get; set; }

    [JsonPropertyName("title")]
    public Title? Title { get; set; }
}

public class Ticks
{
    [JsonPropertyName("color")]
    public string? Color { get; set; }

    [JsonPropertyName("font")]
    public FontOption Font { get; set; } = new();
}

public class FontOption
{
    [JsonPropertyName("family")]
    public string? Family { get; set; }

    /// <summary>
    /// A missing size deserializes to 0, so 0 means the size was not given.
    /// </summary>
    [JsonPropertyName("size")]
    public int Size { get; set; }
}

/// <summary>
/// Pairs a primary-key table and its fields with a secondary-key table and its fields, under
/// snake_case keys; the fields are single strings, not lists.
/// </summary>
public class Relationship
{
    [JsonPropertyName("type_relationship")]
    public string? TypeRelationship { get; set; }

    [JsonPropertyName("table_name_pkey")]
    public string? TableNamePkey { get; set; }

    [JsonPropertyName("table_name_skey")]
    public string? TableNameSkey { get; set; }

    [JsonPropertyName("fields_pkey")]
    public string? FieldsPkey { get; set; }

    [JsonPropertyName("fields_skey")]
    public string? FieldsSkey { get; set; }
}

/// <summary>
/// None of these properties has JsonPropertyName, so their lowercase names give the JSON keys under
/// default options.
/// </summary>
public class ChartSvg
{
    public string? svg { get; set; }

    public string? location { get; set; }

    public string? image { get; set; }

    public string? tabPageName { get; set; }
}
