/*
 * Data shapes for reading JSON with Newtonsoft.Json: an object whose "fields" array becomes a list
 * of field descriptions, each with a name, data type, picture, rule and column index.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace CSRegFreeComServer
{
    public struct FieldsEmail
    {
        [JsonProperty("fields")]
        public List<FieldEmailObj> FieldsData { get; set; }
    }

    public struct FieldEmailObj
    {
        [JsonProperty("name")]
        public string name;
        [JsonProperty("data_type")]
        public string DataType { get; set; }
        [JsonProperty("field_pic")]
        public string FieldPic { get; set; }
        [JsonProperty("field_rule")]
        public string FieldRule { get; set; }
        [JsonProperty("col_index")]
        public int ColIndex { get; set; }
    }
}
