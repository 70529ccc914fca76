/*
 * Request for reading table rows. It names the table by object or path and sets a filter, column
 * selection, a start-to-end range, sort orders, decimal precision, blank-date display and
 * language. sorts_model_v2 is one key and flag pair in the newer sort list.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Models.API
{
    public class sorts_model_v2
    {
        [JsonPropertyName("key")]
        public string Key { get; set; }
        [JsonPropertyName("value")]
        public bool Value { get; set; }
    }

    public class TableReqModel
    {
        [JsonPropertyName("if_stmt")]
        public string FilterCondition { get; set; } = string.Empty;
        [JsonPropertyName("column_index")]
        public List<int> ColumnIndex { get; set; } = new List<int>();
        [JsonPropertyName("column_name")]
        public List<string> ColumnName { get; set; } = new List<string>();
        [JsonPropertyName("table")]
        public Table Table { get; set; }
        [JsonPropertyName("path_table")]
        public string PathTable { get; set; }
        /// <summary>
        /// Start and End both default to 0 when the request omits them.
        /// </summary>
        [JsonPropertyName("start")]
        public long Start { get; set; } = 0;
        [JsonPropertyName("end")]
        public long End { get; set; } = 0;
        [JsonPropertyName("path_project")]
        public string PathProject { get; set; }
        /// <summary>
        /// Precision and blank-date display take the AppSettingUtils values at construction, so a
        /// request without these keys uses the app settings.
        /// </summary>
        [JsonPropertyName("decimal_bit_precision")]
        public int DecimalBitPrecision { get; set; } = AppSettingUtils.DecimalBitPrecision;
        [JsonPropertyName("is_display_blank_date")]
        public bool IsDisplayBlankDate { get; set; } = AppSettingUtils.IsDisplayBlankDate;
        public List<Schema> SchemaDefines { get; set; }
        public bool IsSaveLog { get; set; } = false;
        [JsonPropertyName("sorts")]
        public Dictionary<string, bool> Sorts { get; set; }

        /// <summary>
        /// A list of lists of key and flag pairs, held alongside the older Sorts dictionary; both
        /// can be present.
        /// </summary>
        [JsonPropertyName("sorts_v2")]
        public List<List<sorts_model_v2>> Sorts_v2 { get; set; }

        public TableSourceInfo TableSourceInfo { get; set; } = new TableSourceInfo();
        [JsonPropertyName("language_setting")]
        public string LanguageSetting { get; set; }
    }
}
