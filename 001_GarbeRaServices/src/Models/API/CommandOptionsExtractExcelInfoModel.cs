/*
 * Holds the three paths for extracting Excel information: an input folder, a single file and a
 * full output path, each bound to a snake_case key.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class CommandOptionsExtractExcelInfoModel : BaseParsedScript
    {
        [JsonPropertyName("path_folder_input")]
        public string FolderPath { get; set; }
        
        [JsonPropertyName("path_file")]
        public string FilePath { get; set; }

        [JsonPropertyName("path_extract_excel_info")]
        public string FullPathFile { get; set; }
    }
}
