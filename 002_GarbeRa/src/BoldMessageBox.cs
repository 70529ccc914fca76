using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using GarbeRa.UI.Properties;

/// <summary>
///     Replaces the button texts of the next message box with localized texts
/// </summary>
internal class BoldMessageBox : IDisposable
{
    private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    private const int IDOK = 1;
    private const int IDCANCEL = 2;
    private const int IDABORT = 3;
    private const int IDRETRY = 4;
    private const int IDIGNORE = 5;
    private const int IDYES = 6;
    private const int IDNO = 7;
    private const int TimerInterval = 50;

    private System.Windows.Forms.Timer timer;
    private int tries;

    private const int MaxTries = 10;

    private Dictionary<int, string> buttons;

    /// <summary>
    ///     Enumerates all top-level windows on the screen by passing the handle to each window, in turn, to an
    ///     application-defined callback function. EnumWindows
    ///     continues until the last top-level window is enumerated or the callback function returns FALSE.
    /// </summary>
    /// <param name="lpEnumFunc"></param>
    /// <param name="lParam"></param>
    /// <returns></returns>
    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass,
        string lpszWindow);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern bool SetWindowText(IntPtr hWnd, string text);

    [DllImport("user32.dll")]
    private static extern IntPtr GetDlgItem(IntPtr hWnd, int item);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

    [DllImport("user32.dll")]
    private static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

    [DllImport("kernel32.dll")]
    private static extern uint GetCurrentThreadId();

    /// <summary>
    /// Create this just before showing the message box. The timer polls every 50 ms for at most 10
    /// ticks, so the box must appear within about half a second.
    /// </summary>
    public BoldMessageBox(bool onlyButtonOk = false)
    {
        buttons = new Dictionary<int, string>
        {
            { IDOK, Languages.MessageBox_ButtonOkText },
            { IDCANCEL, Languages.MessageBox_ButtonCancelText },
            { IDABORT, Languages.MessageBox_ButtonAbortText },
            { IDRETRY, Languages.MessageBox_ButtonRetryText },
            { IDIGNORE, Languages.MessageBox_ButtonIgnoreText },
            { IDYES, Languages.MessageBox_ButtonYesText },
            { IDNO, Languages.MessageBox_ButtonNoText }
        };

        if (onlyButtonOk)
        {
            // The Cancel button ID gets the OK text.
            buttons[IDCANCEL] = Languages.MessageBox_ButtonOkText;
        }

        // A Windows Forms timer ticks on the creating thread's message loop, which the modal
        // message box keeps pumping.
        timer = new System.Windows.Forms.Timer
        {
            Interval = TimerInterval
        };
        timer.Tick += Timer_Tick;
        timer.Start();
    }

    void Timer_Tick(object sender, EventArgs e)
    {
        FindMessageBox();
    }

    // try to find a message box during 10 times interval 50
    void FindMessageBox()
    {
        if (tries >= MaxTries)
        {
            // Dispose nulls the timer, so disposing again later does nothing.
            Dispose();
            return;
        }

        try
        {
            EnumWindows(CheckWindow, IntPtr.Zero);
        }
        catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
        {
            // No user32 (Mono on Linux): the message box keeps the button texts it was shown with.
        }
        tries++;
    }

    // Setups up text for the message box buttons.
    bool CheckWindow(IntPtr hWnd, IntPtr lParam)
    {
        // Only dialog windows owned by this thread are relabelled, and only IDs that exist as
        // child controls.
        if (GetWindowThreadProcessId(hWnd, IntPtr.Zero) != GetCurrentThreadId())
        {
            return true;
        }

        var className = new StringBuilder(32);
        GetClassName(hWnd, className, className.Capacity);
        if (className.ToString() != "#32770")
        {
            return true;
        }

        foreach (var kpv in buttons)
        {
            SetButtonText(hWnd, kpv.Key, kpv.Value);
        }

        // This stops polling without disposing the timer, so Dispose is still needed.
        timer.Stop();
        // Returning true lets EnumWindows continue to the remaining windows.
        return true;
    }


    /// <summary>
    ///     set button text
    /// </summary>
    /// <param name="hWnd"></param>
    /// <param name="nIDButton"></param>
    /// <param name="text"></param>
    public static void SetButtonText(IntPtr hWnd, int nIDButton, string text)
    {
        IntPtr hButton = GetDlgItem(hWnd, nIDButton);
        // GetDlgItem returns zero when the window has no child with that ID.
        if (hButton != IntPtr.Zero)
        {
            SetWindowText(hButton, text);
        }
    }

    public void Dispose()
    {
        if (timer != null)
        {
            timer.Stop();
            timer.Dispose();
            timer = null;
        }
    }
}
