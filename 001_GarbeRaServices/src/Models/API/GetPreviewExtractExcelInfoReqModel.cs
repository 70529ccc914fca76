/*
 * Extends the script execution request with a folder path, read from the JSON key path_folder.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class GetPreviewExtractExcelInfoReqModel : ExecuteScriptReqModel
    {
        [JsonPropertyName("path_folder")]
        public string PathFolder { get; set; }
    }
}
