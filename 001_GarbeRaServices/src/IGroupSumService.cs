/*
 * Contract for the group sum command: execute it with an optional callback, handle the result, and
 * remove temporary files from the parsed script.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IGroupSumService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteGroupSum(GroupSumModel model, CallbackDelegate callbackExecute = null);
        Task HandleGroupSum(GroupSumExecResModel model);
        void RemoveFileTemporary(ParsedScriptGroupSum model);
    }
}
