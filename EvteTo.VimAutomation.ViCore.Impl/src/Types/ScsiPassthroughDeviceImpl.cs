/*
 * Joins ScsiPassthroughDevice with Client20.PassThroughDeviceImpl and redeclares controller key,
 * unit number and class.
 */
namespace EvteTo.VimAutomation.Types
{
   public interface ScsiPassthroughDeviceImpl : ScsiPassthroughDevice,
                                                Client20.PassThroughDeviceImpl
   {
      int ControllerKey { get; }
      string Class { get; }
      int UnitNumber { get; }
   }
}
