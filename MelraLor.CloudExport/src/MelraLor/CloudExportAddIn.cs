using System.Runtime.InteropServices;
using CADDYLib;

namespace MelraLor
{
    /// <summary>
    /// The class the host calls: Init binds the host and builds the pools, Exit releases them.
    /// </summary>
    [Guid("6532F928-DD9A-47B5-9FD2-A0A037ACA47A")]
    public class CloudExportAddIn : IMelraLor
    {
        public void Init(CoCADdy theCADdy)
        {
            CADdy.Init(theCADdy);
            // The command pool comes first, because the message pool reads its command names.
            new CmdPoolCloudExport();
            new MessagePoolCloudExport();
        }

        public void Exit()
        {
            CommandPoolBase.DisposeAll();
            MessagePoolBase.DisposeAll();
            CADdy.DisposeGlobals();
        }

        public string CLSID
        {
            get { return GetType().GUID.ToString("B").ToUpper(); }
        }

        public string ProgId
        {
            get { return "MelraLor.CloudExport"; }
        }

        public string Description
        {
            get { return "Cloud Export"; }
        }
    }
}
