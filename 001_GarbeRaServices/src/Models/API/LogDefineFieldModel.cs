/*
 * Holds one target field name, bound to the target_field key.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class LogDefineFieldModel
    {   
        [JsonPropertyName("target_field")]
        public string TargetField { get; set; }
    }
}
