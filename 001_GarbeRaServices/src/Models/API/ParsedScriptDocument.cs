/*
 * Parsed options of a document command: the document path and a script name, on top of
 * BaseParsedScript.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ParsedScriptDocument : BaseParsedScript
    {
        [JsonPropertyName("path_document")]
        public string PathDocument { get; set; }

        [JsonPropertyName("script_name")]
        public string ScriptName { get; set; }
    }
}
