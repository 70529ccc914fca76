using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.Nova;

// The messages the Nova template posts back to the chat page (MIVENORNovaTemplate), each with
// the Type the page dispatches on; names are camelCase like the other web view messages.

/// <summary>
/// A failure reported to the chat page: what failed (TypeError) and why.
/// </summary>
public class ErrorResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("roomId")]
    public string RoomId { get; set; }

    [JsonPropertyName("messageId")]
    public string MessageId { get; set; }

    [JsonPropertyName("typeError")]
    public string TypeError { get; set; }

    [JsonPropertyName("message")]
    public string Message { get; set; }
}

/// <summary>
/// The AI models the user may pick, and the user's permissions.
/// </summary>
public class GetListModelsResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("models")]
    public List<string> Models { get; set; }

    [JsonPropertyName("permissions")]
    public Permissions Permissions { get; set; }
}

/// <summary>
/// The user's chat rooms.
/// </summary>
public class GetListRoomsResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("rooms")]
    public List<NovaRoom> Rooms { get; set; }
}

/// <summary>
/// The room after a rename.
/// </summary>
public class RenameRoomResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("result")]
    public NovaRoom Result { get; set; }
}

/// <summary>
/// The tables of the project (or of one folder) the page may offer.
/// </summary>
public class GetTableDirectoryResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("tables")]
    public List<ProjectDirectoryInfo> Tables { get; set; }
}

/// <summary>
/// The stored reaction to a message.
/// </summary>
public class GetFeedBackResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("roomId")]
    public string RoomID { get; set; }

    [JsonPropertyName("reactionResponse")]
    public MessageReactionResponse ReactionResponse { get; set; }

    [JsonPropertyName("messageUuid")]
    public string MessageUuid { get; set; }
}

/// <summary>
/// A custom message the user added to a room.
/// </summary>
public class GetMessageCustom : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("typeMessage")]
    public string TypeMessage { get; set; }

    [JsonPropertyName("content")]
    public string Content { get; set; }

    [JsonPropertyName("roomId")]
    public string RoomID { get; set; }

    [JsonPropertyName("messageUuid")]
    public string MessageUuid { get; set; }
}

/// <summary>
/// A custom message that was deleted.
/// </summary>
public class DeleteMessageCustom : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("roomId")]
    public string RoomID { get; set; }
}

/// <summary>
/// A custom message after an edit.
/// </summary>
public class EditMessageCustom : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("roomId")]
    public string RoomID { get; set; }

    [JsonPropertyName("content")]
    public string Content { get; set; }
}

/// <summary>
/// The outcome of deleting a room.
/// </summary>
public class DeleteRoomResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("result")]
    public bool Result { get; set; }

    [JsonPropertyName("roomId")]
    public string RoomId { get; set; }
}

/// <summary>
/// One page of a room's history.
/// </summary>
public class GetHistoryResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("history")]
    public List<NovaHistory> History { get; set; }

    [JsonPropertyName("roomId")]
    public string RoomId { get; set; }

    [JsonPropertyName("pageCurrent")]
    public int PageCurrent { get; set; }

    [JsonPropertyName("pageEnd")]
    public int PageEnd { get; set; }

    [JsonPropertyName("tablePaths")]
    public List<string> TablePaths { get; set; }
}

/// <summary>
/// The id of a new room.
/// </summary>
public class NewRoomResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("roomId")]
    public string RoomId { get; set; }
}

/// <summary>
/// Nova's answer to a message, with the tables it was asked about.
/// </summary>
public class ChatResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("message")]
    public NovaChatResponseDto Message { get; set; }

    [JsonPropertyName("roomId")]
    public string RoomId { get; set; }

    [JsonPropertyName("messageId")]
    public string MessageId { get; set; }

    [JsonPropertyName("tablePaths")]
    public List<string> TablePaths { get; set; }
}

/// <summary>
/// A renewed access token for the page.
/// </summary>
public class AuthTokenResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("token")]
    public string Token { get; set; }

    [JsonPropertyName("userId")]
    public string UserId { get; set; }
}

/// <summary>
/// The outcome of running a script Nova proposed.
/// </summary>
public class ExecuteScriptResponse : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("message")]
    public string Message { get; set; }

    [JsonPropertyName("code")]
    public int Code { get; set; }

    [JsonPropertyName("roomId")]
    public string RoomId { get; set; }

    [JsonPropertyName("executionId")]
    public string ExecutionId { get; set; }

    [JsonPropertyName("tableOutputMetadata")]
    public object TableOutputMetadata { get; set; }
}

/// <summary>
/// The table now open in the main window.
/// </summary>
public class TableActive : IWebViewResponse
{
    [JsonPropertyName("type")]
    public string Type { get; set; } = string.Empty;

    [JsonPropertyName("tableName")]
    public string TableName { get; set; }
}
