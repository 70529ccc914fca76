/*
 * Builds and runs histogram commands for the script engine and records their output tables.
 * ExecuteHistogram puts an open-table command before the command from GenerateScript, runs both in
 * the last project's folder and parses the JSON reply. HandleHistogram replaces any stored table
 * with the same name in the project database and stores its file path relative to the project's
 * 04_table folder. RemoveFileTemporary deletes a temporary table file and ignores a missing
 * directory.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;
internal class HistogramService : IHistogramService, IBaseService
{
    private static HistogramService _histogramService;
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;

    private HistogramService() { }

    /// <summary>
    /// Created on the first read and reused afterwards.
    /// </summary>
    public static HistogramService Instance
    {
        get
        {
            if (_histogramService == null)
            {
                _histogramService = new HistogramService();
            }

            return _histogramService;
        }
    }

    public async Task<BaseExecScript> ExecuteHistogram(HistogramModel model, CallbackDelegate callbackDelegate)
    {
        // The open-table command comes first, with the histogram command on the next line.
        var openScript = _openService.CreateOpenQuery(model.TablePath, null);
        var histoScript = GenerateScript(model);
        var command = openScript + "\n" + histoScript;

        var execReq = new ExecuteScriptReqModel()
        {
            Command = command,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        var execCommand = await _scriptService.ExecuteScript(execReq, callbackDelegate);

        // The engine's reply string is parsed as JSON; a malformed reply throws JsonException.
        return JsonSerializer.Deserialize<BaseExecScript>(execCommand);
    }

    public async Task HandleHistogram(HistogramExecResModel model)
    {
        // Nothing happens when the result carries no table.
        if (model.TableObj != null)
        {
            // The old entry with the same name is removed before the new row is added, so a rerun
            // replaces it rather than adding a second row.
            await _tableService.DeleteTable(model.TableObj.Name);
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var table = new Table()
                {
                    Name = model.TableObj.Name,
                    FileFullPath = model.TableObj.FileFullPath,
                    Schemas = model.TableObj.Schemas,
                    KeepTitle = model.TableObj.KeepTitle
                };

                // Example: project file C:\P\proj.db gives C:\P\04_table, and a table file
                // C:\P\04_table\sub\h.hdf5 is stored as sub\h.hdf5. Paths outside that folder stay
                // absolute, and the match is case-sensitive.
                string currentTable = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
                table.FileFullPath = table.FileFullPath.Replace(currentTable + "\\", "");
                // Collapses any run of slashes or backslashes into one backslash, so a//b\\c
                // becomes a\b\c.
                table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", "\\");

                // Saved inside the using block so the context is disposed only after the write
                // completes.
                await appContext.AddAsync(table);

                await appContext.SaveChangesAsync();
            }
        }
    }

    /// <summary>
    /// Hands the result to the script service's success handler; nothing happens when that service
    /// is null.
    /// </summary>
    public void HandleHistogramOpenTab(HistogramExecResModel model)
    {
        _scriptService?.CallHandleScriptSuccess(model);
    }

    public void RemoveFileTemporary(CommandOptionsHistogramModel model)
    {
        try
        {
            if (model != null && model.TableObject != null)
            {
                // Directory.GetFiles throws DirectoryNotFoundException when the folder is gone,
                // and the outer handler ignores it. The search also covers subfolders.
                if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5", SearchOption.AllDirectories).Length > 0 || File.Exists(model.TableObject.FileFullPath))
                {
                    // Attempts deletion once if the file exists; any error is swallowed and the
                    // file is left in place.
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
                        catch { break; }
                    }
                }
            }
        }
        catch (DirectoryNotFoundException) { }
        catch (Exception) { throw; }
    }

    /// <summary>
    /// Joins the tokens with spaces into one line. Example: numeric field AMOUNT, not custom,
    /// minimum 0, maximum 100, interval 10, table output out gives HISTOGRAM ON [AMOUNT] MINIMUM
    /// "0" MAXIMUM "100" INTERVALS "10" TO "out" OPEN.
    /// </summary>
    private static string GenerateScript(HistogramModel model)
    {
        var summarizeQuery = new List<string>()
        {
           "HISTOGRAM ON",
           $"[{model.HistogramFields}]",
        };

        // Range clauses apply only to numeric fields; other fields go straight to the optional IF
        // clause and the destination.
        if (model.IsNumberField)
        {
            if (!model.IsCustom)
            {
                summarizeQuery.Add($"MINIMUM \"{model.Minimum}\"");
                summarizeQuery.Add($"MAXIMUM \"{model.Maximum}\"");
                summarizeQuery.Add($"INTERVALS \"{model.Interval}\"");
            }
            else
            {
                // In custom mode, minimum and maximum are optional, and the FREE value is always
                // emitted in place of INTERVALS.
                if (model.Minimum != null)
                {
                    summarizeQuery.Add($"MINIMUM \"{model.Minimum}\"");
                }

                if (model.Maximum != null)
                {
                    summarizeQuery.Add($"MAXIMUM \"{model.Maximum}\"");
                }

                summarizeQuery.Add($"FREE \"{model.Free}\"");
            }
        }

        // The condition is inserted unquoted, exactly as the caller wrote it.
        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            summarizeQuery.Add($"IF {model.IfStatement}");
        }

        summarizeQuery.Add("TO");

        // Any output type other than TABLE or GRAPH sends the result to SCREEN.
        if (model.OutputType == OutputType.TABLE)
        {
            summarizeQuery.Add($"\"{model.OutputTablePath}\" OPEN");
        }
        else if (model.OutputType == OutputType.GRAPH)
        {
            summarizeQuery.Add("GRAPH");
        }
        else
        {
            summarizeQuery.Add("SCREEN");
        }

        return string.Join(" ", summarizeQuery);
    }
}
