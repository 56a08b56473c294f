/*
 * Gives SCSI LUNs and LUN paths interop interfaces with extension data. The LUN is a core object
 * and the path is a named object.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi
{
   public interface ScsiLunInterop : ScsiLun, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface ScsiLunPathInterop : ScsiLunPath, ExtensionData, NamedObjectInterop
   {
   }
}
