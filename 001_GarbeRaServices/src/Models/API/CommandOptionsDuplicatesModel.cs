/*
 * Holds duplicates command options: on and other field lists with all-fields flags and exclusion
 * lists, a group flag and a table name, each bound to a snake_case key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;


namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsDuplicatesModel : BaseParsedScript
    {
        [JsonPropertyName("on_fields")] 
        public List<string> OnField { get; set; }

        [JsonPropertyName("other_fields")] 
        public List<string> OtherField { get; set; }

        [JsonPropertyName("fields_exclude_double_quote")]
        public List<string> FieldsExcludeDoubleQuote { get; set; }

        /// <summary>
        /// Both all-fields flags are false when their keys are absent; addGroup has no initializer
        /// and so is false as well.
        /// </summary>
        [JsonPropertyName("all_fields_on")] 
        public bool AllFieldsOn { get; set; } = false;

        [JsonPropertyName("all_fields_other")] 
        public bool AllFieldsOther { get; set; } = false;

        [JsonPropertyName("add_group")] 
        public bool addGroup { get; set; }

        [JsonPropertyName("table_name")] 
        public string TableName { get; set; }

        [JsonPropertyName("field_exclude_on")]
        public List<string> FieldsExcludeOn { get; set; }

        [JsonPropertyName("field_exclude_other")]
        public List<string> FieldsExcludeOther { get; set; }
    }
}
