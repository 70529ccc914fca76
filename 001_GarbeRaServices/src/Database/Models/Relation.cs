/*
 * Persistence and JSON model that groups relation schema entries together with one related Table.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    public class Relation : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Holds the field-pair definitions that make up this relation.
        /// </summary>
        [Column("relation_schemas")]
        [JsonPropertyName("relation_schemas")]
        public ICollection<RelationSchema> RelationSchemas { get; set; }

        [Column("relation_table")]
        public Table RelationTable { get; set; }
    }
}
