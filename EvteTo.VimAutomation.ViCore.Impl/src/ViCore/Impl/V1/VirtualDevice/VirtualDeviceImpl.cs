/*
 * Wraps one virtual device of a parent managed object, built either from the device's
 * configuration or from just an id and a name. Its Id is the parent id plus the device key. Its
 * Uid is a distinguished name built by looking up the parent's type through the client's
 * managed-object service, so constructing an instance already queries that service. The parent
 * object itself is fetched lazily on first access to Parent and then cached.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   using System;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using VimClient = EvteTo.VimAutomation.ViCore.Impl.V1.VimClient;

   internal class VirtualDeviceImpl : VIObjectImpl, VirtualDeviceInterop
   {
      private readonly string _parentId;
      private readonly ConnectInfo _connectionState;
      private readonly int _key;
      private readonly int _controllerKey;
      private readonly int _unitNumber;
      private readonly EvteTo.Vim.VirtualDevice _vimConfig;
      private VIObject _parent;
      private readonly VIAutomation _client;
      private readonly string _uid;

      public string ParentId
      {
         get { return _parentId; }
      }

      public VIObject Parent
      {
         get
         {
            // Fetched by parent id on first access; if the lookup yields null, each later access
            // tries again.
            if (_parent == null)
            {
               InitializeParent();
            }

            return _parent;
         }
      }

      public override string Uid
      {
         get { return _uid; }
      }

      private void InitializeParent()
      {
         _parent = VimClient.MoService.GetMoById(_parentId);
      }

      public ConnectInfo ConnectionState
      {
         get { return _connectionState; }
      }

      internal int Key
      {
         get { return _key; }
      }

      internal int ControllerKey
      {
         get { return _controllerKey; }
      }

      internal int UnitNumber
      {
         get { return _unitNumber; }
      }

      internal EvteTo.Vim.VirtualDevice VimConfig
      {
         get { return _vimConfig; }
      }

      /// <summary>
      /// Needs a device with DeviceInfo, because its label is read for the base call before this
      /// body runs. A missing Connectable leaves ConnectionState null, and a missing controller key
      /// or unit number becomes 0. For parent "vm-12" and key 4000, the Id is "vm-12/4000".
      /// </summary>
      internal VirtualDeviceImpl(
         EvteTo.Vim.VirtualDevice device,
         string parentId,
         string distinguishedNameKey,
         VIAutomation client
         )
         : base(GetDeviceId(parentId, device.Key), device.DeviceInfo.Label, distinguishedNameKey, client)
      {
         _client = client;
         if (device.Connectable != null)
         {
            _connectionState = new ConnectInfoImpl(
               device.Connectable.AllowGuestControl,
               device.Connectable.Connected,
               device.Connectable.StartConnected
               );
         }
         _uid = GetDeviceUId(parentId, Convert.ToString(device.Key), distinguishedNameKey);
         _key = device.Key;
         _controllerKey = device.ControllerKey ?? 0;
         _unitNumber = device.UnitNumber ?? 0;
         _parentId = parentId;
         _vimConfig = device;
      }

      /// <summary>
      /// Used when no device configuration exists: the keys and unit number are 0, and
      /// ConnectionState and ExtensionData are null. The uid text serves twice, in the Id as
      /// parentId/uid and as the device part of the Uid.
      /// </summary>
      internal VirtualDeviceImpl(
         string uid,
         string name,
         string parentId,
         string distinguishedNameKey,
         VIAutomation client
         )
         : base(String.Concat(parentId, "/", uid), name, distinguishedNameKey, client)
      {
         _client = client;
         _key = 0;
         _controllerKey = 0;
         _unitNumber = 0;
         _connectionState = null;
         _parentId = parentId;
         _vimConfig = null;
         _uid = GetDeviceUId(parentId, uid, distinguishedNameKey);
      }

      internal static string GetDeviceId(string parentId, int deviceKey)
      {
         return parentId + "/" + Convert.ToString(deviceKey);
      }

      internal string GetDeviceUId(string parentId, string deviceKey, string distinguishedNameKey)
      {
         return GetDeviceUId(VimClient, parentId, deviceKey, distinguishedNameKey);
      }

      /// <summary>
      /// Builds the Uid in two steps. First the parent's type is resolved from its id to find its
      /// class's distinguished-name key, and that RDN is appended to the connection id. Then the
      /// device key is appended under the device's own key.
      /// </summary>
      internal static string GetDeviceUId(VimClient vimClient, string parentId, string deviceKey, string distinguishedNameKey)
      {
         var parentType = vimClient.MoService.GetTypeByMoRef(InteropHelper.ConvertToMoRef(parentId), true);
         var parentManagedClassInfo = MoServiceImpl.GetClassInfoForType(parentType);
         var parentUid = DistinguishedName.AppendRdn(vimClient.ConnectionId, parentManagedClassInfo.DistinguishedNameKey, parentId);
         return DistinguishedName.AppendRdn(parentUid, distinguishedNameKey, deviceKey);
      }

      public object ExtensionData
      {
         get { return _vimConfig; }
      }

      void ExtensionData.LockUpdates()
      {

      }

      void ExtensionData.UnlockUpdates()
      {
      }
   }
}
