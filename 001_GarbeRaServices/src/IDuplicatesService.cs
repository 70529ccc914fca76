/*
 * Contract for the duplicates command: execute it with an optional callback, open its result tab
 * synchronously, remove temporary files, and process the result asynchronously afterwards.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IDuplicatesService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteDuplicates(DuplicatesModel model, CallbackDelegate callbackExecute = null);
        void HandleDuplicateOpenTab(DuplicatesExecResModel model);
        void RemoveFileTemporary(ParsedScriptDuplicates model);
        Task HandleAfterExecuteDuplicates(DuplicatesExecResModel model);
    }
}
