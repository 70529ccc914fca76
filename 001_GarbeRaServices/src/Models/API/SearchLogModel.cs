/*
 * Search options for a log: its path, the search text, case sensitivity, a halfwidth flag and an
 * upward-search flag.
 */
namespace GarbeRa.Services.Models.API
{
    public class SearchLogModel
    {
        public string LogPath { get; set; }
        public string SearchText { get; set; }
        public bool CaseSensitive { get; set; }
        public bool CheckHalfwidth { get; set; }
        public bool SearchUpMethod { get; set; }
    }
}
