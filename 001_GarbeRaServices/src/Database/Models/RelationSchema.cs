/*
 * Persistence and JSON model pairing a primary table with a secondary table, together with the
 * field names from each side.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    public class RelationSchema : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [Column("primary_table")]
        [JsonPropertyName("primary_table")]
        public string PrimaryTable { get; set; }

        [Column("secondary_table")]
        [JsonPropertyName("secondary_table")]
        public string SecondaryTable { get; set; }

        /// <summary>
        /// PrimaryField and SecondaryField start as empty arrays, so a new instance never holds
        /// null fields unless null is assigned.
        /// </summary>
        [Column("primary_field")]
        [JsonPropertyName("primary_field")]
        public string[] PrimaryField { get; set; } = System.Array.Empty<string>();

        [Column("secondary_field")]
        [JsonPropertyName("secondary_field")]
        public string[] SecondaryField { get; set; } = System.Array.Empty<string>();
    }
}
