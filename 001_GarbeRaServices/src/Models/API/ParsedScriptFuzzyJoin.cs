/*
 * Parsed options of a fuzzy join on top of BaseParsedScript: the primary and secondary key fields
 * (pkey, skey), the fields each side exports, all-fields flags for keys and outputs, type lists
 * for the key and field columns, and the matching parameters in ParamFuzzyJoinModel.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptFuzzyJoin : BaseParsedScript
    {
        [JsonPropertyName("pkey")]
        public List<string> Pkey { get; set; }

        [JsonPropertyName("skey")]
        public List<string> Skey { get; set; }

        [JsonPropertyName("all_pkey")]
        public bool AllPkey { get; set; }

        [JsonPropertyName("all_skey")]
        public bool AllSkey { get; set; }

        [JsonPropertyName("all_poutput")]
        public bool AllPOutputFields { get; set; }

        [JsonPropertyName("all_soutput")]
        public bool AllSOutputFields { get; set; }

        [JsonPropertyName("key_fields_on_type")]
        public List<string> KeyFieldsOnType { get; set; }

        [JsonPropertyName("fields_on_type")]
        public List<string> FieldsOnType { get; set; }

        [JsonPropertyName("s_fields_on_type")]
        public List<string> SubFieldsOnType { get; set; }

        /// <summary>
        /// The JSON keys fields and s_fields map to the primary and secondary export lists.
        /// </summary>
        [JsonPropertyName("fields")]
        public List<string> PrimaryExportFields { get; set; }

        [JsonPropertyName("s_fields")]
        public List<string> SecondaryExportFields { get; set; }

        [JsonPropertyName("param_fuzzy_join")]
        public ParamFuzzyJoinModel ParamFuzzyJoin { get; set; }
    }
}
