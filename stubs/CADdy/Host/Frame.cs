// Stand-in for the CAD host's frame: command pools and commands, the command line and its queue,
// message pools, option pools and actions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using CADDYFRAMELib;
using CADDYMODELLib;

namespace CADdyHost
{
	internal class FrameManager : ICADdyFrameManager
	{
		private const int ACTIONEVENT_STOP = 1;

		private readonly Host _host;
		private readonly CommandPool _root;
		private readonly Queue<string> _queue = new Queue<string>();
		private readonly Dictionary<int, List<string>> _lines = new Dictionary<int, List<string>>();
		private readonly List<HostAction> _actions = new List<HostAction>();
		private readonly Dictionary<string, List<Message>> _messages = new Dictionary<string, List<Message>>();
		private int _lastData, _running;

		internal FrameManager(Host host)
		{
			_host = host;
			_root = new CommandPool(this, null, "Commands");
		}

		internal int LastCommandId;
		internal OptionsPools Options { get; } = new OptionsPools();
		internal TargetManager Target { get; } = new TargetManager();

		public CADdyCommandPool RootCommandPool { get { return _root; } }
		public CADdyOptionsPools OptionsPools { get { return Options; } }
		public CADdyTargetManager TargetManager { get { return Target; } }
		public CADdyUndoRedoManager UndoRedoManager { get; } = new UndoRedoManager();

		public void SendCommand(string sCommandLine)
		{
			_queue.Enqueue(sCommandLine);
		}

		public void ExecuteCommand(string sCommandLine)
		{
			Run(sCommandLine);
		}

		/// <summary>
		/// Runs the queued lines, not while a command runs (a dialog's message loop inside one).
		/// </summary>
		internal void RunQueue()
		{
			if (_running > 0)
				return;
			while (_queue.Count > 0)
			{
				string line = _queue.Dequeue();
				try
				{
					Run(line);
				}
				catch (Exception ex)
				{
					_host.Write("failed: " + line + ": " + ex.Message);
				}
			}
		}

		private void Run(string line)
		{
			List<string> tokens = Tokenize(line);
			if (tokens.Count == 0)
				return;
			string name = tokens[0].StartsWith(".") ? tokens[0].Substring(1) : tokens[0];
			Command command = null;
			if (!IsHostCommand(name))
			{
				command = _root.FindCommand(name);
				if (command == null)
					throw new COMException("Unknown command " + tokens[0]);
			}
			_host.Executed.Add(line);
			_host.Write("> " + line);
			if (command == null)
			{
				RunHostCommand(name, tokens);
				return;
			}
			if ((command.Flag & tagCMDFLAG.CMD_BREAK) != 0)
				BreakAction();
			int data = ++_lastData;
			_lines[data] = tokens;
			_running++;
			try
			{
				command.Raise(data, line);
			}
			finally
			{
				_running--;
			}
		}

		private static bool IsHostCommand(string name)
		{
			name = name.ToLowerInvariant();
			return name == "op.me3d.goto3dview" || name == "op.me2d.goto2dview" || name == "op.me3d.exportobj";
		}

		private void RunHostCommand(string name, List<string> tokens)
		{
			switch (name.ToLowerInvariant())
			{
				case "op.me3d.goto3dview":
					_host.View = "3D";
					break;
				case "op.me2d.goto2dview":
					_host.View = "2D";
					break;
				default:
					if (tokens.Count < 2)
						throw new COMException("exportobj needs a file");
					_host.Model.ExportObj(Target.TargetOp3DSolids, tokens[1]);
					break;
			}
		}

		/// <summary>
		/// Whitespace separates tokens; double quotes keep spaces in one and are removed.
		/// </summary>
		private static List<string> Tokenize(string line)
		{
			List<string> tokens = new List<string>();
			StringBuilder token = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char c in line)
			{
				if (c == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (char.IsWhiteSpace(c) && !quoted)
				{
					if (any)
						tokens.Add(token.ToString());
					token.Clear();
					any = false;
				}
				else
				{
					token.Append(c);
					any = true;
				}
			}
			if (any)
				tokens.Add(token.ToString());
			return tokens;
		}

