/*
 * Holds one script error: the file and script path, the failing command, and the error's index,
 * length, line and message; every string property defaults to empty.
 */
namespace Models
{
    public class ScriptErrorModel
    {
        public string FileName { get; set; } = string.Empty;
        public string ScriptPath { get; set; } = string.Empty;
        public int LineError { get; set; }
        public string Cmd { get; set; } = string.Empty;
        public int ErrorIndex { get; set; }
        public int ErrorLength { get; set; }
        public int ErrorLine { get; set; }
        public string ErrorMessage { get; set; } = string.Empty;
    }
}
