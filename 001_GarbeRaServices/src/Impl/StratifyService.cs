/*
 * Runs a stratify command through the script service and records or displays its result.
 * ExecuteStratify prefixes the generated STRATIFY line with the open-table query for the source
 * table, runs the pair against the current project and parses the JSON reply. HandleStratify then
 * replaces the output table's database row, and HandleStratifyOpenTab passes the result on to the
 * script service's success handler. ConvertDataStratifyToDataTable turns returned rows into a
 * DataTable. RemoveFileTemporary deletes the output file named in a parsed stratify command.
 */
using System.Data;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

internal class StratifyService : IStratifyService, IBaseService
{
    /// <summary>
    /// Created on the first read of Instance and reused afterwards.
    /// </summary>
    private static StratifyService _stratifyService;
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;

    private StratifyService()
    {
    }

    public static StratifyService Instance
    {
        get
        {
            if (_stratifyService == null)
            {
                _stratifyService = new StratifyService();
            }

            return _stratifyService;
        }
    }

    public async Task<BaseExecScript> ExecuteStratify(StratifyModel model,
        CallbackDelegate callbackDelegate)
    {
        // The open query must come first so the STRATIFY line runs against the table at
        // model.TablePath. The two are joined by a newline into one script.
        var command = _openService.CreateOpenQuery(model.TablePath);
        command += "\n" + GenerateScript(model);
        var exe = new ExecuteScriptReqModel
        {
            Command = command,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        var scriptResp = await _scriptService.ExecuteScript(exe, callbackDelegate, 0, false);
        return JsonSerializer.Deserialize<BaseExecScript>(scriptResp);
    }

    public async Task HandleStratify(StratifyExecResModel model)
    {
        // del
        if (model.TableObj != null)
        {
            // The old entry with this name is deleted before the new one is inserted. The row is
            // then rebuilt from the result's name, path, schemas and KeepTitle.
            await _tableService.DeleteTable(model.TableObj.Name);
            // add new
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            var newTable = new Database.Models.Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle,
            };

            // The stored path is made relative to the project's 04_table folder. With project file
            // C:\p\a.prj and result path C:\p\04_table\sub//t.hdf5, the prefix removal leaves
            // sub//t.hdf5. The regex then turns every run of slashes or backslashes into one
            // backslash, giving sub\t.hdf5. Replace is case-sensitive, so a prefix that differs in
            // letter case is left in place.
            var pathCwd = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            newTable.FileFullPath = newTable.FileFullPath.Replace(pathCwd + "\\", "");
            newTable.FileFullPath = Regex.Replace(newTable.FileFullPath, @"[\\/]+", "\\");

            await appContext.AddAsync(newTable);
            await appContext.SaveChangesAsync();
        }
        
    }

    public void HandleStratifyOpenTab(StratifyExecResModel model)
    {
        // The null-conditional call does nothing if the script service reference is null.
        _scriptService?.CallHandleScriptSuccess(model);
    }

    public void RemoveFileTemporary(CommandOptionsStratifyModel model)
    {
        try
        {
            if (model != null && model.TableObject != null)
            {
                // Deletion is attempted when the output's folder or any of its subfolders holds an
                // .hdf5 file, or when the output file itself exists. A missing folder makes
                // GetFiles throw DirectoryNotFoundException, which the outer handler ignores.
                if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath),
                            "*.hdf5", SearchOption.AllDirectories).Length != 0 ||
                    File.Exists(model.TableObject.FileFullPath))
                {
                    // Tries the delete once; a file that is locked by another process is left in
                    // place.
                    while (true)
                    {
                        try
                        {
                            if (File.Exists(model.TableObject.FileFullPath))
                                File.Delete(model.TableObject.FileFullPath);
                            break;
                        }
                        catch
                        {
                            // ignored
                            break;
                        }
                    }
                }
            }
        }
        catch (DirectoryNotFoundException)
        {
            // ignored
        }
        catch (Exception)
        {
            // Any exception other than a missing directory is passed to the caller unchanged.
            throw;
        }
    }
    
    /// <summary>
    /// DataSource[0] must be the header row. Every later row needs at least four cells, because
    /// cells 2 and 3 get a percent sign. The input rows are modified in place.
    /// </summary>
    public DataTable ConvertDataStratifyToDataTable(List<List<string>> DataSource)
    {
        var data = new DataTable();

        data.Columns.Add(new DataColumn("order"));
        // The widest row sets the column count, so rows longer than the header still fit.
        var column = DataSource.MaxBy(source => source.Count);

        for (var i = 0; i < column.Count; i++)
        {
            if (i < DataSource[0].Count)
            {
                data.Columns.Add(new DataColumn(DataSource[0][i]));
            }
            else
            {
                
                // Columns past the header are named Column{n}, with n 1-based, except the last
                // one, which is a placeholder named $index$. For example, a 4-cell header and a
                // widest row of 6 give: order, the four header names, Column5 and $index$.
                data.Columns.Add(new DataColumn(i == column.Count - 1 ?
                    "$index$" :
                    $"Column{i + 1}"));
            }
        }

        // Each data row gets its 1-based position inserted in front to fill the order column. That
        // is why the table has one more column than the widest row.
        for (var i = 1; i < DataSource.Count; i++)
        {
            // The third and fourth cells are shown as percentages by appending % to their text.
            DataSource[i][2] = DataSource[i][2] + "%";
            DataSource[i][3] = DataSource[i][3] + "%";
            DataSource[i].Insert(0, (i).ToString());
            data.Rows.Add(DataSource[i].ToArray());
        }
        
        if (data.Columns.Contains("$index$"))
        {
            // Dropping the placeholder also drops the last value of every row that reached that
            // column.
            data.Columns.Remove("$index$");
        }
        
        return data;
    }
    
    // Create Script execute from model
    private static string GenerateScript(StratifyModel model)
    {
        // Builds one space-separated line. For example, fields Amount, minimum 0, maximum 1000,
        // interval 10, no subtotals, no statistics and table output out give: STRATIFY ON [Amount]
        // MINIMUM "0" MAXIMUM "1000" INTERVALS "10" TO "out" OPEN.
        var command = new List<string>
        {
            "STRATIFY ON",
            $"[{model.StratifyFields}]",
            $"MINIMUM \"{model.Minimum}\"",
            $"MAXIMUM \"{model.Maximum}\"",
        };
        
        // Fixed INTERVALS and custom FREE boundaries exclude each other, and IsCustom picks FREE.
        if (!model.IsCustom) command.Add($"INTERVALS \"{model.Interval}\"");
        else command.Add($"FREE \"{model.Free}\"");
        
        if (model.SubtotalFields.Count > 0)
        {
            command.Add("SUBTOTAL");
            // When the first subtotal field is ALLFIELDS, only that keyword is written and any
            // other listed fields are left out.
            if (model.SubtotalFields[0].FieldName != "ALLFIELDS")
            {
                command.AddRange(model.SubtotalFields.Select(g => g.FieldName).ToList());
            }
            else
            {
                command.Add("ALLFIELDS");
            }
        }

        if (model.IsStatistic) command.Add("STATISTICS");
        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            command.Add($"IF {model.IfStatement}");
        }

        command.Add("TO");
        // Any output type other than TABLE or GRAPH is sent to SCREEN.
        if (model.OutputType == OutputType.TABLE)
        {
            command.Add($"\"{model.OutputTablePath}\" OPEN");
        }
        else if (model.OutputType == OutputType.GRAPH)
        {
            command.Add("GRAPH");
        }
        else
        {
            command.Add("SCREEN");
        }

        var script = string.Join(" ", command);
        return script;
    }
}
