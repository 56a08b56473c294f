/*
 * Port on a port group: key, array of MAC strings and type string.
 */
using System;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
	public interface PortGroupPort
	{
		string Key { get;}
		string[] Mac { get;}
		string Type { get;}
	}
}
