/*
 * Converts by casting the object itself, and it is convertible only to types it is already an
 * instance of.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using EvteTo.VimAutomation.Sdk.Interop;

   public abstract class VersionedObjectImpl : VersionedObjectInterop
   {
      public T ConvertToVersion<T>()
      {
         return (T) (object) this;
      }

      public bool IsConvertableTo(System.Type toType)
      {
         return toType.IsInstanceOfType(this);
      }
   }
}
