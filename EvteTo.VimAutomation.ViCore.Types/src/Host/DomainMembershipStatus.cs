/*
 * Lists the domain membership states, including Unknown and OtherProblem.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
	public enum DomainMembershipStatus
	{
		ClientTrustBroken,
		InconsistentTrust,
		NoServers,
		Ok,
		OtherProblem,
		ServerTrustBroken,
		Unknown
	}
}
