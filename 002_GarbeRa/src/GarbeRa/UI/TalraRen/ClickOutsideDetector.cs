/*
 * Watches the application's message loop for left-button presses and calls a callback when a press
 * lands outside every registered control. The constructor registers the filter at once, and
 * Dispose unregisters it and empties the control set. A press counts as inside when its target
 * window is a visible registered control or one of its descendants, or when the cursor lies within
 * that control's on-screen client area.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarbeRa.UI.TalraRen
{
    public class ClickOutsideDetector : IMessageFilter, IDisposable
    {
        private readonly Action _onClickOutside;
        private readonly HashSet<Control> _controls = new HashSet<Control>();
        private bool _disposed = false;

        public ClickOutsideDetector(Action onClickOutside, params Control[] controls)
        {
            if (onClickOutside == null)
            {
                throw new ArgumentNullException(nameof(onClickOutside));
            }
            _onClickOutside = onClickOutside;

            foreach (var control in controls)
            {
                _controls.Add(control);
            }

            // The filter stays active, and the application keeps a reference to this instance,
            // until Dispose is called.
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Safely handle disposal or invalid messages
            try
            {
                if (_disposed || m.Msg != 0x201) // WM_LBUTTONDOWN
                {
                    return false;
                }

                // The screen cursor position is read when the message is filtered. It is not taken
                // from the message itself.
                var mousePos = Control.MousePosition;
                foreach (var control in _controls)
                {
                    if (control != null && control.Visible && IsClickInside(control, m.HWnd, mousePos))
                    {
                        return false;
                    }
                }
                _onClickOutside?.Invoke();
                // Returning true consumes the press, so the window under the cursor never receives
                // it.
                return true;
            }
            catch (Exception)
            {
                // Fail silently to avoid crashing the message loop
            }

            return false;
        }

        private bool IsClickInside(Control control, IntPtr hWnd, System.Drawing.Point mousePos)
        {
            if (control == null)
            {
                return false;
            }

            // A control without a handle is never treated as inside, not even by the rectangle
            // check.
            if (!control.IsHandleCreated)
            {
                return false;
            }

            if (control.Handle == hWnd)
            {
                return true;
            }

            foreach (Control c in control.Controls)
            {
                if (c.Handle == hWnd || IsClickInside(c, hWnd, mousePos))
                {
                    return true;
                }
            }

            // This fallback treats a press on any other window as inside when it falls within this
            // control's client area on screen.
            var rect = control.RectangleToScreen(control.ClientRectangle);
            return rect.Contains(mousePos);
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                Application.RemoveMessageFilter(this);
                _controls.Clear();
                _disposed = true;
            }
        }
    }
}
