/*
 * Contract for browsing a cloud drive, in the same shape as IBoxDriveService. It authenticates
 * from a URL and email and lists a folder's children, with optional cancellation. It also supplies
 * combobox user entries and downloads into a path with a file-info callback.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IGoogleDriveService : IBaseService
    {
        public string _redirectUri { get; }
        Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken);
        Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo folderId, CancellationToken cancellationToken = default);
        Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers();
        Task DownloadFile(string path, MIVENORDriveFileInfo filesInfo, CancellationToken cancellationToken, CallbackDownloadFile callbackExecute);
    }
}
