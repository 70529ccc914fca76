/*
 * Describes a relation diagram: its edges, its table options, and the tables to add or delete
 * under the upper-case ADD_TABLE and DELETE_TABLE keys.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

public class DiagramModel
{
    /// <summary>
    /// Path has no JsonPropertyName, so under default serializer options it binds to the JSON key
    /// Path.
    /// </summary>
    public string Path { get; set; } = string.Empty;
    [JsonPropertyName("listEdgeRelationship")]
    public List<EdegRelationship>? EdegRelationship { get; set; }
    [JsonPropertyName("diagramUpdateModel")]
    public DiagramUpdateModel? DiagramUpdateModel { get; set; }
    [JsonPropertyName("tableOptionInfo")]
    public List<TableRelationship>? TableInfoModel { get; set; }
}
public class DiagramUpdateModel
{
    [JsonPropertyName("ADD_TABLE")]
    public List<string>? AddTable { get; set; }
    [JsonPropertyName("DELETE_TABLE")]
    public List<string>? DeleteTable { get; set; }
}
