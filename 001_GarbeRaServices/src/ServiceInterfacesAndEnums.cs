/*
 * Declares the service contracts and shared enums used across the program. The interfaces cover
 * table and schema management, Windows scheduled tasks, the verify, vstack, text-split and
 * template-import script runs, user-interface dialogs and a local web server, and all of them
 * extend IBaseService. Several Execute methods take a model plus an optional CallbackDelegate and
 * return a BaseExecScript, and a matching Handle method accepts the corresponding exec-result
 * model. The enums carry no explicit values except DriveServiceEnum and the TableVersion alias, so
 * their integers follow declaration order.
 */
using CredentialManagement;

using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using Microsoft.Win32.TaskScheduler;
using Task = System.Threading.Tasks.Task;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v3;
using Google.Apis.Services;
using System.IO;
using System.Text.Json;
using System.Web;
using Microsoft.EntityFrameworkCore;
using GarbeRa.Services.Database;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json;
using log4net;
using GarbeRa.Services.Database.Models;
using System.Data.Common;
using System.Security.Cryptography;
using CsvHelper;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.Identity.Client;
using System.Security.Principal;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using System.Windows.Forms;
using IOFile = System.IO.File;
using WinFormsApp = System.Windows.Forms.Application;

namespace GarbeRa.Services
{
    /// <summary>
    /// Table, schema and field operations. The optional flags IsIgnoreCommand,
    /// IsUpdateFieldToSaveLog and IsWriteLog all default to false, so callers that omit them get
    /// the false behaviour.
    /// </summary>
    public interface ITableService : IBaseService
    {
        Task<ListTableResModel> GetTableData(TableReqModel paramsTable);
        /// <summary>
        /// Returns a DefineExecResModel, the same type that HandleDefineField, HandleDeleteField,
        /// HandleRenameField and HandleDefineTypeField accept.
        /// </summary>
        Task<DefineExecResModel> CreateNewField(CreateNewFieldModel model, CallbackDelegate callbackExecute, bool IsIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false);
        Task CreateSchema(Schema model);
        Task<Schema> GetSchema(string sqlName, int tableId);
        Task UpdateSchemas(List<Schema> models, CallbackDelegate callbackExecute, bool IsIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false);
        Task HandleDefineField(DefineExecResModel model);
        void CheckInvalidFieldName(List<string> FieldNames, bool isFieldName = true);
        Task<Schema> CheckAddNewColumn(int tableId, int indexColumn);
        /// <summary>
        /// Both flags default to true, so a call passing only the path asks for the primary table
        /// together with its schemas.
        /// </summary>
        Task<Table> GetTableInfoByPath(string path, bool isGetTablePrimary = true, bool includeSchemas = true);
        Task HandlePathTable(BaseDirectoryExecResModel data);
        Task UpdateVituralSchemas(List<Schema> models);
        Task DeleteVituralSchemas(DeleteFieldModel model, int tableId, bool IsWriteLog = false, bool IsIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false);
        Task DeleteMultipleVituralSchemas(List<DeleteFieldModel> model, int tableId, bool IsWriteLog = false, bool IsIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false);
        Task<List<Table>> GetListTableInfoByPath(string path, bool includeSchemas = true);
        Task<List<Table>> GetListTableProject(bool includeSchemas = true);
        /// <summary>
        /// Formula-table methods take a TableVersion. Passing TableVersion.Current is the same as
        /// passing MatchArgOrder, because both have the value 1.
        /// </summary>
        Task<List<FormulaTableSummary>> GetFormulaTableSummaries(string keyword, TableVersion version);
        Task<FormulaTableModel> GetFormulaTable(int tableId, string keyword);
        Task<HashSet<int>> GetTableIdsToConvert(IEnumerable<int> tableIds, string keyword);
        Task UpdateFormulaTables(List<FormulaTableModel> models, TableVersion version);
        Task DeleteTable(string tableName);
        Task DeleteTables(List<string> tableListLower);
        Task<Table> GetTableByTableName(string TableName);
        Task<Table> GetTableByPath(string path);
        Task<Table> GetTableMainByNameCaseInsensitive(string tableName);
        Task<Table> GetTableMainProject(string path);
        Task<Table> GetTableReference(string tablePath, string projectPath);
        Task HandleDeleteField(DefineExecResModel models);
        Task HandleRenameField(DefineExecResModel models);
        Task HandleDefineTypeField(DefineExecResModel models);
        Task UpdateFieldWidth(Table table);
        Task CheckDependentColumn(List<Schema> models);
        Task RenameField(List<Schema> models, CallbackDelegate callbackExecute, bool IsIgnoreCommand = false, bool IsUpdateFieldToSaveLog = false);
        Task<List<string>> GetFilterHistories(string path);
        /// <summary>
        /// The id is nullable, and pathtable is optional.
        /// </summary>
        Task SetFilterHistories(int? id, string filterCondition, string pathtable = "");
        /// <summary>
        /// This method and the one after it are synchronous void members, unlike most of this
        /// interface, so callers cannot await them.
        /// </summary>
        void DeleteFilterHistorysByTable(int id);
        void DeleteFilterHistoryByReferenceProjectName(string referenceProjectName);
        Task<bool> CheckTableExistByPath(string path);
        Task SaveCellColors(List<ColorTable> coloringEntries);
        Task DeleteCellColors(List<ColorTable> coloringEntries);
        Task<List<ColorTable>> GetCellColors(string tableName);
        Task UpdateTableFreezeeValue(int idTable, CellSelectedFreezee cellSelectedFreezee);
        Task ToggleInvisibleColumnTable(string pathTable, bool invisible, List<int> columns);
        Task<DataColumnTableResModel> GetDataColumn(TableReqModel model);
        Task<List<List<string>>> GetDataPreviewChart(int id, string tableName, string referenceTableName);
        Task<Table> GetTableReferenceAsync(string pathTable, bool isPrimaryTable = true);
        Task<List<Table>> GetListTableReference(string tableNameNotSelect = null);
        /// <summary>
        /// Has the same parameter and return types as GetTableData, so the two can be swapped at a
        /// call site without other changes.
        /// </summary>
        Task<ListTableResModel> GetTableDataWithoutLog(TableReqModel paramsTable);
    }
    /// <summary>
    /// The scheduler types are fully qualified here because the Task alias above points to
    /// System.Threading.Tasks. UpdateAllTaskWorkingDirectory therefore returns an awaitable task,
    /// not a scheduled task.
    /// </summary>
    public interface ITaskSchedulerService : IBaseService
    {
        List<Microsoft.Win32.TaskScheduler.Task> GetAllTask();
        /// <summary>
        /// Both lookup keys are optional and default to null, so a caller can pass either the name
        /// or the id.
        /// </summary>
        Microsoft.Win32.TaskScheduler.Task GetInfoTask(string taskName = null, string taskId = null);
        void CreateTask(string taskName, IEnumerable<Trigger> listTrigger, DataTaskSchedulerModel DataTaskSchedulerModel);
        void EditTask(string taskName, string taskId, string resultTask, IEnumerable<Trigger> listTrigger, string action);
        void DeleteTask(string taskName);
        bool ValidateWindowsUser(string username, string password, string domain = null);
        /// <summary>
        /// Returns a non-nullable DateTime, so the signature has no null value for trigger sets
        /// that never fire.
        /// </summary>
        DateTime CalculateNextRunTime(IEnumerable<Trigger> triggers);
        Task UpdateAllTaskWorkingDirectory();
    }
    public interface IVerifyService : IBaseService
    {
        /// <summary>
        /// The callback defaults to null, so callers may run the verify without receiving progress.
        /// </summary>
        Task<BaseExecScript> ExecuteVerify(VerifyModel model, CallbackDelegate callbackExecute = null);
        Task HandleVerify(VerifyExecResModel model);
        void RemoveFileTemporary(ParsedScriptVerify model);
    }
    public interface IVStackService : IBaseService
    {
        Task HandleVStack(VStackExecResModel model);
        Task<BaseExecScript> ExecuteVStack(VStackModel model, CallbackDelegate callbackExecute = null);
        void RemoveFileTemporary(CommandOptionsVStackModel model);
    }
    public interface ITextSplitService : IBaseService
    {
        Task<BaseExecScript> ExecuteTextSplit(TextSplitModel model, CallbackDelegate callbackExecute = null);
        Task HandleTextSplit(TextSplitExecResModel model);
        void RemoveFileTemporary(CommandOptionsTextSplitModel model);
    }
    public interface ITemplateImportService : IBaseService
    {
        Task<BaseExecScript> ExecuteTemplateImport(TemplateImportModel model, CallbackDelegate callbackExecute = null);
        void RemoveFileTemporary(ParsedScriptCrosstab model);
        Task CreateDataSchemaTable(TemplateImportExecResModel exec);
        Task<TemplateImportResModel> GetDataTemplateFile(TemplateFileModel param);
    }
    /// <summary>
    /// Uses System.Windows.Forms types, DialogResult and Form, so implementations are tied to
    /// WinForms.
    /// </summary>
    public interface IUIService : IBaseService
    {
        DialogResult ShowConfirmMessage(string nessage, List<string> param);
        void ShowFormAppendIncomplete(ServiceException serviceException);
        void ShowFormValidate(ServiceException serviceException);
        bool ShowProxySettingForm();
        void ShowError(string message);
        void ShowFormExportLogScript(List<string> listLog, List<GarbeRa.Services.Database.Models.Log> logsScriptDetail);
        void SetCurrentMainForm(Form mainForm);
        void ForceShowApplicationOnScreen();
    }
    /// <summary>
    /// Start returns an awaitable task, while Stop and the port accessors are synchronous.
    /// </summary>
    public interface IWebService : IBaseService
    {
        int GetPort();
        void SetPort(int port);
        Task Start();
        void Stop();
    }
}

