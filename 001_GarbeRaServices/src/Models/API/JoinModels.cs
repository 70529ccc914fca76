/*
 * Describes a join of two tables. It holds the primary and secondary table paths, each side's key
 * and carried fields, the filter, the output type and path, the join kind and space handling.
 * JoinExecResModel returns the command and the result table name.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class JoinModel
    {
        public string TablePath { get; set; }
        public string SecondTablePath { get; set; }
        public List<TableColumnInfo> PKey { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> Fields { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> SKey { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> With { get; set; } = new List<TableColumnInfo>();
        public string IfStatement { get; set; }
        public OutputType OutputType { get; set; }
        public string OutputTablePath { get; set; }
        public Table TableObj { get; set; }
        /// <summary>
        /// Nullable, so a join kind that is not given stays null instead of 0.
        /// </summary>
        public int? JoinType { get; set; }
        public bool KeepSpace { get; set; }
    }


    public class JoinExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")] public string Cmd { get; set; }

        [JsonPropertyName("table_name")] public string TableName { get; set; }
    }
}
