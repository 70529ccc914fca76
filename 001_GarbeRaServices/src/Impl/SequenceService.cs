/*
 * Builds a SEQUENCE command from a SequenceModel and runs it through the script service, preceded
 * by an open command for the source table. It then records the resulting output table in the
 * project database. ExecuteSequence sends the script and returns the parsed JSON reply.
 * HandleSequence takes the execution result, replaces any table entry of the same name, and stores
 * the file path relative to the project's 04_table folder. RemoveFileTemporary deletes the output
 * table file named by a parsed script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class SequenceService : ISequenceService, IBaseService
{
    private static SequenceService _sequenceService;

    private readonly IScriptService _scriptService;

    private readonly ITableService _tableService;
    private readonly IOpenService _openService;
    private readonly IEventBusService _eventBusService;

    private SequenceService()
    {
    }

    /// <summary>
    /// Created on first access and reused for every later call.
    /// </summary>
    public static SequenceService Instance
    {
        get
        {
            if (_sequenceService is null) _sequenceService = new SequenceService();
            return _sequenceService;
        }
    }

    public async Task<BaseExecScript> ExecuteSequence(SequenceModel model, CallbackDelegate callbackDelegate)
    {
        // The open command and the generated SEQUENCE command are joined by a newline, so the
        // sequence runs against the table at model.TablePath.
        var script = _openService.CreateOpenQuery(model.TablePath) + "\n" + GenerateScript(model);
        var executeRequest = new ExecuteScriptReqModel
            { Command = script, ProjectPath = AppSettingUtils.LastProjectInfo.Path };

        var res = await _scriptService.ExecuteScript(executeRequest, callbackDelegate);

        // The script service replies with JSON text, which is deserialized into BaseExecScript as
        // is.
        return JsonSerializer.Deserialize<BaseExecScript>(res);
    }

    public async Task HandleSequence(SequenceExecResModel model)
    {
        // With no table object in the result, nothing is written.
        if (model.TableObj is not null)
        {
            // The entry with the same name is deleted before the new entry is added.
            await _tableService.DeleteTable(model.TableObj.Name);

            await using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            var table = new Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };

            string pathBase = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // Makes the path relative to the project's 04_table folder, then collapses runs of
            // slashes to one backslash. For example, project path C:\p\a.db and file
            // C:\p\04_table\x//y.hdf5 give x\y.hdf5.
            table.FileFullPath = table.FileFullPath.Replace(pathBase + "\\", "");
            table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", "\\");

            await appContext.AddAsync(table);

            // Nothing is stored until this save, and the context is disposed when the block ends.
            await appContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Deletes the output table file, retrying a few times with a short pause before the file is
    /// left in place; a missing folder ends quietly.
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptSequence model)
    {
        try
        {
            // The delete loop is entered only when the output file's folder, searched with
            // subfolders, holds any .hdf5 file, or when the file itself exists. A missing folder
            // throws DirectoryNotFoundException, which is swallowed below.
            if (model is not null && model.TableObject is not null)
                if (Directory
                        .GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5",
                            SearchOption.AllDirectories).Length > 0 || File.Exists(model.TableObject.FileFullPath))
                    for (var attempt = 1; ; attempt++)
                        try
                        {
                            if (File.Exists(model.TableObject.FileFullPath))
                                File.Delete(model.TableObject.FileFullPath);
                            break;
                        }
                        catch
                        {
                            // ignored; retried after a short pause, at most ten times
                            if (attempt >= 10) break;
                            // With ten attempts and nine pauses of 100 ms, a file that stays
                            // locked is given up after about 0.9 s.
                            System.Threading.Thread.Sleep(100);
                        }
        }
        catch (DirectoryNotFoundException)
        {
        }
        catch (Exception ex)
        {
            throw;
        }
    }

    /// <summary>
    /// Builds one line of space-separated tokens. For example, key fields A and B (descending), not
    /// all fields, error limit 5, no condition and table output out.hdf5 give: SEQUENCE ON FIELDS A
    /// B D ERRORLIMIT 5 TO "out.hdf5" OPEN.
    /// </summary>
    private static string GenerateScript(SequenceModel model)
    {
        var fields = new List<string> { "SEQUENCE ON" };

        // FIELDS is left out when all fields are used, but the key columns are still listed after
        // SEQUENCE ON.
        if (!model.IsAllFields)
            fields.Add("FIELDS");

        foreach (var column in model.ColumnCheckFields)
            fields.Add(column.isDescending ? column.FieldName + " D" : column.FieldName);

        fields.Add("ERRORLIMIT " + model.ErrorLimit);

        if (!string.IsNullOrEmpty(model.IfStatement))
            fields.Add("IF " + model.IfStatement);

        fields.Add("TO");
        // Any output type other than TABLE sends the result to the screen.
        if (model.OutputType == OutputType.TABLE)
            fields.Add("\"" + model.OutputTablePath + "\" OPEN");
        else
            fields.Add("SCREEN");

        return string.Join(" ", fields);
    }
}
