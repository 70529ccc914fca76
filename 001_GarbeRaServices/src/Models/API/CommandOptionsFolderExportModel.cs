/*
 * Holds folder export options: export type and paths, qualifier and separator, a filter, a
 * line-break type and four flags.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsFolderExportModel : BaseParsedScript
    {
        [JsonPropertyName("export_type")]
        public string ExportType { get; set; }

        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }

        /// <summary>
        /// FolderExport binds to export_path, while FullPathExport and PathOutputExport have keys
        /// of their own.
        /// </summary>
        [JsonPropertyName("export_path")]
        public string FolderExport { get; set; }

        [JsonPropertyName("full_path_export")]
        public string FullPathExport { get; set; }

        [JsonPropertyName("qualifier")]
        public string Qualifier { get; set; }

        [JsonPropertyName("separator")]
        public string Separator { get; set; }

        [JsonPropertyName("is_compile_all")]
        public bool IsCompileAll { get; set; }

        [JsonPropertyName("type_break_line")]
        public string TypeBreakLine { get; set; }

        [JsonPropertyName("path_output_export")]
        public string PathOutputExport { get; set; }

        /// <summary>
        /// IsFormat, IsSeparate and IsEmptyRecord start true and stay so unless the JSON sets them
        /// false; IsCompileAll starts false.
        /// </summary>
        [JsonPropertyName("is_formaton")]
        public bool IsFormat { get; set; } = true;

        [JsonPropertyName("is_separate")]
        public bool IsSeparate { get; set; } = true;
        
        [JsonPropertyName("is_empty_record")]
        public bool IsEmptyRecord { get; set; } = true;

    }
}
