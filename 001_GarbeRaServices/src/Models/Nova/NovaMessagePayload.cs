/*
 * Two JSON wrappers: NovaChatResponseDto reads a "text" field into NovaResponse, and
 * ModelDirectory reads a "tables" list.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.Nova
{
    public class NovaChatResponseDto
    {
        [JsonPropertyName("text")]
        public NovaResponse Text { get; set; }

    }

    public class ModelDirectory
    {
        [JsonPropertyName("tables")]
        public List<ProjectDirectoryInfo> Tables { get; set; }
    }
}
