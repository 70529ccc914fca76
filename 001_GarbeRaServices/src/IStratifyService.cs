/*
 * Declares the stratify command: execution to a BaseExecScript, handling and tab opening for a
 * StratifyExecResModel, temporary-file removal, and converting rows of strings to a DataTable.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface IStratifyService : IBaseService
{
    Task<BaseExecScript> ExecuteStratify(StratifyModel model, CallbackDelegate? callbackExecute = null);
    Task HandleStratify(StratifyExecResModel model);
    void HandleStratifyOpenTab(StratifyExecResModel model);
    void RemoveFileTemporary(CommandOptionsStratifyModel model);
    System.Data.DataTable ConvertDataStratifyToDataTable(List<List<string>> DataSource);
}
