/*
 * Declares the sequence command: execution to a BaseExecScript with an optional callback, handling
 * of its exec result, and temporary-file removal.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface ISequenceService : IBaseService
{
    Task<BaseExecScript> ExecuteSequence(SequenceModel model, CallbackDelegate? callbackExecute = null);
    Task HandleSequence(SequenceExecResModel model);
    void RemoveFileTemporary(ParsedScriptSequence model);
}
