/*
 * Represents a custom attribute definition as a fixed value tied to one server connection. The
 * constructor stores the key, name, target type and connection id, and looks up the server once.
 * The client is looked up again from the connection id on every access. The Uid is built from the
 * connection id and the key.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.AnnotationManagement
{
   using System.Linq.Expressions;

   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.AnnotationManagement;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.AnnotationManagement;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Util10Ps;
   using EvteTo.VimAutomation.ViCore.Impl.Resources;

   public class CustomAttributeImpl : VersionedObjectImpl,
      CustomAttributeInterop, CustomAttribute
   {
      private readonly string _name;
      private readonly CustomAttributeTargetType? _targetType;
      private readonly string _connectionId;
      private readonly int _key;
      /// <summary>
      /// Looked up once in the constructor and never refreshed, so it keeps pointing at the server
      /// object found at construction.
      /// </summary>
      private VIServer _server;

      public string ServerId
      {
         get { return _connectionId; }
      }

      public VIServer Server
      {
         get { return _server; }
      }

      public int Key
      {
         get { return _key; }
      }

      public string Name
      {
         get { return _name; }
      }

      public CustomAttributeTargetType? TargetType
      {
         get { return _targetType; }
      }

      internal CustomAttributeImpl(int key, string name,
         CustomAttributeTargetType? targetType, VIAutomation client)
      {
         _key = key;
         _name = name;
         _targetType = targetType;
         _connectionId = client.ConnectionId;
         // Cache IViServer for performance reasons
         _server = ViCoreServiceFactory.ViCoreService.ClientManager.GetServerByConnectionId(client.ConnectionId);
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public string Uid
      {
         get
         {
            // For key 7 this appends an Annotation RDN with value "7" under the connection id, so
            // attributes with the same key on different connections get different Uids.
            return DistinguishedName.AppendRdn(_connectionId, "Annotation", _key.ToString());
         }
      }

      public override string ToString()
      {
         return Name;
      }
   }
}
