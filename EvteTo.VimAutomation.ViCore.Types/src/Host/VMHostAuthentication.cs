/*
 * Host authentication state: the host, its domain, trusted domains and a nullable domain
 * membership status.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
	public interface VMHostAuthentication : VIObject, ExtensionData
	{
		VMHost VMHost { get;}
		string Domain { get;}
		string[] TrustedDomains { get;}
		DomainMembershipStatus? DomainMembershipStatus { get;}
	}
}
