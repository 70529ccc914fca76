/*
 * Declares reading script content by path and executing an ExecuteScriptReqModel to a string.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IScriptNovaService : IBaseService
    {
        Task<string> GetScriptContent(string path);
        /// <summary>
        /// startLine defaults to 0, endLine to null, isScript and isSaveLogDoFirstCommand to true,
        /// the other flags to false.
        /// </summary>
        Task<string>  ExecuteScript(ExecuteScriptReqModel script, CallbackDelegate? callbackExecute = null, int startLine = 0, bool isScript = true, int? endLine = null, bool isIgnoreCommand = false, bool isStepCommand = false, string tabPageName = "", bool isSaveLogDoFirstCommand = true);
    }
}
