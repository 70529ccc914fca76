/*
 * Holds import command options from snake_case JSON: source folder and base file, encoding,
 * separator and quote character, start line and header handling, sheet name, ignored and inserted
 * field indexes, a per-column schema list, and online import settings. Fields describes one column
 * of that schema: its name, alias, data type, display name, display format and decimal count.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsImportModel : BaseParsedScript
    {
        [JsonPropertyName("folder_source")]
        public string FolderSource { get; set; }

        [JsonPropertyName("subfolder")] 
        public bool SubFolder { get; set; }

        [JsonPropertyName("base_file")] 
        public string BaseFile { get; set; }

        [JsonPropertyName("encode")] 
        public string Encode { get; set; }

        [JsonPropertyName("separator")] 
        public string Delimiter { get; set; }
        
        /// <summary>
        /// CustomeDelimiter, CustomeQuotationsMark and LineBreaks have no JsonPropertyName, so they
        /// bind under their C# names.
        /// </summary>
        public string CustomeDelimiter { get; set; }

        [JsonPropertyName("quotechar")] 
        public string QuotationsMark { get; set; }
        
        public string CustomeQuotationsMark { get; set; }
        public string LineBreaks { get; set; }

        /// <summary>
        /// An absent startline leaves this at 0.
        /// </summary>
        [JsonPropertyName("startline")] 
        public int ImportStartLine { get; set; }

        [JsonPropertyName("keeptitle")] 
        public bool IsStartLineToHeader { get; set; }

        [JsonPropertyName("sheetname")] 
        public string SheetName { get; set; }

        /// <summary>
        /// Field positions given as integers rather than names.
        /// </summary>
        [JsonPropertyName("ignore_numbers")]
        public List<int> FieldIgnores { get; set; }

        [JsonPropertyName("fields")]
        public List<Fields> Fields { get; set; }

        [JsonPropertyName("allchar")]
        public bool AllChar { get; set; }

        [JsonPropertyName("insert_fields_index")]
        public List<int> InsertFieldsIndex { get; set; }

        [JsonPropertyName("password")]
        public string Password { get; set; }

        [JsonPropertyName("online_path")]
        public string OnlinePath { get; set; }

        [JsonPropertyName("download_path")]
        public string DownLoadPath { get; set; }

        [JsonPropertyName("is_online_import")]
        public bool IsOnlineImport { get; set; }

        [JsonPropertyName("email_oauth")]
        public string EmailOauth { get; set; }

        [JsonPropertyName("url_import_drive")]
        public string URLImportDrive { get; set; }
        
        [JsonPropertyName("type_drive")]
        public string TypeDrive { get; set; }

        /// <summary>
        /// Stays false when keep_source_column is missing.
        /// </summary>
        [JsonPropertyName("keep_source_column")]
        public bool IsKeepSourceColumn { get; set; } = false;
    }

    public class Fields
    {
        [JsonPropertyName("name_alias")]
        public string NameAlias { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("datatype")]
        public string Type { get; set; }
        [JsonPropertyName("field_as")]
        public string DisplayName { get; set; }
        /// <summary>
        /// Declared as string, so field_pic keeps whatever text the JSON holds rather than a
        /// boolean.
        /// </summary>
        [JsonPropertyName("field_pic")]
        public string IsSeparator { get; set; }
        [JsonPropertyName("field_display_format")]
        public string Format { get; set; }
        /// <summary>
        /// A missing field_dec leaves Decimal at 0; a JSON null for this non-nullable int makes
        /// System.Text.Json fail the read.
        /// </summary>
        [JsonPropertyName("field_dec")]
        public int Decimal { get; set; }
    }
}
