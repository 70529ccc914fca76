/*
 * Contract for extracting Excel information: execute it with an optional callback, and remove
 * temporary files using the same parsed type as the export command.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IExtractExcelInformationService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteExtractExcelInformation(ExtractExcelInformationModel model, CallbackDelegate callbackExecute = null);
        void RemoveFileTemporary(ParsedScriptExport model);
    }
}
