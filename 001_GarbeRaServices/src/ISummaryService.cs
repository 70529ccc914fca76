/*
 * Declares the summary command: execution to a BaseExecScript, handling and tab opening for a
 * SummaryExecResModel, and temporary-file removal.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface ISummaryService : IBaseService
{
    Task<BaseExecScript> ExecuteSummary(SummaryModel model, CallbackDelegate? callbackExecute = null);
    Task HandleSummary(SummaryExecResModel model);
    void HandleSummaryOpenTab(SummaryExecResModel model);
    void RemoveFileTemporary(ParsedScriptSummarize model);
}
