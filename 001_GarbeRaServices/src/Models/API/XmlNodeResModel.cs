using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// One node of the tree of an XML file as the engine returns it: its name, its key path, its
    /// depth and its child nodes.
    /// </summary>
    public class XmlNodeResModel
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("key")]
        public string Key { get; set; }

        [JsonPropertyName("level")]
        public int Level { get; set; }

        [JsonPropertyName("children")]
        public List<XmlNodeResModel> Children { get; set; } = new List<XmlNodeResModel>();
    }
}
