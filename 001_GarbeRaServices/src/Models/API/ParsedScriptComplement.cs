/*
 * Parsed options of a complement command on top of BaseParsedScript: an open mode, the on fields
 * and other fields, an all-fields flag for each, and their type lists.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptComplement : BaseParsedScript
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

        /// <summary>
        /// The JSON key all_on_fields_type is worded differently from the property; payloads must
        /// use the key.
        /// </summary>
        [JsonPropertyName("all_on_fields_type")]
        public List<string> AllOnFieldType { get; set; }

        [JsonPropertyName("all_fields_other_type")]
        public List<string> AllFieldsOtherType { get; set; }

        [JsonPropertyName("key_field_on_type")]
        public List<string> KeyFieldsOnType { get; set; }
    }
}
