/*
 * Contract for user logs: writing actions to a user log file, creating user, error and
 * formula-update log files, and sending a named folder with a success flag.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IHandleLogService : IBaseService
    {
        Task<bool> SendUserLog(string folderName);
        void WriteUserLogFile(string action, GarbeRa.Services.Models.API.LogCommandModel commandOption, string groupName = "");
        Task CreateLogErrorFile(string content, string versionApp);
        void CreateLogUpdateFormulaFile(string content);
        void CreateUserLogFile(string groupName = "", int part = 1, string timeOpenProject = "", string fileNameAssign = "");
    }
}
