namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Reference to a virtual machine object on a managed server (an entry of VmObjectRefsList).
   /// </summary>
   public class VmObjectRef : VimObjectRef
   {
      internal VmObjectRef(EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
      }

      public VmObjectRef()
      {
      }
   }
}
