/*
 * Holds export command options: target path, sheet, qualifier and separator, a filter, a
 * line-break type and the exported field list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsExportModel : BaseParsedScript
    {
        /// <summary>
        /// The field list binds to the fields_exclude_double_quote key, not to a key named fields.
        /// </summary>
        [JsonPropertyName("fields_exclude_double_quote")]
        public List<string> Fields { get; set; }

        [JsonPropertyName("export_type")]
        public string ExportType { get; set; }

        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        [JsonPropertyName("export_path")]
        public string FilePathExport { get; set; }

        [JsonPropertyName("sheet_name")]
        public string SheetName { get; set; }

        [JsonPropertyName("qualifier")]
        public string Qualifier { get; set; }

        [JsonPropertyName("separator")]
        public string Separator { get; set; }

        /// <summary>
        /// IsFormat and IsEmptyRecord start true, so omitting is_formaton or is_empty_record keeps
        /// them on; only an explicit false clears them.
        /// </summary>
        [JsonPropertyName("is_formaton")]
        public bool IsFormat { get; set; } = true;

        [JsonPropertyName("is_empty_record")]
        public bool IsEmptyRecord { get; set; } = true;

        [JsonPropertyName("all_fields_on")] 
        public bool AllFieldsOn { get; set; }

        [JsonPropertyName("type_break_line")]
        public string TypeBreakLine { get; set; }
    }
}
