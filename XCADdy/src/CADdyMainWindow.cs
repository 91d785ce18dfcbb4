/*
 * Wraps the CADdy main window handle, read once in the constructor, as an IWin32Window owner for
 * dialogs. CADdy.Init must have run first.
 */
using System;
using System.Windows.Forms;

namespace XCADdy
{
    // CADdy main window as owner for dialogs
    public class CADdyMainWindow : IWin32Window
    {
        private IntPtr pHWndMain;

        public CADdyMainWindow()
        {
            long hWndMain = CADdy.UIManager.MainWindowHandle;
            pHWndMain = (IntPtr)hWndMain;
        }

        public IntPtr Handle
        {
            get { return pHWndMain; }
        }
    }
}
