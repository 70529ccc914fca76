/*
 * Describes one column of a table: its script and SQL names, its data type with an original type
 * kept beside it, and display settings such as format, width, order and visibility. It also holds
 * a condition, a default value with its type, and computed-column data. TableId ties each column
 * to the Table whose Schemas collection lists it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    /// <summary>
    /// Marks the type as serializable for serializers that require the attribute, alongside the
    /// JSON names below.
    /// </summary>
    [System.Serializable]
    public class Schema : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [Column("script_name")]
        [JsonPropertyName("script_name")]
        // スクリプト上の名前
        public string ScriptName { get; set; }

        [Column("sql_name")]
        [JsonPropertyName("sql_name")]
        public string SqlName { get; set; }

        [Column("type")]
        [JsonPropertyName("type")]
        // String/Boolean/SByte/Int16/Int32/Int64/Byte/UInt16/UInt32/UInt64/Single/Double/Decimal/DateTimeOffset/TimeSpan/Guid
        public string Type { get; set; }

        [Column("type_origin")]
        [JsonPropertyName("type_origin")]
        public string TypeOrigin { get; set; }

        [Column("category")]
        [JsonPropertyName("category")]
        public string Category { get; set; }

        [Column("display_name")]
        [JsonPropertyName("display_name")]
        // 画面上の表示名
        public string DisplayName { get; set; }

        /// <summary>
        /// Nullable, so a column with no set decimal digits is stored as null rather than zero.
        /// </summary>
        [Column("decimal_point_digits")]
        [JsonPropertyName("decimal_point_digits")]
        public int? DecimalPointDigits { get; set; }

        [Column("display_format")]
        [JsonPropertyName("display_format")]
        // 様式
        public string DisplayFormat { get; set; }

        [Column("display_format_origin")]
        [JsonPropertyName("display_format_origin")]
        // 様式
        public string DisplayFormatOrigin { get; set; }

        [Column("if_stmt")]
        [JsonPropertyName("if_stmt")]
        // 条件
        public string IfStmt { get; set; }

        [Column("default_value")]
        [JsonPropertyName("default_value")]
        // デフォルト値
        public string DefaultValue { get; set; }

        [Column("default_value_type")]
        [JsonPropertyName("default_value_type")]
        // デフォルト値のタイプ
        public int? DefaultValueType { get; set; }

        [Column("index")]
        [JsonPropertyName("index")]
        // 表示順
        public int Index { get; set; }

        /// <summary>
        /// Entity Framework's naming convention can take TableId as the foreign key behind
        /// Table.Schemas.
        /// </summary>
        [Column("table_id")]
        [JsonPropertyName("table_id")]
        public int TableId { get; set; }

        [Column("is_computed")]
        [JsonPropertyName("is_computed")]
        // 演算子
        public bool IsComputed { get; set; }

        /// <summary>
        /// Has no Column attribute, so it serves as a navigation collection of Computed entries,
        /// sent in JSON as computed_list.
        /// </summary>
        [JsonPropertyName("computed_list")]
        public ICollection<Computed> Computeds { get; set; }

        [Column("width_field")]
        [JsonPropertyName("width_field")]
        // 表示フィールド
        public int WidthField { get; set; }

        [Column("invisible")]
        [JsonPropertyName("invisible")]
        // 非表示
        public bool Invisible { get; set; }

        /// <summary>
        /// Not mapped, so this flag is never stored and exists only in memory and JSON.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("validate_for_filter")]
        public bool ValidateForFilter { get; set; }
    }
}
