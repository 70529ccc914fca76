using System.Text.Json.Serialization;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// The result of running a Nova script: Code 1 on success (otherwise the HResult of the error),
/// the message, the data shown and the output table.
/// </summary>
public class ModelNovaScript
{
    [JsonPropertyName("code")]
    public int Code { get; set; }

    [JsonPropertyName("detail")]
    public string? Detail { get; set; }

    [JsonPropertyName("dataToTable")]
    public DataToTable? DataToTable { get; set; }

    [JsonPropertyName("tableOutput")]
    public string TableOutput { get; set; } = string.Empty;

    [JsonPropertyName("tableOutputMetadata")]
    public TableMIVENOR? TableOutputMetadata { get; set; }
}
