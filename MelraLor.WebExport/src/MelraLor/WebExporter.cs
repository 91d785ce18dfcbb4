using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using CADDYMODELLib;
using CADDYPARTSLib;
using Newtonsoft.Json;

namespace MelraLor
{
    /// <summary>
    /// Writes the web viewer package of the host's 3D model under the target folder of
    /// WebExporterConfiguration.TheConfig. The work runs on a background worker while DlgProgress
    /// shows its status.
    /// </summary>
    class WebExporter
    {
        private static BackgroundWorker _worker;
        private readonly WebExporterConfiguration _config = WebExporterConfiguration.TheConfig;
        private readonly int _cmd, _data;
        private readonly bool _goto2d;
        private readonly string _commandAfterExport;
        private string _distDir;
        private DlgProgress _dlg;
        private bool _finishedWell;

        /// <summary>
        /// The dialogs' default target: a new folder per export in the home directory's WebExport
        /// folder, so two parent folders lie above it.
        /// </summary>
        internal static string GenerateTargetDir()
        {
            return CADdy.TheCADdy.HomeDirectory + "WebExport\\" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "\\";
        }

        /// <summary>
        /// Stops a running export; the worker stops before its next step.
        /// </summary>
        internal static void CancelBackgroundWorker()
        {
            _worker.CancelAsync();
        }

        public WebExporter(int cmd, int data)
        {
            _cmd = cmd;
            _data = data;
            string param = null;
            try
            {
                param = CADdy.FrameManager.ScanCmdLine(data, 1);
            }
            catch
            {
            }
            _goto2d = param != null && param.Equals("-goto2d");
            // The command runs after this export only.
            _commandAfterExport = _config.CommandAfterExport;
            _config.CommandAfterExport = null;
        }

        /// <summary>
        /// Exports while the progress dialog is shown, then goes back to 2D if asked and, when the
        /// export has finished well, does the action after export and runs the command that was
        /// handed over for it.
        /// </summary>
        internal void DoWorkElectron()
        {
            _distDir = Path.Combine(_config.TargetDir, "app", "dist");
            _dlg = new DlgProgress(_cmd, _data);
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += Export;
            _worker.ProgressChanged += (s, e) =>
            {
                string[] texts = (string[])e.UserState;
                _dlg.ProgressText = texts[0];
                _dlg.DetailsText = texts[1];
            };
            _worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                    CADdy.UIManager.Error(e.Error.Message);
                _finishedWell = e.Error == null && !e.Cancelled;
                _dlg.Close();
            };
            // Started once the dialog shows, so the dialog is there to be closed when it ends.
            _dlg.Shown += (s, e) => _worker.RunWorkerAsync();
            _dlg.ShowDialog(new CADdyMainWindow());

            if (_goto2d)
                CADdy.FrameManager.ExecuteCommand("op.me2d.goto2dview");
            if (!_finishedWell)
                return;
            switch (_config.actionAfterExport)
            {
                case WebExporterConfiguration.ActionAfterExport.OPEN_HTML:
                    string index = Path.Combine(_distDir, "index.html");
                    // Mono's shell-execute finds xdg-open but does not start it, so there the
                    // system's opener is called by name.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        Process.Start("xdg-open", "\"" + index + "\"");
                    else
                        Process.Start(index);
                    break;
                case WebExporterConfiguration.ActionAfterExport.COPY_TO_CLIPBOARD:
                    Clipboard.SetText(_config.TargetDir);
                    break;
            }
            if (_commandAfterExport != null)
                CADdy.FrameManager.ExecuteCommand(_commandAfterExport);
        }

        private void Status(string key, string details)
        {
            _worker.ReportProgress(0, new[] { MessagePoolBase.ThePool.GetMessage("WebExporter.Status." + key), details });
        }

        private void Export(object sender, DoWorkEventArgs e)
        {
            Status("CopyingFiles", "");
            CopyDirectory(CADdy.TheCADdy.DataDirectory + "Web\\app", Path.Combine(_config.TargetDir, "app"));
            if (!string.IsNullOrEmpty(_config.SkyboxSourcePath))
                CopyDirectory(_config.SkyboxSourcePath, Path.Combine(_distDir, "img", "skybox"));

            Status("CreateModelFile", "");
            Model model = new Model();
            AddGroups((ICADdyParent)CADdy.ModelManager.Model, model.Children);
            e.Cancel = _worker.CancellationPending;
            if (e.Cancel)
                return;

            Status("CreateStructure", "");
            File.WriteAllText(Path.Combine(_distDir, "model.json"), JsonConvert.SerializeObject(model, Formatting.Indented));

            Status("CreateConfiguration", "");
            File.WriteAllText(Path.Combine(_distDir, "config.json"), JsonConvert.SerializeObject(CreateConfiguration(), Formatting.Indented));

            if (_config.CreateZipFile)
            {
                Status("CreateZipFile", "");
                // The zip lies beside the target folder and holds what is in it.
                ZipFile.CreateFromDirectory(_config.TargetDir, _config.TargetDir.TrimEnd('\\', '/') + ".zip");
            }
            Status("Done", "");
        }

