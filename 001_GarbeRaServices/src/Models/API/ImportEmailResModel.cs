/*
 * Holds the request and response shapes for importing email files and ADB files. The request
 * models derive from BaseCallApiModel and send the source path plus import flags under snake_case
 * keys. The response models return preview rows in body, with a type and a display format for each
 * column. ImportEmailReqFormatColumnModel and FieldInforEmail describe the final import settings
 * and columns, with no JSON key mapping.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ImportEmailResModel
    {
        [JsonPropertyName("encode")]
        public string Encode { get; set; }

        [JsonPropertyName("head")]
        public int? Head { get; set; }

        /// <summary>
        /// Each inner list is one preview row of cell strings.
        /// </summary>
        [JsonPropertyName("body")]
        public List<List<string>> Body { get; set; }

        [JsonPropertyName("types")]
        public List<string> ListTypeColumn { get; set; }

        [JsonPropertyName("formats")]
        public List<string> ListFormatColumn { get; set; }

        /// <summary>
        /// The row count arrives as text under maxrows, while the ADB response uses max_rows and
        /// adds total_rows.
        /// </summary>
        [JsonPropertyName("maxrows")]
        public string MaxRows { get; set; }
    }

    public class ImportAdbReqModel : BaseCallApiModel
    {
        [JsonPropertyName("src")]
        public string FilePath { get; set; }

        [JsonPropertyName("password")]
        public string Password { get; set; }

        [JsonPropertyName("table_name")]
        public string TableName { get; set; }

        /// <summary>
        /// Nullable, so an unset flag is sent as null rather than false.
        /// </summary>
        [JsonPropertyName("keeptitle")]
        public bool? KeepTitle { get; set; }

        /// <summary>
        /// Defaults to 1 when the caller leaves it unset, and also when start_line is missing from
        /// incoming JSON.
        /// </summary>
        [JsonPropertyName("start_line")]
        public long StartLine { get; set; } = 1;
    }

    public class ResGetListTableADBModel
    {
        /// <summary>
        /// Defaults describe an empty result: not successful, no tables, and an empty path and
        /// password. A new instance therefore has no null members.
        /// </summary>
        public bool Success { get; set; } = false;
        public List<string> Tables { get; set; } = new List<string>();
        public string FilePath { get; set; } = "";
        public string Password { get; set; } = "";
    }
    
    public class ImportADBFileResModel
    {
        [JsonPropertyName("max_rows")]
        public string MaxRows { get; set; }

        [JsonPropertyName("total_rows")]
        public string TotalRows { get; set; }

        [JsonPropertyName("body")]
        public List<List<string>> Body { get; set; }

        [JsonPropertyName("types")]
        public List<string> ListTypeColumn { get; set; }

        [JsonPropertyName("formats")]
        public List<string> ListFormatColumn { get; set; }
    }
    
    public class ImportEmailReqModel : BaseCallApiModel
    {
        [JsonPropertyName("src")]
        public string FilePath { get; set; }
        /// <summary>
        /// Start is sent under the key top, the same key as Top in the text-file request.
        /// </summary>
        [JsonPropertyName("top")]
        public long? Start { get; set; }
        
        [JsonPropertyName("keeptitle")]
        public bool? IsFisrtLineToHeader { get; set; }
        
        [JsonPropertyName("allchar")]
        public bool? AllChar { get; set; }
        
        [JsonPropertyName("keep_source_column")]
        public bool? IsKeepSourceColumn { get; set; }
        
        /// <summary>
        /// True unless the caller sets it to false.
        /// </summary>
        [JsonPropertyName("is_first_preview")]
        public bool IsFirstPreview { get; set; } = true;
    }

    public class ImportEmailReqFormatColumnModel
    {
        public string SaveFilePath { get; set; }
        public string ImportFilePath { get; set; }
        public string SubFolder { get; set; }
        
        public bool AllChar { get; set; }
        
        public bool KeepTitle { get; set; }
        
        public int StartLineNumber { get; set; }
        /// <summary>
        /// Each FieldInforEmail gives one column's name, type and display format as strings.
        /// </summary>
        public List<FieldInforEmail> ListFieldInfor { get; set; }
    }


    public class FieldInforEmail
    {
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string DisplayFormat { get; set; }
    }
}
