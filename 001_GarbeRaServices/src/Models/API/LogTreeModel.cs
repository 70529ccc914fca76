/*
 * A tree node that pairs display text with a Log and holds child nodes of the same type.
 */
using System.Collections.Generic;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.Services.Models.API
{
    public class LogTreeModel
    {
        public string Text { get; set; }
        public Log Log { get; set; }
        
        public List<LogTreeModel> Children { get; set; }
    }
}
