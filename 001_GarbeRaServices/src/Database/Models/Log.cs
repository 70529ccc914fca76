/*
 * Entity for one log record: a status flag and detail, the body, source and output tables, filter,
 * import file, record count text, command, executor type and two JSON text columns, plus inherited
 * timestamps.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

namespace GarbeRa.Services.Database.Models
{
    public class Log : BaseModel
    {
        [Key]
        public int Id { get; set; }

        [Column("status")]
        public bool Status { get; set; }

        [Column("body")]
        public string Body { get; set; }

        [Column("status_detail")]
        public string StatusDetail { get; set; }

        [Column("status_param")]
        public string? StatusParam { get; set; }

        [Column("source_table")]
        public string? SourceTable { get; set; }

        [Column("out_table")]
        public string? OutTable { get; set; }

        [Column("filter_condition")]
        public string? FilterCondition { get; set; }

        [Column("importfile_source")]
        public string? ImportFileSource { get; set; }
        [Column("record_num")]
        public string? RecordNum { get; set; }
        [Column("app_start_time")]
        public string AppStartTime { get; set; }
        [Column("command")]
        public string? Command { get; set; }

        /// <summary>
        /// Kept as a string; ListModelData below is its parsed form.
        /// </summary>
        [Column("model_data", TypeName = "jsonb")]
        public string? ModelData { get; set; }
        [Column("command_options", TypeName = "jsonb")]
        public string? CommandOptions { get; set; }
        [Column("executor_type")]
        public string? ExecutorType { get; set; }
        /// <summary>
        /// Not mapped and parsed on each read, so every call returns a new list. Null, empty or
        /// whitespace text and the JSON literal null give an empty list. Elements come back as
        /// JsonElement values, and text that is not a JSON array makes the getter throw
        /// JsonException.
        /// </summary>
        [NotMapped]
        public List<object> ListModelData
        {
            get
            {
                if (String.IsNullOrWhiteSpace(ModelData))
                {
                    return new List<object>();
                }
                var result = JsonSerializer.Deserialize<List<object>>(ModelData);
                if (result == null)
                    return new List<object>();
                return result;
            }
        }
    }
}
