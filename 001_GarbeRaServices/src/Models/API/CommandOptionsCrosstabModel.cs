/*
 * Holds crosstab command options: on, row, column and subtotal field lists, a filter condition,
 * and flags for counting and export behaviour.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsCrosstabModel : BaseParsedScript
    {
        [JsonPropertyName("on")] 
        public List<string> On { get; set; }

        /// <summary>
        /// Bound to the row_field key; HorizontalField takes col_field.
        /// </summary>
        [JsonPropertyName("row_field")]
        public List<string> VericalField { get; set; }

        [JsonPropertyName("col_field")] 
        public List<string> HorizontalField { get; set; }

        [JsonPropertyName("subtotal_field")]
        public List<string> SubtotalField { get; set; }

        /// <summary>
        /// Overrides the BaseParsedScript filter so it maps to "if_stmt".
        /// </summary>
        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        [JsonPropertyName("all_fields_row")]
        public bool AllFieldsVertical { get; set; }
        /// <summary>
        /// Only the row and subtotal lists have all-fields flags; the on and column lists have
        /// none.
        /// </summary>
        [JsonPropertyName("all_fields_subtotal")]
        public bool AllFieldsSubtotal { get; set; }

        [JsonPropertyName("count")]
        public bool Count { get; set; }

        [JsonPropertyName("is_export_string")] 
        public bool IsExportString { get; set; }

        [JsonPropertyName("is_export_all_record")]
        public bool IsExportAllRecord { get; set; }

        [JsonPropertyName("is_on_record")] 
        public bool IsOnRecord { get; set; }
    }
}
