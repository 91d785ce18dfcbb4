// Stand-in for the CAD host's program: CADdy.exe --exe DIR --home DIR --data DIR [--model FILE]
// [--addin ASSEMBLY_PATH:CLASS_FULL_NAME]...
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CADdyHost
{
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			Dictionary<string, string> dirs = new Dictionary<string, string>();
			List<string> addIns = new List<string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--addin")
					addIns.Add(args[i + 1]);
				else
					dirs[args[i]] = args[i + 1];
			}
			if (!dirs.ContainsKey("--exe") || !dirs.ContainsKey("--home") || !dirs.ContainsKey("--data"))
			{
				Console.Error.WriteLine("usage: CADdy.exe --exe DIR --home DIR --data DIR [--model FILE] [--addin ASSEMBLY_PATH:CLASS_FULL_NAME]...");
				return 2;
			}
			string model;
			dirs.TryGetValue("--model", out model);
			Host host = new Host(dirs["--exe"], dirs["--home"], dirs["--data"], model);
			host.ShowErrors = true;
			Application.EnableVisualStyles();
			Application.Run(new MainForm(host, addIns));
			return 0;
		}
	}
}
