/*
 * Persistence and JSON model for one chat message in a room, holding its sender, role, model name,
 * text and optional payload. Reactions and custom message data travel only in JSON and are not
 * stored in columns.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    public class NovaHistory : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// null! marks the property as required but gives it no value, so it stays null until it is
        /// set.
        /// </summary>
        [Column("message_uuid")]
        [JsonPropertyName("message_uuid")]
        public string MessageUuid { get; set; } = null!;

        [Column("model_name")]
        [JsonPropertyName("model_name")]
        public string ModelName { get; set; } = null!;

        /// <summary>
        /// Binds this navigation to the chat_room_id column through the ChatRoomId property, so no
        /// separate foreign-key column is made.
        /// </summary>
        [ForeignKey(nameof(ChatRoomId))]
        [JsonPropertyName("room")]
        public NovaRoom Room { get; set; } = null!;

        [Column("id_user")]
        [JsonPropertyName("id_user")]
        public string UserId { get; set; } = string.Empty;

        [Column("chat_room_id")]
        [JsonPropertyName("chat_room_id")]
        public string ChatRoomId { get; set; } = string.Empty;

        [Column("content_text")]
        [JsonPropertyName("content_text")]
        public string ContentText { get; set; } = null!;

        /// <summary>
        /// New messages default to the "user" role unless another role is assigned.
        /// </summary>
        [Column("role")]
        [JsonPropertyName("role")]
        public string Role { get; set; } = "user";

        [Column("payload_json")]
        [JsonPropertyName("payload_json")]
        public string? PayloadJson { get; set; }

        /// <summary>
        /// Not mapped, so it stays null until code fills it. MessageCustoms below starts as an
        /// empty list instead.
        /// </summary>
        [NotMapped]
        [JsonPropertyName("reaction")]
        public List<NovaMessageReactionEvent> Reaction { get; set; } = null!;

        [NotMapped]
        [JsonPropertyName("message_customs")]
        public List<MessageCustom> MessageCustoms { get; set; } = new List<MessageCustom>();
    }
}
