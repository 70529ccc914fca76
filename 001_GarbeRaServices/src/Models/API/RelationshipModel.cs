/*
 * Request and result shapes for relations between tables. RelationshipModel sends a table path
 * plus the from and to tables and fields and a relationship type, using camelCase keys.
 * ErrorRelationModel reads error details back under snake_case keys. RefreshTableModel names the
 * tables to refresh under one path.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class RelationshipModel : BaseCallApiModel
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a request built without a path still
        /// sends a string.
        /// </summary>
        [JsonPropertyName("path")]
        public string Path { get; set; } = string.Empty;

        [JsonPropertyName("fromTable")]
        public string? FromTable { get; set; }

        [JsonPropertyName("toTable")]
        public string? ToTable { get; set; }

        [JsonPropertyName("fromFieldName")]
        public string? FromFieldName { get; set; }

        [JsonPropertyName("toFieldName")]
        public string? ToFieldName { get; set; }

        [JsonPropertyName("typeRelationship")]
        public string? TypeRelationship { get; set; }
    }

    public class ErrorRelationModel
    {
        [JsonPropertyName("field_error")]
        public string? FieldError { get; set; }

        [JsonPropertyName("table_error")]
        public string? TableError { get; set; }

        [JsonPropertyName("value_error")]
        public string? ValueError { get; set; }

        [JsonPropertyName("s_field_error")]
        public string? SecondaryFieldError { get; set; }

        [JsonPropertyName("s_table_error")]
        public string? SecondaryTableError { get; set; }

        /// <summary>
        /// Nullable, so a reply without is_error leaves it null, which callers must not read as
        /// false.
        /// </summary>
        [JsonPropertyName("is_error")]
        public bool? isError { get; set; }

        [JsonPropertyName("error_code")]
        public string? ErrorCode { get; set; }
    }

    public class RefreshTableModel
    {
        [JsonPropertyName("tableNames")]
        public List<string>? TableNames { get; set; }

        /// <summary>
        /// Has no JsonPropertyName, so its JSON key follows the serializer's naming options.
        /// </summary>
        public string? Path { get; set; }
    }
}
