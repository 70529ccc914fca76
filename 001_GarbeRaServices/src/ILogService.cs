/*
 * Declares Log storage: single and batch create and update, queries by search parameters or
 * command, a tree read and search from a log path, and chart-log operations.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface ILogService : IBaseService
    {
        Task<List<Log>> GetList(ParamLogSearch param);

        Task<Log> CreateLog(Log log, string? path = null);

        Task<Log> UpdateLog(Log log);

        Task<List<Log>> GetLogByCommand(string command);

        Task<List<Log>> CreateLogs(List<Log> logs);

        Task<List<Log>> UpdateLogs(List<Log> logs);

        Task<List<LogTreeModel>> GetLogTree(string logPath);

        Task<LogSearchResultModel> SearchLogTree(SearchLogModel model);

        /// <summary>
        /// RemoveLog and RemoveAllLog are synchronous, unlike every other member here.
        /// </summary>
        void RemoveLog(string logPath, int id);

        void RemoveAllLog(string logPath);

        Task UpdateOldLogFile(RenameExecResModel model);

        Task DeleteChartLog();

        Task<List<Log>?> GetLastestChartCommandLog();

        Task SaveChartLog(List<Log> logs);
    }
}
