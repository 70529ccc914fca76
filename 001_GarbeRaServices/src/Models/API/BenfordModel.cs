/*
 * Benford data comes in three shapes: BenfordModel holds the user's inputs, BenfordExecuteModel
 * carries the JSON for running the script, and CommandOptionsBenfordModel carries the parsed
 * command options.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.API;

public class BenfordModel
{
    public string FieldName { get; set; }
    public int Leading { get; set; }
    public bool Bounds { get; set; }
    public string PathExport { get; set; }
    public string Path { get; set; }
    public string Ifstmt { get; set; }
    public OutputType OutType { get; set; }
}

public class BenfordExecuteModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string Cmd { get; set; }

    [JsonPropertyName("table_name")]
    public string TableName { get; set; }

    [JsonPropertyName("is_small_data")]
    public bool IsSmallData { get; set; }
}

public class CommandOptionsBenfordModel : BaseParsedScript
{
    [JsonPropertyName("field_name")]
    public string FieldName { get; set; }

    [JsonPropertyName("leading")]
    public int Leading { get; set; }

    /// <summary>
    /// The C# name is IsBound but the JSON key is "is_bounds", so renaming the property leaves the
    /// wire name unchanged.
    /// </summary>
    [JsonPropertyName("is_bounds")]
    public bool IsBound { get; set; }
}
