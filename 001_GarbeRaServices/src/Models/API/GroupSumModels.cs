/*
 * Describes a group-sum run: the source table, grouping and carried-along fields, aggregate
 * columns, filter and output path. GroupSumExecResModel returns the command, result table name and
 * filter text on top of the inherited execution result.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class GroupSumModel
    {
        public string TablePath { get; set; }
        /// <summary>
        /// GroupFields and OtherFields hold integers, unlike the TableColumnInfo entries of
        /// SyntheticFields.
        /// </summary>
        public List<int> GroupFields { get; set; } = new List<int>();
        public List<TableColumnInfo> SyntheticFields { get; set; } = new List<TableColumnInfo>(); //aggregate col
        public List<int> OtherFields { get; set; } = new List<int>();
        public string IfStatement { get; set; }
        public string OutputTablePath { get; set; }
        public Table TableObj { get; set; }
        public string BreakpointSpecified { get; set; }
        public bool HasBreakPoint { get; set; }
    }
    
    public class GroupSumExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")] public string Cmd { get; set; }

        [JsonPropertyName("table_name")] public string TableName { get; set; }
        
        [JsonPropertyName("ifstm")] public string Ifstm { get; set; }
    }
}
