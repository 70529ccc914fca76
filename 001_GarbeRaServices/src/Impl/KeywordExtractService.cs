/*
 * Builds and runs a KEYWORDEXTRACT script over one table and registers the resulting table in the
 * project database. ExecuteKeywordExtract puts an open of the source table ahead of the command
 * from GenerateScript and deserializes the script service's JSON reply.
 * HandleAfterExecuteKeywordExtract replaces any table of the same name and localizes each column's
 * display name through the two Convert helpers. It also stores the file path relative to the
 * project's 04_table folder. RemoveFileTemporary deletes the output file only.
 */
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using System.Text.RegularExpressions;

namespace GarbeRa.Services.Impl;

public class KeywordExtractService : IKeywordExtractService, IBaseService
{
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;
    private static KeywordExtractService _KeywordExtractService;
    private KeywordExtractService()
    {
    }
    /// <summary>
    /// Created on first access, then the same object is returned on every later access.
    /// </summary>
    public static KeywordExtractService Instance
    {
        get
        {
            if (_KeywordExtractService == null)
            {
                _KeywordExtractService = new KeywordExtractService();
            }

            return _KeywordExtractService;
        }

    }
    /// <summary>
    /// Only the source table, by TableObj.FileFullPath, is opened; callbackDelegate is handed to
    /// ExecuteScript.
    /// </summary>
    public async Task<BaseExecScript> ExecuteKeywordExtract(KeywordExtractModel model, CallbackDelegate callbackDelegate)
    {
        var _ = _openService.CreateOpenQuery(model.TableObj.FileFullPath) + "\n";
        _ += GenerateScript(model);

        var reqModel = new ExecuteScriptReqModel
        {
            Command = _,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService.ExecuteScript(reqModel,callbackDelegate));
    }


