/*
 * Contract for reading PC information and sending a user-open message tagged with a version id.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IHardwareService : IBaseService
    {
        PCInfoModel GetPCInformation();
        Task<SendLogModel> SendUserOpenMessage(string VersionId, string Message);
    }
}
