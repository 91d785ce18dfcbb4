/*
 * Calls a licence portal's JSON-over-HTTP API for licence checks, floating-licence sessions, test
 * and full-version registration, server info and portal sessions. Each public method builds a
 * string dictionary of parameters and hands it to DoAndLogPutHttpRequest, which serialises it,
 * sends it with PUT, and logs the request, the reply and the cookies. The reply is deserialised
 * into a Json return type, its data block is copied into the out values, and its errorInfo is
 * stored through setLastErrorJsonInfo. The outcome of the latest call lives in the two public
 * static fields httpLastErrorCode and httpLastErrorMessage, which both the transport layer and the
 * reply handling write.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace TelroLix
{
	/// <summary>
	/// All state is static and every call overwrites the same last-error pair, so a caller should
	/// read httpLastErrorCode and httpLastErrorMessage right after the call they belong to.
	/// </summary>
	public class PortalLM
	{
		/// <summary>
		/// The code from the most recent call: ERR_NO_CONNECTION after a transport exception,
		/// otherwise the code from the reply's errorInfo, or ERR_OK when neither applies.
		/// </summary>
		public static ErrorCode httpLastErrorCode = ErrorCode.ERR_OK;
		/// <summary>
		/// Holds null or "" when there is no error, depending on which request path ran last, so
		/// callers test it with string.IsNullOrEmpty rather than comparing to either value.
		/// </summary>
		public static string httpLastErrorMessage;

		/// <summary>
		/// Sent as the User-Agent header on every request.
		/// </summary>
		private static string agentName = "WelreZo Licence Manager 2.0";
		private static string apiVersion = "2.0";
		/// <summary>
		/// Together with apiPwd this forms the Basic credentials added to each call's
		/// CredentialCache for the base uri.
		/// </summary>
		private static string apiUser = "licenceManager";
		private static string apiPwd = "<API_PASSWORD>";
		/// <summary>
		/// Static initialisers run in declaration order, so apiVersion is already set when getUri
		/// builds the default URL; if this field moved above apiVersion, the default would be built
		/// with an empty version segment.
		/// </summary>
		private static Uri uri = getUri();

		/// <summary>
		/// This resolves the portal base URL once per process. The "url" key in the [Portal]
		/// section of PelnoVio.ini, next to the executing assembly, overrides the built-in default.
		/// </summary>
		private static Uri getUri()
		{
			// During the static initialiser uri is still null, so the lookup runs exactly once and
			// later calls return the cached value.
			if (uri == null)
			{
				// Uses the location of the executing assembly, not the current working directory,
				// so the ini file is found wherever the process is started from.
				string iniFileName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "PelnoVio.ini");

				// The trailing slash matters because request URLs are built as uri.AbsoluteUri +
				// page; a configured url without one would glue the page name onto the last
				// segment, for example ".../APIinfo".
				string urlName = "https://portal.welrezo.example/LM/" + PortalLM.apiVersion + "/API/";
				urlName = IniFile.GetIniFileString(iniFileName, "Portal", "url", urlName);
				uri = new Uri(urlName);
			}
			return (uri);
		}

		/// <summary>
		/// Members take implicit values counting up from 0, so ERR_OK is 0 and is also
		/// default(ErrorCode). Reordering or inserting members changes every numeric value after
		/// that point.
		/// </summary>
		public enum ErrorCode
		{
			ERR_OK,
			ERR_NO_CONNECTION,
			ERR_PARAMETER_MISSING,
			ERR_NO_DATA_RETURNED,
			ERR_EXPECTING_DATA_IN_BODY,
			ERR_DB_NO_CONNECTION,
			ERR_DB_INSERT,
			ERR_DB_UPDATE,
			ERR_DB_DELETE,
			ERR_DB_KEY_NOT_FOUND,
			ERR_OWNER_NOT_FOUND,
			ERR_MODULE_NOT_FOUND,
			ERR_NO_LICENCE_FOUND,
			ERR_NO_LICENCE_LEFT,
			ERR_KEY_EXPIRED,
			ERR_WRONG_KEY
		}

		/// <summary>
		/// This follows the pattern shared by every public call. The out values are zeroed first,
		/// so they hold "" or 0 whenever the reply has no data block. A transport failure returns
		/// immediately. Otherwise, any errorInfo in the reply becomes the last error, and its code
		/// is returned.
		/// </summary>
		public static ErrorCode checkFullVersion(string application, string userName, string organisation, string serialNo, string licenceKey, out string moduleShortCut, out int maxLicences)
		{
			// A fresh credential cache and cookie container are made per call, so no cookies carry
			// over from one API call to the next.
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			// The dictionary keys become the JSON property names the portal reads, so they must
			// match the API exactly.
			Dictionary<string, string> para = new Dictionary<string, string>();
			para["application"] = application;
			para["userName"] = userName;
			para["organisation"] = organisation;
			para["serialNo"] = serialNo;
			para["licenceKey"] = licenceKey;
			moduleShortCut = "";
			maxLicences = 0;

			// Before sending, putHttpRequest resets the error state to ERR_OK and null, so an
			// error left by an earlier call cannot leak into this one.
			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "checkFullVersion", para);
			// A non-success HTTP status makes GetResponse throw, which putHttpRequest records as
			// ERR_NO_CONNECTION, so no error body from the server is parsed on this path.
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			// If Deserialize returns null, nothing below changes the error state, so the method
			// ends with ERR_OK and the zeroed out values.
			Json.GetModuleInfoReturn getModuleInfoReturn = Json.GetModuleInfoReturn.Deserialize(pageContent);
			if (getModuleInfoReturn != null) {
				// The debug text is built only at log level 4 or above, so nothing is concatenated
				// when it would not be written.
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getModuleInfoReturn.moduleInfoData != null) {
						debugInfo += "moduleInfoData.moduleShortCut = " + getModuleInfoReturn.moduleInfoData.moduleShortCut + "\n";
						debugInfo += "moduleInfoData.maxLicences    = " + getModuleInfoReturn.moduleInfoData.maxLicences + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getModuleInfoReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				// Data and errorInfo are handled independently: a reply carrying both fills the
				// out values and still returns the error code.
				if (getModuleInfoReturn.moduleInfoData != null) {
					moduleShortCut = getModuleInfoReturn.moduleInfoData.moduleShortCut;
					maxLicences = getModuleInfoReturn.moduleInfoData.maxLicences;
				}
				setLastErrorJsonInfo(getModuleInfoReturn.errorInfo);
			}
			// A message with code ERR_OK, such as an errorInfo carrying only text, is reported as
			// ERR_NO_CONNECTION. A non-OK code is returned even when its message is empty.
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Starts a floating-licence session for this computer. On success it returns counts, the
		/// module list and an access token that the refresh, login, logout and finalize calls take
		/// as their only session identifier.
		/// </summary>
		public static ErrorCode floatingInitializeApp(string application, string organisation, string serialNo, string licenceKey64, string computerName, string hardwareHash, out int freeLicences, out int maxLicences, out string moduleList, out string accessToken)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["application"] = application;
			para["organisation"] = organisation;
			para["serialNo"] = serialNo;
			para["licenceKey64"] = licenceKey64;
			para["computerName"] = computerName;
			para["hardwareHash"] = hardwareHash;
			freeLicences = 0;
			maxLicences = 0;
			moduleList = "";
			accessToken = "";

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "floatingInitializeApp", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetFloatingInfoReturn getFloatingInfoReturn = Json.GetFloatingInfoReturn.Deserialize(pageContent);
			if (getFloatingInfoReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getFloatingInfoReturn.floatingInfoData != null) {
						debugInfo += "floatingInfoData.freeLicences = " + getFloatingInfoReturn.floatingInfoData.freeLicences + "\n";
						debugInfo += "floatingInfoData.maxLicences  = " + getFloatingInfoReturn.floatingInfoData.maxLicences + "\n";
						debugInfo += "floatingInfoData.moduleList   = " + getFloatingInfoReturn.floatingInfoData.moduleList + "\n";
						// The access token is masked as "***" in the log, and an empty or null
						// token is logged as "", so the log shows whether one arrived without
						// revealing it.
						debugInfo += "floatingInfoData.accessToken  = " + (string.IsNullOrEmpty(getFloatingInfoReturn.floatingInfoData.accessToken) ? "" : "***") + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getFloatingInfoReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getFloatingInfoReturn.floatingInfoData != null) {
					freeLicences = getFloatingInfoReturn.floatingInfoData.freeLicences;
					maxLicences = getFloatingInfoReturn.floatingInfoData.maxLicences;
					moduleList = getFloatingInfoReturn.floatingInfoData.moduleList;
					accessToken = getFloatingInfoReturn.floatingInfoData.accessToken;				
				}
				setLastErrorJsonInfo(getFloatingInfoReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Sends only the access token and returns the current free and maximum licence counts for
		/// that session.
		/// </summary>
		public static ErrorCode floatingRefreshApp(string accessToken, out int freeLicences, out int maxLicences)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["accessToken"] = accessToken;
			freeLicences = 0;
			maxLicences = 0;

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "floatingRefreshApp", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetFloatingInfoReturn getFloatingInfoReturn = Json.GetFloatingInfoReturn.Deserialize(pageContent);
			if (getFloatingInfoReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getFloatingInfoReturn.floatingInfoData != null) {
						debugInfo += "floatingInfoData.freeLicences = " + getFloatingInfoReturn.floatingInfoData.freeLicences + "\n";
						debugInfo += "floatingInfoData.maxLicences  = " + getFloatingInfoReturn.floatingInfoData.maxLicences + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getFloatingInfoReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getFloatingInfoReturn.floatingInfoData != null) {
					freeLicences = getFloatingInfoReturn.floatingInfoData.freeLicences;
					maxLicences = getFloatingInfoReturn.floatingInfoData.maxLicences;				
				}
				setLastErrorJsonInfo(getFloatingInfoReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Claims the named module under the session's access token. freeLicences and maxLicences
		/// come from the reply.
		/// </summary>
		public static ErrorCode floatingLoginModule(string accessToken, string moduleShortCut, out int freeLicences, out int maxLicences)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["accessToken"] = accessToken;
			para["moduleShortCut"] = moduleShortCut;
			freeLicences = 0;
			maxLicences = 0;

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "floatingLoginModule", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetFloatingInfoReturn getFloatingInfoReturn = Json.GetFloatingInfoReturn.Deserialize(pageContent);
			if (getFloatingInfoReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getFloatingInfoReturn.floatingInfoData != null) {
						debugInfo += "floatingInfoData.freeLicences = " + getFloatingInfoReturn.floatingInfoData.freeLicences + "\n";
						debugInfo += "floatingInfoData.maxLicences  = " + getFloatingInfoReturn.floatingInfoData.maxLicences + "\n";
						// maxVersion appears only in the debug log and is not passed back to the
						// caller.
						debugInfo += "floatingInfoData.maxVersion   = " + getFloatingInfoReturn.floatingInfoData.maxVersion + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getFloatingInfoReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getFloatingInfoReturn.floatingInfoData != null) {
					freeLicences = getFloatingInfoReturn.floatingInfoData.freeLicences;
					maxLicences = getFloatingInfoReturn.floatingInfoData.maxLicences;				
				}
				setLastErrorJsonInfo(getFloatingInfoReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Releases the named module under the session. The request has the same shape as
		/// floatingLoginModule and differs only in the page name.
		/// </summary>
		public static ErrorCode floatingLogoutModule(string accessToken, string moduleShortCut, out int freeLicences, out int maxLicences)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["accessToken"] = accessToken;
			para["moduleShortCut"] = moduleShortCut;
			freeLicences = 0;
			maxLicences = 0;

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "floatingLogoutModule", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetFloatingInfoReturn getFloatingInfoReturn = Json.GetFloatingInfoReturn.Deserialize(pageContent);
			if (getFloatingInfoReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getFloatingInfoReturn.floatingInfoData != null) {
						debugInfo += "floatingInfoData.freeLicences = " + getFloatingInfoReturn.floatingInfoData.freeLicences + "\n";
						debugInfo += "floatingInfoData.maxLicences  = " + getFloatingInfoReturn.floatingInfoData.maxLicences + "\n";
						debugInfo += "floatingInfoData.maxVersion   = " + getFloatingInfoReturn.floatingInfoData.maxVersion + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getFloatingInfoReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getFloatingInfoReturn.floatingInfoData != null) {
					freeLicences = getFloatingInfoReturn.floatingInfoData.freeLicences;
					maxLicences = getFloatingInfoReturn.floatingInfoData.maxLicences;				
				}
				setLastErrorJsonInfo(getFloatingInfoReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Ends the session identified by the access token, returning the counts reported
		/// afterwards.
		/// </summary>
		public static ErrorCode floatingFinalizeApp(string accessToken, out int freeLicences, out int maxLicences)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["accessToken"] = accessToken;
			freeLicences = 0;
			maxLicences = 0;

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "floatingFinalizeApp", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetFloatingInfoReturn getFloatingInfoReturn = Json.GetFloatingInfoReturn.Deserialize(pageContent);
			if (getFloatingInfoReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getFloatingInfoReturn.floatingInfoData != null) {
						debugInfo += "floatingInfoData.freeLicences = " + getFloatingInfoReturn.floatingInfoData.freeLicences + "\n";
						debugInfo += "floatingInfoData.maxLicences  = " + getFloatingInfoReturn.floatingInfoData.maxLicences + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getFloatingInfoReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getFloatingInfoReturn.floatingInfoData != null) {
					freeLicences = getFloatingInfoReturn.floatingInfoData.freeLicences;
					maxLicences = getFloatingInfoReturn.floatingInfoData.maxLicences;				
				}
				setLastErrorJsonInfo(getFloatingInfoReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Registers a time-limited test version for the computer described by hardware and returns
		/// the end date and key from the reply.
		/// </summary>
		public static ErrorCode registerTestVersion(string application, HardwareInfo hardware, string eMailAddress, string userName, string organisation, out string date, out string key)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["application"] = application;
			para["eMailAddress"] = eMailAddress;
			para["userName"] = userName;
			para["organisation"] = organisation;
			// hardware must not be null, because its fields are read while the parameters are
			// built, before any request is sent.
			para["computerName"] = hardware.computerName;
			para["hardwareHash"] = hardware.hardwareHash;
			date = "";
			key = "";

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "registerTestVersion", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetApplicKeyReturn getApplicKeyReturn = Json.GetApplicKeyReturn.Deserialize(pageContent);
			if (getApplicKeyReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getApplicKeyReturn.registrationData != null) {
						debugInfo += "registrationData.endDate = " + getApplicKeyReturn.registrationData.endDate + "\n";
						debugInfo += "registrationData.key     = " + getApplicKeyReturn.registrationData.key + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getApplicKeyReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getApplicKeyReturn.registrationData != null) {
					date = getApplicKeyReturn.registrationData.endDate;
					key = getApplicKeyReturn.registrationData.key;				
				}
				setLastErrorJsonInfo(getApplicKeyReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Binds a full-version licence to this computer and returns the end date, the key and the
		/// remaining licence count.
		/// </summary>
		public static ErrorCode bindFullVersionToComputer(string application, HardwareInfo hardware, string eMailAddress, string userName, string organisation, string serialNo, string licenceKey64, string endDate, out string date, out string key, out int freeLicences)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["application"] = application;
			para["eMailAddress"] = eMailAddress;
			para["userName"] = userName;
			para["organisation"] = organisation;
			para["serialNo"] = serialNo;
			para["licenceKey64"] = licenceKey64;
			para["endDate"] = endDate;
			para["computerName"] = hardware.computerName;
			para["hardwareHash"] = hardware.hardwareHash;
			key = "";
			date = "";
			freeLicences = 0;

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "bindFullVersionToComputer", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetApplicKeyReturn getApplicKeyReturn = Json.GetApplicKeyReturn.Deserialize(pageContent);
			if (getApplicKeyReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getApplicKeyReturn.registrationData != null) {
						debugInfo += "registrationData.endDate = " + getApplicKeyReturn.registrationData.endDate + "\n";
						debugInfo += "registrationData.key     = " + getApplicKeyReturn.registrationData.key + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getApplicKeyReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getApplicKeyReturn.registrationData != null) {
					date = getApplicKeyReturn.registrationData.endDate;
					key = getApplicKeyReturn.registrationData.key;
					// count arrives as a string. int.Parse turns "3" into 3 but throws on null or
					// non-numeric text, and nothing in this method catches that.
					freeLicences = int.Parse(getApplicKeyReturn.registrationData.count);
				}
				setLastErrorJsonInfo(getApplicKeyReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Releases a full-version binding for this computer and returns serialNo, licenceKey64 and
		/// a free count taken from the reply.
		/// </summary>
		public static ErrorCode unbindFullVersionToComputer(string application, HardwareInfo hardware, string eMailAddress, string userName, string organisation, string serialNoAndDate, string regKey128, out string serialNo, out string licenceKey64, out int freeLicences)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["application"] = application;
			para["eMailAddress"] = eMailAddress;
			para["userName"] = userName;
			para["organisation"] = organisation;
			// The caller's serialNoAndDate value is sent under the key "serialNoEndDate".
			para["serialNoEndDate"] = serialNoAndDate;
			para["regKey128"] = regKey128;
			para["computerName"] = hardware.computerName;
			para["hardwareHash"] = hardware.hardwareHash;
			licenceKey64 = "";
			serialNo = "";
			freeLicences = 0;

			// The page name is "unbindFullVersionFromComputer", which does not match the method
			// name; the request goes to the page named here.
			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "unbindFullVersionFromComputer", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.GetApplicKeyReturn getApplicKeyReturn = Json.GetApplicKeyReturn.Deserialize(pageContent);
			if (getApplicKeyReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getApplicKeyReturn.registrationData != null) {
						debugInfo += "registrationData.key     = " + getApplicKeyReturn.registrationData.key + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getApplicKeyReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (getApplicKeyReturn.registrationData != null) {
					serialNo = getApplicKeyReturn.registrationData.endDate;
					licenceKey64 = getApplicKeyReturn.registrationData.key;
					freeLicences = int.Parse(getApplicKeyReturn.registrationData.count);
				}
				setLastErrorJsonInfo(getApplicKeyReturn.errorInfo);
			}
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}

		/// <summary>
		/// Queries server and API details. Unlike the other calls it returns httpLastErrorCode
		/// directly, so an errorInfo carrying only a message with code ERR_OK makes this method
		/// return ERR_OK, not ERR_NO_CONNECTION.
		/// </summary>
		public static ErrorCode info(string client, out string ipClient, out string ipServer, out string hostname, out string apiName, out string apiVersion)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["client"] = client;
			// The out parameter apiVersion shadows the static field of the same name inside this
			// method, so this assignment leaves the URL version untouched.
			ipClient = ipServer = hostname = apiName = apiVersion = "";

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "info", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			// This repeats the reset that putHttpRequest already did, leaving the state at ERR_OK
			// and null before the reply is read.
			httpLastErrorCode = ErrorCode.ERR_OK;
			httpLastErrorMessage = null;
			Json.InfoReturn infoReturn = Json.InfoReturn.Deserialize(pageContent);
			if (infoReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (infoReturn.infoData != null) {
						debugInfo += "infoData.ipClient   = " + infoReturn.infoData.ipClient + "\n";
						debugInfo += "infoData.ipServer   = " + infoReturn.infoData.ipServer + "\n";
						debugInfo += "infoData.hostname   = " + infoReturn.infoData.hostname + "\n";
						debugInfo += "infoData.apiName    = " + infoReturn.infoData.apiName + "\n";
						debugInfo += "infoData.apiVersion = " + infoReturn.infoData.apiVersion + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, infoReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				if (infoReturn.infoData != null) {
					ipClient = infoReturn.infoData.ipClient;
					ipServer = infoReturn.infoData.ipServer;
					hostname = infoReturn.infoData.hostname;
					apiName = infoReturn.infoData.apiName;
					apiVersion = infoReturn.infoData.apiVersion;				
				}
				setLastErrorJsonInfo(infoReturn.errorInfo);
			}

			return httpLastErrorCode;
		}

		/// <summary>
		/// A form-posting variant of the transport. The request uses POST with URL-encoded fields
		/// when postVars is given, and a plain GET when it is null.
		/// </summary>
		private static string postHttpRequest(Uri uri, CredentialCache credentialCache, CookieContainer myExternalServerCookies, string page, NameValueCollection postVars)
		{
			httpLastErrorCode = ErrorCode.ERR_OK;
			// This path resets the message to "", while putHttpRequest uses null; callers treat
			// both as "no error".
			httpLastErrorMessage = "";

			string data = null;
			try {
				// The SecurityProtocol setting is process-wide, so each request also changes the
				// TLS versions allowed for every other connection the process makes.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

				HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri.AbsoluteUri + page);
				httpRequest.UserAgent = agentName;
				httpRequest.CookieContainer = myExternalServerCookies;
				httpRequest.PreAuthenticate = true;
				httpRequest.Credentials = credentialCache;

				if (postVars != null) {
					httpRequest.Method = "POST";
					httpRequest.ContentType = "application/x-www-form-urlencoded";
					string postVarsU = "";
					foreach (string key in postVars.AllKeys) {
						if (postVarsU != "") postVarsU += "&";
						// Only values are escaped with Uri.EscapeDataString, so a space becomes
						// "%20"; keys are written as given.
						postVarsU += key + "=" + Uri.EscapeDataString(postVars[key]);
					}
					// ContentLength must be the UTF-8 byte count, not the string length: "ü" is 1
					// char but 2 bytes.
					byte[] postData = System.Text.Encoding.UTF8.GetBytes(postVarsU);
					httpRequest.ContentLength = postData.Length;
					using (Stream stream = httpRequest.GetRequestStream()) {
						stream.Write(postData, 0, postData.Length);
					}
				}

				WebResponse httpResponse = httpRequest.GetResponse();
				string headers = httpResponse.Headers.ToString();
				string responseURL = httpResponse.ResponseUri.ToString();
				string ContentType = httpResponse.ContentType;

				Stream dataStream = httpResponse.GetResponseStream();
				// The reply is decoded with Encoding.Default, the platform's default text
				// encoding, not with any charset the response declares.
				StreamReader reader = new StreamReader(dataStream, Encoding.Default);
				data = reader.ReadToEnd();
				dataStream.Close();
				httpResponse.Close();
			} catch (Exception exception) {
				setLastError(ErrorCode.ERR_NO_CONNECTION, exception.Message);
			}
			return data;
		}

		/// <summary>
		/// Sends body as JSON with PUT to the page under the base uri and returns the reply text,
		/// or null after recording an error.
		/// </summary>
		private static string putHttpRequest(Uri uri, CredentialCache credentialCache, CookieContainer myExternalServerCookies, string page, string body)
		{
			httpLastErrorCode = ErrorCode.ERR_OK;
			httpLastErrorMessage = null;

			string data = null;
			try {
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

				HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri.AbsoluteUri + page);
				httpRequest.UserAgent = agentName;
				httpRequest.CookieContainer = myExternalServerCookies;
				httpRequest.PreAuthenticate = true;
				httpRequest.Credentials = credentialCache;

				httpRequest.Method = "PUT";
				httpRequest.ContentType = "application/json";
				// As in the POST path, the length is counted in UTF-8 bytes, so JSON that contains
				// non-ASCII characters still gets a correct Content-Length.
				byte[] postData = System.Text.Encoding.UTF8.GetBytes(body);
				httpRequest.ContentLength = postData.Length;
				using (Stream stream = httpRequest.GetRequestStream()) {
					stream.Write(postData, 0, postData.Length);
				}

				// GetResponse throws for non-success statuses, so reaching the reading code below
				// implies a success status.
				WebResponse httpResponse = httpRequest.GetResponse();
				string headers = httpResponse.Headers.ToString();
				string responseURL = httpResponse.ResponseUri.ToString();
				string ContentType = httpResponse.ContentType;

				Stream dataStream = httpResponse.GetResponseStream();
				StreamReader reader = new StreamReader(dataStream, Encoding.Default);
				data = reader.ReadToEnd();
				dataStream.Close();
				httpResponse.Close();
			} catch (Exception exception) {
				setLastError(ErrorCode.ERR_NO_CONNECTION, exception.Message);
			}
			return data;
		}

		/// <summary>
		/// The single entry point all public calls use. It logs the target page and body at level
		/// 3, performs the PUT and returns the raw reply, or null when the transport failed.
		/// </summary>
		private static string DoAndLogPutHttpRequest(Uri uri, CredentialCache credentialCache, CookieContainer myExternalServerCookies, string page, Dictionary<string, string> para)
		{
			// The logged address adds a "/" between uri and page, so with the default base it
			// shows "API//info" even though the request itself goes to "API/info".
			LogFile.Write(3, "putHttpRequest: " + uri.ToString() + "/" + page + "\n", true);
			string body = Json.Serialize(para);
			// The body is logged in full at level 3, so every parameter value, including keys and
			// tokens passed in, reaches the log at that level.
			LogFile.Write(3, "body:\n" + body, true);
			string pageContent = putHttpRequest(uri, credentialCache, myExternalServerCookies, page, body);
			LogFile.Write(3, "pageContent:\n" + pageContent, true);
			// Runs even after a failed request. Since each call uses its own container, only
			// cookies set by this one reply are listed.
			LogCookies(myExternalServerCookies);
			return pageContent;
		}

		private static void LogCookies(CookieContainer cookies)
		{
			// Reads cookies for the static base uri, which is the same value every caller passes
			// in as the request uri.
			var responseCookies = cookies.GetCookies(uri);
			foreach (Cookie cookie in responseCookies) {
				var name = cookie.Name;
				// Cookie values are replaced by "***", or "" when empty, so only the names are
				// readable in the log.
				var value = string.IsNullOrEmpty(cookie.Value) ? "" : "***";
				LogFile.Write(3, "cook: " + name + ", " + value, true);
			}
		}

		/// <summary>
		/// Logs the error at level 4 before storing it, so the log records each change of the
		/// last-error state.
		/// </summary>
		private static void setLastError(ErrorCode errorCode, string errorMessage)
		{
			string debugInfo = "setLastError:";
			debugInfo += "\n  errorCode : '" + errorCode.ToString() + "'";
			debugInfo += "\n  message   : '" + errorMessage + "'";
			LogFile.Write(4, debugInfo, true);

			httpLastErrorCode = errorCode;
			httpLastErrorMessage = errorMessage;
		}

		/// <summary>
		/// A null errorInfo leaves the current state untouched; it does not reset it to OK.
		/// </summary>
		private static void setLastErrorJsonInfo(Json.ErrorInfo errorInfo)
		{
			if (errorInfo != null) {
				setLastError(errorInfo.errorCode, errorInfo.errorMessage);	
			}
		}

		/// <summary>
		/// Returns debugInfo unchanged when errorInfo is null, so callers fall back to "no data
		/// found" only when the reply had neither a data block nor errorInfo.
		/// </summary>
		private static string addJsonErrorInfo(string debugInfo, Json.ErrorInfo errorInfo)
		{
			if (errorInfo != null) {
				debugInfo += "errorInfo.errorCode      = " + errorInfo.errorCode + "\n";
				debugInfo += "errorInfo.errorMessage   = " + errorInfo.errorMessage + "\n";
			}
			return debugInfo;
		}

		/// <summary>
		/// Opens a portal session for the given application, serial number and computer and returns
		/// its session key.
		/// </summary>
		public static ErrorCode createPortalSession(string application, string serialNo, string computerName, string hardwareHash, out string sessionKey)
		{
			NetworkCredential netCred = new NetworkCredential(apiUser, apiPwd);
			CredentialCache credentialCache = new CredentialCache();
			credentialCache.Add(uri, "Basic", netCred);
			CookieContainer myExternalServerCookies = new CookieContainer();

			Dictionary<string, string> para = new Dictionary<string, string>();
			para["application"] = application;
			para["serialNo"] = serialNo;
			para["computerName"] = computerName;
			para["hardwareHash"] = hardwareHash;
			sessionKey = "";

			string pageContent = DoAndLogPutHttpRequest(uri, credentialCache, myExternalServerCookies, "createPortalSession", para);
			if (httpLastErrorCode != ErrorCode.ERR_OK) {
				return httpLastErrorCode;
			}

			Json.CreatePortalSessionReturn getPortalSessionReturn = Json.CreatePortalSessionReturn.Deserialize(pageContent);
			if (getPortalSessionReturn != null) {
				if (LogFile.getLogLevel() >= 4) {
					string debugInfo = "";
					if (getPortalSessionReturn.portalSession != null) {
						// The session key is masked in the log in the same way as the access
						// token.
						debugInfo += "portalSession.sessionKey = " + (string.IsNullOrEmpty(getPortalSessionReturn.portalSession.sessionKey) ? "" : "***") + "\n";
					}
					debugInfo = addJsonErrorInfo(debugInfo, getPortalSessionReturn.errorInfo);
					if (debugInfo == "") {
						debugInfo = "no data found";
					}
					LogFile.Write(4, debugInfo, true);
				}
				// Copies the key only when it is non-null, so sessionKey stays "" rather than null
				// when the reply has a session block without a key.
				if (getPortalSessionReturn.portalSession != null && getPortalSessionReturn.portalSession.sessionKey != null) {
					sessionKey = getPortalSessionReturn.portalSession.sessionKey;				
				}
				setLastErrorJsonInfo(getPortalSessionReturn.errorInfo);
			}
			// Uses the same decision as the other calls: a bare message with code ERR_OK is
			// reported as ERR_NO_CONNECTION.
			if (!string.IsNullOrEmpty(httpLastErrorMessage) || httpLastErrorCode != ErrorCode.ERR_OK) {
				if (httpLastErrorCode == ErrorCode.ERR_OK) return ErrorCode.ERR_NO_CONNECTION;
				return httpLastErrorCode;
			}

			return ErrorCode.ERR_OK;
		}
	}
}
