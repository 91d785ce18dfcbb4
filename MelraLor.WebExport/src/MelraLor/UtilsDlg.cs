using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CADDYMODELLib;

namespace MelraLor
{
    /// <summary>
    /// Keeps the placement of the add-in's dialogs in the host, each under its own key.
    /// </summary>
    class UtilsDlg
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;

        private static Dictionary<string, ICADdyObject> _windows = new Dictionary<string, ICADdyObject>();

        /// <summary>
        /// The host-side object that keeps the placement under the key, asked for once until
        /// Invalidate.
        /// </summary>
        private static ICADdyObject AuxWindow(string key)
        {
            if (!_windows.ContainsKey(key))
                _windows[key] = CADdy.FrameManager.AuxWindow(key);
            return _windows[key];
        }

        /// <summary>
        /// Puts the form where it was saved last; a width of 0 means it never was, and the form
        /// keeps its own placement.
        /// </summary>
        internal static void LoadAuxWindow(string key, Form form)
        {
            ICADdyObject data = AuxWindow(key);
            int width = Convert.ToInt32(data["Width"]);
            if (width > 0)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.SetBounds(Convert.ToInt32(data["Left"]), Convert.ToInt32(data["Top"]), width, Convert.ToInt32(data["Height"]));
            }
        }

        /// <summary>
        /// Saves the form's normal placement, also while it is minimized or maximized.
        /// </summary>
        internal static void SaveAuxWindow(string key, Form form)
        {
            ICADdyObject data = AuxWindow(key);
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            data["Left"] = bounds.Left;
            data["Top"] = bounds.Top;
            data["Width"] = bounds.Width;
            data["Height"] = bounds.Height;
        }

        /// <summary>
        /// Called before the form handles the message, so the placement saved is the one before
        /// minimizing or maximizing.
        /// </summary>
        internal static void SaveAuxWindowOnMiniMaximize(ref Message m, string key, Form form)
        {
            long command = m.WParam.ToInt64() & 0xFFF0;
            if (m.Msg == WM_SYSCOMMAND && (command == SC_MINIMIZE || command == SC_MAXIMIZE))
                SaveAuxWindow(key, form);
        }

        /// <summary>
        /// Forgets the host's objects asked for, so the next call asks the host again.
        /// </summary>
        internal static void Invalidate()
        {
            _windows.Clear();
        }
    }
}
