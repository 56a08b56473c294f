using EvteTo.VimAutomation.Sdk.Interop;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Interop side of every object: the cmdlet layer groups objects by the connection in their Uid.
   /// </summary>
   public interface VIObjectCoreInterop : VersionedObjectInterop
   {
      string Uid { get; }
   }

   public interface NamedObjectInterop : VIObjectCoreInterop
   {
      string Name { get; }
   }

   public interface VIObjectInterop : NamedObjectInterop
   {
      string Id { get; }
   }

   /// <summary>
   /// Raw text returned by a server request.
   /// </summary>
   public interface StringWrapper
   {
      string String { get; }
   }
}
