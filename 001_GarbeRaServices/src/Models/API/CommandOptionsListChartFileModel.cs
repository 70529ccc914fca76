/*
 * Holds the file and folder name lists read from the file_names and folder_names JSON keys, on top
 * of the BaseParsedScript fields.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsListChartFileModel : BaseParsedScript
    {
        [JsonPropertyName("file_names")]
        public List<string> FileNames { get; set; } = null!;

        [JsonPropertyName("folder_names")]
        public List<string> FolderNames { get; set; } = null!;
    }
}
