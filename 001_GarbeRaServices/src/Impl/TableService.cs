using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Linq.Expressions;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using static GarbeRa.Services.Utils.NoLogCommandHelper;

namespace GarbeRa.Services.Impl
{
    public class TableService : ITableService, IBaseService
    {
        private static TableService _instance;
        private readonly ILogService _logService;
        private readonly IScriptService _scriptService;
        private readonly IOpenService _openService;
        private readonly IEventBusService _eventBusService;

        public static TableService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TableService();
                }
                return _instance;
            }
        }
        private TableService()
        {
            //do nothing
        }
        #region GetTableData
        public async Task<ListTableResModel> GetTableData(TableReqModel model)
        {
            Log? log = null;
            try
            {
                if (!string.IsNullOrEmpty(model.FilterCondition))
                {
                    await SetFilterHistories(model.Table?.Id, model.FilterCondition, model.PathTable);
                }
                // The OPEN text logged for history is prefixed with "<reference project>:" when
                // the primary table lives in a reference project, so replaying the log reopens the
                // same source.
                var commandBody = AppSettingUtils.IsReferencePrimaryTable ? $"OPEN \"{AppSettingUtils.ReferenceProjectNamePrimaryTable}:{Path.GetFileNameWithoutExtension(Path.GetFileName(model.PathTable))}\"" : $"OPEN \"{Path.GetFileNameWithoutExtension(Path.GetFileName(model.PathTable))}\"";
                log = new Log
                {
                    Body = commandBody,
                    Command = "OPEN",
                    AppStartTime = AppSettingUtils.AppStartTime,
                    SourceTable = model.PathTable,
                    CommandOptions = JsonSerializer.Serialize(new BaseParsedScript
                    {
                        Command = "OPEN",
                        TableName = Path.GetFileNameWithoutExtension(Path.GetFileName(model.PathTable)),
                        SourceTable = model.PathTable,
                        IsReferenceTable = AppSettingUtils.IsReferencePrimaryTable,
                        ReferenceProjectName = AppSettingUtils.ReferenceProjectNamePrimaryTable
                    })
                };
                var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table");
                // Only plain opens are logged; an open that carries SchemaDefines is part of a
                // DEFINE FIELD flow and writes no history. The same condition guards every
                // UpdateLog below so a log is only updated if it was created.
                if (model.SchemaDefines == null || model.SchemaDefines.Count == 0)
                {
                    // Save history log except define field
                    if (model.IsSaveLog)
                    {
                        await _logService.CreateLog(log);
                    }
                }
                using (await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    Table? table;
                    if (model.TableSourceInfo != null)
                    {
                        if (model.TableSourceInfo.IsReferenceTable)
                        {
                            table = await GetTableReference(model.PathTable, model.TableSourceInfo.ProjectName);
                        }
                        else
                        {
                            table = await GetTableMainProject(model.PathTable);
                            if (table != null)
                            {
                                table.FileFullPath = Path.Combine(tableForderPathProject, table.FileFullPath);
                            }
                        }
                    }
                    else
                    {
                        if (AppSettingUtils.IsReferencePrimaryTable)
                        {
                            table = await GetTableReferenceAsync(model.PathTable);
                        }
                        else
                        {
                            table = await GetTableByTableName(Path.GetFileNameWithoutExtension(model.PathTable));
                            if (table != null)
                            {
                                // Main-project rows store FileFullPath relative to the "04_table"
                                // folder next to the project database; it is made absolute here
                                // before the engine receives it.
                                table.FileFullPath = Path.Combine(tableForderPathProject, table.FileFullPath);
                            }
                        }
                    }
                    // StatusDetail is set before throwing so the ServiceException handler below
                    // writes this error code into the history log.
                    if (table == null)
                    {
                        log.StatusDetail = "020020-024";
                        log.StatusParam = JsonSerializer.Serialize(Path.GetFileNameWithoutExtension(Path.GetFileName(model.PathTable)));
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = log.StatusDetail,
                            ErrorParam = new List<string>()
                                {
                                     Path.GetFileNameWithoutExtension(Path.GetFileName(model.PathTable))
                                }
                        });
                    }

                    model.Table = table;
                    model.PathProject = AppSettingUtils.LastProjectInfo.Path;
                    if (model.SchemaDefines != null && model.SchemaDefines.Count > 0)
                    {
                        // Caller-supplied schemas replace the stored ones for this call only; the
                        // table is loaded without tracking, so nothing is saved back.
                        model.Table.Schemas = model.SchemaDefines;
                    }
                    if (model.Sorts?.Count() > 0)
                    {
                        // The engine expects sorts as a list of single-item lists; each sort key
                        // becomes its own one-element group, in the original order.
                        model.Sorts_v2 = new List<List<sorts_model_v2>>();
                        foreach (var sortBy in model.Sorts)
                        {
                            List<sorts_model_v2> item = new List<sorts_model_v2>();
                            item.Add(new sorts_model_v2()
                            {
                                Key = sortBy.Key,
                                Value = sortBy.Value
                            });
                            model!.Sorts_v2.Add(item);
                        }
                    }
                    else
                    {
                        model.Sorts_v2?.Clear();
                    }
                    model.LanguageSetting = AppSettingUtils.Language;
                    var data = await APIUtils.ExecuteApi<ListTableResModel>(model, Constants.COMMAND_TYPE_CPP.OPEN_TABLE);
                    // Only an open of the primary table (no TableSourceInfo) updates the global
                    // reference-table settings; opening a secondary source leaves them as they
                    // were.
                    if (data?.TableObj != null && model.TableSourceInfo == null)
                    {
                        AppSettingUtils.IsReferencePrimaryTable = data.TableObj.IsReferenceTable;
                        AppSettingUtils.ReferenceProjectNamePrimaryTable = data.TableObj.ReferenceProjectName;
                    }
                    log.Status = true;
                    log.StatusDetail = Convert.ToString(data.Count);
                    log.RecordNum = data.Count.ToString();
                    var lsOut = new List<List<string>>();
                    lsOut.Add(new List<string>(data.DisplayColumns));
                    foreach (var row in data.Body)
                    {
                        lsOut.Add(new List<string>(row));
                    }
                    //if OPEN command for updated table
                    if (model.IsSaveLog)
                    {
                        // Save history log except define field
                        if (model.SchemaDefines == null || model.SchemaDefines.Count == 0)
                        {
                            await _logService.UpdateLog(log);
                            _eventBusService.PostEvent(null, "HandleRefreshLog");
                        }
                    }
                    if (data.TableObj != null)
                    {
                        // Freeze and scroll positions come from the database, not the engine, so
                        // the grid restores the last saved view.
                        data.TableObj.FreezeRowIndex = table.FreezeRowIndex;
                        data.TableObj.FreezeColumnIndex = table.FreezeColumnIndex;
                        data.TableObj.FirstDisplayedColumnIndex = table.FirstDisplayedColumnIndex;
                        data.TableObj.FirstDisplayedRowIndex = table.FirstDisplayedRowIndex;
                    }
                    return data;
                }
            }
            catch (ServiceException se)
            {
                //if OPEN command for updated table
                if (model.IsSaveLog)
                {
                    // Save history log except define field
                    if (model.SchemaDefines == null || model.SchemaDefines.Count == 0)
                    {
                        log.StatusDetail = se.GetMessage();
                        await _logService.UpdateLog(log);
                        _eventBusService.PostEvent(null, "HandleRefreshLog");
                    }
                }
                // Rethrowing with "throw se" resets the stack trace to this line.
                throw se;
            }
            catch (Exception ex)
            {
                //if OPEN command for updated table
                if (model.IsSaveLog)
                {
                    // Save history log except define field
                    if (model.SchemaDefines == null || model.SchemaDefines.Count == 0)
                    {
                        log.StatusDetail = ex.Message;
                        await _logService.UpdateLog(log);
                        _eventBusService.PostEvent(null, "HandleRefreshLog");
                    }
                }
                throw;
            }
        }
        #endregion

        public async Task<Table?> GetTableByPath(string path)
        {
            string projectPath = AppSettingUtils.LastProjectPath;
            string fileName = Path.GetFileNameWithoutExtension(path);

            using (var appContext = await AppDbContext.GetDBContext(projectPath))
            {
                // Its callers read the table's schemas (the forms, the table view).
                return await appContext.Tables.AsNoTracking().Include(t => t.Schemas).FirstOrDefaultAsync(t => t.Name.Equals(fileName));
            }
        }

        public async Task<Table?> GetTableMainProject(string path)
        {
            string projectPath = AppSettingUtils.LastProjectPath;
            string fileName = Path.GetFileNameWithoutExtension(path);

            using (var appContext = await AppDbContext.GetDBContext(projectPath))
            {
                // Excludes reference-table rows so a reference table sharing the name does not
                // shadow the main-project table.
                // IsReferenceTable is not mapped: the rows are filtered after they are read.
                // Its callers read the table's schemas (the table view's column widths, the engine's OPEN).
                return (await appContext.Tables.AsNoTracking().Include(t => t.Schemas).ThenInclude(s => s.Computeds).ToListAsync()).FirstOrDefault(t => t.IsReferenceTable == false && t.Name.Equals(fileName));
            }
        }

        public async Task<Table?> GetTableReference(string tablePath, string projectPath)
        {
            string fileName = Path.GetFileNameWithoutExtension(tablePath);

            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // Reference projects are looked up by name in the current project database, then
                // their own database at MivenorPath is opened to find the table; null if the project
                // name is unknown.
                var referenceProject = await appContext.ReferenceProjects.FirstOrDefaultAsync(p => p.ProjectName == projectPath);
                if (referenceProject != null)
                {
                    using (var appContextReference = await AppDbContext.GetDBReferenceContext(referenceProject.MivenorPath))
                    {
                        return await appContextReference!.Tables.AsNoTracking().Include(t => t.Schemas).ThenInclude(s => s.Computeds).FirstOrDefaultAsync(t => t.Name.Equals(fileName));
                    }
                }
            }
            return null;
        }

        public async Task<Table?> GetTableMainByNameCaseInsensitive(string tableName)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // Lower-cases both sides so "Sales" and "SALES" match; only main-project rows are
                // considered.
                // IsReferenceTable is not mapped: the rows are filtered after they are read.
                return (await appContext.Tables.AsNoTracking().ToListAsync()).FirstOrDefault(t =>
                    t.IsReferenceTable == false
                    && t.Name.ToLower().Equals(tableName.ToLower()));
            }
        }

        public async Task<Table?> GetTableByTableName(string tableName)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                return await appContext.Tables.AsNoTracking().FirstOrDefaultAsync(t => t.Name.Equals(tableName));
            }
        }
        //Handle command DEFINE FIELD
        #region Define Field
        public async Task<DefineExecResModel> CreateNewField(CreateNewFieldModel model, CallbackDelegate callbackExecute, bool isIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false)
        {
            // Send the command to C++ API
            string queryOpenTable = _openService.CreateOpenQuery(model.PathTable) + "\n";
            string queryDefineField = CreateDefineFieldQuery(model);
            // The engine gets an OPEN of the target table followed by the DEFINE FIELD text, so
            // the field is defined against that table regardless of which table is currently open.
            return JsonSerializer.Deserialize<DefineExecResModel>(await _scriptService.ExecuteScript(new ExecuteScriptReqModel
            {
                Command = queryOpenTable + queryDefineField,
                IndexAddNewField = model.IndexColumnInsert,
                IsEditColumn = model.IsEditColumn,
                IsUpdateFieldToSaveLog = IsUpdateFieldToSaveLog,
                IsScript = false
            }, callbackExecute, 0, false, null, isIgnoreCommand))!;
        }

        //Create a new field from a call other than the %define command, e.g. calculated field configuration window
        public async Task CreateSchema(Schema model)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                await appContext.Schemas.AddAsync(model);

                await appContext.SaveChangesAsync();
            }
        }

        public async Task<Schema?> CheckAddNewColumn(int tableId, int indexColumn)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // Returns the schema already at this column position, or null when the index is
                // free.
                return await appContext.Schemas.Where(s => s.TableId == tableId && s.Index == indexColumn).FirstOrDefaultAsync();
            }
        }

        //Create a new field(schema) from callback of other action which has modified table, e.g: DeleteField, RenameField, DefineField
        public async Task UpdateSchemas(List<Schema> models, CallbackDelegate? callbackExecute = null, bool isIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false)
        {
            // Check update computed field first
            await CheckDependentColumn(models);
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var ids = models.Select(x => x.Id).ToList();

                // Get all the data inside the Schemas
                var schemas = await appContext.Schemas.Where(item => ids.Contains(item.Id)).Include(t => t.Computeds).ToListAsync();

                // All models are assumed to belong to the table of the first model; an empty list
                // throws here.
                var table = await appContext.Tables.FirstOrDefaultAsync(item => item.Id == models[0].TableId);
                var changeDefineFieldName = new List<CreateNewFieldModel>();
                // Check update computed field
                foreach (var schema in schemas)
                {
                    foreach (var schemasUpdate in models)
                    {
                        // A computed field whose display name changes cannot be edited in place:
                        // it is deleted and redefined below. The break keeps at most one recreate
                        // per stored schema.
                        if (schema.Id == schemasUpdate.Id && schema.IsComputed && schemasUpdate.IsComputed && schema.DisplayName != schemasUpdate.DisplayName)
                        {
                            var model = new CreateNewFieldModel
                            {
                                InitValue = schemasUpdate.DefaultValue,
                                IsEditColumn = true,
                                IndexColumnInsert = schemasUpdate.Index,
                                Conditions = schemasUpdate.Computeds?.ToList(),
                                DataType = schemasUpdate.Category,
                                Format = schemasUpdate.DisplayFormat,
                                FieldName = schemasUpdate.DisplayName,
                                SqlName = schemasUpdate.SqlName,
                                PathTable = table.FileFullPath
                            };
                            if (model.DataType == "F")
                            {
                                model.DecimalDigits = schemasUpdate.DecimalPointDigits;
                            }
                            changeDefineFieldName.Add(model);
                            break;
                        }
                    }
                }
                // After the update process is complete, proceed with the creation process.
                if (changeDefineFieldName.Count > 0)
                {
                    foreach (var schema in changeDefineFieldName)
                    {
                        // Only the last command in the batch passes isIgnoreCommand as true, so
                        // intermediate deletes and recreates are handled differently by the script
                        // service from the final one.
                        var isLastCommand = schema == changeDefineFieldName.Last();
                        // Delete check_list
                        await DeleteVituralSchemas(new DeleteFieldModel
                        {
                            TargetDeleteField = schemas.Where(s => s.SqlName == schema.SqlName).FirstOrDefault()!,
                            IsConfirm = true,
                            TargetTable = table
                        }, table.Id, true, isLastCommand, true);
                        // Recreate check_list
                        await CreateNewField(schema, null, isLastCommand, true);
                    }
                }
                if (models.Count > 0)
                {
                    foreach (var schema in models)
                    {
                        // Fields already recreated by the delete-and-define pass are skipped so
                        // they are not defined twice.
                        if (changeDefineFieldName.Count > 0 && changeDefineFieldName.Where(n => n.SqlName == schema.SqlName).FirstOrDefault() != null)
                        {

                        }
                        else
                        {
                            var isLastCommand = schema == models.Last();
                            var model = new CreateNewFieldModel
                            {
                                InitValue = schema.DefaultValue,
                                IsEditColumn = true,
                                IndexColumnInsert = schema.Index,
                                Conditions = schema.Computeds?.ToList(),
                                DataType = schema.Category,
                                Format = schema.DisplayFormat,
                                FieldName = schema.DisplayName,
                                SqlName = schema.SqlName,
                                PathTable = table.FileFullPath
                            };
                            if (model.DataType == "F")
                            {
                                model.DecimalDigits = schema.DecimalPointDigits;
                            }
                            await CreateNewField(model, null, isLastCommand, true);
                        }
                    }

                }
                foreach (var item in schemas)
                {
                    // Old computed rows are removed before the new collection is assigned, so
                    // conditions are replaced rather than appended.
                    if (item.Computeds!.Any())
                    {
                        appContext.RemoveRange(item.Computeds!);
                        appContext.SaveChanges();
                    }
                    var existingDefatutSchemas = models.FirstOrDefault(x => x.Id == item.Id);
                    if (existingDefatutSchemas != null)
                    {
                        item.DisplayName = existingDefatutSchemas.DisplayName;
                        item.ScriptName = existingDefatutSchemas.ScriptName;
                        item.DisplayFormat = existingDefatutSchemas.DisplayFormat;
                        item.DefaultValue = existingDefatutSchemas.DefaultValue;
                        item.Computeds = existingDefatutSchemas.Computeds;
                        item.Category = existingDefatutSchemas.Category;
                        item.Index = existingDefatutSchemas.Index;
                        item.Type = existingDefatutSchemas.Type;
                        item.DecimalPointDigits = existingDefatutSchemas.DecimalPointDigits;
                    }

                }
                appContext.UpdateRange(schemas);
                appContext.SaveChanges();

                // Sorted in memory after loading; indices are then renumbered 0..n-1 to close gaps
                // left by deletes or moved fields. Example: indices 0,2,5 become 0,1,2.
                var allSchemas = (await appContext.Schemas.Where(item => item.TableId == models[0].TableId).ToListAsync()).OrderBy(s => s.Index).ToList();
                // Update index schema
                for (int i = 0; i < allSchemas.Count; i++)
                {
                    if (allSchemas[i].Index != i)
                    {
                        allSchemas[i].Index = i;
                        appContext.Update(allSchemas[i]);
                        appContext.SaveChanges();
                    }
                }
            }

        }

        public async Task RenameField(List<Schema> models, CallbackDelegate callbackExecute, bool isIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // Rename pairs are built by matching ids against the stored names; models whose
                // display name is unchanged produce no RENAME.
                var listSchemas = appContext.Schemas.AsNoTracking().Where(s => s.TableId == models[0].TableId).Include(s => s.Computeds).ToList();

                var table = await appContext.Tables.FirstOrDefaultAsync(item => item.Id == models[0].TableId);
                var oldField = new List<string>();
                var newField = new List<string>();
                foreach (var schema in listSchemas)
                {
                    foreach (var schemasUpdate in models)
                    {
                        if (schema.Id == schemasUpdate.Id && schema.DisplayName != schemasUpdate.DisplayName)
                        {
                            oldField.Add(schema.DisplayName);
                            newField.Add(schemasUpdate.DisplayName);
                        }
                    }
                }
                var renameFields = new List<RenameFieldModel>();
                for (int i = 0; i < oldField.Count; i++)
                {
                    renameFields.Add(new RenameFieldModel
                    {
                        OldName = oldField[i],
                        NewName = newField[i]
                    });
                }
                //open table
                string queryOpenTable = _openService.CreateOpenQuery(table?.FileFullPath) + "\n";
                //rename field
                string queryRenameField = CreateRenameFieldQuery(renameFields);
                await _scriptService.ExecuteScript(new ExecuteScriptReqModel { Command = queryOpenTable + queryRenameField, IsEditColumn = true, IsUpdateFieldToSaveLog = IsUpdateFieldToSaveLog }, callbackExecute, 0, false, null, isIgnoreCommand);
            }
        }

        public async Task HandleDefineField(DefineExecResModel model)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // The table id is taken from the first schema returned by the engine; all returned
                // schemas are assumed to share it.
                var tableId = model?.ParsedModel?.TableObject?.Schemas?.FirstOrDefault()?.TableId;

                // Store schema consts
                var oldSchemas = await appContext.Schemas.AsNoTracking().Where(s => s.TableId == tableId).Include(s => s.Computeds).ToListAsync();
                // Remove old schema
                if (oldSchemas != null)
                {
                    appContext.Schemas.RemoveRange(oldSchemas);
                    appContext.SaveChanges();
                }

                var schemas = model!.ParsedModel!.TableObject.Schemas;
                // restore const
                for (var i = 0; i < oldSchemas!.Count; i++)
                {
                    schemas[i].Invisible = oldSchemas[i].Invisible;
                }
                await appContext.Schemas.AddRangeAsync(schemas);
                await appContext.SaveChangesAsync();
            }
        }

        //Handle get table info
        public async Task<Table?> GetTableInfoByPath(string path, bool isGetTablePrimary = true, bool includeSchemas = true)
        {
            string projectPath = AppSettingUtils.LastProjectPath;
            var fileName = Path.GetFileNameWithoutExtension(path);

            using (var appContext = await AppDbContext.GetDBContext(projectPath))
            {
                //Query DB
                var expression = (await (includeSchemas ? appContext.Tables.AsNoTracking().Include(t => t.Schemas) : appContext.Tables.AsNoTracking()).ToListAsync()).FirstOrDefault(t => t.Name.Equals(fileName));
                if (expression == null)
                {
                    var tablePath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table", path);
                    // When no row exists, the table folder is rescanned and the lookup retried,
                    // this time with schemas ordered by Index.
                    ScanFilesAndUpdateTable(tablePath);
                    expression = (await appContext.Tables.AsNoTracking().Include(t => t.Schemas.OrderBy(s => s.Index)).ToListAsync()).FirstOrDefault(t => t.Name.Equals(fileName));
                }
                if (expression != null)
                {
                    return expression;
                }
                //Create a new table entry according to the table information given by the command output result of the C++ API
                var executeScriptReqModel = new ExecuteScriptReqModel()
                {
                    Command = $"OPEN \"{fileName}\""
                };

                var data = await APIUtils.ParseCommand<ListTableResModel>(executeScriptReqModel, Constants.COMMAND_TYPE_CPP.OPEN_TABLE_NO_LOG);

                if (data?.TableObj == null)
                {
                    return null;
                }

                //Edit init properties
                data.TableObj.Id = 0;
                data.TableObj.FileFullPath = path;
                data.TableObj.FreezeRowIndex = 0;
                data.TableObj.FreezeColumnIndex = 0;
                data.TableObj.FirstDisplayedColumnIndex = 0;
                data.TableObj.FirstDisplayedRowIndex = 0;
                data.TableObj.IsBackup = false;
                if (data.TableObj.Schemas != null)
                {
                    foreach (var schema in data.TableObj.Schemas)
                    {
                        schema.Id = 0;
                        schema.TableId = 0;

                        if (schema.Computeds != null)
                        {
                            foreach (var computed in schema.Computeds)
                            {
                                computed.Id = 0;
                                computed.SchemaId = 0;
                            }
                        }
                    }
                }
                return data.TableObj;
            }
        }
        #endregion

        #region Delete and Rename Schemas
        /// <summary>
        /// Brings the table rows in line with a table file or table folder that a RENAME, MOVE,
        /// COPY or DELETE command changed (or that a paste moved aside, CREATE): OldPath and
        /// CurrentPath are the item's full paths before and after. Rows keep their schemas; a copy
        /// gets new rows with copies of the schemas.
        /// </summary>
        public async Task HandlePathTable(BaseDirectoryExecResModel data)
        {
            if (data == null || string.IsNullOrEmpty(data.OldPath)) return;

            var tableFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table").Replace('/', '\\');
            string ToRelative(string fullPath)
            {
                var normalized = fullPath.Replace('/', '\\').TrimEnd('\\');
                return normalized.StartsWith(tableFolder + "\\", StringComparison.OrdinalIgnoreCase)
                    ? normalized.Substring(tableFolder.Length + 1)
                    : normalized;
            }
            var oldRelative = ToRelative(data.OldPath);
            var newRelative = string.IsNullOrEmpty(data.CurrentPath) ? null : ToRelative(data.CurrentPath);
            bool IsAffected(Table table)
            {
                var tablePath = ToRelative(table.FileFullPath ?? string.Empty);
                return data.IsDir
                    ? tablePath.StartsWith(oldRelative + "\\", StringComparison.OrdinalIgnoreCase)
                    : string.Equals(tablePath, oldRelative, StringComparison.OrdinalIgnoreCase);
            }
            string NewPathOf(Table table)
            {
                var tablePath = ToRelative(table.FileFullPath ?? string.Empty);
                return data.IsDir ? newRelative + tablePath.Substring(oldRelative.Length) : newRelative;
            }

            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                if (data.CommandType == Constants.CommandType.COPY)
                {
                    if (newRelative == null) return;
                    var sources = (await appContext.Tables.AsNoTracking().Include(t => t.Schemas).ThenInclude(s => s.Computeds)
                        .ToListAsync()).Where(IsAffected).ToList();
                    foreach (var table in sources)
                    {
                        table.Id = 0;
                        table.FileFullPath = NewPathOf(table);
                        table.Name = Path.GetFileNameWithoutExtension(table.FileFullPath);
                        foreach (var schema in table.Schemas ?? new List<Schema>())
                        {
                            schema.Id = 0;
                            schema.TableId = 0;
                            foreach (var computed in schema.Computeds ?? new List<Computed>())
                            {
                                computed.Id = 0;
                                computed.SchemaId = 0;
                            }
                        }
                        await appContext.Tables.AddAsync(table);
                    }
                    await appContext.SaveChangesAsync();
                    return;
                }

                var tables = (await appContext.Tables.Include(t => t.Schemas).ThenInclude(s => s.Computeds)
                    .ToListAsync()).Where(IsAffected).ToList();
                if (data.CommandType == Constants.CommandType.DELETE)
                {
                    foreach (var table in tables)
                    {
                        appContext.RemoveRange(table.Schemas ?? new List<Schema>());
                    }
                    appContext.RemoveRange(tables);
                }
                else if (newRelative != null)
                {
                    foreach (var table in tables)
                    {
                        table.FileFullPath = NewPathOf(table);
                        table.Name = Path.GetFileNameWithoutExtension(table.FileFullPath);
                    }
                }
                await appContext.SaveChangesAsync();
            }
        }

