/*
 * Builds and runs a SUMMARIZE command through the script service and stores its result table in
 * the project database. ExecuteSummary joins the open-table query for the source table and the
 * generated SUMMARIZE line into one script and parses the JSON reply. HandleSummary then replaces
 * the output table's row. Before saving, it rewrites each schema's DisplayName so that a leading
 * key such as SUM, MIN or COUNTS becomes localized text. HandleSummaryOpenTab forwards the result
 * to the script service, and RemoveFileTemporary deletes the output file named in a parsed
 * SUMMARIZE command.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class SummaryService : ISummaryService, IBaseService
{
    /// <summary>
    /// Created on the first read of Instance and reused afterwards.
    /// </summary>
    private static SummaryService _summaryService;
    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly ITableService _tableService;
    private readonly IEventBusService _eventBusService;

    private SummaryService()
    { }

    public static SummaryService Instance
    {
        get
        {
            if (_summaryService == null)
            {
                _summaryService = new SummaryService();
            }

            return _summaryService;
        }
    }

    public async Task<BaseExecScript> ExecuteSummary(SummaryModel model,
        CallbackDelegate callbackExecute)
    {
        // The open query comes first so the SUMMARIZE line works on the table at model.TablePath.
        var command = _openService.CreateOpenQuery(model.TablePath);
        command += "\n" + GenerateScript(model);
        var exe = new ExecuteScriptReqModel
        {
            Command = command,
            ProjectPath = AppSettingUtils.LastProjectInfo.Path
        };

        var scriptResp = await _scriptService.ExecuteScript(exe, callbackExecute, 0, false);
        return JsonSerializer.Deserialize<BaseExecScript>(scriptResp);
    }

    public async Task HandleSummary(SummaryExecResModel model)
    {
        // del
        if (model.TableObj != null)
        {
            // The old row with this name is removed before the rebuilt one is inserted.
            await _tableService.DeleteTable(model.TableObj.Name);
            // add new
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Display names are changed on the result's own schema objects, which are then saved
            // with the new row.
            foreach (var schema in model.TableObj.Schemas)
            {
                schema.DisplayName = ConvertMultiLanguageFieldName(schema.DisplayName);
            }

            var newTable = new Database.Models.Table
            {
                Name = model.TableObj.Name,
                FileFullPath = model.TableObj.FileFullPath,
                Schemas = model.TableObj.Schemas,
                KeepTitle = model.TableObj.KeepTitle,
            };

            // Strips the project's 04_table folder prefix and collapses separators. For project
            // C:\p\a.prj and result C:\p\04_table\out.hdf5, the stored path is out.hdf5. A path
            // outside that folder stays absolute, apart from the collapsed separators.
            var pathCwd = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "04_table");
            newTable.FileFullPath = newTable.FileFullPath.Replace(pathCwd + "\\", "");
            newTable.FileFullPath = Regex.Replace(newTable.FileFullPath, @"[\\/]+", "\\");

            await appContext.AddAsync(newTable);
            await appContext.SaveChangesAsync();
        }
        
    }

    public void HandleSummaryOpenTab(SummaryExecResModel model)
    {
        // The null-conditional call does nothing if the script service reference is null.
        _scriptService?.CallHandleScriptSuccess(model);
    }

    public void RemoveFileTemporary(ParsedScriptSummarize model)
    {
        if (model != null && model.TableObject != null)
        {
            // Exceptions from GetFiles, such as a missing folder, are not caught here and reach
            // the caller.
            if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath),
                        "*.hdf5", SearchOption.AllDirectories).Length != 0 ||
                File.Exists(model.TableObject.FileFullPath))
            {
                // Deletes the file if it is still there; a file that stays locked is left in place
                // and the error is ignored.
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
    
    // Create Script execute from model
    private static string GenerateScript(SummaryModel model)
    {
        // Builds one space-separated line. For example, group field Dept, summary field Amt with
        // IsSubtotal set, no other fields and table output out give: SUMMARIZE ON Dept SUBTOTAL
        // Amt OTHER TO "out" OPEN.
        var command = new List<string>
        {
            "SUMMARIZE ON",
        };

        // RECORDS takes the place of the group field list.
        if (model.IsRecords) command.Add("RECORDS");
        else
        {
            command.AddRange(model.GroupFields.Select(g => g.FieldName).ToList());
        }

       // The SUBTOTAL and OTHER keywords are always written, even when their field lists are left
       // out.
       command.Add("SUBTOTAL");
       if (model.IsSubtotal) command.AddRange(model.SummaryFields.Select(g => g.FieldName).ToList());
       command.Add("OTHER");
       
       if (model.IsOther) command.AddRange(model.OtherFields.Select(g => g.FieldName).ToList());
       
        if (model.IsOutputAllRecords) command.Add("OUTPUT_ALLRECORDS");
        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            command.Add($"IF {model.IfStatement}");
        }

        command.Add("TO");
        // Output goes to a table or otherwise to the screen; this builder has no graph target.
        if (model.OutputType == OutputType.TABLE)
        {
            command.Add($"\"{model.OutputTablePath}\" OPEN");
        }
        else
        {
            command.Add("SCREEN");
        }

        // The statistic options, GROUPCOMPILE and REFERENCE_NUMBER are written after the TO
        // clause, so they follow the output target in the line.
        if (model.IsCalculateMinMaxAve) command.Add("STATISTICS");
        if (model.IsCalculateDevPercent) command.Add("STDEV");
        if (model.IsCalculateMedianMode) command.Add("MODMEDQ");
        if (model.IsCalculatePercentOfCases) command.Add("CPERCENT");

        if (model.IsAggregateField)
        {
            // GROUPCOMPILE is followed by the names of its fields.
            command.Add("GROUPCOMPILE");
            command.AddRange(model.GroupCompileField.Select(g => g.FieldName).ToList());
        }
        
        if (model.IsReferenceNumber) command.Add("REFERENCE_NUMBER");

        var script = string.Join(" ", command);
        return script;
    }
    
    /// <summary>
    /// Replaces a trailing BLANK segment with the localized Common.BLANK text. Name_BLANK becomes
    /// Name_ followed by that text, keeping the underscore. A name with no underscore is treated
    /// whole as the segment, so BLANK alone becomes just the localized text. Any other name is
    /// returned unchanged.
    /// </summary>
    private static string ConvertMultiLanguageFieldNameBefore(string name)
    {
        var dataLanguage = ServiceProvider.GetService<ILanguageService>();
        var fieldFormat = name.Split("_", StringSplitOptions.None).Last();
        var fieldNameUnConvert = name.Remove(name.Length - fieldFormat.Length, fieldFormat.Length);
        string nameConvert;
        if (fieldFormat == "BLANK")
            nameConvert = fieldNameUnConvert + dataLanguage.GetMessage("Common.BLANK");
        else
            nameConvert = name;

        return nameConvert;
    }
    
    /// <summary>
    /// Localizes the key before the first underscore. SUM_Amount splits into key SUM and rest
    /// _Amount, giving the Common.SUM message followed by _Amount. Matching is case-sensitive, and
    /// unknown keys return the name unchanged. A name with no underscore is taken whole as the key,
    /// so SUM alone becomes just the localized text.
    /// </summary>
    private static string ConvertMultiLanguageFieldName(string name)
    {
        var dataLanguage = ServiceProvider.GetService<ILanguageService>();
        var fieldNameKey = name.Split("_", StringSplitOptions.None)[0];
        var fieldName = name.Remove(0, fieldNameKey.Length);
        string nameConvert;
        switch (fieldNameKey)
        {
            case "SUM":
                nameConvert = dataLanguage.GetMessage("Common.SUM") + fieldName;
                break;
            case "AVERAGE":
                nameConvert = dataLanguage.GetMessage("Common.AVERAGE") + fieldName;
                break;
            case "MIN":
                nameConvert = dataLanguage.GetMessage("Common.MIN") + fieldName;
                break;
            case "MAX":
                nameConvert = dataLanguage.GetMessage("Common.MAX") + fieldName;
                break;
            case "PERCENTAGE":
                nameConvert = dataLanguage.GetMessage("Common.TOTALPERCENTAGE") + fieldName;
                break;
            case "PERCENTAGECASES":
                nameConvert = dataLanguage.GetMessage("Common.PERCENTAGECASES") + fieldName;
                break;
            case "TOTALPERCENTAGE":
                nameConvert = dataLanguage.GetMessage("Common.TOTALPERCENTAGE") + fieldName;
                break;
            case "STANDARDDEVIATION":
                nameConvert = dataLanguage.GetMessage("Common.STANDARDDEVIATION") + fieldName;
                break;
            case "COUNTS":
                nameConvert = dataLanguage.GetMessage("Common.COUNTS") + fieldName;
                break;
            default:
                nameConvert = name;
                break;
        }

        return nameConvert;
    }
    
}
