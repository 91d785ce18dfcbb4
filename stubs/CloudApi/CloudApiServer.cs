// Stand-in for the cloud upload API that MelraLor.AwsUpload (Cloud Export add-in) talks to: the API
// under <base> that prepares a room and presigns upload addresses, the storage behind those addresses
// (a site store and a model store per room) and the public link that serves a room.
//   GET <base>export?room=R                                prepares room R, answers its link (text)
//   PUT <base>files/R/<path>?mimeType=M[&bucketType=site]  answers, as a JSON string, a presigned address
//                                                         for <path> in R's site store (bucketType=site)
//                                                         or else in its model store
//   PUT <presigned address>                                stores the body there, once; refused (403) when
//                                                         the address is Expiry old
//   GET <link><path>                                       the room's site file; <link>models/obj/<name>
//                                                         its model file; <link> alone is index.html
// Calls under <base> need the RendaZo-ApiKey header (403 without); files of a room not prepared: 404.
// Listens on 127.0.0.1 only; <base> is http://127.0.0.1:<port>/prod/, what CloudExport.ini names.
//   CloudApi.exe [port]     port 8731 unless given; Ctrl+C stops it
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CloudApiStub
{
	public class CloudApiServer
	{
		public class StoredFile
		{
			public byte[] Data;
			public string MimeType;
		}

		class Presigned
		{
			public string Key;
			public string MimeType;
			public DateTime Issued;
		}

		/// <summary>
		/// The stored files by "site/R/path" or "model/R/path".
		/// </summary>
		public readonly Dictionary<string, StoredFile> Files = new Dictionary<string, StoredFile>();
		public TimeSpan Expiry = TimeSpan.FromMinutes(15);
		readonly HashSet<string> rooms = new HashSet<string>();
		readonly Dictionary<string, Presigned> presigned = new Dictionary<string, Presigned>();
		HttpListener listener;
		string root;

		static void Main(string[] args)
		{
			CloudApiServer server = new CloudApiServer();
			server.Start(args.Length > 0 ? int.Parse(args[0]) : 8731);
			Console.WriteLine("Cloud API stand-in at " + server.BaseUrl);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// The API's base address, e.g. "http://127.0.0.1:8731/prod/".
		/// </summary>
		public string BaseUrl { get { return root + "prod/"; } }

		/// <summary>
		/// Serves http://127.0.0.1:port/ on a background thread.
		/// </summary>
		public void Start(int port)
		{
			root = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(root);
			listener.Start();
			HttpListener l = listener;
			new Thread(() => {
				while (true) {
					HttpListenerContext context;
					try { context = l.GetContext(); } catch (Exception) { return; } // closed by Stop
					try { Answer(context); } catch (ObjectDisposedException) { } // Mono answered it already (411 for a PUT without length)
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
			// e.g. "prod/files/R/models/obj/a.obj" -> "prod", "files", "R/models/obj/a.obj"; a doubled slash
			// counts as one, as web servers merge them (under Mono AwsUpload's relative paths start with one)
			string[] parts = Uri.UnescapeDataString(request.Url.AbsolutePath).Replace("//", "/").TrimStart('/').Split(new[] { '/' }, 3);
			Array.Resize(ref parts, 3); // missing segments are null
			string[] roomAndPath = (parts[2] ?? "").Split(new[] { '/' }, 2);
			string method = request.HttpMethod;
			string reply = null;
			StoredFile file = null;
			Presigned address;
			response.StatusCode = 404;

			if (parts[0] == "prod" && request.Headers["RendaZo-ApiKey"] == null) {
				response.StatusCode = 403;
			} else if (method == "GET" && parts[0] == "prod" && parts[1] == "export" && request.QueryString["room"] != null) {
				rooms.Add(request.QueryString["room"]);
				reply = root + "rooms/" + request.QueryString["room"] + "/";
			} else if (method == "PUT" && parts[0] == "prod" && parts[1] == "files" && roomAndPath.Length == 2 && rooms.Contains(roomAndPath[0])) {
				string token = Guid.NewGuid().ToString("N");
				string store = request.QueryString["bucketType"] == "site" ? "site/" : "model/";
				presigned[token] = new Presigned { Key = store + parts[2], MimeType = request.QueryString["mimeType"], Issued = DateTime.Now };
				reply = "\"" + root + "presigned/" + token + "\"";
			} else if (method == "PUT" && parts[0] == "presigned" && presigned.TryGetValue(parts[1] ?? "", out address)) {
				presigned.Remove(parts[1]);
				if (DateTime.Now - address.Issued >= Expiry) {
					response.StatusCode = 403;
				} else {
					MemoryStream body = new MemoryStream();
					request.InputStream.CopyTo(body);
					Files[address.Key] = new StoredFile { Data = body.ToArray(), MimeType = address.MimeType ?? request.ContentType };
					response.StatusCode = 200;
				}
			} else if (method == "GET" && parts[0] == "rooms" && parts[2] != null) {
				// e.g. "rooms/R/models/obj/a.obj" -> "rooms", "R", "models/obj/a.obj"
				string path = parts[2] == "" ? "index.html" : parts[2];
				string key = path.StartsWith("models/obj/") ? "model/" + parts[1] + "/" + path.Substring(11) : "site/" + parts[1] + "/" + path;
				Files.TryGetValue(key, out file);
			}

			byte[] data = file != null ? file.Data : reply != null ? Encoding.UTF8.GetBytes(reply) : new byte[0];
			if (file != null || reply != null) {
				response.StatusCode = 200;
				response.ContentType = file != null ? file.MimeType ?? "application/octet-stream" : "text/plain";
			}
			response.ContentLength64 = data.Length;
			response.OutputStream.Write(data, 0, data.Length);
			response.Close();
		}
	}
}
