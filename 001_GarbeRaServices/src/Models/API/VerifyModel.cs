using System.Collections.Generic;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Utils;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// Options for verifying column values and writing out the rows that fail.
    /// </summary>
    public class VerifyModel
    {
        /*
         * Nguồn file mivenor
         */
        public string TablePath { get; set; }
        /*
         * Số lỗi max
         */
        public int ErrorLimit { get; set; }
        /*
         * xuất ra đâu
         */
        public OutputType OutputType { get; set; }
        /*
         * Đường dẫn xuất
         */
        public string OutputTablePath { get; set; }
        /*
         * Column cần检証する
         */
        public List<TableColumnInfo> ColumnCheckFields { get; set; } = new List<TableColumnInfo>();
        /*
        * Nếu
        */
        public string IfStatement { get; set; }
    }
    public class VerifyExecResModel : BaseExecScript
    {
        //コマンド名
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }
        //結果テーブル名
        [JsonPropertyName("table_name")]
        public string TableName { get; set; }
        //Output file path
        [JsonPropertyName("export_path")]
        public string ExportPath { get; set; }
        //It said that there are several error cases.
        [JsonPropertyName("count_verify_error")]
        public int CountVerifyError { get; set; }
        //The number of error cases
        [JsonPropertyName("count_error")]
        public int CountError { get; set; }
        //The number of error cases to be output
        [JsonPropertyName("errors_limit")]
        public int ErrorLimit { get; set; }
    }
}
