/*
 * Parsed options of a keyword extract on top of BaseParsedScript. It has the same open mode, field
 * lists, all-fields flags and type lists as the duplicates options, plus the keyword to search for
 * and whether matching is case sensitive.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptKeywordExtract : BaseParsedScript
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
        /// Has no JsonPropertyName, so it binds under its C# name IsKeywordField unless the
        /// serializer uses a naming policy.
        /// </summary>
        public bool IsKeywordField { get; set; }

        [JsonPropertyName("keyword_search")]
        public string KeywordSearch { get; set; }

        [JsonPropertyName("case_sensitive")]
        public bool CaseSensitive { get; set; }
    }
}
