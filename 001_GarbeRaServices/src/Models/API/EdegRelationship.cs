using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

/// <summary>
/// One edge of the relationship diagram: the key field of the "from" table joined to the key
/// field of the "to" table, and the edge type (1 n-1, 2 1-1, 3 1-n, any other n-n).
/// </summary>
public class EdegRelationship
{
    [JsonPropertyName("fromTable")]
    public string? FromTable { get; set; }

    [JsonPropertyName("toTable")]
    public string? ToTable { get; set; }

    [JsonPropertyName("fromField")]
    public string? FromField { get; set; }

    [JsonPropertyName("toField")]
    public string? ToField { get; set; }

    [JsonPropertyName("type")]
    public int Type { get; set; }
}