#if false // another form of HandlePathTable, written for a directory-event model (State, File, Folder, 01_user_data) this project does not hold; the one above works from BaseDirectoryExecResModel as its callers fill it
        public async Task HandlePathTable(BaseDirectoryExecResModel data)
        {
            // Only move/rename events are handled; creates and deletes need no path rewrite.
            if (data.State == BaseDirectoryExecResModel.Deleted || data.State == BaseDirectoryExecResModel.Created) return;

            var oldPathData = Path.Combine(AppSettingUtils.LastProjectPath.Replace("\\" + Common.DATA_SUFFIX + "\\" + Constants.COMMAND_CONTROLLER.PROJECT_INFO, "", StringComparison.OrdinalIgnoreCase), Common.DATA_PROJECTS).Replace("\\", "/", StringComparison.OrdinalIgnoreCase);
            var fullPath = data.File!.LongName.Replace("\\", "/", StringComparison.OrdinalIgnoreCase);
            var path = fullPath.Replace(oldPathData, "", StringComparison.OrdinalIgnoreCase);

            // Ignores files outside the project data folder. Paths are compared with forward
            // slashes and case-insensitively.
            if (!fullPath.StartsWith(oldPathData + "/", StringComparison.OrdinalIgnoreCase)) return;
            foreach (var f in data.Folder!.Folders)
            {
                // Returns early when the changed path still contains a child folder or file name
                // from the event's folder listing.
                if (path.Contains("/" + f.Name!))
                {
                    return;
                }
            }
            foreach (var f in data.Folder.Files)
            {
                if (path.Contains("/" + f.Name!))
                {
                    return;
                }
            }
            var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table");

            List<Table> listTable;
            if (AppSettingUtils.IsReferencePrimaryTable)
            {
                listTable = await GetListTableReference(fullPath);
            }
            else
            {
                listTable = await GetTableMainByOldName(data.File.Name!, fullPath, tableForderPathProject);
            }
            if (listTable.Count > 0)
            {
                // The first matching table's schemas become the template for every table in the
                // list.
                var defatueSchemas = listTable.FirstOrDefault()!?.Schemas!;
                using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    // Store schema consts
                    var oldSchemas = await appContext.Schemas.AsNoTracking().Where(s => listTable.Select(s => s.Id).Contains(s.TableId)).Include(s => s.Computeds).ToListAsync();
                    // Remove old schema
                    if (oldSchemas != null)
                    {
                        appContext.Schemas.RemoveRange(oldSchemas);
                        appContext.SaveChanges();
                    }
                    // restore const
                    var templateOldSchemas = oldSchemas!.Where(s => s.TableId == listTable[0].Id).ToList();
                    for (var i = 0; i < templateOldSchemas.Count; i++)
                    {
                        // Width and hidden flags are carried over by position from the template
                        // table's old rows.
                        defatueSchemas[i].Invisible = templateOldSchemas[i].Invisible;
                        defatueSchemas[i].WidthField = templateOldSchemas[i].WidthField;

                    }
                }
                for (int i = 0; i < listTable.Count; i++)
                {
                    var tableCurrent = listTable[i]!;
                    var tableCurrentPath = Path.Combine(tableForderPathProject, tableCurrent.FileFullPath!);
                    var newSchemas = new List<Schema>();
                    foreach (var schema in defatueSchemas)
                    {
                        // The same Schema instances are reset and re-added for each table, so
                        // every iteration mutates the objects added on the previous one.
                        schema.Id = 0;
                        schema.TableId = tableCurrent.Id;
                        if (schema.Computeds != null)
                        {
                            foreach (var com in schema.Computeds!)
                            {
                                com.Id = 0;
                                com.SchemaId = 0;
                            }
                        }
                        newSchemas.Add(schema);
                    }
                    await AddSchemas(newSchemas, tableCurrent.Id);
                    //Update path
                    var oldPath = data.Folder!.LongName.Replace("UDF", "");
                    var currentPath = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "01_user_data");
                    // Rewrites the stored path from the old folder to "01_user_data", then strips
                    // the "04_table\" prefix so FileFullPath is again relative.
                    tableCurrent.FileFullPath = tableCurrentPath?.Replace(oldPath, currentPath, StringComparison.OrdinalIgnoreCase);
                    tableCurrent.FileFullPath = tableCurrent.FileFullPath!.Replace(tableForderPathProject + "\\", "", StringComparison.OrdinalIgnoreCase);
                    using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                    {
                        appContext.Update(tableCurrent);
                        await appContext.SaveChangesAsync();
                    }
                }
            }
        }
