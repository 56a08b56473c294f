/*
 * Base for cloud entities that keeps a uid and a connection id rather than a client reference. The
 * client is looked up through the shared client manager on each access. Identity rests only on the
 * uid: objects are equal when their uids match, and the hash comes from the same string.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1
{
   using System;

   using EvteTo.VimAutomation.Cloud.Interop.V1;
   using EvteTo.VimAutomation.Cloud.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;

   /// <summary>
   /// Base class for all Cloud entities.
   /// </summary>
   internal abstract class CIObjectCoreImpl : VersionedObjectImpl, CIObjectCoreInterop
   {
      protected string _uid;
      protected readonly string _connectionId;

      /// <summary>
      /// Leaves _uid null, so GetHashCode would throw until a subclass assigns it.
      /// </summary>
      protected CIObjectCoreImpl()
      {
      }

      protected CIObjectCoreImpl(CIClient client)
         : this(null, client)
      {
      }

      protected CIObjectCoreImpl(string uid, CIClient client)
      {
         _uid = uid;
         _connectionId = client.ConnectionId;
      }

      protected CIClientImpl CIClient
      {
         get
         {
            // The lookup runs on every read, and the cast assumes the registered client is a
            // CIClientImpl.
            var client = CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(_connectionId);
            return (CIClientImpl) client;
         }
      }

      CIClient CIObjectCoreInterop.Client
      {
         get
         {
            return CIServiceFactory.CICoreService.ClientManager.GetClientByConnectionId(_connectionId);
         }
      }

#region VIObjectCore

      string VIObjectCore.Uid
      {
         get
         {
            return Uid;
         }
      }

      virtual internal string Uid
      {
         get
         {
            return _uid;
         }
      }

      public override bool Equals(Object obj)
      {
         return (obj is VIObjectCore && Uid == ((VIObjectCore) obj).Uid);
      }

      public override int GetHashCode()
      {
         return Uid.GetHashCode();
      }
#endregion
   }
}
