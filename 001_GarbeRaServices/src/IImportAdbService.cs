/*
 * Contract for ADB imports: listing tables with a status flag, previewing a file's data, and
 * building an import script string from a model.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
     public interface IImportAdbService : Core.IBaseService
    {
        Task<(bool status, System.Collections.Generic.List<string> tableNames)> GetListOfTablesADB(ImportAdbReqModel param);
        Task<ImportADBFileResModel> GetDataPreviewADBFile(ImportAdbReqModel model);
        string CreateImportAdbFileScript(ImportScriptModel importQueryModel);
    }
}
