/*
 * Builds a FOLDEREXPORT command that names a source folder and an output file, in Excel or
 * comma-delimited Unicode form, and sends it to the script service. It also deletes an earlier
 * export file from the project's 05_export folder. No open-table line is sent, because the command
 * names its source folder itself. GenerateScript picks either the Excel options or the delimited
 * options, using ConvertQualifierToQuery for the delimited qualifier. Instance creates the
 * instance lazily and reuses it.
 */
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class FolderExportService : IFolderExportService, IBaseService
{
    private static FolderExportService? _FolderExportService;

    private readonly IScriptService _scriptService;
    private readonly IEventBusService _eventBusService;

    private FolderExportService()
    {
    }

    public static FolderExportService Instance
    {
        get
        {
            if (_FolderExportService == null)
            {
                _FolderExportService = new FolderExportService();
            }

            return _FolderExportService;
        }
    }

    /// <summary>
    /// A null or empty reply yields a new BaseExecScript instead of being parsed, because
    /// JsonSerializer.Deserialize throws on such input.
    /// </summary>
    public async Task<BaseExecScript?> ExecuteFolderExport(FolderExportModel model,
        CallbackDelegate callbackDelegate)
    {
        var commands = GenerateScript(model);
        var executeScriptReqModel = new ExecuteScriptReqModel
        { Command = commands, ProjectPath = AppSettingUtils.LastProjectInfo.Path };
        var result = await _scriptService
            .ExecuteScript(executeScriptReqModel, callbackDelegate, 0);
        if (!string.IsNullOrEmpty(result))
        {
            return JsonSerializer.Deserialize<BaseExecScript>(result);
        }
        return new BaseExecScript();
    }

    /// <summary>
    /// Resolves ExportPath into 05_export, adding ".xlsx" for type "XLSX" and ".csv" otherwise,
    /// unless the path already contains that extension. The result is stored back in the model.
    /// Example: type "CSV" and path "list" give "&lt;project folder&gt;\05_export\list.csv".
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptFolderExport? model)
    {
        try
        {
            if (model != null && model.ExportPath != null)
            {
                string extend = "*.xlsx";
                if (model.ExportType == "XLSX")
                {
                    extend = ".xlsx";
                }
                else
                {
                    extend = ".csv";
                }

                var projectDirectory = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                string exportDirectory = Path.Combine(projectDirectory, "05_export");
                model.ExportPath = Path.Join(exportDirectory, model.ExportPath.Contains(extend ?? "")
                    ? model.ExportPath
                    : model.ExportPath + extend);

                // The delete runs unless no file with that extension exists under the target's
                // folder and the target itself is absent.
                if (!(Directory.GetFiles(Path.GetDirectoryName(model.ExportPath), "*" + extend, SearchOption.AllDirectories).Length == 0 
                      && !File.Exists(model.ExportPath)))
                {
                    // The delete is attempted once; a locked file is left in place.
                    while (true)
                    {
                        try
                        {
                            if (File.Exists(model.ExportPath))
                            {
                                File.Delete(model.ExportPath);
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
        catch (DirectoryNotFoundException){ }
        catch (Exception)
        {
            // A missing folder is ignored; other exceptions are rethrown.
            throw;
        }
    }

    /// <summary>
    /// Example: Excel output to C:\o.xlsx with IsCompileAll, formatting on, folder C:\in and
    /// skip-empty set gives FOLDEREXPORT EXCEL TO "C:\o.xlsx" COMPILEALL FORMATON FOLDERPATH
    /// "C:\in" SKIP IF EMPTY.
    /// </summary>
    private static string GenerateScript(FolderExportModel model)
    {
        List<string> commands = new List<string>
        {
            "FOLDEREXPORT"
        };

        if (model.OutputFileType == OutputFileType.EXCEL)
        {
            commands.Add("EXCEL");
        }
        else
        {
            commands.Add("UNICODE DELIMITED");
        }

        commands.Add("TO");
        commands.Add("\"" + model.OutputFilePath + "\"");

        if (model.OutputFileType == OutputFileType.EXCEL)
        {
            // IsCompile takes precedence over IsCompileAll, and when neither is set the command
            // uses SEPARATE. Formatting is written only for Excel output.
            if (model.IsCompile)
            {
                commands.Add("COMPILE");
            }
            else if (model.IsCompileAll)
            {
                commands.Add("COMPILEALL");
            }
            else
            {
                commands.Add("SEPARATE");
            }

            if (model.IsFormatting)
            {
                commands.Add("FORMATON");
            }
        }
        else
        {
            // Delimited output always gets a comma separator, the qualifier clause and a
            // line-break style, and any break type other than CRLF is written as LF.
            commands.Add("SEPARATOR \",\"");
        
            var quoter = ConvertQualifierToQuery(model.OptionFolderExportQuotationMark);
            commands.Add(quoter);
            var typeBreakLine = model.TypeBreakLine == OptionTypeBreakLine.CRLF ? "CRLF" : "LF";
            commands.Add("BREAKLINE " + "\"" + typeBreakLine + "\"");
        }

        commands.Add("FOLDERPATH");
        commands.Add("\"" + model.FolderPath + "\"");
        if (model.IsEmptyRecord)
        {
            commands.Add("SKIP IF EMPTY");
        }

        return string.Join(" ", commands);
    }

    /// <summary>
    /// Returns QUALIFIER NONE, QUALIFIER "'" or QUALIFIER """ for the three options, and an empty
    /// string for any other value.
    /// </summary>
    private static string ConvertQualifierToQuery(OptionExportQuotationMark quotationMark)
    {
        string query = "";
        switch (quotationMark)
        {
            case OptionExportQuotationMark.NONE:
                query = "QUALIFIER NONE";
                break;
            case OptionExportQuotationMark.SINGLE_QUOTES:
                query = @"QUALIFIER ""'""";
                break;
            case OptionExportQuotationMark.DOUBLE_QUOTES:
                query = @"QUALIFIER """"""";
                break;
        }

        return query;
    }
}
