/*
 * Holds extract command options: the field list, a filter under if_stmt, an all-fields flag and a
 * TableObjectExec read from the to_file key.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsExtractModel : BaseParsedScript
    {
        [JsonPropertyName("fields_exclude_double_quote")]
        public List<string> Fields { get; set; }

        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        [JsonPropertyName("to_file")]
        public TableObjectExec TableObjectExtract { get; set; }

        [JsonPropertyName("all_fields_on")] 
        public bool AllFieldsOn { get; set; }
    }
}
