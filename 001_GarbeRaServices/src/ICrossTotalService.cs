/*
 * Contract for the cross-total command: execute it with an optional callback, handle the result
 * asynchronously, open its result tab synchronously, and remove temporary files.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface ICrossTotalService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteCrossTotal(CrossTotalModel model, CallbackDelegate callbackExecute = null);
        Task HandleCrossTotal(CrossTotalExecResModel model);
        void RemoveFileTemporary(ParsedScriptCrosstab model);
        void HandleCrossTotalOpenTab(CrossTotalExecResModel model);
    }
}
