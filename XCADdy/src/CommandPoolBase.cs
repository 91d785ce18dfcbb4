using System;
using System.Collections.Generic;

using CADDYFRAMELib;
using CADDYPARTSLib;

namespace XCADdy
{
    /// <summary>
    /// Wraps a CADdy command pool found by name under the parent pool, or under the root pool when
    /// rParent is null, and creates it if missing. CADdy.Init must have run first.
    /// </summary>
    public class CommandPoolBase : IDisposable
    {
        // pre-defined function prototype :
        public delegate int FuncExecute(int pCmd, int pData, string strCommand);

        // puiblic access to CADdyCommandPool
        public ICADdyCommandPool rCADdyPool { get { return _rCADdyCmdPool; } }

        // Konstruktor
        //
        // sName	-	der Name der CADdy-Kommandosammlung
        // rParent  -   falls null, root commmand pool als parent, sonst parent command pool
        // 
        public CommandPoolBase(string sName, CommandPoolBase rParent)
        {
            _rParent = rParent;

            ICADdyCommandPool rParentPool;

            if (_rParent == null)
            {
                rParentPool = CADdy.FrameManager.RootCommandPool;
            }
            else
            {
                rParentPool = _rParent._rCADdyCmdPool;
            }

            // An existing pool with the same name is reused, so instances with equal names under
            // one parent share one COM pool.
            _rCADdyCmdPool = rParentPool.CommandPools.Find(sName);
           
            if (_rCADdyCmdPool == null)
            {
                _rCADdyCmdPool = rParentPool.AddCommandPool(sName);
            }
        }


        // Schnittstelle für Collection: 
        // delete all COM-objects

        virtual public void Dispose()
        {
            // Only entries this object created are deleted here; sub-pools are tracked by
            // rAddPool.
            foreach (ICADdyCommand rCADdyCmd in _sCommands)
            {
                rCADdyCmd.Delete();
            }

            foreach (ICADdyCommandPool rCADdyPool in _sPools)
            {
                rCADdyPool.Delete();
            }

            // Hack: sollten die folgenden Bedingungne vor dem Einfügen der Kommandos gelten, 
            // dann handelt es sich um eine bereits vorher eingefügte Collection. 
            // Die soll dann auch nicht alle Kommandos gelöscht werden.  
            if (_rCADdyCmdPool.CommandPools.Count == 0 && _rCADdyCmdPool.Commands.Count == 0)
            {
                // The pool itself is deleted only if it is empty after this object's entries are
                // removed. A pool still holding other entries is kept.
                _rCADdyCmdPool.Delete();
            }
        }

        // SubPool anlegen und verwalten :
        public ICADdyCommandPool rAddPool(string sPoolName)
        {
            // The sub-pool is tracked so that Dispose deletes it.
            ICADdyCommandPool rCmdPool = _rCADdyCmdPool.AddCommandPool(sPoolName);
            _sPools.Add(rCmdPool);

            return rCmdPool;
        }

        // Attribute
        //
        private CommandPoolBase _rParent;								// der übergeordnete pool der Pools (möglicherweise null)
        private ICADdyCommandPool _rCADdyCmdPool;                       // der CADdyCommandPool des Poolobjekts

        // Collections (für Dispose sehr wichtig!)
        private List<ICADdyCommand> _sCommands = new List<ICADdyCommand>();
        private List<ICADdyCommandPool> _sPools = new List<ICADdyCommandPool>();
    }
}
