/*
 * Defines the parameter records for import commands: a base with filter and target-field data, an
 * import layer with source and header options, and leaf types for CSV, CSV folders, email and
 * Excel. Each leaf constructor sets Type to its runtime class name, so a serialized record names
 * its own concrete type; a plain ImportParameterCommand sets no Type and leaves it null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Utils.JsonConverter;

namespace GarbeRa.Services.Models.API
{
    public class BaseParameterCommand
    {
        /// <summary>
        /// Only derived classes can set this, and the leaf constructors do.
        /// </summary>
        public string Type { get; protected set; }
        public bool? IsUseIfFilter { get; set; }
        /// <summary>
        /// Read and written through ParseEnscapeJsonConverter rather than as a plain string.
        /// </summary>
        [JsonConverter(typeof(ParseEnscapeJsonConverter))] public string IfCondition { get; set; }
        public Dictionary<string, int> TargetFieldsInfo { get; set; }
    }

    public class ImportParameterCommand : BaseParameterCommand
    {
        public string SourceFolderName { get; set; }
        public bool? IsUseSubFolder { get; set; }
        public string SourceFileName { get; set; }
        public List<string> ImportFilePaths { get; set; }
        public string BaseFileName { get; set; }
        public int ImportStartLine { get; set; }
        /// <summary>
        /// Starts true, so the first line is treated as headers unless set false.
        /// </summary>
        public bool IsFirstLineToHeader { get; set; } = true;
        public bool IsAllChar { get; set; }
    }

    public class ImportCsvParameterCommand : ImportParameterCommand
    {
        public string Encode { get; set; }
        [JsonConverter(typeof(ReplaceQuoteIfHaveEnscapeChacracter))]
        public string DelimiterCharacter { get; set; }
        [JsonConverter(typeof(ReplaceQuoteIfHaveEnscapeChacracter))]
        public string QuotationMarks { get; set; }

        public ImportCsvParameterCommand()
        {
            Type = GetType().Name;
        }
    }

    public class ImportEmailParameterCommand : ImportParameterCommand
    {
        public ImportEmailParameterCommand()
        {
            Type = GetType().Name;
        }
    }

    public class ImportCsvFolderParameterCommand : ImportCsvParameterCommand
    {
        public int TotalFileCount { get; set; }
        public int ImportedFileCount { get; set; }
        public int CannotImportFileCount { get; set; }

        /// <summary>
        /// The base constructor already set Type from GetType(), which reports the runtime type;
        /// this sets the same value again, "ImportCsvFolderParameterCommand".
        /// </summary>
        public ImportCsvFolderParameterCommand()
        {
            Type = GetType().Name;
        }
    }


    public class ImportExcelParameterCommand : ImportParameterCommand
    {
        public string WorksheetName { get; set; }

        public ImportExcelParameterCommand()
        {
            Type = GetType().Name;
        }
    }
}
