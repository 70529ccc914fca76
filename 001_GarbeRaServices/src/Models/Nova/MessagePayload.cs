/*
 * Carries a message text together with lists of table path strings and file information strings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.Nova
{
    public class MessagePayload
    {
        public string Message { get; set; }

        public List<string> PathTables { get; set; }

        public List<string> FilesInfo { get; set; }
    }
}
