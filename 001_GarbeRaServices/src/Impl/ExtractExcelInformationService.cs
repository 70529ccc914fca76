/*
 * Runs a single EXTRACT EXCELINFO command that names a source folder and an output file, and
 * returns the script service's JSON reply parsed as BaseExecScript. It also deletes a temporary
 * export file from the project's 05_export folder. No open-table line is sent first, because the
 * command names its folder directly. Instance creates the instance on its first read and reuses it
 * after that.
 */
using System.Text.Json;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class ExtractExcelInformationService : IExtractExcelInformationService, IBaseService
{
    private static ExtractExcelInformationService? _extractExcelInformationService;
    private readonly IScriptService _scriptService;
    private readonly IEventBusService _eventBusService;

    private ExtractExcelInformationService()
    {
    }

    public static ExtractExcelInformationService Instance
    {
        get
        {
            if (_extractExcelInformationService == null)
            {
                _extractExcelInformationService = new ExtractExcelInformationService();
            }

            return _extractExcelInformationService;
        }
    }

    /// <summary>
    /// The command text comes only from GenerateScript and is sent with the last project's path.
    /// </summary>
    public async Task<BaseExecScript?> ExecuteExtractExcelInformation(ExtractExcelInformationModel model, CallbackDelegate callbackDelegate)
    {
        var command = GenerateScript(model);
        var executeScriptReqModel = new ExecuteScriptReqModel
            { Command = command, ProjectPath = AppSettingUtils.LastProjectInfo.Path };
        return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService
            .ExecuteScript(executeScriptReqModel, callbackDelegate, 0));
    }

    /// <summary>
    /// Only ExportType "XLSX" sets the extension to ".xlsx". For any other type, extend keeps its
    /// initial value "*.xlsx", and that value is appended and used in the search pattern as it
    /// stands. ExportPath is rewritten to the joined path under 05_export before any file check
    /// runs.
    /// </summary>
    public void RemoveFileTemporary(ParsedScriptExport? model)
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
                var projectDirectory = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                string exportDirectory = Path.Combine(projectDirectory, "05_export");
                model.ExportPath = Path.Join(exportDirectory, model.ExportPath.Contains(extend ?? "")
                    ? model.ExportPath
                    : model.ExportPath + extend);

                // Deletion is attempted unless the target's folder and its subfolders hold no
                // matching file and the target itself does not exist.
                if (!(Directory.GetFiles(Path.GetDirectoryName(model.ExportPath), "*" + extend, SearchOption.AllDirectories).Length == 0 && !File.Exists(model.ExportPath)))
                {
                    // Attempts the delete once; a file that cannot be removed, such as a locked
                    // one, is left in place.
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
        catch (DirectoryNotFoundException)
        {
        }
        catch (Exception)
        {
            // A missing folder is swallowed above; other exceptions are rethrown to the caller.
            throw;
        }
    }

    /// <summary>
    /// Example: folder C:\in and output C:\out.xlsx give EXTRACT EXCELINFO IN FOLDER "C:\in" TO
    /// "C:\out.xlsx".
    /// </summary>
    private static string GenerateScript(ExtractExcelInformationModel model)
    {
        List<string> commands = new List<string>
        {
            "EXTRACT EXCELINFO IN FOLDER",
            "\"" + model.FolderPath + "\"",
            "TO \"" + model.OutputFilePath + "\""
        };

        return string.Join(" ", commands);
    }
}
