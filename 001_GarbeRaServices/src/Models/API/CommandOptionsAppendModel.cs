/*
 * Holds append command options bound to snake_case JSON keys: the target table by id, name or name
 * list, a table object, and four flags.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsAppendModel
    {
        [JsonPropertyName("command")]
        public string Command { get; set; }

        /// <summary>
        /// Nullable, so an absent table_id stays null instead of becoming 0.
        /// </summary>
        [JsonPropertyName("table_id")]
        public int? TableId { get; set; }

        [JsonPropertyName("table_name")]
        public string TableName { get; set; }

        [JsonPropertyName("table_name_list")]
        public List<string> TableNameList { get; set; }

        [JsonPropertyName("table_object")]
        public TableObjectExec TableObject { get; set; }

        [JsonPropertyName("common_fields")]
        public bool CommonFields { get; set; }

        [JsonPropertyName("as_char")]
        public bool AsChar { get; set; }

        [JsonPropertyName("all_char")]
        public bool AllChar { get; set; }

        [JsonPropertyName("source_table")]
        public bool SourceTable { get; set; }
    }
}
