using System.Runtime.InteropServices;
using CADDYLib;

namespace MelraLor
{
    /// <summary>
    /// The class the host calls: Init binds the host and builds the pools, Exit releases them.
    /// </summary>
    [Guid("5E0C2A71-8B3D-4F6A-9D21-6C4B7E1F0A93")]
    public class WebExportAddIn : IMelraLor
    {
        public void Init(CoCADdy theCADdy)
        {
            CADdy.Init(theCADdy);
            // The command pool comes first, because the message pool reads its command names.
            new CmdPoolWebExport();
            new MessagePoolWebExport();
        }

        public void Exit()
        {
            CommandPoolBase.DisposeAll();
            MessagePoolBase.DisposeAll();
            UtilsDlg.Invalidate();
            CADdy.DisposeGlobals();
        }

        public string CLSID
        {
            get { return GetType().GUID.ToString("B").ToUpper(); }
        }

        public string ProgId
        {
            get { return "MelraLor.WebExport"; }
        }

        public string Description
        {
            get { return "Web Export"; }
        }
    }
}
