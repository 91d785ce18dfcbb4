 

/*
 * Declares five floating-licence operations that each return a PortalLM.ErrorCode and report free
 * and maximum licence counts through out parameters. Only floatingInitializeApp hands back an
 * access token, and the other four take one as input, so a caller gets it there before calling
 * them.
 */
namespace TelroLix
{
public interface IPortalLM
	{
	PortalLM.ErrorCode floatingInitializeApp(string application, string organisation, string serialNo, string licenceKey64, string computerName, string hardwareHash, out int freeLicences, out int maxLicences, out string moduleList, out string accessToken);
	PortalLM.ErrorCode floatingRefreshApp(string accessToken, out int freeLicences, out int maxLicences);
	PortalLM.ErrorCode floatingLoginModule(string accessToken, string moduleShortCut, out int freeLicences, out int maxLicences);
	/// <summary>
	/// Matches floatingLoginModule parameter for parameter and differs only in name.
	/// </summary>
	PortalLM.ErrorCode  floatingLogoutModule(string accessToken, string moduleShortCut, out int freeLicences, out int maxLicences);
	PortalLM.ErrorCode floatingFinalizeApp(string accessToken, out int freeLicences, out int maxLicences);
	}
}
