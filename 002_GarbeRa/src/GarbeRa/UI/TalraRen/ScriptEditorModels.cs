using System.Text.Json.Serialization;

namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// State of a step-by-step run in the script editor: the line the run started on and the
    /// next line to run, -1 when none.
    /// </summary>
    public class StepCommandModel
    {
        public bool IsStepCommand { get; set; }

        public int StepCommandNextLine { get; set; } = -1;

        public int StepCommandStartLine { get; set; } = -1;
    }

    /// <summary>
    /// The part of a script a debug run covers: from the start line to the end line (the next
    /// breakpoint), or to the end of the script when End is null.
    /// </summary>
    public class ModelDebug
    {
        public int Start { get; set; }

        public int? End { get; set; }
    }

    /// <summary>
    /// The cursor of the script editor page, as the page sends it (JSON) when it saves.
    /// </summary>
    public class CursorPosition
    {
        [JsonPropertyName("lineNumber")]
        public int LineNumber { get; set; } = 1;

        [JsonPropertyName("column")]
        public int Column { get; set; } = 1;
    }
}
