/*
 * Wraps CADdy's main window handle as an IWin32Window so forms can be owned by it; CADdy.Init must
 * set UIManager first.
 */
using CADDYLib;
using CADDYUILib;
using System;
using System.Windows.Forms;

namespace MelraLor
{
    internal class CADdyMainWindow : IWin32Window
    {
        private IntPtr pHWndMain;
        public CADdyMainWindow()
        {
            Int64 lHWndMain = CADdy.UIManager.MainWindowHandle;
            pHWndMain = new IntPtr(lHWndMain);
        }

        public IntPtr Handle { get => pHWndMain; }

    }
}
