using CADDYFRAMELib;

namespace MelraLor
{
    /// <summary>
    /// Asks for a position and then a target point, raises both by the application's height and
    /// puts them into the open DlgExport: as the camera (StartingPosition) or as a new location
    /// (PointOfInterest). Esc ends it.
    /// </summary>
    internal class ActChoosePoint : ActionBase
    {
        private string _mode;
        private double _height;
        private double[] _position;

        /// <summary>
        /// Registers the prompt texts only; no host action is made.
        /// </summary>
        public ActChoosePoint()
            : base(0, 0)
        {
            MessagePoolBase.ThePool.AddMessage("ActChoosePoint.Prompt.Position", "Position wählen");
            MessagePoolBase.ThePool.AddMessage("ActChoosePoint.Prompt.Target", "Zielpunkt wählen");
        }

        /// <summary>
        /// Reads "StartingPosition|PointOfInterest &lt;height&gt;" from the command line.
        /// </summary>
        public ActChoosePoint(int cmd, int data)
            : base(cmd, data)
        {
            _mode = CADdy.FrameManager.ScanCmdLine(data, 1);
            double.TryParse(CADdy.FrameManager.ScanCmdLine(data, 2), out _height);
            Prompt("ActChoosePoint.Prompt.Position");
        }

        public override int ActionPoint3D(ICADdyPoint3DEvent sICADdyPoint3DEvent)
        {
            return Point(sICADdyPoint3DEvent.XPosition, sICADdyPoint3DEvent.YPosition, sICADdyPoint3DEvent.ZPosition);
        }

        public override int ActionSelection(ICADdySelectionEvent sICADdySelectionEvent)
        {
            return Point(sICADdySelectionEvent.Position3D.X, sICADdySelectionEvent.Position3D.Y, sICADdySelectionEvent.Position3D.Z);
        }

        private int Point(double x, double y, double z)
        {
            double[] point = { x, y, z + _height };
            if (_position == null)
            {
                _position = point;
                Prompt("ActChoosePoint.Prompt.Target");
                return ACTIONEVENT_CONTINUE;
            }
            DlgExport dlg = DlgExport.TheDialog;
            if (dlg != null && _mode == "StartingPosition")
            {
                dlg.CameraPosition = _position;
                dlg.CameraTarget = point;
                dlg.FieldToText();
            }
            else if (dlg != null)
            {
                dlg.POIPosition = _position;
                dlg.POITarget = point;
                dlg.AddPointOfInterest();
            }
            return ACTIONEVENT_STOP;
        }

        private static void Prompt(string key)
        {
            CADdy.FrameManager.Prompt(MessagePoolBase.ThePool.GetMessage(key));
        }
    }
}
