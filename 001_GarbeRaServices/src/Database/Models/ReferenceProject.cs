using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Database.Models
{
    /// <summary>
    /// Another project whose tables this project may read: its name here and the path of its
    /// project file.
    /// </summary>
    public class ReferenceProject : BaseModel
    {
        [Key]
        [Column("id")]
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [Column("project_name")]
        [JsonPropertyName("project_name")]
        public string ProjectName { get; set; }

        [Column("mivenor_path")]
        [JsonPropertyName("mivenor_path")]
        public string MivenorPath { get; set; }
    }
}
