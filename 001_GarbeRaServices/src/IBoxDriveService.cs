/*
 * Contract for browsing a cloud drive. It authenticates from a URL and email to get a file list
 * and lists a folder's children, with optional cancellation. It also supplies combobox user
 * entries and downloads into a path, passing drive file info to a CallbackDownloadFile.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IBoxDriveService : IBaseService
    {
        public string _redirectUri { get; }
        Task<List<MIVENORDriveFileInfo>> Auth(string url, string email, CancellationToken cancellationToken);
        Task<List<MIVENORDriveFileInfo>> GetChildrenFolderAndFile(MIVENORDriveFileInfo folder, CancellationToken cancellationToken = default);
        Task<List<ComboboxDriveUsers>> GetComboboxDriveUsers();
        Task DownloadFile(string path, MIVENORDriveFileInfo filesInfo, CancellationToken cancellationToken, CallbackDownloadFile callbackExecute);
    }
}
