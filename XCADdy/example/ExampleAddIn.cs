using CADDYFRAMELib;

using XCADdy;

namespace MelraLor
{
    /// <summary>
    /// Example add-in on XCADdy: the pool XCADdyExample with the command Scan, whose command line
    /// is parsed with CmdLineScanner and reported through the UIManager, and a message pool.
    /// </summary>
    public class ExampleAddIn : AddInBase
    {
        public ExampleAddIn()
            : base("E8A4C9D4-B5B7-49AC-AB15-92FB70E3C9DA", "XCADdy.Example", "XCADdy Example")
        {
        }

        override public void AddCommandPools()
        {
            AddCommandPool(new CmdPoolExample());
        }

        override public void AddMessagePools()
        {
            MessagePoolBase rMsgPool = new MessagePoolBase("XCADdyExample");
            rMsgPool.AddCommandMessages("XCADdyExample");
            AddMessagePool(rMsgPool);
        }
    }

    /// <summary>
    /// The pool XCADdyExample with one command: XCADdyExample.Scan [-count n] [-name s] [-verbose] args...
    /// </summary>
    public class CmdPoolExample : CommandPoolBase
    {
        public CmdPoolExample()
            : base("XCADdyExample", null)
        {
            _rCmd = rCADdyPool.AddCommandCP("Scan", tagCMDFLAG.CMD_BREAK);
            _rCmd.Execute += new _ICADdyCommandEvents_ExecuteEventHandler(DoScan);
        }

        public int DoScan(int pCmd, int pData, string strCommand)
        {
            CmdLineScanner rScanner = new CmdLineScanner("-count:int -name:string -verbose");
            rScanner.Scan(pData);
            CADdy.UIManager.Error(rScanner.ToString());
            return 0;
        }

        // der eigene Befehl wird hier gelöscht, den Pool löscht die Basis
        override public void Dispose()
        {
            _rCmd.Delete();
            base.Dispose();
        }

        private CADdyCommand _rCmd;
    }
}
