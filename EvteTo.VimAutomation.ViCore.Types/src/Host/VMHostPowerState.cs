/*
 * Four host power states: off, on, standby and unknown.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
	public enum VMHostPowerState
	{
		PoweredOff,
		PoweredOn,
		StandBy,
		Unknown,
	}
}
