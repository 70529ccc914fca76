/*
 * Persistence model for one reaction on a chat message. It identifies the message by uuid and the
 * room by id, and stores the reaction text with an optional reason code and comment.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    public class NovaMessageReactionEvent : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [Column("message_uuid")]
        [JsonPropertyName("message_uuid")]
        public string MessageUuid { get; set; }= string.Empty;

        [Column("chat_room_id")]
        [JsonPropertyName("chat_room_id")]
        public string ChatRoomId { get; set; }= string.Empty;

        /// <summary>
        /// The Room navigation is keyed by ChatRoomId and left out of JSON output, so a serialized
        /// reaction carries only the room id string.
        /// </summary>
        [ForeignKey(nameof(ChatRoomId))]
        [JsonIgnore]
        public NovaRoom Room { get; set; }

        [Column("user_id")]
        [JsonPropertyName("user_id")]
        public string UserId { get; set; }= string.Empty;

        /// <summary>
        /// Defaults to an empty string, so the property is never null on a new instance.
        /// </summary>
        [Column("reaction")]
        [JsonPropertyName("reaction")]
        public string Reaction { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, so a reaction can be stored without a reason code or comment.
        /// </summary>
        [Column("reason_code")]
        [JsonPropertyName("reason_code")]
        public string? ReasonCode { get; set; }

        [Column("comment")]
        [JsonPropertyName("comment")]
        public string? Comment { get; set; }
    }
}
