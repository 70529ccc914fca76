/*
 * Request body for checking a formula against a table. It carries the project path, the if
 * statement text, a target schema and a condition flag under snake_case JSON keys, on top of
 * BaseCallApiModel.
 */
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class ReqValidateFormula: BaseCallApiModel
    {
        [System.Text.Json.Serialization.JsonPropertyName("table")]
        public Table Table { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("path_project")]
        public string PathProject { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("if_stmt")]
        public string IfStmt { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("schema_target")]
        public Schema Schema { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("is_condition")]
        public bool IsCondition { get; set; }
    }
}
