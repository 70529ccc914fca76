/*
 * Declares script handling. It covers reading and saving content by path, executing a script or
 * chart UI script to a string, and validating formulas and conditions. It also reads excel extract
 * details from a folder, counts commands in a script list and maps a command string to
 * COMMAND_TYPE_CPP.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services
{
    public interface IScriptService : IBaseService
    {
        Task<string> GetScriptContent(string path);

        Task SaveScriptContent(string path, string content);

        /// <summary>
        /// Its parameters and defaults match IScriptNovaService.ExecuteScript one for one.
        /// </summary>
        Task<string> ExecuteScript(ExecuteScriptReqModel script, CallbackDelegate? callbackExecute = null, int startLine = 0, bool isScript = true, int? endLine = null, bool isIgnoreCommand = false, bool isStepCommand = false, string tabPageName = "", bool isSaveLogDoFirstCommand = true);

        Task<string> ExecuteChartUIScript(ExecuteScriptReqModel script, CallbackDelegate? callbackExecute = null);

        Task<bool> ValidateFormula(ReqValidateFormula model);

        Task<bool> ValidateFormulaCondition(ReqValidateFormula model);

        Task<List<ExcelDetailPreviewModel>> GetDataExtractExcelInfo(string folderPath);

        int GetCountCommandInListScript(List<string> listScript);

        void CallHandleScriptSuccess(dynamic obj);

        COMMAND_TYPE_CPP GetCommandType(string cmd);
    }
}
