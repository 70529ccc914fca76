using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    /// <summary>
    /// A note a user adds to one Nova message, tied to the message by MessageUuid and to the room
    /// by ChatRoomId.
    /// </summary>
    public class MessageCustom : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [Column("message_uuid")]
        [JsonPropertyName("message_uuid")]
        public string? MessageUuid { get; set; }

        [Column("chat_room_id")]
        [JsonPropertyName("chat_room_id")]
        public string ChatRoomId { get; set; } = string.Empty;

        [Column("user_id")]
        [JsonPropertyName("user_id")]
        public string? UserId { get; set; }

        [Column("type")]
        [JsonPropertyName("type")]
        public string? Type { get; set; }

        [Column("content")]
        [JsonPropertyName("content")]
        public string? Content { get; set; }
    }
}