#endif

        public async Task HandleDeleteField(DefineExecResModel models)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var schemas = new List<Schema>();
                schemas = models!.ParsedModel!.TableObject.Schemas;
                var oldSchemas = await appContext.Schemas.Where(s => s.TableId == schemas[0].TableId).OrderBy(s => s.Index).ToListAsync();

                //Update plugin colortable
                if (AppSettingUtils.IsReferencePrimaryTable && models?.TargetSchema is not null)
                {
                    var colorTableDelete = await appContext.ColorTables.Where(c => c.NameTable == models.ParsedModel.TableObject.Name && c.ColumnName == models.TargetSchema.DisplayName).ToListAsync();
                    if (colorTableDelete.Count != 0)
                    {
                        appContext.RemoveRange(colorTableDelete);
                        await appContext.SaveChangesAsync();
                    }
                }

                appContext.Schemas.RemoveRange(oldSchemas);
                appContext.SaveChanges();

                // Hidden flags are restored from the old row of the same field name.
                for (var i = 0; i < schemas.Count; i++)
                {
                    schemas[i].Invisible = oldSchemas.FirstOrDefault(o => o.SqlName == schemas[i].SqlName)?.Invisible ?? false;
                }

                await appContext.Schemas.AddRangeAsync(schemas);
                await appContext.SaveChangesAsync();
            }
        }

        public async Task HandleRenameField(DefineExecResModel models)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var schemas = new List<Schema>();
                schemas = models!.ParsedModel!.TableObject.Schemas;
                var oldSchemas = await appContext.Schemas.Where(s => s.TableId == schemas[0].TableId).OrderBy(s => s.Index).ToListAsync();

                //Update plugin colortable
                if (AppSettingUtils.IsReferencePrimaryTable && models?.OldField is not null && models?.NewField is not null)
                {
                    var table = await appContext.Tables.Where(t => t.Id == schemas[0].TableId).FirstOrDefaultAsync();
                    if (table is not null)
                    {
                        // Colour entries for this table that used the old column name are moved to
                        // the new name before the schema rows are replaced.
                        var colorTableRename = appContext!.ColorTables!.Where(c => c.NameTable.Equals(table.Name)).Where(c => c.ColumnName == models.OldField);
                        foreach (var ct in colorTableRename)
                        {
                            ct.ColumnName = models.NewField;
                        }
                        await appContext.SaveChangesAsync();
                    }
                }

                appContext.Schemas.RemoveRange(oldSchemas);
                appContext.SaveChanges();

                for (var i = 0; i < schemas.Count; i++)
                {
                    schemas[i].Invisible = oldSchemas[i].Invisible;
                }

                await appContext.Schemas.AddRangeAsync(schemas);
                await appContext.SaveChangesAsync();
            }
        }

        public async Task HandleDefineTypeField(DefineExecResModel models)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var tableId = models.ParsedModel?.TableObject?.Schemas?.FirstOrDefault()?.TableId;

                // Store schema consts
                var oldSchemas = appContext.Schemas.AsNoTracking().Where(s => s.TableId == tableId).Include(s => s.Computeds).ToList();
                // Remove old schema
                if (oldSchemas != null)
                {
                    appContext.Schemas.RemoveRange(oldSchemas);
                    appContext.SaveChanges();
                }

                var schemas = models.ParsedModel!.TableObject.Schemas;
                // restore const
                for (var i = 0; i < oldSchemas!.Count; i++)
                {
                    schemas[i].Invisible = oldSchemas[i].Invisible;
                }
                await appContext.Schemas.AddRangeAsync(schemas);
                await appContext.SaveChangesAsync();
            }
        }

        public async Task DeleteVituralSchemas(DeleteFieldModel model, int tableId, bool IsWriteLog = false, bool IsIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var table = await appContext.Tables.Where(t => t.Id == tableId).Include(t => t.Schemas).ThenInclude(s => s.Computeds).FirstOrDefaultAsync();
                if (table != null)
                {
                    model.TargetTable = table;
                }
                // Returns silently when the field is not part of the table; no command is sent.
                if (model.TargetTable.Schemas.Where(i => i.Id == model.TargetDeleteField.Id).FirstOrDefault() == null)
                {
                    return;
                }
                // With IsWriteLog the delete runs through the script service as OPEN plus DELETE
                // FIELD so it is recorded; otherwise it goes straight to the engine without
                // history.
                if (IsWriteLog)
                {
                    //open table
                    string queryOpenTable = _openService.CreateOpenQuery(model.TargetTable?.FileFullPath) + "\n";
                    //delete field
                    string queryRenameField = CreateDeleteDefineFieldQuery(model);
                    await _scriptService.ExecuteScript(new ExecuteScriptReqModel { Command = queryOpenTable + queryRenameField, TableObj = model.TargetTable, DeleteField = model.TargetDeleteField, IsUpdateFieldToSaveLog = IsUpdateFieldToSaveLog }, null, 0, false, null, IsIgnoreCommand);
                }
                else
                {
                    var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table");
                    // The engine needs an absolute path; main-project paths are stored relative to
                    // "04_table".
                    model.TargetTable.FileFullPath = Path.Combine(tableForderPathProject, model.TargetTable.FileFullPath!);
                    await APIUtils.ParseCommand<string>(new ExecuteScriptReqModel
                    {
                        Command = $"DELETE FIELD [{model.TargetDeleteField.DisplayName}]",
                        ProjectPath = AppSettingUtils.LastProjectInfo.Path!,
                        TableObj = model.TargetTable
                    }, Constants.COMMAND_TYPE_CPP.DELETE_FIELD);
                }

            }
        }
        public async Task DeleteMultipleVituralSchemas(List<DeleteFieldModel> models, int tableId, bool IsWriteLog = false, bool IsIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false)
        {
            // Every model must target the same table; mixed batches are ignored.
            if (models.DistinctBy(m => m.TargetTable.Id).Count() != 1) return;
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var table = await appContext.Tables.Where(t => t.Id == tableId).Include(t => t.Schemas).ThenInclude(s => s.Computeds).FirstOrDefaultAsync() ?? models[0].TargetTable;
                var targetTableField = table.Schemas.Select(schema => schema.Id).ToHashSet();
                // Nothing is deleted unless every target field belongs to the table, so a partial
                // batch is never sent.
                if (models.All(i => targetTableField.Contains(i.TargetDeleteField.Id)))
                {
                    if (IsWriteLog)
                    {
                        //open table
                        string queryOpenTable = _openService.CreateOpenQuery(table.FileFullPath) + "\n";
                        //delete fields
                        string queryRenameField = string.Join("", models.Select(model => CreateDeleteDefineFieldQuery(model)));
                        // Only the first deleted field is passed as DeleteField even though the
                        // command deletes several.
                        await _scriptService.ExecuteScript(new ExecuteScriptReqModel { Command = queryOpenTable + queryRenameField, TableObj = table, DeleteField = models[0].TargetDeleteField, IsUpdateFieldToSaveLog = IsUpdateFieldToSaveLog }, null, 0, false, null, IsIgnoreCommand);
                    }
                    else
                    {
                        var tableForderPathProject = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)!, "04_table");
                        table.FileFullPath = Path.Combine(tableForderPathProject, table.FileFullPath!);
                        await APIUtils.ParseCommand<string>(new ExecuteScriptReqModel
                        {
                            Command = string.Join("\n", models.Select(model => $"DELETE FIELD [{model.TargetDeleteField.DisplayName}]")),
                            ProjectPath = AppSettingUtils.LastProjectInfo.Path!,
                            TableObj = table
                        }, Constants.COMMAND_TYPE_CPP.DELETE_FIELD);                     
                    }
                }
            }
        }

        public async Task UpdateVituralSchemas(List<Schema> models)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var ids = models.Select(x => x.Id).ToList();

                // Get all the data inside the Schemas
                var schemas = await appContext.Schemas.Where(item => ids.Contains(item.Id)).Include(t => t.Computeds).ToListAsync();

                var table = await appContext.Tables.FirstOrDefaultAsync(item => item.Id == models[0].TableId);
                var changeDefineFieldName = new List<CreateNewFieldModel>();
                // Check update computed field
                foreach (var schema in schemas)
                {
                    foreach (var schemasUpdate in models)
                    {
                        if (schema.Id == schemasUpdate.Id && schema.IsComputed && schemasUpdate.IsComputed && schema.DisplayName != schemasUpdate.DisplayName)
                        {
                            var model = new CreateNewFieldModel
                            {
                                InitValue = schemasUpdate.DefaultValue,
                                IsEditColumn = true,
                                IndexColumnInsert = schemasUpdate.Index,
                                Conditions = schemasUpdate.Computeds?.ToList(),
                                DataType = schemasUpdate.Category,
                                Format = schemasUpdate.DisplayFormat,
                                FieldName = schemasUpdate.DisplayName,
                                SqlName = schemasUpdate.SqlName,
                                PathTable = table.FileFullPath
                            };
                            if (model.DataType == "F")
                            {
                                model.DecimalDigits = schemasUpdate.DecimalPointDigits;
                            }
                            changeDefineFieldName.Add(model);
                            break;
                        }
                    }
                }
                // After the update process is complete, proceed with the creation process.
                if (changeDefineFieldName.Count > 0)
                {
                    foreach (var schema in changeDefineFieldName)
                    {
                        var isLastCommand = schema == changeDefineFieldName.Last();
                        // Delete check_list
                        await DeleteVituralSchemas(new DeleteFieldModel
                        {
                            TargetDeleteField = schemas.Where(s => s.SqlName == schema.SqlName).FirstOrDefault()!,
                            IsConfirm = true,
                            TargetTable = table
                        }, table.Id, true, isLastCommand, true);
                        // Recreate check_list
                        await CreateNewField(schema, null, isLastCommand, true);
                    }
                }
                if (models.Count > 0)
                {
                    foreach (var schema in models)
                    {
                        if (changeDefineFieldName.Count > 0 && changeDefineFieldName.Where(n => n.SqlName == schema.SqlName).FirstOrDefault() != null)
                        {

                        }
                        else
                        {
                            var isLastCommand = schema == models.Last();
                            var model = new CreateNewFieldModel
                            {
                                InitValue = schema.DefaultValue,
                                IsEditColumn = true,
                                IndexColumnInsert = schema.Index,
                                Conditions = schema.Computeds?.ToList(),
                                DataType = schema.Category,
                                Format = schema.DisplayFormat,
                                FieldName = schema.DisplayName,
                                SqlName = schema.SqlName,
                                PathTable = table.FileFullPath
                            };
                            if (model.DataType == "F")
                            {
                                model.DecimalDigits = schema.DecimalPointDigits;
                            }
                            await CreateNewField(model, null, isLastCommand, true);
                        }
                    }

                }
                foreach (var item in schemas)
                {
                    if (item.Computeds!.Any())
                    {
                        appContext.RemoveRange(item.Computeds!);
                        appContext.SaveChanges();
                    }
                    var existingDefatutSchemas = models.FirstOrDefault(x => x.Id == item.Id);
                    if (existingDefatutSchemas != null)
                    {
                        item.DisplayName = existingDefatutSchemas.DisplayName;
                        item.ScriptName = existingDefatutSchemas.ScriptName;
                        item.DisplayFormat = existingDefatutSchemas.DisplayFormat;
                        item.DefaultValue = existingDefatutSchemas.DefaultValue;
                        item.Computeds = existingDefatutSchemas.Computeds;
                        item.Category = existingDefatutSchemas.Category;
                        item.Index = existingDefatutSchemas.Index;
                        item.Type = existingDefatutSchemas.Type;
                        item.DecimalPointDigits = existingDefatutSchemas.DecimalPointDigits;
                    }

                }
                appContext.UpdateRange(schemas);
                appContext.SaveChanges();

                var allSchemas = (await appContext.Schemas.Where(item => item.TableId == models[0].TableId).ToListAsync()).OrderBy(s => s.Index).ToList();
                // Update index schema
                for (int i = 0; i < allSchemas.Count; i++)
                {
                    if (allSchemas[i].Index != i)
                    {
                        allSchemas[i].Index = i;
                        appContext.Update(allSchemas[i]);
                        appContext.SaveChanges();
                    }
                }
            }
        }
        #endregion

        #region Private Helpers

        private static string CreateDefineFieldQuery(CreateNewFieldModel model)
        {
            // Builds e.g. "DEFINE FIELD [Total] F DEC 2 PIC \"#,##0\" POSITION 3 COMPUTED" for
            // IndexColumnInsert 2; POSITION is 1-based while the index is 0-based.
            List<string> defaineFieldQuery = new()
            {
                $"DEFINE FIELD [{model.FieldName}] {model.DataType}"
            };

            if (model.DataType == "F")
            {
                defaineFieldQuery.Add($"DEC {model.DecimalDigits}");
            }
            if (!string.IsNullOrEmpty(model.Format))
            {
                defaineFieldQuery.Add($"PIC \"{model.Format}\"");
            }
            defaineFieldQuery.Add($"POSITION {model.IndexColumnInsert + 1} COMPUTED");
            string defaineField = string.Join(" ", defaineFieldQuery);
            // The line after the header holds the initial value; each condition follows as
            // "<value> IF <condition>" on its own line.
            var deFieldQuery = new List<string>()
            {
                defaineField,
                model.InitValue
            };
            model.Conditions?.ForEach(item => deFieldQuery.Add(item.Value + " IF " + item.Condition));
            return string.Join("\n", deFieldQuery);
        }

        private static string CreateRenameFieldQuery(List<RenameFieldModel> models)
        {
            var renameFieldQuery = new List<string>();
            foreach (var renameField in models)
            {
                renameFieldQuery.Add($"RENAME FIELD [{renameField.OldName}] TO [{renameField.NewName}]");
            }
            // Multiple renames are joined by spaces on one line, not newlines.
            return string.Join(" ", renameFieldQuery);
        }

        private static string CreateDeleteDefineFieldQuery(DeleteFieldModel model)
        {
            var deleteFieldQuery = new List<string>()
            {
                $"DELETE FIELD [{model.TargetDeleteField.DisplayName}]",
                $"{(model.IsConfirm ? "" : " OK")}"
            };
            return string.Join("", deleteFieldQuery) + "\n";
        }

        private static string CreateDefineTypeFieldQuery(DefineTypeFieldModel model)
        {
            List<string> defaineFieldQuery = new()
            {
                $"DEFINE TYPE FIELD [{model.FieldName}] {model.DataType}"
            };

            if (model.DataType == "F")
            {
                defaineFieldQuery.Add($"DEC {model.DecimalDigits}");
            }
            if (!string.IsNullOrEmpty(model.Format))
            {
                defaineFieldQuery.Add($"PIC \"{model.Format}\"");
            }
            return string.Join(" ", defaineFieldQuery);
        }

        //Check invalid form of fieldname
        #region CheckInvalidFieldName
        public void CheckInvalidFieldName(List<string> FieldNames, bool isFieldName = true)
        {
            if (isFieldName)
            {
                // Duplicate and all-digit checks apply only to field names; the other checks apply
                // to both kinds.
                CheckDuplicateFieldName(FieldNames);
                CheckNumberFieldName(FieldNames);
            }
            CheckFieldNameIsMoreThan64Character(FieldNames);
            CheckInvalidCharacterFieldName(FieldNames, isFieldName);
            CheckAllSpaceFieldName(FieldNames, isFieldName);
        }

        private void CheckFieldNameIsMoreThan64Character(List<string> FieldNames)
        {
            var longFieldNames = FieldNames.Where(name => name.Length > 64).ToList();
            if (longFieldNames.Count > 0)
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-078",
                    ErrorParam = new List<string>()
                    {
                        string.Join(" & ", longFieldNames)
                    }
                });
            }
        }

        private void CheckNumberFieldName(List<string> FieldNames)
        {
            string regex = "^[0-9]+$";
            // Rejects names made only of digits, e.g. "123".
            var numberFieldNames = FieldNames.Where(name => Regex.Match(name, regex, RegexOptions.IgnoreCase).Success).ToList();
            if (numberFieldNames.Count > 0)
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-080",
                    ErrorParam = new List<string>()
                    {
                        string.Join(" & ", numberFieldNames)
                    }
                });
            }
        }

        private void CheckAllSpaceFieldName(List<string> FieldNames, bool IsFieldName = true)
        {
            if (FieldNames.Where(name => name.Trim().Length == 0).ToList().Count > 0)
            {
                if (IsFieldName)
                {
                    throw new ServiceException(new MIVENORResError { Detail = "020020-101" });
                }
                throw new ServiceException(new MIVENORResError { Detail = "020020-101" });
            }
        }

        private void CheckInvalidCharacterFieldName(List<string> FieldNames, bool IsFieldName = true)
        {
            var invalidFieldNames = new List<string>();
            var invalidCharacters = new List<string>();
            for (int i = 0; i < FieldNames.Count; i++)
            {
                // For non-field names, parentheses and spaces are allowed.
                bool hasSpecialCharacter = IsFieldName
                    ? Common.SPECIAL_CHARACTERS_DEFINE_FIELD.Any(invalid => FieldNames[i].Contains(invalid))
                    : Common.SPECIAL_CHARACTERS_DEFINE_FIELD.Where(f => f != "(" && f != ")" && f != " ").ToArray().Any(invalid => FieldNames[i].Contains(invalid));
                if (hasSpecialCharacter)
                {
                    invalidFieldNames.Add(FieldNames[i]);
                    invalidCharacters.Add(string.Join(" | ", Common.SPECIAL_CHARACTERS_DEFINE_FIELD.Where(c => FieldNames[i].Contains(c)).ToList()));
                    // Stops at the first name containing special characters, so only that name is
                    // reported and later names are not checked for emptiness.
                    break;
                }
                if (string.IsNullOrEmpty(FieldNames[i]))
                {
                    if (IsFieldName)
                    {
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "020020-079",
                            ErrorParam = new List<string>() { $"{i + 1}" }
                        });
                    }
                    throw new ServiceException(new MIVENORResError { Detail = "020020-107" });
                }
            }
            if (invalidFieldNames.Count > 0)
            {
                // A space is shown through a localised word since a bare space is invisible in the
                // message.
                if (invalidCharacters.Contains(" "))
                {
                    int spaceIndex = invalidCharacters.FindIndex(row => row == " ");
                    invalidCharacters[spaceIndex] = invalidCharacters[spaceIndex].Replace(" ", ServiceProvider.GetService<ILanguageService>().GetMessageMutiLanguage("Common.DelimiterCharacterSpace"));
                }
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Message_Error_Special_Char",
                    ErrorParam = new List<string>()
                    {
                        invalidCharacters.Count == 1 ? invalidCharacters.First() : string.Join(" | ", invalidCharacters)
                    }
                });
            }
        }

        private void CheckDuplicateFieldName(List<string> FieldNames)
        {
            // Case-sensitive: "Name" and "name" are not duplicates here.
            var duplicateFieldNames = FieldNames.GroupBy(x => x).Where(g => g.Count() > 1).Select(y => y.Key).ToList();
            if (duplicateFieldNames.Count > 0)
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-025",
                    ErrorParam = new List<string>()
                    {
                        string.Join(" & ", duplicateFieldNames)
                    }
                });
            }
        }
        #endregion

        #region Update Computed Field
        public async Task CheckDependentColumn(List<Schema> models)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var table = await appContext.Tables.AsNoTracking().Include(item => item.Schemas).FirstOrDefaultAsync(s => s.Id == models[0].TableId);
                if (table != null)
                {
                    for (var i = 0; i < models.Count(); i++)
                    {
                        var schema = table.Schemas.FirstOrDefault(x => x.Id == models[i].Id);
                        if (schema != null)
                        {
                            // Only work when the name's changed
                            if (models[i].DisplayName != schema.DisplayName)
                            {
                                // Called only for renamed fields; the result is not used, so any
                                // effect comes from the call itself failing.
                                var data = await APIUtils.Call<DependentColumn>(APIUrl.VALIDATE_DEPENDENT_COLUMN, new DependentColumn
                                {
                                    TableObj = table,
                                    Field_Name = schema.SqlName
                                }, Utils.HttpMethod.POST);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        //Handle save field width to db
        public async Task UpdateFieldWidth(Table table)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                if (AppSettingUtils.IsReferencePrimaryTable)
                {
                    var referenceProject = await appContext.ReferenceProjects.FirstOrDefaultAsync(p => p.ProjectName == AppSettingUtils.ReferenceProjectNamePrimaryTable);
                    if (referenceProject != null)
                    {
                        using (var appContextReference = await AppDbContext.GetDBReferenceContext(referenceProject.MivenorPath))
                        {
                            if (appContextReference != null)
                            {
                                var table_db = await appContextReference.Tables.AsNoTracking().Include(item => item.Schemas).FirstOrDefaultAsync(s => s.Id == table.Id);
                                if (table_db != null)
                                {
                                    foreach (var item in table_db.Schemas)
                                    {
                                        // Every stored schema must have a match in the incoming
                                        // table by id; a missing one throws a null reference.
                                        item.WidthField = table.Schemas!.FirstOrDefault(s => s.Id == item.Id)!.WidthField;
                                        appContextReference.UpdateRange(item);
                                    }
                                    try
                                    {
                                        await appContextReference.SaveChangesAsync();
                                    }
                                    catch (DbUpdateException ex)
                                    {
                                        //when delete or add new field this progress run delay in DB to UI change count 
                                        //=> can not update data in current table => to prevent the error we will ignore this error
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    return;
                }
                var table_db_default = await appContext.Tables.AsNoTracking().Include(item => item.Schemas).FirstOrDefaultAsync(s => s.Id == table.Id);
                if (table_db_default != null)
                {
                    foreach (var item in table_db_default.Schemas)
                    {
                        item.WidthField = table.Schemas!.FirstOrDefault(s => s.Id == item.Id)!.WidthField;
                        appContext.UpdateRange(item);
                    }
                    await appContext.SaveChangesAsync();
                }
            }
        }
        #endregion

        #region Save Filter History
        public async Task<List<string>> GetFilterHistories(string path)
        {
            List<string> result = new List<string>();
            if (!string.IsNullOrEmpty(AppSettingUtils.FilterHistory))
            {
                var tableOpen = await GetTableByPath(path);
                if (tableOpen == null) return result;
                // Filter-history key is "<project db path>_<table id>", with "_<reference project
                // name>" appended for reference tables; GetFilterHistories, SetFilterHistories and
                // both delete methods must build the same shape or entries become unreachable.
                string tableKey = $"{AppSettingUtils.LastProjectPath}_{tableOpen.Id}";
                if (tableOpen!.IsReferenceTable)
                {
                    tableKey += "_" + tableOpen.ReferenceProjectName;
                }
                var storedList = JsonSerializer.Deserialize<Dictionary<string, List<string>>>(AppSettingUtils.FilterHistory!);
                if (storedList.Any() && storedList.ContainsKey(tableKey))
                {
                    var filterList = storedList[tableKey];
                    // Reads return at most the 10 newest entries even if the stored list is
                    // longer.
                    result = filterList.Count > 10 ? filterList.Take(10).ToList() : filterList;
                }
            }
            return result;
        }

        public async Task SetFilterHistories(int? id, string filterCondition, string pathTable = "")
        {
            // Needs a filter and either an id or a table path; with neither, nothing is stored.
            if (string.IsNullOrEmpty(filterCondition) || (!id.HasValue && pathTable == "")) return;
            var tableOpen = await GetTableByPath(pathTable);
            if (tableOpen == null) return;
            // Id from the caller wins; the looked-up table only supplies it when absent, but the
            // reference suffix always comes from the looked-up table.
            if (!id.HasValue) id = tableOpen.Id;
            string tableKey = $"{AppSettingUtils.LastProjectPath}_{id}";
            if (tableOpen!.IsReferenceTable)
            {
                tableKey += "_" + tableOpen.ReferenceProjectName;
            }

            if (!string.IsNullOrEmpty(AppSettingUtils.FilterHistory))
            {
                var filterList = new List<string>();
                var storedList = JsonSerializer.Deserialize<Dictionary<string, List<string>>>(AppSettingUtils.FilterHistory!);
                if (storedList.ContainsKey(tableKey))
                {
                    filterList = storedList[tableKey];
                    // Drops the oldest entry once there are 10 or more, before the new one is
                    // inserted, so a list that was at 10 stays at 10. The trim happens before the
                    // duplicate check, so re-entering an existing filter can leave 9.
                    if (filterList.Count > 9)
                    {
                        filterList.Remove(filterList.Last());
                    }
                    // Comparison uses the trimmed condition, matching how entries are stored, so "
                    // a " and "a" count as the same filter and the repeat moves to the front
                    // instead of duplicating.
                    var found = filterList.IndexOf(filterCondition.Trim());
                    if (found != -1)
                    {
                        filterList.RemoveAt(found);
                    }
                    // Newest filter is kept at index 0; GetFilterHistories relies on this order
                    // when it takes the first 10.
                    filterList.Insert(0, filterCondition.Trim());
                    storedList[tableKey] = filterList;
                }
                else
                {
                    filterList.Insert(0, filterCondition.Trim());
                    storedList?.Add(tableKey, filterList);
                }
                AppSettingUtils.FilterHistory = JsonSerializer.Serialize(storedList);
            }
            else
            {
                // First history ever stored: the whole settings string is created with just this
                // table's single entry.
                AppSettingUtils.FilterHistory = JsonSerializer.Serialize(new Dictionary<string, List<string>>() { { tableKey, new List<string> { filterCondition.Trim() } } });
            }

        }

        public void DeleteFilterHistorysByTable(int id)
        {
            // Removes only the main-project key shape; keys with a reference-project suffix are
            // not matched here and need DeleteFilterHistoryByReferenceProjectName.
            string tableKey = $"{AppSettingUtils.LastProjectPath}_{id}"; ;

            if (!string.IsNullOrEmpty(AppSettingUtils.FilterHistory))
            {
                var storedList = JsonSerializer.Deserialize<Dictionary<string, List<string>>>(AppSettingUtils.FilterHistory!);
                if (storedList is not null && storedList.ContainsKey(tableKey))
                {
                    storedList.Remove(tableKey);
                }
                AppSettingUtils.FilterHistory = JsonSerializer.Serialize(storedList);
            }
        }

        public void DeleteFilterHistoryByReferenceProjectName(string referenceProjectName)
        {
            // Nếu chuỗi FilterHistory trống, không có gì để xử lý
            if (string.IsNullOrEmpty(AppSettingUtils.FilterHistory))
            {
                return;
            }

            try
            {
                // Chuyển đổi chuỗi JSON thành Dictionary
                var filterHistoryDict = JsonSerializer.Deserialize<Dictionary<string, List<string>>>(AppSettingUtils.FilterHistory!);

                if (filterHistoryDict is not null)
                {
                    // Xây dựng hậu tố cần tìm. Ví dụ: "_UDF" -> "_UDF"
                    string suffixToMatch = $"_{referenceProjectName}";

                    // Tìm tất cả các key kết thúc bằng hậu tố đã cho
                    var keysToRemove = filterHistoryDict.Keys
                                                        .Where(key => key.EndsWith(suffixToMatch))
                                                        .ToList();

                    // Nếu tìm thấy key cần xóa, tiến hành xóa
                    if (keysToRemove.Any())
                    {
                        foreach (var key in keysToRemove)
                        {
                            filterHistoryDict.Remove(key);
                        }
                        AppSettingUtils.FilterHistory = JsonSerializer.Serialize(filterHistoryDict);
                    }
                }
            }
            catch (JsonException ex)
            {
                // Unparseable history is discarded entirely rather than left to fail every later
                // read.
                AppSettingUtils.FilterHistory = "";
            }
        }
        #endregion

        public async Task<bool> CheckTableExistByPath(string path)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                if (AppSettingUtils.IsReferencePrimaryTable)
                {
                    return await GetTableReferenceAsync(path) != null;
                }
                return await appContext.Tables.AsNoTracking().FirstOrDefaultAsync(t => t.Name.Equals(Path.GetFileNameWithoutExtension(path))) != null;
            }
        }

        public async Task UpdateTableFreezeeValue(int idTable, CellSelectedFreezee cellSelectedFreezee)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // Only column freezes are written; row indices are left as stored, and other view
                // types save the table unchanged.
                var table = await appContext.Tables.Where(s => s.Id == idTable).FirstOrDefaultAsync();               
                if (table != null)
                {
                    if (cellSelectedFreezee.FreezeTableViewType == FreezeTableViewType.Column)
                    {
                        table.FreezeColumnIndex = cellSelectedFreezee.ColumnIndex;
                        table.FirstDisplayedColumnIndex = cellSelectedFreezee.FirstDisplayedColumnIndex;
                    }
                    else if (cellSelectedFreezee.FreezeTableViewType == FreezeTableViewType.Cancel)
                    {
                        table.FreezeColumnIndex = 0;
                        table.FirstDisplayedColumnIndex = 0;
                    }
                    appContext.Update(table);
                    await appContext.SaveChangesAsync();
                }
            }
        }

        #region Part of the Cell Formatting helper
        public async Task SaveCellColors(List<ColorTable> coloringEntries)
        {
            string projectPath = AppSettingUtils.LastProjectPath;
            using (var appContext = await AppDbContext.GetDBContext(projectPath))
            {
                // Cells are keyed by (table, row, column); any existing colour at the same cell of
                // the same table is replaced.
                var cellHashSet = coloringEntries.Select(e => (e.NameTable, e.RealIndex, e.ColumnIndex)).ToHashSet();
                // A tuple Contains can't be translated to SQL: the rows are filtered after they are read.
                var deleteItems = (await appContext.ColorTables.ToListAsync()).Where(e => cellHashSet.Contains(new ValueTuple<string, long, int>(e.NameTable, e.RealIndex, e.ColumnIndex))).ToList();
                appContext.ColorTables.RemoveRange(deleteItems);
                await appContext.ColorTables.AddRangeAsync(coloringEntries);

                await appContext.SaveChangesAsync();
            }
        }

        public async Task DeleteCellColors(List<ColorTable> coloringEntries)
        {
            string projectPath = AppSettingUtils.LastProjectPath;
            using (var appContext = await AppDbContext.GetDBContext(projectPath))
            {
                var cellHashSet = coloringEntries.Select(e => (e.NameTable, e.RealIndex, e.ColumnIndex)).ToHashSet();
                // A tuple Contains can't be translated to SQL: the rows are filtered after they are read.
                var deleteItems = (await appContext.ColorTables.ToListAsync()).Where(e => cellHashSet.Contains(new ValueTuple<string, long, int>(e.NameTable, e.RealIndex, e.ColumnIndex))).ToList();
                appContext.ColorTables.RemoveRange(deleteItems);
                await appContext.SaveChangesAsync();
            }
        }

        public async Task<List<ColorTable>> GetCellColors(string tableName)
        {
            string projectPath = AppSettingUtils.LastProjectPath;
            using (var appContext = await AppDbContext.GetDBContext(projectPath))
            {
                //Query DB
                return await appContext.ColorTables.Where(c => c.NameTable == tableName).ToListAsync();
            }
        }
        #endregion

        #region Handle command TOGGLE INVISIBLE_COLUMN
        public async Task ToggleInvisibleColumnTable(string pathTable, bool invisible, List<int> columns)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                // Looks the table up by path in the main database even when the reference branch
                // then writes to another database.
                var table = await GetTableByPath(pathTable);
                if (table != null)
                {
                    var listSchemas = table.Schemas?.ToList();
                    if (listSchemas == null) return;
                    if (AppSettingUtils.IsReferencePrimaryTable)
                    {
                        var referenceProject = await appContext.ReferenceProjects.FirstOrDefaultAsync(p => p.ProjectName == AppSettingUtils.ReferenceProjectNamePrimaryTable);
                        if (referenceProject != null)
                        {
                            using (var appContextReference = await AppDbContext.GetDBReferenceContext(referenceProject.MivenorPath))
                            {
                                if (appContextReference != null)
                                {
                                    foreach (var col in columns)
                                    {
                                        // Column numbers outside 0..count-1 are skipped.
                                        if (col >= 0 && col < listSchemas.Count)
                                        {
                                            listSchemas[col].Invisible = invisible;
                                            appContextReference.Schemas.Update(listSchemas[col]);
                                        }
                                    }
                                    try
                                    {
                                        await appContextReference.SaveChangesAsync();
                                    }
                                    catch (DbUpdateException ex)
                                    {
                                        //when delete or add new field this progress run delay in DB to UI change count 
                                        //=> can not update data in current table => to prevent the error we will ignore this error
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var col in columns)
                        {
                            if (col >= 0 && col < listSchemas.Count)
                            {
                                listSchemas[col].Invisible = invisible;
                                appContext.Schemas.Update(listSchemas[col]);
                            }
                        }
                        await appContext.SaveChangesAsync();
                    }
                }
            }

        }
        #endregion

        #region Handle data preview chart list
        public async Task<List<List<string>>> GetDataPreviewChart(int id, string tableName, string referenceTableName)
        {
            var model = new TableReqModel
            {
                Start = 0,
                End = 20
            };
            // Sets the global primary-table reference state as a side effect for every later call.
            AppSettingUtils.IsReferencePrimaryTable = !string.IsNullOrEmpty(referenceTableName);
            AppSettingUtils.ReferenceProjectNamePrimaryTable = !string.IsNullOrEmpty(referenceTableName) ? referenceTableName : string.Empty;

            var table = await GetTableByTableName(tableName);
            if (table is null)
                return new List<List<string>>();

            var projectPath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
            model.Table = table;
            model.PathProject = projectPath;
            model.LanguageSetting = AppSettingUtils.Language;
            var data = await APIUtils.ExecuteApi<ListTableResModel>(model, Constants.COMMAND_TYPE_CPP.OPEN_TABLE);
            // Removes the last cell of each row before returning.
            foreach (var row in data.Body)
            {
                if (row.Count > 0)
                {
                    row.RemoveAt(row.Count - 1);
                }
            }
            return data.Body;
        }
        #endregion

        #region Handle for command COLUMN column_name DATA
        public async Task<DataColumnTableResModel> GetDataColumn(TableReqModel model)
        {
            try
            {
                var projectPath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                var tableForderPathProject = Path.Combine(projectPath!, "04_table");
                using (await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    var table = await GetTableByPath(model.PathTable);
                    table.FileFullPath = Path.Combine(tableForderPathProject, table.FileFullPath!);
                    model.Table = table;
                    model.PathProject = AppSettingUtils.LastProjectInfo.Path;
                    if (model.SchemaDefines != null && model.SchemaDefines.Count > 0)
                    {
                        model.Table.Schemas = model.SchemaDefines;
                    }
                    model.LanguageSetting = AppSettingUtils.Language;
                    var data = await APIUtils.ExecuteApi<DataColumnTableResModel>(model, COMMAND_TYPE_CPP.COLUMN_DATA);
                    if (data?.TableObj != null)
                    {
                        data.TableObj.FreezeRowIndex = table.FreezeRowIndex;
                        data.TableObj.FreezeColumnIndex = table.FreezeColumnIndex;
                        data.TableObj.FirstDisplayedColumnIndex = table.FirstDisplayedColumnIndex;
                        data.TableObj.FirstDisplayedRowIndex = table.FirstDisplayedRowIndex;
                    }
                    return data;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing table, returns null instead of throwing.
                return null;
            }
        }
        #endregion

        #region Handle get data table
        public async Task<ListTableResModel> GetTableDataWithoutLog(TableReqModel model)
        {
            try
            {
                var projectPath = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                var tableForderPathProject = Path.Combine(projectPath!, "04_table");
                using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
                {
                    var table = await appContext.Tables.AsNoTracking().Include(item => item.Schemas).ThenInclude(s => s.Computeds).FirstOrDefaultAsync(t => t.Name.Equals(Path.GetFileNameWithoutExtension(model.PathTable)));
                    if (table == null)
                    {
                        throw new ServiceException(new MIVENORResError
                        {
                            Detail = "020020-024",
                            ErrorParam = new List<string>()
                            {
                                Path.GetFileNameWithoutExtension(Path.GetFileName(model.PathTable))
                            }
                        });
                    }
                    table.FileFullPath = Path.Combine(tableForderPathProject, table.FileFullPath!);
                    model.Table = table;
                    model.PathProject = AppSettingUtils.LastProjectInfo.Path;
                    if (model.SchemaDefines != null && model.SchemaDefines.Count > 0)
                    {
                        model.Table.Schemas = model.SchemaDefines;
                    }
                    if (model.Sorts?.Count() > 0)
                    {
                        model.Sorts_v2 = new List<List<sorts_model_v2>>();
                        foreach (var sortBy in model.Sorts)
                        {
                            List<sorts_model_v2> item = new List<sorts_model_v2>();
                            item.Add(new sorts_model_v2()
                            {
                                Key = sortBy.Key,
                                Value = sortBy.Value
                            });
                            model!.Sorts_v2.Add(item);
                        }
                    }
                    else
                    {
                        model.Sorts_v2?.Clear();
                    }
                    model.LanguageSetting = AppSettingUtils.Language;
                    var data = await APIUtils.ExecuteApi<ListTableResModel>(model, Constants.COMMAND_TYPE_CPP.OPEN_TABLE);

                    if (data?.TableObj != null)
                    {
                        data.TableObj.FreezeRowIndex = table.FreezeRowIndex;
                        data.TableObj.FreezeColumnIndex = table.FreezeColumnIndex;
                        data.TableObj.FirstDisplayedColumnIndex = table.FirstDisplayedColumnIndex;
                        data.TableObj.FirstDisplayedRowIndex = table.FirstDisplayedRowIndex;
                    }
                    return data;
                }
            }
            catch (ServiceException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Handle for get table primary
        public async Task<Table?> GetTableReferenceAsync(string pathTable, bool isPrimaryTable = true)
        {
            string fileName = Path.GetFileNameWithoutExtension(pathTable);
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var referenceProject = await appContext.ReferenceProjects.FirstOrDefaultAsync(p => p.ProjectName == AppSettingUtils.ReferenceProjectNamePrimaryTable);
                if (referenceProject != null)
                {
                    using (var appContextReference = await AppDbContext.GetDBReferenceContext(referenceProject.MivenorPath))
                    {
                        if (isPrimaryTable == false)
                        {
                            return await appContextReference!.Tables.AsNoTracking().FirstOrDefaultAsync(t => t.Name.Equals(fileName));
                        }
                        else
                        {
                            // Both branches run the same query; isPrimaryTable has no effect on
                            // the result.
                            return await appContextReference!.Tables.AsNoTracking().FirstOrDefaultAsync(t => t.Name.Equals(fileName));
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region HELPER
        public async Task<List<Table>> GetListTableReference(string tableNameNotSelect)
        {
            List<Table> tables = new List<Table>();
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                var listReferenceProject = await appContext.ReferenceProjects.AsNoTracking().OrderBy(t => t.ProjectName).ToListAsync();
                foreach (var referenceProject in listReferenceProject)
                {
                    using (var appContextReference = await AppDbContext.GetDBReferenceContext(referenceProject.MivenorPath))
                    {
                        if (appContextReference == null) continue;
                        var tableForderPathProject = Path.Combine(Path.GetDirectoryName(referenceProject.MivenorPath)!, "04_table");
                        if (Directory.Exists(tableForderPathProject))
                        {
                            // Only tables whose .hdf5 file exists on disk and has a database row
                            // are returned; paths are matched relative to "04_table" with forward
                            // slashes, ignoring case.
                            var filePaths = Directory.GetFiles(tableForderPathProject, "*.hdf5", SearchOption.AllDirectories).ToList();
                            if (filePaths.Count > 0)
                            {
                                var tablesDb = await appContextReference!.Tables.AsNoTracking().OrderBy(t => t.Name).Include(t => t.Schemas.OrderBy(s => s.Index)).ToListAsync();
                                var tableLookup = tablesDb
                                .Where(t => !string.IsNullOrEmpty(t.FileFullPath))
                                .ToDictionary(t => t.FileFullPath!.Replace('\\', '/'), t => t, StringComparer.OrdinalIgnoreCase);
                                foreach (var fullFilePath in filePaths)
                                {
                                    var relativePath = Path.GetRelativePath(tableForderPathProject, fullFilePath).Replace('\\', '/');
                                    if (tableLookup.TryGetValue(relativePath, out var tableFromDb))
                                    {
                                        if (!string.IsNullOrEmpty(tableNameNotSelect))
                                        {
                                            // The table named tableNameNotSelect is excluded only
                                            // when it is the current primary table's own reference
                                            // project.
                                            if (AppSettingUtils.IsReferencePrimaryTable && AppSettingUtils.ReferenceProjectNamePrimaryTable == referenceProject.ProjectName && tableFromDb.Name == tableNameNotSelect)
                                            {
                                                //do nothing
                                            }
                                            else
                                            {
                                                tableFromDb.IsReferenceTable = true;
                                                tableFromDb.MivenorPath = referenceProject.MivenorPath;
                                                tableFromDb.ReferenceProjectName = referenceProject.ProjectName;
                                                tables.Add(tableFromDb);
                                            }
                                        }
                                        else
                                        {
                                            tableFromDb.IsReferenceTable = true;
                                            tableFromDb.MivenorPath = referenceProject.MivenorPath;
                                            tableFromDb.ReferenceProjectName = referenceProject.ProjectName;
                                            tables.Add(tableFromDb);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return tables;
            }
        }

        public async Task<List<Table>> GetListTableInfoByPath(string path, bool includeSchemas = true)
        {
            string projectPath = AppSettingUtils.LastProjectPath;
            var fileName = Path.GetFileNameWithoutExtension(path);

            using (var appContext = await AppDbContext.GetDBContext(projectPath))
            {
                //Query DB
                var expression = appContext.Tables.Where(t => t.Name.Equals(fileName));
                if (includeSchemas)
                {
                    expression = expression.Include(t => t.Schemas);
                }
                return await expression.ToListAsync();
            }
        }

        public async Task<List<Table>> GetListTableProject(bool includeSchemas = false)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                IQueryable<Table> query = appContext.Tables.AsNoTracking();
                if (includeSchemas)
                {
                    query = query.Include(t => t.Schemas);
                }
                var result = await (from t in query
                                    where !string.IsNullOrEmpty(t.Name)
                                    select t)
                                    .ToListAsync();
                if (includeSchemas)
                {
                    // In-memory sort after fetching (needed for EF relationships ordering)
                    result.ForEach(t => t.Schemas = t.Schemas?.OrderBy(s => s.Index).ToList());
                }
                return result;
            }
        }
        #endregion

        #region Formula handling
        private static Expression<Func<Schema, bool>> HasFormulaKeyword(string keyword) =>
            s => s.IsComputed &&
                 (s.DefaultValue.Contains(keyword) ||
                  s.Computeds.Any(c => c.Condition.Contains(keyword) || c.Value.Contains(keyword)));

        public async Task<List<FormulaTableSummary>> GetFormulaTableSummaries(string keyword, TableVersion version)
        {
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            var tables = await appContext.Tables.AsNoTracking()
                .Where(t => (int)t.VersionApp < (int)version) // select only not formatted tables
                .Select(t => new FormulaTableSummary { TableId = t.Id, TableName = t.Name })
                .ToListAsync();

            if (tables.Count == 0)
                return tables;

            // Get all tables that has at least one formula column contains keyword
            var schemaCountList = await appContext.Schemas.AsNoTracking()
                .Where(HasFormulaKeyword(keyword))
                .Where(s => appContext.Tables.Any(t => t.Id == s.TableId && (int)t.VersionApp < (int)version))
                .GroupBy(s => s.TableId)
                .Select(g => new { TableId = g.Key, Count = g.Count() })
                .ToDictionaryAsync(x => x.TableId, x => x.Count);

            foreach (var item in tables)
            {
                item.SchemaCount = schemaCountList.GetValueOrDefault(item.TableId);
            }
            return tables;
        }

        public async Task<FormulaTableModel> GetFormulaTable(int tableId, string keyword)
        {
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            var schemaList = await appContext.Schemas.AsNoTracking()
                .Where(s => s.TableId == tableId)
                .Where(HasFormulaKeyword(keyword))
                .OrderBy(s => s.Index)
                .Select(s => new FormulaSchemaModel
                {
                    Id = s.Id,
                    DisplayName = s.DisplayName,
                    DefaultValue = s.DefaultValue,
                    Computeds = s.Computeds.Select(c => new FormulaComputedModel
                    {
                        Id = c.Id,
                        Condition = c.Condition,
                        Value = c.Value
                    }).ToList()
                })
                .ToListAsync();

            return new FormulaTableModel { TableId = tableId, Schemas = schemaList };
        }

        public async Task<HashSet<int>> GetTableIdsToConvert(IEnumerable<int> tableIds, string keyword)
        {
            var result = new HashSet<int>();
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            // Ids are queried in chunks of 200 to keep the IN list bounded.
            foreach (var idChunk in tableIds.Chunk(200))
            {
                var ids = idChunk.ToList();

                var schemaList = await appContext.Schemas.AsNoTracking()
                    .Where(s => ids.Contains(s.TableId))
                    .Where(HasFormulaKeyword(keyword))
                    .Select(s => new
                    {
                        s.TableId,
                        s.DefaultValue,
                        Computeds = s.Computeds.Select(c => new
                        {
                            c.Condition,
                            c.Value
                        }).ToList()
                    }).ToListAsync();

                foreach (var s in schemaList)
                {
                    if (result.Contains(s.TableId)) continue;
                    // The keyword filter is only a coarse database prefilter; a table is selected
                    // only if the converter finds at least one actual match.
                    if (HasMatchToConvert(s.DefaultValue) || s.Computeds.Any(c => HasMatchToConvert(c.Condition) || HasMatchToConvert(c.Value))) result.Add(s.TableId);
                }
            }
            return result;
        }

        private static bool HasMatchToConvert(string? formula)
        {
            MatchFormulaConverter.Convert(formula ?? "", out int count);
            return count > 0;
        }

        public async Task UpdateFormulaTables(List<FormulaTableModel> models, TableVersion version)
        {
            if (models.Count <= 0) return;
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);

            var tableIds = models.Select(m => m.TableId).ToList();
            var tables = await appContext.Tables
                .Where(t => tableIds.Contains(t.Id))
                .ToListAsync();

            var schemaIds = models.SelectMany(m => m.Schemas).Select(s => s.Id).ToList();
            var schemas = await appContext.Schemas
                .Include(s => s.Computeds)
                .Where(s => schemaIds.Contains(s.Id))
                .ToDictionaryAsync(s => s.Id);

            foreach (var f in models.SelectMany(m => m.Schemas))
            {
                // Schemas not in the database are skipped; computed rows are only updated, never
                // added or removed.
                if (!schemas.TryGetValue(f.Id, out var entity)) continue;

                entity.DefaultValue = f.DefaultValue;
                foreach (var computedModel in f.Computeds)
                {
                    var existing = entity.Computeds?.FirstOrDefault(c => c.Id == computedModel.Id);
                    if (existing != null)
                    {
                        existing.Condition = computedModel.Condition;
                        existing.Value = computedModel.Value;
                    }
                }
            }
            // Every listed table is stamped with the new version even if none of its schemas
            // changed.
            foreach (var table in tables)
            {
                table.VersionApp = version;
            }
            await appContext.SaveChangesAsync();
        }
        #endregion

        #region GetSchema
        public async Task<Schema> GetSchema(string sqlName, int tableId)
        {
            using var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath);
            // Throws when no schema matches.
            return await appContext.Schemas.Where(s => s.TableId == tableId && s.SqlName == sqlName).FirstAsync<Schema>();
        }
        #endregion

        #region Handle For Delete Table in DB
        public async Task DeleteTable(string tableName)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                //get info table
                var tables = await appContext.Tables.Where(t => t.Name == tableName).ToListAsync();
                var ids = new List<int>();
                if (tables != null)
                {
                    foreach (var table in tables)
                    {
                        ids.Add(table.Id);
                    }
                }
                //get info schemas
                var schemas = await appContext.Schemas.Where(s => ids.Contains(s.TableId)).Include(s => s.Computeds).ToListAsync();
                if (schemas != null)
                {
                    //remove schemas
                    appContext.RemoveRange(schemas);
                }
                appContext.RemoveRange(tables!);
                await appContext.SaveChangesAsync();
            }
        }

        public async Task DeleteTables(List<string> tableListLower)
        {
            using (var appContext = await AppDbContext.GetDBContext(AppSettingUtils.LastProjectPath))
            {
                //get info table
                var tables = await appContext.Tables.Where(t => tableListLower.Contains(t.Name)).ToListAsync();
                var ids = new List<int>();
                if (tables != null)
                {
                    foreach (var table in tables)
                    {
                        ids.Add(table.Id);
                    }
                }
                //get info schemas
                var schemas = await appContext.Schemas.Where(s => ids.Contains(s.TableId)).Include(s => s.Computeds).ToListAsync();
                if (schemas != null)
                {
                    //remove schemas
                    appContext.RemoveRange(schemas);
                }
                appContext.RemoveRange(tables!);
                await appContext.SaveChangesAsync();
            }
        }
        #endregion
    }
}
