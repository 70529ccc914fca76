/*
 * Holds verify options: output and check field lists, an exclusion list, a filter under if_stmt, a
 * nullable error limit and an all-fields flag that starts false.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsVerifyModel : BaseParsedScript
    {     
        [JsonPropertyName("output_field")] 
        public List<string> Other { get; set; }

        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        [JsonPropertyName("field_check")] 
        public List<string> FieldCheck { get; set; }

        /// <summary>
        /// Null when errors_limit is absent, which differs from an explicit 0.
        /// </summary>
        [JsonPropertyName("errors_limit")] 
        public int? ErrorLimit { get; set; }

        [JsonPropertyName("all_fields_verify")] 
        public bool AllFieldsVerify { get; set; } = false;

        [JsonPropertyName("field_exclude")]
        public List<string> FieldExclude { get; set; }
    }
}
