using CADDYACISLib;
using CADDYDATATYPESLib;
using CADDYDIMENSIONLib;
using CADDYFRAMELib;
using CADDYLib;
using CADDYMODELLib;
using CADDYPARTSLib;
using CADDYUILib;

namespace MelraLor
{
    /// <summary>
    /// Base class for all <c>CADdy</c> actions.
    /// </summary>
    internal class ActionBase : ICADdyActionEventSink
    {
#pragma warning disable IDE1006 // Naming Styles

        /// <summary>
        /// Returned from action event handlers to tell the host how to proceed; the values are
        /// fixed by the host and must not be renumbered.
        /// </summary>
        public const int ACTIONEVENT_CONTINUE = 0;
        public const int ACTIONEVENT_REPEAT = 2;
        public const int ACTIONEVENT_STOP = 1;

#pragma warning restore IDE1006 // Naming Styles

        /// <summary>
        /// Stays null when the constructor gets command 0, so derived actions must allow for having
        /// no host action.
        /// </summary>
        private ICADdyAction _action;

        /// <summary>
        /// Constructor for <c>ActionBase</c>.
        /// </summary>
        /// <param name="lCmd">command between 0 and 255 performing the action (0 = no command)</param>
        /// <param name="lData">additional data for the action (command specific)</param>
        protected ActionBase(int lCmd, int lData)
        {
            // Command 0 means no command, so no host action is created and this object gets no
            // events from the host.
            if (lCmd != 0)
                _action = CADdy.FrameManager.CreateAction(lCmd, lData, this);
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> when the action is to be destroyed.
        /// </summary>
        /// <returns>always 0</returns>
        public virtual int ActionDestroy()
        {
            // Drops the reference so the host-side action can be released once it is destroyed.
            _action = null;
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if input is aborted with ESC.
        /// </summary>
        /// <param name="ICADdyBreakEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionBreak(ICADdyBreakEvent sICADdyBreakEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if user entered a command.
        /// </summary>
        /// <param name="ICADdyCommandEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionCommand(ICADdyCommandEvent sICADdyCommandEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if the mouse was moved in 2D.
        /// </summary>
        /// <param name="ICADdyDynamic2DEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionDynamic2D(ICADdyDynamic2DEvent sICADdyDynamic2DEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if the mouse was moved in 3D.
        /// </summary>
        /// <param name="ICADdyDynamic3DEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionDynamic3D(ICADdyDynamic3DEvent sICADdyDynamic3DEvent)
        {
            return 0;
        }

        /// <summary>
        /// Default handler for generic events; returns 0 so the event is ignored unless a derived
        /// action overrides it.
        /// </summary>
        public virtual int ActionGeneric(ICADdyGenericEvent sICADdyGenericEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if a 2D point was entered.
        /// </summary>
        /// <param name="ICADdyPoint2DEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionPoint2D(ICADdyPoint2DEvent sICADdyPoint2DEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if a 3D point was entered.
        /// </summary>
        /// <param name="ICADdyPoint3DEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionPoint3D(ICADdyPoint3DEvent sICADdyPoint3DEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if the user has selected geometries.
        /// </summary>
        /// <param name="ICADdySelectionEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionSelection(ICADdySelectionEvent sICADdySelectionEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> if a numeric value was entered.
        /// </summary>
        /// <param name="ICADdyValueEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionValue(ICADdyValueEvent sICADdyValueEvent)
        {
            return 0;
        }

        /// <summary>
        /// This event is raised by <c>CADdy</c> when the sketching plane has changed.
        /// </summary>
        /// <param name="ICADdySketchBoardChangeEvent">see <c>CADdy</c> development documents</param>
        /// <returns>always 0</returns>
        public virtual int ActionSketchBoardChange(ICADdySketchBoardChangeEvent sICADdySketchBoardChangeEvent)
        {
            return 0;
        }

        /// <summary>
        /// Default handler for 2D condition events; returns 0 like the other defaults.
        /// </summary>
        public virtual int ActionCondition2D(ICADdyCondition2DEvent sICADdyCondition2DEvent)
        {
            return 0;
        }
    }
}
