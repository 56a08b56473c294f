/*
 * Read-only view of a pass-through device: vendor, name, VM and host ids, and a Nullable key that
 * can have no value.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface PassThroughDeviceImpl
      : Types.PassThroughDevice
   {
      string VendorName { get; }

      string Name { get; }

      string VMId { get; }

      string VMHostId { get; }

      Nullable<int> Key { get; }
   }
}
