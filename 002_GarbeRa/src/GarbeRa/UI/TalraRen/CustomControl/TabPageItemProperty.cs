using System.Drawing;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    /// <summary>
    /// What the drop-down list of tab pages shows for one page: its title, tooltip and icon.
    /// </summary>
    public class TabPageItemProperty
    {
        public string Text { get; set; } = string.Empty;

        public string ToolTipText { get; set; } = string.Empty;

        public Image Icon { get; set; }
    }
}
