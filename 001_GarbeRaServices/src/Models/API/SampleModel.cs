/*
 * Carries the inputs and results of sampling commands. SampleModel, SampleSizeModel and
 * SampleEvaluationModel hold the request inputs, and the evaluation input includes a list of
 * FallacyItemModel entries. The three ExecResModel classes extend BaseExecScript with the command
 * text and table name. Depending on the kind of result, they also add a sample size, an interval,
 * a rejection area or amount results, mapped to snake_case JSON keys. Almost every input is a
 * string, so values such as error rates and sample sizes arrive unparsed.
 */
using GarbeRa.Services.Constants;
using GarbeRa.Services.Impl;
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;
public class SampleModel
{
    public string? TablePath { get; set; }
    public string? Kind { get; set; }
    public string? FieldName { get; set; }
    public string? FieldTarget { get; set; }
    public string? SelectionMethod { get; set; }
    /// <summary>
    /// Names such as IntervalOrSampleSize join two meanings in one string, and this class neither
    /// parses nor checks either meaning.
    /// </summary>
    public string? IntervalOrSampleSize { get; set; }
    public string? FirstOrSeed { get; set; }
    public string? SeedRandomOrCutoff { get; set; }
    public string? PopulationOrCutoff { get; set; }
    public string TableName { get; set; }
}

public class SampleExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string Cmd { get; set; }
    [JsonPropertyName("table_name")]
    public string TableName { get; set; }
}

public class SampleEvaluationExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; }
    [JsonPropertyName("table_name")]
    public string TableName { get; set; }
    [JsonPropertyName("amount_results")]
    public List<AmountResultEvaluation>? AmountResults { get; set; }
}

public class SampleSizeExecResModel : BaseExecScript
{
    [JsonPropertyName("cmd")]
    public string? Cmd { get; set; }
    [JsonPropertyName("table_name")]
    public string TableName { get; set; }
    [JsonPropertyName("sample_size")]
    public int? SampleSize { get; set; }
    [JsonPropertyName("interval_value")]
    public string IntervalValue { get; set; }
    [JsonPropertyName("rejection_area")]
    public int? RejectionArea { get; set; }
}

public class SampleSizeModel
{
    public string TablePath { get; set; }
    public string TrustLevelInput { get; set; }
    public string PopulationInput { get; set; }
    public string Kind { get; set; }
    public string TolerableErrorRate { get; set; }
    public string ExpectedErrorRate { get; set; }
    public string AllowableErrorAmount { get; set; }
    public string ExpectedErrorAmount { get; set; }
    public FormParent FormParent { get; set; }
}

public class SampleEvaluationModel
{
    public string TablePath { get; set; }
    public string SampleType { get; set; }
    public string FieldName { get; set; }
    public string DegreeOfReliability { get; set; }
    public string SampleSize { get; set; }
    public string NumberOfError { get; set; }
    public List<FallacyItemModel> FallacyItems { get; set; }
}

public class FallacyItemModel
{
    public string RecordAmntItem { get; set; }
    public string FallacyItem { get; set; }
}

public class FormParent
{
    /// <summary>
    /// ColumnTarget starts as an empty string, but FormStart starts as null.
    /// </summary>
    public string? ColumnTarget { get; set; } = string.Empty;
    public string FormStart { get; set; }
}
