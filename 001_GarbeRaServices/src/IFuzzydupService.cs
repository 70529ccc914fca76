/*
 * Contract for the fuzzy duplicate command: execute it with an optional callback, handle its
 * result, and remove temporary files from the command options.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IFuzzydupService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteFuzzydup(FuzzydupModel model, CallbackDelegate callbackExecute = null);
        Task HandleFuzzydup(FuzzydupExecuteModel model);
        void RemoveFileTemporary(CommandOptionsFuzzydupModel model);
    }
}
