/*
 * Holds join command options: primary and secondary key and output field lists with all-fields
 * flags, a join type, a filter, a target and open flag, and row counts for both tables.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsJoinModel : BaseParsedScript
    {
        [JsonPropertyName("pkey")]
        public List<string> Pkey { get; set; }

        [JsonPropertyName("fields")]
        public List<string> Poutput { get; set; }

        [JsonPropertyName("skey")]
        public List<string> Skey { get; set; }

        [JsonPropertyName("s_fields")] 
        public List<string> Soutput { get; set; }

        /// <summary>
        /// Overrides the base filter so it maps to if_stmt in this model.
        /// </summary>
        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        [JsonPropertyName("to_stmt")]
        public string To { get; set; }

        [JsonPropertyName("join_type")]
        public string JoinType { get; set; }

        [JsonPropertyName("open_stmt")] 
        public bool Open { get; set; }

        [JsonPropertyName("all_pkey")] 
        public bool AllPkey { get; set; }

        [JsonPropertyName("all_skey")] 
        public bool AllSkey { get; set; }

        [JsonPropertyName("all_poutput")] 
        public bool AllPoutput { get; set; }

        [JsonPropertyName("all_soutput")] 
        public bool AllSoutput { get; set; }

        /// <summary>
        /// PrimaryTableRows and SecondaryTableRows have no JsonPropertyName and use their C# names
        /// when serialized.
        /// </summary>
        public int PrimaryTableRows { get; set; }

        public int SecondaryTableRows { get; set; }

        [JsonPropertyName("is_keep_space")]
        public bool IsKeepSpace { get; set; }
    }
}
