/*
 * Holds the process-wide link to one CADdy instance in static fields. Init takes a CoCADdy
 * reference once and fetches the data type, model, frame, target, undo/redo, part, dimension and
 * UI managers. It also creates four fixed angle objects and reads the model's resolution distance,
 * all handed out through read-only properties. The reference comes from an add-in host or from
 * InitRunningCADdy, which searches the running COM object names. InitStartCADdy first tries a
 * running instance and otherwise creates one from the CADdy.CADdy ProgID. Exit clears the managers
 * so Init can bind again.
 */
using System;
using System.Windows.Forms;

using CADDYFRAMELib;
using CADDYMODELLib;
using CADDYDATATYPESLib;
using CADDYPARTSLib;
using CADDYDIMENSIONLib;
using CADDYUILib;

namespace XCADdy
{
    public class CADdy
    {
        // Debug Mode
        public static bool _eDebug = false;

        // COM-Object Name :
        private static string CADdyCOMObjectName = "!{D330F3E1-0F91-11D4-AC6E-00105A4925FC}";

        // checks if CADdy is running :
        public static bool CADdyIsRunning()
        {
            // Each name is compared exactly with the fixed object name above, and the first match
            // ends the search.
            Array oNameArray = COMHelper.GetRunningCOMObjectNames();

            foreach (string s in oNameArray)
            {
                if (s == CADdyCOMObjectName)
                    return true;
            }
            return false;
        }

        // tries to bind to an running CADdy instance
        public static bool InitRunningCADdy()
        {
            if (!CADdyIsRunning())
                return false;
            // The name check runs first, but a null from the lookup is still treated as not
            // running.
            CADDYLib.CoCADdy rCADdyRef = CADdy.GetRunningCADdy();
            if (rCADdyRef == null)
                return false;
            Init(rCADdyRef);
            return true;
        }

        // returns a reference to a running CADdy instance (or null)
        public static CADDYLib.CoCADdy GetRunningCADdy()
        {
            Object obj = COMHelper.GetRunningCOMObjectByName(CADdyCOMObjectName);
            // A null lookup result stays null through the cast, and InitRunningCADdy reports that
            // as failure.
            return ((CADDYLib.CoCADdy)obj);
        }

