using CADDYFRAMELib;

namespace MelraLor
{
    /// <summary>
    /// The part of <c>CommandPoolBase</c> that both add-ins compile from this one file.
    /// </summary>
    internal partial class CommandPoolBase
    {
        /// <summary>
        /// Adds a command to this pool; the host calls func when the command runs.
        /// </summary>
        /// <param name="name">name of the command</param>
        /// <param name="flag">options of the command</param>
        /// <param name="func">the command's <c>Execute</c> function</param>
        internal void AddCommand(string name, tagCMDFLAG flag, FuncExecute func)
        {
            CADdyCommand command = _pool.AddCommandCP(name, flag);
            command.Execute += new _ICADdyCommandEvents_ExecuteEventHandler(func);
            // Kept so Dispose deletes it.
            _commands.Add(command);
        }
    }
}
