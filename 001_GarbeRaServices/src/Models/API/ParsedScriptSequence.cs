/*
 * Parsed options of a sequence check on top of BaseParsedScript: the fields to check with their
 * ascending or descending entries and type info, an all-fields flag, output fields and an error
 * limit.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptSequence : BaseParsedScript
    {   
        [JsonPropertyName("field_check")]
        public List<string> TargetSequenceFields { get; set; }

        [JsonPropertyName("asc_or_desc")]
        public List<string> SequenceAscOrDescList { get; set; }

        [JsonPropertyName("all_fields_sequence")]
        public bool IsAllFieldsCheck { get; set; }

        [JsonPropertyName("all_key_fields_on_type")]
        public List<string> SequenceAscOrDescTypeInfo { get; set; }

        [JsonPropertyName("output_field")]
        public List<string> OutputField { get; set; }

        /// <summary>
        /// Not nullable, so a missing errors_limit reads as 0.
        /// </summary>
        [JsonPropertyName("errors_limit")]
        public int ErrorLimit { get; set; }
    }
}
