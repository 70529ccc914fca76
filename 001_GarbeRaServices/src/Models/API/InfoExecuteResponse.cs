/*
 * Two result holders for script handling: BaseHandleScriptSuccess flags whether a tab page should
 * open and carries an arbitrary result object, while InfoExecuteResponse describes how an
 * execution result is shown, which file and project it belongs to, and which paths were exported.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.API
{
    public class BaseHandleScriptSuccess
    {
        public bool NeedOpenTabPage { get; set; } = false;
        public object ObjectExec { get; set; } = null;
    }

    public class InfoExecuteResponse
    {
        public bool IsPreview { get; set; }
        public bool ToScreen { get; set; }
        public bool IsReference { get; set; }
        public string FileFullPath { get; set; } = string.Empty;
        public ObjectType ObjectType { get; set; } = ObjectType.TABLE;
        public string Url { get; set; } = string.Empty;
        public string IfStmt { get; set; } = string.Empty;
        public string ProjectName { get; set; } = string.Empty;
        public List<string> PathsExport { get; set; } = new List<string>();
    }
}
