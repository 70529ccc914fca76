/*
 * Sort settings and result. SortModel lists the sort fields with their sort info, the other fields
 * to carry, the source table path, the output type and path, and a filter statement.
 * SortExecResModel returns the command, table name and export path on top of BaseExecScript.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class SortModel
    {
        public List<TableColumnInfoHasSort> SortFields { get; set; } = new List<TableColumnInfoHasSort>();
        public List<TableColumnInfo> OtherFields { get; set; } = new List<TableColumnInfo>();
        public string TablePath { get; set; }
        public OutputType OutputType { get; set; }
        public string OutputTablePath { get; set; }
        public string IfStatement { get; set; }
    }

    public class SortExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }
        [JsonPropertyName("table_name")]
        public string TableName { get; set; }
        [JsonPropertyName("export_path")]
        public string ExportPath { get; set; }
    }
}
