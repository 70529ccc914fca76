/*
 * Holds complement command options: on and other field lists, each with an all-fields flag, plus a
 * list read from the fields_exclude_double_quote key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsComplementModel : BaseParsedScript
    {
        [JsonPropertyName("on_fields")] 
        public List<string> OnField { get; set; }

        [JsonPropertyName("other_fields")] 
        public List<string> OtherField { get; set; }

        [JsonPropertyName("fields_exclude_double_quote")]
        public List<string> FieldsExcludeDoubleQuote { get; set; }

        /// <summary>
        /// Both all-fields flags stay false when the JSON omits them.
        /// </summary>
        [JsonPropertyName("all_fields_on")] 
        public bool AllFieldsOn { get; set; } = false;

        [JsonPropertyName("all_fields_other")] 
        public bool AllFieldsOther { get; set; } = false;
    }
}
