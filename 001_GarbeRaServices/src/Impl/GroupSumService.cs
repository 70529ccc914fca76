/*
 * Builds a GROUPSUM command for a table, runs it through the script service after an open query,
 * and registers the result table in the project database. ExecuteGroupSum sends the command and
 * parses the script output as JSON. HandleGroupSum replaces any stored table of the same name,
 * localizes statistical column names, and stores the path relative to the project's "04_table"
 * folder. RemoveFileTemporary deletes the table file named in a parsed script. The instance is a
 * lazily created singleton.
 */
using GarbeRa.Services.Models.API;
using System.Text.Json;
using GarbeRa.Services.Utils;
using System.IO;
using GarbeRa.Services.Core;
using System.Collections.Generic;
using GarbeRa.Services.Constants;
using System.Threading.Tasks;
using System.Linq;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using System.Text.RegularExpressions;

namespace GarbeRa.Services.Impl;

public class GroupSumService : IGroupSumService
{
    public static GroupSumService _groupSumService;
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;

    private GroupSumService() { }

    public static GroupSumService Instance
    {
        get
        {
            if (_groupSumService == null)
            {
                _groupSumService = new GroupSumService();
            }

            return _groupSumService;
        }
    }

    public async Task<BaseExecScript> ExecuteGroupSum(GroupSumModel model, CallbackDelegate callbackDelegate)
    {
        var openQuery = _openService.CreateOpenQuery(model.TablePath);
        var extractScript = GenerateScript(model);
        string command = openQuery + "\n" + extractScript;

        var execModel = new ExecuteScriptReqModel
        {
            Command = command,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path,
        };

        string result = await _scriptService.ExecuteScript(execModel, callbackDelegate);

        // The script output is expected to be JSON for BaseExecScript.
        return JsonSerializer.Deserialize<BaseExecScript>(result);
    }

    public async Task HandleGroupSum(GroupSumExecResModel model)
    {
        if (model.TableObj != null)
        {
            // The old row with this name is removed first, so the insert below replaces it rather
            // than duplicating it.
            await _tableService.DeleteTable(model.TableObj.Name);

            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            // Renames the display names in place on the received schemas, which the new Table row
            // then reuses.
            foreach (Database.Models.Schema field in model.TableObj.Schemas)
            {
                field.DisplayName = ConvertMultiLanguageFieldName(field.DisplayName);
            }

            var resultModel = new Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle
            };

            var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            // For example, "<project>\04_table\out\sum.hdf5" becomes "out\sum.hdf5". Paths outside
            // that folder are left absolute.
            resultModel.FileFullPath = resultModel.FileFullPath.Replace(tableForderPathProject + "\\", "");
            // collapse runs of slashes into a single back slash
            resultModel.FileFullPath = Regex.Replace(resultModel.FileFullPath, @"[\\\/]+", "\\");

            await appContext.AddAsync(resultModel);
            await appContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// "Serial_Number" maps to a localized label. "Statistical_Sum" becomes the localized
    /// STATISTICAL label plus "_Sum", keeping the underscore, because keyName is what remains after
    /// the first segment. A name without "_" and any other prefix is returned unchanged.
    /// </summary>
    private static string ConvertMultiLanguageFieldName(string name)
    {
        var languageService = ServiceProvider.GetService<ILanguageService>();

        if (name == "Serial_Number")
        {
            return languageService.GetMessage("Common.SERIAL_NUMBER");
        }

        string firstKeyName = name.Split("_")[0];

        string keyName = name.Remove(0, firstKeyName.Length);

        if (firstKeyName == "Statistical")
        {
            return languageService.GetMessage("Common.STATISTICAL") + keyName;
        }

        return name;
    }

    /// <summary>
    /// Attempts the delete once; a file that cannot be removed, for example while another process
    /// still holds it, is left in place.
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptGroupSum model)
    {
        if (model != null && model.TableObject != null)
        {
            var tableDirectoryPath = Path.GetDirectoryName(model.TableObject.FileFullPath);
            var hdf5Files = Directory.GetFiles(tableDirectoryPath, "*.hdf5", SearchOption.AllDirectories);

            // The delete is attempted only when the table file exists or some .hdf5 file lies
            // under its directory, and only the table file itself is removed.
            if (hdf5Files.Length > 0 || File.Exists(model.TableObject.FileFullPath))
            {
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

    /// <summary>
    /// Each of the group, subtotal and other sections becomes ALLFIELDS when its count equals the
    /// schema count. Group and other fields are schema indexes shown as bracketed display names.
    /// For example, schemas [A, B, C] with GroupFields [0, 2] give "[A] [C]". Subtotal fields use
    /// their FieldName as is.
    /// </summary>
    private static string GenerateScript(GroupSumModel model)
    {
        var script = new List<string>
        {
            "GROUPSUM ON"
        };

        if (model.GroupFields.Count == model.TableObj.Schemas.Count)
        {
            script.Add("ALLFIELDS");
        }
        else
        {
            for (int i = 0; i < model.GroupFields.Count; i++)
            {
                var groupField = "[";
                groupField += model.TableObj.Schemas.ElementAt(model.GroupFields[i]).DisplayName;
                groupField += "]";
                script.Add(groupField);
            }
        }

        script.Add("SUBTOTAL");

        if (model.SyntheticFields.Count == model.TableObj.Schemas.Count)
        {
            script.Add("ALLFIELDS");
        }
        else
        {
            for (int i = 0; i < model.SyntheticFields.Count; i++)
            {
                script.Add(model.SyntheticFields[i].FieldName);
            }
        }

        script.Add("OTHER");

        if (model.OtherFields.Count == model.TableObj.Schemas.Count)
        {
            script.Add("ALLFIELDS");
        }
        else
        {
            for (int i = 0; i < model.OtherFields.Count; i++)
            {
                var otherField = "[";
                otherField += model.TableObj.Schemas.ElementAt(model.OtherFields[i]).DisplayName;
                otherField += "]";
                script.Add(otherField);
            }
        }

        if (model.HasBreakPoint)
        {
            // BREAK is followed by the breakpoint value as a separate token.
            script.Add("BREAK");
            script.Add($"{model.BreakpointSpecified}");
        }

        if (!string.IsNullOrEmpty(model.IfStatement))
            script.Add($"IF {model.IfStatement}");

        // The command always ends with the quoted output path and OPEN.
        script.Add("TO");
        script.Add($"\"{model.OutputTablePath}\"");

        script.Add("OPEN");

        return string.Join(" ", script);
    }
}
