/*
 * Holds sort options: key fields with an asc_or_desc string list, output and check fields, an
 * exclusion list, a filter, an error limit and all-fields flags.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsSortModel : BaseParsedScript
    {
        [JsonPropertyName("key_field")]
        public List<string> SortFields { get; set; }

        [JsonPropertyName("output_field")] 
        public List<string> Other { get; set; }

        [JsonPropertyName("asc_or_desc")]
        public List<string> AscOrDesc { get; set; }

        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        /// <summary>
        /// All three all-fields flags are false when their keys are absent.
        /// </summary>
        [JsonPropertyName("all_fields_sort")] 
        public bool AllFieldsSort { get; set; } = false;

        [JsonPropertyName("all_fields_other")] 
        public bool AllFieldsOther { get; set; } = false;

        [JsonPropertyName("field_check")] 
        public List<string> FieldCheck { get; set; }

        /// <summary>
        /// Nullable, so an absent errors_limit stays null rather than 0.
        /// </summary>
        [JsonPropertyName("errors_limit")] 
        public int? ErrorLimit { get; set; }

        [JsonPropertyName("all_fields_sequence")]
        public bool AllFieldsSequence { get; set; } = false;

        [JsonPropertyName("field_exclude")]
        public List<string> FieldExclude { get; set; }
    }
}
