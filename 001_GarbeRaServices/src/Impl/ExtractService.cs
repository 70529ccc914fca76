/*
 * Extracts fields or records from an opened table into a new table file, registers that table in
 * the project database, and deletes a leftover table file. ExecuteExtract sends the open-table
 * line followed by the EXTRACT command from GenerateScript, which ends with OPEN. After the run,
 * HandleAfterExecuteExtract has the table service delete any table record with the same name. It
 * then adds a new Table row whose file path is stored relative to the project's 04_table folder.
 * RemoveFileTemporary works on the table file path inside a parsed script model rather than on an
 * export path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class ExtractService : IExtractService, IBaseService
{
    private static ExtractService? _extractService;

    private readonly IScriptService _scriptService;
    private readonly ITableService _tableService;
    private readonly IOpenService _openService;
    private readonly IEventBusService _eventBusService;

    private ExtractService()
    {
    }

    public static ExtractService Instance
    {
        get
        {
            if (_extractService == null)
            {
                _extractService = new ExtractService();
            }

            return _extractService;
        }
    }

    /// <summary>
    /// The open-table line comes first so that the extract runs against model.TablePath. The script
    /// service's JSON reply is parsed into BaseExecScript.
    /// </summary>
    public async Task<BaseExecScript?> ExecuteExtract(ExtractModel model, CallbackDelegate callbackExecute)
    {
        var commands = _openService.CreateOpenQuery(model.TablePath, null) + "\n" + GenerateScript(model);
        var executeScriptReqModel = new ExecuteScriptReqModel { Command = commands, ProjectPath = AppSettingUtils.LastProjectInfo.Path };
        return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService
            .ExecuteScript(executeScriptReqModel, callbackExecute, 0));
    }

    /// <summary>
    /// Nothing happens when TableObj is null. The old record is deleted before the insert, so
    /// running again with the same table name replaces the entry instead of adding a second one.
    /// </summary>
    public async Task HandleAfterExecuteExtract(ExtractExecResModel model)
    {
        if (model.TableObj != null)
        {
            await _tableService.DeleteTable(model.TableObj.Name);
            // The context is opened for the last project and disposed after the save.
            using (AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var table = new Database.Models.Table
                {
                    Name = model.TableObj.Name,
                    FileFullPath = model.TableObj.FileFullPath,
                    Schemas = model.TableObj.Schemas,
                    KeepTitle = model.TableObj.KeepTitle
                };
                var tableFolder = Path.Combine(
                    Path.GetDirectoryName(
                        AppSettingUtils.LastProjectPath), "04_table");

                // Example: project file C:\p\proj.db gives tableFolder C:\p\04_table.
                // C:\p\04_table\sub//x.hdf5 then becomes sub//x.hdf5 and finally sub\x.hdf5. The
                // prefix is stripped before runs of slashes are collapsed, so only a
                // backslash-joined prefix is removed.
                table.FileFullPath = table.FileFullPath.Replace(tableFolder + "\\", "");
                table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", @"\");
                await appContext.AddAsync(table);
                await appContext.SaveChangesAsync();
            }
        }
    }

    /// <summary>
    /// Works directly on TableObject.FileFullPath and does nothing when the model or its table
    /// object is null.
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptCrosstab? model)
    {
        try
        {
            if (model != null && model.TableObject != null)
            {
                // The delete runs unless no .hdf5 file exists in the file's folder or its
                // subfolders and the file itself is absent.
                if (!(Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5", SearchOption.AllDirectories)
                    .Length == 0 && !File.Exists(model.TableObject.FileFullPath)))
                {
                    // Deletes the file when present; a file that cannot be removed is left in place.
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
        catch (DirectoryNotFoundException){ }
        catch (Exception)
        {
            // A missing folder is swallowed; other exceptions reach the caller.
            throw;
        }
    }

    /// <summary>
    /// Example: fields A and B, IF A &gt; 0 and output C:\t.hdf5 give EXTRACT FIELDS A B IF A &gt;
    /// 0 TO "C:\t.hdf5" OPEN. ExtractFields must not be empty, and an ALLFIELDS first entry drops
    /// the FIELDS keyword. Here the IF clause comes before TO.
    /// </summary>
    private static string GenerateScript(ExtractModel model)
    {
        List<string> commands = new List<string>
        {
            "EXTRACT"
        };

        if (model.ExtractFields[0].FieldName != "ALLFIELDS")
        {
            commands.Add("FIELDS");
        }

        commands.AddRange(
            model.ExtractFields.Select(g => g.FieldName).ToList()
        );

        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            commands.Add("IF " + model.IfStatement);
        }

        commands.Add("TO \"" + model.OutputTablePath + "\"");
        commands.Add("OPEN");

        return string.Join(" ", commands);
    }
}
