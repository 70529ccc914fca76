/*
 * Contract for exporting to a folder: execute it with an optional progress callback, then remove
 * the temporary files named by the parsed script.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IFolderExportService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteFolderExport(FolderExportModel model, CallbackDelegate callbackExecute = null);
        void RemoveFileTemporary(ParsedScriptFolderExport model);
    }
}
