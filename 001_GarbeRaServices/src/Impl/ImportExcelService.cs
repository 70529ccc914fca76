/*
 * Reads sheet names and sheet previews from Excel files and builds the IMPORT EXCEL and IMPORT
 * FOLDER TYPE EXCEL commands. Both preview calls stamp the UI language, call the backend through
 * APIUtils.ExecuteApi and raise the same service error when nothing comes back. The script
 * builders emit destination, source, sheet and start-line tokens, then hand the list to the shared
 * import service for field clauses. AddSourceColumnExcel adds leading source-file and sheet-name
 * columns to a preview.
 */
using System.IO;
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;

public class ImportExcelService : IImportExcelService, IBaseService
{
    private static ImportExcelService _instance;
    private readonly IImportService _importServices;

    private ImportExcelService()
    {
    }

    /// <summary>
    /// Created on the first read and reused afterwards.
    /// </summary>
    public static ImportExcelService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ImportExcelService();
            }

            return _instance;
        }
    }

    public async Task<PreviewSheetResModel> GetDataBySheetName(ImportExcelReqModel param)
    {
        param.Language = AppSettingUtils.Language;
        COMMAND_TYPE_CPP apiName = COMMAND_TYPE_CPP.EXCEL_PREVIEW;
        var resSheetData = await APIUtils.ExecuteApi<PreviewSheetResModel>(param, apiName);
        // An empty Data list raises a service error with a fixed detail code.
        if (resSheetData.Data.Count == 0)
        {
            throw new ServiceException(
                    new MIVENORResError()
                    {
                        Detail = "020011-001"
                    });
        }

        return resSheetData;
    }

    public async Task<PreviewSheetResModel> GetListSheetName(ImportExcelReqModel param)
    {
        param.Language = AppSettingUtils.Language;
        var resListSheetName = await APIUtils.ExecuteApi<PreviewSheetResModel>(param, COMMAND_TYPE_CPP.GET_LIST_SHEET_NAME);
        // An empty list of sheet names raises the same detail code as an empty preview.
        if (resListSheetName.SheetNames.Count == 0)
        {
            throw new ServiceException(
                    new MIVENORResError()
                    {
                        Detail = "020011-001"
                    });
        }

        return resListSheetName;
    }

    /// <summary>
    /// Uses FOLDER for the remote path. Before STARTLINE it adds an unquoted subfolder token, a
    /// quoted BASE file and the sheet name as TABLE.
    /// </summary>
    public string CreatImportExcelFolderScript(ImportScriptModel importQueryModel)
    {
        var listQuery = new List<string>();
        listQuery.Add("IMPORT FOLDER TYPE EXCEL TO");

        listQuery.Add($"\"{importQueryModel.SaveFilePath}\"");
        listQuery.Add("FROM");

        if (importQueryModel.IsImportOnline)
        {
            listQuery.Add(importQueryModel.TypeImportDrive.ToUpper() ?? "");
            listQuery.Add("LINK");
            listQuery.Add($"\"{importQueryModel.URL}\"");

            if (!string.IsNullOrEmpty(importQueryModel.Email))
            {
                listQuery.Add("ACCOUNT");
                listQuery.Add($"\"{importQueryModel.Email}\"");
            }

            if (!string.IsNullOrEmpty(importQueryModel.PathDownloadOnline))
            {
                listQuery.Add("FOLDER");
                listQuery.Add($"\"{importQueryModel.PathDownloadOnline}\"");
            }

            if (importQueryModel.IsDownloadOnline)
            {
                listQuery.Add("DOWNLOAD");
                listQuery.Add($"\"{importQueryModel.PathDownloadSave}\"");
            }
        }
        else
        {
            listQuery.Add($"\"{importQueryModel.ImportFilePath}\"");
        }

        // Written unquoted, as the value's string form.
        listQuery.Add($"{importQueryModel.SubFolder}");

        listQuery.Add("BASE");
        listQuery.Add($"\"{importQueryModel.BaseFile}\"");

        listQuery.Add("TABLE");
        listQuery.Add($"\"{importQueryModel.SheetName}\"");
        listQuery.Add("STARTLINE");
        listQuery.Add($"{importQueryModel.StartLineNumber}");

        // Unlike the single-file script, this call passes two extra boolean arguments, false and
        // true, to the field-clause builder.
        _importServices.ScriptImportFieldQuery(importQueryModel, listQuery, false, true);

        return string.Join(" ", listQuery);
    }

    /// <summary>
    /// Example with a local source: IMPORT EXCEL TO "out" FROM "C:\b.xlsx" TABLE "Sheet1" STARTLINE
    /// 2, followed by the field clauses.
    /// </summary>
    public string CreateImportExcelScript(ImportScriptModel importQueryModel)
    {
        var listQuery = new List<string>();
        listQuery.Add("IMPORT");
        listQuery.Add("EXCEL");

        listQuery.Add("TO");
        listQuery.Add($"\"{importQueryModel.SaveFilePath}\"");

        // FROM sits inside each branch here, but the token order is the same as in the email
        // builders.
        if (importQueryModel.IsImportOnline)
        {
            listQuery.Add("FROM");
            listQuery.Add(importQueryModel.TypeImportDrive.ToUpper() ?? "");
            listQuery.Add("LINK");
            listQuery.Add($"\"{importQueryModel.URL}\"");

            if (!string.IsNullOrEmpty(importQueryModel.Email))
            {
                listQuery.Add("ACCOUNT");
                listQuery.Add($"\"{importQueryModel.Email}\"");
            }

            if (!string.IsNullOrEmpty(importQueryModel.PathDownloadOnline))
            {
                listQuery.Add("FILE");
                listQuery.Add($"\"{importQueryModel.PathDownloadOnline}\"");
            }

            if (importQueryModel.IsDownloadOnline)
            {
                listQuery.Add("DOWNLOAD");
                listQuery.Add($"\"{importQueryModel.PathDownloadSave}\"");
            }
        }
        else
        {
            listQuery.Add("FROM");
            listQuery.Add($"\"{importQueryModel.ImportFilePath}\"");
        }

        listQuery.Add("TABLE");
        listQuery.Add($"\"{importQueryModel.SheetName}\"");

        listQuery.Add("STARTLINE");
        // The start line is written as given, including 0.
        listQuery.Add($"{importQueryModel.StartLineNumber}");

        _importServices.ScriptImportFieldQuery(importQueryModel, listQuery);

        return string.Join(" ", listQuery);
    }

    /// <summary>
    /// Changes the preview in place by adding two leading columns: the source file path at index 0
    /// and the sheet name at index 1.
    /// </summary>
    public void AddSourceColumnExcel(PreviewSheetResModel previewSheet, string filePathSource, string folderSource)
    {
        // Headers are Japanese when the language setting is ja and English otherwise. Inserting at
        // 0 and then at 1 puts the file column before the sheet column.
        previewSheet.Data[0].Insert(0, AppSettingUtils.Language == "ja" ? "ソースファイル名" : "SOURCE_FILE");
        previewSheet.Data[0].Insert(1, AppSettingUtils.Language == "ja" ? "シート名" : "SHEET_NAME");

        string fullPath = Path.GetFullPath(filePathSource);
        // A trailing separator forces whole-folder prefix matches: C:\in\ matches C:\in\a.xlsx but
        // not C:\inbox\a.xlsx.
        string fullFolderSource = Path.GetFullPath(folderSource)
                                .TrimEnd(Path.DirectorySeparatorChar)
                                + Path.DirectorySeparatorChar;
        string fullProjectPath = Path.GetFullPath(AppSettingUtils.LastProjectInfo.Path)
                                .TrimEnd(Path.DirectorySeparatorChar)
                                + Path.DirectorySeparatorChar;
        string relativePath;

        // Checks the source folder first, then the project folder, and otherwise keeps the bare
        // file name; case is ignored. Example: folder C:\in and file C:\in\sub\b.xlsx give
        // sub\b.xlsx.
        if (fullPath.StartsWith(fullFolderSource, StringComparison.OrdinalIgnoreCase))
        {
            relativePath = Path.GetRelativePath(fullFolderSource, fullPath);
        }
        else if (fullPath.StartsWith(fullProjectPath, StringComparison.OrdinalIgnoreCase))
        {
            relativePath = Path.GetRelativePath(fullProjectPath, fullPath);
        }
        else
        {
            relativePath = Path.GetFileName(fullPath);
        }

        // IndexSheetSelect must be a valid index into SheetNames, or this throws
        // ArgumentOutOfRangeException.
        var sheetName = previewSheet.SheetNames[previewSheet.IndexSheetSelect];

        // Row 0 is the header row, so data rows start at 1, and each one gets the same path and
        // sheet name.
        for (int i = 1; i < previewSheet.Data.Count; i++)
        {
            previewSheet.Data[i].Insert(0, relativePath);
            previewSheet.Data[i].Insert(1, sheetName);
        }
        // Both lists gain two text entries at the positions of the new columns, which keeps the
        // per-column metadata aligned.
        previewSheet.ListFormatColumn.Insert(0, "");
        previewSheet.ListTypeColumn.Insert(0, "str");
        previewSheet.ListFormatColumn.Insert(1, "");
        previewSheet.ListTypeColumn.Insert(1, "str");
    }
}
