/*
 * Declares the email-import operations: an async preview built from an ImportEmailReqModel, and
 * script strings built from an ImportScriptModel for a single file or a folder.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IImportEmailService : IBaseService
    {
        Task<ImportEmailResModel> GetDataPreview(ImportEmailReqModel model);

        string CreateImportEmailFileScript(ImportScriptModel param);

        string CreateImportFolderEmailFileScript(ImportScriptModel param);

        /// <summary>
        /// Returns nothing, so its result reaches the caller only through the passed
        /// ImportEmailResModel or other state.
        /// </summary>
        void AddSourceColumnEmail(ImportEmailResModel importEmailReqModel, string filePathSource, string folderSource);

    }
}
