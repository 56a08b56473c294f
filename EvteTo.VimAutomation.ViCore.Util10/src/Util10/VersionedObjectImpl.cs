using System;
using EvteTo.VimAutomation.Sdk.Interop;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Base of the ViCore objects that are their own interop and types versions: converting is a cast.
   /// </summary>
   public abstract class VersionedObjectImpl : VersionedObjectInterop
   {
      public T ConvertToVersion<T>()
      {
         return (T)(object)this;
      }

      public bool IsConvertableTo(Type toType)
      {
         return toType.IsInstanceOfType(this);
      }
   }
}
