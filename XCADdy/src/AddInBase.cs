/*
 * Base class for a CADdy add-in exposed through IMelraLor. It keeps the IDs given to the
 * constructor. When the host calls Init, it binds the shared CADdy state and then runs the virtual
 * AddCommandPools and AddMessagePools hooks. A subclass registers its pools in those hooks through
 * AddCommandPool and AddMessagePool. Exit disposes every registered command pool before the shared
 * state is cleared.
 */
using System.Collections.Generic;

using System.Windows.Forms;

using CADDYLib;

namespace XCADdy
{
    public class AddInBase : IMelraLor
    {
        public AddInBase(string sCLSID, string sProgID, string sDescription)
        {
            _sCLSID = sCLSID;
            _sProgID = sProgID;
            _sDescription = sDescription;
        }

        //
        // IMelraLor implementation :
        //

        // Initialisieren
        public void Init(CoCADdy theCADdy)
        {
            if (CADdy._eDebug)
            {
                MessageBox.Show(_sProgID + " Init");
            }

            // CADdy.Init must come first, because pools built in the hooks reach the frame manager
            // through the static CADdy state. If an instance is already bound, Init returns
            // without doing anything.
            CADdy.Init(theCADdy);
            AddCommandPools();
            AddMessagePools();
        }

        // aufräumen bevor Programm endet
        public void Exit()
        {
            if (CADdy._eDebug)
            {
                MessageBox.Show(_sProgID + " Exit");
            }

            // Command pools are disposed before CADdy.Exit, since their Dispose still calls into
            // COM objects. Message pools are only held in their list and get no cleanup here.
            foreach (CommandPoolBase rCmdPool in _rCmdPoolList)
            {
                rCmdPool.Dispose();
            }

            CADdy.Exit();
        }

        // CLSID Zugriffsfunktion
        public string CLSID
        {
            // Adds the braces around the stored ID, so the constructor expects it without them.
            // For example, ABC is returned as {ABC}.
            get { return ("{" + _sCLSID + "}"); }
        }

        // ProgID Zugriffsfunktion
        public string ProgId
        {
            get { return _sProgID; }
        }

        // Description Zugriffsfunktion
        public string Description
        {
            get { return _sDescription; }
        }

        // 
        // Erweiterte Funktionen
        //

        // anzulegende Kommandos und Pools vorgeben
        virtual public void AddCommandPools()
        {
        }

        // Pool zum Kommandopool hinzufügen
        public void AddCommandPool(CommandPoolBase rCmdPool)
        {
            _rCmdPoolList.Add(rCmdPool);
        }

        // anzulegende Messages vorgeben
        virtual public void AddMessagePools()
        {
        }

        // Pool zum Messagepool hinzufügen
        public void AddMessagePool(MessagePoolBase rMsgPool)
        {
            _rMsgPoolList.Add(rMsgPool);
            // Messages are merged as soon as a pool is added, not later at Init.
            rMsgPool.MergeMessages();
        }

        //
        // Variablen
        //
        private string _sCLSID;				// Add-In Class ID
        private string _sProgID;			// Add-In Programm ID
        private string _sDescription;		// Add-In Beschreibung

        // gemanagete Kommandos
        List<CommandPoolBase> _rCmdPoolList = new List<CommandPoolBase>();

        // gemanagete Messages
        List<MessagePoolBase> _rMsgPoolList = new List<MessagePoolBase>();
    }
}
