/*
 * Builds a script command that exports an opened table to an Excel file or a comma-delimited
 * Unicode file, runs it through the script service, and parses the JSON reply. It also deletes an
 * earlier export file from the project's 05_export folder. ExecuteExport puts the open-table
 * command from the open service before the EXPORT line from GenerateScript, so the table is open
 * before the export runs. GenerateScript joins keywords taken from the model and calls
 * ConvertQualifierToQuery for the text qualifier when the output is delimited. Instance creates
 * one instance on first use and shares it.
 */
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class ExportService : IExportService, IBaseService
{
    /// <summary>
    /// Holds the single instance that Instance hands out; it is created on the first read and
    /// reused after that.
    /// </summary>
    private static ExportService? _exportService;

    private readonly IScriptService _scriptService;
    private readonly IOpenService _openService;
    private readonly IEventBusService _eventBusService;

    private ExportService()
    {
    }

    public static ExportService Instance
    {
        get
        {
            if (_exportService == null)
            {
                _exportService = new ExportService();
            }

            return _exportService;
        }
    }

    /// <summary>
    /// Sends two lines to the script service, the open-table command for model.TablePath and then
    /// the export command, together with the last project's path. The returned string is parsed as
    /// JSON into BaseExecScript.
    /// </summary>
    public async Task<BaseExecScript?> ExecuteExport(ExportModel model, CallbackDelegate callbackDelegate)
    {
        var commands = _openService.CreateOpenQuery(model.TablePath, null) + "\n" + GenerateScript(model);
        var executeScriptReqModel = new ExecuteScriptReqModel
        { Command = commands, ProjectPath = AppSettingUtils.LastProjectInfo.Path };
        return JsonSerializer.Deserialize<BaseExecScript>(await _scriptService
            .ExecuteScript(executeScriptReqModel, callbackDelegate, 0));
    }

    /// <summary>
    /// Resolves model.ExportPath into the project's 05_export folder and deletes that file.
    /// Example: ExportType "XLSX" and ExportPath "sales" give extend ".xlsx" and the path
    /// "&lt;project folder&gt;\05_export\sales.xlsx". A path that already contains the extension is
    /// not extended again, and any ExportType other than "XLSX" uses ".csv". The resolved path is
    /// written back into the model, so the caller sees it too.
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
                else
                {
                    extend = ".csv";
                }
                var projectDirectory = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                string exportDirectory = Path.Combine(projectDirectory, "05_export");
                model.ExportPath = Path.Join(exportDirectory, model.ExportPath.Contains(extend ?? "")
                    ? model.ExportPath
                    : model.ExportPath + extend);
                // The delete is skipped only when no file with the extension exists anywhere under
                // the target's folder and the target itself is absent.
                if (!(Directory.GetFiles(Path.GetDirectoryName(model.ExportPath), "*" + extend, SearchOption.AllDirectories)
                    .Length == 0 && !File.Exists(model.ExportPath)))
                {
                    // Deletes the file when present; a locked file is left in place.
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
            // A missing folder is swallowed by the handler above; any other exception reaches the
            // caller unchanged.
            throw;
        }
    }

    /// <summary>
    /// Joins the tokens with single spaces. Example: fields A and B, delimited output to out.csv, a
    /// double-quote qualifier, LF line breaks and no IF or flags give EXPORT FIELDS A B UNICODE
    /// DELIMITED TO "out.csv" SEPARATOR "," QUALIFIER """ BREAKLINE "LF".
    /// </summary>
    private static string GenerateScript(ExportModel model)
    {
        List<string> commands = new List<string>
        {
            "EXPORT"
        };

        // ExportFields must hold at least one entry, since reading index 0 of an empty list
        // throws. When the first entry is ALLFIELDS, the FIELDS keyword is left out and ALLFIELDS
        // itself is written as the field list.
        if (model.ExportFields[0].FieldName != "ALLFIELDS")
        {
            commands.Add("FIELDS");
        }

        commands.AddRange(
            model.ExportFields.Select(g => g.FieldName).ToList()
        );

        if (model.OutputFileType == OutputFileType.EXCEL)
        {
            commands.Add("EXCEL");
        }
        else
        {
            commands.Add("UNICODE DELIMITED");
        }

        commands.Add("TO \"" + model.OutputFilePath + "\"");

        if (!string.IsNullOrEmpty(model.IfStatement))
        {
            commands.Add("IF " + model.IfStatement);
        }

        // Excel output gets a worksheet name. Delimited output always gets a comma separator, a
        // qualifier and a line-break style, and any break type other than CRLF is written as LF.
        if (model.OutputFileType == OutputFileType.EXCEL)
        {
            commands.Add("WORKSHEET \"" + model.WorkSheetName + "\"");
        }
        else
        {
            commands.Add("SEPARATOR \",\"");

            var quoter = ConvertQualifierToQuery(model.OptionExportQuotationMark);
            commands.Add(quoter);
            var typeBreakLine = model.TypeBreakLine == OptionTypeBreakLine.CRLF ? "CRLF" : "LF";
            commands.Add("BREAKLINE " + "\"" + typeBreakLine + "\"");
        }

        if (model.IsFormatting)
        {
            commands.Add("FORMATON");
        }

        if (model.IsEmptyRecord)
        {
            commands.Add("SKIP IF EMPTY");
        }

        return string.Join(" ", commands);
    }

    /// <summary>
    /// Maps the quotation option to its clause: QUALIFIER NONE, QUALIFIER "'" or QUALIFIER """. Any
    /// other value yields an empty string.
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
