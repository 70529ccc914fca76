/*
 * Builds a GROUPEXTRACT command for a table, runs it through the script service after an open
 * query, and records the tables it produced in the project database. ExecuteGroupExtract sends the
 * command. HandleGroupExtract takes the execution result, removes existing tables with the same
 * names, and inserts the new rows in batches of up to 10,000. The instance is a lazily created
 * singleton.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Database;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using System.Text.RegularExpressions;
using System.IO;

namespace GarbeRa.Services.Impl;

public class GroupExtractService : IGroupExtractService
{
    private static GroupExtractService _instance;
    private readonly IEventBusService _eventBusService;
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;

    private GroupExtractService()
    {
    }

    public static GroupExtractService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GroupExtractService();
            }

            return _instance;
        }
    }

    public async Task ExecuteGroupExtract(GroupExtractModel model, CallbackDelegate callbackDelegate)
    {
        var openQuery = _openService.CreateOpenQuery(model.TablePath);
        var extractScript = GenerateScript(model);
        // The open query comes first, on its own line, so the extract script runs against the
        // opened table.
        string command = openQuery + "\n" + extractScript;

        var execModel = new ExecuteScriptReqModel
        {
            Command = command,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
        };

        await _scriptService.ExecuteScript(execModel, callbackDelegate);
    }

    /// <summary>
    /// Does nothing when no tables came back. Otherwise each table becomes a Table row whose
    /// FileFullPath is relative to the project's "04_table" folder. For example,
    /// "&lt;project&gt;\04_table\sub\t.hdf5" becomes "sub\t.hdf5".
    /// </summary>
    public async Task HandleGroupExtract(GroupExtractExecResModel model)
    {
        if (model.TablesObject.Count > 0)
        {
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            string projectFolderPath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
            var tableForderPathProject = Path.Combine(projectFolderPath, "04_table");
            var listTables = new List<Table>();
            var listTablesDelete = new List<string>();

            for (int i = 0; i < model.TablesObject.Count; i++)
            {
                // Lowercased names are collected so that existing tables with the same names are
                // deleted before the new rows are inserted.
                listTablesDelete.Add(model.TablesObject[i].Name.ToLower());

                var resultModel = new Table
                {
                    Name = model.TablesObject[i].Name,
                    FileFullPath = model.TablesObject[i].FileFullPath.Replace(tableForderPathProject + "\\", ""),

                    Schemas = model.TablesObject[i].Schemas,
                    KeepTitle = model.TablesObject[i].KeepTitle
                };

                // collapse runs of slashes into a single back slash
                resultModel.FileFullPath = Regex.Replace(resultModel.FileFullPath, @"[\\\/]+", "\\");

                listTables.Add(resultModel);


                // Flushes a full batch by deleting the old tables and then saving the new rows.
                // Both lists are cleared, so the next batch starts empty.
                if (listTables.Count >= 10000)
                {
                    await Task.Run(async () =>
                    {
                        await _tableService.DeleteTables(listTablesDelete);
                        listTablesDelete.Clear();

                        await appContext.AddRangeAsync(listTables);
                        await appContext.SaveChangesAsync();
                        listTables.Clear();
                    });
                }

                // The last table in the result is kept on the model as TableObj.
                if (i == model.TablesObject.Count - 1)
                {
                    model.TableObj = model.TablesObject[i];
                }
            }

            // Saves the remaining partial batch after the loop.
            if (listTables.Count > 0)
            {

                await Task.Run(async () =>
                {
                    await _tableService.DeleteTables(listTablesDelete);
                    listTablesDelete.Clear();

                    await appContext.AddRangeAsync(listTables);
                    await appContext.SaveChangesAsync();
                });
            }

        }
    }
    /// <summary>
    /// Joins the tokens with single spaces. For example, IsRecords with a count of 5, all fields
    /// and no other options gives "GROUPEXTRACT ON RECORDS 5 OTHER", followed by the extract field
    /// names.
    /// </summary>
    private static string GenerateScript(GroupExtractModel model)
    {
        var script = new List<string>
        {
            "GROUPEXTRACT ON"
        };

        if (model.IsRecords)
        {
            script.Add($"RECORDS {model.RecordCountValue}");
        }
        else
        {
            script.AddRange(model.GroupKeyFields.Select(g => g.FieldName).ToList());
        }

        script.Add("OTHER");

        // FIELDS is omitted when all fields are selected, but the ExtractFields names are appended
        // in either case.
        if (!model.IsAllFields)
            script.Add($"FIELDS");
        script.AddRange(model.ExtractFields.Select(g => g.FieldName).ToList());


        if (!string.IsNullOrEmpty(model.IfStatement))
            script.Add($"IF {model.IfStatement}");

        if (!string.IsNullOrEmpty(model.FolderName))
            script.Add($"FOLDER \"{model.FolderName}\"");

        // ORIGIN TABLE NAME takes precedence, and TO is added only when it is off and an output
        // path is set.
        if (model.IsOriginTableName)
            script.Add("ORIGIN TABLE NAME");
        else if (!string.IsNullOrEmpty(model.OutputTablePath))
            script.Add($"TO \"{model.OutputTablePath}\"");
        return string.Join(" ", script);
    }
}
