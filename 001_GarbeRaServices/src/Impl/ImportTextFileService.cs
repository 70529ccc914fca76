/*
 * Builds the delimited-text import commands and fetches text-file previews. GetDataInTextFile asks
 * the native API for a preview and rejects a file reporting one row. The two script builders
 * assemble space-joined token lists with target, source (local path or online link), encoding,
 * quote character, separator and start line, then have the import service append field clauses.
 * The folder variant also adds subfolder and base-file tokens and drops blank tokens.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public sealed class ImportTextFileService : IImportTextFileService, IBaseService
    {
        private static ImportTextFileService? _instance = null!;
        private readonly IImportService _importServices;

        private ImportTextFileService()
        {
        }

        /// <summary>
        /// Created lazily on first access and returned unchanged on every later access.
        /// </summary>
        public static ImportTextFileService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ImportTextFileService();
                }
                return _instance;
            }
        }

        public async Task<ImportTextFileResModel> GetDataInTextFile(ImportTextFileReqModel param)
        {
            param.Language = AppSettingUtils.Language;
            var result = await APIUtils.ExecuteApi<ImportTextFileResModel>(param, COMMAND_TYPE_CPP.CSV_PREVIEW);
            // MaxRows arrives as a string and is parsed as a long, so a null or non-numeric value
            // makes long.Parse throw. A count of exactly one raises a ServiceException with the
            // error detail code.
            if (long.Parse(result.MaxRows!) == 1)
            {
                throw new Exceptions.ServiceException(new MIVENORResError () { Detail = "020020-043" });
            }   
            return result;
        }

        public string CreateImportTextFileScript(ImportScriptModel importQueryModel)
        {
            // Example: IMPORT DELIMITED TO "out" FROM "in.csv" "utf-8" QUOTECHAR "'" SEPARATOR ","
            // STARTLINE 1, followed by any field clauses.
            List<string> query = new()
            {
                "IMPORT DELIMITED TO", "\"" + importQueryModel.SaveFilePath + "\"", "FROM",
            };

            // Online sources name the drive type in upper case, the link, the account and the
            // remote file path. DOWNLOAD and a local target are added only when IsDownloadOnline
            // is set.
            if (importQueryModel.IsImportOnline)
            {
                query.AddRange(new[]
                {
                    importQueryModel.TypeImportDrive!.ToUpper()??"", "LINK", "\"" + importQueryModel.URL + "\"", "ACCOUNT", "\"" + importQueryModel.Email + "\"",
                    "FILE", "\"" + importQueryModel.PathDownloadOnline + "\""
                });
                if (importQueryModel.IsDownloadOnline)
                {
                    query.Add("DOWNLOAD");
                    query.Add("\"" + importQueryModel.PathDownloadSave + "\"");
                }
            }
            else
            {
                query.Add("\"" + importQueryModel.ImportFilePath + "\"");
            }

            // A StartLineNumber of 0 is written as 1, so STARTLINE is never 0. Any other value
            // passes through unchanged.
            query.AddRange(new[]
            {
                "\"" + importQueryModel.Encode + "\"", "QUOTECHAR", "\"" + importQueryModel.Quotechar + "\"", "SEPARATOR", "\"" + importQueryModel.Delimited + "\"",
                "STARTLINE", $"{(importQueryModel.StartLineNumber == 0L ? 1L : importQueryModel.StartLineNumber)}"
            });

            // False for isRuleColumn means no RULE clauses. False for isIgnoreColumnIndexOne means
            // only index 0 is skipped under KeepSourceColumn.
            _importServices.ScriptImportFieldQuery(importQueryModel, query, false, false);
            return string.Join(" ", query);
        }

        public string CreatImportTextFileFolderScript(ImportScriptModel importQueryModel)
        {
            List<string> query = new()
            {
                "IMPORT FOLDER TYPE DELIMITED TO", "\"" + importQueryModel.SaveFilePath + "\"", "FROM",
            };

            if (importQueryModel.IsImportOnline)
            {
                query.AddRange(new[]
                {
                    importQueryModel.TypeImportDrive!.ToUpper()??"", "LINK", "\"" + importQueryModel.URL + "\"", "ACCOUNT", "\"" + importQueryModel.Email + "\"",
                    "FOLDER", "\"" + importQueryModel.PathDownloadOnline + "\""
                });
                if (importQueryModel.IsDownloadOnline)
                {
                    query.Add("DOWNLOAD");
                    query.Add("\"" + importQueryModel.PathDownloadSave + "\"");
                }
            }
            else
            {
                query.Add("\"" + importQueryModel.ImportFilePath + "\"");
            }

            query.AddRange(new[]
            {
                importQueryModel.SubFolder??"", "BASE", "\"" + importQueryModel.BaseFile + "\"",
                "\"" + importQueryModel.Encode + "\"", "QUOTECHAR", "\"" + importQueryModel.Quotechar + "\"", "SEPARATOR", "\"" + importQueryModel.Delimited + "\"",
                "STARTLINE", $"{(importQueryModel.StartLineNumber == 0L ? 1L : importQueryModel.StartLineNumber)}"
            });

            _importServices.ScriptImportFieldQuery(importQueryModel, query, false, false);
            // Only whitespace or empty tokens are removed. Quoted tokens such as an empty BASE
            // value still contain quote characters, so they stay.
            query.RemoveAll(string.IsNullOrWhiteSpace);
            return string.Join(" ", query);
        }
    }
}