namespace GarbeRa.Services.Constants
{
    public enum RANKING_STATUS
    {
        UP,
        DOWN,
        NOT_CHANGE,
    }

    /// <summary>
    /// Values are implicit: NONE_CMD is 0 and EXTRACT is 1. Inserting a member anywhere but the end
    /// shifts the integer of every later member. default(COMMAND_TYPE_CPP) is NONE_CMD.
    /// </summary>
    public enum COMMAND_TYPE_CPP
    {
        NONE_CMD,
        EXTRACT,
        OPEN_TABLE,
        OPEN,
        SORT,
        JOIN,
        SUMMARIZE,
        APPEND,
        SAMPLE,
        CROSS_TAB,
        EVALUATE,
        FORMAT_COLUMN,
        AGE,
        DEFINE_FIELD,
        DELETE_FIELD,
        EXPORT,
        COMPLEMENT,
        VALIDATE_FORMULA,
        GROUPSUM,
        IMPORT_CSV,
        CSV_PREVIEW,
        EXCEL_PREVIEW,
        IMPORT_EXCEL,
        COMPILE,
        IMPORT_FOLDER_EXCEL,
        IMPORT_FOLDER_CSV,
        SAMPLE_SIZE,
        DELETE_DIR,
        COPY_FILE,
        COPY_FOLDER,
        MOVE_FILE,
        MOVE_FOLDER,
        CREATE_FILE,
        CREATE_FOLDER,
        GAPS,
        RENAME_FILE,
        RENAME_FOLDER,
        RENAME_FIELD,
        VALIDATE_DELETE_FIELD,
        UPDATE_PROJECT,
        SEQUENCE,
        BENFORD,
        VERIFY,
        DOCUMENT,
        DUPLICATES,
        XML_PREVIEW,
        XML_DATA_PREVIEW,
        IMPORT_XML,
        FUZZYDUP,
        FUZZYJOIN,
        FOLDER_EXPORT,
        DOCUMENT_PREVIEW,
        GROUP_EXTRACT,
        DOCUMENT_INSERT,
        TEMPLATE_IMPORT,
        GET_PREVIEW_EXTRACT_EXCEL_INFO,
        EXTRACT_EXCELINFO,
        DEVIATION,
        KEYWORD_EXTRACT,
        HISTOGRAM,
        STRATIFY,
        TEXTSPLIT,
        DEFINE_TYPE_FIELD,
        VSTACK,
        EMAIL_PREVIEW,
        IMPORT_EMAIL,
        CREATE_CHART,
        CREATE_DATA_CHART,
        DEFINE_RELATION,
        DEFINE_RELATION_CHART,
        GET_CHART_CONFIG,
        SAVE_CHART_CONFIG,
        SELECTED_DATASET_CHART,
        SELECTED_SLICER_ITEM,
        SAVE_RELATION_TABLE_POSITION,
        VALIDATE_RELATIONSHIP,
        REMOVE_RELATIONSHIP,
        GET_PREVEW_DATA_TABLE,
        EXPORT_CHART_DATA_TO_CSV,
        REFRESH_DATA_CHART,
        FORMAT_TABLE,
        ADB_GET_LIST_TABLES,
        ADB_PREVIEW,
        IMPORT_ACCESS,
        COLUMN_DATA,
        IMPORT_FOLDER_EMAIL,
        CHART_EXPORT,
        VALIDATION_IMPORT_DRIVE,
        GET_LIST_SHEET_NAME,
        EXTRACT_SAMPLE,
        OPEN_TABLE_NO_LOG,
        // Listed by MainForm among the quick commands.
        CreateProject,
        InstallRAnalytics,
    }
    public enum CHART_TYPE
    {
        STACKED_COLUMN,
        STACKED_BAR,
        CLUSTERED_COLUMN,
        CLUSTERED_BAR,
        FULL_STACKED_COLUMN,
        FULL_STACKED_BAR,
        LINE,
        AREA,
        STACKED_AREA,
        FULL_STACKED_AREA,
        LINE_AND_STACKED_COLUMN,
        LINE_AND_CLUSTERED_COLUMN,
        FUNNEL,
        SCATTER,
        PIE,
        DONUT,
        TREE_MAP,
        GAUGE,
        CARD,
        SLICER,
        TABLE,
        MAP,
    }
    public enum FreezeTableViewType
    {
        RowAndColumn,
        Column,
        Row,
        Cancel
    }
    public enum SampleType
    {
        RECORD,
        MONETARY_UNIT,
    }
    public enum SelectionMethodSample
    {
        INTERVAL,
        RANDOM,
    }
    public enum StatisticType
    {
        INCLUDE,
        ENCLUDE,
    }