		public string ScanCmdLine(int lData, int lIndex)
		{
			List<string> tokens;
			if (!_lines.TryGetValue(lData, out tokens) || lIndex < 0 || lIndex >= tokens.Count)
				throw new COMException("No token " + lIndex + " on the command line");
			return tokens[lIndex];
		}

		// actions

		internal HostAction RunningAction { get { return _actions.Count == 0 ? null : _actions[_actions.Count - 1]; } }

		/// <summary>
		/// The action runs until it stops or breaks; one of command 0 belongs to no command and
		/// gets no events.
		/// </summary>
		public CADdyAction CreateAction(int lCmd, int lData, ICADdyActionEventSink pSink)
		{
			HostAction action = new HostAction(pSink);
			if (lCmd == 0)
				return action;
			_actions.Add(action);
			_host.Write("action: enter a point as x y z, or esc");
			return action;
		}

		internal void FeedAction(Func<ICADdyActionEventSink, int> raise, string what)
		{
			HostAction action = RunningAction;
			if (action == null)
			{
				_host.Write("no action runs for " + what);
				return;
			}
			_host.Write(what);
			if (raise(action.Sink) == ACTIONEVENT_STOP)
				EndAction(action);
		}

		/// <summary>
		/// Esc: the running action gets the break and ends.
		/// </summary>
		internal void BreakAction()
		{
			HostAction action = RunningAction;
			if (action == null)
				return;
			_host.Write("break");
			action.Sink.ActionBreak(new BreakEvent());
			EndAction(action);
		}

		private void EndAction(HostAction action)
		{
			if (_actions.Remove(action))
				action.Sink.ActionDestroy();
		}

		public void Prompt(string sText)
		{
			_host.Write("prompt: " + sText);
		}

		public ICADdyObject AuxWindow(string sKey)
		{
			Options window;
			if (!_windows.TryGetValue(sKey, out window))
				_windows[sKey] = window = new Options(sKey, new Dictionary<string, object> { { "Left", 0 }, { "Top", 0 }, { "Width", 0 }, { "Height", 0 } });
			return window;
		}

		private readonly Dictionary<string, Options> _windows = new Dictionary<string, Options>();

		// messages

		public CADdyMessage CreateMessage(string sPool, string sKey, string sText)
		{
			List<Message> pool = MessagePool(sPool);
			Message message = pool.Find(m => m.Key == sKey);
			if (message == null)
			{
				message = new Message(pool, sKey);
				pool.Add(message);
			}
			message.Default = sText;
			return message;
		}

		/// <summary>
		/// The translation, else the default text; an unknown key gives the key itself.
		/// </summary>
		public string GetMessage(string sPool, string sKey)
		{
			Message message = MessagePool(sPool).Find(m => m.Key == sKey);
			return message == null ? sKey : message.Text;
		}

		/// <summary>
		/// Reads the pool's message file (key=text lines) as the translations of its keys.
		/// </summary>
		public void ReplaceMessagesInPool(string sPool)
		{
			List<Message> pool = MessagePool(sPool);
			string file = MessageFile(sPool);
			if (!File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				int eq = line.IndexOf('=');
				if (eq < 0)
					continue;
				string key = line.Substring(0, eq);
				Message message = pool.Find(m => m.Key == key);
				if (message != null)
					message.Translation = Unescape(line.Substring(eq + 1));
			}
		}

		/// <summary>
		/// \n, \r and \\ in a message file stand for a newline, a return and a backslash.
		/// </summary>
		private static string Unescape(string text)
		{
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\\' && i + 1 < text.Length)
				{
					c = text[++i];
					c = c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				s.Append(c);
			}
			return s.ToString();
		}

