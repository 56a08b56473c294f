/*
 * Records the result of checking one host against one host profile at one check time. The
 * constructor stores the host and profile ids together with their uids. It turns each incompliance
 * detail pair into a VMHostProfileIncomplianceElementImpl placed under this object's uid, and
 * keeps the compliance result as fixed extension data. The VMHost and VMHostProfile objects are
 * fetched from the server only when first read, and are then cached.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile
{
   public class VMHostProfileIncomplianceImpl : EvteTo.VimAutomation.ViCore.Util10.VersionedObjectImpl, VMHostProfileIncomplianceInterop, ExtensionData
   {
      public string VMHostId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmHostId; }
      }

      public VMHost VMHost
      {
         get
         {
            // Cached after the first lookup. ToString also reads this property, so formatting an
            // instance can cause a server call.
            if (_vmHost == null)
            {
               InitializeHost();
            }

            return _vmHost;
         }
      }

      private void InitializeHost()
      {
         // Asks the inventory service for exactly one host by id and keeps the first result.
         _vmHost = _client.InventoryService.GetVMHost(new List<String>(new string[] {_vmHostId}), null, null, true, null, null, null, null, null)[0];
      }

      public string VMHostUid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmHostUid; }
      }

      public string VMHostProfileId
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmHostProfileId; }
      }

      public VMHostProfile VMHostProfile
      {
         get
         {
            if (_vmHostProfile == null)
            {
               InitializeVMHostProfile();
            }

            return _vmHostProfile;
         }
      }

      private void InitializeVMHostProfile()
      {
         // Queries the system management service with the single profile id in the id position,
         // gathers the results into an array and keeps the first.
         _vmHostProfile = 
            _client.SystemManagementService.GetVMHostProfile(
            null,
            new[] { _vmHostProfileId },
            null, null, null).CollectStreamToArray()[0];
         
      }

      public string VMHostProfileUid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _vmHostProfileUid; }
      }

      public VMHostProfileIncomplianceElement[] IncomplianceElementList
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _incomplianceElementList; }
      }

      public string Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      /// <summary>
      /// Resolves the client through the client manager by connection id, instead of returning the
      /// stored _client.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      internal VMHostProfileIncomplianceImpl(string vmHostId, string vmHostProfileId, DateTime checkTime, List<KeyValuePair<string, string>> incomplianceDetails, VIAutomation client, ComplianceResult extensionData)
      {
         _client = client;
         _connectionId = client.ConnectionId;
         _vmHostId = vmHostId;
         // Each related uid is the connection id extended by a VMHost or VMHostProfile part that
         // holds the raw id.
         _vmHostUid = DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", vmHostId);
         _vmHostProfileId = vmHostProfileId;
         _vmHostProfileUid = DistinguishedName.AppendRdn(client.ConnectionId, "VMHostProfile", vmHostProfileId);
         _uid = GetType().Name + "-" + client.ServerUri + "-" + _vmHostId + "-" + _vmHostProfileId + "-" + checkTime;
         // The uid sits under the host uid, with the profile id and the check time joined by a
         // hyphen. Checking one host against the same profile at two different times therefore
         // gives two uids. The time text comes from the default DateTime.ToString, so it follows
         // the current culture.
         _uid = DistinguishedName.AppendRdn(VMHostUid, "VMHostProfileIncompliance", _vmHostProfileId + "-" + checkTime);

         // This loop must run after _uid is set, because each element builds its own uid from it.
         // Each key becomes an element's property name and each value its description, in list
         // order.
         List<VMHostProfileIncomplianceElement> elementList = new List<VMHostProfileIncomplianceElement>();
         foreach (KeyValuePair<string, string> detail in incomplianceDetails)
         {
            VMHostProfileIncomplianceElementImpl element = new VMHostProfileIncomplianceElementImpl(detail.Key, detail.Value, _uid, client);
            elementList.Add(element);
         }
         _incomplianceElementList = elementList.ToArray();
         _extensionData = extensionData;
      }

      public object ExtensionData
      {
         get
         {
            // Returned exactly as passed to the constructor; nothing refreshes it.
            return _extensionData;
         }
      }

      void ExtensionData.LockUpdates()
      {
         //noop since we don't need lock in this impl since there is no way to update ExtensionData
      }

      void ExtensionData.UnlockUpdates()
      {
         //noop since we don't need lock in this impl since there is no way to update ExtensionData
      }
      public override string ToString()
      {
         return string.Format("VMHostProfileIncompliance:{0}", VMHost.Name);
      }

      private readonly string _vmHostId;
      private readonly string _vmHostUid;
      private readonly string _vmHostProfileId;
      private readonly string _vmHostProfileUid;
      private readonly VMHostProfileIncomplianceElement[] _incomplianceElementList;
      private readonly string _uid;
      private readonly string _connectionId;
      private VMHost _vmHost;
      private VIAutomation _client;
      private VMHostProfile _vmHostProfile;
      private readonly ComplianceResult _extensionData;
   }
}
