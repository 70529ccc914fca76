/*
 * Parsed options of a deviation command on top of BaseParsedScript: the key, subtotal and other
 * field lists with their all-fields flags, plus boolean switches for include and exclude, the
 * Smirnov-Grubbs and IQR tests, outliers and logarithm use.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptDeviation : BaseParsedScript
    {
        /// <summary>
        /// The JSON keys are short (on, subtotal, other) while the property names are longer;
        /// clients must send the keys.
        /// </summary>
        [JsonPropertyName("on")]
        public List<string> KeyFieldNames { get; set; }

        [JsonPropertyName("subtotal")]
        public List<string> SubFieldNames { get; set; }

        [JsonPropertyName("other")]
        public List<string> OtherFieldNames { get; set; }
        [JsonPropertyName("is_exclude")]
        public bool IsExclude { get; set; }
        [JsonPropertyName("is_include")]
        public bool IsInclude { get; set; }
        [JsonPropertyName("in_smirnov_grubbs")]
        public bool InSmirnovGrubbs { get; set; }
        [JsonPropertyName("in_iqr")]
        public bool IsInIqr { get; set; }
        [JsonPropertyName("outliers")]
        public bool IsOutliers { get; set; }
        /// <summary>
        /// Logarithm use arrives as two separate booleans, is_logarithm and no_logarithm, and
        /// nothing here forces them to differ.
        /// </summary>
        [JsonPropertyName("is_logarithm")]
        public bool IsLogarithm { get; set; }
        [JsonPropertyName("no_logarithm")]
        public bool NoIsLogarithm { get; set; }

        [JsonPropertyName("all_fields_on_type")]
        public List<string> KeyFieldTypes { get; set; }

        [JsonPropertyName("all_fields_on")]
        public bool IsAllFieldOn { get; set; }

        [JsonPropertyName("all_fields_subtotal")]
        public bool IsAllFieldSubTotal { get; set; }

        [JsonPropertyName("all_fields_other")]
        public bool IsAllFieldOther { get; set; }
    }
}
