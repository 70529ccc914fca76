/*
 * Data carriers for renaming, deleting and retyping table fields, for listing calculate fields and
 * functions, and for script results. Where a property has a JsonPropertyName, that name sets its
 * JSON key. Every other property keeps its C# name on the wire.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Win32.TaskScheduler;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Constants;

namespace GarbeRa.Services.Models.API
{
    public class RenameFieldModel
    {
        public string OldName { get; set; }
        public string NewName { get; set; }
        public string DataType { get; set; }
        public string Format { get; set; }
        public string PathTable { get; set; }
        public int IndexColumn { get; set; }
        public bool IsEditColumn { get; set; }
        /// <summary>
        /// Nullable, so a rename request can leave the decimal digits unset.
        /// </summary>
        public int? DecimalDigits { get; set; }
    }
    public class DeleteFieldModel
    {
        [JsonPropertyName("target_field")]
        public Schema TargetDeleteField { get; set; }
        [JsonPropertyName("table")]
        public Table TargetTable { get; set; }
        /// <summary>
        /// Defaults to true, so a JSON body that omits is_confirm deserializes as confirmed.
        /// </summary>
        [JsonPropertyName("is_confirm")]
        public bool IsConfirm { get; set; } = true;
    }
    public class DefineTypeFieldModel
    {
        [JsonPropertyName("field_name")]
        public string FieldName { get; set; }
        [JsonPropertyName("type_new")]
        public string TypeNew { get; set; }
        /// <summary>
        /// IndexColumn, DataType, Format and DecimalDigits have no JsonPropertyName, so they travel
        /// as "IndexColumn" and so on, while their neighbours use snake_case keys such as
        /// "field_name" and "type_new".
        /// </summary>
        public int IndexColumn { get; set; }
        public string DataType { get; set; }
        public string Format { get; set; }
        [JsonPropertyName("is_edit_column")]
        public bool IsEditColumn { get; set; }
        public int? DecimalDigits { get; set; }
    }
    public class TableInfoCalculate
    {
        public string FieldName { get; set; }
        public string DataType { get; set; }
    }

    public class TableInfoFunctions
    {
        public string FunctionName { get; set; }
        public string FunctionExplain { get; set; }
    }
    /// <summary>
    /// Adds no members to BaseExecScript.
    /// </summary>
    public class OpenExecResModel : BaseExecScript
    {
    }

    /// <summary>
    /// Both fields are nullable, so a result may carry no old or new field name.
    /// </summary>
    public class DefineExecResModel : BaseExecScript
    {
        [JsonPropertyName("old_field")]
        public string? OldField { get; set; }

        [JsonPropertyName("new_field")]
        public string? NewField { get; set; }
    }

    public class CommandOptionsDefineModel : BaseParsedScript
    {
        [JsonPropertyName("table_obj")]
        public Table TableObj { get; set; }
    }

    public class DependentColumn
    {
        /// <summary>
        /// This model reuses the key "field_name" that DefineTypeFieldModel also uses, here for the
        /// Field_Name property.
        /// </summary>
        [JsonPropertyName("table")]
        public Table TableObj { get; set; }
        [JsonPropertyName("field_name")]
        public string Field_Name { get; set; }
    }


}
