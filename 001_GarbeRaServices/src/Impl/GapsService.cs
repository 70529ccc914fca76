/*
 * Builds a GAPS command on one field of an opened table and runs it through the script service,
 * writing either to a table file or to the screen. It also registers a resulting table in the
 * project database. Execute sends the open-table line for model.Path before the command.
 * HandleGaps replaces any table record with the same name and stores its path relative to the
 * project's 04_table folder.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class GapsService : IGapsService, IBaseService
{
    private static GapsService? _instance;
    private readonly IEventBusService _eventBusService;
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;

    private GapsService()
    {
    }

    public static GapsService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GapsService();
            }

            return _instance;
        }
    }

    /// <summary>
    /// The reply from ExecuteScript is awaited but not returned, so this method hands nothing back
    /// to its caller.
    /// </summary>
    public async Task Execute(GapsModel model, CallbackDelegate callbackDelegate)
    {
        var commands = _openService.CreateOpenQuery(model.Path, null) + "\n" + GenerateScript(model);
        var executeScriptReqModel = new ExecuteScriptReqModel
        { Command = commands, ProjectPath = AppSettingUtils.LastProjectInfo.Path };

        await _scriptService.ExecuteScript(executeScriptReqModel, callbackDelegate, 0);
    }

    /// <summary>
    /// Example: field Date, IsMissing with Limit 5, no IF and table output C:\g.hdf5 give GAPS ON
    /// FIELD [Date] MISSING 5 TO "C:\g.hdf5". With any other output type, the command ends with TO
    /// SCREEN.
    /// </summary>
    private static string GenerateScript(GapsModel model)
    {
        List<string> commands = new List<string>
        {
            "GAPS ON FIELD"
        };
        
        commands.Add("[" + model.FieldName + "]");

        if (model.IsMissing)
        {
            commands.Add("MISSING");
            commands.Add(model.Limit.ToString());
        }
        
        // IF and the condition are separate tokens, and joining them with spaces gives the same
        // text as a single IF clause.
        if (!string.IsNullOrEmpty(model.Ifstmt))
        {
            commands.Add("IF");
            commands.Add(model.Ifstmt);
        }
        
        commands.Add("TO");
        if (model.OutType == OutputType.TABLE)
        {
            commands.Add("\"" + model.PathExport + "\"");
        }
        else
        {
            commands.Add("SCREEN");
        }

        return string.Join(" ", commands);
    }

    /// <summary>
    /// Nothing happens without TableObj. The existing record of that name is deleted before the new
    /// row is added. Under project file C:\p\proj.db, C:\p\04_table\g.hdf5 is saved as g.hdf5.
    /// </summary>
    public async Task HandleGaps(GapsExecuteModel model)
    {
        if (model.TableObj != null)
        {
            await _tableService.DeleteTable(model.TableObj.Name);

            using (AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var table = new Table
                {
                    Name = model.TableObj.Name,
                    FileFullPath = model.TableObj.FileFullPath,
                    Schemas = model.TableObj.Schemas,
                    KeepTitle = model.TableObj.KeepTitle
                };
                var tableFolder = Path.Combine(
                    Path.GetDirectoryName(
                        AppSettingUtils.LastProjectPath), "04_table");

                table.FileFullPath = table.FileFullPath.Replace(tableFolder + "\\", "");
                table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", @"\");

                await appContext.AddAsync(table);
                await appContext.SaveChangesAsync();
            }
        }
    }
}
