/*
 * Parsed options of a verify command: the fields to check, the output fields (under the key
 * output_field), a nullable error limit and an all-fields flag.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptVerify : BaseParsedScript
    {
        [JsonPropertyName("output_field")]
        public List<string> Other { get; set; }

        [JsonPropertyName("field_check")]
        public List<string> FieldCheck { get; set; }

        [JsonPropertyName("errors_limit")]
        public int? ErrorLimit { get; set; }

        [JsonPropertyName("all_fields_verify")]
        public bool IsAllFieldsCheck { get; set; }
    }
}
