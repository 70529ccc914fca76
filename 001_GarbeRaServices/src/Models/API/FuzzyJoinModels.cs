/*
 * Holds the settings of a fuzzy join between two tables. FuzzyJoinModel gathers both table paths,
 * the key and field columns of each side, the filter and the output path. ParamFuzzyJoinModel
 * carries the matching parameters as typed JSON values. FuzzyJoinExecResModel adds the command
 * text and result table name to the inherited execution result.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class FuzzyJoinModel
    {
        public string TablePath { get; set; }
        public string SecondTablePath { get; set; }
        public List<TableColumnInfo> PKey { get; set; } = new List<TableColumnInfo>();

        public List<TableColumnInfo> Fields { get; set; } = new List<TableColumnInfo>();

        public List<TableColumnInfo> SKey { get; set; } = new List<TableColumnInfo>();
        public List<TableColumnInfo> With { get; set; } = new List<TableColumnInfo>();
        public string IfStatement { get; set; }
        public string OutputTablePath { get; set; }

        public Table TableObj { get; set; }
        public string PatternFuzzyJoin { get; set; }
        /// <summary>
        /// Threshold, Ngram and Distance are strings here, but ParamFuzzyJoinModel holds them as a
        /// double and ints, so values must be converted between the two.
        /// </summary>
        public string Threshold { get; set; }
        public string Ngram { get; set; }
        public string Distance { get; set; }
        public bool IsFirstMatch { get; set; }
        
        public bool KeepSpace { get; set; }
    }
    
    public class ParamFuzzyJoinModel
    {
        [JsonPropertyName("pattern_join")]
        public string PatternFuzzyJoin { get; set; }
        
        [JsonPropertyName("first_match")]
        public bool IsFirstMatch { get; set; }
        
        [JsonPropertyName("distance")]
        public int Distance { get; set; }
        
        [JsonPropertyName("n_gram")]
        public int NGram { get; set; }
        
        /// <summary>
        /// The threshold is sent under the key percent, which does not match the property name.
        /// </summary>
        [JsonPropertyName("percent")]
        public double Threshold { get; set; }
    }
    
    public class FuzzyJoinExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")] public string Cmd { get; set; }

        [JsonPropertyName("table_name")] public string TableName { get; set; }
    }
}
