using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Stands for an object known only by its Uid, so that the cmdlet dispatches it to the connection
   /// its Uid names.
   /// </summary>
   public class DispatchableUidWrapper : VersionedObjectImpl, VIObjectCoreInterop
   {
      private readonly string _uid;

      public DispatchableUidWrapper(string uid)
      {
         _uid = uid;
      }

      public string Uid
      {
         get { return _uid; }
      }

      public VIAutomation Client
      {
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(_uid)); }
      }

      public override string ToString()
      {
         return _uid;
      }
   }
}
