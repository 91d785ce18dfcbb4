using System;
using System.IO;
using System.Net;
using PortalStub;
using Xunit;
using static TelroLix.PortalLM;

namespace TelroLix.Tests
{
	/// <summary>
	/// PortalLM against the portal stand-in, at the address of the PelnoVio.ini that the build
	/// writes beside TelroLix.dll in this output.
	/// </summary>
	public class PortalLMTests : IDisposable
	{
		/// <summary>
		/// One server for each test instance; the constructor starts it and Dispose stops it.
		/// </summary>
		readonly PortalServer portal = new PortalServer();

		public PortalLMTests()
		{
			// This is the address that AddressComesFromIniElseBuiltInDefault expects to find in
			// the log when PelnoVio.ini is present.
			portal.Start("http://127.0.0.1:8643/LM/2.0/API/");
		}

		public void Dispose()
		{
			portal.Stop();
			// Level 0 keeps later tests from writing to a log file left over from a test that
			// raised the level to 3.
			LogFile.setLogLevel(0);
		}

		[Fact]
		public void FloatingSessionIsRefused()
		{
			IPortalLM lm = new PortalLMImpl();
			int free, max;
			string moduleList, token;
			Assert.Equal(ErrorCode.ERR_WRONG_KEY, lm.floatingInitializeApp("app", "org", "serial", "key64", "pc", "hash", out free, out max, out moduleList, out token));
			// On a refusal the counts come back as 0 and the strings as empty rather than null, so
			// the token passed on below is "".
			Assert.Equal(new object[] { 0, 0, "", "" }, new object[] { free, max, moduleList, token });
			// No token was handed out, so the portal refuses the rest of the session for lack of one.
			Assert.Equal(ErrorCode.ERR_PARAMETER_MISSING, lm.floatingLoginModule(token, "module", out free, out max));
			// Each call fails on the empty token with ERR_PARAMETER_MISSING, not with the refusal
			// code of the first call.
			Assert.Equal(ErrorCode.ERR_PARAMETER_MISSING, lm.floatingRefreshApp(token, out free, out max));
			Assert.Equal(ErrorCode.ERR_PARAMETER_MISSING, lm.floatingLogoutModule(token, "module", out free, out max));
			Assert.Equal(ErrorCode.ERR_PARAMETER_MISSING, lm.floatingFinalizeApp(token, out free, out max));
			Assert.Equal(new[] { 0, 0 }, new[] { free, max });
		}

		[Fact]
		public void FullVersionInfoAndPortalSessionAreRefused()
		{
			string moduleShortCut, ipClient, ipServer, hostname, apiName, apiVersion, sessionKey;
			int max;
			Assert.Equal(ErrorCode.ERR_WRONG_KEY, checkFullVersion("app", "user", "org", "serial", "key", out moduleShortCut, out max));
			Assert.Equal(ErrorCode.ERR_NO_LICENCE_FOUND, info("client", out ipClient, out ipServer, out hostname, out apiName, out apiVersion));
			Assert.Equal(ErrorCode.ERR_NO_LICENCE_FOUND, createPortalSession("app", "serial", "pc", "hash", out sessionKey));
			// httpLastErrorMessage holds the text of the most recent refusal, here the one from
			// createPortalSession.
			Assert.Equal("no licence found", httpLastErrorMessage);
			Assert.Equal(new object[] { "", 0, "", "", "", "", "", "" }, new object[] { moduleShortCut, max, ipClient, ipServer, hostname, apiName, apiVersion, sessionKey });
		}

		[Fact]
		public void RefusalWithEmptyMessageIsNotOk()
		{
			portal.EmptyMessages = true;
			string moduleShortCut, moduleList, token, ipClient, ipServer, hostname, apiName, apiVersion, sessionKey;
			int free, max;
			Assert.Equal(ErrorCode.ERR_WRONG_KEY, checkFullVersion("app", "user", "org", "serial", "key", out moduleShortCut, out max));
			Assert.Equal(ErrorCode.ERR_WRONG_KEY, floatingInitializeApp("app", "org", "serial", "key64", "pc", "hash", out free, out max, out moduleList, out token));
			Assert.Equal(ErrorCode.ERR_PARAMETER_MISSING, floatingRefreshApp("", out free, out max));
			Assert.Equal(ErrorCode.ERR_NO_LICENCE_FOUND, createPortalSession("app", "serial", "pc", "hash", out sessionKey));
			Assert.Equal(ErrorCode.ERR_NO_LICENCE_FOUND, info("client", out ipClient, out ipServer, out hostname, out apiName, out apiVersion));
			// The empty text of the last refusal replaces any earlier message.
			Assert.Equal("", httpLastErrorMessage);
		}

