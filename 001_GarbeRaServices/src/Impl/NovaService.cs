/*
 * Keeps a project's AI chat rooms, message history, reactions and user notes in the local
 * database, relays prompts to the remote Nova chat service, and runs the scripts its replies
 * contain. A chat call stores the user turn, posts the prompt, and test-runs the first mivenor
 * block of the reply virtually. If that run fails, it tries the corrected options the service
 * returns before saving the assistant turn. All script runs share one static semaphore, so they
 * run one at a time across instances. Each run is logged remotely, and logging failures are
 * ignored. Each database method opens its own context for the last opened project.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Models.Nova;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

/// <summary>
/// Each instance fixes the current user id and the agent flag when it is built. Apart from the
/// static lock dictionary, it holds no mutable state between calls.
/// </summary>
public sealed class NovaService : INovaService, IBaseService
{
    /// <summary>
    /// Set once by the constructor. When true, real executions build output table metadata and are
    /// logged in the second log format, and virtual executions are not logged at all.
    /// </summary>
    private bool AGENT_MODEL;
    private const int _NumRows = 0;
    /// <summary>
    /// The match is lazy and single-line, so group 1 is the text between the first "```mivenor"
    /// opener and the nearest closing fence, even across lines. For "```mivenor\nA\n```" it
    /// captures "\nA\n", which callers trim to "A".
    /// </summary>
    private static readonly Regex _MivenorFenceRegex = new(@"```mivenor\s*(.*?)```", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    /// <summary>
    /// Static, so every instance shares these locks. Room ids key the per-room creation locks, and
    /// the fixed _ExecuteLock key holds the single lock that serializes all script executions.
    /// </summary>
    private static readonly ConcurrentDictionary<string, SemaphoreSlim> _actionLock = new();
    private const string _ExecuteLock = "scriptExecute";
    /// <summary>
    /// Captured when the instance is created, so later changes to the setting are not seen. Every
    /// room, history and reaction query filters or stamps rows with this value.
    /// </summary>
    private string _UserId = AppSettingUtils.UserID;

    // Regex pattern matching a line of a script that only opens a table
    // (`OPEN "alias"`) without doing anything else.
    //
    // Allow leading whitespace plus optional `;` so we still catch "OPEN ...;".
    private static readonly Regex _TrailingOpenRegex = new(
        @"^\s*OPEN\s+""[^""]+""[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
    /// <summary>
    /// Services are resolved from the service locator each time an instance is constructed.
    /// </summary>
    private readonly ITableService _tableService = ServiceProvider.GetService<ITableService>();
    private readonly IScriptNovaService _scriptNovaService = ServiceProvider.GetService<IScriptNovaService>();
    private readonly IScriptService _scriptService = ServiceProvider.GetService<IScriptService>();
    /// <summary>
    /// novaAgentMode selects the agent behaviour described at AGENT_MODEL; the default builds a
    /// plain chat service.
    /// </summary>
    public NovaService(bool novaAgentMode = false)
    {
        AGENT_MODEL = novaAgentMode;
    }

    // ========== Room Management ==========

    public async Task<List<NovaRoom>> GetRoomsByUserIdAsync()
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        // Lists only the current user's rooms, most recently active first. AddUserMessageAsync
        // bumps UpdateAt, so a room moves to the top when a user message is added.
        return await dbContext.NovaRooms
            .Where(r => r.UserId == _UserId)
            .OrderByDescending(r => r.UpdateAt)
            .ToListAsync();
    }

    /// <summary>
    /// Double-checked creation: a cheap existence check without locking, then the per-room lock and
    /// a second check. This way two concurrent first messages for the same room insert only one
    /// row.
    /// </summary>
    private async Task EnsureRoomExistsAsync(string roomId)
    {
        using (AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
        {
            // Fast path: an existing room needs no lock. This context is disposed before the lock
            // is taken.
            if (await dbContext.NovaRooms.AnyAsync(r => r.ChatRoomId == roomId))
                return;
        }

        // Serialize rooms sharing the same uuid so concurrent calls with the same uuid don't both INSERT.
        var roomLock = _actionLock.GetOrAdd(roomId, _ => new SemaphoreSlim(1, 1));
        await roomLock.WaitAsync();
        try
        {
            using var dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Checked again under the lock, because another caller may have inserted the room
            // between the first check and getting the semaphore.
            if (await dbContext.NovaRooms.AnyAsync(r => r.ChatRoomId == roomId))
                return;

            var room = new NovaRoom
            {
                ChatRoomId = roomId,
                Name = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                UserId = _UserId ?? string.Empty
            };
            dbContext.NovaRooms.Add(room);
            await dbContext.SaveChangesAsync();
        }
        finally
        {
            roomLock.Release();
            // The lock entry is dropped once the room exists, so the dictionary does not grow with
            // every room ever seen. Later callers take the fast path instead.
            _actionLock.TryRemove(roomId, out _);
        }
    }

    public async Task<List<NovaRoom>> GetRoomsByUidAsync()
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        return await dbContext.NovaRooms
            .Where(r => r.UserId == _UserId)
            .OrderByDescending(r => r.UpdateAt)
            .ToListAsync();
    }

    /// <summary>
    /// FindAsync looks up by primary key and, unlike the list methods, does not filter by user.
    /// Returns null when no row matches, otherwise the updated tracked room.
    /// </summary>
    public async Task<NovaRoom?> RenameRoomAsync(string roomId, string newName)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        var room = await dbContext.NovaRooms.FindAsync(roomId);
        if (room is null) return null;
        room.Name = newName;
        await dbContext.SaveChangesAsync();
        return room;
    }

    public async Task<bool> DeleteRoomAsync(string roomId)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        // Only a room owned by the current user is deleted. For another user's room or an unknown
        // id, the method returns false and nothing changes.
        var room = await dbContext.NovaRooms
            .Include(r => r.ChatMessages)
            .FirstOrDefaultAsync(r => r.ChatRoomId == roomId && r.UserId == _UserId);
        if (room is null) return false;
        if (room.ChatMessages != null && room.ChatMessages.Any())
            dbContext.NovaHistories.RemoveRange(room.ChatMessages);
        // Reactions point at the room too (foreign key, restrict): a room with feedback is not deleted without them.
        dbContext.NovaMessageReactionEvents.RemoveRange(dbContext.NovaMessageReactionEvents.Where(x => x.ChatRoomId == roomId));
        // History rows, reactions and the room are removed in one SaveChangesAsync, so either all
        // of them go or, on failure, none do.
        dbContext.NovaRooms.Remove(room);
        await dbContext.SaveChangesAsync();
        return true;
    }
    public Task<string?> RefeshUID()
    {
        // Builds "<user name>_<user id>_<new guid>"; the guid makes each call return a distinct
        // value.
        return Task.FromResult(string.Format("{0}_{1}_{2}", AppSettingUtils.UserName, AppSettingUtils.UserID, Guid.NewGuid().ToString()))!;
    }

    // ========== Chat History Management ==========

    private async Task<NovaHistory> AddUserMessageAsync(string message, string idRoom, string modelName)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        // Stores the serialized MessagePayload as-is plus a plain-text copy in ContentText. User
        // rows get no MessageUuid, so reactions and custom messages never attach to them.
        var chatHistory = new NovaHistory
        {
            ChatRoomId = idRoom,
            UserId = _UserId ?? string.Empty,
            PayloadJson = message,
            ModelName = modelName,
            ContentText = ExtractUserMessageContent(message),
            Role = "user"
        };

        dbContext.NovaHistories.Add(chatHistory);

        // Update room's UpdateAt
        var room = await dbContext.NovaRooms.FindAsync(idRoom);
        // Touching UpdateAt in the same save as the new message is what reorders the room lists.
        // Assistant messages do not touch it.
        if (room is not null) room.UpdateAt = DateTime.UtcNow;

        await dbContext.SaveChangesAsync();
        return chatHistory;
    }

    private async Task<NovaHistory> AddAIMessageAsync(string response, string idRoom)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        // Uuid, model and text are read back out of the serialized NovaResponse. When the JSON
        // cannot be read, all three are null and only PayloadJson is filled.
        var (messageUuid, modelName, contentText) = ParseAssistantMessagePayload(response);
        var chatHistory = new NovaHistory
        {
            ChatRoomId = idRoom,
            UserId = _UserId ?? string.Empty,
            PayloadJson = response,
            Role = "assistant",
            MessageUuid = messageUuid,
            ModelName = modelName,
            ContentText = contentText
        };
        dbContext.NovaHistories.Add(chatHistory);
        await dbContext.SaveChangesAsync();
        return chatHistory;
    }

    /// <summary>
    /// Upsert by room and message uuid. An existing row is overwritten, taking the uuid found in
    /// the new payload; otherwise a new assistant row is added.
    /// </summary>
    private async Task UpdateAIMessageAsync(string response, string idRoom, string messageUuid)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        var chatHistory = await dbContext.NovaHistories.FirstOrDefaultAsync(h => h.ChatRoomId == idRoom && h.MessageUuid == messageUuid);
        if (chatHistory is not null)
        {
            var (uuid, modelName, contentText) = ParseAssistantMessagePayload(response);
            chatHistory.PayloadJson = response;
            chatHistory.MessageUuid = uuid;
            chatHistory.ModelName = modelName;
            chatHistory.ContentText = contentText;
            await dbContext.SaveChangesAsync();
            return;
        }
        await AddAIMessageAsync(response, idRoom);
    }

    private async Task DeleteMessagesFromAsync(string roomId, string messageUuid, bool updateScenariosCustom = false, string? newMessageUuid = null)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

        // Load all history in this room ordered oldest-first
        var history = await dbContext.NovaHistories
            .Where(h => h.ChatRoomId == roomId)
            .OrderBy(h => h.CreatedAt)
            .ToListAsync();

        // Rows are ordered by CreatedAt, so the found message and every later row, user turns
        // included, are removed. An unknown uuid leaves the room untouched.
        int startIndex = history.FindIndex(h => h.MessageUuid == messageUuid);
        if (startIndex < 0) return;

        var toRemove = history.Skip(startIndex).ToList();

        dbContext.NovaHistories.RemoveRange(toRemove);

        // When a retried table answer replaces a message, its MessageCustom rows are not deleted
        // but re-pointed at the new message uuid, so user notes survive the retry.
        if (updateScenariosCustom && newMessageUuid is not null)
        {
            // Move MessageCustom rows of the replaced message to the new uuid
            var customMessages = await dbContext.MessageCustoms
                .Where(x => x.MessageUuid == messageUuid)
                .ToListAsync();
            foreach (var msg in customMessages)
                msg.MessageUuid = newMessageUuid;
        }

        await dbContext.SaveChangesAsync();
    }

    /// <summary>
    /// Loads the whole room, then pages in memory; pageIndex is 1-based and pageSize must be
    /// positive. With 45 rows and pageSize 20, TotalPages is (45+19)/20 = 3, and page 3 skips 40
    /// rows and returns 5. A pageIndex of 0 gives a negative Skip, which skips nothing.
    /// </summary>
    public async Task<PagedResult<NovaHistory>> GetChatHistoryAsync(string roomId, int pageIndex, int pageSize)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

        var history = await dbContext.NovaHistories
            .Where(h => h.ChatRoomId == roomId)
            .OrderBy(h => h.CreatedAt)
            .ToListAsync();

        // Extract PathTables from first user message payload
        List<string>? pathTables = null;
        // The oldest row is expected to be the first user message, whose MessagePayload carries
        // PathTables. Its PayloadJson must be valid JSON, or JsonDocument.Parse throws and the
        // whole call fails.
        var firstPayload = history.FirstOrDefault()?.PayloadJson;
        if (firstPayload is not null)
        {
            var doc = JsonDocument.Parse(firstPayload);
            if (doc.RootElement.TryGetProperty("PathTables", out var pt))
                pathTables = JsonSerializer.Deserialize<List<string>>(pt.GetRawText());
        }

        // Load reactions and custom messages for this room
        var reactions = await dbContext.NovaMessageReactionEvents
            .Where(r => r.ChatRoomId == roomId)
            .ToListAsync();

        var messageCustoms = await dbContext.MessageCustoms
            .Where(m => m.ChatRoomId == roomId)
            .ToListAsync();

        // Reactions and custom messages are attached in memory by MessageUuid. Rows without a
        // uuid, which includes user messages, get a null Reaction and an empty MessageCustoms
        // list.
        history.ForEach(h =>
        {
            h.Reaction = h.MessageUuid is null ? null : reactions.Where(r => r.MessageUuid == h.MessageUuid).ToList();
            h.MessageCustoms = h.MessageUuid is null ? new List<MessageCustom>() : messageCustoms.Where(m => m.MessageUuid == h.MessageUuid).ToList();
        });

        return new PagedResult<NovaHistory>
        {
            Items = history.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList(),
            TotalPages = (history.Count + pageSize - 1) / pageSize,
            TotalCount = history.Count,
            TablePaths = pathTables
        };
    }

    /// <summary>
    /// Always returns true. Reactions, custom messages and the room itself stay in place, and the
    /// save is skipped when the room had no history.
    /// </summary>
    public async Task<bool> ClearChatHistoryAsync(string roomId)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        var history = await dbContext.NovaHistories.Where(h => h.ChatRoomId == roomId).ToListAsync();
        bool hasChanges = false;
        if (history.Any())
        {
            dbContext.NovaHistories.RemoveRange(history);
            hasChanges = true;
        }
        if (hasChanges) await dbContext.SaveChangesAsync();
        return true;
    }

    // ========== Feedback ==========

    private async Task<NovaMessageReactionEvent> AddFeedBackAsync(string roomId, MessageReactionPayload feedback, string messageUuid)
    {
        // A reaction row is keyed by room, message, current user and this reason code, so each
        // reason index keeps its own row. A null Index gives a null reason code.
        var reasonCode = feedback.Index?.ToString().Trim();
        var isComment = feedback.Reaction == ReactionType.Comment;
        // Comment events carry no reaction value. Other events store the enum name in lower case,
        // so repeating the same reaction type always compares equal.
        var reactionValue = isComment ? null : feedback.Reaction.ToString().ToLower();

        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        var entity = await dbContext.NovaMessageReactionEvents
            .FirstOrDefaultAsync(x =>
            x.ChatRoomId == roomId &&
            x.MessageUuid == messageUuid &&
            x.UserId == _UserId &&
            x.ReasonCode == reasonCode);

        if (entity is null)
        {
            dbContext.Add(new NovaMessageReactionEvent
            {
                ChatRoomId = roomId,
                MessageUuid = messageUuid,
                UserId = _UserId,
                Reaction = reactionValue ?? string.Empty,
                ReasonCode = reasonCode,
                Comment = feedback.Comment
            });
        }
        else
        {
            // Sending the same reaction again toggles it off. If the row has no comment it is
            // deleted; otherwise only its reaction is cleared. A different reaction overwrites the
            // stored one. For example, "like" then "like" with no comment leaves no row.
            if (!isComment)
            {
                if (entity.Reaction == reactionValue)
                {
                    if (string.IsNullOrEmpty(entity.Comment)) dbContext.Remove(entity);
                    else entity.Reaction = string.Empty;
                }
                else entity.Reaction = reactionValue!;
            }
            else
            {
                // A comment event replaces the comment, and the row is dropped once both reaction
                // and comment are empty. Clearing the comment of a comment-only row therefore
                // deletes it.
                entity.Comment = feedback.Comment;
                if (string.IsNullOrEmpty(entity.Reaction) && string.IsNullOrEmpty(entity.Comment))
                    dbContext.Remove(entity);
            }
        }

        await dbContext.SaveChangesAsync();
        // The returned entity is the row found before the changes, so the result is null when a
        // new row was added.
        return entity;
    }

    // ========== Custom Messages ==========

    public async Task<MessageCustom?> AddMessageCustomAsync(string content, string typeMessage, string roomId, string messageUuid)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        var message = new MessageCustom
        {
            Content = content,
            Type = typeMessage,
            ChatRoomId = roomId,
            MessageUuid = messageUuid,
            UserId = AppSettingUtils.UserID
        };

        // Saved before the remote call so that the database has assigned Id, which the update
        // request sends along with the content.
        dbContext.MessageCustoms?.Add(message);
        await dbContext.SaveChangesAsync();

        var id = message.Id;
        await RequestMessageCustomMivenorAsync(roomId, messageUuid, content, id);
        return message;
    }

    /// <summary>
    /// The remote update is sent after the row is deleted, carrying the removed content and id. An
    /// unknown id, or a row from another room, returns null and sends nothing.
    /// </summary>
    public async Task<MessageCustom?> DeleteMessageCustomAsync(int idMessageCustom, string roomId)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        var message = await dbContext.MessageCustoms.FirstOrDefaultAsync(m => m.Id == idMessageCustom && m.ChatRoomId == roomId);
        if (message is not null)
        {
            var messageUuid = message.MessageUuid;
            var id = message.Id;
            dbContext.MessageCustoms?.Remove(message);
            await dbContext.SaveChangesAsync();
            await RequestMessageCustomMivenorAsync(roomId, messageUuid!, message.Content!, id);
        }
        return message;
    }

    public async Task<MessageCustom?> EditMessageCustomAsync(int idMessageCustom, string content, string roomId)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
        var message = await dbContext.MessageCustoms.FirstOrDefaultAsync(m => m.Id == idMessageCustom && m.ChatRoomId == roomId);
        if (message is not null)
        {
            var messageUuid = message.MessageUuid;
            var id = message.Id;
            message.Content = content;
            await dbContext.SaveChangesAsync();
            // The edited content and the row id are pushed to the remote message through the same
            // update endpoint used by AddMessageCustomAsync.
            await RequestMessageCustomMivenorAsync(roomId, messageUuid!, content, id);
        }
        return message;
    }

    // ========== Nova AI Chat ==========

    public async Task<NovaChatResponseDto?> GetResponseFromNovaAsync(string roomId, string prompt, List<string>? pathTables, string? type, string modelName, List<TableMIVENOR>? infoTables)
    {
        // The user turn is stored before the remote call, so it stays in history even when the
        // call fails. The reply is test-run and possibly repaired before saving, so the stored
        // assistant payload holds the repaired script. ServiceException passes through unchanged;
        // any other exception is wrapped with a "Nova Error: " prefix.
        try
        {
            await EnsureRoomExistsAsync(roomId);

            var messagePayload = new MessagePayload { Message = prompt, PathTables = pathTables };
            await AddUserMessageAsync(JsonSerializer.Serialize(messagePayload), roomId, modelName);

            // type defaults to "MESSAGE". datatime is the local time with its UTC offset, added by
            // the zzz specifier.
            var parameters = new
            {
                model = modelName,
                messages = new[] { new { role = "user", content = prompt } },
                infoTables,
                Type = type ?? Type.MESSAGE.ToString(),
                chatroomId = roomId,
                datatime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")
            };

            // A null response becomes an exception, which the catch below turns into "Nova Error:
            // No response from Nova.".
            var result = await APIUtils.Call<NovaResponse>(APIUrl.NOVA_AI_URL + "/chat/" + roomId, parameters, Utils.HttpMethod.POST) ?? throw new Exception("No response from Nova.");

            result = await ValidateAndRepairMivenorResponseAsync(roomId, result, modelName);
            // The stored payload is the serialized response after any repair, so local history
            // matches what was pushed to the server.
            await AddAIMessageAsync(JsonSerializer.Serialize(result), roomId);

            return new NovaChatResponseDto { Text = result };
        }
        catch (ServiceException) { throw; }
        catch (Exception ex) { throw new Exception("Nova Error: " + ex.Message, ex); }
    }

    /// <summary>
    /// Same flow as GetResponseFromNovaAsync, but it posts to the "/2turn" endpoint and sends no
    /// Type field.
    /// </summary>
    public async Task<NovaChatResponseDto?> GetResponseFromNova2TurnAsync(string roomId, string prompt, List<string>? pathTables, string modelName, List<TableMIVENOR>? infoTables)
    {
        try
        {
            await EnsureRoomExistsAsync(roomId);

            var messagePayload = new MessagePayload { Message = prompt, PathTables = pathTables };
            await AddUserMessageAsync(JsonSerializer.Serialize(messagePayload), roomId, modelName);

            var parameters = new
            {
                model = modelName,
                messages = new[] { new { role = "user", content = prompt } },
                infoTables,
                chatroomId = roomId,
                datatime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")
            };

            var result = await APIUtils.Call<NovaResponse>(APIUrl.NOVA_AI_URL + "/chat/" + roomId + "/2turn", parameters, Utils.HttpMethod.POST) ?? throw new Exception("No response from Nova.");

            result = await ValidateAndRepairMivenorResponseAsync(roomId, result, modelName);
            await AddAIMessageAsync(JsonSerializer.Serialize(result), roomId);

            return new NovaChatResponseDto { Text = result };
        }
        catch (ServiceException) { throw; }
        catch (Exception ex) { throw new Exception("Nova Error: " + ex.Message, ex); }
    }

    /// <summary>
    /// Unlike the other chat calls, this stores no user message. The old assistant message and
    /// everything after it are deleted only after the new reply has arrived and been checked; then
    /// the new reply is appended.
    /// </summary>
    public async Task<NovaChatResponseDto?> RetryResponseFromNovaAsync(string roomId, string messageUuid, string prompt, string? type, string modelName)
    {
        try
        {
            var parameters = new
            {
                uuid = messageUuid,
                message = prompt,
                type = type ?? Type.MESSAGE.ToString(),
                model = modelName,
                update = false,
                datatime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")
            };

            var result = await APIUtils.Call<NovaResponse>(APIUrl.NOVA_AI_URL + "/chat/" + roomId + "/retry", parameters, Utils.HttpMethod.POST)
                ?? throw new Exception("No response from Nova.");
            result = await ValidateAndRepairMivenorResponseAsync(roomId, result, modelName);
            // Only a TABLE retry moves custom messages to the new uuid. For other types they stay
            // on the old uuid, which no longer has a history row.
            await DeleteMessagesFromAsync(roomId, messageUuid, type == Type.TABLE.ToString(), result?.Uuid);
            await AddAIMessageAsync(JsonSerializer.Serialize(result), roomId);

            return new NovaChatResponseDto { Text = result };
        }
        catch (ServiceException) { throw; }
        catch (Exception ex) { throw new Exception("Nova Error: " + ex.Message, ex); }
    }

    /// <summary>
    /// Any failure, in the network call or in parsing, is swallowed and null is returned, so
    /// callers must handle a missing list.
    /// </summary>
    public async Task<ModelListResponse> GetListModelsAsync()
    {
        ModelListResponse result = null;
        try
        {
            result = await APIUtils.Call<ModelListResponse>(APIUrl.NOVA_AI_URL + "/models", string.Empty, Utils.HttpMethod.GET);
        }
        catch
        {

        }
        return result;
    }

    /// <summary>
    /// The stored refresh token is decrypted for the request, and both new tokens are stored
    /// encrypted again. A token missing from the response is stored as an encrypted empty string.
    /// </summary>
    public async Task RefreshTokenAuthen()
    {
        using var client = new HttpClient();
        client.Timeout = TimeSpan.FromDays(7);
        GetNewAccessTokenModel model = new GetNewAccessTokenModel()
        {
            RefreshToken = MIVENOREncryption.DecryptString(AppSettingUtils.RefreshToken)
        };
        string apiUrl = APIUrl.GET_NEW_ACCESS_TOKEN;
        var response = await client.PostAsync(apiUrl, new StringContent(JsonSerializer.Serialize<GetNewAccessTokenModel>(model), System.Text.Encoding.UTF8, "application/json"));
        // A 500 status becomes "ServiceUnavailable" and any other non-success status becomes
        // "UNAUTHORIZED". In both cases the stored tokens are left unchanged.
        if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            throw new Exception("ServiceUnavailable");
        var body = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
            throw new Exception("UNAUTHORIZED");

        var getNewAccessTokenResponse = JsonSerializer.Deserialize<GetNewAccessTokenResponse>(body);
        AppSettingUtils.AccessToken = MIVENOREncryption.EncryptToString(getNewAccessTokenResponse?.AccessToken?.ToString() ?? "");
        AppSettingUtils.RefreshToken = MIVENOREncryption.EncryptToString(getNewAccessTokenResponse?.RefreshToken?.ToString() ?? "");
    }

    /// <summary>
    /// Checks the last message of a response and corrects the scripts if necessary.
    /// </summary>
    private async Task<NovaResponse> ValidateAndRepairMivenorResponseAsync(string roomId, NovaResponse result, string modelName)
    {
        var updateMessage = false;
        var firstChoice = result.Choices?.FirstOrDefault();
        var firstMessage = firstChoice?.Message;
        if (firstMessage is null) return result;
        var firstResult = await CheckScriptHandle(firstMessage, roomId, result.Uuid);
        // Only an execution failure triggers a repair. An empty message, a reply without a mivenor
        // fence, or an empty fence is returned as is.
        if (firstResult?.Error != ScriptError.Execute) return result;
        // The fix request sends only the error text as the user content, tagged FIX_SCRIPT, in the
        // same room.
        var response = await RequestFixedMivenorAsync(roomId, firstResult.Value.Script, firstResult.Value.ErrorMessage, modelName);

        if (response?.Choices is not { Length: > 0 }) return result;

        // Options of the first fix choice are tried in order, each with a virtual execution. The
        // first that runs cleanly replaces the original content and the rest are skipped. If none
        // runs, the original reply is returned unchanged and nothing is pushed.
        foreach (var option in response.Choices.First().Options)
        {
            var secondResult = await CheckScriptHandle(option, roomId, result.Uuid);
            if (secondResult?.Error == ScriptError.None)
            {
                if (firstChoice.Message is null) break;

                firstChoice.Message.Content = secondResult.Value.Script;
                updateMessage = true;
                break;
            }
        }
        // Overwrites the remote copy of the message, so the server history matches the repaired
        // content the caller then stores locally.
        if (updateMessage)
            await RequestUpdateScriptMivenorAsync(roomId, result.Uuid, firstChoice.Message.Content);
        return result;
    }

    /// <summary>
    /// Names are sent as text in the request model's ExecuteType: AI_SCENARIO when isManualScenario
    /// is set, AI_NORMAL otherwise.
    /// </summary>
    public enum ExecuteType
    {
        AI_NORMAL,
        AI_SCENARIO,
    }

    /// <summary>
    /// Outcome of CheckScriptHandle. Only Execute leads ValidateAndRepairMivenorResponseAsync to
    /// ask for a fix.
    /// </summary>
    public enum ScriptError
    {
        None,
        EmptyMessage,
        NoScriptFound,
        EmptyScript,
        Execute,
    }

    /// <summary>
    /// Names are sent verbatim as the request type. MESSAGE is the default for chat and retry
    /// calls, and FIX_SCRIPT marks repair requests.
    /// </summary>
    private enum Type
    {
        TABLE,
        MESSAGE,
        SCENARIO_CHOICE,
        FIX_SCRIPT,
        SCRIPT,
    }

    /// <summary>
    /// Runs the first ```mivenor fenced block of the message as a virtual execution and reports why it
    /// could not be checked or why it failed. Only the first fence is tested even when the message
    /// holds several. On success and on an execution failure, Script carries the whole message
    /// content, not just the fenced code, so a caller can put it straight back into the message.
    /// </summary>
    private async Task<(ScriptError Error, string ErrorMessage, string Script)?> CheckScriptHandle(NovaMessage message, string roomId, string messageId)
    {
        if (message is null || string.IsNullOrWhiteSpace(message.Content)) return (ScriptError.EmptyMessage, string.Empty, string.Empty);

        var matches = _MivenorFenceRegex.Matches(message.Content);
        if (matches.Count == 0)
            return (ScriptError.NoScriptFound, string.Empty, string.Empty);
        // Only the first fence is used, and its trimmed content is what gets executed.
        var script = matches[0].Groups[1].Value.Trim();
        if (string.IsNullOrWhiteSpace(script))
            return (ScriptError.EmptyScript, string.Empty, string.Empty);
        var firstResult = await NovaExecuteScriptAsync(script, roomId, messageId, true);
        // NovaExecuteScriptAsync reports success with Code 1. Any other code, including an
        // exception's HResult, counts as an execution error, and its Detail becomes the text sent
        // in the fix request.
        if (firstResult.Code != 1)
            return (ScriptError.Execute, firstResult.Detail ?? string.Empty, message.Content);
        return (ScriptError.None, string.Empty, message.Content);
    }

    /// <summary>
    /// Request failures are rethrown wrapped, so a failing fix request fails the whole chat call
    /// instead of returning the unrepaired reply.
    /// </summary>
    private async Task<NovaResponse?> RequestFixedMivenorAsync(string roomId, string failedScript, string errorMessage, string modelName)
    {
        try
        {
            var payload = new
            {
                model = modelName,
                messages = new[] { new { role = "user", content = errorMessage } },
                Type = Type.FIX_SCRIPT.ToString(),
                datatime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                chatroomId = roomId,
            };

            return await APIUtils.Call<NovaResponse>(APIUrl.NOVA_AI_URL + "/chat/" + roomId, payload, Utils.HttpMethod.POST);
        }
        catch (Exception ex) { throw new Exception("Nova Error: " + ex.Message, ex); }
    }

    /// <summary>
    /// PUTs the new content as an assistant message to that message's update endpoint.
    /// </summary>
    private async Task<UpdateMessageResponse?> RequestUpdateScriptMivenorAsync(string roomId, string uuidMessage, string content)
    {
        try
        {
            var payload = new
            {
                role = "assistant",
                content = content
            };

            return await APIUtils.Call<UpdateMessageResponse>(APIUrl.NOVA_AI_URL + "/chat/" + roomId + "/update/" + uuidMessage, payload, Utils.HttpMethod.PUT);
        }
        catch (Exception ex) { throw new Exception("Nova Error: " + ex.Message, ex); }
    }

    /// <summary>
    /// Uses the same endpoint as RequestUpdateScriptMivenorAsync, but the id field tells the server
    /// which custom message the content belongs to.
    /// </summary>
    private async Task<UpdateMessageResponse?> RequestMessageCustomMivenorAsync(string roomId, string uuidMessage, string content, int id)
    {
        try
        {
            var payload = new
            {
                role = "assistant",
                id = id,
                content = content
            };

            return await APIUtils.Call<UpdateMessageResponse>(APIUrl.NOVA_AI_URL + "/chat/" + roomId + "/update/" + uuidMessage, payload, Utils.HttpMethod.PUT);
        }
        catch (Exception ex) { throw new Exception("Nova Error: " + ex.Message, ex); }
    }

    /// <summary>Execute a Nova script.</summary>
    /// <param name="script">Compiled script to execute</param>
    /// <param name="roomId">Nova chat room Id</param>
    /// <param name="messageId">Nova chat message Id</param>
    /// <param name="virtualExecute">Whether or not is a virtual execution</param>
    /// <param name="isManualScenario">Pass `ai-scenario`  to network api, else ai-normal</param>
    public async Task<ModelNovaScript> NovaExecuteScriptAsync(string script, string roomId, string messageId, bool virtualExecute = false, bool isManualScenario = false, string? clientTimestamp = null)
    {
        // Every execution, virtual or real, waits on the one static "scriptExecute" semaphore, so
        // only one script runs at a time in the process. The lock covers execution only, not
        // logging.
        var roomLock = _actionLock.GetOrAdd(_ExecuteLock, _ => new SemaphoreSlim(1, 1));
        await roomLock.WaitAsync();

        // The stopwatch starts after the lock is acquired, so the logged time excludes waiting for
        // other scripts but includes temp table cleanup.
        var sw = Stopwatch.StartNew();
        var result = new ModelNovaScript();
        var requestModel = new ExecuteScriptReqModel
        {
            Command = script,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
            NovaUuid = roomId,
            IsNovaMode = virtualExecute,
        };

        try
        {
            // PHẦN LOGIC CHÍNH:
            var response = await ValidateExecuteScript(requestModel, virtualExecute, isManualScenario, clientTimestamp);
            // Code 1 marks success; the error paths below store the exception's HResult instead.
            result.Code = 1;
            result.Detail = ServiceProvider.GetService<ILanguageService>().GetMessage("Common.MessageSuccess");
            result.DataToTable = response?.DataToTable;
            result.TableOutput = response?.TableObj?.Name ?? string.Empty;

            // Output metadata is built only for real runs in agent mode that produced a table
            // file. It reads the table's schema, its rows and its row count.
            if (!virtualExecute && AGENT_MODEL)
            {
                if (!string.IsNullOrEmpty(response?.TableObj?.FileFullPath))
                {
                    result.TableOutputMetadata = await BuildTableOutputMetadata(response.TableObj);
                }
            }
        }
        catch (ServiceException se)
        {
            // A ServiceException becomes a localized message built from its error code and
            // parameters.
            result.Detail = ServiceProvider.GetService<ILanguageService>().GetMessage(se.ErrorCode, se.ErrorParam);
            result.Code = se.HResult;
        }
        catch (Exception ex)
        {
            result.Detail = ex.Message;
            result.Code = ex.HResult;
        }
        finally
        {
            roomLock.Release();
        }

        sw.Stop();

        // Restore original table names in result detail before returning to caller
        if (virtualExecute)
            result.Detail = RestoreOriginalTableNames(result.Detail, requestModel.TableOriginalPathMapping);

        // Execution logging (failures are ignored)
        try
        {
            // Non-agent mode logs every run, virtual ones included, in the first format. Agent
            // mode logs only real runs, in the V2 format. Exceptions from logging, including those
            // raised while reading the room's history, are swallowed.
            if (!AGENT_MODEL)
                await SendScriptExecuteLogAsync(script, result, roomId, messageId, Convert.ToInt32(sw.ElapsedMilliseconds), virtualExecute);
            else if (!virtualExecute)
            {
                await SendScriptExecuteLogAsyncV2(script, result, roomId, messageId, Convert.ToInt32(sw.ElapsedMilliseconds), virtualExecute);
            }
        }
        catch
        { }

        return result;
    }

    /// <summary>
    /// Replaces hashed table names in the execution result detail back with the original table file names,
    /// so that Nova receives simplified table references in the chat response.
    /// </summary>
    private static string RestoreOriginalTableNames(string? detail, Dictionary<string, string> tableOriginalPathMapping)
    {
        foreach (var (hashedName, originalPath) in tableOriginalPathMapping)
        {
            // The hashed name is escaped so it matches literally and case-insensitively. Doubling
            // "$" keeps the replacement literal: an original "a$1" is passed as "a$$1" and
            // inserted as "a$1", not read as a group reference.
            detail = Regex.Replace(detail, Regex.Escape(hashedName), originalPath.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        return detail;
    }

    private async Task<BaseExecScript?> ValidateExecuteScript(ExecuteScriptReqModel requestModel, bool virtualExecute = false, bool isManualScenario = false, string? clientTimestamp = null)
    {
        requestModel.Command = requestModel.Command;
        try
        {
            string response;
            if (virtualExecute)
            {
                // Virtual runs use the Nova script service. Real runs use the main script service
                // and carry the execution type and client timestamp.
                response = await _scriptNovaService.ExecuteScript(requestModel);
            }
            else
            {
                var executeType = ExecuteType.AI_NORMAL.ToString();
                if (isManualScenario)
                {
                    executeType = ExecuteType.AI_SCENARIO.ToString();
                }

                requestModel.ExecuteType = executeType;
                requestModel.ClientTimestamp = clientTimestamp;
                response = await _scriptService.ExecuteScript(requestModel);
            }

            // A blank response yields null, which NovaExecuteScriptAsync still reports as success
            // with no output table.
            if (string.IsNullOrWhiteSpace(response))
                return null;

            return JsonSerializer.Deserialize<BaseExecScript>(response);
        }
        finally
        {
            // Runs in finally, so temp tables are removed whether execution succeeds or throws. It
            // reads the folder and mapping from the request model after the services have run.
            await CleanupNovaTempTablesAsync(requestModel.NovaTempFolderPath, requestModel.TableHashMapping);
        }
    }

    /// <summary>
    /// Detect a script whose last non-empty line is a bare `OPEN "alias"` and
    /// split it off from the rest of the script. When the rest of the script
    /// is blank, the script is returned unchanged with no alias.
    /// </summary>
    private static (string Script, string? OpenAlias) SplitTrailingOpenCommand(string script)
    {
        if (string.IsNullOrWhiteSpace(script)) return (script, null);

        var lines = script.Split('\n');
        var lastNonEmpty = -1;
        for (var i = lines.Length - 1; i >= 0; i--)
        {
            if (!string.IsNullOrWhiteSpace(lines[i])) { lastNonEmpty = i; break; }
        }
        if (lastNonEmpty < 0) return (script, null);

        var candidate = lines[lastNonEmpty].Trim();
        // Example: "A\nB\nOPEN \"t\";" returns ("A\nB", "OPEN \"t\";"). The second item is the
        // whole trimmed OPEN line, not just the alias.
        if (!_TrailingOpenRegex.IsMatch(candidate)) return (script, null);

        var prefixLines = lines.Take(lastNonEmpty).ToArray();
        var prefix = string.Join("\n", prefixLines).TrimEnd();
        // A script that is only an OPEN line comes back unchanged with no alias, so the split
        // never leaves an empty script to run.
        if (string.IsNullOrWhiteSpace(prefix)) return (script, null);
        return (prefix, candidate);
    }
    /// <summary>
    /// Garbage collection hdf5 file in temp folder (noti by nova)
    /// </summary>
    private async Task CleanupNovaTempTablesAsync(string folderPath, Dictionary<string, string> tableHashMapping)
    {
        // Does nothing unless the folder exists and the mapping is non-empty.
        if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
            return;

        if (tableHashMapping == null || tableHashMapping.Count == 0)
            return;

        // Any exception ends the work quietly, so files not yet reached stay in the folder.
        try
        {
            var slugs = tableHashMapping.Keys.ToList();

            // The mapping keys serve two roles: lower-cased, they are table names for the table
            // service; as given, they name the "<key>.hdf5" files deleted from the folder.
            await _tableService.DeleteTables(slugs.Select(s => s.ToLower()).ToList());
            foreach (var slug in slugs)
            {
                var filePath = Path.Combine(folderPath, $"{slug}.hdf5");
                if (File.Exists(filePath))
                    File.Delete(filePath);
            }
        }
        catch
        {
            // Best-effort cleanup
        }
    }

    #region Nova Script Gererator

    /// <summary>
    /// The remote reaction is sent first, and the local reaction row changes only if that call
    /// succeeds. Any failure is rethrown with a "Nova Feedback Error: " prefix.
    /// </summary>
    public async Task<MessageReactionResponse?> SendFeedBackAsync(string roomId, MessageReactionPayload feedback, string messageUuid)
    {
        try
        {
            var parameters = new
            {
                uuid = messageUuid,
                feedBack = feedback,
            };
            var result = await APIUtils.Call<MessageReactionResponse>(APIUrl.NOVA_AI_URL + "/react/" + roomId, parameters, Utils.HttpMethod.POST);
            await AddFeedBackAsync(roomId, feedback, messageUuid);

            return result;
        }
        catch (Exception ex) { throw new Exception("Nova Feedback Error: " + ex.Message, ex); }
    }

    private async Task<bool> SendScriptExecuteLogAsync(string script, ModelNovaScript response, string roomId, string messageId, int executeTimeSec, bool virtualExecute = false)
    {
        // Page 0 of size 1 gives Skip(-1), which skips nothing, so Items[0] is the oldest row of
        // the room, expected to be the first user message. An empty room, a payload without
        // PathTables or a null path list throws here, before the try; the caller swallows it and
        // no log is sent.
        var history = await GetChatHistoryAsync(roomId, 0, 1);
        var userPayloadJson = history.Items[0].PayloadJson;
        var root = JsonDocument.Parse(userPayloadJson).RootElement;
        var pathTablesEl = root.GetProperty("PathTables");
        var tablePaths = JsonSerializer.Deserialize<string[]>(pathTablesEl.GetRawText());
        // The log carries the current schema and row count of every table named in the room's
        // first message.
        var infoTables = await GetInfoTableByPath(tablePaths.ToList());
        try
        {
            // executeTime is local time without an offset, unlike the datatime fields of the chat
            // requests.
            var parameters = new
            {
                UserUuid = AppSettingUtils.UserID,
                Chatroomuuid = roomId,
                Messageuuid = messageId,
                infoTables = infoTables,
                script = script,
                virtualExecute = virtualExecute,
                result = response.Code == 1,
                resultMessage = response.Detail,
                executeTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                executeTimeSec = executeTimeSec
            };
            await APIUtils.Call<object>(APIUrl.NOVA_AI_URL + "/log/script-execution", parameters, Utils.HttpMethod.POST);
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Lighter log used in agent mode. It sends the raw script and a success flag but no table
    /// information, and needs no chat history.
    /// </summary>
    private async Task<bool> SendScriptExecuteLogAsyncV2(string script, ModelNovaScript response, string roomId, string messageId, int executeTimeSec, bool virtualExecute = false)
    {
        try
        {
            var parameters = new
            {
                UserUuid = AppSettingUtils.UserID,
                Chatroomuuid = roomId,
                Messageuuid = messageId,
                raw_script = script,
                virtualExecute = virtualExecute,
                success = response.Code == 1,
                resultMessage = response.Detail,
                executeTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                executeTimeSec = executeTimeSec
            };
            await APIUtils.Call<object>(APIUrl.NOVA_AI_URL + "/log/script-execution", parameters, Utils.HttpMethod.POST);
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// maxRows becomes End in the data request. Any failure yields null, so a run still counts as a
    /// success without metadata.
    /// </summary>
    private async Task<TableMIVENOR?> BuildTableOutputMetadata(Table tableObj, int maxRows = 0)
    {
        try
        {
            var reqModel = new TableReqModel
            {
                PathTable = tableObj.FileFullPath,
                End = maxRows
            };
            var model = await _tableService.GetTableDataWithoutLog(reqModel);
            return new TableMIVENOR
            {
                Name = tableObj.Name,
                Columns = tableObj.Schemas?.Select(s => new ColumnInfo
                {
                    Name = s.DisplayName,
                    Type = ConvertTypeToCategory(s.Type),
                    Format = s.DisplayFormat
                }).ToList(),
                Body = model?.Body,
                TotalRow = model?.Count ?? 0
            };
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Scans the "04_table" folder next to the last opened project file. A missing folder makes
    /// Directory.GetDirectories throw.
    /// </summary>
    public async Task<ModelDirectory?> GetTableDirectory(string pathFolder, bool isSubFolde)
    {
        var pathFolderSearch = Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!;
        pathFolderSearch = Path.Combine(pathFolderSearch, "04_table");
        var directory = GetTableDirectoryRecursive(pathFolderSearch);
        ModelDirectory modelDirectory = new ModelDirectory()
        {
            Tables = directory
        };
        return modelDirectory;
    }

    /// <summary>
    /// Builds the tree depth-first: subfolders come first, each with its own children, then the
    /// folder's .hdf5 files sorted by name. Other file types are not listed. Ids are hashes of the
    /// full path.
    /// </summary>
    public List<ProjectDirectoryInfo> GetTableDirectoryRecursive(string path, ProjectDirectoryInfo? parent = null)
    {
        var files = new List<ProjectDirectoryInfo>();
        var subDirs = Directory.GetDirectories(path);
        foreach (var subDir in subDirs)
        {
            var fileMIVENOR = new ProjectDirectoryInfo
            {
                Id = MIVENOREncryption.GetHashCode(subDir),
                Name = Path.GetFileName(subDir),
                Url = subDir,
                IsDirectory = true,
                ObjectType = ObjectType.TABLE,
            };
            fileMIVENOR.Childrents = GetTableDirectoryRecursive(subDir, fileMIVENOR);
            files.Add(fileMIVENOR);
        }
        // 04_TABLE (*.hdf5 file)
        var tableFiles = Directory.GetFiles(path, "*.hdf5");
        foreach (var filePath in tableFiles.OrderBy(Path.GetFileName))
        {
            files.Add(new()
            {
                Id = MIVENOREncryption.GetHashCode(filePath),
                Name = Path.GetFileName(filePath),
                Url = filePath,
                IsDirectory = false,
                Childrents = new List<ProjectDirectoryInfo>(),
                ObjectType = ObjectType.TABLE,
            });
        }
        return files;
    }

    public async Task<List<TableMIVENOR>> GetInfoTableByPath(List<string> paths)
    {
        using AppDbContext dbContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

        var tableService = ServiceProvider.GetService<ITableService>();
        // Paths match case-insensitively, with backslashes, and with or without the ".hdf5"
        // extension. "Data/Sales" becomes "data\sales" and "data\sales.hdf5", and a table whose
        // lowercased FileFullPath equals either one is picked.
        var normalizedPaths = paths.Select(p => p.ToLower().Replace('/', '\\')).ToList();
        var pathsWithHdf5 = normalizedPaths.Select(p => p.EndsWith(".hdf5", StringComparison.OrdinalIgnoreCase) ? p : p + ".hdf5").ToList();
        var tables = (await dbContext.Tables.Include(t => t.Schemas)
            .Where(t => t.FileFullPath != null && (normalizedPaths.Contains(t.FileFullPath.ToLower()) || pathsWithHdf5.Contains(t.FileFullPath.ToLower()))).ToListAsync())
            .Select(t =>
            {
                // Each schema gets a one-letter category from its type; unknown types get an empty
                // category.
                t.Schemas = t.Schemas.Select(s => { s.Category = ConvertTypeToCategory(s.Type); return s; }).ToList();
                return t;
            }).ToList();

        if (!tables.Any())
            return new List<TableMIVENOR>();

        // Data for all matched tables is requested concurrently with End = 0 and awaited together;
        // results keep the order of the matched tables. Paths that match no table are simply
        // absent from the result.
        var tasks = tables.Select(async table =>
        {
            var reqModel = new TableReqModel
            {
                PathTable = table.FileFullPath,
                End = 0
            };

            var model = await tableService.GetTableDataWithoutLog(reqModel);

            return new TableMIVENOR
            {
                Name = table.Name,
                Columns = table.Schemas.Select(schema => new ColumnInfo
                {
                    Name = schema.DisplayName,
                    Type = schema.Category,
                    Format = schema.DisplayFormat
                }).ToList(),
                Body = model?.Body,
                TotalRow = model.Count,
            };
        });

        var results = await Task.WhenAll(tasks);
        return results.ToList();
    }

    /// <summary>
    /// Extracts the "Message" field from a serialized user payload JSON.
    /// Returns the raw payload if the JSON is not a valid payload.
    /// </summary>
    private static string ExtractUserMessageContent(string payload)
    {
        if (string.IsNullOrWhiteSpace(payload)) return string.Empty;
        try
        {
            using var doc = JsonDocument.Parse(payload);
            // "Message" is tried before "message". For example, {"Message":"hi"} gives "hi", while
            // plain text, or JSON without either string property, returns the payload unchanged.
            if (doc.RootElement.TryGetProperty("Message", out var msg) && msg.ValueKind == JsonValueKind.String)
                return msg.GetString() ?? string.Empty;
            if (doc.RootElement.TryGetProperty("message", out var msg2) && msg2.ValueKind == JsonValueKind.String)
                return msg2.GetString() ?? string.Empty;
        }
        catch { }
        return payload;
    }

    /// <summary>
    /// Parses uuid, model and the assistant reply text from a serialized Nova payload JSON.
    /// </summary>
    private static (string? Uuid, string? ModelName, string? ContentText) ParseAssistantMessagePayload(string? payload)
    {
        if (string.IsNullOrWhiteSpace(payload)) return (null, null, null);
        try
        {
            using var doc = JsonDocument.Parse(payload);
            var root = doc.RootElement;

            // Property names are lower case here, as in the serialized NovaResponse. A value of
            // the wrong kind gives null rather than an exception.
            string? uuid = root.TryGetProperty("uuid", out var u) && u.ValueKind == JsonValueKind.String ? u.GetString() : null;
            string? model = root.TryGetProperty("model", out var m) && m.ValueKind == JsonValueKind.String ? m.GetString() : null;

            string? content = null;
            if (root.TryGetProperty("choices", out var choices) && choices.ValueKind == JsonValueKind.Array && choices.GetArrayLength() > 0)
            {
                var firstChoice = choices[0];
                if (firstChoice.TryGetProperty("message", out var message) &&
                    message.ValueKind == JsonValueKind.Object &&
                    message.TryGetProperty("content", out var c) &&
                    c.ValueKind == JsonValueKind.String)
                {
                    content = c.GetString();
                }
                // When the first choice has no message text, the first option's content is used,
                // so replies that carry only options still get a ContentText.
                if (string.IsNullOrWhiteSpace(content) &&
                    firstChoice.TryGetProperty("options", out var options) &&
                    options.ValueKind == JsonValueKind.Array &&
                    options.GetArrayLength() > 0)
                {
                    var firstOption = options[0];
                    if (firstOption.ValueKind == JsonValueKind.Object &&
                        firstOption.TryGetProperty("content", out var oc) &&
                        oc.ValueKind == JsonValueKind.String)
                    {
                        content = oc.GetString();
                    }
                }
            }

            return (uuid, model, content);
        }
        catch
        {
            return (null, null, null);
        }
    }
    #endregion
    #region convert type schema to category
    /// <summary>
    /// Maps storage types to letters: float64 to F, int64 to N, str to C, datetime to D. Matching
    /// ignores case, and null or any other type gives an empty string.
    /// </summary>
    private string ConvertTypeToCategory(string type)
    {
        return type?.ToLower() switch
        {
            "float64" => "F",
            "int64" => "N",
            "str" => "C",
            "datetime" => "D",
            _ => string.Empty
        };
    }
    #endregion
}
