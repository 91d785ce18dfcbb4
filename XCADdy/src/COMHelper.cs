using System;
using System.Collections.Generic;
using System.Linq;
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
            return RunningMonikers(RunningObjectTable()).Select(entry => entry.Key).ToArray();
        }

        // returns the object registered under the display name sName (or null)
        public static object GetRunningCOMObjectByName(string sName)
        {
            IRunningObjectTable rot = RunningObjectTable();

            foreach (KeyValuePair<string, IMoniker> entry in RunningMonikers(rot))
            {
                if (entry.Key == sName)
                {
                    object obj;
                    return rot.GetObject(entry.Value, out obj) == 0 ? obj : null;
                }
            }
            return null;
        }

        private static IRunningObjectTable RunningObjectTable()
        {
            IRunningObjectTable rot;
            Marshal.ThrowExceptionForHR(GetRunningObjectTable(0, out rot));
            return rot;
        }

        // the monikers of the running object table with their display names
        private static IEnumerable<KeyValuePair<string, IMoniker>> RunningMonikers(IRunningObjectTable rot)
        {
            IBindCtx ctx;
            IMoniker[] monikers = new IMoniker[1];

            Marshal.ThrowExceptionForHR(CreateBindCtx(0, out ctx));

            IEnumMoniker enumMoniker;
            rot.EnumRunning(out enumMoniker);
            while (enumMoniker.Next(1, monikers, IntPtr.Zero) == 0)
            {
                string name;
                monikers[0].GetDisplayName(ctx, null, out name);
                yield return new KeyValuePair<string, IMoniker>(name, monikers[0]);
            }
        }
    }
}
