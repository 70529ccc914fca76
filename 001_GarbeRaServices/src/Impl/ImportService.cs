/*
 * Builds and runs import scripts for spreadsheet, XML, Access-database, email and delimited-text
 * sources, and stores the imported table's schema in the project database. GetTypeOfFileImport
 * turns a file extension into a source type. ImportFile and ImportFolder pass that type to a
 * per-format script builder, run the command through the script service, and deserialize its JSON
 * reply into an ImportExecResModel. The text and XML builders call back into
 * ScriptImportFieldQuery to append their field clauses. After parsing, CreateDataSchemaTable
 * deletes the table by name and saves a new Table record with its schema, and RemoveFileTemporary
 * deletes the table object's file.
 */
using Microsoft.Data.Sqlite;
using System.Data.Common;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public class ImportService : IImportService, IBaseService
    {
        private static ImportService? _instance = null!;
        private readonly IScriptService _scriptService;
        private readonly ITableService _tableService;
        private readonly IImportExcelService _importExcelService;
        private readonly IImportTextFileService _importTextFileService;
        private readonly IEventBusService _eventBusService;
        private readonly IImportXmlService _importXmlService;
        private readonly IImportAdbService _importAdbService;
        private readonly IImportEmailService _importEmailService;
        /// <summary>
        /// Static with a count of one, so GetDataColumnAfterChangeFormat and
        /// GetDataTableAfterChangeFormat share it. At most one format request of either kind runs
        /// at a time in the process, and the rest wait in turn.
        /// </summary>
        private static SemaphoreSlim semaphore = new(1, 1);

        private ImportService()
        {
        }

        /// <summary>
        /// Created lazily on first access and returned unchanged on every later access.
        /// </summary>
        public static ImportService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ImportService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Create Data Schema Table
        /// </summary>
        /// <param name="exec"></param>
        /// <returns></returns>
        public async Task CreateDataSchemaTable(ImportExecResModel exec)
        {
            // The table is deleted by name before the context opens, outside the try block. If
            // this call throws, no record is added.
            await _tableService.DeleteTable(exec.ParsedModel.Table.Name!);

            AppDbContext appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            try
            {
                // Each parsed schema is copied into a new Schema entity. Index is the schema's
                // position in the parsed list, so column order is kept. Double quotes are removed
                // from ScriptName and DisplayName; for example, "Price" becomes Price.
                Schema[] schemas = exec.ParsedModel.Table.Schemas.Select((x, i) => new Schema
                {
                    ScriptName = x.ScriptName?.Replace(@"""", string.Empty),
                    SqlName = x.SqlName,
                    Type = x.Type,
                    TypeOrigin = x.TypeOrigin,
                    Category = x.Category,
                    DisplayName = x.DisplayName?.Replace(@"""", string.Empty),
                    DecimalPointDigits = x.DecimalPointDigits,
                    DisplayFormat = x.DisplayFormat,
                    DisplayFormatOrigin = x.DisplayFormatOrigin,
                    IfStmt = x.IfStmt,
                    Index = i,
                    DefaultValueType = x.DefaultValueType,
                    DefaultValue = x.DefaultValue,
                    IsComputed = x.IsComputed
                }).ToArray();

                Table table = new Table
                {
                    Name = exec.ParsedModel.Table.Name,
                    FileFullPath = exec.ParsedModel.TableObject.FileFullPath,
                    Schemas = schemas,
                    KeepTitle = exec.ParsedModel.KeepTitle
                };

                // Stores the path relative to the 04_table folder beside the project file. With
                // project C:\p\proj.x, the folder is C:\p\04_table, and C:\p\04_table\a\t.dat
                // becomes a\t.dat. Replace removes every occurrence and matches only a backslash
                // separator.
                string tableFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table");
                table.FileFullPath = table.FileFullPath.Replace(tableFolder + @"\", "");
                await appContext.AddAsync(table);
                await appContext.SaveChangesAsync();
            }
            finally
            {
                // Disposed in finally, so the context is released even when AddAsync or
                // SaveChangesAsync throws.
                if (appContext != null)
                    appContext.Dispose();
            }
        }

        /// <summary>
        /// get data column after change format
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<ImportResFormatColumnModel> GetDataColumnAfterChangeFormat(ImportReqFormatColumnModel model)
        {

            await semaphore.WaitAsync(); // Wait for the semaphore to be available

            try
            {
                // The current UI language is copied onto the request before each call, so the
                // caller's value is overwritten.
                model.Language = AppSettingUtils.Language;
                return await APIUtils.ExecuteApi<ImportResFormatColumnModel>(model, COMMAND_TYPE_CPP.FORMAT_COLUMN);
            }
            finally
            {
                semaphore.Release(); // Release the semaphore when done
            }
        }

        public async Task<ImportResFormatColumnModel> GetDataTableAfterChangeFormat(ImportReqFormatTableModel model)
        {

            await semaphore.WaitAsync(); // Wait for the semaphore to be available

            try
            {
                model.Language = AppSettingUtils.Language;
                return await APIUtils.ExecuteApi<ImportResFormatColumnModel>(model, COMMAND_TYPE_CPP.FORMAT_TABLE);
            }
            finally
            {
                semaphore.Release(); // Release the semaphore when done
            }
        }

        public TypeOfFileImport GetTypeOfFileImport(string filePath)
        {
            // The extension is lowercased first, so ".XLSX" and ".xlsx" both map to EXCEL.
            var extension = Path.GetExtension(filePath).ToLower();
            if (extension.Equals(".xlsx") ||
                extension.Equals(".xlsm") ||
                extension.Equals(".xls"))
            {
                return TypeOfFileImport.EXCEL;
            }
            else if (extension.Equals(".xml"))
            {
                return TypeOfFileImport.XML;
            }
            else if (extension.Equals(".mdb") ||
                    extension.Equals(".mde") ||
                    extension.Equals(".accdb") ||
                    extension.Equals(".accde"))
            {
                return TypeOfFileImport.ADB;
            }
            else if (extension.Equals(".msg") ||
                     extension.Equals(".pst") ||
                     extension.Equals(".ost"))
            {
                return TypeOfFileImport.EMAIL;
            }
            else
            {
                // Any other extension falls back to CSV, including ".csv", ".txt" and a path with
                // no extension.
                return TypeOfFileImport.CSV;
            }
        }

        public async Task<ImportExecResModel> ImportFile(ImportScriptModel importScriptModel, TypeOfFileImport typeOfFileImport, CallbackDelegate? callbackExecute)
        {
            string importCommand = string.Empty;

            // Picks the script builder for the source type. The final else uses the text-file
            // builder too, so an unlisted enum value is imported as delimited text.
            if (typeOfFileImport == TypeOfFileImport.EXCEL)
            {
                importCommand = _importExcelService.CreateImportExcelScript(importScriptModel);
            }
            else if (typeOfFileImport == TypeOfFileImport.XML)
            {
                importCommand = _importXmlService.CreateImportXmlFileScript(importScriptModel);
            }
            else if (typeOfFileImport == TypeOfFileImport.CSV)
            {
                importCommand = _importTextFileService.CreateImportTextFileScript(importScriptModel);
            }
            else if (typeOfFileImport == TypeOfFileImport.EMAIL)
            {
                importCommand = _importEmailService.CreateImportEmailFileScript(importScriptModel);
            }
            else if (typeOfFileImport == TypeOfFileImport.ADB)
            {
                importCommand = _importAdbService.CreateImportAdbFileScript(importScriptModel);
            }
            else
            {
                importCommand = _importTextFileService.CreateImportTextFileScript(importScriptModel);
            }

            // AllHeaderColumn and IsMore65ChanracterFieldName are passed through from the import
            // model. ProjectPath comes from the last opened project, not from the model.
            var executeScriptModel = new ExecuteScriptReqModel
            {
                Command = importCommand,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                AllHeaderColumn = importScriptModel.AllHeaderColumn,
                IsMore65ChanracterFieldName = importScriptModel.IsMore65ChanracterFieldName
            };
            var result = await _scriptService.ExecuteScript(executeScriptModel, callbackExecute);
            // The script service returns JSON text, which is deserialized into the result model.
            // The null-forgiving operator means a JSON "null" reply comes back as null without an
            // error.
            return System.Text.Json.JsonSerializer.Deserialize<ImportExecResModel>(result)!;
        }

        public async Task<ImportExecResModel> ImportFolder(ImportScriptModel importScriptModel, TypeOfFileImport typeOfFileImport, CallbackDelegate? callbackExecute)
        {
            string importCommand = string.Empty;

            // Only EXCEL and CSV have their own folder builders.
            if (typeOfFileImport == TypeOfFileImport.EXCEL)
            {
                importCommand = _importExcelService.CreatImportExcelFolderScript(importScriptModel);
            }
            else if (typeOfFileImport == TypeOfFileImport.CSV)
            {
                importCommand = _importTextFileService.CreatImportTextFileFolderScript(importScriptModel);
            }
            else
            {
                // Every other type, including XML and ADB, gets the email folder script.
                importCommand = _importEmailService.CreateImportFolderEmailFileScript(importScriptModel);
            }

            var executeScriptModel = new ExecuteScriptReqModel
            {
                Command = importCommand,
                ProjectPath = AppSettingUtils.LastProjectInfo.Path,
                AllHeaderColumn = importScriptModel.AllHeaderColumn,
                IsMore65ChanracterFieldName = importScriptModel.IsMore65ChanracterFieldName
            };

            var result = await _scriptService.ExecuteScript(executeScriptModel, callbackExecute);
            return System.Text.Json.JsonSerializer.Deserialize<ImportExecResModel>(result)!;
        }

        public void RemoveFileTemporary(ParsedScriptImport model)
        {
            try
            {
                // Deletion is attempted only if at least one .hdf5 file exists anywhere under the
                // file's directory, or the file itself exists. If the directory is missing,
                // GetFiles throws DirectoryNotFoundException.
                if (Directory.GetFiles(Path.GetDirectoryName(model.TableObject.FileFullPath)!, "*.hdf5", SearchOption.AllDirectories).Length != 0
                   || File.Exists(model.TableObject.FileFullPath))
                {
                    // Retries until the delete succeeds or the file is gone. Each failure waits
                    // briefly before retrying, and after the last attempt the file is left in place.
                    int attempts = 0;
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
                            // Ten failed deletes end the loop, with nine 100 ms sleeps between
                            // them, so the method waits about 0.9 s in total before giving up
                            // without throwing.
                            if (++attempts >= 10) break;
                            Thread.Sleep(100);
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (Exception)
            {
                // Other exceptions propagate unchanged. A missing directory is swallowed by the
                // empty handler above, and the method returns silently.
                throw;
            }
        }

        public void ScriptImportFieldQuery(ImportScriptModel importQueryModel, List<string> query, bool isRuleColumn, bool isIgnoreColumnIndexOne)
        {
            // True when any field has a new name that differs from the source name, ignoring case.
            // Such a change rules out the ALLFIELDS shortcut, because each rename needs its own AS
            // clause.
            bool hasDifferentFieldNames = importQueryModel.ListFieldInfor.Any(f => !string.Equals(f.FieldName, f.FieldNameNew, StringComparison.OrdinalIgnoreCase));
            // True when any float field has decimal digits. This also rules out the shortcut,
            // because DEC must be emitted per field.
            bool hasDecimalValue = importQueryModel.ListFieldInfor.Any(f => f.FieldType == "F" && f.DecimalPointDigit > 0);

            if (importQueryModel.KeepSourceColumn)
            {
                query.Add("KEEPSOURCECOLUMN");
            }

            if (importQueryModel.KeepTitle)
            {
                query.Add("KEEPTITLE");
            }

            if (importQueryModel.AllChar)
            {
                query.Add("ALLCHAR");
            }

            // ALLFIELDS replaces the per-field list only when all four conditions hold. The field
            // count must equal the number of distinct indices in IgnoreIndexField. With three
            // fields, {0,1,2} qualifies, but {0,0,2} has only two distinct indices and falls
            // through to the loop.
            if (importQueryModel.AllChar && importQueryModel.ListFieldInfor.Count == (new HashSet<int>(importQueryModel.IgnoreIndexField)).Count && !hasDifferentFieldNames && !hasDecimalValue)
            {
                query.Add("ALLFIELDS");
            }
            else
            {
                for (int i = 0; i < importQueryModel.ListFieldInfor.Count; i++)
                {
                    if (importQueryModel.IgnoreIndexField.Contains(i))
                    {
                        // With KeepSourceColumn set, index 0 is skipped, and so is index 1 when
                        // isIgnoreColumnIndexOne is true, so no FIELD clause is written for them.
                        if (importQueryModel.KeepSourceColumn && (i == 0 || (isIgnoreColumnIndexOne && i == 1)))
                            continue;
                        var field = importQueryModel.ListFieldInfor[i];
                        // AllChar forces every emitted field to type C. As a result, the DEC and
                        // PIC clauses below are never added in that mode.
                        var fieldType = importQueryModel.AllChar ? "C" : field.FieldType;
                        query.Add("FIELD");
                        query.Add("[" + field.FieldName + "]");
                        query.Add(fieldType);
                        // A float field with DecimalPointDigit 2, display format #,##0.00 and new
                        // name Amount, taken from Amt, yields: FIELD [Amt] F DEC 2 PIC "#,##0.00"
                        // AS [Amount].
                        if (fieldType == "F")
                        {
                            if (field.DecimalPointDigit > 0)
                            {
                                query.Add("DEC");
                                query.Add($"{field.DecimalPointDigit}");
                            }
                        }
                        if (!string.IsNullOrEmpty(field.DisplayFormat) && fieldType != "C")
                        {
                            query.Add("PIC");
                            query.Add("\"" + field.DisplayFormat + "\"");
                        }
                        // The rename check ignores case, so a name that changes only in letter
                        // case gets no AS clause.
                        if (!string.Equals(field.FieldName, field.FieldNameNew, StringComparison.OrdinalIgnoreCase))
                        {
                            query.Add("AS");
                            query.Add("[" + field.FieldNameNew + "]");
                        }
                        if (isRuleColumn)
                        {
                            query.Add("RULE");
                            // The rule is looked up by field position i, so list_rule_column needs
                            // an entry for every index that reaches this line.
                            query.Add("\"" + importQueryModel.list_rule_column[i] + "\"");
                        }
                    }
                }
            }
        }

        public (List<string>, Dictionary<string, string>, List<string>, List<string>, List<int>) GetFieldInfor(List<Fields> fields)
        {
            // fields
            List<string> list_field = new();
            // Keyed by field name. Empty names are skipped, and a repeated name keeps the alias of
            // its last occurrence.
            Dictionary<string, string> list_field_name = new();
            List<string> list_format_type = new();
            List<string> list_separator_type = new();
            List<int> list_decimal = new();

            // The four lists get one entry per field in input order, so index i in each of them
            // describes fields[i]. The dictionary may be shorter.
            foreach (var field in fields)
            {
                list_field.Add(field.Name);
                if (!string.IsNullOrEmpty(field.Name))
                {
                    list_field_name[field.Name] = field.NameAlias!;
                }
                list_decimal.Add(field.Decimal);
                // Maps type codes to storage type names: C is str, N is int64, F is float64, D is
                // datetime, and any other code is str. Separator flags are kept only for N, F and
                // D; C and unknown codes get an empty string.
                switch (field.Type)
                {
                    case "C":
                        list_format_type.Add("str");
                        list_separator_type.Add(string.Empty);
                        break;
                    case "N":
                        list_format_type.Add("int64");
                        list_separator_type.Add(field.IsSeparator!);
                        break;
                    case "F":
                        list_format_type.Add("float64");
                        list_separator_type.Add(field.IsSeparator!);
                        break;
                    case "D":
                        list_format_type.Add("datetime");
                        list_separator_type.Add(field.IsSeparator!);
                        break;
                    default:
                        list_format_type.Add("str");
                        list_separator_type.Add(string.Empty);
                        break;
                }
            }

            return (list_field, list_field_name, list_format_type, list_separator_type, list_decimal);
        }
    }
}
