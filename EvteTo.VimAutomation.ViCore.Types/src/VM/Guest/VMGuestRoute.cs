using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest
{
	/// <summary>
	/// Represents a route configured into the guest operating system of a virtual machine.
	/// </summary>
	public interface VMGuestRoute : VIObjectCore
	{
		/// <summary>
		/// Gets the network destination address.
		/// </summary>
		string Destination { get; }

		/// <summary>
		/// Gets the network destination mask (in CIDR notation).
		/// </summary>
		string Netmask { get; }

		/// <summary>
		/// Gets the network gateway IP address.
		/// </summary>
		string Gateway { get; }

		/// <summary>
		/// Gets the network interface ID to apply the route (ex: 0, 1, ...).
		/// </summary>
		string Interface { get; }

		/// <summary>
		/// Gets the VM Id.
		/// </summary>
		string VMId { get; }

		/// <summary>
		/// Gets the VM object corresponding to the VMId.
		/// </summary>
		VirtualMachine VM { get; }

		/// <summary>
		/// Gets a value indicating whether the route is persistent (and will survive guest restarts).
		/// </summary>
		bool? Persistent { get; }
	}
}
