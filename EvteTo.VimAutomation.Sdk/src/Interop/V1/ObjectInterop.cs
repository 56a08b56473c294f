using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Interop side of every object: the cmdlet layer groups objects by the connection in their Uid.
   /// </summary>
   public interface VIObjectCoreInterop : VIObjectCore, VersionedObjectInterop
   {
   }

   public interface NamedObjectInterop : VIObjectCoreInterop, NamedObject
   {
   }

   public interface VIObjectInterop : NamedObjectInterop, VIObject
   {
   }

   /// <summary>
   /// Raw text returned by a server request.
   /// </summary>
   public interface StringWrapper
   {
      string String { get; }
   }
}
