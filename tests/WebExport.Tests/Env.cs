using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CADDYFRAMELib;
using CADdyHost;
using MelraLor;
using Newtonsoft.Json;

namespace WebExport.Tests
{
    /// <summary>
    /// A host stand-in with directories of its own under a temp folder (exe, home, data with the
    /// add-in's viewer template), a model file made from the groups given, and the add-in.
    /// </summary>
    class Env : IDisposable
    {
        internal readonly string Root, Exe, Home, Data, Target, BrowserLog;
        internal readonly Host Host;
        internal readonly List<string> Output = new List<string>();
        private readonly Form _main = new Form();

        internal Env(params object[] groups)
        {
            Root = Path.Combine(Path.GetTempPath(), "webexport-" + Guid.NewGuid().ToString("N"));
            Exe = Dir("exe");
            Home = Dir("home");
            Data = Dir("data");
            Target = Path.Combine(Root, "target") + "/";
            string bin = Path.GetDirectoryName(typeof(Env).Assembly.Location) + "/";
            foreach (string file in Directory.GetFiles(bin + "data/Web", "*", SearchOption.AllDirectories))
            {
                string copy = Data + file.Substring(bin.Length + "data/".Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string model = Path.Combine(Root, "model.json");
            File.WriteAllText(model, JsonConvert.SerializeObject(new { groups }, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            BrowserLog = Path.Combine(Root, "xdg-open.log");
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", BrowserLog);
            Host = new Host(Exe, Home, Data, model);
            Host.Output += Output.Add;
            // The owner of the add-in's dialogs, as the runner's window is.
            Host.MainWindowHandle = _main.Handle;
            ParaWeb.Invalidate();
            DlgExport.CurrentApplication = 0;
        }

        internal ICADdyFrameManager Frame { get { return (ICADdyFrameManager)Host.CoCADdy.FrameManager; } }

        internal void Load()
        {
            Host.Load(typeof(WebExportAddIn).Assembly.Location, "MelraLor.WebExportAddIn");
        }

        internal void Write(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        internal string ReadTarget(string file)
        {
            return File.ReadAllText(Path.Combine(Target, file));
        }

        /// <summary>
        /// What the browser stand-in was asked to open; it runs as a process of its own, so this
        /// waits for its line.
        /// </summary>
        internal string Browser()
        {
            string text = "";
            for (int i = 0; i < 100 && !(text = File.Exists(BrowserLog) ? File.ReadAllText(BrowserLog) : "").EndsWith("\n"); i++)
                Thread.Sleep(50);
            return text.Trim();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            Host.Unload();
            _main.Dispose();
            Directory.Delete(Root, true);
        }

        private string Dir(string name)
        {
            string dir = Path.Combine(Root, name) + "/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        // model file

        internal static object Group(string name, object[] solids = null, object[] groups = null, bool visible = true,
            object part = null, object attributes = null)
        {
            return new { name, type = part == null ? "simple" : "part", visible, attributes, part, solids, groups };
        }

        internal static object[] Solids(params string[] names)
        {
            return names.Select(name => (object)new
            {
                name,
                vertices = new[] { new[] { 0.0, 0, 0 }, new[] { 1.0, 0, 0 }, new[] { 0.0, 1, 0 } },
                faces = new[] { new[] { 0, 1, 2 } }
            }).ToArray();
        }

        // forms

        private static readonly BlockingCollection<Action> _bodies = new BlockingCollection<Action>();

        /// <summary>
        /// Runs the test's body on the one thread that serves as the host's UI thread for all tests
        /// (Mono's WinForms posts the forms' callbacks to the first thread that used them).
        /// </summary>
        internal static void Ui(Action body)
        {
            if (_uiThread == null)
            {
                _uiThread = new Thread(() =>
                {
                    foreach (Action next in _bodies.GetConsumingEnumerable())
                        next();
                });
                _uiThread.IsBackground = true;
                _uiThread.SetApartmentState(ApartmentState.STA);
                _uiThread.Start();
            }
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                _bodies.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        private static Thread _uiThread;

        internal static void Pump()
        {
            for (int i = 0; i < 10; i++)
                Application.DoEvents();
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        internal static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Runs handle on every idle turn of the message loop (also inside modal dialogs) until
        /// the returned object is disposed.
        /// </summary>
        internal static IDisposable OnIdle(Action handle)
        {
            EventHandler idle = (s, e) => handle();
            Application.Idle += idle;
            return new Unsubscribe(() => Application.Idle -= idle);
        }

        private class Unsubscribe : IDisposable
        {
            private readonly Action _action;
            internal Unsubscribe(Action action) { _action = action; }
            public void Dispose() { _action(); }
        }
    }
}
