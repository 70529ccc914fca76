/*
 * Summary settings and results. SummaryModel holds the group, summary, other and group-compile
 * field lists, the source table, statistics switches, output settings and record options.
 * DataToTable carries a table as parallel column lists, string rows and old column names.
 * SummaryExecResModel returns the command, table, filter and preview flag.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class SummaryModel
    {
        /// <summary>
        /// Field lists start empty, so callers can add to them without a null check.
        /// </summary>
        public List<TableColumnInfo> GroupFields { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> SummaryFields { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> OtherFields { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> GroupCompileField { get; set; } = new List<TableColumnInfo>();
        public string TablePath { get; set; }
        /// <summary>
        /// Each statistics group has its own switch, so any combination can be requested.
        /// </summary>
        public bool IsCalculateMinMaxAve { get; set; }
        public bool IsCalculateDevPercent { get; set; }
        public bool IsCalculateMedianMode { get; set; }
        public bool IsCalculatePercentOfCases { get; set; }
        public string IfStatement { get; set; }
        public OutputType OutputType { get; set; }
        public string OutputTablePath { get; set; }
        public Table TableObj { get; set; }
        public bool IsRecords { get; set; }
        public bool IsOutputAllRecords { get; set; }
        public bool IsSubtotal { get; set; }
        public bool IsOther { get; set; }
        public bool IsReferenceNumber { get; set; }
        public bool IsAggregateField { get; set; }
    }

    public class DataToTable
    {
        /// <summary>
        /// Nullable, so a missing count stays null instead of 0.
        /// </summary>
        [JsonPropertyName("count")]
        public long? Count { get; set; }
        [JsonPropertyName("columns")]
        public List<string> Columns { get; set; }
        [JsonPropertyName("display_columns")]
        public List<string> DisplayColumns { get; set; }
        [JsonPropertyName("types")]
        public List<string> Types { get; set; }
        [JsonPropertyName("categories")]
        public List<string> Categories { get; set; }
        /// <summary>
        /// One inner list per row, with every cell as text.
        /// </summary>
        [JsonPropertyName("body")]
        public List<List<string>> Body { get; set; }
        [JsonPropertyName("old_column_names")]
        public List<string> OldColumnNames { get; set; }
    }

    public class SummaryExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }
        [JsonPropertyName("table_name")]
        public string TableName { get; set; }
        /// <summary>
        /// The key is ifstm, unlike the if_stmt key that TableReqModel uses.
        /// </summary>
        [JsonPropertyName("ifstm")]
        public string Ifstm { get; set; }
        [JsonPropertyName("if_preview")]
        public bool IsPreview { get; set; }
    }
}