		[Fact]
		public void UnreachablePortalIsNoConnectionWithTransportError()
		{
			portal.Stop();
			string moduleShortCut, ipClient, ipServer, hostname, apiName, apiVersion, sessionKey;
			int max;
			// With nothing listening, every call gives ERR_NO_CONNECTION, and the transport error
			// text lands in httpLastErrorMessage.
			Assert.Equal(ErrorCode.ERR_NO_CONNECTION, checkFullVersion("app", "user", "org", "serial", "key", out moduleShortCut, out max));
			Assert.Equal(ErrorCode.ERR_NO_CONNECTION, info("client", out ipClient, out ipServer, out hostname, out apiName, out apiVersion));
			Assert.Equal(ErrorCode.ERR_NO_CONNECTION, createPortalSession("app", "serial", "pc", "hash", out sessionKey));
			Assert.False(string.IsNullOrEmpty(httpLastErrorMessage));
			// Started again so that Dispose finds the portal running, as it does after the other
			// tests.
			portal.Start("http://127.0.0.1:8643/LM/2.0/API/");
		}

		[Fact]
		public void LogKeepsToItsLevelAndNameAndMasksCookies()
		{
			// A fresh name for each run, so the File.Exists check below cannot see a file from an
			// earlier run.
			string log = Path.Combine(Path.GetTempPath(), "TelroLixTest" + Guid.NewGuid().ToString("N") + ".log");
			string ipClient, ipServer, hostname, apiName, apiVersion;
			LogFile.setLogFileName(log);
			LogFile.setLogLevel(2);
			info("client", out ipClient, out ipServer, out hostname, out apiName, out apiVersion);
			// At level 2 info writes nothing, so the file is not even created.
			Assert.False(File.Exists(log));
			LogFile.setLogLevel(3);
			info("client", out ipClient, out ipServer, out hostname, out apiName, out apiVersion);
			string text = File.ReadAllText(log);
			File.Delete(log);
			Assert.Contains("putHttpRequest: http://127.0.0.1:8643/LM/2.0/API/", text);
			// The cookie's value is written as *** while its name stays readable.
			Assert.Contains("cook: session, ***", text);
			Assert.DoesNotContain("setLastError:", text); // level 4
		}

		[Fact]
		public void AddressComesFromIniElseBuiltInDefault()
		{
			// PortalLM reads its address once per process, so the case without PelnoVio.ini runs in
			// an AppDomain whose base is a copy of this output folder without it.
			string dir = Path.GetDirectoryName(typeof(PortalLM).Assembly.Location);
			// The copy leaves out only PelnoVio.ini, so the assemblies load the same way as in the
			// test's own folder.
			string noIni = Path.Combine(Path.GetTempPath(), "TelroLixNoIni" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(noIni);
			foreach (string file in Directory.GetFiles(dir)) {
				if (Path.GetFileName(file) != "PelnoVio.ini") File.Copy(file, Path.Combine(noIni, Path.GetFileName(file)));
			}
			// A separate AppDomain loads TelroLix again from the copy, so PortalLM reads its
			// address there without the ini.
			AppDomain domain = AppDomain.CreateDomain("noIni", null, new AppDomainSetup { ApplicationBase = noIni });
			try {
				// AddressProbe is a MarshalByRefObject, so LogOfInfo runs inside the other domain
				// and only the log text comes back.
				AddressProbe probe = (AddressProbe)domain.CreateInstanceAndUnwrap(typeof(AddressProbe).Assembly.FullName, typeof(AddressProbe).FullName);
				Assert.Contains("putHttpRequest: https://portal.welrezo.example/LM/2.0/API/", probe.LogOfInfo(Path.Combine(noIni, "noIni.log")));
			} finally {
				AppDomain.Unload(domain);
				Directory.Delete(noIni, true);
			}
			// Created here, the probe runs in the test's own domain, where the ini gives the
			// loopback address.
			Assert.Contains("putHttpRequest: http://127.0.0.1:8643/LM/2.0/API/", new AddressProbe().LogOfInfo(Path.Combine(dir, "ini.log")));
		}
	}

	/// <summary>
	/// Calls info with a level 3 log and returns the log. Requests go to a proxy at a closed
	/// loopback port, so the built-in production address is never contacted.
	/// </summary>
	public class AddressProbe : MarshalByRefObject
	{
		public string LogOfInfo(string log)
		{
			string ipClient, ipServer, hostname, apiName, apiVersion;
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			// The closed proxy port makes the request fail but still logs the address first.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1/");
			LogFile.setLogFileName(log);
			LogFile.setLogLevel(3);
			PortalLM.info("client", out ipClient, out ipServer, out hostname, out apiName, out apiVersion);
			// The level goes back to 0 before the file is read, so nothing else gets appended to
			// it.
			LogFile.setLogLevel(0);
			WebRequest.DefaultWebProxy = proxy;
			string text = File.ReadAllText(log);
			File.Delete(log);
			return text;
		}
	}
}
