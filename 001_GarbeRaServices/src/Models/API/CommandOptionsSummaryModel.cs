/*
 * Holds summary options: on, subtotal, other and group-compile field lists, each with an
 * all-fields flag, a filter under if_stmt, and boolean switches bound to the presort, statistics,
 * stdev, modmedq and cpercent keys, plus four radio selections and a reference number flag.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsSummaryModel : BaseParsedScript
    {
        [JsonPropertyName("on")]
        public List<string> On { get; set; }

        [JsonPropertyName("subtotal")] 
        public List<string> Subtotal { get; set; }

        [JsonPropertyName("other")]
        public List<string> Other { get; set; }

        [JsonPropertyName("group_compile")]
        public List<string> GroupCompile { get; set; }

        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        [JsonPropertyName("all_fields_on")]
        public bool AllFieldsOn { get; set; }

        [JsonPropertyName("all_fields_other")]
        public bool AllFieldsOther { get; set; }

        [JsonPropertyName("all_fields_subtotal")]
        public bool AllFieldsSubtotal { get; set; }

        [JsonPropertyName("all_fields_group_compile")]
        public bool AllFieldsGroupCompile { get; set; }

        /// <summary>
        /// None of these flags has an initializer, so each is false when its key is absent.
        /// </summary>
        [JsonPropertyName("presort")] public bool Presort { get; set; }

        [JsonPropertyName("statistics")] public bool Statitics { get; set; }

        [JsonPropertyName("stdev")] public bool Stdev { get; set; }

        [JsonPropertyName("modmedq")] public bool Modmedq { get; set; }

        [JsonPropertyName("cpercent")] public bool Cpercent { get; set; }

        /// <summary>
        /// The ButtonRadio properties bind to on_record, is_subtotal_select, is_other_select and
        /// output_all_record; their C# names differ from these JSON keys.
        /// </summary>
        [JsonPropertyName("on_record")] public bool ButtonRadioSummaryRecord { get; set; }

        [JsonPropertyName("is_subtotal_select")] public bool ButtonRadioSubtotalSelect { get; set; }

        [JsonPropertyName("is_other_select")] public bool ButtonRadioOtherSelect { get; set; }

        [JsonPropertyName("output_all_record")] public bool ButtonRadioAllRecord { get; set; }
        [JsonPropertyName("is_reference_number")] public bool ReferenceNumber { get; set; }

    }
}
