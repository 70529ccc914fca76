/*
 * Defines the request bodies for previewing or importing text and Excel files, and for sending
 * column formats. Every request here derives from BaseCallApiModel and maps its properties to
 * snake_case JSON keys. Nullable members let the caller leave an option unset, and such an option
 * is then sent as null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ImportTextFileReqModel : BaseCallApiModel
    {
        [JsonPropertyName("src")]
        public string FilePath { get; set; }

        [JsonPropertyName("head")]
        public int? Head { get; set; }

        /// <summary>
        /// Top is a long while Head is an int; both are null when not given.
        /// </summary>
        [JsonPropertyName("top")]
        public long? Top { get; set; }

        [JsonPropertyName("delimitedchar")]
        public string Delimitedchar { get; set; }

        [JsonPropertyName("encode")]
        public string Encode { get; set; }

        [JsonPropertyName("quotechar")]
        public string Quotechar { get; set; }

        /// <summary>
        /// Sent as "keeptitle": true keeps the first line as data (the form's header box cleared).
        /// </summary>
        [JsonPropertyName("keeptitle")]
        public bool? IsFisrtLineToHeader { get; set; }

        /// <summary>
        /// Not nullable, so it is always sent and is false by default.
        /// </summary>
        [JsonPropertyName("is_double_quotation_mark")]
        public bool IsDoubleQuotationMark { get; set; }
        
        [JsonPropertyName("allchar")]
        public bool? AllChar { get; set; }
        
        [JsonPropertyName("keep_source_column")]
        public bool? IsKeepSourceColumn { get; set; }
        
        [JsonPropertyName("folder_path")]
        public string FolderPath { get; set; }
        
        [JsonPropertyName("project_path")]
        public string ProjectPath { get; set; }
    }
    
    public class ImportExcelReqModel : BaseCallApiModel
    {
        [JsonPropertyName("src")]
        public string FilePath { get; set; }
        
        /// <summary>
        /// Start is sent as top and End as head, so the JSON keys do not match the property names.
        /// </summary>
        [JsonPropertyName("top")]
        public int? Start { get; set; }
        
        [JsonPropertyName("head")]
        public int? End { get; set; }
        
        [JsonPropertyName("sheetname")]
        public string SheetName { get; set; }
        
        [JsonPropertyName("keeptitle")]
        public bool? IsFisrtLineToHeader { get; set; }
        
        [JsonPropertyName("allchar")]
        public bool? AllChar { get; set; }
        
        [JsonPropertyName("keep_source_column")]
        public bool? IsKeepSourceColumn { get; set; }
        
        /// <summary>
        /// Defaults to true, as in ImportEmailReqModel.
        /// </summary>
        [JsonPropertyName("is_first_preview")]
        public bool IsFirstPreview { get; set; } = true;
    }

    public class ImportReqFormatTableModel: BaseCallApiModel
    {
        /// <summary>
        /// Starts as an empty list, so callers can add columns without creating it first.
        /// </summary>
        [JsonPropertyName("format_columns")]
        public List<ImportReqFormatColumnModel> FormatColumns { get; set; } = new List<ImportReqFormatColumnModel>();
    }
}
