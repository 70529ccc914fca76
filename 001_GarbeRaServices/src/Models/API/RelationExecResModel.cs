/*
 * API model that carries a command string and a set of relation schemas, on top of the fields it
 * inherits from BaseExecScript.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class RelationExecResModel : BaseExecScript
    {
        [JsonPropertyName("cmd")]
        public string Cmd { get; set; }

        [JsonPropertyName("relation_schemas")]
        public ICollection<RelationSchema> RelationSchemas { get; set; }
    }
}
