using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace XCADdy
{
    /// <summary>
    /// Access to the objects registered in the Windows running object table (ROT), by the display
    /// names of their monikers. Windows only (ole32).
    /// </summary>
    public class COMHelper
    {
        [DllImport("ole32.dll")]
        private static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable prot);

        [DllImport("ole32.dll")]
        private static extern int CreateBindCtx(int reserved, out IBindCtx ppbc);

        // returns the display names of all objects in the running object table
        public static Array GetRunningCOMObjectNames()
        {
            List<string> names = new List<string>();
            IRunningObjectTable rot;
            IBindCtx ctx;
            IMoniker[] monikers = new IMoniker[1];

            Marshal.ThrowExceptionForHR(GetRunningObjectTable(0, out rot));
            Marshal.ThrowExceptionForHR(CreateBindCtx(0, out ctx));

            IEnumMoniker enumMoniker;
            rot.EnumRunning(out enumMoniker);
            while (enumMoniker.Next(1, monikers, IntPtr.Zero) == 0)
            {
                string name;
                monikers[0].GetDisplayName(ctx, null, out name);
                names.Add(name);
            }
            return names.ToArray();
        }

        // returns the object registered under the display name sName (or null)
        public static object GetRunningCOMObjectByName(string sName)
        {
            IRunningObjectTable rot;
            IBindCtx ctx;
            IMoniker[] monikers = new IMoniker[1];

            Marshal.ThrowExceptionForHR(GetRunningObjectTable(0, out rot));
            Marshal.ThrowExceptionForHR(CreateBindCtx(0, out ctx));

            IEnumMoniker enumMoniker;
            rot.EnumRunning(out enumMoniker);
            while (enumMoniker.Next(1, monikers, IntPtr.Zero) == 0)
            {
                string name;
                monikers[0].GetDisplayName(ctx, null, out name);
                if (name == sName)
                {
                    object obj;
                    return rot.GetObject(monikers[0], out obj) == 0 ? obj : null;
                }
            }
            return null;
        }
    }
}
