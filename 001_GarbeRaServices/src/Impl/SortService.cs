/*
 * Builds a SORT command from a SortModel and runs it through the script service after an open
 * command for the source table, then records the output table in the project database. HandleSort
 * replaces any table entry of the same name. It first turns aggregate prefixes and BLANK suffixes
 * in column display names into localized text, then stores the file path relative to the project's
 * 04_table folder. RemoveFileTemporary deletes the output table file in a single attempt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class SortService : ISortService, IBaseService
{
    private static SortService _sortService;

    private readonly IScriptService _scriptService;

    private readonly ITableService _tableService;
    private readonly IOpenService _openService;
    private readonly IEventBusService _eventBusService;

    private SortService()
    {
    }

    /// <summary>
    /// Created on first access and reused for every later call.
    /// </summary>
    public static SortService Instance
    {
        get
        {
            if (_sortService is null) _sortService = new SortService();
            return _sortService;
        }
    }

    public async Task<BaseExecScript> ExecuteSort(SortModel model, CallbackDelegate callbackExecute)
    {
        // The open command comes first, separated by a newline, so the sort runs against the table
        // at model.TablePath.
        var script = _openService.CreateOpenQuery(model.TablePath) + "\n" + GenerateScript(model);
        var executeRequest = new ExecuteScriptReqModel
            { Command = script, ProjectPath = AppSettingUtils.LastProjectInfo.Path };

        var res = await _scriptService.ExecuteScript(executeRequest, callbackExecute);

        return JsonSerializer.Deserialize<BaseExecScript>(res);
    }

    public async Task HandleSort(SortExecResModel model)
    {
        // With no table object in the result, nothing is written.
        if (model.TableObj is not null)
        {
            // The entry with the same name is deleted before the new entry is added.
            await _tableService.DeleteTable(model.TableObj.Name);

            await using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            // Each display name passes through both conversions in this order, so the suffix check
            // sees the already localized prefix. For example, SUM_AMOUNT_BLANK becomes the SUM
            // text, then _AMOUNT_, then the BLANK text.
            foreach (var schema in model.TableObj.Schemas)
            {
                schema.DisplayName = ConvertMultiLanguageFieldName(schema.DisplayName);
                schema.DisplayName = ConvertMultiLanguageFieldNameBefore(schema.DisplayName);

            }
      
            var table = new Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };

            string pathBase = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // Strips the project's 04_table folder prefix and collapses slash runs to one
            // backslash, so C:\p\04_table\x//y.hdf5 becomes x\y.hdf5 for a project file in C:\p.
            table.FileFullPath = table.FileFullPath.Replace(pathBase + "\\", "");
            table.FileFullPath = Regex.Replace(table.FileFullPath, @"[\\/]+", "\\");

            await appContext.AddAsync(table);

            // Nothing is stored until this save, and the context is disposed when the block ends.
            await appContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Deletes the output table file; a missing folder is ignored.
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptSort model)
    {
        try
        {
            // Deletion is tried only when the output file's folder, searched with subfolders,
            // holds any .hdf5 file or the file itself exists. A missing folder throws
            // DirectoryNotFoundException, which is swallowed below.
            if (model is not null && model.TableObject is not null)
                if (Directory
                        .GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5",
                            SearchOption.AllDirectories).Length > 0 || File.Exists(model.TableObject.FileFullPath))
                    while (true)
                        try
                        {
                            if (File.Exists(model.TableObject.FileFullPath))
                                File.Delete(model.TableObject.FileFullPath);
                            break;
                        }
                        catch
                        {
                            // ignored; the file is left in place
                            break;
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
    /// Builds one line of space-separated tokens. For example, sort keys DATE and AMOUNT
    /// (descending), other fields ID and NAME, condition AMOUNT &gt; 0 and output out.hdf5 give:
    /// SORT ON DATE AMOUNT D FIELDS ID NAME IF AMOUNT &gt; 0 TO "out.hdf5" OPEN.
    /// </summary>
    private static string GenerateScript(SortModel model)
    {
        var fields = new List<string> { "SORT ON" };

        #region section sortFields

        foreach (var column in model.SortFields)
            fields.Add(column.isDescending ? column.FieldName + " D" : column.FieldName);

        #endregion section sortFields

        #region section otherFields

        // FIELDS and the extra columns are added only when OtherFields has at least one entry.
        if (model.OtherFields.Select(g => g.FieldName).ToList().Any())
        {
            fields.Add("FIELDS");
            fields.AddRange(model.OtherFields.Select(g => g.FieldName).ToList());
        }
        #endregion section otherFields

        if (!string.IsNullOrEmpty(model.IfStatement))
            fields.Add("IF " + model.IfStatement);

        fields.Add("TO");
        // Output always goes to a table, with the path in double quotes.
        fields.Add("\"" + model.OutputTablePath + "\"");
        fields.Add("OPEN");

        return string.Join(" ", fields);
    }

    /// <summary>
    /// Localizes the part before the first underscore when it is a known aggregate name and keeps
    /// the rest, underscore included; COUNT_ID becomes the Common.COUNT text followed by _ID. A
    /// name with no underscore is matched whole, so SUM alone becomes just the SUM text. An unknown
    /// prefix returns the name unchanged.
    /// </summary>
    private static string ConvertMultiLanguageFieldName(string name)
    {
        var languageService = ServiceProvider.GetService<ILanguageService>();

        // Without an underscore, Split returns the whole name, so last below is empty.
        var nameFirst = name.Split("_")[0];

        var last = name.Remove(0, nameFirst.Length);

        string nameMessage = "";

        switch (nameFirst)
        {
            case "SUM":
                nameMessage = languageService.GetMessage("Common.SUM") + last;
                break;
            case "AVERAGE":
                nameMessage = languageService.GetMessage("Common.AVERAGE") + last;
                break;
            case "MIN":
                nameMessage = languageService.GetMessage("Common.MIN") + last;
                break;
            case "MAX":
                nameMessage = languageService.GetMessage("Common.MAX") + last;
                break;
            case "PERCENTAGE":
                nameMessage = languageService.GetMessage("Common.TOTALPERCENTAGE") + last;
                break;
            case "PERCENTAGECASES":
                nameMessage = languageService.GetMessage("Common.PERCENTAGECASES") + last;
                break;
            case "TOTALPERCENTAGE":
                nameMessage = languageService.GetMessage("Common.TOTALPERCENTAGE") + last;
                break;
            case "STANDARDDEVIATION":
                nameMessage = languageService.GetMessage("Common.STANDARDDEVIATION") + last;
                break;
            case "COUNTS":
                nameMessage = languageService.GetMessage("Common.COUNTS") + last;
                break;
            case "COUNT":
                nameMessage = languageService.GetMessage("Common.COUNT") + last;
                break;
            default:
                nameMessage = name;
                break;

        }

        return nameMessage;
    }

    /// <summary>
    /// Replaces a final BLANK segment after the last underscore with its localized text and keeps
    /// everything before it. For example, REGION_BLANK gives REGION_ followed by the Common.BLANK
    /// text. Other names come back unchanged.
    /// </summary>
    private static string ConvertMultiLanguageFieldNameBefore(string name)
    {
        var languageService = ServiceProvider.GetService<ILanguageService>();

        var nameLast = name.Split("_").Last();

        // Cuts the last segment off the end, so first keeps its trailing underscore. It is empty
        // when the name has no underscore.
        var first = name.Remove(name.Length - nameLast.Length, nameLast.Length);
        string nameMessage = "";

        switch (nameLast)
        {
            case "BLANK":
                nameMessage = first + languageService.GetMessage("Common.BLANK");
                break;
            default:
                nameMessage = name;
                break;
        }

        return nameMessage;
    }


}
