using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CADDYFRAMELib;
using CADdyHost;
using CloudApiStub;
using MelraLor;
using Xunit;

namespace CloudExport.Tests
{
	/// <summary>
	/// The Cloud Export add-in in the host stand-in, against the cloud API stand-in at the address of the
	/// CloudExport.ini beside MelraLor.CloudExport.dll.
	/// </summary>
	public class CloudExportTests : IDisposable
	{
		static readonly string bin = Path.GetDirectoryName(typeof(CloudExportTests).Assembly.Location) + "/";
		// CmdPoolCloudExport reads the home directory once a process, so all tests share one; it holds a
		// space, as a user's home may.
		static readonly string home = Path.Combine(Path.GetTempPath(), "CloudExport Tests-" + Guid.NewGuid().ToString("N")) + "/";
		static readonly string temp = home + "WebExport/temp/";
		static readonly string dist = temp + "app/dist/";

		readonly CloudApiServer api = new CloudApiServer();
		readonly Host host;
		// The host's main window, the owner of the add-in's dialogs.
		readonly Form main = new Form();

		public CloudExportTests()
		{
			api.Start(8731);
			Directory.CreateDirectory(home);
			File.WriteAllText(home + "model.json", "{ \"groups\": [ { \"name\": \"Building\", \"type\": \"simple\", \"visible\": true, \"solids\": [ "
				+ "{ \"name\": \"Box\", \"vertices\": [[0,0,0],[1,0,0],[0,1,0]], \"faces\": [[0,1,2]] } ] } ] }");
			// data/Web/app: the Web Export's viewer template
			host = new Host(bin, home, bin + "data/", home + "model.json") { MainWindowHandle = main.Handle };
			host.Load(bin + "MelraLor.CloudExport.dll", "MelraLor.CloudExportAddIn");
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Close();
			host.Unload();
			api.Stop();
			main.Dispose();
			Directory.Delete(home, true);
		}

		/// <summary>
		/// Writes the files, each holding its name, into app/dist and runs Upload.
		/// </summary>
		ProgressBar[] Upload(params string[] files)
		{
			foreach (string file in files) {
				Directory.CreateDirectory(Path.GetDirectoryName(dist + file));
				File.WriteAllText(dist + file, file);
			}
			return Run(() => host.Type(".CADdyCloudExport.Upload"));
		}

		/// <summary>
		/// Starts and pumps the UI thread, running the host's queue, until the upload has shown its link or
		/// stopped, which it does before it deletes the temp folder; returns its file and total bar.
		/// </summary>
		ProgressBar[] Run(Action start)
		{
			// The host's UI thread, to which the upload's awaits return.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			start();
			ProgressBar[] bars = null;
			for (DateTime end = DateTime.Now.AddMinutes(3); DateTime.Now < end && OpenForm("DlgLink") == null && !host.Errors.Contains("Upload wurde gestoppt."); ) {
				Application.DoEvents();
				host.RunQueue();
				Thread.Sleep(5);
				bars = bars ?? OpenForm("DlgProgress")?.Controls.OfType<ProgressBar>().OrderBy(b => b.Top).ToArray();
			}
			Assert.False(Directory.Exists(temp));
			return bars;
		}

		/// <summary>
		/// The stored files by "site/path" or "model/path".
		/// </summary>
		Dictionary<string, CloudApiServer.StoredFile> Stored()
		{
			return api.Files.ToDictionary(f => f.Key.Split('/')[0] + "/" + f.Key.Split(new[] { '/' }, 3)[2], f => f.Value);
		}

		/// <summary>
		/// The Cloud Export's open dialog of that name (the Web Export has a DlgProgress too).
		/// </summary>
		static Form OpenForm(string name)
		{
			return Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.Name == name && f.GetType().Assembly == typeof(AwsUpload).Assembly);
		}

