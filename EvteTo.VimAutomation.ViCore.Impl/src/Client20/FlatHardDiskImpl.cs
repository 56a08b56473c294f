/*
 * Hard disk view that adds one member to HardDiskImpl: the storage format of the flat disk.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface FlatHardDiskImpl
      : Types.FlatHardDisk, HardDiskImpl
   {
      VirtualDiskStorageFormat StorageFormat { get; }
   }
}
