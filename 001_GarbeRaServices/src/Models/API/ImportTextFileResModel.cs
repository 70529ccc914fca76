/*
 * Shapes the responses of text-file and sheet previews. Each holds rows as lists of cell strings
 * under body, and most also give a type and a format for each column plus the row count as text.
 * The text-file response also returns the delimiter, quote character and double-quote flag.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ImportTextFileResModel
    {
        [JsonPropertyName("encode")]
        public string Encode { get; set; }

        [JsonPropertyName("head")]
        public int? Head { get; set; }

        [JsonPropertyName("body")]
        public List<List<string>> Body { get; set; }

        [JsonPropertyName("types")]
        public List<string> ListTypeColumn { get; set; }

        [JsonPropertyName("formats")]
        public List<string> ListFormatColumn { get; set; }

        /// <summary>
        /// Sent as max_rows here but as maxrows in PreviewSheetResModel.
        /// </summary>
        [JsonPropertyName("max_rows")]
        public string MaxRows { get; set; }

        [JsonPropertyName("is_double_quotation_mark")]
        public bool IsDoubleQuotationMark { get; set; }

        [JsonPropertyName("delimitedchar")]
        public string Delimitedchar { get; set; }

        [JsonPropertyName("quotechar")]
        public string Quotechar { get; set; }
    }

    public class PreviewSheetResModel
    {
        /// <summary>
        /// Data maps to the key body, like Body in the other responses.
        /// </summary>
        [JsonPropertyName("body")]
        public List<List<string>> Data { get; set; }
        [JsonPropertyName("encode")]
        public string Encode { get; set; }
        [JsonPropertyName("types")]
        public List<string> ListTypeColumn { get; set; }
        [JsonPropertyName("formats")]
        public List<string> ListFormatColumn { get; set; }
        [JsonPropertyName("sheetnames")]
        public List<string> SheetNames { get; set; }
        [JsonPropertyName("maxrows")]
        public string MaxRows { get; set; }
        /// <summary>
        /// A non-nullable int, so a missing index_sheet reads as 0.
        /// </summary>
        [JsonPropertyName("index_sheet")]
        public int IndexSheetSelect { get; set; }
    }

    public class ImportResFormatColumnModel
    {
        [JsonPropertyName("body")]
        public List<List<string>> Data { get; set; }
    }
}
