/*
 * Carries compile command options on top of BaseParsedScript: primary and secondary key and output
 * field lists, their all-fields flags, a target and open flag, and row counts for the aggregation
 * and linked tables.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsCompileModel : BaseParsedScript
    {
        [JsonPropertyName("AggregationFields")]
        public List<string> AggregationFields { get; set; }

        [JsonPropertyName("LinkedFields")]
        public List<string> LinkedFields { get; set; }

        /// <summary>
        /// Overrides the base filter property so this model reads and writes it under the "if_stmt"
        /// key.
        /// </summary>
        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        [JsonPropertyName("to_stmt")]
        public string To { get; set; }

        [JsonPropertyName("open_stmt")]
        public bool Open { get; set; }

        [JsonPropertyName("p_all_fields")]
        public bool AllPkey { get; set; }

        [JsonPropertyName("s_all_fields")]
        public bool AllSkey { get; set; }

        [JsonPropertyName("p_fields")]
        public List<string> Pkey { get; set; }

        [JsonPropertyName("fields")]
        public List<string> Poutput { get; set; }

        [JsonPropertyName("s_fields")]
        public List<string> Skey { get; set; }

        [JsonPropertyName("all_poutput")]
        public bool AllPoutput { get; set; }

        [JsonPropertyName("all_soutput")]
        public bool AllSoutput { get; set; }

        /// <summary>
        /// AggregationTableRows and LinkedTableRows have no JsonPropertyName, so the serializer
        /// uses their C# names.
        /// </summary>
        public int AggregationTableRows { get; set; }

        public int LinkedTableRows { get; set; }
    }
}
