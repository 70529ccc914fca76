/*
 * Contract for the Benford command; Execute returns no result, and HandleBenford processes the
 * execution model afterwards.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IBenfordService : Core.IBaseService
    {
        Task Execute(BenfordModel model, CallbackDelegate callbackExecute = null);
        Task HandleBenford(BenfordExecuteModel model);
    }
}
