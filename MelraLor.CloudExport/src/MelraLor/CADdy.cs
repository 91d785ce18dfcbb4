using System.Globalization;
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
    /// Access to all <c>CADdy</c> interfaces and constants needed from CADdy
    /// </summary>
    internal class CADdy
    {
#pragma warning disable IDE1006 // Naming Styles

        /// <summary>
        /// The CADdy application.
        /// </summary>
        internal static ICADdy TheCADdy = null;

        /// <summary>
        /// The CADdy DataTypes manager.
        /// </summary>
        internal static ICADdyDataTypesManager DataTypesManager = null;

        /// <summary>
        /// The CADdy model manager.
        /// </summary>
        internal static ICADdyModelManager ModelManager = null;

        /// <summary>
        /// The CADdy 2D factory.
        /// </summary>
        internal static ICADdy2DFactory Factory2D = null;

        /// <summary>
        /// The CADdy 3D factory.
        /// </summary>
        internal static ICADdy3DFactory Factory3D = null;

        /// <summary>
        /// The CADdy frame manager.
        /// </summary>
        internal static ICADdyFrameManager FrameManager = null;

        /// <summary>
        /// The CADdy target manager.
        /// </summary>
        internal static ICADdyTargetManager TargetManager = null;

        /// <summary>
        /// The CADdy undo/redo manager.
        /// </summary>
        internal static ICADdyUndoRedoManager UndoRedoManager = null;

        /// <summary>
        /// The CADdy part manger.
        /// </summary>
        internal static ICADdyPartManager PartsManager = null;

        /// <summary>
        /// The CADdy dimension manager.
        /// </summary>
        internal static ICADdyDimensionManager DimensionManager = null;

        /// <summary>
        /// The CADdy GUI manager.
        /// </summary>
        internal static ICADdyUIManager UIManager = null;

#pragma warning restore IDE1006 // Naming Styles

        /// <summary>
        /// The CADdy grafic refresh manager, will only work inside of commands and actions.
        /// </summary>
        internal static ICADdyGraficRefreshManager GraficRefreshManager = null;

        /// <summary>
        /// The CADdy acis manager.
        /// </summary>
        internal static ICADdyAcisManager AcisManager = null;

        /// <summary>
        /// The CADdy acis helper.
        /// </summary>
        internal static ICADdyAcisHelper AcisHelper = null;

        /// <summary>
        /// Fixed en-US culture so number text is read and written the same way on every system
        /// locale.
        /// </summary>
        private static CultureInfo _theCultureInfoENUS = CultureInfo.CreateSpecificCulture("en-US");

        /// <summary>
        /// The CADdy US culture, needed for some string conversions.
        /// </summary>
        internal static CultureInfo CultureInfoENUS { get => _theCultureInfoENUS; }

        /// <summary>
        /// Set by Init from the model's global resolution.
        /// </summary>
        private static double _theMinDist, _theMinAngle;

        /// <summary>
        /// Minimal distance (mm) for 2 points.
        /// </summary>
        internal static double MinDist { get => _theMinDist; }

        /// <summary>
        /// Minimal angle (rad) for 2 vectors.
        /// </summary>
        internal static double MinAngle { get => _theMinAngle; }

        /// <summary>
        /// Binds the connections to <c>CADdy</c>, the counterpart of <c>DisposeGlobals</c>.
        /// </summary>
        internal static void Init(CoCADdy theCADdy)
        {
            TheCADdy = theCADdy;
            DataTypesManager = (ICADdyDataTypesManager)TheCADdy["CADdyDataTypes.CADdyDataTypesManager"];
            ModelManager = (ICADdyModelManager)TheCADdy.ModelManager;
            Factory2D = ModelManager.Factory2D;
            Factory3D = ModelManager.Factory3D;
            FrameManager = (ICADdyFrameManager)TheCADdy.FrameManager;
            TargetManager = FrameManager.TargetManager;
            UndoRedoManager = FrameManager.UndoRedoManager;
            PartsManager = (ICADdyPartManager)TheCADdy["CADdy.CADdyPartManager"];
            DimensionManager = (ICADdyDimensionManager)TheCADdy["CADdy.CADdyDimensionManager"];
            UIManager = (ICADdyUIManager)TheCADdy.UIManager;
            _theMinDist = ModelManager.GlobalResolution.ResolutionDistance;
            _theMinAngle = ModelManager.GlobalResolution.ResolutionAngle;
        }

        /// <summary>
        /// Since <c>CADdy</c> does not unload AddIns, we can't do static disposing. But we can dispose connections to <c>CADdy</c>.
        /// </summary>
        internal static void DisposeGlobals()
        {
            // Only the references to the host are released; the fields are null again until they
            // are set once more.
            TheCADdy = null;
            DataTypesManager = null;
            ModelManager = null;
            Factory2D = null;
            Factory3D = null;
            FrameManager = null;
            TargetManager = null;
            UndoRedoManager = null;
            GraficRefreshManager = null;
            PartsManager = null;
            DimensionManager = null;
            UIManager = null;
            AcisManager = null;
            AcisHelper = null;
        }
    }
}
