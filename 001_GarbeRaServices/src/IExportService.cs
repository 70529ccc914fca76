/*
 * Contract for the export command: execute it with an optional progress callback, then remove the
 * temporary files named by the parsed script.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IExportService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteExport(ExportModel model, CallbackDelegate callbackExecute = null);
        void RemoveFileTemporary(ParsedScriptExport model);
    }
}
