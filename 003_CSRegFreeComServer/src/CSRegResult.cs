/*
 * Holds the outcome of an operation as an object that Newtonsoft.Json serializes: a success flag,
 * error details and optional payloads for raw data, email and spreadsheet previews, sheet names
 * and column-grouped data, each under the key set by its JsonProperty attribute.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace CSRegFreeComServer
{
    public class CSRegResult
    {
        [JsonProperty("data")]
        public string Data { get; set; }

        [JsonProperty("isSuccess")]
        public bool IsSuccess { get; set; }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("errorStackTrace")]
        public string ErrorStackTrace { get; set; }

        [JsonProperty("errorParam")]
        public string ErrorParam { get; set; }

        /// <summary>
        /// Email and spreadsheet previews use separate DataPreview types from MIVENOREmail and TGDXLS,
        /// so each is serialized under its own key.
        /// </summary>
        [JsonProperty("dataPreviewEmail")]
        public MIVENOREmail.DataPreview DataPreviewEmail { get; set; }

        /// <summary>
        /// The key is all lowercase, unlike the camelCase keys of the other properties, so readers
        /// of the JSON must match it exactly.
        /// </summary>
        [JsonProperty("sheetnames")]
        public List<string> SheetNames { get; set; }

        [JsonProperty("dataPreviewExcel")]
        public TGDXLS.DataPreview DataPreviewExcel { get; set; }

        [JsonProperty("dataExcelByColumn")]
        public DataExcelByColumn DataExcelByColumn { get; set; }
    }
}