    public enum OutputFileType
    {
        CSV,
        EXCEL,
    }
    /// <summary>
    /// SCREEN is 0, TABLE 1 and GRAPH 2, with vertical 3 and horizontal 4. The lowercase names come
    /// out lowercase from ToString, for example "vertical".
    /// </summary>
    public enum OutputType
    {
        SCREEN,
        TABLE,
        GRAPH,
        // The split direction SplitForm's option control offers; no service reads these.
        vertical,
        horizontal,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// The lowercase member names are what ToString returns, for example DataType.int32 gives
    /// "int32". Enum.Parse without ignoreCase needs that exact casing.
    /// </summary>
    public enum DataType
    {
        str,
        int32,
        int64,
        float32,
        float64,
        datetime
    }

    /// <summary>
    /// C is 0, D is 1, N is 2 and F is 3. The frontend enum orders the same letters differently, so
    /// casting between the two by integer maps C to INT; convert them by name instead.
    /// </summary>
    public enum DataTypeToScriptInBackend
    {
        C,
        D,
        N,
        F,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// INT is 0, N is 1, C is 2 and D is 3.
    /// </summary>
    public enum DataTypeToScriptInFrontend
    {
        INT,
        N,
        C,
        D,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// The explicit byte values fix each member's number regardless of order. Casting an undefined
    /// byte such as 4 still compiles and yields a value for which Enum.IsDefined returns false.
    /// </summary>
    public enum DriveServiceEnum : byte
    {
        None = 0,
        OneDrive = 1,
        GoogleDrive = 2,
        BoxDrive = 3,
    }
}
namespace GarbeRa.Services.Constants
{
    public enum FunctionAxis
    {
        SUM,
        MAX,
        MIN,
        AVG,
        COUNT
    }
}
namespace GarbeRa.Services.Constants
{
    public enum LogActionType
    {
        LOGIN,
        OPEN_HOME,
        CLOSE_HOME,
        OPEN_PROJECT,
        CLOSE_APP,
        ERROR,
        // Written when the application closes after saving every script (MIVENORTabControlV2).
        CompletedWork,
    }
}
namespace GarbeRa.Services.Constants
{
    public enum LogFolder
    {
        LogProject,
        LogError,
        LogUpdateFormula,
    }
}
namespace GarbeRa.Services.Constants
{
    public enum LogType
    {
        SCRIPT,
        SOURCE,
        TABLE,
        EXPORT,
        DRAG_DROP,
        RENAME,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// DOUBLE_QUOTES is 0 and SINGLE_QUOTES is 1 here, but OptionQuotationMark declares them the
    /// other way round. An integer cast between the two enums therefore swaps double and single
    /// quotes.
    /// </summary>
    public enum OptionExportQuotationMark
    {
        DOUBLE_QUOTES,
        SINGLE_QUOTES,
        NONE,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// SINGLE_QUOTES is 0, DOUBLE_QUOTES 1, NONE 2 and CUSTOM 3. CUSTOM has no counterpart in
    /// OptionExportQuotationMark.
    /// </summary>
    public enum OptionQuotationMark
    {
        SINGLE_QUOTES,
        DOUBLE_QUOTES,
        NONE,
        CUSTOM,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// Names the two line-ending conventions: carriage return plus line feed, and line feed alone.
    /// </summary>
    public enum OptionTypeBreakLine
    {
        CRLF,
        LF,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// Upper-case and mixed-case members coexist. DELETE is 4 and DeleteData is 8, and they are
    /// distinct values. A case-insensitive parse of "delete" matches only DELETE.
    /// </summary>
    public enum CommandType
    {
        CREATE,
        RENAME,
        COPY,
        MOVE,
        DELETE,
        // What the navigator did, as MIVENORTreeView and MainForm name it.
        Open,
        Update,
        Paste,
        DeleteData
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// None is 28, not 0, so default(ObjectType) is SCRIPT. An uninitialised field of this type
    /// reads as SCRIPT rather than None. EVALUATE (10) and Evaluation are separate members.
    /// </summary>
    public enum ObjectType
    {
        SCRIPT,
        LOG,
        SOURCE,
        TABLE,
        EXPORT,
        CHART,
        SUMMARIZE,
        CROSSTAB,
        PREVIEW,
        AGE,
        EVALUATE,
        SAMPLE,
        SIZE,
        GAPS,
        SEQUENCE,
        BENFORD,
        VERIFY,
        DOCUMENT,
        DUPLICATES,
        FUZZYDUP,
        FOLDER_EXPORT,
        TEMPLATE_IMPORT,
        EXTRACT_EXCELINFO,
        DEVIATION,
        HISTOGRAM,
        STRATIFY,
        TEXTSPLIT,
        VSTACK,
        // Node kinds MainForm tests for: no type, the project, a reference project, SQL and Python
        // files.
        None,
        Project,
        Reference,
        Sql,
        Python,
        // The form a sample size was asked from, as MIVENORLogDetail names it (FormParent.FormStart).
        Evaluation,
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// Current shares the value 1 with MatchArgOrder, so the two compare equal. A switch cannot
    /// list both as cases, and ToString on 1 may return either name.
    /// </summary>
    public enum TableVersion
    {
        Legacy,
        MatchArgOrder,
        Current = MatchArgOrder
    }
}
namespace GarbeRa.Services.Constants
{
    /// <summary>
    /// EXCEL is 0, CSV 1, XML 2, ADB 3 and EMAIL 4.
    /// </summary>
    public enum TypeOfFileImport
    {
        EXCEL,
        CSV,
        XML,
        ADB,
        EMAIL,
    }
}
namespace GarbeRa.Services.Utils
{
    public enum CppMethod
    {
        PARSE_CMD,
        EXECUTE_CMD,
        DEFAULT
    }
}
namespace GarbeRa.Services.Utils
{
    /// <summary>
    /// This HttpMethod in GarbeRa.Services.Utils has the same name as System.Net.Http.HttpMethod.
    /// A file importing both namespaces must qualify the name.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
namespace GarbeRa.Services.Models.API
{
    public enum HandleBatchBtn
    {
        Add,
        Edit,
        Delete
    }
}
namespace GarbeRa.Services.Models.Nova
{
    /// <summary>
    /// The converter attribute makes System.Text.Json write and read these as the lowercase strings
    /// below, for example Like as "like". Newtonsoft.Json, also imported, does not read these
    /// System.Text.Json attributes.
    /// </summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
    public enum ReactionType
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName(@"like")]
        Like,
        [System.Text.Json.Serialization.JsonStringEnumMemberName(@"dislike")]
        Dislike,
        [System.Text.Json.Serialization.JsonStringEnumMemberName(@"comment")]
        Comment,
    }
}
namespace GarbeRa.Services.Models.Nova
{
    /// <summary>
    /// Under System.Text.Json these serialize as hyphenated strings, for example SysScript as
    /// "sys-script", and reading "sys-script" yields SysScript.
    /// </summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
    public enum TypeStep
    {
        [System.Text.Json.Serialization.JsonStringEnumMemberName(@"sys-scenarios")]
        SysScenarios,
        [System.Text.Json.Serialization.JsonStringEnumMemberName(@"sys-script")]
        SysScript,
        [System.Text.Json.Serialization.JsonStringEnumMemberName(@"sys-message")]
        SysMessage,
    }
}
