/*
 * Common base for iSCSI adapter targets: it stores the address, port, type, authentication
 * settings, owning host and adapter data, and builds a distinguished-name Uid once in the
 * constructor. Derived send and static targets supply their raw API objects through the
 * extensionData argument. Name and ToString are formatted on each call from the stored fields, and
 * the two lock methods of the extension-data contract do no work.
 */
using System;

using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   using Sdk.Types.V1;

   public class IScsiHbaTargetImpl
      : VersionedObjectImpl, IScsiHbaTargetInterop
   {
      private readonly string _address;
      private readonly IScsiHbaAuthenticationProperties _authenticationProperties;
      private readonly VIAutomation _client;
      private readonly string _iScsiHbaKey;
      private readonly int? _port;
      private readonly IScsiHbaTargetType _type;
      private readonly string _uid;
      private readonly string _vmHostId;
      private readonly string _HostStorageSystemId;
      private readonly string _iScsiHbaDevice;
      private readonly string _iScsiHbaName;
      private readonly object _extensionData;

      /// <summary>
      /// client must not be null, since its ConnectionId is read here to root the Uid.
      /// </summary>
      internal IScsiHbaTargetImpl(string address, int? port, string iScsiHbaKey, IScsiHbaAuthenticationProperties authenticationProperties, IScsiHbaTargetType type, string hostId, string hostStorageSystemId, string iScsiHbaDevice, string iScsiHbaName, VIAutomation client, object extensionData)
      {
         _address = address;
         _iScsiHbaDevice = iScsiHbaDevice;
         _port = port;
         _iScsiHbaKey = iScsiHbaKey;
         _authenticationProperties = authenticationProperties;
         _type = type;
         _client = client;
         _vmHostId = hostId;
         _HostStorageSystemId = hostStorageSystemId;
         _iScsiHbaName = iScsiHbaName;

         _uid = DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", hostId);
         _uid = DistinguishedName.AppendRdn(_uid, "Hba", iScsiHbaKey);
         _uid = DistinguishedName.AppendRdn(_uid, "IScsiHbaTarget", address + ":" + port + ":" + type);

         _extensionData = extensionData;
      }

      /// <summary>
      /// Explicit interface members such as this one and Client are visible only through the
      /// interface type.
      /// </summary>
      string IScsiHbaTargetInterop.VmHostId
      {
         get { return _vmHostId; }
      }

      string IScsiHbaTargetInterop.HostStorageSystemId
      {
         get { return _HostStorageSystemId; }
      }

      public string Address
      {
         get { return _address; }
      }

      public int? Port
      {
         get { return _port; }
      }

      public string IScsiHbaKey
      {
         get { return _iScsiHbaKey; }
      }

      public IScsiHbaAuthenticationProperties AuthenticationProperties
      {
         get { return _authenticationProperties; }
      }

      public IScsiHbaTargetType Type
      {
         get { return _type; }
      }

      VIAutomation VIObjectCoreInterop.Client
      {
         get{ return _client; }
      }

      public string Uid
      {
         get{ return _uid; }
      }

      internal string IScsiHbaDevice
      {
         get { return _iScsiHbaDevice; }
      }

      public string Name
      {
         get { return String.Format("{0}:{1}", _address, _port); }
      }

      public string IScsiHbaName
      {
         get { return _iScsiHbaName; }
      }

      public object ExtensionData
      {
         get { return _extensionData; }
      }

      void ExtensionData.LockUpdates()
      {
         // do nothing, but implement to satifsy IExtensionData
      }

      void ExtensionData.UnlockUpdates()
      {
         // do nothing, but implement to satifsy IExtensionData
      }

      public override string ToString()
      {
         return String.Format("{0}-{1}:{2}", Type, Address, Port);
      }
   }
}
