/*
 * Declares the import operations shared across file kinds. GetTypeOfFileImport turns a path into a
 * TypeOfFileImport, and ImportFile and ImportFolder take that value with an ImportScriptModel and
 * an optional CallbackDelegate. Both produce an ImportExecResModel, which is the type
 * CreateDataSchemaTable accepts.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services;

public interface IImportService : IBaseService
{
    TypeOfFileImport GetTypeOfFileImport(string filePath);

    Task CreateDataSchemaTable(ImportExecResModel exec);

    Task<ImportExecResModel> ImportFile(ImportScriptModel importScriptModel, TypeOfFileImport typeOfFileImport, CallbackDelegate? callbackExecute);

    Task<ImportExecResModel> ImportFolder(ImportScriptModel importScriptModel, TypeOfFileImport typeOfFileImport, CallbackDelegate? callbackExecute);

    Task<ImportResFormatColumnModel> GetDataColumnAfterChangeFormat(ImportReqFormatColumnModel model);

    Task<ImportResFormatColumnModel> GetDataTableAfterChangeFormat(ImportReqFormatTableModel model);

    void RemoveFileTemporary(ParsedScriptImport model);

    /// <summary>
    /// Returns nothing, so any query text it builds reaches the caller only through the passed list
    /// or model; both flags default to false.
    /// </summary>
    void ScriptImportFieldQuery(ImportScriptModel importQueryModel, List<string> query, bool isRuleColumn = false, bool isIgnoreColumnIndexOne = false);
    
    (List<string>, Dictionary<string, string>, List<string>, List<string>, List<int>) GetFieldInfor(List<Fields> fields);
}
