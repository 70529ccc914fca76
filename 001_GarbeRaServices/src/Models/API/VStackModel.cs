/*
 * Describes a vertical stack, with fixed fields and stacked fields taken from one table.
 * VStackModel holds the form-side settings with full column info. CommandOptionsVStackModel holds
 * parsed script options as field names. VStackExecResModel is the result.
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
    public class VStackModel
    {
        /**
         * Source tgd文件
         */
        public string TablePath { get; set; }
        /// <summary>
        /// Carries no JSON name here; the parsed options send the same flag as "is_exclude_blanks".
        /// </summary>
        public bool IsExcludeBlanks { get; set; }
        /*
         * Nếu
         */
        public string IfStatement { get; set; }
        /**
         * Đường dẫn xuất
         */
        public string OutputTablePath { get; set; }
        /**
         * Fixed field
         */
        public List<TableColumnInfo> FixedFields { get; set; } = new List<TableColumnInfo>();
        /**
         * Column đã 統合する
         */
        public List<TableColumnInfo> StackFields { get; set; } = new List<TableColumnInfo>();
    }
    /// <summary>
    /// Both name lists are initialized, so a body that omits fixed_fields or stack_fields yields
    /// empty lists rather than null. The is_all flags are carried separately.
    /// </summary>
    public class CommandOptionsVStackModel : BaseParsedScript
    {
        [JsonPropertyName("is_all_fixed_field")]
        public bool IsAllFixedField { get; set; }
        [JsonPropertyName("is_all_stack_field")]
        public bool IsAllStackField { get; set; }
        [JsonPropertyName("is_exclude_blanks")]
        public bool IsExcludeBlanks { get; set; }
        [JsonPropertyName("fixed_fields")]
        public List<string> FixedField { get; set; } = new List<string>();
        [JsonPropertyName("stack_fields")]
        public List<string> StackField { get; set; } = new List<string>();
    }

    /// <summary>
    /// Uses the same cmd, table_name and ifstmt keys as TextSplitExecResModel.
    /// </summary>
    public class VStackExecResModel: BaseExecScript
    {
        //コマンド名
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }
        //結果テーブル名
        [JsonPropertyName("table_name")]
        public string TableName { get; set; }
        //If measures
        [JsonPropertyName("ifstmt")]
        public string Ifstm { get; set; }
    }
}
