/*
 * Base class for interactive actions. The constructor asks the shared CADdy frame manager to
 * create a COM action that uses this object as its event sink, so CADdy.Init must have run before
 * any subclass is built. CADdy then reports breaks, commands, dynamic and point input, selections,
 * values, sketchboard changes and sketcher conditions through the ICADdyActionEventSink methods.
 * ActionDestroy drops the stored action reference.
 */
using CADDYFRAMELib;

namespace XCADdy
{
    public class ActionBase : ICADdyActionEventSink
    {
        // Konstanten
        public const int ACTIONEVENT_CONTINUE = 0;
        /// <summary>
        /// Return codes for the event handlers. The default handlers below return 0, the value of
        /// ACTIONEVENT_CONTINUE.
        /// </summary>
        public const int ACTIONEVENT_STOP = 1;
        public const int ACTIONEVENT_REPEAT = 2;


        // der zugehörige COM-Aktionsobjekt
        private ICADdyAction _sAction = null;

        // 
        // Konstruktor 
        //
        protected ActionBase(int pCmd, int pData)
        {
            // COM-Aktion mittels Kommandomanager erzeugen:
            _sAction = CADdy.FrameManager.CreateAction(pCmd, pData, this);
        }

        // 
        // Schnittstelle ICADdyActionEventSink
        //

        // Destructor : 
        virtual public int ActionDestroy()
        {
            // Clearing the field drops the only reference this class keeps to its COM action, so
            // the object must not be used for that action afterwards.
            _sAction = null;
            return 0;
        }

        // die folgenden Funktionen müssen in abgeleiteten Klassen implementiert werden:

        // BreakEvents
        virtual public int ActionBreak(ICADdyBreakEvent sICADdyBreakEvent)
        {
        	// Each default handler returns 0 (ACTIONEVENT_CONTINUE) without touching the event, so
        	// a subclass overrides only the event kinds it handles.
        	return (0);
        }        

        // Kommandoeingabe
        virtual public int ActionCommand(ICADdyCommandEvent sICADdyCommandEvent)
        {
        	return (0);
        }        

        // dynamische 2D Events
        virtual public int ActionDynamic2D(ICADdyDynamic2DEvent sICADdyDynamic2DEvent)
        {
        	return (0);
        }

        // dynamische 3D Events
        virtual public int ActionDynamic3D(ICADdyDynamic3DEvent sICADdyDynamic3DEvent)
        {
        	return (0);
        }

        // generische Events
        virtual public int ActionGeneric(ICADdyGenericEvent sICADdyGenericEvent)
        {
        	return (0);
        }

        // 2D Point
        virtual public int ActionPoint2D(ICADdyPoint2DEvent sICADdyPoint2DEvent)
        {
        	return (0);
        }

        // 3D Point
        virtual public int ActionPoint3D(ICADdyPoint3DEvent sICADdyPoint3DEvent)
        {
        	return (0);
        }

        // 2D/3D Selection
        virtual public int ActionSelection(ICADdySelectionEvent sICADdySelectionEvent)
        {
        	return (0);
        }

        // numerische Eingabe
        virtual public int ActionValue(ICADdyValueEvent sICADdyValueEvent)
        {
        	return (0);
        }

        // SketchBoard changed
        virtual public int ActionSketchBoardChange(ICADdySketchBoardChangeEvent sICADdySketchBoardChangeEvent)
        {
        	return (0);
        }

        // Scripting for the Sketcher
        virtual public int ActionCondition2D(ICADdyCondition2DEvent sICADdyCondition2DEvent)
        {
        	return (0);
        }
    }
}
