using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// One node of an XML file chosen for reading: its name, its key path and its depth.
    /// </summary>
    public class XmlNodeReqModel
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("key")]
        public string Key { get; set; }

        [JsonPropertyName("level")]
        public int Level { get; set; }
    }
}
