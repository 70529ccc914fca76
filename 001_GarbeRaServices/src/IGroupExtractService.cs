/*
 * Contract for the group extract command: execute it without a returned result, then handle its
 * execution result asynchronously.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IGroupExtractService : Core.IBaseService
    {
        Task ExecuteGroupExtract(GroupExtractModel model, CallbackDelegate callbackExecute = null);
        Task HandleGroupExtract(GroupExtractExecResModel model);
    }
}