		[Fact]
		public void LoadAddsThePoolAndItsMessagesUnloadRemovesThePool()
		{
			ICADdyFrameManager frame = (ICADdyFrameManager)host.CoCADdy.FrameManager;
			ICADdyCommand[] commands = frame.RootCommandPool.CommandPools.Find("CADdyCloudExport").Commands.Cast<ICADdyCommand>().ToArray();
			Assert.Equal(new[] { "CADdyCloudExport.CloudExport", "CADdyCloudExport.Upload" }, commands.Select(c => c.FullName));
			Assert.Equal(tagCMDFLAG.CMD_INVISIBLE, commands[1].GetType().GetProperty("Flag", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(commands[1]));
			Assert.Subset(new HashSet<string>(File.ReadAllLines(home + "Messages/CADdyCloudExport.txt")), new HashSet<string> {
				"CADdyCloudExport.CloudExport=CADdyCloudExport.CloudExport", "CADdyCloudExport.Upload=CADdyCloudExport.Upload",
				"DlgProgress.Title=Upload", "DlgProgress.Label.labelTotal=Gesamt", "DlgLink.Label.labelLink=Das Modell ist unter diesem Link erreichbar:" });
			host.Unload();
			Assert.Null(frame.RootCommandPool.CommandPools.Find("CADdyCloudExport"));
		}

		[Fact]
		public void CloudExportExportsTheModelIntoTheTempFolderThenUploadsIt()
		{
			host.Load(bin + "MelraLor.WebExport.dll", "MelraLor.WebExportAddIn");
			Run(() => {
				host.Type(".CADdyCloudExport.CloudExport");
				// Export in the Web Export's dialog, which stays open (modeless) after the command.
				((Button)Application.OpenForms["DlgExport"].Controls.Find("buttonExport", true)[0]).PerformClick();
			});
			Assert.Empty(host.Errors);
			Assert.Equal("3D", host.View);
			Assert.Equal(".CADdyWebExport.ExportToWeb null null \"" + home + "WebExport\\temp\\\" .CADdyCloudExport.Upload", host.Executed[2]);
			Assert.Equal(".CADdyCloudExport.Upload", host.Executed.Last());
			Assert.Subset(new HashSet<string>(Stored().Keys), new HashSet<string> { "site/index.html", "site/model.json", "site/config.json" });
			Assert.Contains(Stored().Keys, k => k.StartsWith("model/") && k.EndsWith(".obj"));
		}

		[Fact]
		public void UploadShowsTheLinkThatServesTheRoom()
		{
			ProgressBar[] bars = Upload("index.html", "models/obj/1.obj");
			Assert.Empty(host.Errors);
			Assert.Equal(new[] { 100, 100, 2, 2 }, new[] { bars[0].Maximum, bars[0].Value, bars[1].Maximum, bars[1].Value });
			string url = OpenForm("DlgLink").Controls["textBoxLink"].Text;
			using (WebClient web = new WebClient()) {
				Assert.Equal("index.html", web.DownloadString(url));
				Assert.Equal("models/obj/1.obj", web.DownloadString(url + "models/obj/1.obj"));
			}
		}

		[Fact]
		public void UploadLeavesOutStartJsAndSendsModelFilesToTheModelStore()
		{
			byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 0xFF, 0x00 };
			Directory.CreateDirectory(dist);
			File.WriteAllBytes(dist + "logo.png", png);
			Upload("index.html", "start.js", "app.js", "config.json", "font.woff", "models/obj/7.obj");
			var files = Stored();
			Assert.Equal(new[] { "model/7.obj", "site/app.js", "site/config.json", "site/font.woff", "site/index.html", "site/logo.png" }, files.Keys.OrderBy(k => k));
			Assert.Equal(new[] { "text/html", "application/javascript", "application/json", "image/png", "application/octet-stream", "text/plain; charset=utf-8" },
				new[] { "site/index.html", "site/app.js", "site/config.json", "site/logo.png", "site/font.woff", "model/7.obj" }.Select(k => files[k].MimeType));
			// Image and octet-stream files go up as they are, the others as text.
			Assert.Equal(png, files["site/logo.png"].Data);
		}

		[Theory]
		[InlineData("down", "Fehler beim Senden der Anfrage: ")] // the API is down
		[InlineData("expired", "Fehler beim Hochladen der Datei")] // the storage refuses the PUT of the file: its presigned address has expired
		[InlineData("silent", "Fehler beim Senden der Anfrage für Datei")] // the API prepares the room but leaves the presign unanswered (HttpClient gives up after 100 s)
		public void FailedUploadShowsTheErrorThenStopsWithoutLink(string apiState, string error)
		{
			if (apiState != "expired")
				api.Stop();
			TcpListener silent = new TcpListener(IPAddress.Loopback, 8731);
			if (apiState == "silent") {
				silent.Start();
				new Thread(() => {
					try {
						while (true) {
							TcpClient client = silent.AcceptTcpClient();
							if (new StreamReader(client.GetStream()).ReadLine().StartsWith("GET")) { // the room's preparation
								byte[] link = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\nConnection: close\r\n\r\nlink");
								client.GetStream().Write(link, 0, link.Length);
								client.Close();
							}
						}
					} catch (Exception) { } // stopped
				}) { IsBackground = true }.Start();
			}
			api.Expiry = TimeSpan.Zero;
			try {
				Upload("index.html");
			} finally {
				silent.Stop();
			}
			Assert.StartsWith(error, host.Errors[0]);
			Assert.Equal("Upload wurde gestoppt.", host.Errors.Last());
			Assert.Null(OpenForm("DlgLink"));
			Assert.Empty(api.Files);
		}
	}
}
