/*
 * Declares keyword extraction: execution returning a BaseExecScript with an optional callback,
 * handling of a KeywordExtractExecResModel, and temporary-file removal.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface IKeywordExtractService : IBaseService
{
    Task<BaseExecScript> ExecuteKeywordExtract(KeywordExtractModel model, CallbackDelegate? callbackExecute = null);

    void RemoveFileTemporary(ParsedScriptKeywordExtract model);
    Task HandleAfterExecuteKeywordExtract(KeywordExtractExecResModel model);
}
