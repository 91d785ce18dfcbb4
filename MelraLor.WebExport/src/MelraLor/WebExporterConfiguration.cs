/*
 * Holds the options for a web export as fields on one shared object, which is created on the first
 * read of TheConfig and reused after that. The ActionAfterExport enum lists the choices for what
 * follows a finished export.
 */
using System.Collections.Generic;

namespace MelraLor
{
    class WebExporterConfiguration
    {
        internal enum ActionAfterExport
        {
            NO_ACTION,
            OPEN_HTML,
            CALL_ELEKTRON,
            CALL_ELEKTRON_LNK,
            COPY_TO_CLIPBOARD
        }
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
        internal string SkyboxSourcePath;
        internal List<PointOfInterest> ListPOI;
        internal string Format;
        internal bool CustomerExport;
        internal ActionAfterExport actionAfterExport;
        internal bool CreateZipFile;
        /// <summary>
        /// Run by the exporter once an export has finished well; it reads and clears it.
        /// </summary>
        internal string CommandAfterExport;

        static WebExporterConfiguration _theConfig = null;
        /// <summary>
        /// Creates the shared instance on first access; until callers set them, its fields keep
        /// their default values of null, false or 0.
        /// </summary>
        static internal WebExporterConfiguration TheConfig
        {
            get
            {
                if (_theConfig == null)
                {
                    _theConfig = new WebExporterConfiguration();
                }
                return _theConfig;
            }
        }
    }
}
