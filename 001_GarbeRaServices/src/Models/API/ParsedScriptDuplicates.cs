/*
 * Parsed options of a duplicates command on top of BaseParsedScript. It has the same open mode, on
 * and other field lists, all-fields flags and type lists as the complement options, and adds lists
 * of fields to exclude on each side.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptDuplicates : BaseParsedScript
    {
        [JsonPropertyName("open_mode")]
        public string OpenMode { get; set; }

        [JsonPropertyName("on_fields")]
        public List<string> OnFields { get; set; }

        [JsonPropertyName("other_fields")]
        public List<string> OtherFields { get; set; }

        [JsonPropertyName("all_fields_on")]
        public bool AllFieldsOn { get; set; }

        [JsonPropertyName("all_fields_other")]
        public bool AllFieldsOther { get; set; }

        [JsonPropertyName("all_on_fields_type")]
        public List<string> AllOnFieldType { get; set; }

        [JsonPropertyName("all_fields_other_type")]
        public List<string> AllFieldsOtherType { get; set; }

        [JsonPropertyName("key_field_on_type")]
        public List<string> KeyFieldsOnType { get; set; }

        /// <summary>
        /// The JSON key field_exclude_on binds this property regardless of how the property is
        /// spelled.
        /// </summary>
        [JsonPropertyName("field_exclude_on")]
        public List<string> ExcludeFielsdOn { get; set; }

        [JsonPropertyName("field_exclude_other")]
        public List<string> ExcludeFieldsOther { get; set; }
    }
}
