/*
 * Contract for the gaps command; Execute returns no result, and HandleGaps processes the execution
 * model afterwards.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
     public interface IGapsService : Core.IBaseService
    {
        Task Execute(GapsModel model, CallbackDelegate callbackExecute = null);
        Task HandleGaps(GapsExecuteModel model);
    }
}
