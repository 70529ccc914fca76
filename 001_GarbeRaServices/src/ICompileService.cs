/*
 * Contract for the compile command: execute it with an optional progress callback, then handle the
 * compile result asynchronously.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface ICompileService : Core.IBaseService
    {
        Task<BaseExecScript> ExecuteCompile(CompileModel model, CallbackDelegate callbackExecute = null);
        Task HandleCompile(CompileExecResModel model);
    }
}
