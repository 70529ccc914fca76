using System.Windows.Forms;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    /// <summary>
    /// The panel that holds a result or log view inside a tab page; tab pages find their view by
    /// looking for this panel among their controls.
    /// </summary>
    public class CustomPanel : Panel
    {
    }
}
