/*
 * Describes a keyword-extract run on one table. KeywordExtractExecResModel returns the command,
 * table name, filter and a preview flag.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class KeywordExtractModel
    {
        public string TablePath { get; set; }
        public string IfStatement { get; set; }
        /// <summary>
        /// KeywordExtractFields and OtherFields start as empty integer lists.
        /// </summary>
        public List<int> KeywordExtractFields { get; set; } = new List<int>();
        public List<int> OtherFields { get; set; } = new List<int>();
        public string FieldOrTextKeyword { get; set; }
        /// <summary>
        /// An int, unlike the bool CaseSensitive of SearchLogModel.
        /// </summary>
        public int CaseSensitive { get; set; }
        public string OutputTablePath { get; set; }
        public Table TableObj { get; set; }
    }
    
    public class KeywordExtractExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")] public string Cmd { get; set; }

        [JsonPropertyName("table_name")] public string TableName { get; set; }
        
        [JsonPropertyName("ifstm")] public string Ifstm { get; set; }
        
        [JsonPropertyName("if_preview")] public bool IsPreview { get; set; }
    }
}
