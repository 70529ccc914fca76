/*
 * Holds the parameter and option types passed between script handling and the data commands; none
 * of these classes has behavior beyond property storage. Each *ParameterCommand derives from
 * BaseParameterCommand (or an import base) and sets the inherited Type to its own runtime class
 * name in its parameterless constructor, so a command carries its own kind as a string. The
 * CommandOptions* classes derive from BaseParsedScript and use JsonPropertyName so
 * System.Text.Json reads snake_case script keys such as "if_stmt" into PascalCase properties. The
 * remaining classes carry table field lists, script log counts and application log data.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Utils.JsonConverter;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// Adds three file counters to the Excel import parameters. All three start at 0, and nothing
    /// here keeps TotalFileCount equal to ImportedFileCount plus CannotImportFileCount, so code
    /// that reports import progress has to update them together.
    /// </summary>
    public class ImportExcelFolderParameterCommand : ImportExcelParameterCommand
    {
        public int TotalFileCount { get; set; }
        public int ImportedFileCount { get; set; }
        public int CannotImportFileCount { get; set; }

        public ImportExcelFolderParameterCommand(): base()
        {
            // GetType() returns the runtime class, so Type becomes
            // "ImportExcelFolderParameterCommand". This body runs after the base constructor, so
            // it also replaces any value the base constructor stored in Type.
            Type = GetType().Name;
        }

    }
    /// <summary>
    /// The extract command carries only the field list. ExtractFields has no initializer, so it is
    /// null until assigned, and consumers must handle null as well as an empty list.
    /// </summary>
    public class ExtractParameterCommand : BaseParameterCommand
    {
        public List<string> ExtractFields { get; set; }

        public ExtractParameterCommand() : base()
        {
            // Every command class in this file repeats this assignment, so right after
            // construction a command's Type equals its own class name. Renaming a class changes
            // the string that Type carries.
            Type = GetType().Name;
        }

    }
    /// <summary>
    /// Keyword search parameters. CaseSensitive and IsKeywordField default to false, and
    /// KeywordSearch is a single string with no length or null check here.
    /// </summary>
    public class KeywordExtractParameterCommand : BaseParameterCommand
    {
        public List<string> KeywordExtractOnFields { get; set; }
        public List<string> KeywordExtractOtherFields { get; set; }
        public bool IsKeywordField { get; set; }
        public bool CaseSensitive { get; set; }
        public string KeywordSearch { get; set; }
        /// <summary>
        /// Maps field names to integers. As a Dictionary it holds each key at most once, so a
        /// repeated field name cannot be stored twice.
        /// </summary>
        public Dictionary<string, int> TargetOtherKeyFieldsInfo { set; get; }
        public KeywordExtractParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }
    /// <summary>
    /// Same shape as the keyword command without the search options: ComplementOnFields and
    /// ComplementOtherFields are two separate lists, both null until set.
    /// </summary>
    public class ComplementParameterCommand : BaseParameterCommand
    {
        public List<string> ComplementOnFields { get; set; }
        public List<string> ComplementOtherFields { set; get; }
        public Dictionary<string, int> TargetOtherKeyFieldsInfo { set; get; }
        public ComplementParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }
    public class JoinParameterCommand : BaseParameterCommand
    {
       
        /// <summary>
        /// JoinType is free text; no value set is enforced here. Nothing in this class checks that
        /// KeyOfPrimaryFieldName and KeyOfSecondaryFieldName have the same length.
        /// </summary>
        public string JoinType { get; set; }
        public List<string> KeyOfPrimaryFieldName { get; set; }
        public List<string> KeyOfSecondaryFieldName { get; set; }
        public List<string> TargetPrimaryFields { get; set; }
        public List<string> TargetSecondaryFields { get; set; }
        public Dictionary<string, int> TargetPrimaryFieldsInfo { get; set; }
        public Dictionary<string, int> TargetSecondaryFieldsInfo { get; set; }

        public JoinParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class AppendParameterCommand : BaseParameterCommand
    {
        public List<string> SelectedTableName { get; set; }
        /// <summary>
        /// NumberOfSelectedTableName is stored apart from SelectedTableName and is not derived from
        /// its Count, so the two can disagree unless the caller sets both.
        /// </summary>
        public int NumberOfSelectedTableName { get; set; }
        public List<int> AppendType { get; set; }

        public AppendParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class DefineFieldParameterCommand : BaseParameterCommand
    {
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public string FieldFormat { get; set; }
        /// <summary>
        /// When this property is serialized or deserialized, System.Text.Json uses
        /// ParseEnscapeJsonConverter instead of the default string handling.
        /// </summary>
        [JsonConverter(typeof(ParseEnscapeJsonConverter))]
        public string FieldDefaultValue { get; set; }
        /// <summary>
        /// Computed comes from the database models namespace. NumberOfFieldComputed, like the other
        /// count properties, is an independent int and is not tied to FieldComputed.Count.
        /// </summary>
        public List<Computed> FieldComputed { get; set; }
        public int NumberOfFieldComputed { get; set; }
        public DefineFieldParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }
    public class SortParameterCommand : BaseParameterCommand
    {
        /// <summary>
        /// Keys are field names and values are strings. The Dictionary contract does not guarantee
        /// enumeration order, so code that needs a sort priority should not rely on the order in
        /// which keys come back.
        /// </summary>
        public Dictionary<string, string> TargetSortFields { get; set; }
        public List<string> OthersExportFields { get; set; }
        /// <summary>
        /// The three Number*Info dictionaries map names to ints and are filled only by callers;
        /// this class never fills them from TargetSortFields.
        /// </summary>
        public Dictionary<string, int> NumberOfTargetSortAscFieldsInfo { set; get; }
        public Dictionary<string, int> NumberOfTargetSortDesFieldsInfo { set; get; }
        public Dictionary<string, int> NumberOfOtherFieldsInfo { set; get; }
        public SortParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class SummarizeParameterCommand : BaseParameterCommand
    {
        public List<string> SummarizeKeyFieldNames { get; set; }
        public List<string> SubSummarizeKeyFieldNames { get; set; }
        public List<string> OthersExportFieldNames { get; set; }
        /// <summary>
        /// SummarizeType is a list of ints with no enum behind it; the meaning of each value
        /// depends on the code that reads it.
        /// </summary>
        public List<int> SummarizeType { get; set; }
        public string SavePath { get; set; }
        public Dictionary<string, int> NumberOfExportFieldsInfo { set; get; }
        public Dictionary<string, int> NumberOfExportSubFieldsInfo { set; get; }
        public Dictionary<string, int> NumberOfExportOthersFieldsInfo { set; get; }
        public SummarizeParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }
    public class CrossTabParameterCommand : BaseParameterCommand
    {
        public List<string> VerticalAxisFieldNames { get; set; }
        /// <summary>
        /// Despite the singular name, HorizontalAxisFieldName is a list. NumberOfSubTotalFields is
        /// a plain int that defaults to 0 and is not computed from SubTotalFieldNames.
        /// </summary>
        public List<string> HorizontalAxisFieldName { get; set; }
        public List<string> SubTotalFieldNames { get; set; }
        public string SavePath { get; set; }
        public Dictionary<string, int> NumberOfVerticalAxisFieldsInfo { set; get; }
        public Dictionary<string, int> NumberOfHorizontalAxisFieldInfo { set; get; }
        public int NumberOfSubTotalFields { set; get; }
        

        public CrossTabParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class AgeParameterCommand : BaseParameterCommand
    {
        /// <summary>
        /// TargetFieldNames is a single string, not a list. StandardDateTime is also kept as text,
        /// so this class does no date parsing or validation.
        /// </summary>
        public string TargetFieldNames { get; set; }
        public string StandardDateTime { get; set; }
        /// <summary>
        /// AgingInterval holds ints. Nothing here sorts them or rejects duplicates or negative
        /// values.
        /// </summary>
        public List<int> AgingInterval { get; set; }
        public List<string> SubTotalFieldName { get; set; }
        public List<string> GroupFieldName { get; set; }
         public bool IncludeStatistics { get; set; }
        public string SavePath { get; set; }
        public int NumberOfSubTotalFields { set; get; }
        public int NumberOfGroupFields { set; get; }
        public AgeParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class ExportParameterCommand : BaseParameterCommand
    {
        public string FileName { get; set; }
        public List<string> TargetExportFieldNames { get; set; }
        public string ExportType { get; set; }
        /// <summary>
        /// TextQuotationMarks passes through ReplaceQuoteIfHaveEnscapeChacracter during JSON
        /// conversion. FolderExportParameterCommand uses the same converter on its property of the
        /// same name.
        /// </summary>
        [JsonConverter(typeof(ReplaceQuoteIfHaveEnscapeChacracter))]
        public string TextQuotationMarks { get; set; }
        public string WorkSheetName { get; set; }

        public ExportParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }
    public class SampleParameterCommand : BaseParameterCommand
    {
        /// <summary>
        /// All sampling values, including interval, start, size, seed and cut-off, are strings. No
        /// parsing or range check happens here, so a non-numeric value passes through unchanged to
        /// the code that consumes the command.
        /// </summary>
        public string SampleType { get; set; }
        public string Method { get; set; }
        public string SampleTargetFieldName { get; set; }
        public string IntervalValue { get; set; }
        public string StartValue { get; set; }
        public string SampleSize { get; set; }
        public string SeederValue { get; set; }
        public string CutOffValue { get; set; }
        public string Population { get; set; }

        public SampleParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }
    public class EvaluationParameterCommand : BaseParameterCommand
    {
        public string SampleEvaluationType { get; set; }
        public string SampleEvaluationTargetFieldNames { get; set; }
        public string SampleSize { get; set; }
        public string DegreeOfReliability { get; set; }
        /// <summary>
        /// NumberOfErrors is a list of strings rather than a count, and AmountResults holds one
        /// entry per recorded item.
        /// </summary>
        public List<string> NumberOfErrors { get; set; }
        public List<AmountResultEvaluation> AmountResults { get; set; }
        public EvaluationParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    /// <summary>
    /// Both values bind to snake_case JSON keys and stay strings, so amounts are not parsed as
    /// numbers while the JSON is read.
    /// </summary>
    public class AmountResultEvaluation
    {
        [JsonPropertyName("item_amount_recorded")]
        public string ItemAmountRecorded { get; set; }
        [JsonPropertyName("test_results")]
        public string TestResults { get; set; }
    }

    public class GroupSumParameterCommand: BaseParameterCommand
    {
        public List<string> GroupSumKeyFieldNames { set; get; }
        public List<string> SubGroupSumKeyFieldNames { set; get; }
        public List<string> OtherGroupSumKeyFieldNames { set; get; }
        public string SavePath { get; set; }
        public Dictionary<string, int> NumberOfKeyFieldsInfo { set; get; }
        public Dictionary<string, int> NumberOfSubFieldsInfo { set; get; }
        public Dictionary<string, int> NumberOfOthersFieldsInfo { set; get; }
        /// <summary>
        /// IsBreakPoint defaults to false. FieldBreak and ListStringSearch are separate lists, and
        /// this class does not tie either one to the flag.
        /// </summary>
        public bool IsBreakPoint { set; get; }
        public List<string> FieldBreak { set; get; }
        public List<string> ListStringSearch { set; get; }

        public GroupSumParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    public class CompileParameterCommand : BaseParameterCommand
    {
        /// <summary>
        /// Compile keeps the join-style key lists but has only a secondary-field map and a save
        /// path, with no primary output fields.
        /// </summary>
        public List<string> KeyOfPrimaryFieldName { get; set; }
        public List<string> KeyOfSecondaryFieldName { get; set; }
        public Dictionary<string, int> TargetSecondaryFieldsInfo { get; set; }
        public string SavePath { get; set; }

        public CompileParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }

    public class SequenceParameterCommand : BaseParameterCommand
    {
       public Dictionary<string, string> TargetSequenceFields { get; set; }
       public List<string> SequenceAscOrDescList { get; set; }
       public Dictionary<string, int> NumberOfTargetSequenceAscFieldsInfo { set; get; }
       public Dictionary<string, int> NumberOfTargetSequenceDesFieldsInfo { set; get; }

       /// <summary>
       /// The nullable ErrorLimit lets null (not given) be told apart from 0. The four sequence
       /// properties above are indented differently but are ordinary public properties.
       /// </summary>
       public int? ErrorLimit { get; set; }

        public SequenceParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class GapsParameterCommand : BaseParameterCommand
    {
        public string SavePath { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// Limit is nullable for the same reason, and IsMissing defaults to false.
        /// </summary>
        public int? Limit { get; set; }
        public bool IsMissing { get; set; }

        public GapsParameterCommand() : base()
        {
            Type = GetType().Name;
        }

    }
    public class DocumentParameterCommand : BaseParameterCommand
    {
        public string SavePath { get; set; }
        /// <summary>
        /// Document parameters are just an output path and a script name, both null until set.
        /// </summary>
        public string ScriptName { get; set; }
        public DocumentParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class FolderExportParameterCommand : BaseParameterCommand
    {
        public string FolderName { get; set; }
        public string ExportType { get; set; }
        /// <summary>
        /// Both compile flags start at false, so a command built without them does not request
        /// either compile export.
        /// </summary>
        public bool ExportExcelCompile { get; set; } = false;
        public bool ExportExcelCompileAll { get; set; } = false;
        [JsonConverter(typeof(ReplaceQuoteIfHaveEnscapeChacracter))]
        public string TextQuotationMarks { get; set; }
        public FolderExportParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class BenfordParameterCommand : BaseParameterCommand
    {
        public string FieldName { get; set; }
        /// <summary>
        /// Leading is nullable, so null is distinct from 0. IsBound starts at false.
        /// </summary>
        public int? Leading { get; set; }
        public bool IsBound { get; set; } = false;

        public BenfordParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class DuplicatesParameterCommand : BaseParameterCommand
    {
        public List<string> DuplicatesOnFields { get; set; }
        public List<string> DuplicatesOtherFields { set; get; }
        /// <summary>
        /// TargetOtherFieldsInfo maps names to ints, like the other *Info dictionaries, and is
        /// independent of DuplicatesOtherFields.
        /// </summary>
        public Dictionary<string, int> TargetOtherFieldsInfo { set; get; }
        public DuplicatesParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class VerifyParameterCommand : BaseParameterCommand
    {
        public List<string> Other { get; set; }

        public List<string> KeyFields { get; set; }
        public int? ErrorLimit { get; set; }
        /// <summary>
        /// IsAllFields starts at false. KeyFields and Other stay null until assigned, even when
        /// IsAllFields is true.
        /// </summary>
        public bool IsAllFields { get; set; } = false;
        public VerifyParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class FuzzydupParameterCommand : BaseParameterCommand
    {
        public string SavePath { get; set; }
        public string FieldName {  get; set; }
        public List<string> FuzzydupOtherFields { get; set; }
        /// <summary>
        /// Levdistance is a non-nullable int that defaults to 0, while Diffpct and ResultSize are
        /// nullable, so only the latter two can express "not supplied".
        /// </summary>
        public int Levdistance { get; set; }
        public int? Diffpct { get; set; }
        public int? ResultSize { get; set; }
        public bool IsExact { get; set; }
        public FuzzydupParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    /// <summary>
    /// Both lists are created on construction, so a new instance is never null here. A caller that
    /// adds to them mutates this instance's own lists.
    /// </summary>
    public class TargetListTableInfo
    {
        public List<string> ListTableOutput { get; set; } = new List<string>();
        public List<FieldTable> FieldsTable { get; set; } = new List<FieldTable>();
    }
    public class TargetTableInfo
    {
        /// <summary>
        /// TableName starts as an empty string and FieldsTable as an empty list, so a fresh
        /// instance has no null members.
        /// </summary>
        public string TableName { get; set; }= string.Empty;
        public List<FieldTable> FieldsTable { get; set; }= new List<FieldTable>();
    }

    public class TargetTablesInfo
    {
       /// <summary>
       /// Unlike TargetTableInfo, TablesInfor has no initializer and is null until assigned.
       /// </summary>
       public List<TargetTableInfo> TablesInfor { get; set; }
    }

    public class LogScriptModel
    {
        /// <summary>
        /// CountScript and each ScriptRowTotal are nullable, so an absent count stays null rather
        /// than becoming 0.
        /// </summary>
        public int? CountScript { get; set; }
        public List<ScriptInforModel> ScriptInfor { get; set; }

    }

    public class ScriptInforModel
    {
        public string ScriptName { set; get; }
        public int? ScriptRowTotal { set; get; }
    }
    public class LogStartAppModel
    {
        /// <summary>
        /// Every log field, including AppStartTime, is a string, so no date format or time zone
        /// conversion is enforced here.
        /// </summary>
        public string AppStartTime { get; set; }
        public string UserID { get; set; }
        public string ClientID { get; set; }
        public string VersionApp { get; set; }
        public string TimeZone { get; set; }
        public string OSLanguage { get; set; }
        public string Language { get; set; }
        public string GroupName { get; set; }
    }
    public class LogEndAppModel
    {
        public string CloseAppTime { get; set; }
    }
    public class SendLogAwsModel
    {
        /// <summary>
        /// All three values start as empty strings, never null, so they can be concatenated or
        /// serialized without null checks.
        /// </summary>
        public string TypeLog { get; set; } = string.Empty;
        public string FileContent { get; set; } = string.Empty;
        public string FileKey { get; set; } = string.Empty;
    }

    public class CommandOptionsAgeModel : BaseParsedScript
    {
        /// <summary>
        /// The JsonPropertyName keys bind script JSON fields to these properties. A key spelled
        /// differently in the JSON leaves the property at its default.
        /// </summary>
        [JsonPropertyName("on_stmt")]
        public List<string> OnField { get; set; }
        [JsonPropertyName("cut_off_day")]
        public string CutOffDay { get; set; }
        [JsonPropertyName("interval_stmt")]
        public List<int> Interval { get; set; }
        [JsonPropertyName("subtotal")]
        public List<string> SubtotalField { get; set; }
        [JsonPropertyName("key_statistics")]
        public List<string> GroupByField { get; set; }

        #region override
        /// <summary>
        /// The override attaches the "if_stmt" key to the FilterCondition that BaseParsedScript
        /// declares, so this type reads its filter from "if_stmt". The group-sum, fuzzy-join and
        /// deviation option classes repeat the same override.
        /// </summary>
        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }
        #endregion

        /// <summary>
        /// The boolean options default to false when their keys are absent from the JSON.
        /// </summary>
        [JsonPropertyName("all_fields_subtotal")]
        public bool AllFieldsSubtotal { get; set; }
        [JsonPropertyName("count")]
        public bool Count { get; set; }
        [JsonPropertyName("is_statistics")]
        public bool Statistics { get; set; }
        [JsonPropertyName("fields_group_by")]
        public string FieldGroupBy { get; set; }
    }

    public class CommandOptionsSampleSizeModel : BaseParsedScript
    {
        [JsonPropertyName("confidence")]
        public string Confidence { get; set; }
        [JsonPropertyName("population")]
        public string Population { get; set; }
        [JsonPropertyName("permissible")]
        public string Permissible { get; set; }
        [JsonPropertyName("type_record")]
        public bool TypeRecord { get; set; }
        [JsonPropertyName("prediction")]
        public string Prediction { get; set; }
        /// <summary>
        /// FormParent is a nested object that System.Text.Json deserializes recursively from the
        /// "form_parent" key.
        /// </summary>
        [JsonPropertyName("form_parent")]
        public FormParent FormParent { get; set; }
    }

    public class CommandOptionsSampleModel : BaseParsedScript
    {
        [JsonPropertyName("interval")]
        public string Interval { get; set; }
        [JsonPropertyName("sample_size")]
        public string SampleSize { get; set; }
        /// <summary>
        /// The sample options are strings except TypeRecord, so numeric text from the script is
        /// kept exactly as written.
        /// </summary>
        [JsonPropertyName("field_number")]
        public string FieldNumber { get; set; }
        [JsonPropertyName("random_seed")]
        public string RandomSeed { get; set; }
        [JsonPropertyName("fixed_first")]
        public string FixedFirst { get; set; }
        [JsonPropertyName("population")]
        public string Population { get; set; }
        [JsonPropertyName("cutoff")]
        public string Cutoff { get; set; }
        [JsonPropertyName("type_record")]
        public bool TypeRecord { get; set; }
    }

    public class CommandOptionsSampleEvaluationModel: BaseParsedScript
    {
        [JsonPropertyName("confidence")]
        public string Confidence { get; set; }
        [JsonPropertyName("interval")]
        public string Interval { get; set; }
        [JsonPropertyName("sample_size")]
        public string SampleSize { get; set; }
        [JsonPropertyName("error_limit")]
        public List<string> ErrorLimit { get; set; }
        [JsonPropertyName("sample_type")]
        public string SampleType { get; set; }
        /// <summary>
        /// FieldName reads from the "field_number" key, the same key that FieldNumber uses in
        /// CommandOptionsSampleModel.
        /// </summary>
        [JsonPropertyName("field_number")]
        public string FieldName { get; set; }
    }

    public class CommandOptionGroupSumModel : BaseParsedScript
    {
        /// <summary>
        /// Each list has a matching All* flag. The flags and lists are stored independently, and
        /// this class does not clear a list when its flag is true.
        /// </summary>
        [JsonPropertyName("on")]
        public List<string> On { get; set; }
        [JsonPropertyName("subtotal")]
        public List<string> Subtotal { get; set; }
        [JsonPropertyName("other")]
        public List<string> Other { get; set; }
        #region override
        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }
        #endregion
        [JsonPropertyName("all_fields_on")]
        public bool AllFieldsOn { get; set; }
        [JsonPropertyName("all_fields_other")]
        public bool AllFieldsOther { get; set; }
        [JsonPropertyName("all_fields_subtotal")]
        public bool AllFieldsSubtotal { get; set; }
        [JsonPropertyName("is_break_point")]
        public bool IsBreakPoint { get; set; }
        [JsonPropertyName("field_specified_break")]
        public List<string> FieldBreak { get; set; }
        [JsonPropertyName("list_string_search")]
        public List<string> ListStringSearch { get; set; }
    }

    public class CommandOptionsFuzzyJoinModel : BaseParsedScript
    {
        /// <summary>
        /// Primary and secondary key and output lists each pair with an All* flag; ParamFuzzyJoin
        /// carries the nested fuzzy settings from "param_fuzzy_join".
        /// </summary>
        [JsonPropertyName("all_pkey")]
        public bool AllPkey { get; set; }
        [JsonPropertyName("pkey")]
        public List<string> Pkey { get; set; }
        [JsonPropertyName("all_poutput")]
        public bool AllPoutput { get; set; }
        [JsonPropertyName("p_output")]
        public List<string> Poutput { get; set; }
        [JsonPropertyName("all_skey")]
        public bool AllSkey { get; set; }
        [JsonPropertyName("skey")]
        public List<string> Skey { get; set; }
        [JsonPropertyName("all_soutput")]
        public bool AllSoutput { get; set; }
        [JsonPropertyName("is_keep_space")]
        public bool IsKeepSpace { get; set; }
        [JsonPropertyName("s_output")]
        public List<string> Soutput { get; set; }
        #region override
        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }
        #endregion
        [JsonPropertyName("param_fuzzy_join")]
        public ParamFuzzyJoinModel ParamFuzzyJoin { get; set; }
    }

    public class CommandOptionsDeviationModel: BaseParsedScript
    {
        [JsonPropertyName("on")]
        public List<string> On { get; set; }
        [JsonPropertyName("subtotal")]
        public List<string> Subtotal { get; set; }
        [JsonPropertyName("other")]
        public List<string> Other { get; set; }
        #region override
        [JsonPropertyName("if_stmt")]
        public override string FilterCondition { get; set; }
        #endregion
        [JsonPropertyName("all_fields_on")]
        public bool AllFieldsOn { get; set; }
        [JsonPropertyName("all_fields_other")]
        public bool AllFieldsOther { get; set; }
        [JsonPropertyName("all_fields_subtotal")]
        public bool AllFieldsSubtotal { get; set; }
        [JsonPropertyName("is_exclude")]
        public bool IsExclude { get; set; }
        [JsonPropertyName("is_include")]
        public bool IsInclude { get; set; }
        /// <summary>
        /// Each outlier option is a separate bool bound to its own key. Nothing here makes pairs
        /// such as IsLogarithm and NoIsLogarithm mutually exclusive.
        /// </summary>
        [JsonPropertyName("in_smirnov_grubbs")]
        public bool InSmirnovGrubbs { get; set; }
        [JsonPropertyName("in_iqr")]
        public bool IsInIqr { get; set; }
        [JsonPropertyName("outliers")]
        public bool IsOutliers { get; set; }
        [JsonPropertyName("is_logarithm")]
        public bool IsLogarithm { get; set; }
        [JsonPropertyName("no_logarithm")]
        public bool NoIsLogarithm { get; set; }
        /// <summary>
        /// These ButtonRadio* properties bind to "on_record", "is_subtotal_select" and
        /// "is_other_select" despite their names.
        /// </summary>
        [JsonPropertyName("on_record")]
        public bool ButtonRadioDeviationRecord { get; set; }
        [JsonPropertyName("is_subtotal_select")]
        public bool ButtonRadioSubtotalSelect { get; set; }
        [JsonPropertyName("is_other_select")]
        public bool ButtonRadioOtherSelect { get; set; }
    }

    public class DeviationParameterCommand : BaseParameterCommand
    {
        public List<string> DeviationKeyFieldNames { get; set; }
        public List<string> SubDeviationKeyFieldNames { get; set; }
        public List<string> OthersExportFieldNames { get; set; }
        /// <summary>
        /// The option flags arrive here as lists of ints rather than bools, so each one can hold
        /// any number of values.
        /// </summary>
        public List<int> DeviationType { get; set; }
        public List<int> IsIqr { get; set; }
        public List<int> IsSmirnovGrubbs { get; set; }
        public List<int> IsOutLiers { get; set; }
        public List<int> IsLogarithm { get; set; }
        public string SavePath { get; set; }
        public Dictionary<string, int> NumberOfExportFieldsInfo { get; set; }
        public Dictionary<string, int> NumberOfExportSubFieldsInfo { get; set; }
        public Dictionary<string, int> NumberOfExportOthersFieldsInfo { get; set; }

        public DeviationParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    /// <summary>
    /// Derives from ImportParameterCommand, not BaseParameterCommand. Encode is free text with no
    /// check against known encodings here.
    /// </summary>
    public class ImportXmlParameterCommand : ImportParameterCommand
    {
        public string Encode { get; set; }

        public ImportXmlParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    public class FuzzyJoinParameterCommand : BaseParameterCommand
    {
        public List<string> KeyOfPrimaryFieldName { get; set; }
        public List<string> KeyOfSecondaryFieldName { get; set; }
        public List<string> TargetPrimaryFields { get; set; }
        public List<string> TargetSecondaryFields { get; set; }
        public Dictionary<string, int> TargetPrimaryFieldsInfo { get; set; }
        public Dictionary<string, int> TargetSecondaryFieldsInfo { get; set; }
        /// <summary>
        /// FirstMatch defaults to false. NGram, Distance and Threshold default to 0, and Threshold
        /// is a double so it can hold fractional values.
        /// </summary>
        public bool FirstMatch { get; set; }
        public string PatternFuzzyJoin { get; set; }
        public int NGram { get; set; }
        public double Threshold { get; set; }
        public int Distance { get; set; }
        public FuzzyJoinParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    public class HistogramParameterCommand : BaseParameterCommand
    {
        /// <summary>
        /// HistogramField starts as an empty string. Min, Max and Interval are strings, so numeric
        /// bounds are neither parsed nor compared here.
        /// </summary>
        public string HistogramField { get; set; } = string.Empty;
        public string Min { set; get; }
        public string Max { set; get; }
        public string Interval { set; get; }
        public List<string> Free { set; get; }
        public string SavePath { set; get; }
        public HistogramParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    public class GroupExtractParameterCommand : BaseParameterCommand
    {
        /// <summary>
        /// The nullable reference annotations mark all four values as optional; they change
        /// compiler warnings, not runtime behavior.
        /// </summary>
        public string? GroupKeyField { get; set; }
        public List<string>? ExtractFields { get; set; }
        public string? FolderName { get; set; }
        public int? RecordCountValue { get; set; }
        
        public GroupExtractParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    public class ExtractExcelInfoParameterCommand : BaseParameterCommand
    {
        public string SavePath { set; get; }
        /// <summary>
        /// Both paths are plain strings and are not checked for existence here.
        /// </summary>
        public string FolderInput { set; get; }
        public ExtractExcelInfoParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }

    public class StratifyParameterCommand : BaseParameterCommand
    {
        /// <summary>
        /// SubtotalField and StratifyField start empty rather than null. The range values follow
        /// the string pattern of the histogram command.
        /// </summary>
        public List<string> SubtotalField { get; set; } = new List<string>();
        public string StratifyField { get; set; } = string.Empty;
        public string Min { set; get; }
        public string Max { set; get; }
        public string Interval { set; get; }
        public List<string> Free { set; get; }
        public bool IsStatistics { get; set; }
        public string SavePath { set; get; }
        public StratifyParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
    public class TextSplitParameterCommand: BaseParameterCommand
    {
        public bool AllOtherField { set; get; }
        /// <summary>
        /// OtherFields starts as an empty list and SplitField as an empty string. Delimiter has no
        /// default, so it is null until set.
        /// </summary>
        public List<string> OtherFields { set; get; } = new List<string>();
        public string SplitField { get; set; } = string.Empty;
        public string Delimiter { set; get; }
        public string SavePath { set; get; }
        public TextSplitParameterCommand() : base()
        {
            Type = GetType().Name;
        }
    }
}
