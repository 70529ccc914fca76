/*
 * Declares text-file import: an async read from an ImportTextFileReqModel, and script strings
 * built from an ImportScriptModel for one file or a folder.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IImportTextFileService : IBaseService
    {
        Task<ImportTextFileResModel> GetDataInTextFile(ImportTextFileReqModel model);

        string CreateImportTextFileScript(ImportScriptModel importQueryModel);

        string CreatImportTextFileFolderScript(ImportScriptModel importQueryModel);
    }
}
