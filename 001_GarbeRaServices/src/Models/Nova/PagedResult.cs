using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova;

/// <summary>
/// One page of items (the chat history of a room) with the paging counts and the table paths the
/// room was opened with.
/// </summary>
public class PagedResult<T>
{
    [JsonPropertyName("items")]
    public List<T> Items { get; set; } = new List<T>();

    [JsonPropertyName("totalPages")]
    public int TotalPages { get; set; }

    [JsonPropertyName("totalCount")]
    public int TotalCount { get; set; }

    [JsonPropertyName("tablePaths")]
    public List<string>? TablePaths { get; set; }
}
