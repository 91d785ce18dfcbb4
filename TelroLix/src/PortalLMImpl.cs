/*
 * Exposes the static PortalLM calls through the IPortalLM interface, so callers can hold an
 * IPortalLM value. Each method passes its arguments unchanged to the PortalLM method of the same
 * name and returns that ErrorCode as is. The class keeps no state, so the caller carries the
 * access token between calls. The using static directive lets ErrorCode appear unqualified.
 */
using static TelroLix.PortalLM;

namespace TelroLix
{
public class PortalLMImpl : TelroLix.IPortalLM
	{
	public ErrorCode floatingInitializeApp(string application, string organisation, string serialNo, string licenceKey64, string computerName, string hardwareHash, out int freeLicences, out int maxLicences, out string moduleList, out string accessToken)
		{
		// Out arguments are passed straight through, so the values PortalLM assigns reach the
		// caller whatever code it returns.
		return PortalLM.floatingInitializeApp(application, organisation, serialNo, licenceKey64, computerName, hardwareHash, out freeLicences, out maxLicences, out moduleList, out accessToken);
		}

	public ErrorCode floatingRefreshApp( string accessToken, out int freeLicences, out int maxLicences)
		{
		return PortalLM.floatingRefreshApp(accessToken, out freeLicences, out maxLicences);
		}

	public ErrorCode floatingLoginModule(string accessToken, string moduleShortCut, out int freeLicences, out int maxLicences)
		{
		return PortalLM.floatingLoginModule(accessToken, moduleShortCut, out freeLicences, out maxLicences);
		}

	public ErrorCode floatingLogoutModule(string accessToken, string moduleShortCut, out int freeLicences, out int maxLicences)
		{
		return PortalLM.floatingLogoutModule(accessToken, moduleShortCut, out freeLicences, out maxLicences);
		}
		
	/// <summary>
	/// PortalLM.ErrorCode here is the same type as the unqualified ErrorCode used in the methods
	/// above.
	/// </summary>
	public PortalLM.ErrorCode floatingFinalizeApp(string accessToken, out int freeLicences, out int maxLicences)
		{
		return PortalLM.floatingFinalizeApp(accessToken, out freeLicences, out maxLicences);
		}
	}
}
