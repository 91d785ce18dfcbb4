// Stand-in for the CAD host's main window: an output box and a command line.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CADdyHost
{
	internal class MainForm : Form
	{
		private readonly Host _host;
		private readonly List<string> _addIns;
		private readonly TextBox _output = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
		private readonly TextBox _commandLine = new TextBox { Dock = DockStyle.Bottom };

		internal MainForm(Host host, List<string> addIns)
		{
			_host = host;
			_addIns = addIns;
			Text = "CADdy";
			ClientSize = new Size(640, 400);
			Controls.Add(_output);
			Controls.Add(_commandLine);
			// Host calls may come from an add-in's worker thread; the box is written on its own.
			_host.Output += line => _output.BeginInvoke(new Action(() => _output.AppendText(line + Environment.NewLine)));
			_commandLine.KeyDown += CommandLineKeyDown;
			Application.Idle += (sender, e) => _host.RunQueue();
		}

		/// <summary>
		/// Loads the add-ins (ASSEMBLY_PATH:CLASS_FULL_NAME, split at the last colon).
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_host.MainWindowHandle = Handle;
			foreach (string addIn in _addIns)
			{
				int colon = addIn.LastIndexOf(':');
				try
				{
					_host.Load(addIn.Substring(0, colon), addIn.Substring(colon + 1));
				}
				catch (Exception ex)
				{
					_host.Write("failed to load " + addIn + ": " + ex.Message);
				}
			}
			_commandLine.Focus();
		}

		private void CommandLineKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				string line = _commandLine.Text;
				_commandLine.Clear();
				e.SuppressKeyPress = true;
				try
				{
					_host.Type(line);
				}
				catch (Exception ex)
				{
					_host.Write("failed: " + line + ": " + ex.Message);
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				_host.Break();
				e.SuppressKeyPress = true;
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_host.Unload();
			base.OnFormClosed(e);
		}
	}
}
