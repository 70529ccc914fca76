/*
 * Models a histogram request in three shapes. HistogramModel is built in the application and keeps
 * every bound as text. CommandOptionsHistogramModel holds the parsed command options.
 * HistogramExecResModel is the execution result, with the detected range and the interval groups.
 * The same setting has a different shape in each, so values must be converted when moving between
 * them.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.API
{
    public class HistogramModel
    {
        /// <summary>
        /// Defaults to true, while IsCustom on HistogramExecResModel defaults to false, so an unset
        /// flag reads differently in each class.
        /// </summary>
        public bool IsCustom { get; set; } = true;
        public string TablePath { get; set; }
        public bool IsNumberField { get; set; }
        public string Interval { get; set; }
        public string Free { get; set; }
        public string Minimum { get; set; }
        public string Maximum { get; set; }
        public string HistogramFields { get; set; }
        public string IfStatement { get; set; }
        public OutputType OutputType { get; set; }
        public string OutputTablePath { get; set; }
    }

    public class CommandOptionsHistogramModel : BaseParsedScript
    {
        [JsonPropertyName("histogram_field")]
        public string HistogramField { get; set; }
        
        [JsonPropertyName("minimum_stmt")]
        public string Minimum { get; set; }
        
        [JsonPropertyName("maximum_stmt")]
        public string Maximum { get; set; }
        
        [JsonPropertyName("interval_stmt")]
        public string Interval { get; set; }
        
        /// <summary>
        /// free_stmt arrives as a list of strings, whereas HistogramModel.Free is a single string.
        /// </summary>
        [JsonPropertyName("free_stmt")]
        public List<string> Free { get; set; }
        
        [JsonPropertyName("to_graph")]
        public bool ToGraph { get; set; }
    }
    
    public class HistogramExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")] public string Cmd { get; set; }

        [JsonPropertyName("table_name")] public string TableName { get; set; }
        
        /// <summary>
        /// The filter is sent as ifstmt here, but as ifstm in the group-sum and keyword-extract
        /// results.
        /// </summary>
        [JsonPropertyName("ifstmt")] public string Ifstm { get; set; }
        
        [JsonPropertyName("if_preview")] public bool IsPreview { get; set; }
        
        [JsonPropertyName("is_field_number")] public bool IsFieldNumber { get; set; }
        
        [JsonPropertyName("histogram_field")] public string HistogramField { get; set; }
        
        /// <summary>
        /// Both detection values start as empty strings, so they are not null unless set to null.
        /// </summary>
        [JsonPropertyName("minimum_detection_value")] public string MinDetect { get; set; } = "";

        [JsonPropertyName("maximum_detection_value")] public string MaxDetect { get; set; } = "";

        [JsonPropertyName("list_intervals_group")]
        public List<string> ListIntervalGroup { get; set; }
        
        [JsonPropertyName("is_custom")] public bool IsCustom { get; set; } = false;
    }
}
