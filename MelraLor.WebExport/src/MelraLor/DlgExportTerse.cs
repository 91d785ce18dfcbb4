/*
 * Shows a small modeless web-export dialog in which only the target folder can be edited; all
 * other export settings get fixed defaults in InitVariables. A single instance lives in the static
 * TheDialog: the (cmd, data) constructor registers it, sets the defaults and reads the command
 * line, and FormClosed clears it, so the next ShowDialog call builds a fresh dialog. On Export the
 * folder text is copied into the fields, every field is written into the shared
 * WebExporterConfiguration, and the host first switches to the 3D view and is then sent the export
 * command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CADDYFRAMELib;
using CADDYMODELLib;
using CADDYDATATYPESLib;

namespace MelraLor
{
    public partial class DlgExportTerse : Form
    {
        /// <summary>
        /// Starts as WebExporter.GenerateTargetDir() and is overwritten with the text box contents
        /// when Export is clicked.
        /// </summary>
        internal string TargetDir;
        internal string Usecase;
        internal double[] CameraPosition;
        internal double[] CameraTarget;
        internal double CameraRotation;
        internal bool UseAutoPosition;
        internal bool ExportInvisible;
        internal bool MergeSolids;
        internal bool AccountParts;
        internal bool CastShadow;
        internal bool ExportModelExplorer;
        internal bool ExportLandmarkList;
        internal bool CustomerExport;
        internal string SkyboxPath;
        internal double[] POIPosition;
        internal double[] POITarget;
        /// <summary>
        /// Stays null until TextToField runs, which sets it to a new empty list, so StoreSettings
        /// always passes an empty list.
        /// </summary>
        internal List<PointOfInterest> ListPOI;
        /// <summary>
        /// Set from the second command-line argument and passed on as a " -goto2d" suffix on the
        /// export command.
        /// </summary>
        internal bool Goto2D = false;

        internal static DlgExportTerse TheDialog { get; set; }

        /// <summary>
        /// Sets no defaults and does not register TheDialog; only the (cmd, data) constructor
        /// prepares a dialog for export.
        /// </summary>
        public DlgExportTerse()
        {
            InitializeComponent();
        }

        public DlgExportTerse(int cmd, int data)
        {
            // TheDialog is set before the controls are built, so IsOpen and ShowDialog see this
            // instance from the start.
            TheDialog = this;
            InitializeComponent();
            InitVariables();
            ScanCmdLine(data);
        }

        private void ScanCmdLine(int data)
        {
            string sCmd = null;
            string sGoto2D = null;
            try
            {
                // Reads arguments 1 and 2 of the command. Any exception is ignored, which leaves
                // sGoto2D null and Goto2D false.
                sCmd = CADdy.FrameManager.ScanCmdLine(data, 1);
                sGoto2D = CADdy.FrameManager.ScanCmdLine(data, 2);
            }
            catch
            {
            }
            // Only the exact, case-sensitive text "-goto2d" turns it on.
            Goto2D = (sGoto2D != null && sGoto2D.Equals("-goto2d"));
        }

        private void InitVariables()
        {
            TargetDir = WebExporter.GenerateTargetDir();
            Usecase = "Eventplanung";
            CameraPosition = new double[3];
            // With UseAutoPosition true, the camera starts at the origin looking towards (1, 1,
            // 0).
            CameraTarget = new double[3]{1, 1 ,0};
            CameraRotation = 0;
            MergeSolids = true;
            AccountParts = false;
            ExportInvisible = false;
            UseAutoPosition = true;
            CastShadow = true;
            ExportModelExplorer = false;
            ExportLandmarkList = false;
            // Because this is true, StoreSettings picks OPEN_HTML as the action after export.
            CustomerExport = true; 
            SkyboxPath = "";
            POIPosition = new double[3];
            POITarget = new double[3];
        }

        private void TextToField()
        {
            TargetDir = textTarget.Text;
            ListPOI = new List<PointOfInterest>();
        }

        public void FieldToText()
        {
            textTarget.Text = TargetDir;
            // Makes the folder browser open at the current target folder.
            folderBrowserDialog.SelectedPath = textTarget.Text;
        }

        private void DlgExportTerse_Load(object sender, EventArgs e)
        {
            UtilsDlg.LoadAuxWindow("MelraLor.CADdyWebExport. DlgExportTerse", this);
            UtilsDlg.Invalidate();
            FieldToText();
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            TextToField();
            StoreSettings();
            // If Goto2D is true the command becomes ".CADdyWebExport.Export -goto2d"; otherwise no
            // suffix is added.
            string sCmd = Goto2D ? " -goto2d" : "";
            CADdy.FrameManager.ExecuteCommand("op.me3d.goto3dview");
            CADdy.FrameManager.SendCommand(".CADdyWebExport.Export" + sCmd);
            // Close raises FormClosing, which saves the placement, and FormClosed, which clears
            // TheDialog.
            Close();
        }

        private void DlgExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            UtilsDlg.SaveAuxWindow("MelraLor.CADdyWebExport. DlgExportTerse", this);
        }

        protected override void WndProc(ref Message m)
        {
            UtilsDlg.SaveAuxWindowOnMiniMaximize(ref m, "MelraLor.CADdyWebExport. DlgExportTerse", this);
            base.WndProc(ref m);
        }

        internal static void ShowDialog(int cmd, int data)
        {
            // A new dialog is created only when none is registered; cmd and data are ignored while
            // an instance still exists.
            if (TheDialog == null)
                TheDialog = new DlgExportTerse(cmd, data);
            if (!IsOpen())
                TheDialog.Show(new CADdyMainWindow());
        }

        internal static bool IsOpen()
        {
            return TheDialog != null && TheDialog.Visible;
        }

        private void DlgExport_FormClosed(object sender, FormClosedEventArgs e)
        {
            TheDialog = null;
        }

        private void StoreSettings()
        {
            WebExporterConfiguration conf = WebExporterConfiguration.TheConfig;
            conf.TargetDir = TargetDir;
            conf.Usecase = Usecase;
            conf.CameraPosition = CameraPosition;
            conf.CameraTarget = CameraTarget;
            conf.CameraRotation = CameraRotation;
            conf.UseAutoPosition = UseAutoPosition;
            conf.ExportInvisible = ExportInvisible;
            conf.MergeSolids = MergeSolids;
            conf.AccountParts = AccountParts;
            conf.CastShadow = CastShadow;
            conf.ExportModelExplorer = ExportModelExplorer;
            conf.ExportLandmarkList = ExportLandmarkList;
            conf.CustomerExport = CustomerExport;
            conf.SkyboxSourcePath = SkyboxPath;
            conf.ListPOI = ListPOI;
            // CustomerExport true gives OPEN_HTML and false gives COPY_TO_CLIPBOARD. With this
            // dialog's default it is always OPEN_HTML.
            conf.actionAfterExport = conf.CustomerExport
                ? WebExporterConfiguration.ActionAfterExport.OPEN_HTML
                : WebExporterConfiguration.ActionAfterExport.COPY_TO_CLIPBOARD;
        }

        private void buttonTarget_Click(object sender, EventArgs e)
        {
            DialogResult re = folderBrowserDialog.ShowDialog();
            // If the user cancels the folder browser, the text box stays unchanged.
            if (re == DialogResult.OK)
                textTarget.Text = folderBrowserDialog.SelectedPath;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling StoreSettings, so the configuration keeps its previous
            // values.
            Close();
        }
    }
}
