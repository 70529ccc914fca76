/*
 * Declares the Nova operations, all async. They cover executing a script for a room and message,
 * getting or retrying a chat response, managing rooms and paged chat history, listing models,
 * sending feedback on a message, and refreshing the uid and authentication.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.Nova;

namespace GarbeRa.Services
{
    public interface INovaService : IBaseService
    {
        /// <summary>
        /// virtualExecute and isManualScenario default to false and clientTimestamp to null, so
        /// callers may pass only script, roomId and messageId.
        /// </summary>
        Task<ModelNovaScript> NovaExecuteScriptAsync(string script, string roomId, string messageId, bool virtualExecute = false, bool isManualScenario = false, string clientTimestamp = null);
        Task<NovaChatResponseDto> GetResponseFromNovaAsync(string roomId, string prompt, List<string> pathTables, string type, string modelName, List<TableMIVENOR> infoTables);
        Task<NovaChatResponseDto> RetryResponseFromNovaAsync(string roomId, string messageUuid, string prompt, string type, string modelName);
        Task<List<NovaRoom>> GetRoomsByUserIdAsync();
        Task<List<NovaRoom>> GetRoomsByUidAsync();
        Task<NovaRoom> RenameRoomAsync(string roomId, string newName);
        Task<ModelDirectory> GetTableDirectory(string pathFolder, bool isSubFolder);
        Task<bool> DeleteRoomAsync(string roomId);
        Task<PagedResult<NovaHistory>> GetChatHistoryAsync(string roomId, int pageIndex, int pageSize);
        Task<bool> ClearChatHistoryAsync(string roomId);
        Task<string> RefeshUID();
        Task<ModelListResponse> GetListModelsAsync();
        Task<MessageReactionResponse> SendFeedBackAsync(string roomId, MessageReactionPayload feedback, string messageUuid);
        Task RefreshTokenAuthen();
    }
}
