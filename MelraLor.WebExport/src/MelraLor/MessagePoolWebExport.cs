/*
 * Creates the "CADdyWebExport" pool, registers its command, form and action texts, and merges them
 * last.
 */
namespace MelraLor
{
    internal class MessagePoolWebExport : MessagePoolBase  
    {
        public MessagePoolWebExport()
            : base("CADdyWebExport")
        {
            AddCommandMessages("CADdyWebExport");
            AddFormMessages("DlgExport");
            AddFormMessages("DlgProgress");
            AddActionMessages("ActChoosePoint");
            MergeMessages();
        }
    }
}
