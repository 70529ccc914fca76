/*
 * Holds keyword extract options: on and other field lists with all-fields flags, a field list read
 * from fields_exclude_double_quote, the search keyword, and flags for keyword-field mode and case
 * sensitivity.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;


namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsKeywordExtractModel : BaseParsedScript
    {
        [JsonPropertyName("on_fields")] 
        public List<string> OnField { get; set; }

        [JsonPropertyName("other_fields")] 
        public List<string> OtherField { get; set; }

        [JsonPropertyName("fields_exclude_double_quote")]
        public List<string> FieldsExcludeDoubleQuote { get; set; }

        [JsonPropertyName("all_fields_on")] 
        public bool AllFieldsOn { get; set; } = false;

        [JsonPropertyName("all_fields_other")] 
        public bool AllFieldsOther { get; set; } = false;

        [JsonPropertyName("is_keyword_field")] 
        public bool IsKeywordField { get; set; }

        [JsonPropertyName("keyword_search")] 
        public string KeywordSearch { get; set; }

        /// <summary>
        /// Has no initializer, so when case_sensitive is absent the flag reads as false.
        /// </summary>
        [JsonPropertyName("case_sensitive")] 
        public bool CaseSensitive { get; set; }
    }
}
