using System.Collections.Generic;
using CADDYFRAMELib;
using CADDYLib;

namespace MelraLor
{
    /// <summary>
    /// Base class for all <c>CADdy</c> commands and pools. Constructing a pool with a name that already exists will replace the pool instead.
    /// </summary>
    internal partial class CommandPoolBase
    {
        private ICADdyCommandPool _pool;

        /// <summary>
        /// Constructor for <c>CommandPoolBase</c>.
        /// </summary>
        /// <param name="name">name of this pool, top pool has name 'Commands'</param>
        /// <param name="parent">owner of this pool or null for root</param>
        internal CommandPoolBase(string name, CommandPoolBase parent)
        {
            // A null parent puts this pool under the host root pool.
            ICADdyCommandPool up = parent == null ? CADdy.FrameManager.RootCommandPool : parent._pool;

            // Reuses a pool that already has this name, so building the pool twice does not add a
            // second one.
            _pool = up.CommandPools.Find(name);

            if (_pool == null)
                _pool = up.AddCommandPool(name);

            // Registered so DisposeAll can clean it up later.
            AddCommandPool(this);
        }

        /// <summary>
        /// Every pool must implement a dispose method.
        /// It is assumed, that derived pools delete all the commands and sub pools they created.
        /// </summary>
        internal virtual void Dispose()
        {
            foreach (ICADdyCommand command in _commands)
                command.Delete();
            foreach (ICADdyCommandPool pool in _pools)
                pool.Delete();
            // The host pool is deleted only when it is empty, so a pool shared with other code is
            // kept.
            if (_pool.CommandPools.Count == 0 && _pool.Commands.Count == 0)
                _pool.Delete();
        }

        private List<ICADdyCommand> _commands = new List<ICADdyCommand>();

        /// <summary>
        /// Creates a sub pool in this pool.
        /// </summary>
        /// <param name="poolName">name of the sub pool</param>
        /// <returns>a new object of type CADdyCommandPool</returns>
        internal ICADdyCommandPool AddPool(string poolName)
        {
            ICADdyCommandPool value = _pool.AddCommandPool(poolName);
            _pools.Add(value);
            return value;
        }

        /// <summary>
        /// Function prototype for <c>Execute</c> function of derived commands.
        /// </summary>
        /// <param name="cmd">command code between 1 and 255</param>
        /// <param name="data">additional data, which has been specified when command was created</param>
        /// <param name="command">command text and ueser specified parameters</param>
        internal delegate int FuncExecute(int cmd, int data, string command);

        private List<ICADdyCommandPool> _pools = new List<ICADdyCommandPool>();

        private static void AddCommandPool(CommandPoolBase pool)
        {
            _allPools.Add(pool);
        }

        /// <summary>
        /// Dispose all pools.
        /// </summary>
        internal static void DisposeAll()
        {
            // Disposes every pool that was built and then forgets them all, so calling this twice
            // does nothing the second time.
            foreach (CommandPoolBase pool in _allPools)
                pool.Dispose();

            _allPools.Clear();
        }

        private static List<CommandPoolBase> _allPools = new List<CommandPoolBase>();
    }
}
