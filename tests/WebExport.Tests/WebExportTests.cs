using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CADDYDATATYPESLib;
using CADDYFRAMELib;
using MelraLor;
using Newtonsoft.Json.Linq;
using Xunit;
using static WebExport.Tests.Env;

namespace WebExport.Tests
{
    public class WebExportTests
    {
        /// <summary>
        /// Prefix typed before each command name; the asserted full names have the form
        /// CADdyWebExport.&lt;command&gt;.
        /// </summary>
        private const string Pool = ".CADdyWebExport.";

        /// <summary>
        /// Building (attribute, two solids) holds Floor (one solid) and the part reference Bolt1
        /// (one solid); Hidden is invisible.
        /// </summary>
        private static readonly object[] House =
        {
            Group("Building", Solids("Wall", "Roof"), new[]
            {
                Group("Floor", Solids("Slab")),
                Group("Bolt1", Solids("Shaft"), part: new { name = "Bolt", transform = new[] { 1.0, 0, 0, 5, 0, 1, 0, 6, 0, 0, 1, 7, 0, 0, 0, 1 } })
            }, attributes: new { Material = "Steel" }),
            Group("Hidden", Solids("Ghost"), visible: false)
        };

        /// <summary>
        /// Load registers the three commands in one pool and writes every message key, including
        /// those of the dialogs and actions, to the home Messages file; Unload takes the pool away
        /// again.
        /// </summary>
        [Fact]
        public void LoadBuildsPoolAndMessages_UnloadRemovesPool()
        {
            Ui(() =>
            {
                using (Env env = new Env())
                {
                    env.Load();
                    CADdyCommandPool pool = env.Frame.RootCommandPool.CommandPools.Find("CADdyWebExport");
                    Assert.Equal(new[] { "CADdyWebExport.ExportToWeb", "CADdyWebExport.ChoosePoint", "CADdyWebExport.Export" },
                        pool.Commands.Cast<ICADdyCommand>().Select(c => c.FullName));
                    string saved = File.ReadAllText(Path.Combine(env.Home, "Messages", "CADdyWebExport.txt"));
                    foreach (string key in new[] { "CADdyWebExport.ExportToWeb=", "DlgExport.Title=", "DlgExport.Error.CameraPosition=",
                        "DlgProgress.Label.button1=", "WebExporter.Status.Done=", "ActChoosePoint.Prompt.Target=" })
                        Assert.Contains(key, saved);

                    env.Host.Unload();
                    Assert.Null(env.Frame.RootCommandPool.CommandPools.Find("CADdyWebExport"));
                }
            });
        }

        [Fact]
        public void ExportToWebOpensDialog_WithPoolTexts_Applications_DefaultTarget_LastPlacement()
        {
            Ui(() =>
            {
                using (Env env = new Env())
                {
                    // A home message file written before Load supplies the label's text, so this
                    // only passes if Load reads the file rather than overwriting it.
                    env.Write(Path.Combine(env.Home, "Messages", "CADdyWebExport.txt"), "DlgExport.Label.labelTarget=Target folder\n");
                    env.Write(env.Data + "WebExport.ini", "[From data]\nHoehe=1\n");
                    env.Write(env.Home + "WebExport.ini", "[From home]\nHoehe=2\n");
                    env.Load();
                    env.Host.Type(Pool + "ExportToWeb");
                    DlgExport dlg = DlgExport.TheDialog;
                    Pump();
                    Assert.True(dlg.Visible);
                    Assert.Equal("Target folder", Find<Label>(dlg, "labelTarget").Text);
                    // With WebExport.ini in both home and data, only the home file's sections are
                    // listed, after an empty first entry.
                    Assert.Equal(new[] { "", "From home" }, Find<ComboBox>(dlg, "comboBox1").Items.Cast<string>());
                    Assert.StartsWith(env.Home + "WebExport\\", Find<TextBox>(dlg, "textTarget").Text);

                    // The dialog's location is kept when it closes, and the next ExportToWeb opens
                    // a new dialog at that place.
                    dlg.Location = new Point(40, 30);
                    dlg.Close();
                    env.Host.Type(Pool + "ExportToWeb");
                    Pump();
                    Assert.NotSame(dlg, DlgExport.TheDialog);
                    Assert.Equal(new Point(40, 30), DlgExport.TheDialog.Location);
                }
            });
        }

