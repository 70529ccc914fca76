using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    /// <summary>
    /// One Nova chat room of a user, keyed by its string room id; its messages are the
    /// NovaHistory rows that carry the same ChatRoomId.
    /// </summary>
    public class NovaRoom : BaseModel
    {
        [Key]
        [Column("chat_room_id")]
        [JsonPropertyName("chat_room_id")]
        public string ChatRoomId { get; set; } = string.Empty;

        [Column("name")]
        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;

        [Column("user_id")]
        [JsonPropertyName("user_id")]
        public string UserId { get; set; } = string.Empty;

        [JsonIgnore]
        public ICollection<NovaHistory> ChatMessages { get; set; }
    }
}
