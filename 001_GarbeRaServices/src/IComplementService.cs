/*
 * Contract for the complement command: execute it with an optional callback, process the result
 * afterwards, and remove temporary files from the parsed script.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IComplementService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteComplement(ComplementModel model, CallbackDelegate callbackExecute = null);
        void RemoveFileTemporary(ParsedScriptComplement model);
        Task HandleAfterExecuteComplement(ComplementExecResModel model);
    }
}
