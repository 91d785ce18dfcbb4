/*
 * Shows export progress: label1 holds the main status, label2 the details, and a marquee bar runs
 * while the export works. The parameterless constructor registers the German default texts for
 * every status key in the shared message pool. MessagePoolBase.ThePool must already exist, because
 * a null pool would throw there and in the abort handler. On Load the dialog restores its saved
 * placement and takes its title and label texts from the pool.
 */
using CADDYDATATYPESLib;
using CADDYFRAMELib;
using CADDYMODELLib;
using System;
using System.Windows.Forms;

namespace MelraLor
{
    internal partial class DlgProgress : Form
    {
        public DlgProgress()
        {
            InitializeComponent();
            // These messages are registered again each time a dialog is built this way. They go
            // into the pool's tracked list, so the pool's Dispose deletes them.
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.CopyingFiles", "Kopiere Verzeichnisse...");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.CreateStructure", "Erzeuge Gruppenstruktur...");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.CreateConfiguration", "Erzeuge Konfigurationsdatei...");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.CreateZipFile", "Erzeuge ZIP-Datei...");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.Done", "Fertig");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.Done2", " - Fertig");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.CreateModelFile", "Erzeuge Modelldatei...");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.ExportPart", "Exportiere Bauteil: ");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.ExportSolid", "Exportiere Festkörper: ");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.ExportSolidCumulated", "Exportiere Festkörper (zusammengefasst): ");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.ExportFeature", "Exportiere Featurekörper: ");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Status.ExportSceneItem", "Exportiere 3D-Grafik: ");
            MessagePoolBase.ThePool.AddMessage(
                "WebExporter.Info.Abort", "Möchten Sie den Export wirklich abbrechen?");
        }

        /// <summary>
        /// This constructor builds the controls only and registers no status messages.
        /// </summary>
        public DlgProgress(int cmd, int data)
        {
            InitializeComponent();
        }

        public string ProgressText
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        public string DetailsText
        {
            get
            {
                return label2.Text;
            }
            set
            {
                label2.Text = value;
            }
        }

        private void DlgProgress_Load(object sender, EventArgs e)
        {
            UtilsDlg.LoadAuxWindow("MelraLor.CADdyWebExport.DlgProgress", this);
            UtilsDlg.Invalidate();
            // Replaces the title and the texts of label1 and label2 with the pool entries under
            // "DlgProgress.Title" and "DlgProgress.Label.<name>".
            MessagePoolBase.TranslateForm(this);
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            // In marquee style the bar animates continuously, so the 0 to 100 range set here does
            // not show how far the export has gone.
            progressBar1.Style = ProgressBarStyle.Marquee;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // If the user answers No, the export keeps running and the dialog stays open.
            DialogResult result = MessageBox.Show(MessagePoolBase.ThePool.GetMessage("WebExporter.Info.Abort"), "Info", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                WebExporter.CancelBackgroundWorker();
            }
        }
    }
}
