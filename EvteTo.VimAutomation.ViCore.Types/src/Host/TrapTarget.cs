/*
 * Trap target given by community string, host name and port.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
	public interface TrapTarget : VIObjectCore
	{
		string Community { get;}
		string HostName { get;}
		int Port { get;}
	}
}
