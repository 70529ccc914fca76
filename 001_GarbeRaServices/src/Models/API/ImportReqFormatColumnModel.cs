using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    /// <summary>
    /// Asks the engine to convert one column of a table to another type and format: the table
    /// (with its full file path), the new type and format, and the column's position.
    /// </summary>
    public class ImportReqFormatColumnModel : BaseCallApiModel
    {
        [JsonPropertyName("table_obj")]
        public Table TableObj { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("format")]
        public string Format { get; set; }

        [JsonPropertyName("index_column")]
        public int IndexColumn { get; set; }
    }
}
