/*
 * Contract for the extract command: execute it with an optional callback, remove temporary files
 * given a ParsedScriptCrosstab, and process the result afterwards.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IExtractService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteExtract(ExtractModel model, CallbackDelegate callbackExecute = null);
        void RemoveFileTemporary(ParsedScriptCrosstab model);
        Task HandleAfterExecuteExtract(ExtractExecResModel model);
    }
}
