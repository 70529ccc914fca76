/*
 * Shows a panel taken from MainForm in its own resizable window, filling the client area. When the
 * window closes, it detaches the panel and returns it through RestorePanelNova.
 */
namespace TalraRen.CustomControl.MIVENORNovaForm;

using System.Drawing;
using System.Windows.Forms;
using GarbeRa.UI.Forms;

public partial class PopoutPanelForm : Form
{
    private Panel? _panel;
    private MainForm? _parent;

    public PopoutPanelForm()
    {
        InitializeComponent();

        MinimumSize = new Size(600, 500);
    }

    public PopoutPanelForm(Panel panel, MainForm parent): this()
    {
        _panel = panel;
        _parent = parent;

        Controls.Add(_panel);
        _panel.Dock = DockStyle.Fill;

        Shown += (s, e) =>
        {
            _panel.PerformLayout();
            _panel.Refresh();

            Activate();
            Focus();
        };
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        // Removing the panel first keeps it out of this form's control tree before it is handed
        // back.
        Controls.Clear();
        _parent.RestorePanelNova(_panel);
        base.OnFormClosed(e);
    }
}
