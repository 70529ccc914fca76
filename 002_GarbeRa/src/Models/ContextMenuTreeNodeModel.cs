using GarbeRa.Services.Constants;

namespace GarbeRa.UI.Models
{
    /// <summary>
    /// What a navigator command did, handed to the main window so it reloads the tree and scrolls
    /// to the item concerned.
    /// </summary>
    public class ContextMenuTreeNodeModel
    {
        public CommandType CommandType { get; set; }

        /// <summary>The path of the item to show after the reload.</summary>
        public string Path { get; set; }

        public int Id { get; set; }
    }
}
