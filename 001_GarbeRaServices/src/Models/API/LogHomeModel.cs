/*
 * Holds HomeStartTime and HomeEndTime, both kept as strings.
 */
namespace GarbeRa.Services.Models.API
{
    public class LogHomeModel
    {
        public string HomeStartTime { get; set; }
        public string HomeEndTime { get; set; }
    }
}
