/*
 * Entity holding a condition and a value, both nullable strings, with an int value type, linked to
 * a schema by a plain integer id; JSON names match the snake_case column names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    public class Computed : BaseModel
    {
        [Key]
        public int Id { get; set; }

        [Column("schema_id")]
        [JsonPropertyName("schema_id")]
        public int SchemaId { get; set; }

        [Column("condition")]
        [JsonPropertyName("condition")]
        public string? Condition { get; set; }

        [Column("value")]
        [JsonPropertyName("value")]
        public string? Value { get; set; }

        [Column("value_type")]
        [JsonPropertyName("value_type")]
        public int ValueType { get; set; }
    }
}
