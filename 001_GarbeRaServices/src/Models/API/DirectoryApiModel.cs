/*
 * Defines the JSON request and result shapes for directory operations: drag-and-drop moves, object
 * requests by path and id, copy and paste, and project path changes, plus the parse and execution
 * results. JsonPropertyName attributes give each property a fixed snake_case key for
 * System.Text.Json. The execution results all derive from BaseDirectoryExecResModel, which holds
 * old and current paths, old and new table lists, and file and folder name lists.
 * TriggerExecResModel adds a TaskCompletionSource, so code holding the result can await
 * completion.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Utils;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
/// <summary>
/// LogResultTotal is set separately from LogNodes, and nothing here keeps it equal to
/// LogNodes.Count.
/// </summary>
public class LogSearchResultModel
{
    public List<LogTreeModel> LogNodes { get; set; }
    public int LogResultTotal { get; set; }
}

/// <summary>
/// Pairs the dragged node with the node it is dropped on, read from the drag_node and drop_node
/// keys.
/// </summary>
public class MoveDirModelReq
{
    [JsonPropertyName("drag_node")]
    public ProjectDirectoryInfo DragNode { get; set; }
    [JsonPropertyName("drop_node")]
    public ProjectDirectoryInfo DropNode { get; set; }
}

/// <summary>
/// Names one directory object by absolute path, name, object type and id; IsReplace and IsDir stay
/// false when their keys are missing from the JSON.
/// </summary>
public class DirModelReq
{
    [JsonPropertyName("abspath")]
    public string? AbsPath { get; set; }
    [JsonPropertyName("name")]
    public string? Name { get; set; }
    [JsonPropertyName("object_type")]
    public ObjectType ObjectType { get; set; }
    [JsonPropertyName("is_replace")]
    public bool IsReplace { get; set; }
    [JsonPropertyName("is_dir")]
    public bool IsDir { get; set; }
    [JsonPropertyName("id")]
    public int Id { get; set; }
}

/// <summary>
/// Adds a path, file and folder names in before and after pairs, single names, and name lists to
/// the fields already in BaseParsedScript.
/// </summary>
public class BaseDirectoryParseResModel : BaseParsedScript
{
    [JsonPropertyName("path")]
    public string? Path { get; set; }
    [JsonPropertyName("file_name_before")]
    public string? FileNameBefore { get; set; }
    [JsonPropertyName("file_name_after")]
    public string? FileNameAfter { get; set; }
    [JsonPropertyName("folder_name_before")]
    public string? FolderNameBefore { get; set; }
    [JsonPropertyName("folder_name_after")]
    public string? FolderNameAfter { get; set; }
    [JsonPropertyName("path_before")]
    public string? PathBefore { get; set; }
    [JsonPropertyName("path_after")]
    public string? PathAfter { get; set; }
    [JsonPropertyName("folder_name")]
    public string? FolderName { get; set; }
    [JsonPropertyName("file_name")]
    public string? FileName { get; set; }
    [JsonPropertyName("is_dir")]
    public bool IsDir { get; set; }
    [JsonPropertyName("file_names")]
    public List<string>? FileNames { get; set; }
    [JsonPropertyName("folder_names")]
    public List<string>? FolderNames { get; set; }
}

public class BaseDirectoryExecResModel : BaseExecScript
{
    [JsonPropertyName("old_path")]
    public string? OldPath { get; set; }
    [JsonPropertyName("current_path")]
    public string? CurrentPath { get; set; }
    [JsonPropertyName("old_tables")]
    public List<string>? OldTables { get; set; }
    [JsonPropertyName("new_tables")]
    public List<string>? NewTables { get; set; }
    [JsonPropertyName("object_type")]
    public ObjectType ObjectType { get; set; }
    [JsonPropertyName("command_type")]
    public CommandType CommandType { get; set; }
    //這是 File Folder Model 需要的屬性。
    // Rename 和 Directory Model 都可以不需要此屬性。
    // 這個和 Delete 功能的撤銷系統需要。
    [JsonPropertyName("all_file_in_folder_delete")]
    public List<string>? AllFileInFolderDelete { get; set; }
    [JsonPropertyName("is_dir")]
    public bool IsDir { get; set; }
    /// <summary>
    /// ListTableInFolder, ExportType and TabNames have no explicit key, so with default serializer
    /// options they use their C# names.
    /// </summary>
    public string[]? ListTableInFolder { get; set; }
    public string? ExportType { get; set; }
    public List<string>? TabNames { get; set; }
    [JsonPropertyName("file_names")]
    public List<string>? FileNames { get; set; }
    [JsonPropertyName("folder_names")]
    public List<string>? FolderNames { get; set; }
}

/// <summary>
/// Adds the cmd string to the shared execution result.
/// </summary>
public class RenameExecResModel : BaseDirectoryExecResModel
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; }
}

/// <summary>
/// DirectoryExecResModel and DeleteExecResModel add no members, so they differ from the base only
/// in their type.
/// </summary>
public class DirectoryExecResModel : BaseDirectoryExecResModel
{
}

public class DeleteExecResModel : BaseDirectoryExecResModel
{
}

public class TriggerExecResModel : BaseDirectoryExecResModel
{
    /// <summary>
    /// Task Completion Source use for async/await in switch trigger
    /// </summary>
    public TaskCompletionSource<bool> Completion { get; set; }
    /// <summary>
    /// CmdInfo holds the parsed command alongside the completion source, and neither has an
    /// explicit JSON key.
    /// </summary>
    public ParsedCmd CmdInfo { get; set; }
}

/// <summary>
/// Pairs a copy source with a paste target, each a full DirModelReq, and adds the project path
/// under path_project.
/// </summary>
public class CopyPasteModelReq
{
    [JsonPropertyName("copy_obj")]
    public DirModelReq Copy { get; set; }
    [JsonPropertyName("paste_obj")]
    public DirModelReq Paste { get; set; }
    [JsonPropertyName("path_project")]
    public string PathProject { get; set; }
}

/// <summary>
/// Adds a current path, a new path and an IsMove flag to BaseCallApiModel; IsMove stays false
/// unless the JSON sets is_move.
/// </summary>
public class ProjectModelReq : BaseCallApiModel
{
    [JsonPropertyName("current_path")]
    public string CurrentPath { get; set; }
    [JsonPropertyName("new_path")]
    public string NewPath { get; set; }
    [JsonPropertyName("is_move")]
    public bool IsMove { get; set; }
}

/// <summary>
/// NodeObjectDiff has no JSON attributes; it holds a path with its object type and a directory
/// flag.
/// </summary>
public class NodeObjectDiff
{
    public string Path { get; set; }
    public ObjectType TypeNode { get; set; }
    public bool IsDirectory { get; set; }
}
