/*
 * Sequence check settings and results. SequenceModel holds the fields to check with their sort
 * info, the table path, error limit, output target and filter. SequenceExecResModel returns the
 * command, table name and export path. CommandOptionsSequenceModel adds a row count and a
 * beyond-limit value to BaseParsedScript.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class SequenceModel
    {
        public List<TableColumnInfoHasSort> ColumnCheckFields { get; set; } = new List<TableColumnInfoHasSort>();
        public string TablePath { get; set; }
        public bool IsAllFields { get; set; }
        public int ErrorLimit { get; set; }
        public OutputType OutputType { get; set; }
        public string OutputTablePath { get; set; }
        public string IfStatement { get; set; }
    }

    public class SequenceExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }
        [JsonPropertyName("table_name")]
        public string TableName { get; set; }
        [JsonPropertyName("export_path")]
        public string ExportPath { get; set; }
    }

    public class CommandOptionsSequenceModel : BaseParsedScript
    {
        [JsonPropertyName("row_count")]
        public long rowCount { get; set; }
        /// <summary>
        /// This is an int, not a bool, under the key is_beyond_limit.
        /// </summary>
        [JsonPropertyName("is_beyond_limit")]
        public int isBeyondLimit { get; set; }
    }
}
