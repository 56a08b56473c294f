/*
 * Wraps a host's firmware system, keeping the host, an upload URL and a managed object reference
 * to the firmware system. The firmware system view is loaded lazily. On the first read of
 * ExtensionData, made under a lock on this instance, the value from the constructor is replaced by
 * a freshly fetched view, unless updates are locked. That read then marks the view as fetched, so
 * later reads return the cached value. LockUpdates and UnlockUpdates toggle the lock flag under
 * the same monitor, and the fetch builds the view through the host client's connectivity service.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
   using System;
   using EvteTo.VimAutomation.Client20.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using vimTypes = EvteTo.Vim;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using DistinguishedName = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName;
   using MessageHelper = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.MessageHelper;
   using Strings = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;
   using ConnectivityServiceImpl = EvteTo.VimAutomation.ViCore.Impl.V1.Service.ConnectivityServiceImpl;

   [Obsolete("The type will be renamed to VMHostFirmware in a future release.")]
   public class HostFirmwareImpl :
      HostFirmwareInterop
   {

      #region properties
      private readonly VMHost _host;
      private readonly string _vmHostId;
      private readonly string _uploadUrl;
      private readonly vimTypes.ManagedObjectReference _hostFirmwareSystemMoRef;
      private readonly string _uid;
      private vimTypes.HostFirmwareSystem _extensionData;
      /// <summary>
      /// Set only after a successful refresh and never cleared, so the view is fetched at most once
      /// per instance.
      /// </summary>
      private bool _extensionDataUpdated;
      /// <summary>
      /// While this flag is true, ExtensionData returns whatever value is stored without fetching.
      /// </summary>
      private bool _lock;

      public string UploadUrl
      {
         get { return _uploadUrl; }
      }

      [Obsolete("Use VMHost")]
      public VMHost Host
      {
          get
          {
              // The obsolete warning is written on each read; VMHost returns the same host without
              // any warning.
              MessageHelper.WriteObsoleteWarning(Strings.Client20_HostFirmwareImpl_Host_Obsolete, true);
              return _host;
          }
      }

      public VMHost VMHost
      {
          get
          {
              return _host;
          }
      }

      public string VMHostId
      {
          get
          {
              return _vmHostId;
          }
      }
      
      public string Uid
      {
          get
          {
              return _uid;
          }
      }
      #endregion properties
 
      #region constructors
      internal HostFirmwareImpl(string uploadUrl, VMHost host, vimTypes.ManagedObjectReference hostFirmwareSystemRef, vimTypes.HostFirmwareSystem extensionData)
      {
         _extensionData = extensionData;
         _hostFirmwareSystemMoRef = hostFirmwareSystemRef;
         _host = host;
         _uploadUrl = uploadUrl;
         // The host must not be null, because both its Id and its Uid are read during
         // construction.
         _vmHostId = host.Id;
         // The firmware system reference is converted to a string id and appended under the host's
         // Uid, which nests this object beneath its host.
         _uid = DistinguishedName.AppendRdn(host.Uid, "HostFirmware", InteropHelper.ConvertToStringId(hostFirmwareSystemRef));
      }
      #endregion constructors

      #region ExtenstionData

      public object ExtensionData 
      {
         get
         {
             lock(this)
             {
                  // If updates are locked at the first read, the constructor's value is returned
                  // and the fetch waits for a read made after unlocking.
                  if (!_extensionDataUpdated && !_lock)
                  {
                       // If the fetch throws, the updated flag stays false, so the next read tries
                       // again.
                       _extensionData = UpdateExtensionData();

                       _extensionDataUpdated = true;
                  }

                  return _extensionData;
             }
         }
      }

      void Types.V1.ExtensionData.LockUpdates()
      {
          lock (this)
          {
              _lock = true;
          }
      }

      void Types.V1.ExtensionData.UnlockUpdates() 
      {
          lock (this)
          {
              _lock = false;
          }
      }
      #endregion ExtenstionData

      #region Helper Methods

      private vimTypes.HostFirmwareSystem UpdateExtensionData()
      {
         vimTypes.HostFirmwareSystem firmwareSystemView = null;

         // With a null reference, this method returns null, and ExtensionData then caches that
         // null as the fetched value.
         if (_hostFirmwareSystemMoRef != null)
         {
             // The client's connectivity service must be a ConnectivityServiceImpl; any other
             // implementation makes this cast throw InvalidCastException.
             vimTypes.VimClient viClient = ((ConnectivityServiceImpl)((VIObjectCoreInterop)_host).Client.ConnectivityService).ViNetClient;

             firmwareSystemView = new vimTypes.HostFirmwareSystem(viClient, _hostFirmwareSystemMoRef);

             try
             {
                 firmwareSystemView.UpdateViewData();
             }
             catch (Exception e)
             {
                 // Any failure while loading the view is rethrown as the client's converted server
                 // exception, keyed by this resource name.
                 throw ((VIObjectCoreInterop)_host).Client.ErrorService.ConvertRawServerException("Client20_HostFirmwareImpl_UpdateExtensionData_ViError", e);
             }
         }

         return firmwareSystemView;
      }

      #endregion Helper Methods

      #region Override methods

      public override string ToString()
      {
         // This reads VMHost rather than the obsolete Host, so formatting does not trigger the
         // obsolete warning.
         return string.Format("VMHostFirmware:{0}", VMHost.Name);
      }
      #endregion Override methods
   }
}
