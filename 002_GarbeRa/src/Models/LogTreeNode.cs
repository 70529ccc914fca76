using System.Windows.Forms;
using GarbeRa.Services.Database.Models;

namespace GarbeRa.UI.Models
{
    /// <summary>
    /// A node of the command log tree: a log entry (command, its detail lines) with its text.
    /// </summary>
    public class LogTreeNode : TreeNode
    {
        public Log LogInfo { get; set; }
    }
}
