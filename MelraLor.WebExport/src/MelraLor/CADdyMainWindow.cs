/*
 * Exposes the host main window handle, read once at construction, as an IWin32Window usable as a
 * Windows Forms dialog owner.
 */
using System;
using System.Windows.Forms;
using CADDYFRAMELib;
using CADDYMODELLib;

namespace MelraLor
{
    class CADdyMainWindow : IWin32Window
    {
        IntPtr pHWndMain;
        public CADdyMainWindow()
        {
            Int64 ipHandle = CADdy.UIManager.MainWindowHandle;
            pHWndMain=new IntPtr(ipHandle);
        }

        public IntPtr Handle
        {
            get { return pHWndMain; }
        }
    }
}