        [Fact]
        public void TerseDialogExportsWithTerseDefaults()
        {
            Ui(() =>
            {
                using (Env env = new Env(House))
                {
                    env.Load();
                    // The -terse option opens the short dialog, whose export uses fixed defaults:
                    // usecase Eventplanung with shadows on, the page opened in the browser and the
                    // dialog hidden.
                    env.Host.Type(Pool + "ExportToWeb -terse");
                    DlgExportTerse dlg = DlgExportTerse.TheDialog;
                    Pump();
                    Find<TextBox>(dlg, "textTarget").Text = env.Target;
                    Click(dlg, "buttonExport");
                    env.Host.RunQueue();

                    JObject config = JObject.Parse(env.ReadTarget("app/dist/config.json"));
                    Assert.Equal("Eventplanung", (string)config["usecase"]);
                    Assert.True((bool)config["castShadow"]);
                    Assert.EndsWith("index.html", env.Browser());
                    Assert.False(dlg.Visible);
                }
            });
        }

        [Fact]
        public void ExportButton_ShowsInputErrors_ElseStoresSettingsAndSendsExport()
        {
            Ui(() =>
            {
                using (Env env = new Env(House))
                {
                    env.Load();
                    env.Host.Type(Pool + "ExportToWeb");
                    DlgExport dlg = DlgExport.TheDialog;
                    Pump();
                    Find<TextBox>(dlg, "textTarget").Text = env.Target;
                    // Only two coordinates, so the position field fails its format check and
                    // nothing is exported.
                    Find<TextBox>(dlg, "textCameraPosition").Text = "1, 2";
                    Click(dlg, "buttonExport");
                    Assert.Equal("Kamera - Position > Falsches Format", env.Host.Errors.Last());

                    Find<TextBox>(dlg, "textCameraPosition").Text = "10, 20, 5";
                    DataGridView grid = Find<DataGridView>(dlg, "dataGridView1");
                    // A location row with an empty name cell counts as an unfinished input: an
                    // error is shown and no Export command is queued.
                    grid.Rows.Add(true, null, "1, 2, 3", "4, 5, 6");
                    Click(dlg, "buttonExport");
                    Assert.StartsWith("Es liegen unvollständige Eingaben", env.Host.Errors.Last());
                    env.Host.RunQueue();
                    Assert.DoesNotContain(Pool + "Export", env.Host.Executed);

                    grid.Rows[0].Cells[1].Value = "Eingang";
                    // Only with both rows complete does the click store the dialog's values in
                    // TheConfig and queue the Export command, which writes model.json.
                    Find<CheckBox>(dlg, "checkSeperateViewer").Checked = true;
                    Click(dlg, "buttonExport");
                    env.Host.RunQueue();
                    Assert.Contains(Pool + "Export", env.Host.Executed);
                    WebExporterConfiguration config = WebExporterConfiguration.TheConfig;
                    Assert.Equal(env.Target, config.TargetDir);
                    Assert.Equal("Eingang", config.ListPOI.Single().Name);
                    Assert.True(File.Exists(env.Target + "app/dist/model.json"));
                }
            });
        }

