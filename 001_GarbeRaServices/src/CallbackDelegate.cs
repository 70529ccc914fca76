/*
 * Async callback signatures used to report script results or downloaded drive file info.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public delegate Task CallbackDelegate(Constants.CallbackExecuteRes model);
    public delegate Task CallbackDownloadFile(MIVENORDriveFileInfo model);
}
