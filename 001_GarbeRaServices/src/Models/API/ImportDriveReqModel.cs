/*
 * Request body for a drive import: a list of commands, each pairing the command text with its
 * type, plus the project path, language setting and available service, all bound to snake_case
 * JSON keys.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ImportDriveReqModel
    {
        [JsonPropertyName("commands")]
        public List<ImportDriveReqModelCommand> Commands { get; set; } = new List<ImportDriveReqModelCommand>();
        [JsonPropertyName("project_path")]
        public string ProjectPath { get; set; } = string.Empty;
        [JsonPropertyName("language_setting")]
        public string LanguageSetting { get; set; } = string.Empty;
        [JsonPropertyName("available_service")]
        public string AvailableService { get; set; } = string.Empty;
    }
    public class ImportDriveReqModelCommand
    {
        [JsonPropertyName("command")]
        public string Command { get; set; } = string.Empty;
        [JsonPropertyName("command_type")]
        public string CommandType { get;set; } = string.Empty;
    }
}
