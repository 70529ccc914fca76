/*
 * JSON node of a project directory tree. Each entry is a file or folder with its object type, and
 * folders nest their entries in Childrents.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Constants
{
    public class ProjectDirectoryInfo
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("url")]
        public string Url { get; set; }
        [JsonPropertyName("is_directory")]
        public bool IsDirectory { get; set; }
        [JsonPropertyName("object_type")]
        public ObjectType ObjectType { get; set; }
        /// <summary>
        /// The JSON key is spelled childrents, so payloads must use exactly that name for nesting
        /// to deserialize.
        /// </summary>
        [JsonPropertyName("childrents")]
        public System.Collections.Generic.List<ProjectDirectoryInfo> Childrents { get; set; }
        [JsonPropertyName("ifStm")]
        public string IfStm { get; set; }
        [JsonPropertyName("exportType")]
        public string ExportType { get; set; }
        [JsonPropertyName("exportOutPut")]
        public string ExportOutPut { get; set; }
        [JsonPropertyName("tabNames")]
        public System.Collections.Generic.List<string> TabNames { get; set; }

        [JsonPropertyName("is_reference_table")]
        public bool IsReference { get; set; }
        /// <summary>
        /// No JSON name attribute, so it serializes under its C# name.
        /// </summary>
        public bool IsRootDirectory { get; set; }

        /// <summary>
        /// Defaults to empty, so a payload without project_name yields an empty string rather than
        /// null.
        /// </summary>
        [JsonPropertyName("project_name")]
        public string ProjectName { get; set; } = string.Empty;
    }
}
