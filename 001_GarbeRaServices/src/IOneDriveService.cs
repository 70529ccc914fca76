/*
 * Declares drive access. Auth returns a list of MIVENORDriveFileInfo from a url and email,
 * GetChildrenFolderAndFile returns entries under one such folder, and DownloadFile takes a path, a
 * file info and a callback.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IOneDriveService : IBaseService
    {
        Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken);

        string _redirectUri { get; }

        /// <summary>
        /// The cancellation token is optional here but required by Auth and DownloadFile.
        /// </summary>
        Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo folder, CancellationToken cancellationToken = default);
    
        Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers();
        Task DownloadFile(string path, MIVENORDriveFileInfo filesInfo, CancellationToken cancellationToken, CallbackDownloadFile callbackExecute);
    }
}
