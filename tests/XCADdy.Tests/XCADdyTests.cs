/*
 * Exercises the XCADdy helper layer against a host made in a temp folder, which the constructor
 * binds through CADdy.Init and Dispose releases through CADdy.Exit. The test form, action and
 * add-in give the message pool something to find under the MelraLor namespace. The tests cover
 * binding and unbinding the static CADdy members, shared and nested command pools, collecting,
 * merging and applying messages, command line scanning, dynamic option access, fonts, 2D and 3D
 * vector arithmetic and owning dialogs by the main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CADDYFRAMELib;
using CADDYLib;
using CADdyHost;
using Microsoft.CSharp.RuntimeBinder;
using XCADdy;
using Xunit;

namespace MelraLor
{
	// What MessagePoolBase finds as MelraLor.<name> in the assembly XCADdy is compiled into.
	public class TestForm : Form
	{
		public TestForm()
		{
			Text = "Title";
			Panel panel = new Panel { Name = "panel" };
			ComboBox combo = new ComboBox { Name = "combo" };
			combo.Items.AddRange(new object[] { "One", "Two" });
			panel.Controls.AddRange(new Control[] { new Label { Name = "label", Text = "Label" }, new TextBox { Name = "text", Text = "input" }, combo });
			Controls.Add(panel);
		}
	}

	public class TestAction : ActionBase
	{
		public TestAction() : base(0, 0) { new MessagePoolBase("Test").AddMessage("TestAction.Prompt", "Pick"); }
	}

	public class TestAddIn : AddInBase
	{
		public TestAddIn() : base("ABC", "Test.AddIn", "Test") { }
		public override void AddCommandPools() { AddCommandPool(new CommandPoolBase("TestPool", null)); }
		public override void AddMessagePools()
		{
			MessagePoolBase pool = new MessagePoolBase("Test");
			pool.AddMessage("Key", "Text");
			AddMessagePool(pool);
		}
	}

	public class XCADdyTests : IDisposable
	{
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "xcaddy-" + Guid.NewGuid().ToString("N"));
		private readonly Host _host;

		public XCADdyTests()
		{
			// The host's exe folder lies in the test's folder, as its sibling FONT does.
			Directory.CreateDirectory(Path.Combine(_dir, "exe"));
			_host = NewHost();
			CADdy.Init(_host.CoCADdy);
		}

		public void Dispose()
		{
			CADdy.Exit();
			Directory.Delete(_dir, true);
		}

		private Host NewHost()
		{
			return new Host(Path.Combine(_dir, "exe"), Path.Combine(_dir, "home"), _dir, null);
		}

		private ICADdyCommandPools RootPools { get { return CADdy.FrameManager.RootCommandPool.CommandPools; } }

		[Fact]
		public void InitBindsAndExitDisposesAndUnbinds()
		{
			// The constructor's binding is dropped first, so the add-in's own Load binds the
			// statics.
			CADdy.Exit();
			IMelraLor addIn = _host.Load(typeof(TestAddIn).Assembly.Location, "MelraLor.TestAddIn");
			Assert.Same(_host.CoCADdy, CADdy.TheCADdy);
			Assert.All(new object[] { CADdy.DataTypesManager, CADdy.ModelManager, CADdy.Factory2D, CADdy.Factory3D, CADdy.TargetManager,
				CADdy.UndoRedoManager, CADdy.PartsManager, CADdy.DimensionManager, CADdy.UIManager }, Assert.NotNull);
			Assert.Equal(new[] { 0.0, 90.0, 180.0, 270.0 }, new[] { CADdy.rAngle0.Grad, CADdy.rAngle90.Grad, CADdy.rAngle180.Grad, CADdy.rAngle270.Grad });
			Assert.Equal(1e-6, CADdy.dMinDist);
			Assert.NotNull(RootPools.Find("TestPool"));
			Assert.Contains("Key=Text", File.ReadAllLines(Path.Combine(_dir, "home", "Messages", "Test.txt")));

			// A second Init with another host leaves the first binding in place.
			new TestAddIn().Init(NewHost().CoCADdy);
			Assert.Same(_host.CoCADdy, CADdy.TheCADdy);

			ICADdyCommandPools pools = RootPools;
			addIn.Exit();
			Assert.Null(pools.Find("TestPool"));
			Assert.Null(CADdy.TheCADdy);
			Assert.Null(CADdy.FrameManager);
		}

		[Fact]
		public void CommandPoolFindsOrAddsAndDisposeDeletesOnlyWhatItMadeAndEmptyPools()
		{
			// Two pools of the same name share one host pool; only the first of them made it, and
			// only what a wrapper made is deleted on Dispose.
			CommandPoolBase a = new CommandPoolBase("P", null);
			CommandPoolBase b = new CommandPoolBase("P", null);
			CommandPoolBase child = new CommandPoolBase("C", a);
			a.rAddPool("S");
			Assert.Same(a.rCADdyPool, b.rCADdyPool);
			Assert.Equal(1, RootPools.Count);
			Assert.Same(child.rCADdyPool, a.rCADdyPool.CommandPools.Find("C"));

			// a deletes S, which it added, but P stays for b and the child; once both are disposed
			// the empty P is deleted.
			a.Dispose();
			Assert.Null(a.rCADdyPool.CommandPools.Find("S"));
			Assert.Same(a.rCADdyPool, RootPools.Find("P"));
			child.Dispose();
			b.Dispose();
			Assert.Null(RootPools.Find("P"));
		}

		[Fact]
		public void MessagePoolCollectsMergesAndTranslates()
		{
			MessagePoolBase pool = new MessagePoolBase("Test");
			pool.AddMessage("A", "a");
			Assert.Equal("a", pool.GetMessage("A"));

			new CommandPoolBase("TestPool", null).rCADdyPool.AddCommandCP("Run", tagCMDFLAG.CMD_BREAK);
			pool.AddCommandMessages("TestPool");
			pool.AddFormMessages("TestForm");
			pool.AddActionMessages("TestAction");
			// The tooltip has an empty text, and the text box's key holds its own name, as it has
			// no text to translate.
			Assert.Equal(new[] { "TestPool", "TestPool.Run", "Title", "Label", "", "One", "Two", "TestForm.Label.text", "Pick" },
				new[] { "TestPool", "TestPool.Run", "TestForm.Title", "TestForm.Label.label", "TestForm.ToolTip.label", "TestForm.Label.combo.Item0",
					"TestForm.Label.combo.Item1", "TestForm.Label.text", "TestAction.Prompt" }.Select(pool.GetMessage));

			string file = Path.Combine(_dir, "home", "Messages", "Test.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, new[] { "TestForm.Title=Titel", "TestForm.Label.label=Beschriftung", "TestForm.Label.combo.Item1=Zwei" });
			// Merging keeps the values already in the file and adds the keys it lacks, such as A.
			pool.MergeMessages();
			Assert.Contains("TestForm.Label.label=Beschriftung", File.ReadAllLines(file));
			Assert.Contains("A=a", File.ReadAllLines(file));

			TestForm form = new TestForm();
			pool.TranslateForm(form);
			Control panel = form.Controls["panel"];
			// The text box keeps its input, since only labels, titles and combo items are
			// translated.
			Assert.Equal(new[] { "Titel", "Beschriftung", "input", "Zwei" },
				new[] { form.Text, panel.Controls["label"].Text, panel.Controls["text"].Text, (string)((ComboBox)panel.Controls["combo"]).Items[1] });
			form.Dispose();
		}

		// Runs "T.Scan <line>" as a command whose handler scans its command line.
		private CmdLineScanner Scan(string options, string line, out bool errors)
		{
			// The handler passes the typed line to the scanner; Scan's result comes back through
			// errors, true when something was reported.
			CmdLineScanner scanner = new CmdLineScanner(options);
			bool found = false;
			CADdyCommand cmd = new CommandPoolBase("T", null).rCADdyPool.AddCommandCP("Scan", tagCMDFLAG.CMD_BREAK);
			cmd.Execute += (c, data, s) => { found = scanner.Scan(data); return 0; };
			_host.Type("T.Scan " + line);
			errors = found;
			return scanner;
		}

		[Fact]
		public void ScannerReadsTypedOptionsFlagsValuesAndArguments()
		{
			bool errors;
			// Options are declared as name:type or as a bare flag; -v takes no value, so x is the
			// first argument.
			CmdLineScanner s = Scan("-n:int -name:string -v -d:double", "-n 5 -name \"a b\" -v x -d", out errors);
			Assert.False(errors, s.getErrors());
			Assert.Equal("T.Scan", s.getCommand());
			Assert.Equal(5, s.getOptionInt("-n", 0));
			Assert.Equal("a b", s.getOption("-name", null));
			Assert.True(s.checkOption("-v"));
			// A flag has no value, so reading it as a number gives the default.
			Assert.Equal(7, s.getOptionInt("-v", 7));
			// options end at the first argument
			Assert.False(s.checkOption("-d"));
			Assert.Equal("def", s.getOption("-d", "def"));
			Assert.Equal(new[] { "x", "-d", "none" }, new[] { s.getArg(0, "none"), s.getArg(1, "none"), s.getArg(2, "none") });
			Assert.Equal(2, s.getArgCount());
		}

		[Fact]
		public void ScannerReportsUnknownOptionMissingValueAndIllegalType()
		{
			bool errors;
			// The unknown option is skipped and its value 5 becomes the first argument.
			CmdLineScanner s = Scan("-n:int -v", "-x 5", out errors);
			Assert.True(errors);
			Assert.Equal("unknown option -x ignored!", s.getErrors());
			Assert.Equal("5", s.getArg(0, null));

			// -n needs a value, but -v is another option, so -n is dropped and -v is still set.
			s = Scan("-n:int -v", "-n -v", out errors);
			Assert.Equal("option -n ignored - missing value!", s.getErrors());
			Assert.False(s.checkOption("-n"));
			Assert.True(s.checkOption("-v"));
			s = Scan("-n:int", "-n", out errors);
			Assert.Equal("option -n ignored - missing value!", s.getErrors());

			// In -a:b:float the type float is not known, yet the value 1.5 is still stored.
			s = Scan("-a:b:float", "-a 1.5", out errors);
			Assert.True(errors);
			Assert.Equal("illegal type float in option '-a'", s.getErrors());
			Assert.Equal("1.5", s.getOption("-a", null));
		}

		[Fact]
		public void WrapOptionsFindsSetsAndGetsAndSetsValues()
		{
			_host.AddOptions("Pool", "First", new Dictionary<string, object> { { "Width", 1.0 } });
			_host.AddOptions("Pool", "Second", new Dictionary<string, object> { { "Width", 2.0 }, { "Name", "a" } });

			// The wrapper is dynamic: known names read and write the option's values, an int
			// written is read back as a double, an unknown name reads as null and writing it
			// throws.
			dynamic second = WrapOptions.Find("Pool", "Second");
			Assert.Equal(2.0, (double)second.Width);
			second.Width = 3;
			second.Name = "b";
			Assert.Equal(3.0, (double)second.Width);
			Assert.Equal("b", (string)second.Name);
			Assert.Null(second.Missing);
			Assert.Throws<RuntimeBinderException>(() => second.Missing = 1);
			// FindCurrent gives the first set added to the pool.
			Assert.Equal(1.0, (double)((dynamic)WrapOptions.FindCurrent("Pool")).Width);

			Assert.Null(WrapOptions.Find("None", "First"));
			Assert.Null(WrapOptions.Find("Pool", "None"));
			Assert.Null(WrapOptions.FindCurrent("None"));
		}

		[Fact]
		public void FontsPositionsVectorsAndMainWindow()
		{
			var current = CADdy.ModelManager.OpFontManager.CurrentFont;
			// Asking with true adds the font, after which a lookup without adding finds the same
			// object; an unknown font falls back to the current one.
			var arial = CADdy.rGetFont("Arial", true);
			Assert.NotSame(current, arial);
			Assert.Same(arial, CADdy.rGetFont("Arial", false));
			Assert.Same(current, CADdy.rGetFont("NoSuchFont", false));
			// A font that is not TrueType is read from <exe>..\FONT\<name>.fnt.
			Directory.CreateDirectory(Path.Combine(_dir, "FONT"));
			File.WriteAllText(Path.Combine(_dir, "FONT", "Simplex.fnt"), "");
			Assert.NotSame(current, CADdy.rGetFont("Simplex", false));

			// p is 4, 6 and v is 2 times 3, 5, so 6, 10; * is the dot product (18 + 20 = 38) and %
			// the cross product (6 - 10 = -4).
			Position2D p = new Position2D(1, 2) + new Vector2D(3, 4);
			Vector2D v = 2.0 * (p - new Position2D(1, 1));
			Assert.Equal("[ 4, 6 ] [ 6, 10 ] 38 -4", p + " " + v + " " + v * new Vector2D(3, 2) + " " + v % new Vector2D(1, 1));
			Assert.Equal(new[] { 4.0, 6.0 }, new[] { p.sCADdy2DPosition().X, p.sCADdy2DPosition().Y });
			// q is -1, 0, 1, and 1, 0, 0 crossed with it gives 0, -1, 0, whose dot product with 0,
			// -1, 5 is 1.
			Position3D q = new Position3D(1, 2, 3) - new Vector3D(1, 1, 1) * 2.0;
			Vector3D w = new Vector3D(1, 0, 0) % (q - new Position3D(0, 0, 0));
			Assert.Equal("[ -1, 0, 1 ] [ 0, -1, 0 ] 1", q + " " + w + " " + w * new Vector3D(0, -1, 5));
			Assert.Equal(1.0, q.sCADdy3DPosition().Z);

			Form main = new Form();
			_host.MainWindowHandle = main.Handle;
			Form dlg = new Form();
			// A dialog shown with CADdyMainWindow as owner gets the form behind the host's
			// MainWindowHandle as its Owner.
			dlg.Show(new CADdyMainWindow());
			Assert.Same(main, dlg.Owner);
			dlg.Dispose();
			main.Dispose();
		}
	}
}
