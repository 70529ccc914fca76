/*
 * Describes a text split, where one field's text is cut at a delimiter. TextSplitModel is the
 * form-side settings with full column info. CommandOptionsTextSplitModel is the parsed script's
 * options, holding column names only. TextSplitExecResModel is the result.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Win32.TaskScheduler;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// OtherFields starts as an empty list, so callers can add to it without a null check.
    /// </summary>
    public class TextSplitModel
    {
        /**
          * Nguồn file MIVENOR
         */
        public string TablePath { get; set; }
        /*
         * Cột cần tách đoạn
         */
        public string SplitField { get; set; }
        /*
         * delimiter文字として扱う
         */
        public string Delimiter { get; set; }
        /*
         * Nếu
         */
        public string IfStatement { get; set; }
        /**
         * Đường dẫn xuất
         */
        public string OutputTablePath { get; set; }
        /**
         * Column cần giữ
         */
        public List<TableColumnInfo> OtherFields { get; set; } = new List<TableColumnInfo>();
    }
    /// <summary>
    /// OtherFields has no initializer, so a JSON body without other_fields leaves it null. The
    /// is_all_other_field flag is carried separately from that list.
    /// </summary>
    public class CommandOptionsTextSplitModel : BaseParsedScript
    {
        [JsonPropertyName("split_field")]
        public string SplitField { get; set; }
        [JsonPropertyName("other_fields")]
        public List<string> OtherFields { get; set; }
        [JsonPropertyName("is_all_other_field")]
        public bool AllOtherFields { get; set; }
        [JsonPropertyName("delimiter")]
        public string Delimiter { get; set; }
    }

    /// <summary>
    /// Maps Ifstm to the key "ifstmt" and Cmd to "cmd". This matches the result shape of
    /// VStackExecResModel.
    /// </summary>
    public class TextSplitExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }
        [JsonPropertyName("table_name")]
        public string TableName { get; set; }
        //If measures
        [JsonPropertyName("ifstmt")]
        public string Ifstm { get; set; }
    }
}
