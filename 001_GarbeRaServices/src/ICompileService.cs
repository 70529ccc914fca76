using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core.Command;
using GarbeRa.Services.Core.Command.Analytics;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using Log = GarbeRa.Services.Core.Tools.Log;

namespace GarbeRa.Services
{
    /// <summary>
    /// Runs the compile command and handles its result.
    /// </summary>
    public interface ICompileService : Core.IBaseService
    {
        /// <summary>
        /// The callback reports progress; passing null runs without reporting.
        /// </summary>
        Task<BaseExecScript> ExecuteCompile(CompileModel model, CallbackDelegate callbackExecute = null);
        Task HandleCompile(CompileExecResModel model);
    }
}
