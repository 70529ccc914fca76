/*
 * Response shapes for table reads. ListTableResModel returns rows as strings in Body, together
 * with per-column lists of names, display names, formats, types, categories and decimal digits,
 * plus counts and the Table object. DataColumnTableResModel returns counts with a column's average
 * and total as strings.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class ListTableResModel
    {
        [JsonPropertyName("count")]
        public long Count { get; set; }

        [JsonPropertyName("count_origin")]
        public long CountOrigin { get; set; }

        [JsonPropertyName("columns")]
        public List<string> Columns { get; set; }

        [JsonPropertyName("display_columns")]
        public List<string> DisplayColumns { get; set; }

        [JsonPropertyName("display_formats")]
        public List<string> DisplayFormat { get; set; }

        [JsonPropertyName("types")]
        public List<string> Types { get; set; }

        [JsonPropertyName("categories")]
        public List<string> Categories { get; set; }

        /// <summary>
        /// Rows of cell text, one inner list per row.
        /// </summary>
        [JsonPropertyName("body")]
        public List<List<string>> Body { get; set; }

        [JsonPropertyName("decimal_digits")]
        public List<int> DecimailDigits { get; set; }

        /// <summary>
        /// Has no JsonPropertyName, so System.Text.Json binds it under its C# name DataMaping
        /// unless a naming policy is configured.
        /// </summary>
        public List<object> DataMaping { get; set; }

        [JsonPropertyName("table_obj")]
        public Table TableObj { get; set; }
        [JsonPropertyName("sum_column_number")]
        public List<string> SumColumnNumber { get; set; }
    }

    public class DataColumnTableResModel
    {
        [JsonPropertyName("count")]
        public long Count { get; set; }

        [JsonPropertyName("count_origin")]
        public long CountOrigin { get; set; }

        [JsonPropertyName("table_obj")]
        public Table TableObj { get; set; }

        /// <summary>
        /// The average and total are strings, so any numeric formatting is done before they are
        /// set.
        /// </summary>
        [JsonPropertyName("avg")]
        public string Avagare { get; set; }

        [JsonPropertyName("total")]
        public string Sum { get; set; }
        
        [JsonPropertyName("count_all")]
        public long CountAll { get; set; }
    }
}
