/*
 * Models for running, previewing and inserting into a document script. DocumentModel holds the
 * user's choices. DocumentExecuteModel and CommandOptionsDocumentModel carry the script name and
 * document path under snake_case keys. The preview request and response share the src and
 * index_cursor keys, so a response's PathScript and IndexCursor can be sent back in the next
 * request.
 */
using System.Text.Json.Serialization;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Models;

public class DocumentModel
{
    /// <summary>
    /// Document ScriptName
    /// </summary>
    public string? ScriptName { get; set; }

    /// <summary>
    /// document output path
    /// </summary>
    public string? OutputPath { get; set; }
}

public class DocumentExecuteModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; } = null!;

    [JsonPropertyName("script_name")]
    public string ScriptName { get; set; } = null!;

    [JsonPropertyName("path_document")]
    public string? PathDocument { get; set; }
}

public class CommandOptionsDocumentModel : BaseParsedScript
{
    [JsonPropertyName("script_name")]
    public string? ScriptName { get; set; }

    [JsonPropertyName("path_document")]
    public string? PathDocument { get; set; }
}

public class PreviewDocumentReqModel : BaseCallApiModel
{
    /// <summary>
    /// Mapped to the JSON key "src", not a name like "path_script".
    /// </summary>
    [JsonPropertyName("src")]
    public string? PathScript { get; set; }

    [JsonPropertyName("project_path")]
    public string? ProjectPath { get; set; }

    [JsonPropertyName("index_cursor")]
    public int IndexCursor { get; set; }
}

public class PreviewDocumentResModel
{
    [JsonPropertyName("body")]
    public List<string>? Body { get; set; }

    [JsonPropertyName("title")]
    public List<string>? Title { get; set; }

    [JsonPropertyName("index_cursor")]
    public int IndexCursor { get; set; }

    /// <summary>
    /// Defaults to an empty string, so a response without src still gives a non-null path.
    /// </summary>
    [JsonPropertyName("src")]
    public string? PathScript { get; set; } = "";
}

public class InsertDocumentModel : PreviewDocumentReqModel
{
    /// <summary>
    /// Adds the lines to insert to the preview request; with no attribute, its key follows the
    /// serializer options.
    /// </summary>
    public List<string>? data { get; set; }
}

/// <summary>
/// Has no members, so deserializing into it only checks the reply's form.
/// </summary>
public class InsertDocumentResModel
{
}
