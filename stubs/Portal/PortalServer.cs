// Stand-in for the licence portal (Licence Manager API 2.0) that TelroLix.PortalLM talks to.
// A licence server that always refuses: every page PortalLM calls (PUT <base>/<page>, a flat JSON
// object of string parameters) answers {"errorInfo":{"errorCode":<int>,"errorMessage":"..."}}.
// A request lacking one of the parameters its page takes (null or empty counts as missing) gets
// ERR_PARAMETER_MISSING; any other gets ERR_WRONG_KEY on the pages that check a key, else
// ERR_NO_LICENCE_FOUND. Each reply sets a session cookie, as PortalLM logs (masked) the cookies of
// a reply. With EmptyMessages (-emptyMessages) the refusal codes come without a message.
// Listens on 127.0.0.1 only.
//   Portal.exe [port] [-emptyMessages]     port 8642 unless given; Ctrl+C stops it
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace PortalStub
{
	public class PortalServer
	{
		// The numbers of PortalLM.ErrorCode.
		const int ERR_PARAMETER_MISSING = 2;
		const int ERR_NO_LICENCE_FOUND = 12;
		const int ERR_WRONG_KEY = 15;

		// The parameters each page takes: the keys PortalLM sends for it.
		static readonly Dictionary<string, string[]> pages = new Dictionary<string, string[]> {
			{ "floatingInitializeApp", new[] { "application", "organisation", "serialNo", "licenceKey64", "computerName", "hardwareHash" } },
			{ "floatingRefreshApp", new[] { "accessToken" } },
			{ "floatingLoginModule", new[] { "accessToken", "moduleShortCut" } },
			{ "floatingLogoutModule", new[] { "accessToken", "moduleShortCut" } },
			{ "floatingFinalizeApp", new[] { "accessToken" } },
			{ "checkFullVersion", new[] { "application", "userName", "organisation", "serialNo", "licenceKey" } },
			{ "info", new[] { "client" } },
			{ "createPortalSession", new[] { "application", "serialNo", "computerName", "hardwareHash" } },
			{ "registerTestVersion", new[] { "application", "eMailAddress", "userName", "organisation", "computerName", "hardwareHash" } },
			{ "bindFullVersionToComputer", new[] { "application", "eMailAddress", "userName", "organisation", "serialNo", "licenceKey64", "endDate", "computerName", "hardwareHash" } },
			{ "unbindFullVersionFromComputer", new[] { "application", "eMailAddress", "userName", "organisation", "serialNoEndDate", "regKey128", "computerName", "hardwareHash" } },
		};
		// A page that takes one of these checks a key, and refuses it.
		static readonly string[] keys = { "licenceKey", "licenceKey64", "regKey128" };

		public bool EmptyMessages;
		HttpListener listener;

		static void Main(string[] args)
		{
			PortalServer server = new PortalServer();
			int port = 8642;
			foreach (string arg in args) {
				if (arg == "-emptyMessages") server.EmptyMessages = true;
				else port = int.Parse(arg);
			}
			string prefix = "http://127.0.0.1:" + port + "/LM/2.0/API/";
			server.Start(prefix);
			Console.WriteLine("Portal stand-in refusing at " + prefix + (server.EmptyMessages ? " (empty messages)" : ""));
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Serves the pages under prefix, e.g. "http://127.0.0.1:8642/LM/2.0/API/", on a background thread.
		/// </summary>
		public void Start(string prefix)
		{
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			HttpListener l = listener;
			new Thread(() => {
				while (true) {
					HttpListenerContext context;
					try { context = l.GetContext(); } catch (Exception) { return; } // closed by Stop
					Answer(context);
				}
			}) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		void Answer(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			string page = request.Url.Segments[request.Url.Segments.Length - 1];
			string[] parameters;
			if (request.HttpMethod != "PUT" || !pages.TryGetValue(page, out parameters)) {
				response.StatusCode = 404;
				response.Close();
				return;
			}

			Dictionary<string, string> para = null;
			try {
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					para = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
			} catch (JsonException) {
			}
			string missing = Array.Find(parameters, p => para == null || !para.ContainsKey(p) || string.IsNullOrEmpty(para[p]));
			int code;
			string message;
			if (missing != null) {
				code = ERR_PARAMETER_MISSING;
				message = "parameter missing: " + missing;
			} else if (Array.Exists(parameters, p => Array.IndexOf(keys, p) >= 0)) {
				code = ERR_WRONG_KEY;
				message = "wrong key";
			} else {
				code = ERR_NO_LICENCE_FOUND;
				message = "no licence found";
			}

			string reply = JsonConvert.SerializeObject(new { errorInfo = new { errorCode = code, errorMessage = EmptyMessages ? "" : message } });
			byte[] data = Encoding.UTF8.GetBytes(reply);
			response.AppendCookie(new Cookie("session", Guid.NewGuid().ToString("N"), "/"));
			response.ContentType = "application/json";
			response.ContentLength64 = data.Length;
			response.OutputStream.Write(data, 0, data.Length);
			response.Close();
		}
	}
}