        /// <summary>
        /// The parent's groups, with their solids and sub-groups; invisible groups only when they
        /// are to be exported.
        /// </summary>
        private void AddGroups(ICADdyParent parent, List<Model.Child> children)
        {
            for (ICADdyChild c = parent.First; c != null && !_worker.CancellationPending; c = c.Next)
            {
                CADdyOp3DGroup group = c as CADdyOp3DGroup;
                if (group == null || (group.IsVisible == 0 && !_config.ExportInvisible))
                    continue;
                CADdy3DPartReference part = _config.AccountParts ? CADdy.PartsManager.Get3DPartReference(group) : null;
                Model.Child child = new Model.Child("group", group.Name, "", part != null, group.IsVisible != 0,
                    part == null ? "" : Model.Child.Transform3DToString(part.Transformation), part == null ? "" : part.Name);
                ICADdyOpUserAttInstances atts = UtilsAttributes.FindAllOpUserAttInstances(group);
                for (int i = 1; atts[i] != null; i++)
                    child.Attributes[atts[i].UserAttType.Name] = atts[i].ValueAsString;
                children.Add(child);

                if (part != null)
                    Status("ExportPart", group.Name);
                List<ICADdyOp3DSolid> solids = new List<ICADdyOp3DSolid>();
                for (ICADdyChild s = ((ICADdyParent)group).First; s != null; s = s.Next)
                    if (s is CADdyOp3DSolid)
                        solids.Add((ICADdyOp3DSolid)s);
                // Merged: one model file for the group's own solids; else one file and one child
                // per solid.
                if (!_config.MergeSolids)
                    foreach (ICADdyOp3DSolid solid in solids)
                    {
                        Status("ExportSolid", solid.Name);
                        Model.Child solidChild = new Model.Child("solid", solid.Name, "", false, child.IsVisible, "", "");
                        solidChild.FileName = ExportObj(solidChild.Id, new[] { solid });
                        child.Children.Add(solidChild);
                    }
                else if (solids.Count > 0)
                {
                    Status("ExportSolidCumulated", group.Name);
                    child.FileName = ExportObj(child.Id, solids);
                }
                AddGroups((ICADdyParent)group, child.Children);
            }
        }

        /// <summary>
        /// Writes the solids to models/obj/&lt;id&gt;.obj by the host's export of the target solids.
        /// </summary>
        /// <returns>the file's path in app/dist</returns>
        private string ExportObj(string id, IEnumerable<ICADdyOp3DSolid> solids)
        {
            CADdyOp3DSolids targets = CADdy.Factory3D.CreateOp3DSolids();
            foreach (ICADdyOp3DSolid solid in solids)
                targets.Add(solid);
            CADdy.TargetManager.TargetOp3DSolids = targets;
            string file = "models/obj/" + id + ".obj";
            CADdy.FrameManager.ExecuteCommand("op.me3d.exportobj \"" + Path.Combine(_distDir, file) + "\"");
            return file;
        }

        private object CreateConfiguration()
        {
            return new
            {
                camera = new
                {
                    position = _config.CameraPosition,
                    target = _config.CameraTarget,
                    rotation = _config.CameraRotation,
                    autoPosition = _config.UseAutoPosition
                },
                castShadow = _config.CastShadow,
                modelExplorer = _config.ExportModelExplorer,
                landmarkList = _config.ExportLandmarkList,
                locations = _config.ListPOI.Select(p => new { active = p.Active, name = p.Name, position = p.Position, target = p.Target }),
                skybox = string.IsNullOrEmpty(_config.SkyboxSourcePath) ? "" : "img/skybox/",
                usecase = _config.Usecase,
                language = ParaWeb.Current().Language,
                format = _config.Format
            };
        }

        private static void CopyDirectory(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string dir in Directory.GetDirectories(source, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(source, target));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(source, target), true);
        }
    }
}
