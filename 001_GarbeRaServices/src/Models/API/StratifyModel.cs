/*
 * Stratify settings in three shapes. StratifyModel holds the screen settings, with range values as
 * strings. CommandOptionsStratifyModel is the parsed command form, in which free values become a
 * list. StratifyExecResModel is the execution result with the command, table name, filter,
 * detection bounds and interval groups.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class StratifyModel
    {
        /// <summary>
        /// Defaults to true, so a new model is custom unless the caller clears the flag.
        /// </summary>
        public bool IsCustom { get; set; } = true;
        public List<TableColumnInfo> SubtotalFields { get; set; } = new List<TableColumnInfo>();
        public string TablePath { get; set; }
        public string Interval { get; set; }
        /// <summary>
        /// Free, Minimum, Maximum and Interval are raw strings, and this class does no parsing or
        /// range check on them.
        /// </summary>
        public string Free { get; set; }
        public string Minimum { get; set; }
        public string Maximum { get; set; }
        public string StratifyFields { get; set; }
        public bool IsStatistic { get; set; }
        public string IfStatement { get; set; }
        public OutputType OutputType { get; set; }
        public string OutputTablePath { get; set; }
    }

    public class CommandOptionsStratifyModel : BaseParsedScript
    {
        [JsonPropertyName("stratify_field")]
        public string StratifyField { get; set; }
        [JsonPropertyName("subtotal_fields")]
        public List<string> SubtotalField { get; set; }
        [JsonPropertyName("all_fields_subtotal")]
        public bool AllFieldsSubtotal { get; set; }
        [JsonPropertyName("minimum_stmt")]
        public string Minimum { get; set; }
        [JsonPropertyName("maximum_stmt")]
        public string Maximum { get; set; }
        [JsonPropertyName("interval_stmt")]
        public string Interval { get; set; }
        /// <summary>
        /// Unlike StratifyModel.Free, the parsed form holds free values as a list of strings.
        /// </summary>
        [JsonPropertyName("free_stmt")]
        public List<string> Free { get; set; }
        [JsonPropertyName("to_graph")]
        public bool ToGraph { get; set; }
        [JsonPropertyName("is_statistics")]
        public bool IsStatistics { get; set; }
    }

    public class StratifyExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }
        [JsonPropertyName("table_name")]
        public string TableName { get; set; }
        /// <summary>
        /// The key here is ifstmt, while SummaryExecResModel uses ifstm.
        /// </summary>
        [JsonPropertyName("ifstmt")]
        public string Ifstm { get; set; }
        [JsonPropertyName("if_preview")]
        public bool IsPreview { get; set; }
        [JsonPropertyName("stratify_field")]
        public string StratifyField { get; set; }
        /// <summary>
        /// Detection bounds start as empty strings, so they serialize as "" rather than null when
        /// never set.
        /// </summary>
        [JsonPropertyName("minimum_detection_value")]
        public string MinDetect { get; set; } = "";
        [JsonPropertyName("maximum_detection_value")]
        public string MaxDetect { get; set; } = "";
        [JsonPropertyName("list_intervals_group")]
        public List<string> ListIntervalGroup { get; set; }
        [JsonPropertyName("is_custom")]
        public bool IsCustom { get; set; }
    }
}
