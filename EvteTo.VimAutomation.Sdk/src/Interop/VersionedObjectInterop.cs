using System;

namespace EvteTo.VimAutomation.Sdk.Interop
{
   /// <summary>
   /// An object that can be viewed as another (interop or types) version of itself.
   /// </summary>
   public interface VersionedObjectInterop
   {
      T ConvertToVersion<T>();

      bool IsConvertableTo(Type toType);
   }
}
