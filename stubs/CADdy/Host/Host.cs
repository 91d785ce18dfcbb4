// Stand-in for the CAD host: the plain in-memory host that the add-ins, XCADdy, the tests and the
// runner talk to (see ../README.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CADDYLib;
using CADDYUILib;

namespace CADdyHost
{
	/// <summary>
	/// One host: its directories, managers, loaded add-ins, the command queue and what it did.
	/// </summary>
	public class Host
	{
		public static Host Current { get; private set; }

		public Host(string exeDirectory, string homeDirectory, string dataDirectory, string modelFile)
		{
			ExeDirectory = WithSeparator(exeDirectory);
			HomeDirectory = WithSeparator(homeDirectory);
			DataDirectory = WithSeparator(dataDirectory);
			DataTypes = new DataTypesManager();
			Frame = new FrameManager(this);
			Model = new ModelManager(this, modelFile);
			UI = new UIManager(this);
			_app = new HostObject(this);
			Current = this;
		}

		public string ExeDirectory { get; }
		public string HomeDirectory { get; }
		public string DataDirectory { get; }

		/// <summary>
		/// The object handed to IMelraLor.Init.
		/// </summary>
		public CoCADdy CoCADdy { get { return _app; } }

		public List<string> Errors { get; } = new List<string>();

		public List<string> Executed { get; } = new List<string>();

		/// <summary>
		/// Answers UIManager.AskYesNo; when null, a Yes/No message box asks.
		/// </summary>
		public Func<string, bool> AskYesNo { get; set; }

		/// <summary>
		/// "2D" or "3D", switched by op.me2d.goto2dview and op.me3d.goto3dview.
		/// </summary>
		public string View { get; set; } = "2D";

		public IntPtr MainWindowHandle { get; set; }

		/// <summary>
		/// Every line the host reports (commands run, errors, prompts); the runner shows them.
		/// </summary>
		public event Action<string> Output;

		/// <summary>
		/// Set by the runner: errors are also shown in a message box.
		/// </summary>
		public bool ShowErrors { get; set; }

		internal DataTypesManager DataTypes { get; }
		internal FrameManager Frame { get; }
		internal ModelManager Model { get; }
		internal UIManager UI { get; }

		public IMelraLor Load(string assemblyPath, string className)
		{
			Assembly assembly = Assembly.LoadFrom(assemblyPath);
			// Assemblies the add-in brings are found beside it, whatever version is asked for (its
			// forms' resource reader asks for System.Resources.Extensions 4.0.0.0).
			string dir = Path.GetDirectoryName(Path.GetFullPath(assemblyPath));
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
			{
				string file = Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
				return File.Exists(file) ? Assembly.LoadFrom(file) : null;
			};
			Type type = assembly.GetType(className, true);
			IMelraLor addIn = (IMelraLor)Activator.CreateInstance(type);
			addIn.Init(_app);
			_addIns.Add(addIn);
			Write("loaded " + className);
			return addIn;
		}

		public void Unload()
		{
			for (int i = _addIns.Count - 1; i >= 0; i--)
				_addIns[i].Exit();
			_addIns.Clear();
		}

		/// <summary>
		/// A line typed into the command line.
		/// </summary>
		public void Type(string line)
		{
			line = line.Trim();
			if (Frame.RunningAction != null)
			{
				string[] xyz = line.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
				double x, y, z;
				if (xyz.Length == 3 && Number(xyz[0], out x) && Number(xyz[1], out y) && Number(xyz[2], out z))
				{
					Point(x, y, z);
					return;
				}
				if (line.Equals("esc", StringComparison.OrdinalIgnoreCase))
				{
					Break();
					return;
				}
			}
			if (line.Length == 0)
				return;
			Frame.SendCommand(line);
			RunQueue();
		}

		public void RunQueue()
		{
			Frame.RunQueue();
		}

		public void Point(double x, double y, double z)
		{
			Frame.FeedAction(sink => sink.ActionPoint3D(new Point3DEvent(x, y, z)), "point " + x + " " + y + " " + z);
		}

		/// <summary>
		/// A selection at the position (the picked object does not matter to the add-ins).
		/// </summary>
		public void Select(double x, double y, double z)
		{
			Frame.FeedAction(sink => sink.ActionSelection(new SelectionEvent(new Position3D(x, y, z))), "select " + x + " " + y + " " + z);
		}

		public void Break()
		{
			Frame.BreakAction();
		}

		/// <summary>
		/// Adds an option set to an options pool (created if missing); the first set of a pool is
		/// its current one. The values' names are the ones the set knows.
		/// </summary>
		public void AddOptions(string pool, string name, IDictionary<string, object> values)
		{
			Frame.Options.Add(pool, name, values);
		}

		internal void Write(string line)
		{
			Console.WriteLine(line);
			Output?.Invoke(line);
		}

		private static bool Number(string s, out double d)
		{
			return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d);
		}

		private static string WithSeparator(string dir)
		{
			if (dir == null)
				return null;
			return dir.EndsWith("/") || dir.EndsWith("\\") ? dir : dir + Path.DirectorySeparatorChar;
		}

		private readonly HostObject _app;
		private readonly List<IMelraLor> _addIns = new List<IMelraLor>();
	}

	/// <summary>
	/// The host object: managers as properties and by key, and the directories.
	/// </summary>
	internal class HostObject : CoCADdy
	{
		private readonly Host _host;

		internal HostObject(Host host) { _host = host; }

		public object FrameManager { get { return _host.Frame; } }
		public object ModelManager { get { return _host.Model; } }
		public object UIManager { get { return _host.UI; } }

		public object this[string key]
		{
			get
			{
				switch (key)
				{
					case "CADdyDataTypes.CADdyDataTypesManager": return _host.DataTypes;
					case "CADdy.CADdyPartManager": return _host.Model.Parts;
					case "CADdy.CADdyDimensionManager": return _host.Model.Dimensions;
				}
				return null;
			}
		}

		public string ExeDirectory { get { return _host.ExeDirectory; } }
		public string HomeDirectory { get { return _host.HomeDirectory; } }
		public string DataDirectory { get { return _host.DataDirectory; } }
	}

	internal class UIManager : ICADdyUIManager
	{
		private readonly Host _host;

		internal UIManager(Host host) { _host = host; }

		public void Error(string pcText)
		{
			_host.Errors.Add(pcText);
			_host.Write("error: " + pcText);
			if (_host.ShowErrors)
				MessageBox.Show(pcText, "CADdy", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public int MainWindowHandle { get { return (int)_host.MainWindowHandle.ToInt64(); } }

		public tagANSWERTYPE AskYesNo(string pcText)
		{
			_host.Write("ask: " + pcText);
			bool yes = _host.AskYesNo != null
				? _host.AskYesNo(pcText)
				: MessageBox.Show(pcText, "CADdy", MessageBoxButtons.YesNo) == DialogResult.Yes;
			return yes ? tagANSWERTYPE.ANSWER_YES : tagANSWERTYPE.ANSWER_NO;
		}
	}
}
