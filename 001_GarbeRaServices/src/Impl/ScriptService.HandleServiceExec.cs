/*
 * Takes the JSON result of a script command that has just run and hands it to the service that
 * applies it to the local table store, the chart view or the project explorer. HandleServiceExec
 * switches on the command text and deserializes exec into that command's result model. For
 * analysis and import commands it awaits the matching service and then posts a HandleScriptSuccess
 * event carrying the model. File-management commands instead go through UpdateUIProjectExplorer,
 * which posts an UpdateUITreeView event. AppSettingUtils.IsRunScript is set to false on entry and
 * back to true only when HandleServiceExec reaches its end. GetFileInfoByType and
 * GetChartInfoByType check a target file name against existing tables or charts with the same
 * name, and flag names longer than MAX_CHARACTERS.
 */
using System.Text.Json;
using System.Data;
using System.Resources;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using log4net;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// スクリプト実行サービス
    /// </summary>
    #region Service
    public partial class ScriptService : IScriptService, IBaseService
    {
        #region method
        /// <summary>
        /// execute command and handle after success
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="exec"></param>
        private async Task HandleServiceExec(string cmd, string exec, bool isLastCommand, bool isStepCommand, bool isScript = false, ParsedCmd parsedCmd = null)
        {
            // set flag run script
            AppSettingUtils.IsRunScript = false;
            // object handle script success
            object? objHandleScriptSuccess = null;
            //need handle script success
            bool needHandleScriptSuccess = false;
            // The match is on the exact, case-sensitive command text. A cmd that matches no case
            // does nothing in the switch, so no event is posted, but IsRunScript is still set back
            // to true below.
            switch (cmd)
            {
                // IMPORT and IMPORT FOLDER share one result model. The model is stored in
                // objHandleScriptSuccess so it can be posted later, and it is cast back to pass it
                // to the schema-table creation.
                case "IMPORT":
                case "IMPORT FOLDER":
                    {
                        // JsonSerializer throws JsonException on malformed JSON. That exception
                        // leaves the method before any service call or event, and IsRunScript
                        // stays false.
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ImportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // run create table
                        await _importServices.CreateDataSchemaTable((ImportExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // OPEN deserializes and opens the table only when this is the last command of a
                // full run, not a step run. In any other case nothing is stored and no success
                // event is posted.
                case "OPEN":
                    {
                        // want to open file after run script success 
                        if (isStepCommand == false && isLastCommand)
                        {
                            // Unlike the other cases, the value kept for the success event is the
                            // return value of OpenTable, not the deserialized model.
                            objHandleScriptSuccess = _openService.OpenTable(JsonSerializer.Deserialize<OpenExecResModel>(exec));
                            needHandleScriptSuccess = true;
                        }
                    }
                    break;
                // DEFINE, RENAME FIELD, DELETE FIELD and DEFINE TYPE FIELD all read a
                // DefineExecResModel. They differ only in which table-service handler is awaited.
                case "DEFINE":
                    {
                        // The await completes the service update before the success event is built
                        // below. Subscribers to HandleScriptSuccess therefore see the already
                        // updated store.
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // run process save database sqlite
                        await _tableService.HandleDefineField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "RENAME FIELD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // Rename table information to the database after successful upload to HDF5.
                        await _tableService.HandleRenameField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DELETE FIELD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // Delete table information to the database after successful upload to HDF5.
                        await _tableService.HandleDeleteField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DEFINE TYPE FIELD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DefineExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // Change table information to the database after successful upload to HDF5.
                        await _tableService.HandleDefineTypeField((DefineExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // From here each analysis command follows the same three steps: deserialize its
                // own result model, mark the success event as needed, and await the service that
                // records the result.
                case "SUMMARIZE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SummaryExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // Change table information to the database after successful upload to HDF5.
                        await _summaryService.HandleSummary((SummaryExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "CROSSTAB":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<CrossTotalExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // Change table information to the database after successful upload to HDF5.
                        await _crosstabService.HandleCrossTotal((CrossTotalExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "SORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SortExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // Change table information to the database after successful upload to HDF5.
                        await _sortService.HandleSort((SortExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // No service is called for EXTRACT EXCELINFO. The model reaches subscribers only
                // through the HandleScriptSuccess event.
                case "EXTRACT EXCELINFO":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ExtractExcelInformationExecResModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                case "EXTRACT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ExtractExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // handle extract for database
                        await _extractService.HandleAfterExecuteExtract((ExtractExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "APPEND":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<AppendExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // handle after execute append
                        await _appendService.HandleAppend((AppendExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // JOIN and FUZZYJOIN are both handled by _joinService, through different methods
                // and result models.
                case "JOIN":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<JoinExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _joinService.HandleJoin((JoinExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // EXPORT only forwards its model through the success event. No service update is
                // run.
                case "EXPORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ExportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // value need to handle so skip
                    }
                    break;
                case "SAMPLE ON":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SampleExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        // handle to create hdf5 and db
                        await _sampleService.HandleSample((SampleExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "COMPLEMENT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<ComplementExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _complementService.HandleAfterExecuteComplement((ComplementExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "KEYWORDEXTRACT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<KeywordExtractExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _keywordExtractService.HandleAfterExecuteKeywordExtract((KeywordExtractExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DUPLICATES":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DuplicatesExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _duplicatesService.HandleAfterExecuteDuplicates((DuplicatesExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "AGE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<AgeExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _statisticDataService.HandleAge((AgeExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // EVALUATE, like EXPORT, DOCUMENT and FOLDEREXPORT, only deserializes and posts
                // its model.
                case "EVALUATE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SampleEvaluationExecResModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                case "COMPILE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<CompileExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _compileService.HandleCompile((CompileExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "GROUPSUM":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<GroupSumExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _groupSumService.HandleGroupSum((GroupSumExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // GAPS, BENFORD, DOCUMENT and FUZZYDUP deserialize into models whose names end in
                // ExecuteModel rather than ExecResModel. The JSON from exec must match those
                // types.
                case "GAPS":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<GapsExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                        await _gapsService.HandleGaps((GapsExecuteModel)objHandleScriptSuccess);
                    }
                    break;
                case "SEQUENCE":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<SequenceExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _sequenceService.HandleSequence((SequenceExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "BENFORD":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<BenfordExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                        await _benfordService.HandleBenford((BenfordExecuteModel)objHandleScriptSuccess);
                    }
                    break;
                case "VERIFY":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<VerifyExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _verifyService.HandleVerify((VerifyExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DOCUMENT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DocumentExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                case "FUZZYDUP":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<FuzzydupExecuteModel>(exec);
                        needHandleScriptSuccess = true;
                        await _fuzzydupService.HandleFuzzydup((FuzzydupExecuteModel)objHandleScriptSuccess);
                    }
                    break;
                case "FOLDEREXPORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<FolderExportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                    }
                    break;
                case "FUZZYJOIN":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<FuzzyJoinExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _joinService.HandleFuzzyJoin((FuzzyJoinExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "GROUPEXTRACT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<GroupExtractExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _groupExtractService.HandleGroupExtract((GroupExtractExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // TEMPLATE IMPORT creates its schema table through _templateImportService, in the
                // same way IMPORT uses _importServices.
                case "TEMPLATE IMPORT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<TemplateImportExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _templateImportService.CreateDataSchemaTable((TemplateImportExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "DEVIATION":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<DeviationExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _deviationService.HandleDeviation((DeviationExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "HISTOGRAM":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<HistogramExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _histogramService.HandleHistogram((HistogramExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "STRATIFY":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<StratifyExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _stratifyService.HandleStratify((StratifyExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "TEXTSPLIT":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<TextSplitExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _textSplitService.HandleTextSplit((TextSplitExecResModel)objHandleScriptSuccess);
                    }
                    break;
                case "VSTACK":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<VStackExecResModel>(exec);
                        needHandleScriptSuccess = true;
                        await _vStackService.HandleVStack((VStackExecResModel)objHandleScriptSuccess);
                    }
                    break;
                // The chart-data result is only posted with the success event. No service is
                // awaited here.
                case "CREATE DATA CHART":
                    {
                        objHandleScriptSuccess = JsonSerializer.Deserialize<CreateDataChartExecResModel>(exec);
                        // when save chart => create data => export chart => create chart custom
                        needHandleScriptSuccess = true;
                    }
                    break;
                // needHandleScriptSuccess stays false here, so no HandleScriptSuccess event is
                // posted. This is the only case that passes parsedCmd on, and parsedCmd defaults
                // to null when the caller omits it.
                case "CHART EXPORT":
                    {
                        CreateDataChartExecResModel? createChartRes = JsonSerializer.Deserialize<CreateDataChartExecResModel>(exec);
                        // to export chart create data chart then open chart with type: export format
                        await _chartService.OpenChartHidden(createChartRes, parsedCmd);
                    }
                    break;
                // CREATE SCRIPT posts no success event. It refreshes the tree and may ask for the
                // new script to be opened.
                case "CREATE SCRIPT":
                    {
                        // create script command, need to handle open then create file script
                        BaseDirectoryExecResModel? createRes = JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec);
                        // exec is deserialized a second time for the explorer update. The tree
                        // event is posted before the open-script event.
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                        // want to open file create script after run script success 
                        if (!createRes.IsDir && isLastCommand)
                        {
                            // The open request is posted only for a created file, not a folder,
                            // and only on the last command. Unlike OPEN, step mode is not checked
                            // here.
                            _eventBusService.PostEvent(createRes.CurrentPath, "OpenScriptAfterCreate");
                        }
                    }
                    break;
                case "CREATE CHART":
                    {
                        // The chart is opened only when all four conditions hold: this is not a
                        // step run, this is the last command, the call comes from a script, and
                        // the result is a file rather than a folder. The same exec is read once as
                        // a directory result for the test and again as chart data for the open.
                        if (isStepCommand == false && isLastCommand && isScript && !JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec)!.IsDir)
                        {
                            _chartService.OpenChart(JsonSerializer.Deserialize<CreateDataChartExecResModel>(exec));
                        }
                        // The tree is refreshed whether or not the chart was opened.
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
                // These creations need only the tree refresh. Per the existing note, the progress
                // bar and message box are handled in the UI.
                case "CREATE SOURCE":
                case "CREATE EXPORT":
                case "CREATE TABLE":
                    {
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
                // The log files are updated and awaited before the tree refresh. The same exec is
                // read both as a rename result and as a directory result.
                case "RENAME LOG":
                    {
                        // need to Delete and Rename Log files
                        await _logService.UpdateOldLogFile(JsonSerializer.Deserialize<RenameExecResModel>(exec));
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
                // A renamed table first removes the stored table named after the result path. The
                // stored path data is then updated, and the tree is refreshed last.
                case "RENAME TABLE":
                    {
                        BaseDirectoryExecResModel? resTableRename = JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec);
                        // In case table rename is file
                        if (resTableRename.IsDir == false)
                        {
                            // The name is the file name without its extension. For example,
                            // CurrentPath "...\\Tables\\Sales.hdf5" gives "Sales", which is passed
                            // to DeleteTable.
                            string tableName = Path.GetFileNameWithoutExtension(resTableRename.CurrentPath);
                            await _tableService.DeleteTable(tableName);
                        }
                        // update value
                        await _tableService.HandlePathTable(resTableRename);
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<RenameExecResModel>(exec));
                    }
                    break;
                // Renames of scripts, sources, exports and charts touch no stored data. Only the
                // tree is refreshed.
                case "RENAME SCRIPT":
                case "RENAME SOURCE":
                case "RENAME EXPORT":
                case "RENAME CHART":
                    {
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<RenameExecResModel>(exec));
                    }
                    break;
                // For COPY TABLE, the stored table paths are updated and awaited before the tree
                // refresh.
                case "COPY TABLE":
                    {
                        await _tableService.HandlePathTable(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<RenameExecResModel>(exec));
                    }
                    break;
                // Copies of non-table objects only refresh the tree.
                case "COPY LOG":
                case "COPY CHART":
                case "COPY SCRIPT":
                case "COPY SOURCE":
                case "COPY EXPORT":
                    {
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
                // MOVE TABLE updates the stored table paths before refreshing the tree, in the
                // same order as COPY TABLE.
                case "MOVE TABLE":
                    {
                        await _tableService.HandlePathTable(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
                // Moves of non-table objects only refresh the tree.
                case "MOVE LOG":
                case "MOVE CHART":
                case "MOVE SCRIPT":
                case "MOVE SOURCE":
                case "MOVE EXPORT":
                    {
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
                // DELETE TABLE also goes through HandlePathTable before the tree refresh.
                case "DELETE TABLE":
                    {
                        await _tableService.HandlePathTable(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
                // Deletes of non-table objects only refresh the tree.
                case "DELETE SCRIPT":
                case "DELETE SOURCE":
                case "DELETE EXPORT":
                case "DELETE CHART":
                case "DELETE LOG":
                    {
                        // handle in UI (process bar + success message box)
                        UpdateUIProjectExplorer(JsonSerializer.Deserialize<BaseDirectoryExecResModel>(exec));
                    }
                    break;
            }
            // Only cases that set needHandleScriptSuccess post the success event. NeedOpenTabPage
            // is true only when the run is not a step run and this is the last command. For
            // example, isStepCommand=false and isLastCommand=true gives true, while any step run
            // gives false.
            if (needHandleScriptSuccess)
            {
                // post event project explorer view and script editpage
                BaseHandleScriptSuccess entityEvent = new BaseHandleScriptSuccess()
                {
                    NeedOpenTabPage = (isStepCommand == false && isLastCommand),
                    ObjectExec = objHandleScriptSuccess
                };
                // "HandleScriptSuccess" is the event key that subscribers use. ObjectExec holds
                // whichever model or OpenTable result the matched case stored.
                _eventBusService.PostEvent(entityEvent, "HandleScriptSuccess");
            }
            // set flag not run script
            AppSettingUtils.IsRunScript = true;
        }

        /// <summary>
        /// update project explorer view
        /// </summary>
        /// <param name="resExecute"></param>
        private void UpdateUIProjectExplorer(BaseDirectoryExecResModel resExecute)
        {
            // Only folder results from RENAME or MOVE are enriched. For them, ListTableInFolder
            // receives the full paths of every script or table file under the folder's current
            // path, searched recursively, so subscribers can update each item inside the folder.
            // Every other result is posted unchanged.
            if (resExecute.IsDir)
            {
                // only handle move and rename case
                if (resExecute.CommandType == Constants.CommandType.RENAME || resExecute.CommandType == Constants.CommandType.MOVE)
                {
                    // handle script
                    if (resExecute.ObjectType == ObjectType.SCRIPT)
                    {
                        // A folder of script objects collects *.scp files, and table objects
                        // collect *.hdf5 files. Any other object type leaves ListTableInFolder as
                        // it was.
                        resExecute.ListTableInFolder = Directory.GetFiles(resExecute.CurrentPath ?? "", "*.scp", SearchOption.AllDirectories);
                    }
                    // handle table
                    else if (resExecute.ObjectType == ObjectType.TABLE)
                    {
                        resExecute.ListTableInFolder = Directory.GetFiles(resExecute.CurrentPath ?? "", "*.hdf5", SearchOption.AllDirectories);
                    }
                }
            }
            // post event project explorer view and script editpage
            _eventBusService.PostEvent(resExecute, "UpdateUITreeView");
        }

        /// <summary>
        /// Builds the file info for a table target. IsExist reflects the given path. An existing
        /// stored table with the same base name, whose file is still on disk, triggers a
        /// confirmation. A Yes answer records the duplicate, a No answer throws, and a name that is
        /// too long is flagged.
        /// </summary>
        private async Task<MIVENORFileInfo> GetFileInfoByType(string fileName, bool isScript)
        {
            // An empty TableNameDuplicate means no confirmed duplicate. It changes only after a
            // Yes confirmation below.
            var fileInfo = new MIVENORFileInfo
            {
                IsExist = File.Exists(fileName),
                TableNameDuplicate = ""
            };
            // The lookup uses the file name without extension and ignores case. So "sales.hdf5"
            // finds a stored table named "Sales", and null means no such table.
            var tableInfo = await this._tableService.GetTableMainByNameCaseInsensitive(Path.GetFileNameWithoutExtension(fileName));
            if (tableInfo != null)// file info exist => confirm select Yes => update
            {
                // The project folder is the directory that contains LastProjectPath. FileFullPath
                // is then joined under the table folder, so here it is treated as relative to that
                // folder. Path.Combine returns FileFullPath alone if it is rooted.
                var pathFolder = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                var pathFileExists = Path.Combine(Path.Combine(pathFolder, TABLE_FORDER_IN_PROJECT), tableInfo.FileFullPath);
                // When the record exists but its file is missing, there is no prompt and no
                // duplicate is recorded.
                if (File.Exists(pathFileExists))
                {
                    // select Yes = 6; select No = 7
                    UIService _uiService = new UIService("020020-045", new List<string> { tableInfo.Name, tableInfo.FileFullPath });
                    // For script runs the answer is taken as Yes, so no dialog is shown and an
                    // existing table is always confirmed.
                    var result = isScript ? DialogResult.Yes : _uiService.ConfirmMessage();
                    if (result == DialogResult.Yes)
                    {
                        // The confirmed duplicate's name, the answer and its stored relative path
                        // are returned so the caller can act on the existing table.
                        fileInfo.TableNameDuplicate = tableInfo.Name;
                        fileInfo.Confirm = result;
                        fileInfo.PathConfirm = tableInfo.FileFullPath;
                    }
                    else
                    {
                        // Declining aborts the operation with the same message code that the
                        // dialog used.
                        throw new ServiceException(new MIVENORResError { Detail = "020020-045" });
                    }
                }
            }
            // The length check counts the file name including its extension. It runs after the
            // duplicate handling, so a confirmed duplicate can still come back marked Invalid,
            // with the name as the error parameter.
            if (Path.GetFileName(fileName).Length > MAX_CHARACTERS)
            {
                fileInfo.Invalid = true;
                fileInfo.ErrorCode = "020020-021";
                fileInfo.ErrorParam = new List<string> { Path.GetFileName(fileName) };
                return fileInfo;
            }
            return fileInfo;
        }

        /// <summary>
        /// Builds the file info for a chart target. When the exact path already exists it returns
        /// at once, skipping both the duplicate scan and the length check. Otherwise it looks for a
        /// .duckdb file with the same name anywhere under the project's chart folder.
        /// </summary>
        private static MIVENORFileInfo GetChartInfoByType(string fileName, bool isScript)
        {
            var fileInfo = new MIVENORFileInfo
            {
                IsExist = File.Exists(fileName),
                TableNameDuplicate = ""
            };
            // An exact path match returns early with TableNameDuplicate still empty and Invalid
            // unset.
            if (fileInfo.IsExist)
            {
                return fileInfo;
            }
            // The search starts at LastProjectInfo.Path joined with the chart folder and covers
            // all subfolders. This differs from GetFileInfoByType, which starts from the directory
            // of LastProjectPath.
            var listFiles = Directory.EnumerateFiles(Path.Combine(AppSettingUtils.LastProjectInfo.Path, CHART_FORDER_IN_PROJECT), "*.duckdb", SearchOption.AllDirectories).ToList();
            foreach (var file in listFiles)
            {
                // handle get name without extension to compare case insensitive
                var tableName = Path.GetFileNameWithoutExtension(file);
                // Names are compared after lowercasing both sides without extensions. For example,
                // the target "Report.duckdb" matches an existing "REPORT.duckdb" in any subfolder.
                if (tableName.ToLower() == Path.GetFileNameWithoutExtension(fileName).ToLower())
                {
                    // select Yes = 6; select No = 7
                    UIService _uiService = new UIService("020020-045", new List<string> { tableName, tableName });
                    // Script runs again take Yes without showing a dialog.
                    var result = isScript ? DialogResult.Yes : _uiService.ConfirmMessage();
                    if (result == DialogResult.Yes)
                    {
                        // PathConfirm holds only the bare chart name, not a path as in the table
                        // variant.
                        fileInfo.TableNameDuplicate = tableName;
                        fileInfo.Confirm = result;
                        fileInfo.PathConfirm = tableName;
                        // The scan stops at the first confirmed match, so later files with the
                        // same name are not checked.
                        break;
                    }
                    else
                    {
                        // Declining the confirmation throws, which stops the scan and the
                        // operation.
                        throw new ServiceException(new MIVENORResError { Detail = "020020-045" });
                    }
                }
            }
            // The same length rule as for tables is applied to the file name including its
            // extension. The chart folder is searched before an over-long name is flagged.
            if (Path.GetFileName(fileName).Length > MAX_CHARACTERS)
            {
                fileInfo.Invalid = true;
                fileInfo.ErrorCode = "020020-021";
                fileInfo.ErrorParam = new List<string> { Path.GetFileName(fileName) };
                return fileInfo;
            }
            return fileInfo;
        }

        #endregion
    }
    #endregion
}
