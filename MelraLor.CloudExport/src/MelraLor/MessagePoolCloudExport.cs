/*
 * Registers messages for the CADdyCloudExport commands and both dialogs, then fills empty messages
 * with defaults and saves the pool.
 */
namespace MelraLor
{
    internal class MessagePoolCloudExport : MessagePoolBase
    {
        public MessagePoolCloudExport()
            : base("CADdyCloudExport")
        {
            AddCommandMessages("CADdyCloudExport");
            AddFormMessages("DlgProgress");
            AddFormMessages("DlgLink");

            MergeMessages();
        }
    }
}