        // tries to bind to an running CADdy instance and if none exists start a new one
        public static bool InitStartCADdy()
        {
            // An already running instance is preferred, so a new CADdy is only started when none
            // is found or binding to it fails.
            if (InitRunningCADdy()) return true;

            // A null type means the ProgID is not registered, and that is reported as false
            // instead of throwing.
            Type rCADdyType = Type.GetTypeFromProgID("CADdy.CADdy");
            if (rCADdyType == null) return false;

            // Any exception from creating the instance or from Init is caught here and turned into
            // a false result.
            try
            {
                CADDYLib.CoCADdy rCADdyRef = (CADDYLib.CoCADdy)Activator.CreateInstance(rCADdyType);
                if (rCADdyRef == null) return false;

                Init(rCADdyRef);

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        // adds a XCADdy Addin to CADdys Addin collection
        public static void Init(CADDYLib.CoCADdy theCADdy)
        {
            // init only once
            if (_rCADdy != null) return;

            // global objects:
            _rCADdy = theCADdy;

            _rDataTypesManager = (ICADdyDataTypesManager)_rCADdy["CADdyDataTypes.CADdyDataTypesManager"];

            _rModelManager = (ICADdyModelManager)_rCADdy.ModelManager;
            // The 2D and 3D factories come from the model manager, and the target and undo/redo
            // managers from the frame manager, so each parent manager must be fetched first.
            _r2DFactory = _rModelManager.Factory2D;
            _r3DFactory = _rModelManager.Factory3D;

            _rFrameManager = (ICADdyFrameManager)_rCADdy.FrameManager;
            _rTargetManager = _rFrameManager.TargetManager;
            _rUndoRedoManager = _rFrameManager.UndoRedoManager;

            _rPartsManager = (ICADdyPartManager)_rCADdy["CADdy.CADdyPartManager"];
            _rDimensionManager = (ICADdyDimensionManager)_rCADdy["CADdy.CADdyDimensionManager"];

            _rUIManager = (ICADdyUIManager)_rCADdy.UIManager;

            // predefined Angles
            _rAngle0 = _rDataTypesManager.CreateAngle(0.0);
            // The angle objects are created once per Init and shared through the rAngle
            // properties.
            _rAngle90 = _rDataTypesManager.CreateAngle(90.0);
            _rAngle180 = _rDataTypesManager.CreateAngle(180.0);
            _rAngle270 = _rDataTypesManager.CreateAngle(270.0);

            // accuracy
            _dMinDist = _rModelManager.GlobalResolution.ResolutionDistance;
        }

        // aufräumen bevor Programm endet
        public static void Exit()
        {
            // Setting _rCADdy to null lets the next Init bind again. The angles and the minimum
            // distance keep their last values until then.
            _rCADdy = null;
            _rDataTypesManager = null;
            _rModelManager = null;
            _r2DFactory = null;
            _r3DFactory = null;
            _rFrameManager = null;
            _rTargetManager = null;
            _rUndoRedoManager = null;
            _rPartsManager = null;
            _rDimensionManager = null;
            _rUIManager = null;
        }

        // für parse compound and text

        public static CADdyOpFont rGetFont(string sName, bool eTrueTypeFont)
        {
            // Without a bound instance there is no font manager, so null is returned instead of
            // throwing.
            if (_rCADdy == null)
            {
                return null;
            }

            CADdyOpFont rRetFont;

            // Lookup order: first an existing font by name; then a new TrueType font, or one read
            // from a .fnt file in ..\FONT relative to the executable directory; then a second
            // search. For example, name F with eTrueTypeFont false reads ExeDirectory +
            // ..\FONT\F.fnt.
            rRetFont = _rModelManager.OpFontManager.SearchFont(sName);

            if (rRetFont == null)
            {
                if (eTrueTypeFont)
                {
                    _rModelManager.OpFontManager.CreateTrueTypeFont(sName);
                }
                else
                {
                    _rModelManager.OpFontManager.ReadFontFromFile(_rCADdy.ExeDirectory + ("..\\FONT\\" + sName + ".fnt"));
                }
                rRetFont = _rModelManager.OpFontManager.SearchFont(sName);
            }

            // If creating or reading gave no font under that name, the current font is returned. A
            // non-null result therefore does not prove the requested font exists.
            if (rRetFont == null)
            {
                rRetFont = _rModelManager.OpFontManager.CurrentFont;
            }
            return rRetFont;
        }

        // Zugriffsfunktionen
        public static CADDYLib.ICADdy TheCADdy
        {
            get
            {
                return _rCADdy;
            }
        }

        public static ICADdyDataTypesManager DataTypesManager
        {
            get
            {
                return _rDataTypesManager;
            }
        }

        public static ICADdyModelManager ModelManager
        {
            get
            {
                return _rModelManager;
            }
        }

        public static ICADdyTargetManager TargetManager
        {
            get
            {
                return _rTargetManager;
            }
        }

        public static ICADdy2DFactory Factory2D
        {
            get
            {
                return _r2DFactory;
            }
        }

        public static ICADdy3DFactory Factory3D
        {
            get
            {
                return _r3DFactory;
            }
        }

        public static ICADdyPartManager PartsManager
        {
            get
            {
                return _rPartsManager;
            }
        }

        public static ICADdyDimensionManager DimensionManager
        {
            get
            {
                return _rDimensionManager;
            }
        }

        public static ICADdyFrameManager FrameManager
        {
            get
            {
                return _rFrameManager;
            }
        }

        public static ICADdyUndoRedoManager UndoRedoManager
        {
            get
            {
                return _rUndoRedoManager;
            }
        }

        public static ICADdyUIManager UIManager
        {
            get
            {
                return _rUIManager;
            }
        }

        /// <summary>
        /// The en-US culture is created when the class is first used and is not touched by Init or
        /// Exit.
        /// </summary>
        public static System.Globalization.CultureInfo rCultureInfoENUS
        {
            get { return _rCultureInfoENUS; }
        }

        public static CADdyAngle rAngle0
        {
            get { return _rAngle0; }
        }

        public static CADdyAngle rAngle90
        {
            get { return _rAngle90; }
        }

        public static CADdyAngle rAngle180
        {
            get { return _rAngle180; }
        }

        public static CADdyAngle rAngle270
        {
            get { return _rAngle270; }
        }

        /// <summary>
        /// This is the model's global resolution distance, read at Init.
        /// </summary>
        public static double dMinDist
        {
            get { return _dMinDist; }
        }


        // Variablen 
        private static CADDYLib.ICADdy _rCADdy = null;   // von CADdy aus gesehen
        /// <summary>
        /// Every manager field stays null until Init runs and again after Exit, so the properties
        /// above return null at those times.
        /// </summary>
        private static ICADdyDataTypesManager _rDataTypesManager = null;
        private static ICADdyModelManager _rModelManager = null;
        private static ICADdy2DFactory _r2DFactory = null;
        private static ICADdy3DFactory _r3DFactory = null;
        private static ICADdyFrameManager _rFrameManager = null;
        private static ICADdyTargetManager _rTargetManager = null;
        private static ICADdyUndoRedoManager _rUndoRedoManager = null;
        private static ICADdyPartManager _rPartsManager = null;
        private static ICADdyDimensionManager _rDimensionManager = null;
        private static ICADdyUIManager _rUIManager = null;

        // CultureInfo (for en-US)
        private static System.Globalization.CultureInfo _rCultureInfoENUS = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
        private static CADdyAngle _rAngle0;
        private static CADdyAngle _rAngle90;
        private static CADdyAngle _rAngle180;
        private static CADdyAngle _rAngle270;
        private static double _dMinDist;
    }
}