		/// <summary>
		/// Writes the pool's texts to its message file, where they can be translated.
		/// </summary>
		public void SaveMessagesOfPool(string sPool)
		{
			string file = MessageFile(sPool);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			List<string> lines = new List<string>();
			foreach (Message message in MessagePool(sPool))
				lines.Add(message.Key + "=" + (message.Text ?? "").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r"));
			File.WriteAllLines(file, lines, new UTF8Encoding(false));
		}

		/// <summary>
		/// &lt;home&gt;Messages/&lt;pool&gt;.txt
		/// </summary>
		internal string MessageFile(string pool)
		{
			return Path.Combine(_host.HomeDirectory, "Messages", pool + ".txt");
		}

		private List<Message> MessagePool(string pool)
		{
			List<Message> messages;
			if (!_messages.TryGetValue(pool ?? "", out messages))
				_messages[pool ?? ""] = messages = new List<Message>();
			return messages;
		}
	}

	internal class CommandPool : CADdyCommandPool
	{
		private readonly FrameManager _frame;
		private readonly CommandPool _parent;
		private readonly CommandPools _pools = new CommandPools();
		private readonly Commands _commands = new Commands();

		internal CommandPool(FrameManager frame, CommandPool parent, string name)
		{
			_frame = frame;
			_parent = parent;
			Name = name;
		}

		internal string Name { get; }

		public CADdyCommandPools CommandPools { get { return _pools; } }
		public CADdyCommands Commands { get { return _commands; } }

		/// <summary>
		/// The path of pool names below the root, joined with dots.
		/// </summary>
		public string FullName
		{
			get { return _parent == null ? "" : _parent._parent == null ? Name : _parent.FullName + "." + Name; }
		}

		public CADdyCommandPool AddCommandPool(string sPoolName)
		{
			CommandPool pool = (CommandPool)_pools.Find(sPoolName);
			if (pool == null)
			{
				pool = new CommandPool(_frame, this, sPoolName);
				_pools.List.Add(pool);
			}
			return pool;
		}

		public void Delete()
		{
			_parent?._pools.List.Remove(this);
		}

		/// <summary>
		/// A command of the same name is replaced.
		/// </summary>
		public CADdyCommand AddCommandCP(string sCommandName, tagCMDFLAG lFlag)
		{
			_commands.List.RemoveAll(c => c.Name == sCommandName);
			Command command = new Command(this, sCommandName, lFlag, ++_frame.LastCommandId);
			_commands.List.Add(command);
			return command;
		}

		internal void Remove(Command command)
		{
			_commands.List.Remove(command);
		}

		/// <summary>
		/// The command of a dotted name below this pool (case-insensitive), or null.
		/// </summary>
		internal Command FindCommand(string name)
		{
			int dot = name.IndexOf('.');
			if (dot < 0)
				return _commands.List.Find(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
			string poolName = name.Substring(0, dot);
			CommandPool pool = _pools.List.Find(p => p.Name.Equals(poolName, StringComparison.OrdinalIgnoreCase));
			return pool?.FindCommand(name.Substring(dot + 1));
		}
	}

	internal class CommandPools : CADdyCommandPools
	{
		internal List<CommandPool> List { get; } = new List<CommandPool>();

		public int Count { get { return List.Count; } }

