using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Texts about server objects for messages.
   /// </summary>
   public static class GenericServerCallHelper
   {
      /// <summary>
      /// The kind and name of the object, e.g. "Folder 'Storage'".
      /// </summary>
      public static string GetViObjectFriendlyName(VIObjectInterop obj)
      {
         if (obj == null)
         {
            return string.Empty;
         }
         string kind = obj.GetType().Name;
         if (kind.EndsWith("Impl"))
         {
            kind = kind.Substring(0, kind.Length - "Impl".Length);
         }
         return string.Format("{0} '{1}'", kind, ((Sdk.Types.V1.NamedObject)obj).Name);
      }
   }
}
