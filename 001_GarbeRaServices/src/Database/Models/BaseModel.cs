/*
 * Base for entities, adding creation and update times mapped to created_at and updated_at; both
 * contexts set them by property name when saving.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    [Serializable]
    public class BaseModel
    {
        [Column("created_at")]
        [JsonPropertyName("created_at")]
        public DateTime CreatedAt { get; set; }
        [Column("updated_at")]
        [JsonPropertyName("updated_at")]
        public DateTime UpdateAt { get; set; }
    }
}
