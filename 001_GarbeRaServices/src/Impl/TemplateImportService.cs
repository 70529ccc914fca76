/*
 * Turns an Excel template import request into a script command, runs it through the script
 * service, and records the resulting tables and their column schemas in the project database.
 * ExecuteTemplateImport builds and runs the command, CreateDataSchemaTable replaces each parsed
 * table's stored definition, and RemoveFileTemporary deletes a table's data file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class TemplateImportService : ITemplateImportService, IBaseService
{
    private static TemplateImportService _importTemplateService;
    private readonly IScriptService _scriptService;
    private readonly ITableService _tableService;
    private readonly IOpenService _openService;
    private readonly IEventBusService _eventBusService;

    private TemplateImportService()
    {
    }
    /// <summary>
    /// Creates the single instance on first access and returns that same instance on every later
    /// call.
    /// </summary>
    public static TemplateImportService Instance
    {
        get
        {
            if (_importTemplateService == null)
            {
                _importTemplateService = new TemplateImportService();
            }

            return _importTemplateService;
        }
    }
    #region Using in API
    /// <summary>
    /// Builds the command with GenerateScript, runs it against the last opened project with the
    /// model's template format, and deserializes the JSON the script service returns into a
    /// BaseExecScript.
    /// </summary>
    public async Task<BaseExecScript> ExecuteTemplateImport(TemplateImportModel model, CallbackDelegate callbackDelegate)
    {
        var script = GenerateScript(model);
        var reqScript = new ExecuteScriptReqModel
        {
            Command = script,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
            TemplateFormat = model.TemplateFormat
        };
        var res = await _scriptService.ExecuteScript(reqScript, callbackDelegate);
        return JsonSerializer.Deserialize<BaseExecScript>(res);
    }

    public async Task CreateDataSchemaTable(TemplateImportExecResModel exec)
    {
        // Each table is handled on its own: the old definition with the same name is deleted
        // first, then the new one is added and saved, so tables saved before a failing one stay
        // stored.
        foreach (var tbl in exec.ParsedModel.Tables)
        {
            await _tableService.DeleteTable(tbl.Name);
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Index records each column's position in the parsed list, and double quotes are
            // stripped from ScriptName and DisplayName only; the other schema values are copied as
            // given.
            var schemas = tbl.Schemas.Select((x, i) => new Schema
            {
                ScriptName = x.ScriptName?.Replace("\"", string.Empty),
                SqlName = x.SqlName,
                Type = x.Type,
                TypeOrigin = x.TypeOrigin,
                Category = x.Category,
                DisplayName = x.DisplayName?.Replace("\"", string.Empty),
                DecimalPointDigits = x.DecimalPointDigits,
                DisplayFormat = x.DisplayFormat,
                DisplayFormatOrigin = x.DisplayFormatOrigin,
                IfStmt = x.IfStmt,
                Index = i,
                DefaultValueType = x.DefaultValueType,
                DefaultValue = x.DefaultValue,
                IsComputed = x.IsComputed
            }).ToArray();

            var tblTable = new Table
            {
                Name = tbl.Name,
                FileFullPath = tbl.FileFullPath,
                Schemas = schemas,
                KeepTitle = false
            };
            // The data file path is stored relative to the project's 04_table folder: with the
            // project file at C:\p\proj and data at C:\p\04_table\sales.hdf5, the stored path is
            // sales.hdf5; only a backslash-separated prefix is removed.
            var tableDir = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            tblTable.FileFullPath = tblTable.FileFullPath.Replace(tableDir + "\\", "");
            await appContext.AddAsync(tblTable);
            await appContext.SaveChangesAsync();
        }
    }
    
    public async Task<TemplateImportResModel> GetDataTemplateFile(TemplateFileModel param)
    {
        // Overwrites the caller's Language with the application setting before the request is sent
        // as a TEMPLATE_IMPORT command.
        param.Language = AppSettingUtils.Language;
        return await APIUtils.ExecuteApi<TemplateImportResModel>(param, COMMAND_TYPE_CPP.TEMPLATE_IMPORT);
    }

    public void RemoveFileTemporary(ParsedScriptCrosstab model)
    {
        try
        {
            if (model != null)
            {
                if (model.TableObject != null)
                {
                    var directory = Path.GetDirectoryName(model.TableObject.FileFullPath);
                    // Searches the file's folder and its subfolders for .hdf5 files; the delete is
                    // tried when any are found or the file exists, and a missing folder ends the
                    // method through the DirectoryNotFoundException handler.
                    var files = Directory.GetFiles(directory, "*.hdf5", SearchOption.AllDirectories);
                    if (files.Length > 0 || File.Exists(model.TableObject.FileFullPath))
                    {
                        // Deletes the file if it still exists; when the delete fails the file is
                        // left in place.
                        while (true)
                        {
                            try
                            {
                                if (File.Exists(model.TableObject.FileFullPath))
                                {
                                    File.Delete(model.TableObject.FileFullPath);
                                }
                                break;
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
        catch (DirectoryNotFoundException)
        {
            // Ignore for non-exist directory 
        }
        catch (System.Exception)
        {
            // Any other failure, such as a null FileFullPath reaching Directory.GetFiles, is
            // rethrown unchanged to the caller.
            throw;
        }
    }
    #endregion
    
    /// <summary>
    /// Generate script for import excel
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    private static string GenerateScript(TemplateImportModel model)
    {
        // Tokens are joined with single spaces: TemplatePath C:\t.xlsx, SheetName S1, StartLine 2,
        // KeepTitle set, IsAllText unset, OutputImportPath out.hdf5 and IsYes true with TableInput
        // T give IMPORT TYPE EXCEL FROM TEMPLATE "C:\t.xlsx" SHEET "S1" STARTLINE 2 KEEPTITLE TO
        // "out.hdf5" "T".
        var srcScript = new List<string>()
        {
            "IMPORT TYPE EXCEL"
        };
        
        // IMPORT TYPE EXCEL FROM TEMPLATE '<TEMPLATE-NAME>' SHEET <SHEET-NAME> STARTLINE <STARTLINE> [KEEPTITLE] [AS ALLTEXT] TO '<FILE-NAME-FOR-SAVE-IMPORT-DATA>'
        
        // Path for template
        // {PATH}/{fileName}{templateType}
        var templatePath = $"\"{model.TemplatePath}\"";
        
        srcScript.Add($"FROM TEMPLATE {templatePath}");
        
        // Sheet
        srcScript.Add($"SHEET \"{model.SheetName}\"");
        
        // Start line
        srcScript.Add($"STARTLINE {model.StartLine}");

        // Keep Title
        if(model.KeepTitle)
        {
            srcScript.Add("KEEPTITLE");
        }

        // AS ALLTEXT
        if (model.IsAllText)
        {
            srcScript.Add("AS ALLTEXT");
        }

        // TO with path for save
        var savedImportData = $"\"{model.OutputImportPath}\"";
        srcScript.Add($"TO {savedImportData}");

        // Auto create table
        if (model.IsYes == true)
        {
            // The quoted table name follows the TO target only when IsYes is true; otherwise the
            // command ends with the output path.
            string tableName = $"\"{model.TableInput}\"";
            srcScript.Add(tableName);

        }

        return string.Join(" ", srcScript);
    }
}
