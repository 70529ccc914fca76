/*
 * Declares the age statistic: execution to a BaseExecScript, handling and tab opening for an
 * AgeExecResModel, temporary-file removal, and two conversions of data to a DataTableAgeModel.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface IStatisticDataService : IBaseService
{
    Task<BaseExecScript> ExecuteAge(AgeModel model, CallbackDelegate? callbackExecute = null);
    Task HandleAge(AgeExecResModel model);
    void RemoveFileTemporary(ParsedScriptAge model);
    /// <summary>
    /// Xử lí mở tab thông kê
    /// </summary>
    void HandleAgeOpenTab(AgeExecResModel model);
    /// <summary>
    /// dataModel is dynamic, so its shape is checked only at run time.
    /// </summary>
    DataTableAgeModel ConvertDataAgeToDataTable(dynamic dataModel, ParsedModel ageParsedModel, bool isHaveKeyStatistics, bool isInclude);
    
    DataTableAgeModel ConvertDataAgeToDataTableNoGroup(dynamic dataModel, ParsedModel ageParsedModel, bool isHaveKeyStatistics);
}