        [Fact]
        public void ChoosePoint_FillsCameraAndAddsLocation_RaisedByHeight_WithDecimalPointsUnderAnyCulture()
        {
            Ui(() =>
            {
                // The previous culture is restored in the finally block, since this thread runs
                // every later test too.
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                // Comma is the decimal separator here and the coordinates' separator in the fields.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    using (Env env = new Env())
                    {
                        env.Write(env.Home + "WebExport.ini", "[Messe]\nHoehe=2\n");
                        env.Load();
                        env.Host.Type(Pool + "ExportToWeb");
                        DlgExport dlg = DlgExport.TheDialog;
                        Pump();
                        // Index 1 is the Messe application, whose height of 2 is added to the Z of
                        // every picked point.
                        Find<ComboBox>(dlg, "comboBox1").SelectedIndex = 1;
                        Find<CheckBox>(dlg, "checkUseAutoPosition").Checked = false;

                        // ChoosePoint asks first for the camera position, then for its target; the
                        // typed points use decimal dots while the fields show commas, e.g. 1.5 2 3
                        // becomes 1.5, 2, 5 after the height is added.
                        Click(dlg, "buttonChoosePoint");
                        env.Host.RunQueue();
                        env.Host.Type("1.5 2 3");
                        env.Host.Type("4 5 6");
                        Assert.Equal("1.5, 2, 5", Find<TextBox>(dlg, "textCameraPosition").Text);
                        Assert.Equal("4, 5, 8", Find<TextBox>(dlg, "textCameraTarget").Text);
                        Assert.Contains(env.Output, l => l.Contains("Position wählen"));
                        Assert.Contains(env.Output, l => l.Contains("Zielpunkt wählen"));

                        Click(dlg, "buttonAdd");
                        env.Host.RunQueue();
                        // The location's position comes from the selection, 7 8 9 raised to 7, 8,
                        // 11, and its target from the typed point, 0.5 0 0 raised to 0.5, 0, 2.
                        env.Host.Select(7, 8, 9);
                        env.Host.Type("0.5 0 0");
                        DataGridViewRow row = Find<DataGridView>(dlg, "dataGridView1").Rows.Cast<DataGridViewRow>().Single();
                        Assert.Equal(new object[] { true, "Position", "7, 8, 11", "0.5, 0, 2" }, row.Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                        Find<TextBox>(dlg, "textTarget").Text = env.Target;
                        Click(dlg, "buttonExport");
                        Assert.Empty(env.Host.Errors);
                        // The camera's axes are swapped on export, 1.5, 2, 5 becoming 1.5, 5, -2,
                        // while the location's target keeps its order.
                        Assert.Equal(new[] { 1.5, 5, -2 }, WebExporterConfiguration.TheConfig.CameraPosition);
                        Assert.Equal(new[] { 0.5, 0, 2 }, WebExporterConfiguration.TheConfig.ListPOI.Single().Target);

                        // Esc ends it: the next point is no point event any more.
                        Click(dlg, "buttonAdd");
                        env.Host.RunQueue();
                        // After Esc the two typed points reach no active pick any more, so the
                        // grid keeps its single row.
                        env.Host.Type("esc");
                        env.Host.Type("1 1 1");
                        env.Host.Type("2 2 2");
                        Assert.Single(Find<DataGridView>(dlg, "dataGridView1").Rows.Cast<DataGridViewRow>());
                    }
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            });
        }

        [Fact]
        public void ExportWritesPackage_WithProgress_Zip_ActionAfterExport_Goto2d()
        {
            Ui(() =>
            {
                using (Env env = new Env(House))
                {
                    env.Load();
                    // The -goto2d option switches the host's view to 2D once the export is done.
                    env.Host.Type(Pool + "ExportToWeb x -goto2d");
                    DlgExport dlg = DlgExport.TheDialog;
                    Pump();
                    Find<TextBox>(dlg, "textTarget").Text = env.Target;
                    foreach (string check in new[] { "checkAccountParts", "checkExportExplorer", "checkExportInvisible", "checkCreateZipFile" })
                        Find<CheckBox>(dlg, check).Checked = true;
                    Click(dlg, "buttonExport");
                    List<string> progress = new List<string>();
                    // The progress dialog is modal, so its texts are read from the idle handler
                    // while RunQueue runs the export.
                    using (OnIdle(() =>
                    {
                        DlgProgress p = Application.OpenForms.OfType<DlgProgress>().FirstOrDefault();
                        if (p != null)
                            progress.Add(p.ProgressText + p.DetailsText);
                    }))
                        env.Host.RunQueue();

                    Assert.NotEmpty(progress);
                    foreach (string file in new[] { "index.html", "start.js", "styles/viewer.css", "img/logo.svg", "config.json" })
                        Assert.True(File.Exists(env.Target + "app/dist/" + file), file);
                    JObject model = JObject.Parse(env.ReadTarget("app/dist/model.json"));
                    JToken building = model["Children"][0];
                    Assert.Equal("Steel", (string)building["Attributes"]["Material"]);
                    Assert.Equal(new[] { "Floor", "Bolt1" }, building["Children"].Select(c => (string)c["Name"]));
                    JToken bolt = building["Children"][1];
                    Assert.True((bool)bolt["IsPart"]);
                    Assert.Equal("Bolt", (string)bolt["RefId"]);
                    // The part's transform is given row by row with the translation 5, 6, 7 in the
                    // last column; model.json holds it column by column, so the translation comes
                    // fourth from the end.
                    Assert.Equal("1,0,0,0,0,1,0,0,0,0,1,0,5,6,7,1", (string)bolt["Transform"]);
                    // The invisible group is written with IsVisible false because
                    // checkExportInvisible was set.
                    Assert.False((bool)model["Children"][1]["IsVisible"]);
                    Assert.Equal(4, Directory.GetFiles(env.Target + "app/dist/models/obj").Length);
                    // The zip sits next to the target folder, named after it without the trailing
                    // slash.
                    Assert.True(File.Exists(env.Target.TrimEnd('/') + ".zip"));
                    Assert.Equal(env.Target + "app/dist/index.html", env.Browser());
                    Assert.Equal("2D", env.Host.View);
                }
            });
        }

        [Fact]
        public void ExportToWeb_Token3IsTarget_Token4RunsAfterGoodExport()
        {
            Ui(() =>
            {
                using (Env env = new Env(House))
                {
                    env.Load();
                    // Tokens one and two are given as null; the third sets the target field and
                    // the fourth is a command that runs only after a good export.
                    env.Host.Type(Pool + "ExportToWeb null null " + env.Target + " op.me2d.goto2dview");
                    DlgExport dlg = DlgExport.TheDialog;
                    Pump();
                    Assert.Equal(env.Target, Find<TextBox>(dlg, "textTarget").Text);
                    // The view is still 3D before the export, so the later switch comes from the
                    // fourth token.
                    Assert.Equal("3D", env.Host.View);
                    Find<CheckBox>(dlg, "checkSeperateViewer").Checked = true;
                    Click(dlg, "buttonExport");
                    env.Host.RunQueue();
                    Assert.True(File.Exists(env.Target + "app/dist/config.json"));
                    Assert.Equal("op.me2d.goto2dview", env.Host.Executed.Last());
                }
            });
        }

        [Fact]
        public void TextToField_SwapsCameraAxes_KeepsLocationOrder_ReadsBadPartsAsZero()
        {
            Ui(() =>
            {
                using (Env env = new Env())
                {
                    env.Load();
                    env.Host.Type(Pool + "ExportToWeb");
                    DlgExport dlg = DlgExport.TheDialog;
                    Pump();
                    Find<TextBox>(dlg, "textTarget").Text = env.Target;
                    Find<TextBox>(dlg, "textCameraPosition").Text = "10, 20, 5";
                    // The x in the target and the y in the location's target are read as 0 without
                    // any error message.
                    Find<TextBox>(dlg, "textCameraTarget").Text = "x, 2, 3";
                    Find<DataGridView>(dlg, "dataGridView1").Rows.Add(true, "A", "1, 2, 3", "4, y, 6");
                    Click(dlg, "buttonExport");

                    WebExporterConfiguration config = WebExporterConfiguration.TheConfig;
                    Assert.Empty(env.Host.Errors);
                    // The camera's 10, 20, 5 becomes 10, 5, -20 (X kept, Y becomes -Z), while the
                    // location keeps 1, 2, 3 unchanged.
                    Assert.Equal(new[] { 10.0, 5, -20 }, config.CameraPosition);
                    Assert.Equal(new[] { 0.0, 3, -2 }, config.CameraTarget);
                    Assert.Equal(new[] { 1.0, 2, 3 }, config.ListPOI[0].Position);
                    Assert.Equal(new[] { 4.0, 0, 6 }, config.ListPOI[0].Target);
                }
            });
        }

        [Fact]
        public void ParaWeb_ReadsLanguage_HomeFileOverDataFile_SectionsListsHeight()
        {
            Ui(() =>
            {
                using (Env env = new Env())
                {
                    env.Load();
                    // GER in the host's system file gives de; fra, further down, falls back to en.
                    env.Write(env.Exe + "CADdySystem.ini", "[Product information]\nLanguage=GER\n");
                    env.Write(env.Data + "WebExport.ini", "[Data]\n");
                    // Empty items in Beispiele are dropped (a;;b; gives a and b), and a Hoehe that
                    // is not a number gives 0.
                    env.Write(env.Home + "WebExport.ini", "[B]\nBeispiele=a;;b;\nSkripte=s\nHoehe=hoch\n[C]\nHoehe=7\n");
                    ParaWeb para = ParaWeb.Current();
                    Assert.Equal("de", para.Language);
                    Assert.Equal(new[] { "B", "C" }, para.Applications.Select(a => a.Name));
                    Assert.Equal(new[] { "a", "b" }, para.Applications[0].Examples);
                    Assert.Equal(new[] { "s" }, para.Applications[0].Scripts);
                    Assert.Equal(new[] { 0, 7 }, para.Applications.Select(a => a.Height));

                    env.Write(env.Exe + "CADdySystem.ini", "[Product information]\nLanguage=fra\n");
                    File.Delete(env.Home + "WebExport.ini");
                    // Invalidate makes the next Current read the files again; with no home file
                    // the data file's sections are used.
                    ParaWeb.Invalidate();
                    Assert.Equal("en", ParaWeb.Current().Language);
                    Assert.Equal("Data", ParaWeb.Current().Applications.Single().Name);

                    File.Delete(env.Data + "WebExport.ini");
                    ParaWeb.Invalidate();
                    // With neither file there are no applications at all.
                    Assert.Empty(ParaWeb.Current().Applications);
                }
            });
        }

        [Fact]
        public void ModelFindChild_SearchesTopLevelChildrenAndDescendants()
        {
            Model model = new Model();
            Model.Child top = new Model.Child("group", "Top", "", false, true, "", "");
            Model.Child inner = new Model.Child("group", "Inner", "", false, true, "", "");
            Model.Child leaf = new Model.Child("solid", "Leaf", "", false, true, "", "");
            model.Children.Add(top);
            top.Children.Add(inner);
            inner.Children.Add(leaf);
            // FindChild finds a child by Id at every depth: top level, nested group and a solid
            // two levels down; an unknown Id gives null.
            Assert.Same(top, model.FindChild(top.Id));
            Assert.Same(inner, model.FindChild(inner.Id));
            Assert.Same(leaf, model.FindChild(leaf.Id));
            Assert.Null(model.FindChild("none"));
        }

        /// <summary>
        /// Each cell holds row times 4 plus column plus 0.5, so the order of the output shows which
        /// index runs first.
        /// </summary>
        private class Numbered : CADdy3DTransform
        {
            public double this[int lRow, int lCol] { get { return lRow * 4 + lCol + 0.5; } }
        }

        [Fact]
        public void Transform3DToString_WritesColumnsWithDecimalDot()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Column 0 comes first, rows 0 to 3 giving 0.5, 4.5, 8.5, 12.5, and the dot stays
                // the decimal separator even under de-DE.
                Assert.Equal("0.5,4.5,8.5,12.5,1.5,5.5,9.5,13.5,2.5,6.5,10.5,14.5,3.5,7.5,11.5,15.5",
                    Model.Child.Transform3DToString(new Numbered()));
                Assert.Equal("", Model.Child.Transform3DToString(null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CommandPoolDispose_KeepsPoolSharedWithOthers_AndDisposesOnce()
        {
            Ui(() =>
            {
                using (Env env = new Env())
                {
                    // A pool named like the add-in's own exists before Load, with a command of
                    // another owner in it.
                    CADdyCommand other = env.Frame.RootCommandPool.AddCommandPool("CADdyWebExport").AddCommandCP("Other", tagCMDFLAG.CMD_NOBREAK);
                    env.Load();
                    env.Host.Unload();
                    CADdyCommandPool pool = env.Frame.RootCommandPool.CommandPools.Find("CADdyWebExport");
                    // Unload deletes only the add-in's three commands and keeps the pool, since
                    // Other still lives in it.
                    Assert.Equal(new[] { "CADdyWebExport.Other" }, pool.Commands.Cast<ICADdyCommand>().Select(c => c.FullName));

                    // A second teardown finds no pools left, so the now empty pool is not deleted again.
                    other.Delete();
                    CommandPoolBase.DisposeAll();
                    Assert.NotNull(env.Frame.RootCommandPool.CommandPools.Find("CADdyWebExport"));
                }
            });
        }

        /// <summary>
        /// TheConfig is one shared object, so the export tests set their target, empty camera and
        /// locations and each option they depend on here, rather than keeping values left by
        /// earlier exports.
        /// </summary>
        private static WebExporterConfiguration Configure(Env env, bool merge, bool invisible, WebExporterConfiguration.ActionAfterExport action)
        {
            WebExporterConfiguration config = WebExporterConfiguration.TheConfig;
            config.TargetDir = env.Target;
            config.CameraPosition = new double[3];
            config.CameraTarget = new double[3];
            config.ListPOI = new List<PointOfInterest>();
            config.SkyboxSourcePath = "";
            config.AccountParts = false;
            config.CreateZipFile = false;
            config.MergeSolids = merge;
            config.ExportInvisible = invisible;
            config.actionAfterExport = action;
            return config;
        }

        [Fact]
        public void Export_MergesSolidsPerGroup_OrOneFilePerSolid_InvisibleGroupsOnlyWhenAsked()
        {
            Ui(() =>
            {
                using (Env env = new Env(House))
                {
                    env.Load();
                    Configure(env, true, false, WebExporterConfiguration.ActionAfterExport.NO_ACTION);
                    // Typing Export runs the exporter straight from TheConfig, without any dialog.
                    env.Host.Type(Pool + "Export");
                    JObject model = JObject.Parse(env.ReadTarget("app/dist/model.json"));
                    JToken building = model["Children"].Single();
                    // With merging, Building's own two solids share one file as two o objects;
                    // Floor and Bolt1 keep files of their own, three in all, and Hidden is left
                    // out.
                    Assert.Equal(2, env.ReadTarget("app/dist/" + building["FileName"]).Split('\n').Count(l => l.StartsWith("o ")));
                    Assert.Equal(new[] { "Floor", "Bolt1" }, building["Children"].Select(c => (string)c["Name"]));
                    Assert.Equal(3, Directory.GetFiles(env.Target + "app/dist/models/obj").Length);

                    Directory.Delete(env.Target, true);
                    Configure(env, false, true, WebExporterConfiguration.ActionAfterExport.COPY_TO_CLIPBOARD);
                    env.Host.Type(Pool + "Export");
                    model = JObject.Parse(env.ReadTarget("app/dist/model.json"));
                    building = model["Children"][0];
                    // Without merging a group has no file, each solid becomes a child with a file
                    // of its own, and Hidden's Ghost is included as invisible: five files.
                    Assert.Equal("", (string)building["FileName"]);
                    Assert.Equal(new[] { "Wall", "Roof", "Floor", "Bolt1" }, building["Children"].Select(c => (string)c["Name"]));
                    JToken ghost = model["Children"][1]["Children"].Single();
                    Assert.Equal("Ghost", (string)ghost["Name"]);
                    Assert.False((bool)ghost["IsVisible"]);
                    Assert.Equal(5, Directory.GetFiles(env.Target + "app/dist/models/obj").Length);
                    // The COPY_TO_CLIPBOARD action puts the target folder on the clipboard.
                    Assert.Equal(env.Target, Clipboard.GetText());
                }
            });
        }

        [Fact]
        public void Cancel_AfterYes_StopsExport_WithoutStructureOrActionAfterExport()
        {
            Ui(() =>
            {
                // 1500 groups make the export last long enough for the cancel button to be clicked
                // while it runs.
                using (Env env = new Env(Enumerable.Range(0, 1500).Select(i => Group("G" + i, Solids("S" + i))).ToArray()))
                {
                    env.Load();
                    Configure(env, true, false, WebExporterConfiguration.ActionAfterExport.OPEN_HTML);
                    bool clicked = false, answered = false;
                    // BeginInvoke lets the click and the answer run after the idle handler
                    // returns; the flags make each happen only once, with the question asked after
                    // the progress dialog's button.
                    using (OnIdle(() =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                            if (form is DlgProgress && !clicked)
                            {
                                clicked = true;
                                form.BeginInvoke(new Action(() => Click(form, "button1")));
                            }
                            else if (!(form is DlgProgress) && !answered)
                            {
                                // The question whether to abort: Yes.
                                answered = true;
                                form.BeginInvoke(new Action(() => form.DialogResult = DialogResult.Yes));
                            }
                    }))
                        env.Host.Type(Pool + "Export");

                    Assert.True(answered);
                    // Cancelling stops before model.json, leaves fewer solid files than groups,
                    // opens no browser and reports no error.
                    Assert.False(File.Exists(env.Target + "app/dist/model.json"));
                    Assert.InRange(Directory.GetFiles(env.Target + "app/dist/models/obj").Length, 0, 1499);
                    Assert.False(File.Exists(env.BrowserLog));
                    Assert.Empty(env.Host.Errors);
                }
            });
        }
    }
}
