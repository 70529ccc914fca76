/*
 * Extends PCInfoModel with an error's folder path, message text, error code and a
 * Database.Models.Log record.
 */
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class LogErrorInfo : PCInfoModel
    {
      
        public string FolderPath { get; set; }

        public string ContentMessage { get; set; }

        public string ErrorCode { get; set; }

        public Database.Models.Log LogError { get; set; }
    }
}
