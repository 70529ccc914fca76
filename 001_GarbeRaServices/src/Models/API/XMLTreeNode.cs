using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// One leaf field of the XML tree sent for a preview: its name, its key path, its depth and
    /// whether the user checked it.
    /// </summary>
    public class XMLTreeNode
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("key")]
        public string Key { get; set; }

        [JsonPropertyName("level")]
        public int Level { get; set; }

        [JsonPropertyName("is_checked")]
        public bool isChecked { get; set; }
    }
}
