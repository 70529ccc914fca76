/*
 * Builds and runs join and fuzzy-join scripts over two tables, then records the output table in
 * the project database. ExecuteJoin and ExecuteFuzzyJoin put open commands for both tables ahead
 * of a command line from GenerateScript or GenerateFuzzyJoinScript. They send the text to the
 * script service with the last project's path and deserialize its JSON reply. HandleJoin and
 * HandleFuzzyJoin drop any table registered under the result's name and add a new Table row whose
 * path is relative to the project's 04_table folder. RemoveFileTemporary deletes an output file
 * and then its registration.
 */
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class JoinService : IJoinService, IBaseService
{
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;

    private static JoinService _joinService;


    private JoinService()
    {
    }

    /// <summary>
    /// Creates the instance on first access and returns that same object on every later access.
    /// </summary>
    public static JoinService Instance
    {
        get
        {
            if (_joinService == null)
            {
                _joinService = new JoinService();
            }

            return _joinService;
        }
    }

    /// <summary>
    /// Returns the script service's JSON reply deserialized as BaseExecScript; callbackExecute is
    /// handed to ExecuteScript unchanged.
    /// </summary>
    public async Task<BaseExecScript> ExecuteJoin(JoinModel model, CallbackDelegate callbackExecute)
    {
        // The script has three lines: an open of the primary table, an open of the second table
        // with the "SECONDARY" argument, then the JOIN command, so both opens come before the
        // join.
        var _ = _openService.CreateOpenQuery(model.TablePath) + "\n";
        _ += _openService.CreateOpenQuery(model.SecondTablePath, "SECONDARY") + "\n";
        _ += GenerateScript(model);

        var reqModel = new ExecuteScriptReqModel
        {
            Command = _,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        var result = JsonSerializer.Deserialize<BaseExecScript>(
            await _scriptService.ExecuteScript(reqModel, callbackExecute));

        return result;
    }

    /// <summary>
    /// Nothing happens when TableObj is null; otherwise the table with the same name is deleted
    /// first, then a new row with that name is added and saved.
    /// </summary>
    public async Task HandleJoin(JoinExecResModel model)
    {
        if (model.TableObj != null)
        {
            await _tableService.DeleteTable(model.TableObj.Name);
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            var newTable = new Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };

            // Makes the path relative to the 04_table folder beside the project file, then
            // collapses every run of slashes or backslashes into one backslash. For example, with
            // project C:\P\a.db and file C:\P\04_table\x//y.hdf5 the stored path is x\y.hdf5; a
            // path outside that folder only gets the slash cleanup.
            var folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            newTable.FileFullPath = newTable.FileFullPath.Replace(folderPath + @"\", "");
            newTable.FileFullPath = Regex.Replace(newTable.FileFullPath, @"[\\\\/]+", @"\");
            await appContext.AddAsync(newTable);
            await appContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Same registration steps as HandleJoin, for a fuzzy-join result.
    /// </summary>
    public async Task HandleFuzzyJoin(FuzzyJoinExecResModel model)
    {
        if (model.TableObj != null)
        {
            await _tableService.DeleteTable(model.TableObj.Name);
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            var newTable = new Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };
            var folderPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            newTable.FileFullPath = newTable.FileFullPath.Replace(folderPath + @"\", "");
            newTable.FileFullPath = Regex.Replace(newTable.FileFullPath, @"[\\\\/]+", @"\");
            await appContext.AddAsync(newTable);
            await appContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Same flow as ExecuteJoin, with the FUZZYJOIN line from GenerateFuzzyJoinScript last.
    /// </summary>
    public async Task<BaseExecScript> ExecuteFuzzyJoin(FuzzyJoinModel model, CallbackDelegate callbackExecute)
    {
        var _ = _openService.CreateOpenQuery(model.TablePath) + "\n";
        _ += _openService.CreateOpenQuery(model.SecondTablePath, "SECONDARY") + "\n";
        _ += GenerateFuzzyJoinScript(model);

        var reqModel = new ExecuteScriptReqModel
        {
            Command = _,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        var result = JsonSerializer.Deserialize<BaseExecScript>(
            await _scriptService.ExecuteScript(reqModel, callbackExecute));
        return result;
    }

    /// <summary>
    /// Deletes the output file of a join or fuzzy-join result, then its table registration; any
    /// other runtime type does nothing. Being async void, it cannot be awaited, so callers cannot
    /// tell when the registration is gone.
    /// </summary>
    public async void RemoveFileTemporary(object obj)
    {
        try
        {
            // Compares exact runtime types, so a subclass of either model matches neither branch;
            // a null obj throws here and the outer catch rethrows it.
            if (obj.GetType() == typeof(ParsedScriptJoin))
            {
                var model = (ParsedScriptJoin)obj;
                if (model != null)
                {
                    if (model.TableObject != null)
                    {
                        // Proceeds when the file exists or its folder tree holds any .hdf5 file;
                        // in the second case the file may already be gone and only the
                        // registration is removed. A missing folder makes GetFiles throw
                        // DirectoryNotFoundException, which is ignored.
                        if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath), "*.hdf5",
                                    SearchOption.AllDirectories).Length > 0 ||
                                File.Exists(model.TableObject.FileFullPath))
                        {
                            // xóa sạch
                            while (true)
                            {
                                // The loop body runs once: it breaks after the delete, or returns
                                // when File.Delete throws.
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
                                    // A failed delete ends the method here and leaves the table
                                    // registration in place.
                                    return;
                                }
                            }

                            await _tableService.DeleteTable(model.TableObject.Name);
                        }
                    }
                }
            }
            else if (obj.GetType() == typeof(ParsedScriptFuzzyJoin))
            {
                var model = (ParsedScriptFuzzyJoin)obj;
                if (model != null)
                {
                    if (model.TableObject != null)
                    {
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
                                    return;
                                }
                            }

                            await _tableService.DeleteTable(model.TableObject.Name);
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
    /// Builds one space-separated JOIN command; field names go in bare, without brackets or quotes.
    /// For example PKey [ID], Fields [ID, Name], SKey [ID], With [Amt], JoinType 2, no IF, output
    /// out.hdf5 and KeepSpace false give JOIN PKEY ID FIELDS ID Name SKEY ID WITH Amt MANY TO
    /// "out.hdf5" OPEN. Each keyword appears even when its list is empty.
    /// </summary>
    private static string GenerateScript(JoinModel model)
    {
        var command = new List<string>();
        command.Add("JOIN");

        command.Add("PKEY");
        command.AddRange(model.PKey.Select(g => g.FieldName).ToList());

        command.Add("FIELDS");
        command.AddRange(model.Fields.Select(g => g.FieldName).ToList());

        command.Add("SKEY");
        command.AddRange(model.SKey.Select(g => g.FieldName).ToList());

        command.Add("WITH");
        command.AddRange(model.With.Select(g => g.FieldName).ToList());

        // Join type 1, null or an unmapped value adds an empty token, which string.Join turns into
        // two adjacent spaces.
        var joinTypeString = ConvertJointypeToQueryJoin(model.JoinType);
        command.Add(joinTypeString);

        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            command.Add("IF " + model.IfStatement);
        }

        command.Add("TO");
        command.Add("\"" + model.OutputTablePath + "\"");


        command.Add("OPEN");

        if (model.KeepSpace)
        {
            command.Add("KEEPSPACE");
        }

        return string.Join(" ", command);
    }

    /// <summary>
    /// Maps 0 to PRIMARY, 2 to MANY, 3 to UNMATCH, 4 to PRIMARY SECONDARY and 5 to SECONDARY; 1,
    /// null and every other value give an empty string.
    /// </summary>
    private static string ConvertJointypeToQueryJoin(int? joinType)
    {
        var result = "";
        if (joinType == 0)
        {
            result = "PRIMARY";
        }
        else if (joinType == 1)
        {
            result = "";
        }
        else if (joinType == 2)
        {
            result = "MANY";
        }
        else if (joinType == 3)
        {
            result = "UNMATCH";
        }
        else if (joinType == 4)
        {
            result = "PRIMARY SECONDARY";
        }
        else if (joinType == 5)
        {
            result = "SECONDARY";
        }

        return result;
    }

    /// <summary>
    /// Puts the matching method first, then the same key, field, IF and TO parts as a plain join,
    /// with FIRSTMATCH just before OPEN. For example DICE with Threshold 80 and Ngram 2 starts
    /// FUZZYJOIN ON DICE PERCENT 80 NGRAM 2 PKEY, and LEVDISTANCE with Distance 3 starts FUZZYJOIN
    /// ON LEVDISTANCE DISTANCE 3 PKEY.
    /// </summary>
    private static string GenerateFuzzyJoinScript(FuzzyJoinModel model)
    {
        var command = new List<string>();
        command.Add("FUZZYJOIN ON");
        // Pattern names match exactly and case-sensitively; any other value, null included, adds
        // no method clause, so PKEY follows FUZZYJOIN ON directly.
        if (model.PatternFuzzyJoin == "DICE")
        {
            command.Add("DICE PERCENT " + model.Threshold);
            command.Add("NGRAM " + model.Ngram);
        }
        else if (model.PatternFuzzyJoin == "LEVDISTANCE")
        {
            command.Add("LEVDISTANCE" + " DISTANCE " + model.Distance);
        }

        command.Add("PKEY");
        command.AddRange(model.PKey.Select(g => g.FieldName).ToList());

        command.Add("FIELDS");
        command.AddRange(model.Fields.Select(g => g.FieldName).ToList());

        command.Add("SKEY");
        command.AddRange(model.SKey.Select(g => g.FieldName).ToList());

        command.Add("WITH");
        command.AddRange(model.With.Select(g => g.FieldName).ToList());

        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            command.Add("IF " + model.IfStatement);
        }

        command.Add("TO");
        command.Add("\"" + model.OutputTablePath + "\"");

        if (model.IsFirstMatch)
        {
            command.Add("FIRSTMATCH");
        }

        command.Add("OPEN");

        if (model.KeepSpace)
        {
            command.Add("KEEPSPACE");
        }

        return string.Join(" ", command);
    }
}