    /// <summary>
    /// Does nothing when TableObj is null; the old table of that name is deleted before the new row
    /// is added.
    /// </summary>
    public async Task HandleAfterExecuteKeywordExtract(KeywordExtractExecResModel model)
    {
        if (model.TableObj != null)
        {
            await _tableService.DeleteTable(model.TableObj.Name);
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Rewrites DisplayName in place on the incoming schema objects, which the new Table
            // then takes over. The prefix pass runs first, so SUM_Amt_BLANK becomes the SUM
            // message, then _Amt_, then the BLANK message.
            foreach (var item in model.TableObj.Schemas)
            {
                item.DisplayName = ConvertMultiLanguageFieldName(item.DisplayName);
                item.DisplayName = ConvertMultiLanguageFieldNameBefore(item.DisplayName);
            }
            var newTable = new Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };

            // Same relative-path and slash cleanup as the join handlers.
            var folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            newTable.FileFullPath = newTable.FileFullPath.Replace(folderPath + @"\", "");
            newTable.FileFullPath = Regex.Replace(newTable.FileFullPath, @"[\\\\/]+", @"\");
            await appContext.AddAsync(newTable);
            await appContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Deletes only the output file and leaves the table registration alone. When File.Delete
    /// throws, the loop breaks and the failure is dropped; a missing folder is ignored, and other
    /// exceptions propagate.
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptKeywordExtract model)
    {
        try
        {
            if (model != null)
            {
                if (model.TableObject != null)
                {
                    // Runs when the file exists or its folder tree holds any .hdf5 file; only the
                    // file itself is ever deleted.
                    if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5",
                                    SearchOption.AllDirectories).Length > 0 ||
                                File.Exists(model.TableObject.FileFullPath))
                    {
                        // xóa sạch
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
        catch (DirectoryNotFoundException ignored)
        {   
        }
        catch (Exception e)
        {
            throw;
        }
    }


    /// <summary>
    /// KeywordExtractFields and OtherFields hold indexes into TableObj.Schemas, written as
    /// bracketed display names. With columns A, B and C, search indexes [0, 2] and no other fields,
    /// the result is KEYWORDEXTRACT, the keyword, the case flag, then SEARCH FIELDS [A] [C] TO
    /// "k.hdf5" OPEN.
    /// </summary>
    private static string GenerateScript(KeywordExtractModel model)
    {
        var command = new List<string>();
        command.Add("KEYWORDEXTRACT");
        command.Add(model.FieldOrTextKeyword);
        command.Add(model.CaseSensitive.ToString());
        command.Add("SEARCH");
        // Picking as many indexes as the table has columns is written as ALLFIELDS; only the
        // counts are compared.
        if (model.KeywordExtractFields.Count == model.TableObj.Schemas.Count)
        {
            command.Add("ALLFIELDS");
        }
        else
        {
            command.Add("FIELDS");
            for (int i = 0; i < model.KeywordExtractFields.Count; i++)
            {
                string str = "[";
                // An index outside the schema range makes ElementAt throw
                // ArgumentOutOfRangeException.
                str += (model.TableObj.Schemas.ElementAt(model.KeywordExtractFields[i]).DisplayName);
                str += "]";
                command.Add(str);
            }
        }

        // The OTHER clause is left out entirely when no other fields are chosen.
        if (model.OtherFields.Count > 0)
        {
            command.Add("OTHER");

            if (model.OtherFields.Count == model.TableObj.Schemas.Count)
            {
                command.Add("ALLFIELDS");
            }
            else
            {
                command.Add("FIELDS");
                for (int i = 0; i < model.OtherFields.Count; i++)
                {
                    string str = "[";
                    str += (model.TableObj.Schemas.ElementAt(model.OtherFields[i]).DisplayName);
                    str += "]";
                    command.Add(str);
                }
            }
        }

        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            command.Add("IF " + model.IfStatement);
        }

        command.Add("TO");
        command.Add("\"" + model.OutputTablePath + "\"");
        command.Add("OPEN");

        return string.Join(" ", command);
    }
    /// <summary>
    /// Localizes a leading aggregate prefix: the text before the first underscore picks a message,
    /// and the rest, underscore included, is kept. SUM_Amount becomes the Common.SUM message plus
    /// _Amount; a name with no underscore is its own prefix, so COUNTS becomes just the message;
    /// unknown prefixes return the name unchanged.
    /// </summary>
    private static string ConvertMultiLanguageFieldName(string name)
    {
        var languageService = ServiceProvider.GetService<ILanguageService>();

        var before = name.Split("_")[0];
        var after = name.Remove(0, before.Length);
        string result;
        switch (before)
        {
            case "SUM":
                result = languageService.GetMessage("Common.SUM") + after;
                break;
            case "AVERAGE":
                result = languageService.GetMessage("Common.AVERAGE") + after;
                break;
            case "MIN":
                result = languageService.GetMessage("Common.MIN") + after;
                break;
            case "MAX":
                result = languageService.GetMessage("Common.MAX") + after;
                break;
            // PERCENTAGE uses the same Common.TOTALPERCENTAGE message as TOTALPERCENTAGE.
            case "PERCENTAGE":
                result = languageService.GetMessage("Common.TOTALPERCENTAGE") + after;
                break;
            case "PERCENTAGECASES":
                result = languageService.GetMessage("Common.PERCENTAGECASES") + after;
                break;
            case "TOTALPERCENTAGE":
                result = languageService.GetMessage("Common.TOTALPERCENTAGE") + after;
                break;
            case "STANDARDDEVIATION":
                result = languageService.GetMessage("Common.STANDARDDEVIATION") + after;
                break;
            case "COUNTS":
                result = languageService.GetMessage("Common.COUNTS") + after;
                break;
            default:
                result = name;
                break;
        }

        return result;
    }

    /// <summary>
    /// Localizes a trailing BLANK segment: only the text after the last underscore is replaced.
    /// Amount_BLANK becomes Amount_ plus the Common.BLANK message, and a bare BLANK becomes just
    /// the message; other names are returned as they are.
    /// </summary>
    private static string ConvertMultiLanguageFieldNameBefore(string name)
    {
        var languageService = ServiceProvider.GetService<ILanguageService>();

        var before = name.Split("_").Last();
        var after = name.Remove(name.Length - before.Length, before.Length);
        string result;
        switch (before)
        {
            case "BLANK":
                result = after + languageService.GetMessage("Common.BLANK");
                break;
            default:
                result = name;
                break;
        }

        return result;
    }
}
