/*
 * Records one command run for the user log: name, start and end times, parameters, target table
 * info, source schemas, record and table counts, output, status and error text.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Utils.JsonConverter;

namespace GarbeRa.Services.Models.API
{
    public class LogCommandModel
    {
        public string CommandName { get; set; }
        public string ScriptStartTime { get; set; }
        public string ScriptEndTime { get; set; }
        /// <summary>
        /// Declared as the base type and serialized through BaseParameterCommandConverter rather
        /// than the default handling.
        /// </summary>
        [JsonConverter(typeof(BaseParameterCommandConverter))] public BaseParameterCommand ParameterCommand { get; set; }
        public TargetTableInfo TargetTableInfo { get; set; }
        public TargetTablesInfo TargetTablesInfo { get; set; }
        public TargetListTableInfo TargetListTableInfo { get; set; }
        public string TargetExportFileInfo { get; set; }
        public List<TableSchema> SourceTableSchemaInfo { get; set; }
        public List<TableSchema> SourceSecondTableSchemaInfo { get; set; }
        /// <summary>
        /// The counts are nullable, so an unset count serializes as null rather than 0.
        /// </summary>
        public long? CountRecordHandle { get; set; }

        public long? CountSecondaryTableRecordHandle { get; set; }
        public long? CountRecordOutput { get; set; }
        public long? CountTableOutput { get; set; }
        public string Output { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Passed through ParseEnscapeJsonConverter, as IfCondition is in the parameter model.
        /// </summary>
        [JsonConverter(typeof(ParseEnscapeJsonConverter))]
        public string ContentError { get; set; }
        public string NameFunction { get; set; }
        public Dictionary<string, int> ParameterFunction { get; set; }
    }
}
