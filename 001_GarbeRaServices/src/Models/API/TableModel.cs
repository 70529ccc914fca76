/*
 * Describes a table for the API: its name, full file path and list of Schema entries, under
 * snake_case JSON keys.
 */
using Newtonsoft.Json;
using System.Data.SqlTypes;
using System.IO.Compression;
using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class TableModel
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("file_full_path")]
        public string FileFullPath { get; set; }

        [JsonPropertyName("schema_list")]
        public List<Schema> Schemas { get; set; }
    }
}
