/*
 * Calls the floating licence methods of one PortalLMImpl in a fixed order (initialize the app, log
 * the module in, refresh, log it out, finalize) and prints each call's result.
 */
using System;

namespace TelroLix.Example
{
	/// <summary>
	/// Runs the floating licence sequence against the portal that PelnoVio.ini names and prints each
	/// ErrorCode with the counts.
	///   TelroLix.Example.exe [logLevel]     LogFile level 0..4, log beside the exe
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			if (args.Length > 0) {
				// A non-numeric argument makes int.Parse throw, so the program stops before any
				// portal call.
				LogFile.setLogLevel(int.Parse(args[0]));
			}
			IPortalLM portal = new PortalLMImpl();
			string module = "WebExport";
			int freeLicences, maxLicences;
			string moduleList, accessToken;
			PortalLM.ErrorCode code;

			// The accessToken returned here goes into every later call; no ErrorCode is checked,
			// so the sequence runs on after a failure.
			code = portal.floatingInitializeApp("TelroLix.Example", "Example Organisation", "SERIAL-0001", "<LICENCE_KEY64>", Environment.MachineName, "<HARDWARE_HASH>", out freeLicences, out maxLicences, out moduleList, out accessToken);
			Print("floatingInitializeApp", code, freeLicences, maxLicences);
			code = portal.floatingLoginModule(accessToken, module, out freeLicences, out maxLicences);
			Print("floatingLoginModule", code, freeLicences, maxLicences);
			code = portal.floatingRefreshApp(accessToken, out freeLicences, out maxLicences);
			Print("floatingRefreshApp", code, freeLicences, maxLicences);
			code = portal.floatingLogoutModule(accessToken, module, out freeLicences, out maxLicences);
			Print("floatingLogoutModule", code, freeLicences, maxLicences);
			code = portal.floatingFinalizeApp(accessToken, out freeLicences, out maxLicences);
			Print("floatingFinalizeApp", code, freeLicences, maxLicences);
		}

		static void Print(string call, PortalLM.ErrorCode code, int freeLicences, int maxLicences)
		{
			// Call name and code are left-aligned in 22-character columns, so the rows line up.
			Console.WriteLine("{0,-22} {1,-22} free {2} max {3}", call, code, freeLicences, maxLicences);
		}
	}
}
