/*
 * Registers a command pool named CADdyWebExport with the host frame manager and binds its three
 * commands to handler methods. Each CommandPoolBase finds or creates its pool, under the root pool
 * or under the parent's pool, and records itself in a static list so that DisposeAll can dispose
 * every instance and then empty the list. Dispose deletes the commands and subpools this instance
 * tracks, then deletes its own pool only if nothing is left in it.
 */
using System;
using System.Collections.Generic;

namespace MelraLor
{
	partial class CommandPoolBase
	{
		private static void AddCommandPool(CommandPoolBase pool)
		{
			_allPools.Add(pool);
		}
		internal static void DisposeAll()
		{
			foreach (var cmd in _allPools)
				cmd.Dispose();
			_allPools.Clear();
		}

		List<CADDYFRAMELib.ICADdyCommand> _commands = new List<CADDYFRAMELib.ICADdyCommand>();
		List<CADDYFRAMELib.ICADdyCommandPool> _pools = new List<CADDYFRAMELib.ICADdyCommandPool>();
		CADDYFRAMELib.ICADdyCommandPool _pool;

		internal CommandPoolBase(string name, CommandPoolBase parent)
		{
			CADDYFRAMELib.ICADdyCommandPool p = (parent == null) ? CADdy.FrameManager.RootCommandPool : parent._pool;
			// An existing pool with the same name is reused, so creating a second instance adds no
			// duplicate pool.
			_pool = p.CommandPools.Find(name);
			if (_pool == null)
				_pool = p.AddCommandPool(name);
			AddCommandPool(this);
		}
		internal virtual void Dispose()
		{
			foreach (var cmd in _commands)
				cmd.Delete();
			foreach (var pool in _pools)
				pool.Delete();
			// A reused pool can hold entries this instance did not add, so the pool is deleted
			// only when it is fully empty.
			if (_pool.CommandPools.Count == 0 && _pool.Commands.Count == 0)
				_pool.Delete();
		}

		internal CADDYFRAMELib.ICADdyCommandPool AddPool(string poolName)
		{
			var pool = _pool.AddCommandPool(poolName);
			_pools.Add(pool);
			return pool;
		}
		internal delegate int FuncExecute(int cmd, int data, string command);

		static List<CommandPoolBase> _allPools = new List<CommandPoolBase>();
	}
	class CmdPoolWebExport : CommandPoolBase
	{
		public CmdPoolWebExport()
			: base("CADdyWebExport", null)
		{
			AddCommand("ExportToWeb", CADDYFRAMELib.tagCMDFLAG.CMD_BREAK, DoExportToWeb);
			AddCommand("ChoosePoint", CADDYFRAMELib.tagCMDFLAG.CMD_MUST_CHOOSE | CADDYFRAMELib.tagCMDFLAG.CMD_MAYBE_TRANSPARENT, DoChoosePoint);
			AddCommand("Export", CADDYFRAMELib.tagCMDFLAG.CMD_MUST_CHOOSE | CADDYFRAMELib.tagCMDFLAG.CMD_MAYBE_TRANSPARENT, DoExport);
		}
		public int DoExportToWeb(int cmd, int data, string command)
		{
			string scanResult = null;
			try
			{
				// Any exception while scanning the command line is ignored, and scanResult stays
				// null.
				scanResult = CADdy.FrameManager.ScanCmdLine(data, 1);
			}
			catch
			{

			}
			// Only the exact argument "-terse" opens the terse dialog. Any other value, a null
			// result or a failed scan opens DlgExport.
			if (scanResult != null && scanResult.Equals("-terse"))
				DlgExportTerse.ShowDialog(cmd, data);
			else
				DlgExport.ShowDialog(cmd, data);
			return 0;
		}

		public int DoChoosePoint(int cmd, int data, string command)
		{
			// The handler returns 0 right after constructing the action and keeps no reference to
			// it.
			new ActChoosePoint(cmd, data);
		   return 0;
		}

		public int DoExport(int cmd, int data, string command)
		{
			var exporter=new WebExporter(cmd, data);
			exporter.DoWorkElectron();
			return 0;
		}

	}
}
