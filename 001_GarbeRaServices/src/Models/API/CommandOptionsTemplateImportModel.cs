/*
 * Holds template import options: command strings, a template file, sheet name, output path, input
 * table, start line, and flags for blank handling, all-text mode and title keeping.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsTemplateImportModel : BaseParsedScript
    {
        [JsonPropertyName("command")]
        public string Command { get; set; }

        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }

        [JsonPropertyName("sheet_name")]
        public string SheetName { get; set; }

        [JsonPropertyName("template_file")]
        public string TemplatePath { get; set; }

        [JsonPropertyName("output_path")]
        public string OuputPath { get; set; }

        /// <summary>
        /// IsYes binds to is_not_blank and IsNo to is_blank, as two independent flags.
        /// </summary>
        [JsonPropertyName("is_not_blank")]
        public bool IsYes { get; set; }

        [JsonPropertyName("is_blank")]
        public bool IsNo { get; set; }

        [JsonPropertyName("is_all_text")] 
        public bool IsAllText { get; set; }

        [JsonPropertyName("table_input")] 
        public string TableInput { get; set; }

        /// <summary>
        /// Kept as a string, not a number.
        /// </summary>
        [JsonPropertyName("start_line")]
        public string StartLine { get; set; }

        [JsonPropertyName("keep_title")]
        public bool KeepTitle { get; set; }
    }
}
