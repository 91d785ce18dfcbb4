using System;
using CADDYFRAMELib;
using CADDYLib;

namespace MelraLor
{
    internal class CmdPoolCloudExport : CommandPoolBase
    {
        /// <summary>
        /// Read when the class is first used, so the host must be connected before then.
        /// </summary>
        private static readonly string homeDirectory = CADdy.TheCADdy.HomeDirectory;

        private static string filePath = homeDirectory + "WebExport\\temp\\";

        public CmdPoolCloudExport() : base("CADdyCloudExport", null)
        {
            // Starts the web export, which then calls the hidden Upload command with the output
            // folder.
            AddCommand("CloudExport", tagCMDFLAG.CMD_BREAK, ModelExport);
            AddCommand("Upload", tagCMDFLAG.CMD_INVISIBLE, Upload);
        }

        public int ModelExport(int cmd, int data, string command)
        {
            // Export model as Web App
            CADdy.FrameManager.ExecuteCommand(".op.me3d.goto3dview");
            // The web export writes to filePath, quoted as one token whatever spaces it holds, and
            // then runs .CADdyCloudExport.Upload, so that command name must match the pool and
            // command added above.
            CADdy.FrameManager.ExecuteCommand(".CADdyWebExport.ExportToWeb null null \""+ filePath + "\" .CADdyCloudExport.Upload");

            return 0;
        }

        public int Upload(int cmd, int data, string command)
        {
            // A fresh GUID per upload, so each upload gets its own room.
            var customerId = Guid.NewGuid();

            {
                var awsWrapper = new AwsUpload();
                // Not awaited; the command returns 0 while the upload keeps running.
                awsWrapper.ModelUpload(customerId.ToString());
            }

            return 0;
        }
    }
}
