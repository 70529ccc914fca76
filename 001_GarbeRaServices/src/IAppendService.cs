/*
 * Contract for the append command: run it with an optional progress callback, handle its result,
 * delete temporary files, and check the button state.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IAppendService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteAppend(AppendModel model, CallbackDelegate callbackExecute = null);
        Task HandleAppend(AppendExecResModel model);
        void RemoveFileTemporary(ParsedScriptAppend model);
        Task<bool> CheckAppendButton();
    }
}