		public CADdyCommandPool Find(string sName)
		{
			return List.Find(p => p.Name == sName);
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	internal class Commands : CADdyCommands
	{
		internal List<Command> List { get; } = new List<Command>();

		public int Count { get { return List.Count; } }

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	internal class Command : CADdyCommand
	{
		private readonly CommandPool _pool;
		private readonly int _id;

		internal Command(CommandPool pool, string name, tagCMDFLAG flag, int id)
		{
			_pool = pool;
			Name = name;
			Flag = flag;
			_id = id;
		}

		internal string Name { get; }
		internal tagCMDFLAG Flag { get; }

		public event _ICADdyCommandEvents_ExecuteEventHandler Execute;

		public string FullName { get { return _pool.FullName + "." + Name; } }

		public void Delete()
		{
			_pool.Remove(this);
		}

		internal void Raise(int data, string line)
		{
			Execute?.Invoke(_id, data, line);
		}
	}

	internal class Message : CADdyMessage
	{
		private readonly List<Message> _pool;

		internal Message(List<Message> pool, string key)
		{
			_pool = pool;
			Key = key;
		}

		internal string Key { get; }
		internal string Default { get; set; }
		internal string Translation { get; set; }
		internal string Text { get { return Translation ?? Default; } }

		public void Delete()
		{
			_pool.Remove(this);
		}
	}

	// options

	internal class OptionsPools : CADdyOptionsPools
	{
		private readonly List<OptionsPool> _pools = new List<OptionsPool>();

		public CADdyOptionsPool Find(string sName)
		{
			return _pools.Find(p => p.Name == sName);
		}

		public IEnumerator GetEnumerator()
		{
			return _pools.GetEnumerator();
		}

		internal void Add(string pool, string name, IDictionary<string, object> values)
		{
			OptionsPool options = (OptionsPool)Find(pool);
			if (options == null)
				_pools.Add(options = new OptionsPool(pool));
			options.Sets.Add(new Options(name, values));
		}
	}

	internal class OptionsPool : CADdyOptionsPool
	{
		private CADdyOptions _current;

		internal OptionsPool(string name) { Name = name; }

		internal string Name { get; }
		internal List<Options> Sets { get; } = new List<Options>();

		/// <summary>
		/// 1-based.
		/// </summary>
		public CADdyOptions this[int lIndex] { get { return Sets[lIndex - 1]; } }

		public int Count { get { return Sets.Count; } }

		public CADdyOptions Find(string sName)
		{
			return Sets.Find(o => o.Name == sName);
		}

		public CADdyOptions Current
		{
			get { return _current ?? (Sets.Count > 0 ? Sets[0] : null); }
			set { _current = value; }
		}

		public IEnumerator GetEnumerator()
		{
			return Sets.GetEnumerator();
		}
	}

	/// <summary>
	/// An option set: the values it was made with, read and written by name; a written value
	/// takes the type of the value it replaces.
	/// </summary>
	internal class Options : CADdyOptions, ICADdyObject
	{
		private readonly Dictionary<string, object> _values;

		internal Options(string name, IDictionary<string, object> values)
		{
			Name = name;
			_values = new Dictionary<string, object>(values ?? new Dictionary<string, object>());
		}

		public string Name { get; set; }

		public object this[string sName]
		{
			get
			{
				object value;
				if (!_values.TryGetValue(sName, out value))
					throw new COMException("Unknown option " + sName);
				return value;
			}
			set
			{
				object old;
				if (!_values.TryGetValue(sName, out old))
					throw new COMException("Unknown option " + sName);
				_values[sName] = old == null || value == null ? value : Convert.ChangeType(value, old.GetType(), CultureInfo.InvariantCulture);
			}
		}

		public CADdyClassInfo ClassInfo { get { return new ClassInfo("XOptions"); } }
	}

	// actions and their events

	internal class HostAction : CADdyAction
	{
		internal HostAction(ICADdyActionEventSink sink) { Sink = sink; }

		internal ICADdyActionEventSink Sink { get; }
	}

	internal class Point3DEvent : ICADdyPoint3DEvent
	{
		internal Point3DEvent(double x, double y, double z)
		{
			XPosition = x;
			YPosition = y;
			ZPosition = z;
		}

		public double XPosition { get; }
		public double YPosition { get; }
		public double ZPosition { get; }
	}

	internal class SelectionEvent : ICADdySelectionEvent
	{
		internal SelectionEvent(CADDYDATATYPESLib.CADdy3DPosition position) { Position3D = position; }

		public CADDYDATATYPESLib.CADdy3DPosition Position3D { get; }
	}

	internal class BreakEvent : ICADdyBreakEvent { }

	internal class UndoRedoManager : CADdyUndoRedoManager { }
}
