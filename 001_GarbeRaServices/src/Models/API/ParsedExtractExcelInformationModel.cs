/*
 * Script result that extends BaseExecScript with the folder the Excel information comes from and
 * the extract path.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedExtractExcelInformationModel : BaseExecScript
    {
        [JsonPropertyName("folder_path")]
        public string FolderPath { get; set; }

        [JsonPropertyName("extract_path")]
        public string ExtractPath { get; set; }

    }
}
