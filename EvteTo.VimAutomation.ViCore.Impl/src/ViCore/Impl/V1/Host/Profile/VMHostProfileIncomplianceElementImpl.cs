/*
 * Holds one property-level difference found by a host profile compliance check: a property name
 * and its description, both fixed at construction. Its uid is the parent incompliance uid extended
 * by a VMHostProfileIncomplianceElement part whose value is the property name. Both VIObjectCore
 * interfaces return that same uid.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Profile
{
   public class VMHostProfileIncomplianceElementImpl : EvteTo.VimAutomation.ViCore.Util10.VersionedObjectImpl, VMHostProfileIncomplianceElementInterop, EvteTo.VimAutomation.Types.VIObjectCore
   {
      public string PropertyName
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _propertyName; }
      }

      public string Description
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _description; }
      }

      string Sdk.Types.V1.VIObjectCore.Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      string EvteTo.VimAutomation.Types.VIObjectCore.Uid
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _uid; }
      }

      /// <summary>
      /// The element does not keep the client; it looks it up through the client manager by
      /// connection id on every read.
      /// </summary>
      EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop.Client
      {
         [System.Diagnostics.DebuggerStepThrough]
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      internal VMHostProfileIncomplianceElementImpl(string propertyName, string description, string vmHostProfileIncomplianceUid, VIAutomation client)
      {
         _connectionId = client.ConnectionId;
         _propertyName = propertyName;
         _description = description;
         // The property name is the identifying value, so two elements with the same property name
         // under one incompliance get the same uid.
         _uid = DistinguishedName.AppendRdn(vmHostProfileIncomplianceUid, "VMHostProfileIncomplianceElement", _propertyName);
      }

      public override string ToString()
      {
         // Formats as "PropertyName:Description"; for example, the values "ntp" and "server
         // missing" give "ntp:server missing".
         return string.Format("{0}:{1}", PropertyName, Description);
      }

      private readonly string _propertyName;
      private readonly string _description;
      private readonly string _uid;
      private readonly string _connectionId;
   }
}
