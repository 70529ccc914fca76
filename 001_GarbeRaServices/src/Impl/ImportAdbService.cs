/*
 * Lists the tables in an Access database, previews one, and builds the IMPORT ACCESS command that
 * turns it into a project table. The list and preview calls stamp the current UI language on the
 * request and send it to the backend through APIUtils.ExecuteApi. The script builder assembles
 * quoted tokens for the source, either a local file or an online link. It then leaves the field
 * clauses to the shared import service and joins everything with spaces.
 */
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl;
public class ImportAdbService : IImportAdbService, IBaseService
{
    private static ImportAdbService _instance;
    private readonly IImportService _importServices;

    /// <summary>
    /// Created on the first read and reused afterwards.
    /// </summary>
    public static ImportAdbService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ImportAdbService();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Returns true with the table names on success; a null reply or a JSON null yields an empty
    /// list.
    /// </summary>
    public async Task<(bool, List<string>)> GetListOfTablesADB(ImportAdbReqModel param)
    {
        try
        {
            param.Language = AppSettingUtils.Language;
            var response = await APIUtils.ExecuteApi<string>(param, @COMMAND_TYPE_CPP.ADB_GET_LIST_TABLES);
            List<string> res = new List<string>();
            if (response != null)
            {
                res = JsonSerializer.Deserialize<List<string>>(response) ?? new List<string>();
            }

            return (true, res);
        }
        catch (ServiceException ex)
        {
            // Only the permission-denied error code becomes a false result with no tables; every
            // other service error is rethrown.
            if (ex.ErrorCode == "ADB.Permisstion_denied")
            {
                return (false, new List<string>());
            }

            throw;
        }
        catch (Exception) { throw; }
    }

    public async Task<ImportADBFileResModel> GetDataPreviewADBFile(ImportAdbReqModel model)
    {
        model.Language = AppSettingUtils.Language;
        var data = await APIUtils.ExecuteApi<ImportADBFileResModel>(model, @COMMAND_TYPE_CPP.ADB_PREVIEW);
        // TotalRows arrives as a string. A value below 2 raises a service error with a fixed
        // detail code, and a non-numeric value makes long.Parse throw.
        if (long.Parse(data.TotalRows) < 2)
        {
            throw new ServiceException(new MIVENORResError()
            {
                Detail = "020020-043"
            });
        }

        return data;
    }

    public string CreateImportAdbFileScript(ImportScriptModel importQueryModel)
    {
        var listQuery = new List<string>
        {
            "IMPORT ACCESS TO",
            $"\"{importQueryModel.SaveFilePath}\"",
        };

        // The password clause is emitted only when a password is set.
        if (!string.IsNullOrEmpty(importQueryModel.Password))
        {
            listQuery.Add("PASSWORD");
            listQuery.Add($"\"{importQueryModel.Password}\"");
        }

        // An online source names the drive type and link, plus the account, remote file and
        // download target when they are given; a local source names only the file.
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
        listQuery.Add($"\"{importQueryModel.TableName}\"");

        listQuery.Add("STARTLINE");
        // A start line of 0 is sent as 1, and any other value is passed through.
        listQuery.Add(importQueryModel.StartLineNumber == 0 ? "1" : $"{importQueryModel.StartLineNumber}");

        // Appends the field clauses to listQuery in place, so it must run after all fixed tokens
        // and before the join. Example with a local source before this call: IMPORT ACCESS TO
        // "out" FROM "C:\a.accdb" TABLE "T1" STARTLINE 1.
        _importServices.ScriptImportFieldQuery(importQueryModel, listQuery);

        return string.Join(" ", listQuery);
    }
}
