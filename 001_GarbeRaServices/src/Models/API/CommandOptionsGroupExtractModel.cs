/*
 * Holds the parsed options of a group-extract command, read from snake_case JSON keys. After
 * reading, the code moves the single group key to the front of the key list, so code that reads
 * GroupKeys gets the full ordered set of keys.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API;

public class CommandOptionsGroupExtractModel : BaseParsedScript
{
    [JsonPropertyName("group_key_field")]
    public string GroupKey { get; set; }
    
    [JsonPropertyName("group_key_fields")]
    public List<string> GroupKeys { get; set; } = new List<string>();

    [JsonPropertyName("all_key_field")]
    public bool AllKeyField { get; set; }
    
    [JsonPropertyName("all_fields_extract")]
    public bool AllFieldsExtract { get; set; }
    
    [JsonPropertyName("record_count_value")]
    public int? RecordCountValue { get; set; }
    
    [JsonPropertyName("extract_fields")]
    public List<string> ExtractFields { get; set; }
    
    [JsonPropertyName("folder_name")]
    public string FolderName { get; set; }
    
    [JsonPropertyName("is_create_folder")]
    public bool IsCreateFolder { get; set; }
    [JsonPropertyName("count_table_create")]
    public int CountTableCreate { get; set; }
    [JsonPropertyName("is_origin_table_name")]
    public bool IsOriginTableName { get; set; }
    
    /// <summary>
    /// Deserialized
    /// </summary>
    public void OnDeserialized()
    {
        // Makes GroupKey the first entry of GroupKeys, with no second copy. If GroupKey is not in
        // the list, it is inserted at index 0. If it is there, it is removed and inserted again,
        // so ["a","b"] with GroupKey "b" becomes ["b","a"]. A null or empty GroupKey leaves the
        // list as it is.
        if (!string.IsNullOrEmpty(GroupKey))
        {
            if (!GroupKeys.Contains(GroupKey))
            {
                GroupKeys.Insert(0, GroupKey);
            }
            else
            {
                GroupKeys.Remove(GroupKey);
                GroupKeys.Insert(0, GroupKey);
            }
        }
    }
}
