/*
 * Groups a user's log: one start entry, lists of home and command entries, one script entry and
 * one end entry.
 */
using System.Collections.Generic;

namespace GarbeRa.Services.Models.API
{
    public class UserLogModel
    {
        public LogStartAppModel Start { get; set; }
        public List<LogHomeModel> Home { get; set; }
        public List<LogCommandModel> Command { get; set; }
        public LogScriptModel Script { get; set; }
        public LogEndAppModel End { get; set; }
    }
}
