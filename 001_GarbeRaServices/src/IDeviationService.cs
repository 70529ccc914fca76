/*
 * Contract for the deviation command: execute it with an optional progress callback, handle the
 * result, and remove temporary files from the parsed script.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IDeviationService: Core.IBaseService
    {
        Task<BaseExecScript> ExecuteDeviation(DeviationModel model, CallbackDelegate callbackExecute = null);
        Task HandleDeviation(DeviationExecResModel model);
        void RemoveFileTemporary(ParsedScriptDeviation model);
    }
}
