/*
 * Contract for the histogram command: execute it with an optional callback, handle the result
 * asynchronously, open its tab synchronously, and remove temporary files from the command options.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IHistogramService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteHistogram(HistogramModel model, CallbackDelegate callbackExecute = null);
        Task HandleHistogram(HistogramExecResModel model);
        void HandleHistogramOpenTab(HistogramExecResModel model);
        void RemoveFileTemporary(CommandOptionsHistogramModel model);
    }
}
