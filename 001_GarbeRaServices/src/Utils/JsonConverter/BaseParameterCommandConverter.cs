/*
 * Reads polymorphic parameter commands from JSON. The incoming object is buffered, and its string
 * Type property selects one concrete command class. The same JSON text is then deserialized again
 * as that class, using the caller's options. Writing hands the value to the serializer under its
 * runtime type, so the properties of the derived class are emitted. A round trip only works when
 * the serialized object carries a Type property whose value matches one of the case labels. Any
 * other value lands in the fallback branch.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using GarbeRa.Services.Models.API;

namespace GarbeRa.Services.Utils.JsonConverter
{
    /// <summary>
    /// JsonConverter&lt;BaseParameterCommand&gt;'s default CanConvert accepts only the exact base
    /// type. So deserializing a concrete subclass inside Read uses the serializer's normal handling
    /// and does not re-enter this converter.
    /// </summary>
    public class BaseParameterCommandConverter : JsonConverter<BaseParameterCommand>
    {
        /// <summary>
        /// Returns the object built for whichever label matches. For example,
        /// {"Type":"SortParameterCommand",...} comes back as a SortParameterCommand, typed as the
        /// base class.
        /// </summary>
        public override BaseParameterCommand Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // ParseValue consumes the whole current JSON value and leaves the reader after it, as
            // a converter's Read must. The document is disposed when the method returns, after
            // GetRawText has already copied the text out.
            using var doc = JsonDocument.ParseValue(ref reader);
            // GetProperty is case-sensitive. It throws KeyNotFoundException when there is no Type
            // member, and InvalidOperationException when the root is not an object. GetString
            // throws if Type is neither a string nor null. A JSON null Type becomes the empty
            // string and so reaches the default branch.
            var type = doc.RootElement.GetProperty("Type").GetString() ?? string.Empty;

            // Labels are compared ordinally, so "sortParameterCommand" matches nothing and falls
            // to the default branch.
            switch (type)
            {
                case "ImportCsvParameterCommand":
                    // Each branch re-parses the buffered text from the start as the chosen class.
                    // The Type member is therefore read again, and it binds only if the concrete
                    // class has a matching property. The root has already been checked to be an
                    // object, so the raw text is never the literal null.
                    return JsonSerializer.Deserialize<ImportCsvParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ImportCsvFolderParameterCommand":
                    return JsonSerializer.Deserialize<ImportCsvFolderParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ImportExcelParameterCommand":
                    return JsonSerializer.Deserialize<ImportExcelParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ImportExcelFolderParameterCommand":
                    return JsonSerializer.Deserialize<ImportExcelFolderParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ExtractParameterCommand":
                    return JsonSerializer.Deserialize<ExtractParameterCommand>(doc.RootElement.GetRawText(), options);
                case "JoinParameterCommand":
                    return JsonSerializer.Deserialize<JoinParameterCommand>(doc.RootElement.GetRawText(), options);
                case "AppendParameterCommand":
                    return JsonSerializer.Deserialize<AppendParameterCommand>(doc.RootElement.GetRawText(), options);
                case "DefineFieldParameterCommand":
                    return JsonSerializer.Deserialize<DefineFieldParameterCommand>(doc.RootElement.GetRawText(), options);
                case "SortParameterCommand":
                    return JsonSerializer.Deserialize<SortParameterCommand>(doc.RootElement.GetRawText(), options);
                case "SummarizeParameterCommand":
                    return JsonSerializer.Deserialize<SummarizeParameterCommand>(doc.RootElement.GetRawText(), options);
                case "CrossTabParameterCommand":
                    return JsonSerializer.Deserialize<CrossTabParameterCommand>(doc.RootElement.GetRawText(), options);
                case "AgeParameterCommand":
                    return JsonSerializer.Deserialize<AgeParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ExportParameterCommand":
                    return JsonSerializer.Deserialize<ExportParameterCommand>(doc.RootElement.GetRawText(), options);
                case "SampleParameterCommand":
                    return JsonSerializer.Deserialize<SampleParameterCommand>(doc.RootElement.GetRawText(), options);
                case "EvaluationParameterCommand":
                    return JsonSerializer.Deserialize<EvaluationParameterCommand>(doc.RootElement.GetRawText(), options);
                case "GroupSumParameterCommand":
                    return JsonSerializer.Deserialize<GroupSumParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ComplementParameterCommand":
                    return JsonSerializer.Deserialize<ComplementParameterCommand>(doc.RootElement.GetRawText(), options);
                case "CompileParameterCommand":
                    return JsonSerializer.Deserialize<CompileParameterCommand>(doc.RootElement.GetRawText(), options);
                case "SequenceParameterCommand":
                    return JsonSerializer.Deserialize<SequenceParameterCommand>(doc.RootElement.GetRawText(), options);
                case "GapsParameterCommand":
                    return JsonSerializer.Deserialize<GapsParameterCommand>(doc.RootElement.GetRawText(), options);
                case "BenfordParameterCommand":
                    return JsonSerializer.Deserialize<BenfordParameterCommand>(doc.RootElement.GetRawText(), options);
                case "DuplicatesParameterCommand":
                    return JsonSerializer.Deserialize<DuplicatesParameterCommand>(doc.RootElement.GetRawText(), options);
                case "VerifyParameterCommand":
                    return JsonSerializer.Deserialize<VerifyParameterCommand>(doc.RootElement.GetRawText(), options);
                case "DocumentParameterCommand":
                    return JsonSerializer.Deserialize<DocumentParameterCommand>(doc.RootElement.GetRawText(), options);
                case "FuzzydupParameterCommand":
                    return JsonSerializer.Deserialize<FuzzydupParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ImportXmlParameterCommand":
                    return JsonSerializer.Deserialize<ImportXmlParameterCommand>(doc.RootElement.GetRawText(), options);
                case "FuzzyJoinParameterCommand":
                    return JsonSerializer.Deserialize<FuzzyJoinParameterCommand>(doc.RootElement.GetRawText(), options);
                case "DeviationParameterCommand":
                    return JsonSerializer.Deserialize<DeviationParameterCommand>(doc.RootElement.GetRawText(), options);
                case "KeywordExtractParameterCommand":
                    return JsonSerializer.Deserialize<KeywordExtractParameterCommand>(doc.RootElement.GetRawText(), options);
                case "HistogramParameterCommand":
                    return JsonSerializer.Deserialize<HistogramParameterCommand>(doc.RootElement.GetRawText(), options);
                case "GroupExtractParameterCommand":
                    return JsonSerializer.Deserialize<GroupExtractParameterCommand>(doc.RootElement.GetRawText(), options);
                case "ExtractExcelInfoParameterCommand":
                    return JsonSerializer.Deserialize<ExtractExcelInfoParameterCommand>(doc.RootElement.GetRawText(), options);
                case "StratifyParameterCommand":
                    return JsonSerializer.Deserialize<StratifyParameterCommand>(doc.RootElement.GetRawText(), options);
                case "TextSplitParameterCommand":
                    return JsonSerializer.Deserialize<TextSplitParameterCommand>(doc.RootElement.GetRawText(), options);
                case "VStackParameterCommand":
                    return JsonSerializer.Deserialize<VStackParameterCommand>(doc.RootElement.GetRawText(), options);
                case "CreateDataRefreshParameterCommand":
                    return JsonSerializer.Deserialize<CreateDataRefreshParameterCommand>(doc.RootElement.GetRawText(), options);
                case "CreateChartParameterCommand":
                    return JsonSerializer.Deserialize<CreateChartParameterCommand>(doc.RootElement.GetRawText(), options);
                case "DefineRelationChartParameterCommand":
                    return JsonSerializer.Deserialize<DefineRelationChartParameterCommand>(doc.RootElement.GetRawText(), options);
                // Any label not listed, including the empty string, is deserialized as
                // BaseParameterCommand itself.
                default:
                    // Fallback
                    return JsonSerializer.Deserialize<BaseParameterCommand>(doc.RootElement.GetRawText(), options);
            }
        }

        public override void Write(Utf8JsonWriter writer, BaseParameterCommand value, JsonSerializerOptions options)
        {
            // Passing value.GetType() instead of the declared type makes the serializer use the
            // contract of the runtime subclass, so that subclass's own properties appear in the
            // output.
            JsonSerializer.Serialize(writer, value, value.GetType(), options);
        }
    }
}
