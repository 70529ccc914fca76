/*
 * Result record passed through CallbackDelegate while a script runs. It carries status, error
 * position, progress counters and raw model data stored as a JSON string.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Constants
{
    public class CallbackExecuteRes
    {
        public bool Status { get; set; }
        public string Message { get; set; }
        public int Line { get; set; }
        public int ErrorLine { get; set; }
        public int ErrorIndex { get; set; }
        public int ErrorLength { get; set; }
        public int LineNumInCurrentScript { get; set; }
        public string ModelData { get; set; }
        public BaseExecScript ExecScriptData { get; set; }
        public string Parsed { get; set; }
        public bool IsLastCommand { get; set; }
        public bool IsSuccess { get; set; }
        public bool IsStepCommand { get; set; }
        public int TotalLine { get; set; }
        /// <summary>
        /// Defaults to -1 when not set, while the other integers default to 0.
        /// </summary>
        public int StepCommandNextLine { get; set; } = -1;
        public bool InDoScript { get; set; }
        public bool InImportFolderScript { get; set; }
        public bool InOtherFuncScript { get; set; }
        public int TotalLineProgressBar { get; set; }
        public int LineProgressBar { get; set; }
        /// <summary>
        /// Only these three properties have explicit camelCase JSON names; the rest serialize under
        /// their C# names with default options.
        /// </summary>
        [JsonPropertyName("cmdScript")]
        public string CmdScript { get; set; }
        [JsonPropertyName("cmdProgressBar")]
        public string CmdProgressBar { get; set; }
        [JsonPropertyName("percentage")]
        public int? Percentage { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Parses ModelData on every read and returns a new list each time. Null or whitespace text
        /// gives an empty list, as does a JSON null, while malformed JSON throws JsonException. The
        /// elements come back as JsonElement values.
        /// </summary>
        public List<object> ListModelData
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ModelData))
                {
                    return new List<object>();
                }
                return JsonSerializer.Deserialize<List<object>>(ModelData) ?? new List<object>();
            }
        }
    }
}
