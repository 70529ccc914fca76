/*
 * Declares a drive service. It covers url validation, Auth from a url and email, listing a
 * folder's children or all its child files, downloading to a path, and clearing a folder-and-file
 * cache. It also runs script actions over ParsedCmd items for import checks, download and delete.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface ITGDDriveService : IBaseService
    {
        bool ValidateUrl(string url);
        Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken);

        /// <summary>
        /// The callback defaults to null here, unlike IOneDriveService.DownloadFile where it has no
        /// default.
        /// </summary>
        Task DownloadFile(string path, MIVENORDriveFileInfo filesInfo, CancellationToken cancellationToken, CallbackDownloadFile callbackExecute = null);

        Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo targetFolder, CancellationToken cancellationToken); 

        Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers();

        string GetCurrentDriveServiceName();
        
        Task<List<MIVENORDriveFileInfo>> GetAllChildFileInFolder(MIVENORDriveFileInfo rootChild, CancellationToken cancellationToken);

        void ClearCacheFolderAndFile();
        Task CheckImportScriptDriveAsync(ParsedCmd[] scripts, string sourceForderPathProject, CallbackDelegate? callbackExecute);
        /// <summary>
        /// Takes an existing Task, so the action may already be running when this method is called.
        /// </summary>
        Task TryWrapForScriptActionAsync(Task action, ParsedCmd script, CallbackDelegate? callbackExecute = null);
        Task ScriptDoDownload(ParsedCmd script, CallbackDelegate? callbackExecute);
        void ScriptDoDelete(ParsedCmd script);
    }
}
