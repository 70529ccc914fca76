/*
 * Declares sorting: execution to a BaseExecScript with an optional callback, handling of its exec
 * result, and temporary-file removal.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface ISortService : IBaseService
{
    Task<BaseExecScript> ExecuteSort(SortModel model, CallbackDelegate? callbackExecute = null);
    Task HandleSort(SortExecResModel model);
    void RemoveFileTemporary(ParsedScriptSort model);
}
