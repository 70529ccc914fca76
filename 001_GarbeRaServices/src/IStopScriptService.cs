/*
 * Declares an async Stop and a synchronous temporary-file removal taking a string.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IStopScriptService : IBaseService
    {
        Task Stop();

        void RemoveFileTemporary(string parseModel);
    }
}
