/*
 * Adds a nullable list of Relationship entries, read from the relationship key, to the
 * BaseParsedScript options.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class DefineRelationChartModel : BaseParsedScript
{
    [JsonPropertyName("relationship")]
    public List<Relationship>? Relationship { get; set; }
}
