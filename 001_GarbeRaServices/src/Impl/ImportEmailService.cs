/*
 * Previews email data and builds the IMPORT EMAIL and IMPORT FOLDER EMAIL commands for the script
 * engine. The preview call stamps the UI language on the request and rejects a result whose
 * MaxRows is 1. Each script builder emits the destination, then the source and the start line. The
 * source is either online, with optional account, remote path and download clauses, or a quoted
 * local path. The shared import service then appends field clauses to the same token list.
 * AddSourceColumnEmail widens a preview table with one leading column holding the file's path.
 */
using System.IO;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;
public class ImportEmailService : IImportEmailService, IBaseService
{
    private static ImportEmailService _instance;
    private readonly IImportService _importServices;

    /// <summary>
    /// Created on the first read and reused afterwards.
    /// </summary>
    public static ImportEmailService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ImportEmailService();
            }

            return _instance;
        }
    }

    public async Task<ImportEmailResModel> GetDataPreview(ImportEmailReqModel param)
    {
        param.Language = AppSettingUtils.Language;
        COMMAND_TYPE_CPP apiName = COMMAND_TYPE_CPP.EMAIL_PREVIEW;
        var resEmailData = await APIUtils.ExecuteApi<ImportEmailResModel>(param, apiName);
        // Parsed as a long, so a missing or non-numeric MaxRows throws; a value of exactly 1
        // raises a service error with a fixed detail code.
        if (long.Parse(resEmailData.MaxRows) == 1)
        {
            throw new ServiceException(
                    new MIVENORResError()
                    {
                        Detail = "020020-043-2"
                    });
        }

        return resEmailData;
    }

    public string CreateImportEmailFileScript(ImportScriptModel importQueryModel)
    {
        var listQuery = new List<string>();
        listQuery.Add("IMPORT");
        listQuery.Add("EMAIL");

        listQuery.Add("TO");
        listQuery.Add($"\"{importQueryModel.SaveFilePath}\"");
        // FROM is emitted before the branch, so both online and local sources follow it directly.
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
            listQuery.Add($"\"{importQueryModel.ImportFilePath}\"");
        }

        listQuery.Add("STARTLINE");
        // The start line is written as given, including 0.
        listQuery.Add($"{importQueryModel.StartLineNumber}");

        _importServices.ScriptImportFieldQuery(importQueryModel, listQuery);

        return string.Join(" ", listQuery);
    }

    /// <summary>
    /// Same layout as the single-file script, except that the remote path uses FOLDER and a
    /// subfolder token and a quoted BASE file come before STARTLINE.
    /// </summary>
    public string CreateImportFolderEmailFileScript(ImportScriptModel importQueryModel)
    {
        var listQuery = new List<string>();
        listQuery.Add("IMPORT FOLDER EMAIL TO");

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

        listQuery.Add("STARTLINE");
        listQuery.Add($"{importQueryModel.StartLineNumber}");

        _importServices.ScriptImportFieldQuery(importQueryModel, listQuery);

        return string.Join(" ", listQuery);
    }

    /// <summary>
    /// Changes the preview in place. Row 0 gets a header, every later row gets the same path value,
    /// and the format and type lists gain a matching entry at index 0 so they stay aligned with the
    /// columns.
    /// </summary>
    public void AddSourceColumnEmail(ImportEmailResModel importEmailReqModel, string filePathSource, string folderSource)
    {
        // The Japanese header is used when the language setting is ja, and SOURCE_FILE otherwise.
        importEmailReqModel.Body[0].Insert(0, AppSettingUtils.Language == "ja" ? "ソースファイル名" : "SOURCE_FILE");
        string fullPath = Path.GetFullPath(filePathSource);
        // A trailing separator is forced so the prefix test respects folder boundaries: C:\in\
        // matches C:\in\a.eml but not C:\inbox\a.eml.
        string fullFolderSource = Path.GetFullPath(folderSource)
                                .TrimEnd(Path.DirectorySeparatorChar)
                                + Path.DirectorySeparatorChar;
        string fullProjectPath = Path.GetFullPath(AppSettingUtils.LastProjectInfo.Path)
                                .TrimEnd(Path.DirectorySeparatorChar)
                                + Path.DirectorySeparatorChar;
        string relativePath;

        // The source folder takes priority, then the project folder; otherwise only the file name
        // is kept. Example: folder C:\in and file C:\in\sub\m.eml give sub\m.eml. The comparison
        // ignores case.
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
        // Starts at 1 because row 0 holds the header.
        for (int i = 1; i < importEmailReqModel.Body.Count; i++)
        {
            importEmailReqModel.Body[i].Insert(0, relativePath);
        }

        // An empty format and the str type describe the new text column.
        importEmailReqModel.ListFormatColumn.Insert(0, "");
        importEmailReqModel.ListTypeColumn.Insert(0, "str");
    }
}
