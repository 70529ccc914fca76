namespace GarbeRa.UI.TalraRen.Treeview
{
    /// <summary>
    /// Scroll orientation
    /// </summary>
    public enum ScrollOrientation
    {
        /// <summary>
        /// Vertical is the default value, 0.
        /// </summary>
        Vertical,
        Horizontal
    }
}
